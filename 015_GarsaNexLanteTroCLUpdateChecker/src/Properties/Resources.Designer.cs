namespace GarsaNex.LanteTro.CLUpdateChecker.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    public class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("GarsaNex.LanteTro.CLUpdateChecker.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>Title of the update windows.</summary>
        public static string ApplicationTitle { get { return ResourceManager.GetString("ApplicationTitle", Culture); } }

        /// <summary>No usable update server address is stored.</summary>
        public static string ERR_INVALID_URL { get { return ResourceManager.GetString("ERR_INVALID_URL", Culture); } }

        /// <summary>The update server does not answer.</summary>
        public static string ERR_SERVER_DOWN { get { return ResourceManager.GetString("ERR_SERVER_DOWN", Culture); } }

        /// <summary>The update server's answer holds no version.</summary>
        public static string InvalidUpdateFile { get { return ResourceManager.GetString("InvalidUpdateFile", Culture); } }

        /// <summary>Question of the available-update dialog; {0} lists the versions.</summary>
        public static string UpdatesAvailable { get { return ResourceManager.GetString("UpdatesAvailable", Culture); } }

        /// <summary>{0} is the PDF version offered.</summary>
        public static string PDFVersion { get { return ResourceManager.GetString("PDFVersion", Culture); } }

        /// <summary>{0} is the Validator version offered.</summary>
        public static string ValidatorVersion { get { return ResourceManager.GetString("ValidatorVersion", Culture); } }
    }
}
