using System;
using System.Windows.Forms;

namespace SupportTool
{
    static class Program
    {
        /// <summary>
        /// The basic-mode form; FMain shows it again from File > Základný mód.
        /// </summary>
        public static FBasic noobForm;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            FMain main = new FMain();
            noobForm = new FBasic(main);
            // Closing either window ends the program.
            main.FormClosed += delegate { Application.Exit(); };
            Application.Run(noobForm);
        }
    }
}
