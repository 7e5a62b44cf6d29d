/*
 * Turns an enum value into the name given by its XmlEnum attribute, and falls back to the member
 * name when the member has no such attribute.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Result
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Get the description of an enum
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetDescription(this Enum value)
        {
            ActionLogger.GetInstance.Log("Result", $"{nameof(EnumExtensions)}", $"{nameof(GetDescription)}", "Begin");

            // The ToString text is used as the field name, so this lookup matches a declared
            // member only when the value equals one member. For example, a member tagged
            // XmlEnum("x") returns "x", and an untagged member returns its own name.
            FieldInfo field = value.GetType().GetField(value.ToString());
            XmlEnumAttribute attribute = Attribute.GetCustomAttribute(field, typeof(XmlEnumAttribute)) as XmlEnumAttribute;

            ActionLogger.GetInstance.Log("Result", $"{nameof(EnumExtensions)}", $"{nameof(GetDescription)}", "Finish");
            return attribute == null ? value.ToString() : attribute.Name;
        }
    }
}
