/*
 * Queue wrapper with a size cap that discards its oldest item to make room. NetChannel uses one
 * queue for decoded inbound JSON and one for outbound byte frames.
 */
using System.Collections.Generic;

namespace Server.Net
{
    public class MsgQueue<T>
    {
        private Queue<T> m_msgs = new Queue<T>();
        private uint m_size;

        public int size
        {
            get
            {
                return m_msgs.Count;
            }
        }

        public MsgQueue()
        {
            m_size = 0x400;
        }

        public MsgQueue(uint max_size)
        {
            m_size = max_size;
        }

        /// <summary>
        /// Throws InvalidOperationException when the queue is empty, so callers test size first.
        /// </summary>
        public T Dequeue()
        {
            return m_msgs.Dequeue();
        }

        public bool Enqueue(T msg)
        {
            // Once Count exceeds m_size, the oldest item is dropped first. With the default of
            // 1024 the queue therefore peaks at 1025 items. The result is always true.
            if (m_msgs.Count > m_size)
            {
                m_msgs.Dequeue();
            }
            m_msgs.Enqueue(msg);
            return true;
        }
    }
}
