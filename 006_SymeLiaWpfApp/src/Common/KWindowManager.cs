/*
 * Keeps at most one window per string id in a static dictionary and shows it on demand.
 * GetInstance takes an id from CommonDialogTitle.GetControlId. It then either activates the window
 * already stored under that id, or creates a new one of the given type and registers it; the type
 * needs a public parameterless constructor. ShowDialog(id) must be called after GetInstance, or it
 * returns silently. Showing a window hides every other registered window, and each window's Closed
 * handler drops its entry so the id can be used again.
 */
using SymeLia.Common;
using SymeLia.MainTab.Dlg;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;

namespace SymeLia.WpfApp.Common
{
    /// <summary>
    /// 模式窗体管理器
    /// </summary>
    public class KWindowManager
    {
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);



        /// <summary>
        /// The key is the id. The same id is also stored in the window's Tag, which lets the Closed
        /// handler find the entry.
        /// </summary>
        private static Dictionary<string, Window> s_dict = new Dictionary<string, Window>();

        private static object _this = new object();

        private static void GetOnceIntance(Type type, string id)
        {
            if (s_dict.ContainsKey(id))
            {
                s_dict[id].Activate();
                return;
            }

            Window win = (Window)Activator.CreateInstance(type);

            win.Closed += Window_Closed;
            win.Tag = id;

            s_dict[id] = win;

        }

        private static void Window_Closed(object sender, EventArgs e)
        {

            // The lock is reentrant on one thread. When Closed fires inside the modal loop of
            // ShowDialog, which already holds the lock, it does not block.
            lock (_this)
            {
                string id = ((Window)sender).Tag.ToString();
                if (s_dict.ContainsKey(id))
                {
                    ((Window)s_dict[id]).Close();
                    s_dict.Remove(id);
                }
            }
        }

        public static void ShowDialog(string id, bool isModel = true)
        {
            lock (_this)
            {
                Window winModel = null;
                foreach (string key in s_dict.Keys)
                {
                    if (key != id)
                    {
                        // Other windows are only hidden, not closed, and they stay registered.
                        s_dict[key].Visibility = System.Windows.Visibility.Hidden;
                        continue;
                    }

                    winModel = s_dict[key];
                }

                if (winModel == null)
                {
                    return;
                }
                try
                {
                    if (isModel)
                    {
                        //设置父窗口，解决闪烁问题
                        var helper = new WindowInteropHelper(winModel);
                        // The owner is the Excel application's main window handle, so the modal
                        // window belongs to Excel.
                        helper.Owner = new IntPtr(Connect.ExcelApp.Hwnd);

                        winModel.ShowDialog();
                        // By the time ShowDialog returns, the window has closed and its entry has
                        // already been removed by Window_Closed.
                        winModel.Close();
                        winModel = null;
                    }
                    else
                    {
                        winModel.Show();
                    }
                }
                catch (Exception ex)
                {
                    // Show failures are logged and swallowed, so the caller gets no signal.
                    s_log.Error(ex);
                }


            }
        }

        public static string GetInstance(Type type)
        {
            string id = CommonDialogTitle.GetControlId();
            GetOnceIntance(type, id);

            return id;
        }



    }
}
