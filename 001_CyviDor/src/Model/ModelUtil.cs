using LoggerLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace CyviDor.Model
{
    /// <summary>
    /// Model framework utility methods.
    /// </summary>
    public class ModelUtil
    {
        /// <summary>
        /// The character used to separate elements in various strings.
        /// </summary>
        public const char COMMA = ',';

        /// <summary>
        /// Project name written as the first field of log entries.
        /// </summary>
        public const string LOG_PROJECT_NAME = "CyviDor";

        /// <summary>
        /// The number of decimal places to use in Serializable double precision values.
        /// </summary>
        public const short Precision = 2;

        /// <summary>
        /// An invalid numeric value.
        /// </summary>
        public const int NONE = -1;

        /// <summary>
        /// The index into a bounding box bounds array for the left value.
        /// </summary>
        public const int BBoxLeftIndex = 0;

        /// <summary>
        /// The index into a bounding box bounds array for the bottom value.
        /// </summary>
        public const int BBoxBottomIndex = 1;

        /// <summary>
        /// The index into a bounding box bounds array for the right value.
        /// </summary>
        public const int BBoxRightIndex = 2;

        /// <summary>
        /// The index into a bounding box bounds array for the top value.
        /// </summary>
        public const int BBoxTopIndex = 3;

        /// <summary>
        /// The default value for a cell element's "Colspan" attribute value.
        /// </summary>
        public const int DefaultColumnSpan = 1;

        /// <summary>
        /// The default value for a cell element's "Rowspan" attribute value.
        /// </summary>
        public const int DefaultRowSpan = 1;

        /// <summary>
        /// Represents a small value.
        /// </summary>
        public const double EPSILON = 0.05d;

        /// <summary>
        /// The XML version to use in a ModelDocument.
        /// </summary>
        public const String XML_VERSION = "1.0";

        /// <summary>
        /// The encoding format to use in a ModelDocument.
        /// </summary>
        public const String MODEL_ENCODING = "UTF-8";

        /// <summary>
        /// The associated Model Element XML namespace prefix.
        /// </summary>
        public const String NAMESPACE_PREFIX = "";

        /// <summary>
        /// The associated Model Element XML namespace URI.
        /// </summary>
        public const String NAMESPACE_URI = "";

        /// <summary>
        /// The "true" String (a value of "1") equivalent to the boolean <em>true</em> value.
        /// </summary>
        public const String TRUE_STR = "1";

        /// <summary>
        /// The "false" String (a value of "0") equivalent to the boolean <em>false</em> value.
        /// </summary>
        public const String FALSE_STR = "0";

        /// <summary>
        /// A UTF-8 space character.
        /// </summary>
        public const String SPACE_STR = " ";

        /// <summary>
        /// A N-Byte character encoded charstring CIDFont dictionary Subtype value.
        /// </summary>
        public const string Type0 = "Type0";

        /// <summary>
        /// A 8-bit font dictionary Subtype value.
        /// </summary>
        public const string Type1 = "Type1";

        /// <summary>
        /// A user-defined font dictionary Subtype value.
        /// </summary>
        public const string Type3 = "Type3";

        /// <summary>
        /// A TrueType font dictionary Subtype value.
        /// </summary>
        public const string TrueType = "TrueType";

        /// <summary>
        /// A font embedding writing mode of horizontal with a CMap applied.
        /// </summary>
        public const string Identity_H = "Identity-H";

        /// <summary>
        /// A font embedding writing mode of vertical with a CMap applied.
        /// </summary>
        public const string Identity_V = "Identity-V";

        /// <summary>
        /// A DescendantFont Type of CIDFontType0
        /// </summary>
        public const string CIDFontType0 = "CIDFontType0";

        /// <summary>
        /// A DescendantFont Type of CIDFontType2
        /// </summary>
        public const string CIDFontType2 = "CIDFontType2";

        /// <summary>
        /// A String.format specifier for serializing double values.
        /// </summary>
        public const string DOUBLE_FORMAT_SPECIFIER = "G17";

        /// <summary>
        /// A String.format specifier for serializing float values.
        /// </summary>
        public const string FLOAT_FORMAT_SPECIFIER = "G9";

        /// <summary>
        /// The NONE int value cast to a String value.
        /// </summary>
        public static readonly string NONE_STR = NONE.ToString();

        /// <summary>
        /// An empty, unmodifiable IList.
        /// </summary>
        public static readonly IList EMPTY_LIST = ArrayList.FixedSize(new ArrayList(0));

        /// <summary>
        /// The characters used to separate Destination View parameters.
        /// </summary>
        public static readonly char[] ViewDestinationDelimeters = { '[', '/', ' ', ']' };

        /// <summary>
        /// A COMMA character separator for use in String.split operations.
        /// </summary>
        public static readonly char[] CommaSeparator = { COMMA };

        /// <summary>
        /// The UTF-8 encoding to use instead of the default platform encoding.
        /// </summary>
        public static readonly System.Text.UTF8Encoding UTF8_Encoding = new System.Text.UTF8Encoding();

        /// <summary>
        /// Map containing the name of each ElementType as key and the corresponding ElementType as value.
        /// </summary>
        private static readonly IDictionary nameToType;

        /// <summary>
        /// Map containing the type of each ElementType as key and the corresponding name as value.
        /// </summary>
        private static readonly IDictionary typeToName;

        /// <summary>
        /// Builds both lookup maps once from the enum's names, so every ElementType name resolves
        /// both ways without a hand-kept table. A duplicate enum name can't occur, but two names
        /// sharing one value would make typeToName.Add throw and the type would fail to load.
        /// </summary>
        static ModelUtil()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "ModelUtil", "Begin");
            // The maps are typed as non-generic IDictionary so that an indexer miss returns null
            // instead of throwing; GetElementType(string) relies on that null.
            nameToType = new Dictionary<string, ElementType>();
            typeToName = new Dictionary<ElementType, string>();

            Type type = typeof(ElementType);
            foreach (string name in Enum.GetNames(type))
            {
                // Enum.Parse on a name from GetNames always succeeds, so no error handling is
                // needed here.
                ElementType val = (ElementType)Enum.Parse(type, name);
                nameToType.Add(name, val);
                typeToName.Add(val, name);
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "ModelUtil", "Finish");
        }

        /// <summary>
        /// Creates a new instance of the ModelUtil class.
        /// </summary>
        protected ModelUtil()
        { ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "ModelUtil", "Begin"); ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "ModelUtil", "Finish"); }

        /// <summary>
        /// Gets the type name from the specified element type.
        /// </summary>
        /// <param name="elementType">an element type</param>
        /// <returns>the type name associated with the element type</returns>
        public static string GetElementTypeName(ElementType elementType)
        {
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "GetElementTypeName", "Begin");
			// Enum.ToString yields the same name stored in typeToName, so the map is not consulted
			// here.
			String elementTypeName = elementType.ToString();
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "GetElementTypeName", "Finish");
			return elementTypeName;
		}

        /// <summary>
        /// Gets the element type from the specified type name.
        /// </summary>
        /// <param name="typeName">a element type name</param>
        /// <returns>the element type associated with the type name</returns>
        public static ElementType GetElementType(string typeName)
        {
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "GetElementType", "Begin");
			// Lookup is case-sensitive and ordinal, so "p" does not find ElementType.P. A null
			// typeName makes the indexer throw, while an unknown name gives null and maps to
			// ElementType.None.
			Object obj = nameToType[typeName];
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "GetElementType", "Finish");
			return obj == null ? ElementType.None : (ElementType)obj;
        }

        /// <summary>
        /// Gets the element type from the specified type name.
        /// <p>
        /// <em>Note that this method <strong>will</strong> follow a RoleMap mapping for the type name.</em>
        /// </p>
        /// </summary>
        /// <param name="typeName">a element type name</param>
        /// <param name="roleMap">a role map of mappings from custom tag names to element type names</param>
        /// <returns>the element type associated with the type name</returns>
        public static ElementType GetElementType(string typeName, IRoleMap roleMap)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "GetElementType", "Begin");
            // A role map entry takes precedence over a standard name, so a custom tag that shadows
            // a standard name resolves to its mapped type.
            ElementType elementType = GetMappedToTagType(typeName, roleMap);
            // None doubles as "not mapped", so an entry that maps to an unknown name also falls
            // through to the direct lookup.
            if (elementType != ElementType.None)
            {
                ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "GetElementType", "Finish");
                return elementType;
            }
            // Reached when the name has no role map entry; a standard tag used directly still
            // resolves here.
            ElementType val = GetElementType(typeName);
            ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "GetElementType", "Finish");
            return val;
        }

        /// <summary>
        /// Gets the {@link ElementType} of the mapped standard tag associated with the specified <em>Type</em> value.
        /// <p>
        /// <em>Note that this method <strong>will</strong> follow a RoleMap mapping for the type name.</em>
        /// </p>
        /// </summary>
        /// <param name="customTagName">the custom tag name to be resolved</param>
        /// <param name="roleMap">a role map of mappings from custom tag names to element type names</param>
        /// <returns>the mapped to standard element type name or {@link ElementType#None} if customTagName is not found in
        /// the specified role map</returns>
        public static ElementType GetMappedToTagType(string customTagName, IRoleMap roleMap)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "GetMappedToTagType", "Begin");
            // Only the first matching entry counts, and the mapped-to name is resolved once,
            // without following chains of custom tags. A null roleMap throws here.
            foreach (IEntry e in roleMap)
            {
                // Equals is ordinal and case-sensitive; a null custom tag in an entry throws.
                if (e.GetCustomTag().Equals(customTagName))
                {
                    ElementType val = GetElementType(e.GetMappedTo());
                    ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "GetMappedToTagType", "Finish");
                    return val;
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "GetMappedToTagType", "Finish");
            return ElementType.None;
        }

        /// <summary>
        /// Checks if an element type is a tag type.
        /// </summary>
        /// <param name="elementType">element type to be checked</param>
        /// <returns><tt>true</tt> if element can serve as a "Tag" to define content or as a logical structure type, <tt>false</tt>
        /// otherwise</returns>
        public static bool IsTagType(ElementType elementType)
        {
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "IsTagType", "Begin");
			// Tag itself is not in the standard list, so it is accepted separately here.
			bool val = elementType == ElementType.Tag || IsStandardTagType(elementType);
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "IsTagType", "Finish");
			return val;
		}

        /// <summary>
        /// Checks if an element type is a standard logical structure tag type as defined in the PDF specification.
        /// </summary>
        /// <param name="elementType">element type to be checked</param>
        /// <returns><tt>true</tt> if element can serve as a logical structure type, <tt>false</tt> otherwise</returns>
        public static bool IsStandardTagType(ElementType elementType)
        {
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "IsStandardTagType", "Begin");
			ElementType elementType_ = elementType;
            // Any type not listed, including None and non-tag types such as CIDSystemInfo or
            // Destination, returns false.
            switch (elementType_)
            {
                case ElementType.Document:
                case ElementType.Part:
                case ElementType.Art:
                case ElementType.Sect:
                case ElementType.Div:
                case ElementType.BlockQuote:
                case ElementType.Caption:
                case ElementType.TOC:
                case ElementType.TOCI:
                case ElementType.Index:
                case ElementType.Private:
                case ElementType.NonStruct:
                case ElementType.P:
                case ElementType.H:
                case ElementType.H1:
                case ElementType.H2:
                case ElementType.H3:
                case ElementType.H4:
                case ElementType.H5:
                case ElementType.H6:
                case ElementType.L:
                case ElementType.LI:
                case ElementType.Lbl:
                case ElementType.LBody:
                case ElementType.Table:
                case ElementType.TR:
                case ElementType.TH:
                case ElementType.TD:
                case ElementType.THead:
                case ElementType.TFoot:
                case ElementType.TBody:
                case ElementType.Span:
                case ElementType.Quote:
                case ElementType.Note:
                case ElementType.Reference:
                case ElementType.BibEntry:
                case ElementType.Code:
                case ElementType.Link:
                case ElementType.Annot:
                case ElementType.Ruby:
                case ElementType.RB:
                case ElementType.RT:
                case ElementType.RP:
                case ElementType.Warichu:
                case ElementType.WT:
                case ElementType.WP:
                case ElementType.Figure:
                case ElementType.Formula:
                case ElementType.Form:
                    ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "IsStandardTagType", "Finish");
                    return true;
                default:
                    ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "IsStandardTagType", "Finish");
                    return false;
            }
        }

        /// <summary>
        /// Parses the four bounding box values from the comma-delimited String parameter into the int bounding box vars.
        /// </summary>
        /// <param name="bboxStr">the String to be parsed into the int bounding box vars</param>
        /// <param name="left">left var</param>
        /// <param name="bottom">bottom var</param>
        /// <param name="right">right var</param>
        /// <param name="top">top var</param>


        public static void ParseBBoxString(string bboxStr, ref int left, ref int bottom, ref int right, ref int top)
        {
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "ParseBBoxString", "Begin");
			// The count of 4 limits the split, so with "1,2,3,4,5" the last field is "4,5" and
			// int.Parse throws. Fewer than four fields throws IndexOutOfRangeException. Fields are
			// read in left, bottom, right, top order, matching the BBox index constants, e.g.
			// "10,20,110,220" gives left 10, bottom 20, right 110, top 220.
			String[] bboxStrArr = bboxStr.Split(CommaSeparator, 4);
			// int.Parse accepts surrounding spaces, so "1, 2, 3, 4" parses, but decimal values
			// like "1.5" throw FormatException.
			left = int.Parse(bboxStrArr[0]);
			bottom = int.Parse(bboxStrArr[1]);
			right = int.Parse(bboxStrArr[2]);
			top = int.Parse(bboxStrArr[3]);
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "ParseBBoxString", "Finish");
		}

        /// <summary>
        /// Adds all elements of the "from" IList to the "to" IList.
        /// </summary>
        /// <param name="fromList">the IList to copy all elements from</param>
        /// <param name="toList">the IList to copy all elements to</param>
        public static void AddAll(IList fromList, IList toList)
        {
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "AddAll", "Begin");
			// Appends in source order and keeps duplicates. A fixed-size target such as EMPTY_LIST
			// throws NotSupportedException on the first element.
			foreach (Object o in fromList)
            {
                toList.Add(o);
            }
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "AddAll", "Finish");
		}

        /// <summary>
        /// Adds all elements of the "from" IDictionary to the "to" IDictionary.
        /// </summary>
        /// <param name="fromDictionary">the IDictionary to copy all elements from</param>
        /// <param name="toDictionary">the IDictionary to copy all elements to</param>
        public static void AddAll(IDictionary fromDictionary, IDictionary toDictionary)
        {
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "AddAll", "Begin");
			IDictionaryEnumerator itr = fromDictionary.GetEnumerator();
            while (itr.MoveNext())
            {
                // The indexer overwrites existing keys instead of throwing, so the values from the
                // source dictionary take precedence.
                toDictionary[itr.Key] = itr.Value;
            }
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "AddAll", "Finish");
		}

        /// <summary>
        /// Determines whether two IList objects are equal.
        /// </summary>
        /// <param name="list_x">the first IList</param>
        /// <param name="list_y">the second IList</param>
        /// <returns><tt>true</tt> if all of the elements in the first IList objector equal to the elements in the second
        /// IList object, <tt>False</tt> otherwise</returns>
		public static bool AreEqual(IList list_x, IList list_y)
        {
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "AreEqual", "Begin");
			// Reference check first, so two nulls compare equal; exactly one null list throws on
			// Count below.
			if (list_x == list_y)
			{
				ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "AreEqual", "Finish");
				return true;
			}
			if (list_x.Count != list_y.Count)
			{
				ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "AreEqual", "Finish");
				return false;
			}

			for (int i = 0, n = list_x.Count; i < n; i++)
            {
                // Object.Equals treats two null elements as equal and uses each element's own
                // Equals; order matters, so [a,b] and [b,a] differ.
                if (!Object.Equals(list_x[i], list_y[i]))
                {
					ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "AreEqual", "Finish");
					return false;
                }
            }
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "AreEqual", "Finish");
			return true;
        }


        /// <summary>
        /// Deserialized the String to the specified object type.
        /// </summary>
        /// <typeparam name="T">object type to deserialize to</typeparam>
        /// <param name="input">a String to be deserialized to the <em>Type</em> parameter</param>
        /// <returns>an object, serialized from the String parameter, with the same class type as the <em>Type</em>
        /// parameter</returns>
        public static T DeserializeObject<T>(string input) where T : class
        {
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "DeserializeObject<T>", "Begin");

			// The serializer is built from the static type T, so the XML root must match T's
			// serialization name or Deserialize throws InvalidOperationException.
			XmlSerializer ser = new XmlSerializer(typeof(T));
			using (StringReader sr = new StringReader(input))
			{
				// Logged before Deserialize runs, so "Finish" appears even when deserialization
				// throws.
				ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "DeserializeObject<T>", "Finish");
				return (T)ser.Deserialize(sr);
			}
		}

        /// <summary>
        /// Serializes the specified Object into an XML String.
        /// </summary>
        /// <typeparam name="T">object type of the object to serialize</typeparam>
        /// <param name="ObjectToSerialize">object to serialize</param>
        /// <returns>a XML String</returns>
        public static string SerializeObject<T>(T ObjectToSerialize)
        {
			ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "SerializeObject<T>", "Begin");
			// Uses the runtime type rather than T so that a derived instance serializes with all
			// its members; a null argument throws NullReferenceException here.
			XmlSerializer ser = new XmlSerializer(ObjectToSerialize.GetType());
			using (StringWriter output = new StringWriter())
			{
				// StringWriter reports UTF-16, so the XML declaration names utf-16 rather than
				// MODEL_ENCODING.
				ser.Serialize(output, ObjectToSerialize);
				ActionLogger.GetInstance.Log("CyviDor", "ModelUtil", "SerializeObject<T>", "Finish");
				return output.ToString();
			}
		}
    }
}
