/*
 * Base for list entries built by CSChildManagement, which calls InitSettings then SetData on
 * creation and UpdateData on refresh. The hooks are empty here.
 */
using UnityEngine;

public class CSChildItem : MonoBehaviour
{
    protected long          m_ID;

    public virtual void Register( CSChildManagement a_Management ){}
    public virtual void InitSettings() { }
    public virtual void SetData( long a_ID ){ }
    public virtual void UpdateData( long a_ID ){ }

    public virtual long GetID()
    {
        return m_ID;
    }
    public virtual void SetID(long a_ID)
    {
        m_ID = a_ID;
    }
}
