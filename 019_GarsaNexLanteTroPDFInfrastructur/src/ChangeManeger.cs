namespace GarsaNex.LanteTro.PDF.Infrastructure {
    using System.Collections.Generic;
    using CyviDor.Model.Impl.Common.Modifier;
    using LoggerLibrary;

    /// <summary>
    /// Manager list of changed elements.
    /// </summary>
    public class ChangeManager {
        #region Private Fields
        /// <summary>
        /// Id of the document element. AddChange ignores it, so it never appears in the changes and
        /// RemoveChange finds nothing for it.
        /// </summary>
        private const int DocumentElementId = 18;
        /// <summary>
        /// Holds one Change per element id, whose Count tracks how many AddChange calls are not yet
        /// undone.
        /// </summary>
        private Dictionary<int, Change> changedElements;
        #endregion Private Fields

        #region Public Properties
        /// <summary>
        /// Property that describes if there are some changes in elements being made (Tag/Untag/Modify).
        /// </summary>
        public bool HasChanges {
            // True as soon as one element has a pending change. Clear, or undoing every change,
            // makes it false.
            get { return changedElements != null && changedElements.Count > 0; }
        }
        #endregion Public Properties

        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeManager"/> class.
        /// </summary>
        public ChangeManager() {
            ActionLogger.GetInstance.Log("Infrastructure", "ChangeManager", "ChangeManager", "Begin");
            changedElements = new Dictionary<int, Change>();
            ActionLogger.GetInstance.Log("Infrastructure", "ChangeManager", "ChangeManager", "Finish");
        }
        #endregion Public Constructors

        #region Public methods

        /// <summary>
        /// Adds change of target element
        /// </summary>
        /// <param name="elementId"></param>
        public void AddChange(int elementId, IList<PDFElement> splitedParts = null) {
            ActionLogger.GetInstance.Log("Infrastructure", "ChangeManager", "AddChange", "Begin");
            // Skip operations on Document objects
            if (elementId == DocumentElementId) {
                return;
            }
            Change changed = GetChangeById(elementId);
            if (changed == null) {
                // New change for element
                changed = new Change();
                changed.Id = elementId;
                // Keeping split parts if any
                changed.SplittedParts = splitedParts;
                if (!changedElements.ContainsKey(changed.Id)) {
                    changedElements[changed.Id] = changed;
                }
            }
            else {
                // Element is already changed
                // Keeping split parts
                if (splitedParts != null) {
                    if (changed.SplittedParts == null) {
                        // Here and for a new change the caller's list itself is kept, not a copy,
                        // so later split parts are appended into that same list.
                        changed.SplittedParts = splitedParts;
                    }
                    else {
                        foreach (PDFElement item in splitedParts) {
                            changed.SplittedParts.Add(item);
                        }
                    }
                }
            }
            // Every call counts, with or without split parts: the first AddChange gives Count 1
            // and a second gives 2.
            changed.Count++;
            ActionLogger.GetInstance.Log("Infrastructure", "ChangeManager", "AddChange", "Finish");
        }

        /// <summary>
        /// Removes change of target element.
        /// </summary>
        /// <param name="elementId"></param>
        public void RemoveChange(int elementId, bool split = false) {
            ActionLogger.GetInstance.Log("Infrastructure", "ChangeManager", "RemoveChange", "Begin");
            // An unknown id is ignored. The count only falls until the last change: after three
            // AddChange calls, two RemoveChange calls leave Count 1 and the third deletes the
            // entry.
            Change toRemove = GetChangeById(elementId);
            if (toRemove != null) {
                // There is an change for given element
                if (toRemove.Count <= 1) {
                    // No more changes available
                    changedElements.Remove(toRemove.Id);
                }
                else {
                    // With split set, all stored parts are dropped at once, including ones from
                    // other AddChange calls, while the count still falls by only one.
                    if (split) {
                        // Removing reference to a parts source for already split item
                        toRemove.SplittedParts = null;
                    }
                    toRemove.Count--;
                }
            }
            ActionLogger.GetInstance.Log("Infrastructure", "ChangeManager", "RemoveChange", "Finish");
        }

        #endregion Public methods

        #region Private methods
        /// <summary>
        /// Get ChangeRecord by element id.
        /// </summary>
        /// <param name="elementId"></param>
        /// <returns></returns>
        private Change GetChangeById(int elementId) {
            ActionLogger.GetInstance.Log("Infrastructure", "ChangeManager", "GetChangeById", "Begin");
            Change result = null;
            if (changedElements.ContainsKey(elementId)) {
                result = changedElements[elementId];
            }
            ActionLogger.GetInstance.Log("Infrastructure", "ChangeManager", "GetChangeById", "Finish");
            return result;
        }
        #endregion Private methods

        #region Internal methods
        /// <summary>
        /// Returns list of all stored changes (element id's)
        /// </summary>
        /// <returns></returns>
        public System.Collections.IDictionary GetChanges() {
            ActionLogger.GetInstance.Log("Infrastructure", "ChangeManager", "GetChanges", "Begin");
            System.Collections.IDictionary modelChanges = new System.Collections.Hashtable();
            // Every changed element is listed. Its value is null when it has no split parts, which
            // the Hashtable allows.
            foreach (Change change in changedElements.Values) {
                // Creating list of element changes
                ChangeRecord changeRecord = null;
                if (change.SplittedParts != null && change.SplittedParts.Count > 0) {
                    // There are split pars
                    changeRecord = new ChangeRecord();
                    // Initialize split list
                    changeRecord.splitParts = new System.Collections.ArrayList();
                    foreach (PDFElement item in change.SplittedParts) {
                        // Adding split part
                        changeRecord.splitParts.Add(item.ModelElement);
                    }
                }
                // Adding element change into the list of modified element ids
                modelChanges.Add(change.Id, changeRecord);
            }
            ActionLogger.GetInstance.Log("Infrastructure", "ChangeManager", "GetChanges", "Finish");
            return modelChanges;
        }

        /// <summary>
        /// Returns list of split text runs changes (element id's)
        /// </summary>
        /// <returns></returns>
        public System.Collections.IDictionary GetSplitTextRunChanges() {
            ActionLogger.GetInstance.Log("Infrastructure", "ChangeManager", "GetSplitTextRunChanges", "Begin");
            System.Collections.IDictionary modelChanges = new System.Collections.Hashtable();
            foreach (Change change in changedElements.Values) {
                // Unlike GetChanges, only elements with at least one split part are listed, and an
                // empty list counts as no split.
                if (change.SplittedParts != null && change.SplittedParts.Count > 0) {
                    // There are split parts, record changes
                    ChangeRecord changeRecord = new ChangeRecord();
                    // Initialise split parts list of changes
                    changeRecord.splitParts = new System.Collections.ArrayList();
                    foreach (PDFElement item in change.SplittedParts) {
                        // Adding split results
                        changeRecord.splitParts.Add(item.ModelElement);
                    }
                    // Adding change of given element to the list
                    modelChanges.Add(change.Id, changeRecord);
                }
            }
            ActionLogger.GetInstance.Log("Infrastructure", "ChangeManager", "GetSplitTextRunChanges", "Finish");
            return modelChanges;
        }

        /// <summary>
        /// Clears element changes list.
        /// </summary>
        internal void Clear() {
            ActionLogger.GetInstance.Log("Infrastructure", "ChangeManager", "Clear", "Begin");
            // Drops all counts and split parts at once, so HasChanges becomes false.
            changedElements.Clear();
            ActionLogger.GetInstance.Log("Infrastructure", "ChangeManager", "Clear", "Finish");
        }
        #endregion Internal methods
    }

    /// <summary>
    /// Businness model for changing element.
    /// </summary>
    internal class Change {

        #region Public Properties
        /// <summary>
        /// Id of changed element
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// How many times the element has been changed.
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// New elements created after split.
        /// </summary>
        public IList<PDFElement> SplittedParts { get; set; } 
        #endregion Public Properties
    }
}
