using System;
using System.Windows.Forms;

namespace SupportTool
{
    public enum eMsgSeverity
    {
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// Messages of the program to the user.
    /// </summary>
    public static class Configuration
    {
        /// <summary>
        /// A message box of that severity, with the exception's message when there is one.
        /// </summary>
        public static void Show(string message, Exception exception, eMsgSeverity severity)
        {
            string text = message;
            if (exception != null)
                text += Environment.NewLine + Environment.NewLine + exception.Message;

            MessageBoxIcon icon = MessageBoxIcon.Information;
            if (severity == eMsgSeverity.Warning)
                icon = MessageBoxIcon.Warning;
            else if (severity == eMsgSeverity.Error)
                icon = MessageBoxIcon.Error;

            MessageBox.Show(text, "Support Tool", MessageBoxButtons.OK, icon);
        }
    }
}
