namespace SupportTool.Modules.Connections.Properties {

    /// <summary>Images of the module; the art is a blank placeholder.</summary>
    internal static class Resources {

        private static readonly System.Resources.ResourceManager resourceMan = new System.Resources.ResourceManager(typeof(Resources));

        internal static System.Drawing.Bitmap hwinfo {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("hwinfo"); }
        }

        internal static System.Drawing.Bitmap ethernet {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("ethernet"); }
        }

        internal static System.Drawing.Bitmap firewall {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("firewall"); }
        }

        internal static System.Drawing.Bitmap network_local {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("network_local"); }
        }
    }
}
