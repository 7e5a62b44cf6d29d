/*
 * Holds the three values of a stream-encoding model element: a write-mode integer, a stream string
 * and a use-CMap string. Each value is read and replaced through its own get/set pair with no
 * validation. Every constructor and method call writes a Begin entry and then a Finish entry to
 * the shared ActionLogger instance.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj
{
    internal class StreamEncoding : ModelElement, IStreamEncoding
    {
        /// <summary>
        /// Derived from the same ElementType value that GetElementType returns, and handed to the
        /// base constructor as this element's type name.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.StreamEncoding);
        public static readonly string DictionaryWModeAttributeName = "dictWMode";
        public static readonly string StreamStringAttributeName = "streamString";
        public static readonly string UseCMapAttributeName = "useCMap";

        /// <summary>
        /// GetDictionaryWMode returns -1 until SetDictionaryWMode is called; after that, any int,
        /// negatives included, is stored unchanged.
        /// </summary>
        private int _wMode = -1;
        /// <summary>
        /// Both strings start empty rather than null, but the setters store whatever they receive,
        /// null included, so the getters can return null later.
        /// </summary>
        private string _streamString = string.Empty;
        private string _useCMap = string.Empty;

        /// <summary>
        /// Only the type name and the model reach the base; the three values keep their defaults
        /// until their setters run.
        /// </summary>
        public StreamEncoding(IInternalModel model) : base(ModelElementTypeName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "StreamEncoding", "StreamEncoding", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "StreamEncoding", "StreamEncoding", "Finish");
        }

        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "StreamEncoding", "GetElementType", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "StreamEncoding", "GetElementType", "Finish");
            return ElementType.StreamEncoding;
        }

        public int GetDictionaryWMode()
        {
            ActionLogger.GetInstance.Log("CyviDor", "StreamEncoding", "GetDictionaryWMode", "Begin");
            // Finish is logged before the field is read, so the log marks the call, not the moment
            // the value is returned.
            ActionLogger.GetInstance.Log("CyviDor", "StreamEncoding", "GetDictionaryWMode", "Finish");
            return _wMode;
        }

        public void SetDictionaryWMode(int wMode)
        {
            ActionLogger.GetInstance.Log("CyviDor", "StreamEncoding", "SetDictionaryWMode", "Begin");
            // Overwrites the previous mode outright; nothing records the old value.
            _wMode = wMode;
            ActionLogger.GetInstance.Log("CyviDor", "StreamEncoding", "SetDictionaryWMode", "Finish");
        }

        public string GetStreamString()
        {
            ActionLogger.GetInstance.Log("CyviDor", "StreamEncoding", "GetStreamString", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "StreamEncoding", "GetStreamString", "Finish");
            return _streamString;
        }

        public void SetStreamString(string stream)
        {
            ActionLogger.GetInstance.Log("CyviDor", "StreamEncoding", "SetStreamString", "Begin");
            _streamString = stream;
            ActionLogger.GetInstance.Log("CyviDor", "StreamEncoding", "SetStreamString", "Finish");
        }

        public string GetUseCMap()
        {
            ActionLogger.GetInstance.Log("CyviDor", "StreamEncoding", "GetUseCMap", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "StreamEncoding", "GetUseCMap", "Finish");
            return _useCMap;
        }

        public void SetUseCMap(string useCMap)
        {
            ActionLogger.GetInstance.Log("CyviDor", "StreamEncoding", "SetUseCMap", "Begin");
            // Replaces the stored name as given; no check ties it to the stream string.
            _useCMap = useCMap;
            ActionLogger.GetInstance.Log("CyviDor", "StreamEncoding", "SetUseCMap", "Finish");
        }
    }
}
