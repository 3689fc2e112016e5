/*
 * Declares a partial dialog form derived from FrmBase; its parameterless constructor does no
 * initialization of its own and is kept from being inlined.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using LANLAVAN.Dlg.CellAndRange;
using LANLAVAN.Language;

namespace LANLAVAN.Dlg
{
    public partial class FrmAdvancedSubOrSuperScript : FrmBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrmAdvancedSubOrSuperScript()
        {
        }
    }
}
