// Stands in for UnityEngine.TextAsset: a text or binary file brought in as an asset.

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }

        public string text { get { return System.Text.Encoding.UTF8.GetString(m_Bytes); } }
    }
}
