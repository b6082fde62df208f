using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SupportTool
{
    /// <summary>
    /// Help > O aplikácii: the assembly's title, version, copyright and company.
    /// </summary>
    public class AboutBox1 : Form
    {
        private Label lblProductName;
        private Label lblVersion;
        private Label lblCopyright;
        private Label lblCompanyName;
        private Button okButton;

        public AboutBox1()
        {
            // This must run first, because until it does the label fields are still null.
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            string title = Attribute<AssemblyTitleAttribute>(assembly, a => a.Title);
            this.Text = "O aplikácii " + title;
            lblProductName.Text = title;
            lblVersion.Text = "Verzia " + assembly.GetName().Version;
            lblCopyright.Text = Attribute<AssemblyCopyrightAttribute>(assembly, a => a.Copyright);
            lblCompanyName.Text = Attribute<AssemblyCompanyAttribute>(assembly, a => a.Company);
        }

        private static string Attribute<T>(Assembly assembly, Func<T, string> value) where T : Attribute
        {
            T attribute = (T)System.Attribute.GetCustomAttribute(assembly, typeof(T));
            // GetCustomAttribute gives null when the assembly lacks T, so the selector is skipped
            // and an empty string is shown.
            return attribute == null ? "" : value(attribute);
        }

        private void InitializeComponent()
        {
            this.lblProductName = new Label() { Location = new Point(12, 12), Size = new Size(276, 20) };
            this.lblVersion = new Label() { Location = new Point(12, 36), Size = new Size(276, 20) };
            this.lblCopyright = new Label() { Location = new Point(12, 60), Size = new Size(276, 20) };
            this.lblCompanyName = new Label() { Location = new Point(12, 84), Size = new Size(276, 20) };
            this.okButton = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(213, 112), Size = new Size(75, 23) };
            this.Controls.AddRange(new Control[] { lblProductName, lblVersion, lblCopyright, lblCompanyName, okButton });
            this.AcceptButton = okButton;
            this.ClientSize = new Size(300, 147);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
