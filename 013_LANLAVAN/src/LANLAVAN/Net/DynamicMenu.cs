/*
 * Reads a menu script text file once and caches it in static fields, picking the Excel or Word
 * file by which host Connect reports. GetMenuScript guards the load with a double-checked lock,
 * and later calls return the cached string without reading the file again.
 */
using System.IO;
using System.Text;
using System.Threading;

namespace LANLAVAN.Net
{
    public class DynamicMenu
    {
        private static bool isLoaded = false;

        private static string menuScript = string.Empty;

        private static object syncRoot = new object();

        private static string GetMenuScript()
        {
            bool flag = false;
            try
            {
                if (!DynamicMenu.isLoaded)
                {
                    // The ref flag turns true only once the lock is held, so the finally block
                    // releases it only when it was actually taken.
                    Monitor.Enter(DynamicMenu.syncRoot, ref flag);
                    if (!DynamicMenu.isLoaded)
                    {
                        OfficeType officeType = Connect.IsExcel() ? OfficeType.Excel : OfficeType.Word;
                        DynamicMenu.LoadMenuScript(officeType);
                    }
                }
            }
            finally
            {
                if (flag)
                {
                    Monitor.Exit(DynamicMenu.syncRoot);
                }
            }
            // If LoadMenuScript throws, control never reaches here, so a later call retries the
            // load.
            DynamicMenu.isLoaded = true;
            return DynamicMenu.menuScript;
        }

        private static string LoadMenuScript(OfficeType officeType)
        {
            if (!EnvironmentExt.InitDynamicMenu)
            {
                EnvironmentExt.Update_DynamicMenu();
            }
            string path = LANLAVAN.Units.ConfigFilePath.SymeLiaCommonDocumentDir;
            string str = Path.Combine(path, "动态菜单");
            // For Excel this gives the common document directory, then 动态菜单, then Excel菜单脚本.txt.
            string str2 = Path.Combine(str, officeType == OfficeType.Excel ? "Excel菜单脚本.txt" : "Word菜单脚本.txt");
            using (StreamReader sr = new StreamReader(str2, Encoding.UTF8))
            {
                DynamicMenu.menuScript = sr.ReadToEnd();
            }
            return DynamicMenu.menuScript;
        }
    }
}
