/*
 * Fixed-capacity circular byte queue. Initialize allocates the buffer and must run before Add,
 * Peek, Get or Remove. Add appends at m_rear, Peek copies from m_front without consuming, Remove
 * advances m_front, and m_size counts the queued bytes. One lock object guards them all; Get holds
 * it across Peek and Remove, which take it again reentrantly.
 */
namespace DralaTec
{
	public class PacketQueue2
	{
		int		m_size;
		int		m_rear;
		int		m_front;
		
		byte[]	m_buf;

		System.Object _lock = new System.Object();

		public PacketQueue2()
		{
		}

		public int GetLength()
		{
			return m_size;
		}
		
		public void Initialize(int size)
		{
			m_buf = new byte[size];
			
			m_size = 0;
			m_rear = 0;
			m_front = 0;
		}
		
		public bool Add(int len, byte[] src)
		{
			lock (_lock) 
			{
				// A request that would exceed capacity is rejected whole: with capacity 8 and 6
				// bytes queued, adding 3 returns false and copies nothing.
				if (m_size + len > m_buf.Length) {
					return false;
				}

				int restLen;

				if (m_rear + len > m_buf.Length) {

					if (CSUtils.IsDebug()) {
						UnityEngine.Debug.LogError("CircularQueue Over");
					}

					// With capacity 8, m_rear 6 and len 4, two bytes go at the end and two at
					// index 0, and m_rear becomes 2.
					restLen = m_buf.Length - m_rear;
					
					System.Buffer.BlockCopy(src, 0, m_buf, m_rear, restLen);
					System.Buffer.BlockCopy(src, restLen, m_buf, 0, len - restLen);
				}
				else {		
					System.Buffer.BlockCopy(src, 0, m_buf, m_rear, len);
				}

				m_rear += len;

				if (m_rear >= m_buf.Length) {
					m_rear -= m_buf.Length;
				}

				m_size += len;
			}

			return true;
		}
		
		public void Get(int len, byte[] dst)
		{
			lock (_lock) 
			{
				Peek (len, dst);
				Remove (len);
			}
		}
		
		public void Peek(int len, byte[] dst)
		{
			lock (_lock) 
			{
				if (m_front + len > m_buf.Length) {					
										
					int restLen = m_buf.Length - m_front;
					
					System.Buffer.BlockCopy(m_buf, m_front, dst, 0, restLen);
					System.Buffer.BlockCopy(m_buf, 0,		dst, restLen, len - restLen);				
				}
				else {					
										
					System.Buffer.BlockCopy(m_buf, m_front, dst, 0, len);
				}
			}
		}
		
		public int Remove(int len)
		{
			int actual;
			lock (_lock) 
			{
				m_front += len;
				
				if (m_front >= m_buf.Length) {
					m_front -= m_buf.Length;
				}
				
				m_size -= len;


				actual = m_size;
			}

			return actual;
		}
	}
}
