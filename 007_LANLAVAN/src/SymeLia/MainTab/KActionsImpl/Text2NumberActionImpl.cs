namespace SymeLia.MainTab.KActionsImpl
{
    using SymeLia.Common.Units;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Conversion behaviour comes from KCommFunc, since this class adds only a constructor.
    /// </summary>
    public class Text2NumberActionImpl : KCommFunc
    {
        //
        // Constructors
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Text2NumberActionImpl()
        {
            // Construction clears the shared cache content, as other actions do.
            VolatileMemoryCache.CacheObject.ClearCacheContent();
        }
    }
}
