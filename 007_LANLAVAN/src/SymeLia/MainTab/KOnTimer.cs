/*
 * Holds a public static timer callback of the NativeMethods.TimerProc delegate type; constructing
 * an instance only clears the shared volatile cache.
 */
namespace SymeLia.MainTab
{
    using SymeLia.Common.Units;
    using System.Runtime.CompilerServices;

    public class KOnTimer
    {
        //
        // Static Fields
        //
        public static NativeMethods.TimerProc OnTimer;


        //
        // Constructors
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KOnTimer()
        {
            VolatileMemoryCache.CacheObject.ClearCacheContent();
        }
    }
}
