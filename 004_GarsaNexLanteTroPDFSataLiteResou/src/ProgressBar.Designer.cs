namespace GarsaNex.LanteTro.PDF.SataLiteResources {
    
    /// <summary>
    ///   Strongly typed resource class for the progress dialog texts (ProgressBar.resx).
    /// </summary>
    public class ProgressBar {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ProgressBar() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("GarsaNex.LanteTro.PDF.SataLiteResources.ProgressBar", typeof(ProgressBar).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initializing....
        /// </summary>
        public static string Initialization {
            get { return ResourceManager.GetString("Initialization", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}% completed.
        /// </summary>
        public static string MessageTemplate {
            get { return ResourceManager.GetString("MessageTemplate", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Canceling....
        /// </summary>
        public static string CancellationMessage {
            get { return ResourceManager.GetString("CancellationMessage", resourceCulture); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} of {1} completed.
        /// </summary>
        public static string WorkCompleted {
            get { return ResourceManager.GetString("WorkCompleted", resourceCulture); }
        }
    }
}
