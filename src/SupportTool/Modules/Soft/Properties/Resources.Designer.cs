namespace SupportTool.Modules.Soft.Properties {

    /// <summary>Images of the module; the art is a blank placeholder.</summary>
    internal static class Resources {

        private static readonly System.Resources.ResourceManager resourceMan = new System.Resources.ResourceManager(typeof(Resources));

        internal static System.Drawing.Bitmap software {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("software"); }
        }
    }
}
