namespace SupportTool.Modules.OS.Properties {

    /// <summary>Images of the module; the art is a blank placeholder.</summary>
    internal static class Resources {

        private static readonly System.Resources.ResourceManager resourceMan = new System.Resources.ResourceManager(typeof(Resources));

        internal static System.Drawing.Bitmap windows {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("windows"); }
        }

        internal static System.Drawing.Bitmap clock {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("clock"); }
        }

        internal static System.Drawing.Bitmap date {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("date"); }
        }

        internal static System.Drawing.Bitmap user {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("user"); }
        }

        internal static System.Drawing.Bitmap users {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("users"); }
        }

        internal static System.Drawing.Bitmap computer {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("computer"); }
        }

        internal static System.Drawing.Bitmap browser {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("browser"); }
        }

        internal static System.Drawing.Bitmap keyboard {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("keyboard"); }
        }

        internal static System.Drawing.Bitmap UAC_shield {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("UAC_shield"); }
        }
    }
}
