/*
 * Keeps two caches of parsed server responses. One maps each NetCommand to the full list of
 * (ServerClassCode, object) pairs, and the other maps each ServerClassCode to the latest object
 * stored for it. UpdateInternal writes both caches at once and is open only to subclasses. The
 * indexers return null for missing keys instead of throwing, and clearing by one kind of key
 * leaves the other cache as it was.
 */
using System.Collections.Generic;


namespace ZALDENEX.Net
{
    public class MCNetCaches
    {
        protected readonly Dictionary<NetCommand, List<KeyValuePair<ServerClassCode, IMsgPack>>> m_responseFullCache = new Dictionary<NetCommand, List<KeyValuePair<ServerClassCode, IMsgPack>>>();
        protected readonly Dictionary<ServerClassCode, IMsgPack> m_resultObjectCache = new Dictionary<ServerClassCode, IMsgPack>();

        public virtual void Clear(NetCommand cmd)
        {
            m_responseFullCache.Remove(cmd);
        }

        public virtual void Clear(ServerClassCode code)
        {
            m_resultObjectCache.Remove(code);
        }

        public virtual void ClearAll()
        {
            m_responseFullCache.Clear();
            m_resultObjectCache.Clear();
        }

        public bool IsExist(NetCommand cmd)
        {
            return m_responseFullCache.ContainsKey(cmd);
        }

        public bool IsExist(ServerClassCode code)
        {
            return m_resultObjectCache.ContainsKey(code);
        }

        public IMsgPack this[ServerClassCode code]
        {
            get
            {
                if (!this.IsExist(code))
                {
                    return null;
                }
                return this.m_resultObjectCache[code];
            }
        }

        public List<KeyValuePair<ServerClassCode, IMsgPack>> this[NetCommand cmd]
        {
            get
            {
                if (!this.m_responseFullCache.ContainsKey(cmd))
                {
                    return null;
                }
                return this.m_responseFullCache[cmd];
            }
        }

        protected void UpdateInternal(NetCommand cmd, List<KeyValuePair<ServerClassCode, IMsgPack>> resultObjects)
        {
            // Replaces any earlier list for cmd and stores the caller's list reference, so later
            // edits to that list show here.
            this.m_responseFullCache[cmd] = resultObjects;
            foreach (var resObj in resultObjects)
            {
                // A code that repeats inside the list keeps its last value and also overwrites
                // objects stored by other commands. Codes missing from the new list keep their old
                // objects.
                this.m_resultObjectCache[resObj.Key] = resObj.Value;
            }
        }
    }
}
