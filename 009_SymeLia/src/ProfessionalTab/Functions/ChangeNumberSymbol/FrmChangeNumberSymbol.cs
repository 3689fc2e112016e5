/*
 * Hosts a WPF control inside a WinForms dialog. When the form loads, it creates an ElementHost
 * docked to fill the client area, gives it a WPFChangeNumberSymbol built around this form, and
 * adds the host to the form's controls.
 */
using SymeLia.Common.WPF;

using System;
using System.Windows.Forms;

namespace SymeLia.ProfessionalTab.Functions.ChangeNumberSymbol
{
    public partial class FrmChangeNumberSymbol : Form
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public FrmChangeNumberSymbol()
        {
            InitializeComponent();

        }

        private void FrmChangeNumberSymbol_Load(object sender, EventArgs e)
        {
            
            try
            {
                //1.New se System.Windows.Forms.Integration.ElementHost control
                //2.At the same time the se the elementHot ChildControl where WPF Control
                //3.Append ElementHost control to Form

                // UI thread
                System.Windows.Forms.Integration.ElementHost element = new System.Windows.Forms.Integration.ElementHost
                {
                    Dock = DockStyle.Fill,
                };

                // The WPF control receives the form itself through KWPFCommonBase. The host is
                // added only after construction succeeds, so if construction fails the form stays
                // empty and the exception is only logged.
                WPFChangeNumberSymbol wpfControl = new WPFChangeNumberSymbol(new KWPFCommonBase(this));

                element.Child = wpfControl;
                this.Controls.Add(element);
            }
            catch (Exception ex)
            {

                log.Error(ex);
            }

        }
    }
}
