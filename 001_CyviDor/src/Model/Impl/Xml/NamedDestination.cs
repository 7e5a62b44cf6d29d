/*
 * A Destination subtype identified by a name and a name type, both stored as attributes whose
 * defaults Init sets to empty strings. The name is read and written as text. The name type is
 * written with the enum's ToString and read back through a case-insensitive Enum.Parse, so the two
 * accessors round-trip any NameType value.
 */
using CyviDor.Model.Impl.Common;
using System;

namespace CyviDor.Model.Impl.Xml
{
    class NamedDestination : Destination, INamedDestination
    {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.NamedDestination);

        /// <summary>
        /// These attribute names are capitalised, unlike the lower-case names used by the other
        /// elements here.
        /// </summary>
        public static readonly string NameAttributeName = "Name";
        public static readonly string NameTypeAttributeName = "NameType";

        public NamedDestination(IInternalModel model) :
            base(ModelElementTypeName, model)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "NamedDestination", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "NamedDestination", "Finish");
        }

        public string GetName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "GetName", "Begin");
            // Returns the empty Init default if no name was set.
            string returnValue = Attributes[NameAttributeName].Value;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "GetName", "Finish");
            return returnValue;
        }

        public void SetName(string name)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "SetName", "Begin");
            Attributes[NameAttributeName].Value = name;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "SetName", "Finish");
        }

        public NameType GetNameType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "GetNameType", "Begin");
            // Until SetNameType runs, the stored value is the empty Init default, and Enum.Parse
            // throws ArgumentException on it; text that names no member also throws. Because
            // parsing ignores case, a value stored in different casing still maps to its member.
            NameType returnValue = (NameType)Enum.Parse(typeof(NameType), Attributes[NameTypeAttributeName].Value, true);
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "GetNameType", "Finish");
            return returnValue;
        }

        public void SetNameType(NameType nameType)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "SetNameType", "Begin");
            // Stores the member name, which the getter parses back; a value with no named member
            // is stored as its number, which Enum.Parse also accepts.
            Attributes[NameTypeAttributeName].Value = nameType.ToString();
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "SetNameType", "Finish");
        }

        /// <summary>
        /// Initializes this element to its default values
        /// </summary>
        override protected void Init(IInternalModel model)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "Init", "Begin");
            base.Init(model);
            SetAttribute(NameAttributeName, string.Empty);
            SetAttribute(NameTypeAttributeName, string.Empty);
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "Init", "Finish");
        }

        /// <summary>
        /// Returns this element's element type.
        /// </summary>
        public override ElementType GetElementType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "GetElementType", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NamedDestination", "GetElementType", "Finish");
            return ElementType.NamedDestination;
        }
    }
}
