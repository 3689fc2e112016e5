using System;
using System.Reflection;
using Extensibility;
using ExcelStandIn;

namespace SymeLia.Tests
{
    /// <summary>
    /// The add-in loaded as Excel loads it (SymeLia32.ComConnect on the Excel stand-in), and the ways a test works a
    /// dialog as its user would; shared by the job tests.
    /// </summary>
    internal static class AddInHost
    {
        /// <summary>Loads the add-in (with a task-pane factory when given), runs the test, unloads it.</summary>
        public static void WithAddIn(Application app, Action<SymeLia32.ComConnect> test, CTPFactory panes = null)
        {
            var addin = new SymeLia32.ComConnect();
            Array custom = new object[0];
            addin.OnConnection(app, ext_ConnectMode.ext_cm_AfterStartup, new StartPathTests.AddInInst(), ref custom);
            if (panes != null)
            {
                addin.CTPFactoryAvailable(panes);
            }
            try
            {
                test(addin);
            }
            finally
            {
                addin.OnBeginShutdown(ref custom);
                addin.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
            }
        }

        public static Application NewBook()
        {
            var app = new Application();
            app.Workbooks.Add();
            return app;
        }

        public static void Click(SymeLia32.ComConnect addin, string id)
        {
            addin.onButtonAction(new RibbonControl(id));
        }

        /// <summary>A dialog's private control by name (to set it as the user would), looked up through its base classes.</summary>
        public static T Field<T>(object form, string name)
        {
            FieldInfo field = null;
            for (Type t = form.GetType(); field == null; t = t.BaseType)
            {
                field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            }
            return (T)field.GetValue(form);
        }

        /// <summary>Runs a dialog's private event handler, as its button would.</summary>
        public static void Call(object form, string handler)
        {
            MethodInfo method = null;
            for (Type t = form.GetType(); method == null; t = t.BaseType)
            {
                method = t.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            }
            method.Invoke(form, new object[] { form, EventArgs.Empty });
        }
    }
}
