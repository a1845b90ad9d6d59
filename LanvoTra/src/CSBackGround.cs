/*
 * Gives scene code one background controller, found lazily by GameObject name and kept across
 * scene loads, which holds the current background map state. The two inventory classes below pass
 * their updates unchanged to the base class.
 */
using UnityEngine;

public class CSBackGroundViewController : MonoBehaviour
{

    public static CSBackGroundViewController Instance
    {
        get
        {
            // Only a null cache triggers the search, so if no "BGViewController" object exists the
            // getter returns null and runs Find again on the next access.
            if (instance == null)
            {
                GameObject BGViewController = GameObject.Find("BGViewController");

                if (BGViewController != null)
                {
                    instance = (CSBackGroundViewController)BGViewController.GetComponent(typeof(CSBackGroundViewController));
                }
            }

            return instance;
        }
    }
	
    /// <summary>
    /// Game Scene BackGround
    /// </summary>
    public BGMapState CurBGMapState
    {
        get { return _curBGMapState; }
        set { _curBGMapState = value; }
    }



    private void Start()
    {
		// Keeping this object across scene loads keeps the cached instance and its map state valid
		// after a scene change.
		DontDestroyOnLoad(this);


	}

	private static CSBackGroundViewController instance;
    private BGMapState _curBGMapState;


}

public class WorldProvince : LanvoTra.PlayerData.InventoryBase
{
	public override void Update (long var, long Val, out bool IsNew)
	{
		// Both overrides forward their arguments to the base unchanged, so updates behave exactly
		// as in InventoryBase.
		base.Update (var, Val, out IsNew);
	}
	public override void UpdateDataPair (System.Collections.Generic.List<LanvoTra.VarDataPair> DataList)
	{
		base.UpdateDataPair (DataList);
	}
}

public class WorldAsset:LanvoTra.PlayerData.InventoryBase
{
	public override void Update (long var, long Val, out bool IsNew)
	{
		base.Update (var, Val, out IsNew);
	}
	public override void UpdateDataPair (System.Collections.Generic.List<LanvoTra.VarDataPair> DataList)
	{
		base.UpdateDataPair (DataList);
	}
}
