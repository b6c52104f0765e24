using System;
using System.Collections.Generic;
namespace BrariDor.Objects
{
    /// <summary>
    /// Queue guarded by a lock on the inner queue, shared between threads.
    /// </summary>
    public class EventQueue<T>
    {
        private Queue<T> queueData = new Queue<T>();

        public EventQueue()
        {
        }

        public void PushData(T evt)
        {
            lock(queueData)
            {
                queueData.Enqueue( evt );
            }
        }

        /// <summary>
        /// Returns the default value when empty. The count check and the dequeue take the lock
        /// together, so several readers can share the queue.
        /// </summary>
        public T PopData()
        {
            T evt;
            lock(queueData)
            {
                if(queueData.Count == 0)
                    return default(T);
                evt = queueData.Dequeue();
            }
            return evt;
        }

        public Int32 Count
        {
            get
            {
                lock(queueData)
                {
                    return queueData.Count;
                }
            }
        }
    }
}
