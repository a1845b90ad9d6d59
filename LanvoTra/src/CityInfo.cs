/// <summary>
/// Holds a city's nation and territory IDs; CopyTo overwrites both fields of another instance with
/// this instance's values.
/// </summary>
public class CityInfo : UnityEngine.MonoBehaviour
{
    public int m_TerritoryID;
	public int m_NationID;
    
	public CityInfo(int nid,int tid)
	{
		m_TerritoryID = tid;
		m_NationID = nid;
		
	}
    public void CopyTo(CityInfo info)
    {
        info.m_TerritoryID = m_TerritoryID;
        info.m_NationID = m_NationID;
    }
}
