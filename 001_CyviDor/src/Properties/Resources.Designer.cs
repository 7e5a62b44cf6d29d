namespace CyviDor.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the exception messages of CyviDor (Resources.resx).
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("CyviDor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string EXCEPTION_UNTAGGED {
            get {
                return ResourceManager.GetString("EXCEPTION_UNTAGGED", resourceCulture);
            }
        }

        internal static string EXCEPTION_UNMODIFIABLE {
            get {
                return ResourceManager.GetString("EXCEPTION_UNMODIFIABLE", resourceCulture);
            }
        }

        internal static string EXCEPTION_READONLY {
            get {
                return ResourceManager.GetString("EXCEPTION_READONLY", resourceCulture);
            }
        }

        internal static string EXCEPTION_NO_OPEN_DOC {
            get {
                return ResourceManager.GetString("EXCEPTION_NO_OPEN_DOC", resourceCulture);
            }
        }

        internal static string EXCEPTION_UNKNOWN {
            get {
                return ResourceManager.GetString("EXCEPTION_UNKNOWN", resourceCulture);
            }
        }

        internal static string EXCEPTION_SAVE_FAILED {
            get {
                return ResourceManager.GetString("EXCEPTION_SAVE_FAILED", resourceCulture);
            }
        }

        internal static string EXCEPTION_STRUCTURE_ELEMENT {
            get {
                return ResourceManager.GetString("EXCEPTION_STRUCTURE_ELEMENT", resourceCulture);
            }
        }

        internal static string EXCEPTION_ID_TREE_CREATE_FAILED {
            get {
                return ResourceManager.GetString("EXCEPTION_ID_TREE_CREATE_FAILED", resourceCulture);
            }
        }

        internal static string EXCEPTION_PARENT_TREE_CREATE_FAILED {
            get {
                return ResourceManager.GetString("EXCEPTION_PARENT_TREE_CREATE_FAILED", resourceCulture);
            }
        }
    }
}
