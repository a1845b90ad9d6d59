namespace LanvoTra.PlayerData
{
    using System;
    using UnityEngine;

    /// <summary>A troop object's movement as the server sent it: where it is, where it goes, how fast, since when.</summary>
    public class MoveInfo
    {
        public Vector3 CurPos;
        public Vector3 DesPos;
        public long Speed;
        public DateTime StartTime;
    }

    /// <summary>The client's interpolated copy of a MoveInfo; IsInit turns true once a position is set.</summary>
    public class MoveInfo_Client
    {
        private Vector3 m_CurPos;
        public Vector3 DesPos;
        public bool IsInit { get; private set; }

        public Vector3 CurPos
        {
            get { return m_CurPos; }
            set { SetCurPos(value); }
        }

        public void Init()
        {
            m_CurPos = Vector3.zero;
            DesPos = Vector3.zero;
            IsInit = false;
        }

        public void SetCurPos(Vector3 pos)
        {
            m_CurPos = pos;
            IsInit = true;
        }

        public void PlusCurPos(float x, float y)
        {
            SetCurPos(new Vector3(m_CurPos.x + x, m_CurPos.y + y, m_CurPos.z));
        }
    }
}
