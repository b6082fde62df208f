namespace SupportTool.Properties {

    /// <summary>Texts of the program, in Slovak like the rest of the UI.</summary>
    internal static class Resources {

        private static readonly System.Resources.ResourceManager resourceMan = new System.Resources.ResourceManager(typeof(Resources));

        internal static string emailto {
            get { return resourceMan.GetString("emailto"); }
        }

        internal static string emailsubject {
            get { return resourceMan.GetString("emailsubject"); }
        }

        internal static string emailbody {
            get { return resourceMan.GetString("emailbody"); }
        }

        internal static string workingWelcome {
            get { return resourceMan.GetString("workingWelcome"); }
        }

        internal static string workingSignSuccess {
            get { return resourceMan.GetString("workingSignSuccess"); }
        }

        internal static string workingSignFail {
            get { return resourceMan.GetString("workingSignFail"); }
        }
    }
}
