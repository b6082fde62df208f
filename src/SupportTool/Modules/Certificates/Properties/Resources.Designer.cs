namespace SupportTool.Modules.Certificates.Properties {

    /// <summary>Images (blank placeholders) and the CA certificates (placeholder certificates, DER) of the module.</summary>
    internal static class Resources {

        private static readonly System.Resources.ResourceManager resourceMan = new System.Resources.ResourceManager(typeof(Resources));

        internal static System.Drawing.Bitmap certificate {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("certificate"); }
        }

        internal static System.Drawing.Bitmap certificatepk {
            get { return (System.Drawing.Bitmap)resourceMan.GetObject("certificatepk"); }
        }

        internal static byte[] kcanbusr3_der {
            get { return (byte[])resourceMan.GetObject("kcanbusr3_der"); }
        }

        internal static byte[] disigca {
            get { return (byte[])resourceMan.GetObject("disigca"); }
        }

        internal static byte[] aca_valrotra {
            get { return (byte[])resourceMan.GetObject("aca_valrotra"); }
        }

        internal static byte[] aca2_valrotra {
            get { return (byte[])resourceMan.GetObject("aca2_valrotra"); }
        }
    }
}
