/*
 * Models a named destination: a Destination element that also records a name string and a
 * NameType, each held in its own field and set independently of the other. The single constructor
 * registers the element under the NamedDestination type name, Init only defers to the base class,
 * and GetElementType reports ElementType.NamedDestination for code that dispatches on element
 * type.
 */
namespace CyviDor.Model.Impl.Obj
{
    #region

    using CyviDor.Model.Impl.Common;

    using LoggerLibrary;

    #endregion

    internal class NamedDestination : Destination, INamedDestination
    {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.NamedDestination);

        /// <summary>
        /// Left null until SetName is called, so GetName can return null, unlike the empty-string
        /// default in NamedAction.
        /// </summary>
        private string _name;

        /// <summary>
        /// Holds the enum's default value until SetNameType is called; nothing ties it to the value
        /// of _name.
        /// </summary>
        private NameType _nameType;

        public NamedDestination(IInternalModel model)
            : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "NamedDestination", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "NamedDestination", "Finish");
        }

        public string GetName()
        {
            ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "GetName", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "GetName", "Finish");
            return this._name;
        }

        /// <summary>
        /// Stores the value unchanged, without validation, so null and empty names are accepted.
        /// </summary>
        public void SetName(string name)
        {
            ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "SetName", "Begin");

            this._name = name;
            ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "SetName", "Finish");
        }

        public NameType GetNameType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "GetNameType", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "GetNameType", "Finish");
            return this._nameType;
        }

        /// <summary>
        /// Overwrites the stored type without touching _name, so the two can be set in either
        /// order.
        /// </summary>
        public void SetNameType(NameType nameType)
        {
            ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "SetNameType", "Begin");

            this._nameType = nameType;
            ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "SetNameType", "Finish");
        }

        #region Base Functions

        protected override void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "Init", "Begin");

            base.Init(model);

            ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "Init", "Finish");
        }

        #endregion

        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "GetElementType", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "GetElementType", "Finish");
            return ElementType.NamedDestination;
        }
    }
}
