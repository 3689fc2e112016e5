/*
 * Static helpers shared by the dialogs. They prefix a window title with the tool name, load the
 * tool-tip icon from the KResources store into a WPF Image, check that typed text is a whole
 * number at or above a minimum, and hand the help address to the shell. No state is kept between
 * calls.
 */
using log4net;
using System.Reflection;
using System.Windows;
using SymeLia.Common;
using System;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LANLAVAN.Language;
using System.Diagnostics;
using SymeLia.MainTab.Dlg;
using KResources = SymeLia.Common.KResources;

namespace SymeLia.WpfApp.Common
{
    public class KWindowBase
    {
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 设置窗体的Title格式
        /// </summary>
        /// <param name="window"></param>
        public static void SetTitle(Window window)
        {
            // For example, a title "Options" becomes "<tool name> - Options". Each call prefixes
            // the current title again, so call it only once per window.
            window.Title = string.Format("{0} - {1}", LanguageHelper.GetToolName(), window.Title);
        }

        /// <summary>
        /// 设置窗体上的帮助按钮的ToolTip
        /// </summary>
        /// <param name="image_tip"></param>
        public static void SetToolTip(Image image_tip)
        {
            SetInnerImage(KResources.ResourcePathNameDict.ToolTip, image_tip);
        }


        /// <summary>
        /// WPF 中设置ToolTip
        /// </summary>
        /// <param name="resourceType"></param>
        /// <param name="imageControl"></param>
        private static void SetInnerImage(KResources.ResourcePathNameDict resourceType, Image imageControl)
        {
            //获取tool_tip的内容
            var helpImageBitmap = KResources.Resources.GetResource(resourceType);
            if (helpImageBitmap == null)
            {
                // When no bitmap is found, the Image keeps whatever Source it already had.
                return;
            }
            //设置tool_tip内容
            ImageSource ret = Imaging.CreateBitmapSourceFromHBitmap(
                 helpImageBitmap.GetHbitmap(),
                 IntPtr.Zero,
                 System.Windows.Int32Rect.Empty,
                 BitmapSizeOptions.FromEmptyOptions());
            // WPF cannot show a System.Drawing bitmap directly, so the bitmap is turned into a
            // BitmapSource through its GDI handle.
            imageControl.Source = ret;
        }

        /// <summary>
        /// 是否允许此字符
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool IsTextAllowed(string text, int minValue)
        {
            // Any space is rejected, even a leading or trailing one that int.TryParse would
            // otherwise accept. A null text throws here.
            if (text.Contains(" ")) return false;

            int a;
            // With minValue 1, "15" passes, "0" fails the minimum, and "1.5" or "abc" fail
            // parsing.
            return int.TryParse(text, out a) && a >= minValue;
        }

        public static void NaviagteHowToUse()
        {
            Process.Start(new ProcessStartInfo(CommonDialogTitle.GetHelpUrl()));
        }
    }
}
