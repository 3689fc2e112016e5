/*
 * Gives this partial class, derived from KCommFunc, a public parameterless constructor.
 */
namespace SymeLia.MainTab.KActionsImpl
{
    using System.Runtime.CompilerServices;
    using SymeLia.Common.Units;

    public partial class ReverseSelectActionImpl : KCommFunc
    {
        /// <summary>
        /// The empty body still runs KCommFunc's parameterless constructor, and NoInlining stops
        /// the JIT inlining it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReverseSelectActionImpl()
        {
        }
    }
}
