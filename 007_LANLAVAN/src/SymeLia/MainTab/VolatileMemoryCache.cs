/*
 * One shared instance, created with the class and reached through CacheObject, holds a
 * string-to-object map. ClearCacheContent empties that map. Because it is a concurrent dictionary,
 * a clear started by a timer thread needs no extra locking.
 */
using System.Collections.Concurrent;

namespace SymeLia.MainTab
{
    /// <summary>
    /// 进程内的易失缓存（所有功能共用一个 CacheObject）；功能开始执行或定时器触发时清空，
    /// 避免沿用上一次操作留下的内容。
    /// </summary>
    public class VolatileMemoryCache
    {
        private static readonly VolatileMemoryCache s_cacheObject = new VolatileMemoryCache();

        private readonly ConcurrentDictionary<string, object> m_content = new ConcurrentDictionary<string, object>();

        public static VolatileMemoryCache CacheObject
        {
            get { return s_cacheObject; }
        }

        /// <summary>
        /// 清空缓存的全部内容
        /// </summary>
        public void ClearCacheContent()
        {
            m_content.Clear();
        }
    }
}
