/*
 * Joins a WPF text box, an optional icon image and a button into a range picker for the host Excel
 * application. The constructor sends button clicks to the host input box and text box TextChanged
 * events to the optional callback. Any text change, typed or written by SetRange, therefore raises
 * the callback. Within this class SetRange is the only code that writes the text, and it always
 * writes a sheet-qualified address. GetSelectRange resolves whatever text is present back into a
 * Range through the application. Callers build it once the window's controls exist, typically in a
 * Loaded handler.
 */
using log4net;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common.KResources;
using SymeLia.Common.Units;
using System;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Window = System.Windows.Window;

namespace SymeLia.Common.WPF
{
    /// <summary>
    /// WPF 窗口上的选区输入框：文本框显示区域地址，旁边的按钮用宿主的 InputBox 选区域；
    /// 地址改变时回调 regionChange。GetSelectRange 把文本框里的地址解析成区域（无效时为 null）。
    /// </summary>
    public class CustomSelectRegion
    {
        /// <summary>
        /// Failures to resolve an address or to load the icon are logged at Info level instead of
        /// being thrown.
        /// </summary>
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly TextBox m_textBox;
        private readonly Window m_window;
        private readonly RegionChange m_regionChange;

        /// <summary>
        /// With this overload there is no window to reactivate after the input box and no change
        /// callback, and the box starts with the current selection.
        /// </summary>
        public CustomSelectRegion(TextBox textBox, Image image, Button button)
            : this(textBox, image, button, null, null, true)
        {
        }

        public CustomSelectRegion(TextBox textBox, Image image, Button button, Window window)
            : this(textBox, image, button, window, null, true)
        {
        }

        public CustomSelectRegion(TextBox textBox, Image image, Button button, Window window, RegionChange regionChange)
            : this(textBox, image, button, window, regionChange, true)
        {
        }

        /// <param name="isInitCurrentSelection">为 true 时文本框先填入当前选区的地址</param>
        public CustomSelectRegion(TextBox textBox, Image image, Button button, Window window, RegionChange regionChange, bool isInitCurrentSelection)
        {
            m_textBox = textBox;
            m_window = window;
            m_regionChange = regionChange;

            SetImage(image);
            // The click only opens the input box; the callback fires later, through TextChanged,
            // when SetRange writes the new address.
            button.Click += (sender, e) => SelectByInputBox();
            m_textBox.TextChanged += (sender, e) => OnRegionChange();

            if (isInitCurrentSelection)
            {
                // This runs after the TextChanged handler is attached, so the initial address
                // already raises regionChange.
                InitCurrentSelection();
            }
        }

        /// <summary>
        /// 文本框填入当前选区的地址（选中的不是单元格区域时不变）
        /// </summary>
        public void InitCurrentSelection()
        {
            SetRange(Connect.ExcelApp.Selection as Range);
        }

        /// <summary>
        /// 文本框填入当前选区与已用区域的交集；只选了一个单元格时取整个已用区域
        /// </summary>
        public void InitCurrentSelection4UsedRange()
        {
            Range selection = Connect.ExcelApp.Selection as Range;
            if (selection == null)
            {
                return;
            }
            Range usedRange = selection.Worksheet.UsedRange;
            // A single selected cell stands for the whole sheet: selecting B3 on a sheet whose
            // used range is A1:F20 fills the box with A1:F20.
            if (selection.Count == 1)
            {
                SetRange(usedRange);
                return;
            }
            Range intersect = Connect.ExcelApp.Intersect(selection, usedRange);
            // Intersect gives null when the selection lies wholly outside the used range, and the
            // selection itself is kept then.
            SetRange(intersect ?? selection);
        }

        /// <summary>
        /// 文本框里的地址对应的区域；地址为空或无效时返回 null
        /// </summary>
        public Range GetSelectRange()
        {
            string address = m_textBox.Text == null ? string.Empty : m_textBox.Text.Trim();
            if (address.Length == 0)
            {
                return null;
            }
            try
            {
                // An address that cannot be parsed throws here, and the catch below turns that
                // into null.
                return Connect.ExcelApp.Range[address];
            }
            catch (Exception ex)
            {
                s_log.Info(ex);
                return null;
            }
        }

        private void SelectByInputBox()
        {
            // A null result leaves the current text and callback untouched.
            Range range = KCommFunc.GetRangeFromInputBox(null);
            if (range != null)
            {
                SetRange(range);
            }
            if (m_window != null)
            {
                // Returns focus to the owning window after the input box.
                m_window.Activate();
            }
        }

        private void SetRange(Range range)
        {
            if (range == null)
            {
                return;
            }
            // 带工作表名的地址，切换活动工作表后仍指向同一区域
            m_textBox.Text = "'" + range.Worksheet.Name + "'!" + range.Address;
        }

        private void OnRegionChange()
        {
            if (m_regionChange != null)
            {
                m_regionChange(this, EventArgs.Empty);
            }
        }

        private static void SetImage(Image image)
        {
            if (image == null)
            {
                return;
            }
            try
            {
                var bitmap = Resources.GetResource(ResourcePathNameDict.AppointCellRegion);
                // Converts the GDI+ bitmap from the resource store into a WPF image source through
                // an HBITMAP handle.
                image.Source = Imaging.CreateBitmapSourceFromHBitmap(bitmap.GetHbitmap(), IntPtr.Zero,
                    System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            catch (Exception ex)
            {
                // 图标缺失时按钮不显示图片，不影响选区
                s_log.Info(ex);
            }
        }
    }
}
