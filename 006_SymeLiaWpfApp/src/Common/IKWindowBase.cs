/*
 * Contract for windows that set themselves up in separate steps: a combined entry, directory and
 * range pickers, tooltips, control events and initial control values.
 */
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.WpfApp.Common
{
    public interface IKWindowBase
    {
        void InitAll();
        void InitSelectDir4ExcelType();
        void InitSelectRange();
        void SetToolTip();
        void InitControlEvents();
        void InitControlsValue();
    }
}
