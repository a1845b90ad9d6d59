using UnityEngine;


#if MIGRATION_NGUI



public class CSViewCollider : MonoBehaviour
{
    #region Variables
    private BoxCollider boxCollider = null;
    #endregion // Variables

    #region MonoBehaviour
    #endregion // MonoBehaviour



    #region Method
    public void Init()
    {
        boxCollider = UtilHelper.Find<BoxCollider>(this.transform, "0.BG");
    }

    public void CloseUI()
    {
        this.gameObject.SetActive(false);   
    }

    public void OpenUI()
    {
        this.gameObject.SetActive(true);
    }
    #endregion // Method
}

#endif
