using System;
using System.Collections.Generic;
namespace ProductiveClip
{
    /// <summary>
    /// The clipboard history: clips (TextObject or Bitmap) newest first, with a current position
    /// that the hotkeys move. Serializable so Form1 can save it between runs.
    /// </summary>
    [Serializable]
    class ClipRing
    {
        private List<object> m_clips = new List<object>();
        private int m_current = 0;
        private int m_maxSize;

        public ClipRing(int size)
        {
            this.m_maxSize = size;
        }

        public int MaxSize
        {
            get { return this.m_maxSize; }
        }

        /// <summary>
        /// Puts a new clip in front and makes it the current one; the oldest clip past MaxSize is
        /// dropped.
        /// </summary>
        public void Add(object clip)
        {
            m_clips.Insert(0, clip);
            m_current = 0;
            ChangeSize(m_maxSize);
        }

        /// <summary>
        /// Drops the oldest clips past the new size; the current position stays within the ring.
        /// </summary>
        public void ChangeSize(int size)
        {
            m_maxSize = size;
            if (m_clips.Count > size)
            {
                m_clips.RemoveRange(size, m_clips.Count - size);
            }
            m_current = Math.Max(0, Math.Min(m_current, m_clips.Count - 1));
        }

        /// <summary>
        /// Steps to the next older clip; null, without moving, when the current one is the oldest.
        /// </summary>
        public object GetPreviousItemUnlessEndOfRing()
        {
            if (m_current + 1 >= m_clips.Count)
            {
                return null;
            }
            return m_clips[++m_current];
        }

        /// <summary>
        /// Steps to the next newer clip; null, without moving, when the current one is the newest.
        /// </summary>
        public object GetNextItemUnlessEndOfRing()
        {
            if (m_current == 0)
            {
                return null;
            }
            return m_clips[--m_current];
        }
    }
}
