/*
 * Models a named action as a model element that carries one string, the action's name, on top of
 * the behaviour inherited from EnumerableModelElement. Either constructor registers the element
 * under a local name, taken from the caller or from the NamedAction type name, and Init only
 * defers to the base class. GetNamedAction and SetNamedAction read and write the name, and
 * ToString wraps it in parentheses.
 */
namespace CyviDor.Model.Impl.Obj
{
    using System;

    #region

    using CyviDor.Model.Impl.Common;

    using LoggerLibrary;

    #endregion

    internal class NamedAction : EnumerableModelElement, INamedAction
    {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.NamedAction);

        /// <summary>
        /// Starts as an empty string, so GetNamedAction returns "" rather than null until
        /// SetNamedAction is called.
        /// </summary>
        private string _namedAction = string.Empty;

        /// <summary>
        /// Lets the caller choose the element's local name instead of the default type name used by
        /// the other constructor.
        /// </summary>
        public NamedAction(string localName, IInternalModel model)
            : base(localName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "NamedAction", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "NamedAction", "Finish");
        }

        public NamedAction(IInternalModel model)
            : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "NamedAction", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "NamedAction", "Finish");
        }

        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "Init", "Begin");

            base.Init(model);

            ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "Init", "Finish");
        }

        #region Base Functions

        /// <summary>
        /// Applies the new ID through the base class first and only then refreshes the info of the
        /// structural children, keeping that order.
        /// </summary>
        public override void SetID(int newID)
        {
            ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "SetID", "Begin");

            base.SetID(newID);
            this.SetStructuralChildrenModelElementInfos();

            ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "SetID", "Finish");
        }

        #endregion

        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "GetElementType", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "GetElementType", "Finish");
            // This reports ElementType.NamedAction. Code that
            // switches on the element type will treat this object as a named action.
            return ElementType.NamedAction;
        }

        #region NamedAction Specific Definitions

        public string GetNamedAction()
        {
            ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "GetNamedAction", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "GetNamedAction", "Finish");
            return this._namedAction;
        }
        
        /// <summary>
        /// Stores the value as given, with no check, so null or an empty string is kept and later
        /// returned by GetNamedAction.
        /// </summary>
        public void SetNamedAction(string name)
        {
            ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "SetNamedAction", "Begin");

            this._namedAction = name;
            ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "SetNamedAction", "Finish");
        }

        /// <summary>
        ///   <para>Converts the action to a string with the format "(actionInfo)".</para>
        /// </summary>
        public override string ToString()
        {
            ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "ToString", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "NamedAction", "ToString", "Finish");
            // For example, a stored name of NextPage gives "(NextPage)", and the empty default or
            // a null name gives "()", since String.Format writes null arguments as empty text.
            return String.Format("({0})", this._namedAction);
        }

        #endregion
    }
}
