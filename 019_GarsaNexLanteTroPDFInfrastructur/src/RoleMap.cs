/*
 * Models one role-map entry of a PDF document: a custom tag name (From) mapped onto another tag
 * name (To), both stored on an underlying IEntry model object. The From and To setters check
 * against the document from DocumentFactory.GetDocument and trim values over 127 UTF-16 bytes.
 * They record an undo change when the entry has a parent, and they report problems through
 * ErrorMessage with a property-change notification rather than by throwing. Parents walks the
 * document's RoleMaps from this entry's To through successive mappings, and HasInfiniteLoop tells
 * whether the last such walk met a cycle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.ComponentModel;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using ActionLogger = LoggerLibrary.ActionLogger;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class RoleMap : PDFElement
    {
        /// <summary>
        /// Written only by the constructors and the Parents getter; it reads true after a walk that
        /// came back to a name already on its stack.
        /// </summary>
        private bool _hasInfiniteLoop;
        /// <summary>
        /// Hides the base member of the same name. Both constructors fill it from ModelElement, and
        /// a model element that is not an IEntry leaves it null, so From and To then read as empty
        /// and their setters store nothing.
        /// </summary>
        private new IEntry _entry;

        #region Constructor

        /// <summary>
        /// RoleMap
        /// </summary>
        public RoleMap() : base(Models.ModelUtil.CreatEntry())
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(RoleMap), nameof(RoleMap), "Begin");

            // The entry comes from Models.ModelUtil.CreatEntry through the base constructor, so it
            // is read back from ModelElement rather than created here.
            _entry = ModelElement as IEntry;
            _hasInfiniteLoop = false;

            ActionLogger.GetInstance.Log("Infrastructure", nameof(RoleMap), nameof(RoleMap), "Finish");
        }

        /// <summary>
        /// Converts mapping to string
        /// </summary>
        /// <returns>String describing the role map entry</returns>
        public override string ToString()
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(RoleMap), nameof(ToString), "Begin");

            // Gives for example "Rolemap from MyHeading To H1" for From MyHeading and To H1; both
            // parts go through the getters, so a missing entry shows empty names.
            string result = $"Rolemap from {From} To {To}";

            ActionLogger.GetInstance.Log("Infrastructure", nameof(RoleMap), nameof(ToString), "Finish");

            return result;
        }

        #endregion Constructor

        #region Creat Entry

        /// <summary>
        /// Creates Entry
        /// </summary>
        /// <param name="entry"></param>
        public RoleMap(IEntry entry) : base(entry)
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(RoleMap), nameof(RoleMap), "Begin");

            _entry = ModelElement as IEntry;
            _hasInfiniteLoop = false;

            ActionLogger.GetInstance.Log("Infrastructure", nameof(RoleMap), nameof(RoleMap), "Finish");
        }


        /// <summary>
        /// Static function
        /// </summary>
        /// <returns>Model Created</returns>
        public static IEntry CreatEntry()
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(RoleMap), nameof(CreatEntry), "Begin");

            // Without a current document there is no model to create the entry in, so null is
            // returned.
            if (DocumentFactory.GetDocument() == null)
            {
                ActionLogger.GetInstance.Log("Infrastructure", nameof(RoleMap), nameof(CreatEntry), "Finish");
                return null;
            }

            var result = DocumentFactory.GetDocument().ModelDocument.GetModel().Create(ElementType.Entry, true) as IEntry;

            ActionLogger.GetInstance.Log("Infrastructure", nameof(RoleMap), nameof(CreatEntry), "Finish");

            return result;
        }
        #endregion Creat Entry

        #region Custom Tag
        /// <summary>
        /// From Custom Tag proprety
        /// </summary>
        public string From
        {
            get
            {
                var value = String.Empty;
                if (_entry != null)
                {
                    value = _entry.GetCustomTag();
                }
                return value;
            }
            set
            {
                // Assigning the current value again does nothing, so no undo record or
                // notification is produced; with no current document the assignment is ignored as
                // well.
                if (From != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        // From may equal To only when both are null or empty. For example From
                        // "Foo" with To "Foo" is refused with Messages.RoleMapMessage, while both
                        // empty passes.
                        if (value != To || (string.IsNullOrEmpty(value) && string.IsNullOrEmpty(To)))
                        {
                            // Encoding.Unicode is UTF-16, two bytes per character, so the 127-byte
                            // limit is passed at 64 characters. For a 70-character name (140
                            // bytes) the first 127 bytes are decoded: 63 whole characters plus one
                            // odd byte that decodes as U+FFFD, which is then stripped, leaving 63
                            // characters. A cut through a surrogate pair decodes the same way.
                            if (Encoding.Unicode.GetByteCount(value) > 127)
                            {
                                ErrorMessage = string.Format(Messages.ExceedStringLength, "From");
                                // The notification goes out while ErrorMessage holds the length
                                // warning; the duplicate checks below overwrite ErrorMessage
                                // afterwards.
                                RaisePropertyChanged(() => ErrorMessage);
                                value = Encoding.Unicode.GetString(Encoding.Unicode.GetBytes(value), 0, 127);
                                if (value.Contains('�'))
                                {
                                    value = value.Replace("�", "");
                                }
                            }

                            // Duplicate checks run only when the document already has role maps.
                            // Each check first loads ErrorMessage with its own message, so when
                            // that check matches, the message left behind names the cause.
                            bool duplicateRoleMap = false;

                            if (DocumentFactory.GetDocument().RoleMaps != null && DocumentFactory.GetDocument().RoleMaps.Count > 0)
                            {
                                var standard = RoleMappedElement.GetStandardTypeNames().ToList();
                                ErrorMessage = string.Format(Messages.StanderTagErrorMessage);
                                // A custom tag may not reuse a standard type name from
                                // RoleMappedElement.GetStandardTypeNames.
                                duplicateRoleMap = standard.Any(r => r == value);

                                if (!duplicateRoleMap)
                                {
                                    ErrorMessage = string.Format(Messages.SameCustomTagErrorMessage, value);
                                    // Compared with the From of every role map in the document;
                                    // this entry's own From cannot match, because it already
                                    // differs from value.
                                    duplicateRoleMap = DocumentFactory.GetDocument().RoleMaps.Select(a => a.From).ToList().Any(r => r == value);
                                }
                            }

                            // On success the pending message is cleared. The undo change is
                            // recorded only for an entry with a parent, and it is recorded before
                            // SetCustomTag so that the From passed to it is still the old one.
                            if (!duplicateRoleMap)
                            {
                                ErrorMessage = string.Empty;
                                if (_entry != null)
                                {
                                    if (_entry.GetParent() != null)
                                    {
                                        MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(From), From, value);
                                    }

                                    PDFDocument document = DocumentFactory.GetDocument();
                                    if (document != null)
                                    {
                                        document.ClearUpdateRoleMappedTypes();
                                    }

                                    _entry.SetCustomTag(value);
                                    RaisePropertyChanged(() => From);
                                }
                            }
                            else
                            {
                                // On a duplicate the tag stays unchanged and only ErrorMessage is
                                // announced.
                                RaisePropertyChanged(() => ErrorMessage);
                            }
                        }
                        else
                        {
                            ErrorMessage = Messages.RoleMapMessage;
                            RaisePropertyChanged(() => ErrorMessage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To proprety
        /// </summary>
        public string To
        {
            get
            {
                var value = String.Empty;
                if (_entry != null)
                {
                    value = _entry.GetMappedTo();
                }
                return value;
            }
            set
            {
                // To has the same no-op and no-document rules as From, but it runs no duplicate
                // checks, and it refuses any value equal to From, even when both are empty.
                if (To != value)
                {
                    if (DocumentFactory.GetDocument() != null)
                    {
                        if (value != From)
                        {
                            if (_entry != null)
                            {
                                // Same 127-byte UTF-16 cut as for From, done only when an entry
                                // exists.
                                if (Encoding.Unicode.GetByteCount(value) > 127)
                                {
                                    ErrorMessage = string.Format(Messages.ExceedStringLength, "To");
                                    RaisePropertyChanged(() => ErrorMessage);
                                    // For Surrogates
                                    value = Encoding.Unicode.GetString(Encoding.Unicode.GetBytes(value), 0, 127);
                                    if (value.Contains('�'))
                                    {
                                        value = value.Replace("�", "");
                                    }
                                }

                                PDFDocument document = DocumentFactory.GetDocument();
                                if (document != null)
                                {
                                    document.ClearUpdateRoleMappedTypes();
                                }

                                // The undo change is recorded while To still returns the old
                                // value, and only for an entry with a parent.
                                if (_entry.GetParent() != null)
                                {
                                    MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(To), To, value);
                                }

                                _entry.SetMappedTo(value);
                                RaisePropertyChanged(() => To);
                            }
                        }
                        else
                        {
                            ErrorMessage = Messages.RoleMapMessage;
                            RaisePropertyChanged(() => ErrorMessage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set by the From and To setters and announced through property change; only a successful
        /// From assignment clears it, so a message from an earlier refusal remains after a later
        /// successful To.
        /// </summary>
        public string ErrorMessage { get; private set; }

        #endregion Custom Tag

        #region Functions
        /// <summary>
        /// Deletes RoleMap
        /// </summary>
        public void Delete()
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(RoleMap), nameof(Delete), "Begin");

            // An entry whose parent is not a container is left where it is; only the model element
            // is removed from its parent.
            if (ModelParent != null && ModelParent is IModelElementContainer)
            {
                ((IModelElementContainer)ModelParent).RemoveChildElement(ModelElement);
            }

            ActionLogger.GetInstance.Log("Infrastructure", nameof(RoleMap), nameof(Delete), "Finish");
        }

        /// <summary>
        /// Edits Modified to Tag
        /// </summary>
        public void Edit(string to)
        {
            ActionLogger.GetInstance.Log("Infrastructure", nameof(RoleMap), nameof(Edit), "Begin");

            // Goes through the To setter, so the same refusal, trimming and undo rules apply.
            To = to;

            ActionLogger.GetInstance.Log("Infrastructure", nameof(RoleMap), nameof(Edit), "Finish");
        }

        /// <summary>
        ///  Push all toTypes in the role map
        ///  If the tag is in the role map 'From', the string 
        ///  check to see if the toString still appears in the From 
        ///  section of the role map
        /// </summary>
        [Browsable(false)]
        public Stack<string> Parents
        {
            get
            {
                // A new stack on each read; it stays empty when there is no document or the
                // document has no role maps.
                Stack<string> stack = new Stack<string>();

                PDFDocument document = DocumentFactory.GetDocument();

                if (document != null && document.RoleMaps != null && document.RoleMaps.Count > 0)
                {
                    // Walks from this entry's To through the mapping chain. For maps A to B and B
                    // to C with To equal to A, the walk pushes A, B and C, with C ending on top.
                    // When several maps share a From, FirstOrDefault follows the first.
                    string fromName = To;

                    stack.Push(fromName);
                    while (document.RoleMaps.Any(r => r.From == fromName))
                    {
                        var roleMap = document.RoleMaps.FirstOrDefault(r => r.From == fromName);
                        if (roleMap != null)
                        {
                            fromName = roleMap.To;

                            // A name already on the stack means the chain loops back. For maps A
                            // to B and B to A with To equal to A, A and B are pushed, then A
                            // repeats, the flag is set and the walk stops without pushing it
                            // again. Without this break the while loop would not end.
                            if (stack.Contains(fromName))
                            {
                                _hasInfiniteLoop = true;
                                break;
                            }

                            // The flag is written only inside the walk, so when To matches no From
                            // it keeps the value from the previous read.
                            _hasInfiniteLoop = false;
                            stack.Push(fromName);
                        }
                    }
                }

                return stack;
            }
        }

        [Browsable(false)]
        public bool HasInfiniteLoop
        {
            // Reflects the most recent Parents walk, so it has meaning only after Parents has been
            // read.
            get { return _hasInfiniteLoop; }
        }
        #endregion Functions
    }
}
