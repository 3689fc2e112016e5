/*
 * Configures log4net from the log4net section of SymeLia.dll.config, which sits beside the DLL.
 * Before applying it, the File appender's path is rewritten to point into the tool's common
 * directory. Any failure, such as a missing file or node, is shown in a message box instead of
 * being thrown.
 */
using System;
using System.IO;
using log4net;
using System.Windows;
using System.Xml;
using SymeLia.Common.KAssemblyInfo;
namespace SymeLia.CConnect
{
    public static class KLog
    {
        public static void InitLog()
        {
            try
            {
                log4net.Config.XmlConfigurator.Configure(GetLog4netFile());
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// 读取log4net配置，并将日志文件路径改为工具公共目录下的路径
        /// </summary>
        /// <returns></returns>
        private static XmlElement GetLog4netFile()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(Path.Combine(KDllHelper.GetDllPath(), "SymeLia.dll.config"));
            XmlNode root = doc.SelectSingleNode("/configuration/log4net");
            // The leading // makes the query search the whole document, not only the log4net node.
            string xpathStr = "//log4net/appender/param[@name='File']";
            var fileStr = root.SelectSingleNode(xpathStr).Attributes["value"].Value;
            // Path.Combine keeps an already rooted value as it is, while a relative one such as
            // logs\a.log becomes <common dir>\logs\a.log.
            root.SelectSingleNode(xpathStr).Attributes["value"].Value = Path.Combine(KDllHelper.GetToolCommonDir(), fileStr);

            return (XmlElement)root;
        }
    }
}
