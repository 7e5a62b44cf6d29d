/*
 * Holds a PDF document model as an XmlDocument whose element nodes are model elements, with side
 * tables (an ID-to-ModelElementInfo map, page map, tag-child lists and root lists) kept in a
 * ModelElementCollections object. The constructor registers the model under ID 0 and creates the
 * Doc element through Create and AssignID. The model is filled either by ModelBuilder from Acrobat
 * handles or by the overridden Load, which parses the XML, reads and strips a trailing
 * ModelElementCollections block and rebinds the side tables to the parsed nodes. WriteModel
 * appends that block, saves, then removes it again. The loaded, discarded and modifiable flags and
 * the xmlLoading counter decide which lifecycle calls are accepted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Model.Impl.Common;
using CyviDor.Model.Impl.Common.Builder;
using CyviDor.Model.Impl.Common.Modifier;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// The document object is itself the root model element: its ID is fixed at ModelID, it reports
    /// no parent or siblings, and its children are the XmlDocument's own child nodes.
    /// </summary>
    public sealed class CommonLookModel : XmlDocument, IInternalModel
    {
        /// <summary>
        /// Zero is both the model's own ID and the starting value of lastAssignedElementID, so the
        /// first AssignID call hands out 1, which is the Doc element created in the constructor.
        /// </summary>
        private const int ModelID = 0;
        bool loaded;
        bool discarded;
        bool modifiable;
        /// <summary>
        /// Nesting depth of XML loading work. Load, ReadNode and CreateElement each raise it and
        /// lower it in a finally block, so during Load it may briefly be 3 (Load, then ReadNode,
        /// then CreateElement). IsLoading reports any value above zero.
        /// </summary>
        int xmlLoading;
        object obj;
        /// <summary>
        /// Statuses keyed by validator ID. It stays null until SetVerificationStatus gets a
        /// non-blank ID, and it returns to null when that method gets a blank ID.
        /// </summary>
        Dictionary<string, string> verificationStatus;
        /// <summary>
        /// Shared side tables that Create, AssignID, Load, WriteModel and ModelBuilder read and
        /// fill. Discard sets the field to null.
        /// </summary>
        ModelElementCollections modelElementCollections;
        IModelElementFactory factory;
        /// <summary>
        /// Acrobat handles passed in by the runtime constructor. They stay zero when the model is
        /// built for loading from XML.
        /// </summary>
        IntPtr pluginExtension = IntPtr.Zero;
        IntPtr avDoc = IntPtr.Zero;
        /// <summary>
        /// May start as zero and be filled on the first GetPDDoc call.
        /// </summary>
        IntPtr pdDoc = IntPtr.Zero;

        IntPtr asPathName = IntPtr.Zero;

        /// <summary>
        /// Highest element ID handed out or read back. AssignID pre-increments it. ElementInfos
        /// raises it to the largest loaded ID, so after loading IDs up to 57 the next AssignID
        /// gives 58 and cannot reuse a loaded ID.
        /// </summary>
        private int lastAssignedElementID = ModelID;

        /// <summary>
        /// Standard tag type names stored with key equal to value. It is filled lazily by
        /// addStandardTagTypes on the first GetStandardTagForTagName call and used as a membership
        /// set by the role-map lookups.
        /// </summary>
        public Hashtable _tagsInDocument = new Hashtable();

        /// <summary>
        /// Set only by LoadModelFromAcrobat, so it stays null for a model loaded from XML.
        /// </summary>
        private ModelBuildingConfig modelBuildingConfig = null;

        // To load model from XML file.
        // Used to initialize Model before Load ( XMLDocument.Load ).

        public CommonLookModel(IModelElementFactory factory)
            : this(factory, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero)
        {
            // The chained constructor has already built the declaration and the Doc element and
            // registered IDs 0 and 1. With every handle zero, SupportsRendering returns false.
            // ReBuildModelElementsMap later relies on the ID 0 and Doc entries made here still
            // being in the info map.
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "CommonLookModel", "Begin");



            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "CommonLookModel", "Finish");


        }


        /// <summary>
        /// True only when the model was built with a non-zero AVDoc handle. Discard zeros that
        /// handle, so it is false afterwards.
        /// </summary>
        public bool SupportsRendering()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "SupportsRendering", "Begin");



            bool result = this.avDoc != IntPtr.Zero;

            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "SupportsRendering", "Finish");
            return result;
        }

        // To create Model from Acrobat runtime.
        public CommonLookModel(IModelElementFactory factory, IntPtr pluginExtension,
             IntPtr avDoc, IntPtr asPathName, IntPtr pdDoc)
        {
            // Order matters here: the collections must exist before the model's own info entry is
            // added and before Create runs, because AssignID writes into modelElementsInfo. The
            // declaration is appended before the Doc element, so Doc becomes the DocumentElement
            // and sits after the declaration.
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "CommonLookModel", "Begin");

            this.factory = factory;
            this.pluginExtension = pluginExtension;
            this.avDoc = avDoc;
            this.pdDoc = pdDoc;
            this.asPathName = asPathName;

            // A fresh, empty set of side tables. Every later info entry, including the Doc's, goes
            // into it.
            modelElementCollections = new ModelElementCollections();

            // Info entry for the model itself. It is stored under ID 0 directly, because AssignID
            // would increment the counter and give the model a new ID.
            ModelElementInfo modelInfo = new ModelElementInfo(this);

            // Do not call model.AssignID, Model ID should not change
            modelElementCollections.modelElementsInfo.Add(GetID(), modelInfo);

            // Also do not create ModelElement via calling Model.Create
            this.AppendChild(CreateXmlDeclaration("1.0", "UTF-8", string.Empty));

            // Creates the Doc element as the model's only structural child. This must follow the
            // declaration append so the XML stays well-formed with one root element.
            SetStructuralElement(CyviDor.Model.ElementType.Doc);
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "CommonLookModel", "Finish");


        }

        void SetStructuralElement(ElementType elementType)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "SetStructuralElement", "Begin");


            // assignID is true, so this is the first AssignID call: the counter moves from 0 to 1
            // and Doc gets ID 1 plus its own info entry.
            ModelElement element = (ModelElement)Create(elementType, true);
            ModelElementInfo elementInfo = GetModelElementInfo(element.GetID());
            // Records the model (ID 0) as Doc's model parent, since Doc is not linked to the model
            // through ModelElement creation.
            elementInfo.SetModelParentID(GetID());
            // Appending makes Doc the DocumentElement. GetDoc, LoadModelElementCollections and the
            // WriteModel methods all locate content through it.
            this.AppendChild(element);
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "SetStructuralElement", "Finish");

        }

        // For IModelElement
        public ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetElementType", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetElementType", "Finish");
            // Reports the Model type, not Doc, because this object represents the model root.
            return ElementType.Model;
        }

        public string GetModelElementTypeName()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetModelElementTypeName", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetModelElementTypeName", "Finish");
            // For an XmlDocument, LocalName is the fixed node name "#document", not a model type
            // name.
            return this.LocalName;
        }

        public int GetID()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetID", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetID", "Finish");
            return ModelID;
        }

        public IntPtr GetPluginExtension()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetPluginExtension", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetPluginExtension", "Finish");
            return pluginExtension;
        }

        public IntPtr GetAVDoc()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetAVDoc", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetAVDoc", "Finish");
            return avDoc;
        }

        public IntPtr GetPDDoc()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetPDDoc", "Begin");


            // Lazy cache: when the constructor got a zero pdDoc, the first call asks Acrobat for
            // the PDDoc of avDoc and later calls return the stored handle.
            if (pdDoc == IntPtr.Zero)
            {
                pdDoc = AVLayer.AVDocGetPDDoc(avDoc);
            }

            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetPDDoc", "Finish");
            return pdDoc;
        }

        public IModelElement GetModelElementById(int modelElementID)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetModelElementById", "Begin");


            // Null when the ID was never registered or was removed by Discard(int). After Unload
            // the entry may still exist but hold a null element, so null is returned then as well.
            ModelElementInfo elementInfo = GetModelElementInfo(modelElementID);
            if (elementInfo != null)
            {
                ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetModelElementById", "Finish");
                return elementInfo.modelElement;
            }
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetModelElementById", "Finish");
            return null;
        }

        public IModel GetModel()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetModel", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetModel", "Finish");
            return this;
        }

        public IEnumerableModelElement GetParent()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetParent", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetParent", "Finish");
            // The model is the top of the tree, so it has no parent. GetChildElementById uses a
            // child's GetParent reference equal to this object to decide direct membership.
            return null;
        }

        public IModelElement GetNextSibling()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetNextSibling", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetNextSibling", "Finish");
            return null;
        }

        public IModelElement GetPreviousSibling()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetPreviousSibling", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetPreviousSibling", "Finish");
            return null;
        }
        // End of "For IModelElement"

        public IDoc GetDoc()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetDoc", "Begin");


            // The XmlNode string indexer returns the first child element with that name, here the
            // DocumentElement created in the constructor or read by Load. It is null if no such
            // child exists, for example after Unload's RemoveAll.
            IDoc doc = (IDoc)this[Doc.ModelElementTypeName];
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetDoc", "Finish");
            return doc;
        }

        public IModelElement Create(ElementType elementType, bool assignID)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "Create", "Begin");


            // The element name is derived from the type through ModelUtil, so callers need only
            // the ElementType.
            IModelElement me = Create(elementType, ModelUtil.GetElementTypeName(elementType), assignID);
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "Create", "Finish");
            return me;
        }

        public IModelElement Create(ElementType elementType, string elementTypeName, bool assignID)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "Create", "Begin");


            // The factory chooses the concrete element class. A null result means the type is
            // unsupported and is raised as a ModelException naming the type.
            IInternalModelElement modelElement = factory.Create(elementType, elementTypeName, this);
            if (modelElement == null)
            {
                throw new ModelException("Can't create this model element: " + ModelUtil.GetElementTypeName(elementType));
            }

            // CreateElement passes false while XML is parsed, because parsed elements get their
            // info entries from the saved modelElementInfos block instead of new IDs.
            if (assignID)
            {
                AssignID(modelElement);
            }

            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "Create", "Finish");
            return modelElement;
        }

        /// <summary>
        /// XmlDocument calls this overload for every element it builds, both while parsing and from
        /// the single-name CreateElement used when writing the side-table block. Names that
        /// ModelUtil maps to a model type become factory-built model elements. Names it maps to
        /// ElementType.None become plain XmlElements.
        /// </summary>
        public override XmlElement CreateElement(string prefix, string localName, string namespaceURI)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "CreateElement", "Begin");


            try
            {
                // Raised before the factory runs, so IsLoading reports true while the element is
                // being built.
                xmlLoading++;
                // If in Load, ReadNode will be called, but the Created element
                // is not the one that read from file...
                ElementType elementType = ModelUtil.GetElementType(localName);

                if (elementType != ElementType.None)
                {
                    XmlElement xmlElement = (XmlElement)Create(elementType, localName, false);
                    ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "CreateElement", "Finish");
                    return xmlElement;
                }

                XmlElement element = base.CreateElement(prefix, localName, namespaceURI);
                ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "CreateElement", "Finish");
                return element;
            }
            finally
            {
                // The finally block restores the counter even when the factory throws, for example
                // through the ModelException in Create.
                xmlLoading--;
            }

        }

        /// <summary>
        /// Only wraps the base node reader so IsLoading is true for its duration. The nodes
        /// themselves still come from the CreateElement override.
        /// </summary>
        public override XmlNode ReadNode(XmlReader reader)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "ReadNode", "Begin");


            try
            {
                xmlLoading++;
                XmlNode xmlNode = base.ReadNode(reader);
                ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "ReadNode", "Finish");
                return xmlNode;
            }
            finally
            {
                xmlLoading--;
            }
        }

        /// <summary>
        /// XmlDocument's string, file and stream load methods end in this overload, so
        /// LoadModelFromXmlString and LoadModelFromXmlFile go through the same guards and
        /// side-table handling.
        /// </summary>
        public override void Load(XmlReader reader)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "Load", "Begin");


            try
            {
                // The guard runs before the counter is raised, because otherwise IsLoading would
                // be true from this method's own increment. It also rejects a second Load, since a
                // successful load sets the loaded flag.
                if (IsDiscarded() || IsLoaded() || IsLoading())
                {
                    throw new ModelException("Can't load model at this stage, model is either discarded or loaded/loading");
                }

                xmlLoading++;
                base.Load(reader);

                // Contains ModelElementCollections will be delete after
                // loading from XML
                LoadModelElementCollections();

                // Must run after LoadModelElementCollections, because it rebinds the info entries
                // and lists that were just read to the parsed nodes.
                ReBuildModelElementsMap();

                // Only this XML path marks the model modifiable. An Acrobat-built model needs
                // SetModifiable(true) before ApplyModelChanges accepts it.
                SetModifiable(true);
            }
            finally
            {
                xmlLoading--;
            }
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "Load", "Finish");
        }

        /// <summary>
        /// Expects the side-table block as the last child of the DocumentElement, where
        /// WriteModelElementCollectionsToXML puts it. Without that block the collections keep only
        /// the constructor's entries.
        /// </summary>
        private void LoadModelElementCollections()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "LoadModelElementCollections", "Begin");


            XmlNode lastNode = DocumentElement.LastChild;
            if (lastNode == null || lastNode.Name != "ModelElementCollections")
            {
                ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "LoadModelElementCollections", "Finish");
                return;
            }

            // The block is detached before it is walked, so its saved copies are not part of the
            // Doc tree that MapModelElements later traverses. Its children remain enumerable from
            // the detached node.
            DocumentElement.RemoveChild(lastNode);

            IEnumerator childrenEnum = lastNode.GetEnumerator();
            
            while (childrenEnum.MoveNext())
            {
                XmlNode ctNode = (XmlNode)childrenEnum.Current;
                
                // Section names match those written by WriteModelElementCollectionsToXML. Any
                // other child name is ignored.
                switch (ctNode.Name)
                {
                    case "modelElementInfos":
                        ElementInfos(ctNode);
                        break;

                    case "tagIDsToDirectChildren":
                        int tagID;
                        foreach (XmlNode node in ctNode.ChildNodes)
                        {
                            // Child names have the form "TagID" followed by the key, so "TagID42"
                            // yields 42. A name whose remainder is not an integer is skipped.
                            if (!int.TryParse(node.Name.Replace("TagID", string.Empty), out tagID))
                            {
                                continue;
                            }

                            ArrayList children = new ArrayList();
                            // Each saved child must be a model element built by the CreateElement
                            // override, because the foreach casts every node to ModelElement.
                            foreach (ModelElement child in node.ChildNodes)
                            {
                                children.Add(child);
                            }

                            // The indexer is used, so a repeated tag ID replaces the earlier child
                            // list instead of failing.
                            modelElementCollections.tagIDsToDirectChildren[tagID] = children;
                        }
                        break;
                    case "pages":
                        foreach (IPage page in ctNode.ChildNodes)
                        {
                            // Keyed by each saved page's own number. The values are still the
                            // saved copies until ReBuildModelElementsMap swaps in the live pages.
                            modelElementCollections.pages.Add(page.GetNumber(), page);
                        }
                        break;
                    case "rootTagDirectChildren":
                        // These too are saved copies at this point, and they are replaced in place
                        // by ToLiveElements later.
                        foreach (ModelElement modelElement in ctNode.ChildNodes)
                        {
                            modelElementCollections.rootTagDirectChildren.Add(modelElement);
                        }
                        break;

                    case "rootBookmarkDirectChildren":
                        foreach (ModelElement modelElement in ctNode.ChildNodes)
                        {
                            modelElementCollections.rootBookmarkDirectChildren.Add(modelElement);
                        }
                        break;
                }//end of Switch
                
            }//end of while
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "LoadModelElementCollections", "Finish");
        }

        /// <summary>
        /// Each child is a saved copy of an element carrying four extra attributes. The copy yields
        /// a new info entry, the highest ID is tracked, and each attribute is parsed into the entry
        /// and then stripped. A missing attribute or a non-integer value throws and aborts Load.
        /// </summary>
        void ElementInfos(XmlNode node)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "ElementInfos", "Begin");


            foreach (XmlElement element in node.ChildNodes)
            {
                IInternalModelElement me = (IInternalModelElement)element;
                // Create ModelElementInfo without adding it to
                // modelElement as that will be added when model is loaded
                ModelElementInfo mei = me.CreateModelElementInfo();

                // Keeps the larger of the current counter and this element's ID. For example, with
                // the counter at 1 and a loaded ID of 57, the counter becomes 57.
                lastAssignedElementID = lastAssignedElementID > mei.GetElementID() ?
                    lastAssignedElementID : mei.GetElementID();

                // Only IDs above 20 are written, so these keys do not collide with the model (0)
                // and Doc (1) entries registered by the constructor. A repeated saved ID makes Add
                // throw.
                modelElementCollections.modelElementsInfo.Add(me.GetID(), mei);

                // Removing each attribute after reading it leaves its value only in the info
                // entry. This affects only the detached copy, not the live tree.
                mei.flatIndex = int.Parse(element.Attributes["flatIndex"].Value);
                element.RemoveAttribute("flatIndex");

                mei.SetAcrobatParentID(int.Parse(element.Attributes["acrobatParentID"].Value));
                element.RemoveAttribute("acrobatParentID");

                mei.SetIndexWithinAcrobatParent(
                    int.Parse(element.Attributes["indexWithinAcrobatParent"].Value));
                element.RemoveAttribute("indexWithinAcrobatParent");

                mei.SetModelParentID(int.Parse(element.Attributes["modelParentID"].Value));
                element.RemoveAttribute("modelParentID");
            }
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "ElementInfos", "Finish");
        }

        /// <summary>
        /// Points info entries at the nodes of the parsed tree. The model entry is rebound to this
        /// object, Doc's entry to the parsed Doc, and every descendant of Doc by ID. The side-table
        /// lists are then swapped from copies to live nodes, tag types are refreshed, and pages
        /// outside the Doc tree are mapped last.
        /// </summary>
        private void ReBuildModelElementsMap()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "ReBuildModelElementsMap", "Begin");


            // The ID 0 entry is the one the constructor added. It is pointed back at this object
            // after parsing.
            ModelElementInfo modelInfo = GetModelElementInfo(GetID());
            modelInfo.modelElement = this;

            // Doc's info entry is rebound to the Doc element that was just parsed, which replaces
            // the element created in the constructor.
            modelInfo = GetModelElementInfo(GetDoc().GetID());
            modelInfo.modelElement = GetDoc();

            // Must precede the list swaps below, because LiveElement finds live nodes through the
            // info entries that this walk fills.
            MapModelElements(GetDoc());

            // The collections were filled with the saved copies; point them at the live nodes.
            foreach (IList list in modelElementCollections.tagIDsToDirectChildren.Values) ToLiveElements(list);
            // Same in-place swap for the root tag and bookmark lists.
            ToLiveElements(modelElementCollections.rootTagDirectChildren);
            ToLiveElements(modelElementCollections.rootBookmarkDirectChildren);
            // The keys are copied first so the page map can be written while the loop runs.
            foreach (object pageNum in new ArrayList(modelElementCollections.pages.Keys))
                modelElementCollections.pages[pageNum] = LiveElement(modelElementCollections.pages[pageNum]);

            // Need to do this only if the role map was customized.
            // we use the "loaded" flag to indicate that we are done loading.
            // Set the flag on now so the SetTagType will work.
            RestoreTagsType();

            // Pages that were not reached from the Doc tree still have an info entry without an
            // element, so their saved copy is kept by LiveElement and becomes their live element
            // here, together with its subtree.
            MapPrivatePages();

            // Set last, so the guards in Load, WriteModel, Unload and ApplyModelChanges see a
            // loaded model only after all rebinding is done.
            loaded = true;
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "ReBuildModelElementsMap", "Finish");
        }

        /// <summary>
        /// Replaces each list item in place. The count and order stay the same.
        /// </summary>
        private void ToLiveElements(IList list)
        {
            for (int i = 0; i < list.Count; i++) list[i] = LiveElement(list[i]);
        }

        /// <summary>
        /// Finds the info entry by the copy's ID and returns its bound element. If there is no
        /// entry or no bound element, the copy itself is kept. For example, a copy with ID 42 whose
        /// entry points at the parsed node becomes that node.
        /// </summary>
        private object LiveElement(object copy) => GetModelElementInfo(((IModelElement)copy).GetID())?.modelElement ?? copy;

        /// <summary>
        /// Walks every tag reachable from the Doc's tag collection, depth first, and refreshes its
        /// type.
        /// </summary>
        private void RestoreTagsType()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "RestoreTagsType", "Begin");


            IRoleMap roleMap = GetDoc().GetRoleMap();

            foreach (ITag childTag in GetDoc().GetTags())
            {
                RestoreTagType(childTag, roleMap);
            }
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "RestoreTagsType", "Finish");

        }

        private void RestoreTagType(ITag tag, IRoleMap roleMap)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "RestoreTagType", "Begin");


            ModelElementInfo modelElementInfo = GetModelElementInfo(tag.GetID());
            // refresh the tag type
            tag.SetTagTypeName(tag.GetTagTypeName(), modelElementInfo.GetElementType());

            foreach (IModelElement childElement in tag)
            {
                ITag childTag = childElement as ITag;
                // Non-tag children are skipped, and their subtrees are not searched for tags.
                if (childTag != null) RestoreTagType(childTag, roleMap);
            }
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "RestoreTagType", "Finish");
        }

        /// <summary>
        /// Binds pages whose info entry still has no element after the Doc tree walk, then maps
        /// their descendants. Pages already bound are left as they are.
        /// </summary>
        private void MapPrivatePages()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "MapPrivatePages", "Begin");


            IDictionaryEnumerator allPagesEnum = modelElementCollections.pages.GetEnumerator();
            while (allPagesEnum.MoveNext())
            {
                IPage page = (IPage)allPagesEnum.Value;
                ModelElementInfo pagesInfo = GetModelElementInfo(page.GetID());
                if (pagesInfo.modelElement == null)
                {
                    pagesInfo.modelElement = page;
                    MapModelElements(page);
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "MapPrivatePages", "Finish");
        }

        /// <summary>
        /// Depth-first walk that binds each element to its info entry by ID. Elements without an
        /// entry are left unbound, but their children are still visited.
        /// </summary>
        private void MapModelElements(IEnumerableModelElement element)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "MapModelElements", "Begin");


            foreach (IModelElement child in element)
            {
                ModelElementInfo info = GetModelElementInfo(child.GetID());
                if (info != null)
                    info.modelElement = child;

                IEnumerableModelElement enumChild = child as IEnumerableModelElement;
                if (enumChild != null)
                {
                    MapModelElements(enumChild);
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "MapModelElements", "Finish");
        }


        public bool IsLoading()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "IsLoading", "Begin");


            // Zero outside any Load, ReadNode or CreateElement call.
            bool result = xmlLoading > 0;
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "IsLoading", "Finish");
            return result;
        }

        public void LoadModelFromXmlString(string xmlString)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "LoadModelFromXmlString", "Begin");


            // LoadXml parses through the overridden Load, so the same guards and side-table
            // handling apply.
            LoadXml(xmlString);
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "LoadModelFromXmlString", "Finish");
        }

        public void LoadModelFromXmlFile(string xmlFileName)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "LoadModelFromXmlFile", "Begin");


            // The file name overload also ends in the overridden Load.
            Load(xmlFileName);
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "LoadModelFromXmlFile", "Finish");
        }

        /// <summary>
        /// Pre-increments the counter, so IDs start at 1 and rise by one per call. For example,
        /// right after construction the counter is 1 and the next element gets 2. The new info
        /// entry is added under that ID.
        /// </summary>
        public void AssignID(IInternalModelElement modelElement)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "AssignID", "Begin");


            lastAssignedElementID++;
            modelElement.SetID(lastAssignedElementID);
            modelElementCollections.modelElementsInfo.Add(
                lastAssignedElementID, modelElement.CreateModelElementInfo());
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "AssignID", "Finish");
        }


        public IPage GetPage(int pageNum)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetPage", "Begin");


            // Looked up by page number, the same key used when pages are stored.
            IPage result = (IPage)modelElementCollections.pages[pageNum];
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetPage", "Finish");
            return result;
        }

        /// <summary>
        /// Accepted only on a fresh model, as with Load. A passed-in config wins. Otherwise the
        /// config is read from a JSON file under the common application data folder. ModelBuilder
        /// then builds the model from the Acrobat handles, and the model is marked loaded but not
        /// modifiable.
        /// </summary>
        public void LoadModelFromAcrobat(ModelBuildingConfig modelBuildingConfig = null)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "LoadModelFromAcrobat", "Begin");


            if (IsDiscarded() || IsLoaded() || IsLoading())
            {
                throw new ModelException("Can't load model at this stage, model is either discarded or loaded/loading");
            }

            // To create model from Acrobat
            // Get modelBuildingConfig from configuration file |XMLModelBuildingConfig.json|.
            // Stock location of this file is : |C:\ProgramData\GarsaNex Technologies\CommonLook AI Service\XMLModelBuildingConfig.json|.
            string pathModelBuildingConfig = System.IO.Path.Combine(Environment.GetFolderPath(
                Environment.SpecialFolder.CommonApplicationData), @"GarsaNex Technologies\CommonLook AI Service\XMLModelBuildingConfig.json");
            // Stored before ModelBuilder is created, so the builder can read it through
            // GetModelBuildingConfig.
            this.modelBuildingConfig = modelBuildingConfig ?? ModelBuildingConfig.Instance(pathModelBuildingConfig);

            ModelBuilder modelBuilder = new ModelBuilder(this);

            // Now, build model
            modelBuilder.BuildModel();

            loaded = true;
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "LoadModelFromAcrobat", "Finish");
        }

        /// <summary>
        /// Requires a modifiable, loaded, idle model that is not discarded. ModelModifier applies
        /// the changes and returns the list of Acrobat IDs it modified, which is passed back
        /// unchanged.
        /// </summary>
        public IList ApplyModelChanges(IDictionary changedElements)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "ApplyModelChanges", "Begin");
            if (!IsModifiable() || IsDiscarded() || !IsLoaded() || IsLoading())
            {
                throw new ModelException("Can't change model at this stage, model is either unmodifable, " +
                    "discarded, not loaded or is loading");
            }

            ModelModifier modifier = new ModelModifier(this, changedElements);
            IList modifiedAcrobatIDs = modifier.ModifyModel();
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "ApplyModelChanges", "Finish");
            return modifiedAcrobatIDs;
        }

        /// <summary>
        /// Only the info entry is dropped, so the node stays in the XML tree. GetModelElementById
        /// returns null for that ID afterwards.
        /// </summary>
        public void Discard(int elementID)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "Discard", "Begin");


            // We do not remove it from Xml document here because
            // we need to remove it when we are iterating IXMLDOMNodeList
            modelElementCollections.modelElementsInfo.Remove(elementID);
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "Discard", "Finish");
        }

        /// <summary>
        /// RemoveAll clears every node, including the declaration and Doc. Info entries survive,
        /// but most lose their element reference. Afterwards the model counts as not loaded.
        /// </summary>
        public void Unload()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "Unload", "Begin");


            if (IsDiscarded() || !IsLoaded() || IsLoading())
            {
                throw new ModelException("Can't unload model at this stage, model is either discarded, " +
                    "not loaded or is loading");
            }

            RemoveAll();
            // Must follow RemoveAll. Kept entries remain reachable by ID, so GetModelElementById
            // returns null for cleared elements and the kept object for marked containers and
            // internal text.
            NullifyModelElements();

            loaded = false;
            xmlLoading = 0;

            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "Unload", "Finish");
        }

        private void NullifyModelElements()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "NullifyModelElements", "Begin");


            IDictionaryEnumerator enumerator = modelElementCollections.modelElementsInfo.GetEnumerator();

            while (enumerator.MoveNext())
            {
                ModelElementInfo info = (ModelElementInfo)enumerator.Value;

                // Internal text and marked content objects are not removed from
                // the XmlDocument so we need to keep track of them separately and
                // keep them even after the rest of the model is unloaded.  This
                // allows us to still use the information that these objects hold
                // after the model has been unloaded or migrated to another Acrobat
                // PDDoc.  In effect, what we're doing here is keeping a static
                // model of these two modelElementTypes and nulling the reference
                // to the dynamic model being unloaded.  The saved copies of the
                // fragments of the dynamic model can continue to be used as
                // describing the PDF until a new model is loaded.

                if (info.GetElementType() != ElementType.MarkedContainer &&
                    info.GetElementType() != ElementType.InternalText)
                {
                    info.modelElement = null;
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "NullifyModelElements", "Finish");
        }

        /// <summary>
        /// Unload runs first, so its guard also applies here: only a loaded model that is not
        /// discarded and not loading can be discarded. The discarded flag then blocks Load,
        /// LoadModelFromAcrobat, WriteModel, Unload and ApplyModelChanges.
        /// </summary>
        public void Discard()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "Discard", "Begin");


            Unload();

            pluginExtension = IntPtr.Zero;
            avDoc = IntPtr.Zero;
            asPathName = IntPtr.Zero;

            // Dropping the collections removes every info entry and side table along with the
            // handles above.
            modelElementCollections = null;

            discarded = true;
            modifiable = false;
            factory = null;

            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "Discard", "Finish");
        }

        public bool IsDiscarded()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "IsDiscarded", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "IsDiscarded", "Finish");
            return discarded;
        }

        public bool IsLoaded()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "IsLoaded", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "IsLoaded", "Finish");
            return loaded;
        }

        /// <summary>
        /// Requires a loaded model that is not discarded and not loading. The side-table block is
        /// appended, the document is saved, and the finally block removes the DocumentElement's
        /// last child, which is that block, so the live tree is restored even if Save throws.
        /// </summary>
        public void WriteModel(string xmlFileName)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "WriteModel", "Begin");


            if (IsDiscarded() || !IsLoaded() || IsLoading())
            {
                throw new ModelException("Can't write model at this stage, model is either discarded, " +
                    "not loaded or is loading");
            }

            // The side tables go in a trailing block that a reload reads and removes; it is taken
            // out of the live tree again once written.
            WriteModelElementCollectionsToXML();
            try { Save(xmlFileName); }
            finally { DocumentElement.RemoveChild(DocumentElement.LastChild); }

            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "WriteModel", "Finish");
        }

        /// <summary>
        /// Builds one trailing element with five sections whose names LoadModelElementCollections
        /// switches on. The sections hold clones of elements, so live nodes are neither moved nor
        /// changed by the extra attributes.
        /// </summary>
        private void WriteModelElementCollectionsToXML()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "WriteModelElementCollectionsToXML", "Begin");


            XmlNode ctElem = CreateElement("ModelElementCollections");
            DocumentElement.AppendChild(ctElem);

            // Just serialize all allowed ModelElement objects.
            XmlNode allElements = CreateElement("modelElementInfos");
            ctElem.AppendChild(allElements);
            // Each clone carries its info entry's fields as four attributes, which ElementInfos
            // reads back and strips on reload.
            foreach (ModelElementInfo info in modelElementCollections.modelElementsInfo.Values)
            {
                ModelElement ele = info.modelElement as ModelElement;
                // Entries without a bound element, and elements with ID 20 or lower such as the
                // model and Doc, are left out. After a reload those low IDs come from the
                // constructor instead.
                if (ele != null && ele.GetID() > 20)
                {
                    ele = ele.Clone() as ModelElement;
                    ele.SetAttribute("acrobatParentID", info.GetAcrobatParentID().ToString());
                    ele.SetAttribute("flatIndex", info.flatIndex.ToString());
                    ele.SetAttribute("indexWithinAcrobatParent", info.GetIndexWithinAcrobatParent().ToString());
                    ele.SetAttribute("modelParentID", info.GetModelParentID().ToString());

                    allElements.AppendChild(ele);
                }
            }

            XmlNode tagIDsToDirectChildren = CreateElement("tagIDsToDirectChildren");
            ctElem.AppendChild(tagIDsToDirectChildren);
            foreach (DictionaryEntry entry in modelElementCollections.tagIDsToDirectChildren)
            {
                // The key is folded into the element name, so key 42 gives a TagID42 element that
                // is parsed back to 42 on load.
                XmlNode newChild = CreateElement("TagID" + entry.Key?.ToString());
                tagIDsToDirectChildren.AppendChild(newChild);
                foreach (ModelElement child in (IList)entry.Value)
                {
                    newChild.AppendChild(child.Clone());
                }
            }

            XmlNode pages = CreateElement("pages");
            ctElem.AppendChild(pages);
            foreach (DictionaryEntry entry in modelElementCollections.pages)
            {
                ModelElement child = entry.Value as ModelElement;
                // Every page value must be a ModelElement, because the as-cast result is cloned
                // without a null check.
                pages.AppendChild(child.Clone());
            }


            XmlNode rootTagDirectChildren = CreateElement("rootTagDirectChildren");
            ctElem.AppendChild(rootTagDirectChildren);
            foreach (ModelElement child in modelElementCollections.rootTagDirectChildren)
            {
                rootTagDirectChildren.AppendChild(child.Clone());
            }

            XmlNode rootBookmarkDirectChildren = CreateElement("rootBookmarkDirectChildren");
            ctElem.AppendChild(rootBookmarkDirectChildren);
            foreach (ModelElement child in modelElementCollections.rootBookmarkDirectChildren)
            {
                rootBookmarkDirectChildren.AppendChild(child.Clone());
            }
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "WriteModelElementCollectionsToXML", "Finish");
        }

        /// <summary>
        /// Same checks and append-save-remove sequence as the file overload, but writes to the
        /// given StringWriter.
        /// </summary>
        public void WriteModel(StringWriter stringWriter)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "WriteModel", "Begin");


            if (IsDiscarded() || !IsLoaded() || IsLoading())
            {
                throw new ModelException("Can't write model at this stage, model is either discarded, " +
                    "not loaded or is loading");
            }

            WriteModelElementCollectionsToXML();
            try { Save(stringWriter); }
            finally { DocumentElement.RemoveChild(DocumentElement.LastChild); }
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "WriteModel", "Finish");
        }

        public String GetSessionID()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetSessionID", "Begin");


            // Doc must implement IInternalDoc, because the session ID comes from the Doc through
            // that cast.
            String sessionID = ((IInternalDoc)this.GetDoc()).GetSessionID();
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetSessionID", "Finish");
            return sessionID;
        }

        public ModelElementFactoryType GetModelElementFactoryType()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetModelElementFactoryType", "Begin");


            // The factory supplied to the constructor reports its own type.
            ModelElementFactoryType type = factory.GetFactoryType();
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetModelElementFactoryType", "Finish");
            return type;
        }

        public ModelBuildingConfig GetModelBuildingConfig()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetModelElementFactoryType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetModelElementFactoryType", "Finish");
            // Null for a model loaded from XML, because only LoadModelFromAcrobat sets it.
            return this.modelBuildingConfig;
        }

        public ModelElementCollections GetModelElementCollections()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetModelElementCollections", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetModelElementCollections", "Finish");
            // Returns the live collections object that callers such as ModelBuilder fill, and null
            // after Discard.
            return modelElementCollections;
        }

        public IntPtr GetASPathName()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetASPathName", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetASPathName", "Finish");
            return asPathName;
        }

        /// <summary>
        /// This and the following document-level getters read their values from the Doc through
        /// IInternalDoc, so each one needs a Doc element in the tree.
        /// </summary>
        public int GetNumberOfPages()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetNumberOfPages", "Begin");


            int numberOfPages = ((IInternalDoc)GetDoc()).GetNumberOfPages();
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetNumberOfPages", "Finish");
            return numberOfPages;
        }

        public String GetAcrobatFilePath()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetAcrobatFilePath", "Begin");


            String filePath = ((IInternalDoc)GetDoc()).GetAcrobatFilePath();
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetAcrobatFilePath", "Finish");
            return filePath;
        }

        /// <summary>
        /// Set to true by Load or SetModifiable and set to false by Discard.
        /// </summary>
        public Boolean IsModifiable()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "IsModifiable", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "IsModifiable", "Finish");
            return modifiable;
        }

        /// <summary>
        /// Lets a model built from Acrobat become modifiable, since only the XML Load path sets the
        /// flag itself.
        /// </summary>
        public void SetModifiable(Boolean modifiable)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "SetModifiable", "Begin");


            this.modifiable = modifiable;
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "SetModifiable", "Finish");
        }

        public Boolean HasChildren()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "HasChildren", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "HasChildren", "Finish");
            // Counts document-level nodes, so it is true right after construction because of the
            // declaration and Doc.
            return this.HasChildNodes;
        }

        public int GetChildrenCount()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetChildrenCount", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetChildrenCount", "Finish");
            // Includes the XML declaration, so a freshly constructed model reports 2.
            return this.ChildNodes.Count;
        }

        public IModelElement GetFirstChildElement()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetFirstChildElement", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetFirstChildElement", "Finish");
            return (IModelElement)this.FirstChild;
        }

        public IModelElement GetLastChildElement()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetLastChildElement", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetLastChildElement", "Finish");
            return (IModelElement)this.LastChild;
        }

        public IModelElement GetChildElementAt(int index)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetChildElementAt", "Begin");


            // Indexes the document's child nodes, so index 0 is the declaration and index 1 is Doc
            // after construction.
            IModelElement element = (IModelElement)this.ChildNodes.Item(index);
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetChildElementAt", "Finish");
            return element;
        }

        /// <summary>
        /// Compares node references while walking siblings. The declaration counts toward the
        /// index, so Doc is found at 1, and a node that is not a direct child gives -1.
        /// </summary>
        public int GetChildElementIndex(IModelElement childElement)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetChildElementIndex", "Begin");


            int index = 0;

            for (XmlNode node = this.FirstChild; node != null; node = node.NextSibling, index++)
            {
                if (childElement == node)
                {
                    ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetChildElementIndex", "Finish");
                    return index;
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetChildElementIndex", "Finish");
            return -1;
        }

        public IModelElement GetChildElementById(int childID)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetChildElementById", "Begin");


            IModelElement child = this.GetModelElementById(childID);
            // The element must be registered and must report this model as its parent. A deeper
            // descendant with the same ID returns null.
            if (child != null && child.GetParent() == this)
            {
                ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetChildElementById", "Finish");
                return child;
            }
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetChildElementById", "Finish");
            return null;
        }

        public object GetObject()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetObject", "Begin");


            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetObject", "Finish");
            // Opaque object attached by a caller. It is stored and returned unchanged.
            return obj;
        }

        public void SetObject(object obj)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "SetObject", "Begin");


            this.obj = obj;
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "SetObject", "Finish");
        }

        public String GetVerificationStatus(String validatorId)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetVerificationStatus", "Begin");


            // Null when no status map exists yet or when the validator has no entry.
            string result = null;
            if (verificationStatus != null && verificationStatus.ContainsKey(validatorId))
                result = verificationStatus[validatorId];
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetVerificationStatus", "Finish");
            return result;
        }

        public void SetVerificationStatus(String validatorId, String verificationStatus)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "SetVerificationStatus", "Begin");


            // A blank validator ID clears every status, not just one.
            if (string.IsNullOrWhiteSpace(validatorId))
            {
                this.verificationStatus = null;
            }
            else
            {
                if (this.verificationStatus == null)
                    this.verificationStatus = new Dictionary<string, string>();
                // A non-blank status sets or overwrites this validator's entry. A blank status
                // removes it. For example, setting "passed" and then "" for the same ID leaves no
                // entry.
                if (!string.IsNullOrWhiteSpace(verificationStatus))
                    this.verificationStatus[validatorId] = verificationStatus;
                else
                    this.verificationStatus.Remove(validatorId);
            }
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "SetVerificationStatus", "Finish");
        }

        public ModelElementInfo GetModelElementInfo(int modelElementID)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetModelElementInfo", "Begin");


            // Plain indexer lookup by ID. GetModelElementById treats a null result as an unknown
            // ID.
            ModelElementInfo info = (ModelElementInfo)modelElementCollections.modelElementsInfo[modelElementID];
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetModelElementInfo", "Finish");
            return info;
        }

        public String GetPdfVersion()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetPdfVersion", "Begin");


            String pdfVersion = ((IInternalDoc)GetDoc()).GetPdfVersion();
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetPdfVersion", "Finish");
            return pdfVersion;
        }

        public int GetOriginalLayoutMode()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetOriginalLayoutMode", "Begin");


            int layoutMode = ((IInternalDoc)GetDoc()).GetOriginalLayoutMode();
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetOriginalLayoutMode", "Finish");
            return layoutMode;
        }

        public int GetOriginalZoom()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetOriginalZoom", "Begin");


            int originalZoom = ((IInternalDoc)GetDoc()).GetOriginalZoom();
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetOriginalZoom", "Finish");
            return originalZoom;
        }

        public int GetOriginalZoomType()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetOriginalZoomType", "Begin");


            int originalZoomType = ((IInternalDoc)GetDoc()).GetOriginalZoomType();
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetOriginalZoomType", "Finish");
            return originalZoomType;
        }

        public int GetOriginalRotate()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetOriginalRotate", "Begin");


            int rotate = ((IInternalDoc)GetDoc()).GetOriginalRotate();
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetOriginalRotate", "Finish");
            return rotate;
        }

        /// <summary>
        /// Adds every ElementType name that ModelUtil reports as a standard tag type. Add throws on
        /// a repeated key, so this runs only while the table is empty.
        /// </summary>
        protected void addStandardTagTypes()
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "addStandardTagTypes", "Begin");


            Type tagTypesEnumType = typeof(ElementType);
            string[] tagTypeNamesArray = Enum.GetNames(tagTypesEnumType);
            foreach (String tagTypeName in tagTypeNamesArray)
            {
                ElementType elementType = (ElementType)Enum.Parse(tagTypesEnumType, tagTypeName);
                if (ModelUtil.IsStandardTagType(elementType))
                {
                    _tagsInDocument.Add(tagTypeName, tagTypeName);
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "addStandardTagTypes", "Finish");
        }

        /// <summary>
        /// A heading name is "H" followed only by digits, so "H3" and "H" match while "Hx" and "h1"
        /// do not. With checkRoleMap set, a non-matching name is resolved through the role map and
        /// the result is checked once more without the role map, which ends the recursion.
        /// </summary>
        public bool IsHeadingTag(String tagName, Boolean checkRoleMap)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "IsHeadingTag", "Begin");


            bool bIsHeadingTag = (string.IsNullOrEmpty(tagName) == false);
            if (bIsHeadingTag)
            {
                // Checks the first character. The loop below checks every later character,
                // stopping at the first non-digit.
                bIsHeadingTag = (tagName[0] == 'H');
                int tagLength = tagName.Length;
                if (bIsHeadingTag)
                {
                    for (int i = 1; i < tagLength; i++)
                    {
                        bIsHeadingTag = char.IsNumber(tagName[i]);
                        if (!bIsHeadingTag)
                        {
                            break;
                        }
                    }
                }

                if (!bIsHeadingTag && checkRoleMap)
                { // if it's not a valid heading tag, see if it gets mapped to a heading tag
                    String mappedTo = GetStandardTagForTagName(tagName);
                    ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "IsHeadingTag", "Finish");
                    return IsHeadingTag(mappedTo, false); /// recursive call
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "IsHeadingTag", "Finish");
            return bIsHeadingTag;
        }

        /// <summary>
        /// Resolves a name in this order: a standard tag type is returned unchanged, a
        /// heading-shaped name is returned unchanged unless bIgnoreHeadings is set, and any other
        /// name is resolved through the role map. For example, MyTitle mapped to MyHead mapped to
        /// H2 yields "H2". An empty string means no mapping or a cycle.
        /// </summary>
        public String GetStandardTagForTagName(String tagName, Boolean bIgnoreHeadings = false)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetStandardTagForTagName", "Begin");


            // Fills the standard name set on first use.
            if (_tagsInDocument.Keys.Count == 0)
            {
                addStandardTagTypes();
            }

            if (_tagsInDocument.ContainsKey(tagName))
            {
                ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetStandardTagForTagName", "Finish");
                return tagName;
            }

            if (!bIgnoreHeadings)
            {
                if (IsHeadingTag(tagName, false))
                {
                    ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetStandardTagForTagName", "Finish");
                    return tagName;
                }
            }

            // A fresh visited table for each lookup, so cycle detection covers only this chain.
            Hashtable nodesVisitedTable = new Hashtable();
            IRoleMap roleMap = GetDoc().GetRoleMap();
            Boolean bIsCircularRoleMapEntryDetected = false;
            String result = RecurseThroughRoleMap(tagName, roleMap, ref nodesVisitedTable, ref bIsCircularRoleMapEntryDetected);
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "GetStandardTagForTagName", "Finish");
            return result;
        }

        /// <summary>
        /// Follows role-map links from tagName until it reaches a heading or standard name. It
        /// returns an empty string when there is no entry or when a name repeats. For example, with
        /// A mapped to B and B mapped to A, the call for A records A and recurses to B, which finds
        /// A already visited and returns empty.
        /// </summary>
        public String RecurseThroughRoleMap(String tagName, IRoleMap roleMap, ref Hashtable nodesVisited, ref Boolean isCircular)
        {
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "RecurseThroughRoleMap", "Begin");


            // Each role-map item is cast to IEntry. Where keeps enumeration order, so First below
            // picks the earliest entry for this custom tag.
            List<IEntry> mapEntry = roleMap.Cast<IEntry>().Where(tmpEntry => tmpEntry.GetCustomTag() == tagName).ToList();
            if (mapEntry != null && mapEntry.Count != 0)
            {
                IEntry mapRecord = mapEntry.First();
                if (mapRecord != null)
                {
                    String mapRecordMappedTo = mapRecord.GetMappedTo();

                    // Heading-shaped targets end the walk before the standard-name check, so H7 is
                    // accepted even if it is not in the standard set.
                    if (IsHeadingTag(mapRecordMappedTo, false))
                    {
                        ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "RecurseThroughRoleMap", "Finish");
                        return mapRecordMappedTo;
                    }

                    if (_tagsInDocument.ContainsKey(mapRecordMappedTo))
                    {
                        ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "RecurseThroughRoleMap", "Finish");
                        return mapRecordMappedTo;
                    }

                    // A target already on the chain marks the walk circular and returns empty
                    // instead of recursing forever.
                    if (nodesVisited.ContainsKey(mapRecordMappedTo))
                    {
                        isCircular = true;
                        nodesVisited.Add(tagName, true);
                        ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "RecurseThroughRoleMap", "Finish");
                        return string.Empty;
                    }
                    else
                    {
                        // RECURSION
                        nodesVisited.Add(tagName, true);
                        String roleMappedTo = RecurseThroughRoleMap(mapRecordMappedTo, roleMap, ref nodesVisited, ref isCircular);
                        ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "RecurseThroughRoleMap", "Finish");
                        return roleMappedTo;
                    }
                }
                else
                {
                    ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "RecurseThroughRoleMap", "Finish");
                    return string.Empty;
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", this.GetType().Name, "RecurseThroughRoleMap", "Finish");
            return string.Empty;
        }
    }
}
