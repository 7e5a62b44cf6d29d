namespace GarsaNex.LanteTro.PDF.SataLiteResources
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Utility class that helps with resources
    /// </summary>
    public static class Utilities
    {

        /// <summary>
        /// Get a resource string from an enumeration type and value
        /// </summary>
        public static string GetEnumResourceString(Type enumType, object enumValue)
        {
            string enumName = Enum.GetName(enumType, enumValue);

            // The key is the enum's short type name, an underscore and the member name, so
            // Color.Red looks up "Color_Red". Enums with the same name in different namespaces
            // share keys. A value with no defined name gives "Color_", and a missing key returns
            // null.
            string resourceString = string.Format("{0}_{1}", enumType.Name, enumName);
            return Enums.ResourceManager.GetString(resourceString);
        }

        /// <summary>
        /// Get a resource string from an enumeration item
        /// </summary>
        public static string GetEnumResourceString(object enumValue)
        {
            // A null enumValue throws here, before any lookup.
            Type enumType = enumValue.GetType();
            string enumName = Enum.GetName(enumValue.GetType(), enumValue);

            string resourceString = string.Format("{0}_{1}", enumType.Name, enumName);
            return Enums.ResourceManager.GetString(resourceString);
        }

        /// <summary>
        /// Get an ordered list of resource strings matching a list of enumeration items
        /// </summary>
        public static List<string> GetEnumResourceList(Type enumType)
        {
            // Enum.GetValues orders by numeric value, not declaration order, and repeats aliased
            // values. Aliases get the same name from GetName.
            var enums = Enum.GetValues(enumType).Cast<Enum>();

            List<string> resources = new List<string>();
            foreach (var e in enums)
            {
                resources.Add(GetEnumResourceString(enumType, e));
            }

            return resources;
        }

        /// <summary>
        /// Get an ordered list of resource strings with their associated enumeration value
        /// </summary>
        public static Dictionary<Enum, string> GetEnumResourceDictionary(Type enumType)
        {
            var enums = Enum.GetValues(enumType).Cast<Enum>();

            Dictionary<Enum, string> resources = new Dictionary<Enum, string>();
            foreach (var e in enums)
            {
                // Aliased values are equal keys, so Add throws for the second one.
                resources.Add(e, GetEnumResourceString(enumType, e));
            }

            return resources;
        }

        /// <summary>
        /// Get the enumeration values keyed by their resource strings
        /// </summary>
        public static Dictionary<string, Enum> GetStringResourceDictionary(Type enumType)
        {
            Dictionary<string, Enum> resources = new Dictionary<string, Enum>();
            foreach (var e in Enum.GetValues(enumType).Cast<Enum>())
            {
                resources.Add(GetEnumResourceString(enumType, e), e);
            }

            return resources;
        }
    }
}
