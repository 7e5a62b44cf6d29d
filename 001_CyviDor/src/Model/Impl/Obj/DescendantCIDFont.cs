/*
 * Models a descendant CID font as an element of the document model, holding a flag for whether a
 * CID-to-GID map is present, the map's type and content as strings, and a CID system info object.
 * All of it sits in private fields that plain getters and setters read and write, with no
 * validation or links between them. Every accessor except the CID system info pair wraps its work
 * in Begin and Finish entries sent to the shared ActionLogger instance. The element type reported
 * is always DescendantFont.
 */
using System;

using System.Security;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj
{
    internal class DescendantCIDFont : Font, IDescendantCIDFont
    {
        /// <summary>
        /// Looked up once from the element-type enum when the class loads, so it names the same
        /// type that GetElementType returns.
        /// </summary>
        public static readonly String ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.DescendantFont);

        /// <summary>
        /// Public attribute-name strings for code that reads or writes these properties by name;
        /// nothing in this class refers to them.
        /// </summary>
        public static readonly String HasCIDToGIDMapAttributeName = "hasCIDToGIDMap";
        public static readonly String CIDToGIDMapTypeAttributeName = "cIDToGIDMapType";
        public static readonly String CIDToGIDMapAttributeName = "cIDToGIDMapType";

        /// <summary>
        /// Defaults are no map, empty type and map strings, and no system info until a setter
        /// supplies one; setters store whatever they are given, null included.
        /// </summary>
        private bool _hasCIDToGIDMap = false;
        private String _cIDToGIDMapType = String.Empty;
        private String _cIDToGIDMap = String.Empty;
        private ICIDSystemInfo _cidSystemInfo = null;

        /// <summary>
        /// Hands the model straight to the Font base; every field keeps its default.
        /// </summary>
        public DescendantCIDFont(CyviDor.Model.Impl.Common.IInternalModel model) :
            base(model)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DescendantCIDFont", "DescendantCIDFont", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DescendantCIDFont", "DescendantCIDFont", "Finish");
        }

        public override ElementType GetElementType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DescendantCIDFont", "GetElementType", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DescendantCIDFont", "GetElementType", "Finish");
            return ElementType.DescendantFont;
        }

        /// <summary>
        /// Returns the flag as last set, which is kept apart from the map strings, so a true flag
        /// alongside an empty map string is possible.
        /// </summary>
        public bool HasCIDToGIDMap()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DescendantCIDFont", "HasCIDToGIDMap", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DescendantCIDFont", "HasCIDToGIDMap", "Finish");
            return _hasCIDToGIDMap;
        }

        public String GetCIDToGIDMapType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DescendantCIDFont", "GetCIDToGIDMapType", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DescendantCIDFont", "GetCIDToGIDMapType", "Finish");
            return _cIDToGIDMapType;
        }

        public String GetCIDToGIDMap()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DescendantCIDFont", "GetCIDToGIDMap", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DescendantCIDFont", "GetCIDToGIDMap", "Finish");
            return _cIDToGIDMap;
        }

        public void SetHasCIDToGIDMap(bool flag)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DescendantCIDFont", "SetHasCIDToGIDMap", "Begin");
            _hasCIDToGIDMap = flag;
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DescendantCIDFont", "SetHasCIDToGIDMap", "Finish");
        }

        public void SetCIDToGIDMapType(String type)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DescendantCIDFont", "SetCIDToGIDMapType", "Begin");
            _cIDToGIDMapType = type;
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DescendantCIDFont", "SetCIDToGIDMapType", "Finish");
        }

        public void SetCIDToGIDMap(String map)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DescendantCIDFont", "SetCIDToGIDMap", "Begin");
            _cIDToGIDMap = map;
            LoggerLibrary.ActionLogger.GetInstance.Log(
       "CyviDor", "DescendantCIDFont", "SetCIDToGIDMap", "Finish");
        }

        /// <summary>
        /// Unlike the other accessors, this pair writes no log entries and returns or stores the
        /// reference as given.
        /// </summary>
        public ICIDSystemInfo GetCIDSystemInfo()
        {
            return _cidSystemInfo;
        }

        public void SetCIDSystemInfo(ICIDSystemInfo cidSystemInfo)
        {
            _cidSystemInfo = cidSystemInfo;
        }
    }
}
