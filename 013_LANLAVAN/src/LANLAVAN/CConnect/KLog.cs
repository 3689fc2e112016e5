/*
 * Configures log4net from the log4net section of SymeLia.dll.config in the DLL's folder. Before
 * configuring, it rewrites the file appender's path so that it lies under that folder. Any failure
 * is shown to the user in a message box.
 */
using System;
using System.Xml;
using System.IO;
using log4net.Appender;
using SymeLia.Common.KAssemblyInfo;
using System.Windows.Forms;

namespace LANLAVAN.CConnect
{
    public class KLog
    {
        public static void InitLog()
        {
            try
            {
                // Errors from a missing config file or a missing node are caught here as well and
                // shown in the message box.
                log4net.Config.XmlConfigurator.Configure(GetLog4netFile());
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private static XmlElement GetLog4netFile()
        {
            XmlDocument doc = new XmlDocument();
            // With no XmlResolver, external DTDs and entities in the config file are not fetched.
            doc.XmlResolver = null;
            doc.Load(System.IO.Path.Combine(KDllHelper.GetDllPath(), "SymeLia.dll.config")); 

            var node = doc.SelectSingleNode("/configuration/log4net");

            string xpath = @"//log4net/appender/param[@name='File']";
            string value = node.SelectSingleNode(xpath).Attributes["value"].Value;
            // Path.Combine returns the value unchanged if it is already absolute. A relative path
            // such as logs\a.log becomes dllfolder\logs\a.log. Only the first matching param is
            // rewritten.
            node.SelectSingleNode(xpath).Attributes["value"].Value = System.IO.Path.Combine(KDllHelper.GetDllPath(), value);

            return (XmlElement)node;
        }



    }
}
