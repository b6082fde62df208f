using System;
using System.Windows.Forms;

namespace SupportTool.Modules
{
    /// <summary>
    /// A module of FMain: gathers its items and can repair what it found wrong.
    /// </summary>
    public interface iInfoModule
    {
        string Name { get; }
        string DisplayName { get; }
        ImageList Images { get; }
        InfoItemCollection Items { get; set; }

        void Gather();
        void Fix();
        void Fix(string[] list);

        /// <summary>Raised when Gather has finished.</summary>
        event EventHandler EventGatherFinished;
    }
}
