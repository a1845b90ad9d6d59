// Stands in for UnityEngine.TextAsset: a text or binary file brought in as an asset.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }

        /// <summary>The bytes read as UTF-8 (a byte-order mark stays at the front).</summary>
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
    }
}
