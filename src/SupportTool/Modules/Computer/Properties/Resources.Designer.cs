namespace SupportTool.Modules.Computer.Properties {

    /// <summary>Images of the module; the art is a blank placeholder.</summary>
    internal static class Resources {

        private static readonly System.Resources.ResourceManager resourceMan = new System.Resources.ResourceManager(typeof(Resources));

        internal static System.Drawing.Bitmap computer {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("computer"); }
        }

        internal static System.Drawing.Bitmap iexplorer {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("iexplorer"); }
        }

        internal static System.Drawing.Bitmap cpu {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("cpu"); }
        }

        internal static System.Drawing.Bitmap SystemMemory {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("SystemMemory"); }
        }

        internal static System.Drawing.Bitmap motherboard {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("motherboard"); }
        }
    }
}
