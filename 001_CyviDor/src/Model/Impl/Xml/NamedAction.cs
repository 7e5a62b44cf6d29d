/*
 * Represents a named action as an enumerable model element carrying a single namedAction
 * attribute, which Init defaults to an empty string. One constructor passes a caller-supplied
 * local name to the base class, and the other passes ModelElementTypeName. Setting the ID also
 * refreshes the structural child element information. ToString renders the action name in
 * parentheses.
 */
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Xml
{
    class NamedAction : EnumerableModelElement, INamedAction
    {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.NamedAction);
        /// <summary>
        /// Key of the only attribute this element adds; Init, the accessors and ToString all use
        /// it.
        /// </summary>
        public static readonly string NamedActionAttributeName = "namedAction";

        public NamedAction(string localName, IInternalModel model) :
            base(localName, model)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "NamedAction", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "NamedAction", "Finish");
        }

        public NamedAction(IInternalModel model) :
            base(ModelElementTypeName, model)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "NamedAction", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "NamedAction", "Finish");
        }

        /// <summary>
        /// Initializes this element to its default values
        /// </summary>
        override protected void Init(IInternalModel model)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "Init", "Begin");
            base.Init(model);
            SetAttribute(NamedActionAttributeName, string.Empty);
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "Init", "Finish");
        }

        /// <summary>
        /// Sets the ID attribute of a ModelElement
        /// </summary>
        /// <param name="newID">The new ID value to use when setting the ID attribute of
        /// ModelElement</param>

        public override void SetID(int newID)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "SetID", "Begin");
            // The base ID is stored first; SetStructuralChildrenModelElementInfos runs only after
            // it, on every ID change.
            base.SetID(newID);
            // set structural elements model elements
            SetStructuralChildrenModelElementInfos();
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "SetID", "Finish");
        }

        /// <summary>
        /// Returns this element's element type.
        /// </summary>
        public override ElementType GetElementType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "GetElementType", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "GetElementType", "Finish");
            return ElementType.NamedAction;
        }

        public string GetNamedAction()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "GetNamedAction", "Begin");

            // No null check is made here; the entry exists because Init created it, and it holds
            // an empty string until SetNamedAction is called.
            string returnValue = Attributes[NamedActionAttributeName].Value;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "GetNamedAction", "Finish");
            return returnValue;
        }

        public void SetNamedAction(string name)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "SetNamedAction", "Begin");
            // Assigns the value as given, null included, replacing the Init default.
            Attributes[NamedActionAttributeName].Value = name;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "SetNamedAction", "Finish");
        }

        public override string ToString()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "ToString", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "ToString", "Finish");
            // Example: a stored name of NextPage gives "(NextPage)"; an unset action gives "()".
            return string.Format("({0})", Attributes[NamedActionAttributeName].Value);
        }
    }
}
