/*
 * Supplies battle screen positions per CSBattleObjectMgr.PositionType: start X/Y for commanders,
 * attack and damage effect points, and nine sprite slots in each of four position lists. Init
 * fills everything once. Before it runs, the effect getters return zero vectors and
 * GetSpritePositionInfo finds empty lists and returns null. Init builds eight base slot offsets
 * and rescales them for a 3D mode when GlobalVar.BattleCharacterOption is not 1. It then derives
 * the other three lists by shifting X by Xdist and mirroring X and Z. Awake keeps a single
 * instance alive across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpritePositionInfoMgr : TSingleton<SpritePositionInfoMgr>
{
	/// <summary>
	/// Pairs a position with a scale; the scale is fixed at construction, while MosPos can replace
	/// the position.
	/// </summary>
	public class SpritePositionInfo{
		public Vector3 _mosSpritePostion;
		float m_scale = 1.0f;
		public SpritePositionInfo(float x , float y , float z , float scale){
			_mosSpritePostion = new Vector3(x , y , z);
			m_scale = scale;
		}
		
		public Vector3 MosPos{
			get{return _mosSpritePostion;}
			set{_mosSpritePostion = value;}
		}
		
		public float M_scale{
			get{return m_scale;}
		}
	}
	
	/// <summary>
	/// X values for slot 0 of each list. Init adds them with posY_Cmd, Z -1 and scale 1, and they
	/// are never rescaled in 3D mode.
	/// </summary>
	const float CMD1_Xpos = 45f;
	const float CMD2_Xpos = 101f;
	const float CMD3_Xpos = 820f;
	const float CMD4_Xpos = 754f;
	
	/// <summary>
	/// Each list holds nine entries after Init: one anchor plus eight derived slots.
	/// </summary>
	public static readonly int MOSBattleObjectCount = 9;

	private bool m_IsInit = false;
	
	private List<SpritePositionInfoMgr.SpritePositionInfo> m_LeftSpritePositionMgr= new List<SpritePositionInfo>();
	private List<SpritePositionInfoMgr.SpritePositionInfo> m_RightSpritePositionMgr= new List<SpritePositionInfo>();
	private List<SpritePositionInfoMgr.SpritePositionInfo> m_LeftEnemySpritePositionMgr= new List<SpritePositionInfo>();
	private List<SpritePositionInfoMgr.SpritePositionInfo> m_RightMyTeamSpritePositionMgr= new List<SpritePositionInfo>();
	/// <summary>
	/// 14 until Init runs in 3D mode and sets -6; GetStartYPos returns this value.
	/// </summary>
	private float posY_Cmd = 14;
			
	/// <summary>
	/// Elements stay zero vectors until Init assigns them.
	/// </summary>
	private Vector3[] attackEffectPos = new Vector3[4];
	private Vector3[] damageEffectPos = new Vector3[4];

	protected override void Awake(){
		SpritePositionInfoMgr[] TextObj = FindObjectsOfType(typeof(SpritePositionInfoMgr)) as SpritePositionInfoMgr[];
		// FindObjectsOfType also counts this instance, so a length above 1 means another exists
		// and this whole GameObject is destroyed.
		if(TextObj.Length > 1)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>
	/// index has no effect on the result. Every type other than the three tested, Right_4 included,
	/// gets the 1004 position.
	/// </summary>
	public float GetStartXPos(CSBattleObjectMgr.PositionType positionType , int index){
		if(positionType == CSBattleObjectMgr.PositionType.Left_1){
			return GetXLength(-205);
		}
		else if( positionType == CSBattleObjectMgr.PositionType.RightBuf_3){
			return GetXLength(570);
		}
		else if( positionType == CSBattleObjectMgr.PositionType.LeftBuf_2){
			return GetXLength(351);
		}
		else{
			return GetXLength(1004);
		}
	}
	
	public float GetStartYPos(CSBattleObjectMgr.PositionType positionType){
		// The same Y is returned for every position type.
		return posY_Cmd;
	}

	/// <summary>
	/// Index order is Left_1, LeftBuf_2, RightBuf_3, then everything else, matching the order used
	/// in Init.
	/// </summary>
	public Vector3 GetAttackEffectPos(CSBattleObjectMgr.PositionType positionType){
		if(positionType == CSBattleObjectMgr.PositionType.Left_1){
			return attackEffectPos[0];
		}
		else if( positionType == CSBattleObjectMgr.PositionType.LeftBuf_2){
			return attackEffectPos[1];
		}
		else if(positionType == CSBattleObjectMgr.PositionType.RightBuf_3){
			return attackEffectPos[2];
		}
		else{
			return attackEffectPos[3];
		}
	}
	
	/// <summary>
	/// Uses the same index order as GetAttackEffectPos.
	/// </summary>
	public Vector3 GetDamageEffectPos(CSBattleObjectMgr.PositionType positionType){
		if(positionType == CSBattleObjectMgr.PositionType.Left_1){
			return damageEffectPos[0];
		}
		else if( positionType == CSBattleObjectMgr.PositionType.LeftBuf_2){
			return damageEffectPos[1];
		}
		else if(positionType == CSBattleObjectMgr.PositionType.RightBuf_3){
			return damageEffectPos[2];
		}
		else{
			return damageEffectPos[3];
		}
	}
	
	public SpritePositionInfoMgr.SpritePositionInfo GetSpritePositionInfo(long longindex , CSBattleObjectMgr.PositionType positionType) 
	{
		int index = (int)longindex;
		// Indices at or above nine fall back to slot 0, the commander anchor, rather than failing.
		if(index >= MOSBattleObjectCount) {
			if( CSUtils.IsDebug() )
			Debug.Log("CriticalError Index Error " + index );
			index = 0;
		}
		SpritePositionInfoMgr.SpritePositionInfo infoPositionInfo = null;
		
		if(positionType == CSBattleObjectMgr.PositionType.Left_1){
			if(m_LeftSpritePositionMgr.Count > index){
				infoPositionInfo = m_LeftSpritePositionMgr[index];
			}
		}
		else if(positionType == CSBattleObjectMgr.PositionType.Right_4){
			if(m_RightSpritePositionMgr.Count > index){
				infoPositionInfo = m_RightSpritePositionMgr[index];
			}
		}
		else if(positionType == CSBattleObjectMgr.PositionType.RightBuf_3){
			// The list names cross over: RightBuf_3 reads the LeftEnemy list and LeftBuf_2 reads
			// the RightMyTeam list. Any other position type leaves the result null.
			if(m_LeftEnemySpritePositionMgr.Count > index){
				infoPositionInfo = m_LeftEnemySpritePositionMgr[index];
			}
		}
		else if(positionType == CSBattleObjectMgr.PositionType.LeftBuf_2){
			if(m_RightMyTeamSpritePositionMgr.Count > index){
				infoPositionInfo = m_RightMyTeamSpritePositionMgr[index];
			}
		}
		
		if(infoPositionInfo == null){
			// The error is only logged; null is still returned, so callers must check it.
			Debug.LogError(" PositionInfo is null");
		}
		
		return infoPositionInfo;
	}

	public string GetKeyName(long longindex , long cmd_id) {
		int index = (int)longindex;
		
		// Example: index 3 and cmd_id 1200 give "SPName_1200_i3".
		string strKeyName = "SPName_" + cmd_id.ToString() + "_i" + index.ToString();
		
		return strKeyName;
	}
	
	private float GetXLength(float xpos){
		return MainScreenController.GetXLength(xpos);
	}
    /// <summary>
    /// Divisor used by Init to convert the base offsets and Xdist for 3D mode.
    /// </summary>
    public readonly float ScaleFor3DHimeCharacter = 20f;
	public void Init()
    {
		// The guard makes repeated calls do nothing, so the lists are never filled twice.
		if (m_IsInit == true)
		    return;
		
		m_IsInit = true;

        // Effect points pass through ResoultionPos and are set the same way whatever
        // BattleCharacterOption is.
        attackEffectPos[0] = MainScreenController.Instance.ResoultionPos(new Vector3(5f, 40f, 4f));
		attackEffectPos[1] = MainScreenController.Instance.ResoultionPos(new Vector3(114f , 40f ,4f));
		attackEffectPos[2] = MainScreenController.Instance.ResoultionPos(new Vector3(721f , 40f ,4f));
		attackEffectPos[3] = MainScreenController.Instance.ResoultionPos(new Vector3(849f , 40f ,4));
		
		damageEffectPos[0] = MainScreenController.Instance.ResoultionPos(new Vector3(29f , 40f ,4f));
		damageEffectPos[1] = MainScreenController.Instance.ResoultionPos(new Vector3(94f , 40f ,4f));
		damageEffectPos[2] = MainScreenController.Instance.ResoultionPos(new Vector3(741f , 40f ,4f));
		damageEffectPos[3] = MainScreenController.Instance.ResoultionPos(new Vector3(829f , 40f ,4f));
		float offset_X = 0f;
		float offset_Y = 0f;

		// Only entries 0 to 7 are filled and read below.
		SpritePositionInfoMgr.SpritePositionInfo[] _Info = new SpritePositionInfoMgr.SpritePositionInfo[10];

        _Info[0] = new SpritePositionInfoMgr.SpritePositionInfo(-44 + offset_X, -30 + offset_Y, 6, 0.7f);
		_Info[1] = new SpritePositionInfoMgr.SpritePositionInfo(-72 + offset_X, -30 + offset_Y, 6, 0.7f);

		_Info[2] = new SpritePositionInfoMgr.SpritePositionInfo(-34 + offset_X, -14 + offset_Y, 4, 0.65f);
		_Info[3] = new SpritePositionInfoMgr.SpritePositionInfo(-62 + offset_X, -14 + offset_Y, 4, 0.65f);

		_Info[4] = new SpritePositionInfoMgr.SpritePositionInfo(-24 + offset_X, 2 + offset_Y, 2, 0.6f);
		_Info[5] = new SpritePositionInfoMgr.SpritePositionInfo(-52 + offset_X, 2 + offset_Y, 2, 0.6f);

		_Info[6] = new SpritePositionInfoMgr.SpritePositionInfo(-96 + offset_X, -20 + offset_Y, 5, 0.7f);
		_Info[7] = new SpritePositionInfoMgr.SpritePositionInfo(-84 + offset_X, -8 + offset_Y, 3, 0.65f);


		// X shift between a list and its shifted partner: 97, or 4.85 after the 3D division.
		float Xdist = 97f;
		
		float XYswitch = -1;
		float Zswitch = 1;

	    // The 3D conversion maps each offset to (x/20, y/20+1, (10-z)/20), so _Info[0] (-44,-30,6)
	    // becomes (-2.2,-0.5,0.2). It must run before the anchors are added because it changes
	    // posY_Cmd.
	    if (GlobalVar.BattleCharacterOption != 1)
	    {
	        Xdist /= ScaleFor3DHimeCharacter;
	        XYswitch = 1;
	        Zswitch = -1;
	        posY_Cmd = -6;
	        for (int i = 0; i < 8; i ++) {
	            _Info[i] = new SpritePositionInfoMgr.SpritePositionInfo(_Info[i].MosPos.x / ScaleFor3DHimeCharacter,
	                (_Info[i].MosPos.y) / ScaleFor3DHimeCharacter + 1  ,
	                ((10 - _Info[i].MosPos.z) / ScaleFor3DHimeCharacter),
	                _Info[i].M_scale);
	        }

	    }

		// Slot 0 of every list is its commander anchor, so sprite slot i ≥ 1 uses _Info[i-1].
		m_LeftSpritePositionMgr.Add(new SpritePositionInfoMgr.SpritePositionInfo(CMD1_Xpos , posY_Cmd , -1 , 1));
		
		m_RightMyTeamSpritePositionMgr.Add(new SpritePositionInfoMgr.SpritePositionInfo(CMD2_Xpos , posY_Cmd , -1 , 1));
		m_RightSpritePositionMgr.Add(new SpritePositionInfoMgr.SpritePositionInfo(CMD3_Xpos , posY_Cmd , -1 , 1));
		m_LeftEnemySpritePositionMgr.Add(new SpritePositionInfoMgr.SpritePositionInfo(CMD4_Xpos , posY_Cmd , -1 , 1));
		
		for(int i = 0 ; i < 8 ; i++){
			m_LeftSpritePositionMgr.Add(_Info[i]);
			// LeftBuf_2 slots are the Left_1 offsets moved right by Xdist; in 2D mode _Info[0] x
			// -44 becomes 53.
			m_RightMyTeamSpritePositionMgr.Add(new SpritePositionInfoMgr.SpritePositionInfo(Xdist + _Info[i].MosPos.x , _Info[i].MosPos.y, _Info[i].MosPos.z , _Info[i].M_scale));
		}

		for(int i = 0 ; i < 8 ; i++){
			// The right-side lists multiply X by XYswitch and Z by Zswitch. In 2D mode _Info[0]
			// gives Right_4 x 44 and RightBuf_3 x -53, with z kept. In 3D mode X is kept and Z
			// flips, so RightBuf_3 gets x 2.65 and z -0.2.
			m_RightSpritePositionMgr.Add(new SpritePositionInfoMgr.SpritePositionInfo(XYswitch*_Info[i].MosPos.x , _Info[i].MosPos.y , Zswitch * _Info[i].MosPos.z  , _Info[i].M_scale));
			m_LeftEnemySpritePositionMgr.Add(new SpritePositionInfoMgr.SpritePositionInfo(XYswitch*(Xdist + _Info[i].MosPos.x) , _Info[i].MosPos.y , Zswitch * _Info[i].MosPos.z  , _Info[i].M_scale));
		}
	}
	
	
}
