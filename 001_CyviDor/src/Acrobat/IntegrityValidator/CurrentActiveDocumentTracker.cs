using CyviDor.Acrobat.Sdk.Functions;
using System;

namespace CyviDor.Acrobat.IntegrityValidator
{
    /// <summary>
    /// Shared holder of the active document handle and path, reached through GetInstance.
    /// </summary>
    public class CurrentActiveDocumentTracker
    {
        public CurrentActiveDocumentTracker() { }
        private static CurrentActiveDocumentTracker _instance;

        private IntPtr _activeAVDoc = IntPtr.Zero;

        private string _documentPathString = null;

        /// <summary>
        /// Gets a reference to the current active AVDoc to use for document operations
        /// </summary>
        public IntPtr CurrentAVDoc {
            get {
                // The handle is fetched from the application lazily and cached; a set value
                // replaces the cached one until it is set to IntPtr.Zero again.
                if (_activeAVDoc == IntPtr.Zero)
                    _activeAVDoc = AVLayer.AVAppGetActiveDoc();

                return _activeAVDoc;
            }
            set {
                _activeAVDoc = value;
            }
        }

        /// <summary>
        /// Gets/Sets the current active document's path
        /// </summary>
        public string CurrentDocumentPathString { get; set; }

        /// <summary>
        /// Use to get an instance of this object to use its properties
        /// </summary>
        public static CurrentActiveDocumentTracker GetInstance() {
            // Lazy creation without locking, so the first call must not race with another thread.
            if (_instance == null) {
                _instance = new CurrentActiveDocumentTracker();
            }
            return _instance;
        }
        
    }
}
