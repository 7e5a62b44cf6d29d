namespace Validation
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using System.Security.Cryptography;
    using System.Windows;
    using CyviDor.Acrobat.Sdk.Structs;
    using CyviDor.Model;
    using CyviDor;
    using NHunspell;
    using System.IO.Compression;
    using System.Windows.Shapes;
    using System.Xml.Serialization;
    using HtmlAgilityPack;
    using LoggerLibrary;

    #endregion Using Directives

    #region Class ValidationUtilities

    /// <summary>
    /// Class for all the uitility methods used in the PDF Validation module
    /// </summary>
    public partial class ValidationUtilities
    {
        #region Public /Internal Static Fields/ Variables

        /// <summary>
        /// resource manager
        /// </summary>
        public static ResourceManager ResManager = new ResourceManager(typeof(Properties.Resources));

        #endregion Public /Internal Static Fields/ Variables

        #region Protected Static Fields/Variables

        /// <summary>
        /// hashtable to hold rules having cached elements
        /// </summary>
        protected static Hashtable _cachedElements = new Hashtable();

        /// <summary>
        /// Used to append to filename
        /// </summary>
        public static readonly string BackSlash = "\\";

        /// <summary>
        /// static variable to hold PDF extension type
        /// </summary>
        public static readonly string PDFExtension = ".pdf";

        /// <summary>
        /// To save status as radio button
        /// </summary>
        public static readonly string RadioButton = "rb";

        /// <summary>
        /// To save status as check box
        /// </summary>
        public static readonly string Checkbox = "cb";

        /// <summary>
        /// To save status as button
        /// </summary>
        public static readonly string PushButton = "pb";

        ///<summary>
        /// To save status as text box
        /// </summary>
        public static readonly string TextValueField = "tv";

        ///<summary>
        /// To save status as on
        /// </summary>
        public static readonly string On = "on";

        ///<summary>
        /// To save status as off
        /// </summary>
        public static readonly string Off = "off";

        ///<summary>
        /// To save status as Neutral
        /// </summary>
        public static readonly string Neutral = "neutral";

        #endregion Protected Static Fields/Variables

        #region Private Static Fields/Variables

        protected static bool Initialized = false;
        private static object lockObject = new object();
        #endregion Private Static Fields/Variables

        #region Private Static Methods

        /// <summary>
        /// Recursive call to check if the boundingbox and elements intersect in the given values
        /// </summary>
        /// <param name="element"> Document structure model</param>
        /// <param name="pageNo">PageNumber</param>
        /// <param name="box">Rectangle value to be checked for</param>
        /// <param name="intersectionRatio">Intersection ratio</param>
        /// <returns>List of elements matching the given condition</returns>
        public static List<IPageContentElement> GetElementsWithinBoundingBox(IModelElementContainer element, int pageNo, CyviDor.Acrobat.Sdk.Structs.ASFixedRect box, int intersectionRatio)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetElementsWithinBoundingBox", "Begin");
            // An element is collected only if it is page content on pageNo, is not an artifact,
            // and overlaps the box by at least intersectionRatio.
            List<IPageContentElement> _returnList = (from elem in element.Cast<IModelElement>()
                                                     where (elem is IPageContentElement) && ((IPageContentElement)elem).GetPageNumber() == pageNo
                                                     && !(elem is IArtifact)
                                                     && GetBoundingBoxesIntersectionRatio(box, ((IPageContentElement)elem).GetBBox()) >= intersectionRatio
                                                     select elem as IPageContentElement).ToList<IPageContentElement>();

            // Every container is searched recursively, whether or not it matched itself. A
            // container that is also page content can therefore appear in the list alongside its
            // own matching children.
            foreach (IModelElementContainer _element in (from elem in element.Cast<IModelElement>()
                                                         where elem is IModelElementContainer
                                                         select elem as IModelElementContainer).ToList<IModelElementContainer>())
            {
                _returnList.AddRange(GetElementsWithinBoundingBox(_element, pageNo, box, intersectionRatio));
            }
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetElementsWithinBoundingBox", "Finish");
            return _returnList;
        }

        #endregion Private Static Methods

        #region Public Static Methods

        /// <summary>
        /// Get all annotations for file attachments
        /// </summary>
        /// <param name="model">document model</param>
        /// <returns>List of Annotation Elements</returns>
        public static List<IModelElement> GetFileAttachmentAnnotations(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetFileAttachmentAnnotations", "Begin");
            // Only annotations whose subtype is exactly "FileAttachment" are kept, because the
            // match is case-sensitive.
            List<IModelElement> annotationElements = (from annotation in GetAllAnnotations(model).Cast<IAnnotation>()
                                                      where annotation.GetSubtype() == "FileAttachment"
                                                      select annotation as IModelElement).ToList();
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetFileAttachmentAnnotations", "Finish");
            return annotationElements;
        }

        /// <summary>
        /// Get the first page number in the passed object
        /// </summary>
        /// <param name="obj">Validation result object</param>
        /// <returns>String containing the first page number, or empty</returns>
        public static string GetPageNumbers(ValidationResultObject obj)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetPageNumbers", "Begin");
            int result = obj.GetFirstPage();
            // A value of -1 from GetFirstPage means no page is known, and it is reported as an
            // empty string rather than "-1".
            if (result != -1)
            {
                ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetPageNumbers", "Finish");
                return result.ToString();
            }
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetPageNumbers", "Finish");
            return string.Empty;
        }

        /// <summary>
        /// Get language for passed element, by traversing up the tree
        /// until a tag having language attribute is found
        /// </summary>
        /// <param name="element">element whose language is to be found</param>
        /// <returns>language of the element</returns>
        internal static String GetLanguage(IModelElement element)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetLanguage", "Begin");
            string _language = string.Empty;
            //get document structure model

            var _document = element.GetModel().GetDoc();

            // The walk stops at the first tag whose language is not blank or whitespace, so the
            // nearest ancestor wins.
            while (element != null && string.IsNullOrWhiteSpace(_language))
            {
                //check if passed element is ITag, get it
                ITag _tag = element as ITag;

                //get parent of the passed element
                element = element.GetParent();

                if (_tag != null)
                {
                    //get language of current tag
                    _language = _tag.GetLanguage();
                }
            }
            // If no tag on the path has a language, the document metadata language is used, and
            // that value may itself be empty.
            if (string.IsNullOrWhiteSpace(_language))
            {
                //no language found, use language in the meta data as document default
                _language = _document.GetMetadata().GetLanguage();
            }
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetLanguage", "Finish");
            return _language;
        }

        #endregion Public Static Methods

        public static HashSet<string> NhunspellDic
        {
            get
            {
                // Initialization runs under the shared lock, so concurrent first calls build the
                // engine and set only once.
                lock (lockObject)
                {
                    // Either property triggers InitializeDictionary, which fills both fields, so
                    // the first access to one also prepares the other.
                    if (_nhunspellDic == null)
                        InitializeDictionary();
                    return _nhunspellDic;
                }
            }
        }
        public static SpellEngine NhunspellEngine
        {
            get
            {
                lock (lockObject)
                {
                    if (_nhunspellEngine == null)
                        InitializeDictionary();
                    return _nhunspellEngine;
                }
            }
        }

        private static void InitializeDictionary()
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "InitializeDictionary", "Begin");
            _nhunspellEngine = new SpellEngine();
            _nhunspellDic = new HashSet<string>();
            // Spell data is read from the folder that holds the checkpoint configuration file, so
            // dictionaries and word lists must be kept beside it.
            var di = new DirectoryInfo(System.IO.Path.GetDirectoryName(ApplicationConfigurationManager.GetInstance().GetCheckpointConfigurationPath()));

            // (1) Extract LanguageConfigs from aff files
            var affFiles = di.GetFiles("*.aff");
            var parameterFiles = di.GetFiles("*.txt");

            foreach (var affFile in affFiles)
            {
                LanguageConfig languageConfig = new LanguageConfig();
                // Replace removes every occurrence of the extension text, not only the trailing
                // one.
                string filename = affFile.Name.Replace(affFile.Extension, "");
                // The language code is the file name up to the first underscore, or the whole name
                // if there is none. For example, "en_US.aff" gives "en", and "de.aff" gives "de".
                int langCodeLength = filename.Contains('_') ? filename.IndexOf('_') : filename.Length;
                var language = filename.Substring(0, langCodeLength);

                languageConfig.LanguageCode = language;
                languageConfig.HunspellAffFile = affFile.FullName;
                // Each .aff file needs a .dic file of the same name beside it.
                languageConfig.HunspellDictFile = affFile.FullName.Replace(".aff", ".dic");
                _nhunspellEngine.AddLanguage(languageConfig);

                // Regional variants share one code. For example, en_US and en_GB both add "en",
                // and the set keeps a single entry for it.
                _nhunspellDic.Add(language);

            }

            // (3) extract WordFiles from any other parameterfiles
            if (parameterFiles != null && parameterFiles.Count() > 0)
            {
                foreach (var parameterFile in parameterFiles)
                {
                    // Every line becomes one word, including blank lines.
                    var allWords = File.ReadAllLines(parameterFile.FullName);
                    // Word list names drop the "DictionaryFile-" prefix and ".txt" before the code
                    // is cut. For example, "DictionaryFile-fr_CA.txt" gives "fr". Every .txt file
                    // in the folder is treated as a word list.
                    string filename = parameterFile.Name.Replace("DictionaryFile-", "").Replace(".txt", "");
                    int langCodeLength = filename.Contains('_') ? filename.IndexOf('_') : filename.Length;
                    var language = filename.Substring(0, langCodeLength);
                    if (!_nhunspellDic.Contains(language))
                        continue;
                    foreach (var word in allWords)
                    {
                        // The word list relies on its language having already been added from an
                        // .aff file in the first loop, so all .aff files are processed before any
                        // .txt file.
                        _nhunspellEngine[language].Add(word);
                    }
                }
            }
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "InitializeDictionary", "Finish");
        }

        /// <summary>
        /// This method constructs and returns the logical text of a tag, based on various combination of
        /// alt/actual/expansion texts.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="altText"></param>
        /// <returns></returns>
        public static string GetLogicalText(IModelElement tag, string altText)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetLogicalText", "Begin");
            if (tag is ITag)
            {
                ITag _tag = tag as ITag;

                // The order of precedence is alt text, then actual text, then expansion text, and
                // only then the text of the children.
                if (_tag.HasAltText())
                {
                    // Alt text is padded with spaces so it does not run into neighbouring text
                    // when a parent concatenates its children.
                    altText = " " + _tag.GetAltText() + " ";
                }
                else
                {
                    if (_tag.HasActualText())
                    {
                        altText = _tag.GetActualText();
                    }
                    else
                    {
                        if (_tag.HasExpansionText())
                        {
                            altText = _tag.GetExpansionText();
                        }
                        else
                        {
                            // Children are appended to the incoming altText, so a caller passing
                            // non-empty text gets it as a prefix.
                            foreach (IModelElement child in _tag)
                            {
                                altText = altText + GetLogicalText(child, "");
                            }
                        }
                    }
                }
                ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetLogicalText", "Finish");
                return altText;
            }
            else if (tag is IText)
            {
                IText _text = tag as IText;
                IModelElement parent = tag.GetParent();

                // Text under a ReversedChars tag is stored reversed. Each run is flipped on its
                // own while the runs keep their order. For example, runs "cba" and "fed" give
                // "abcfed".
                if ((parent is ITag) && ((parent as ITag).GetTagTypeName() == "ReversedChars"))
                {
                    // The incoming altText is discarded here so that only the reversed runs are
                    // returned.
                    altText = "";
                    foreach (ITextRun _item in tag as IText)
                    {
                        char[] charArray = _item.GetText().Reverse().ToArray();
                        altText = charArray.Aggregate(altText, (current, c) => current + c.ToString());
                    }
                }
                else
                {
                    altText = _text.GetText();
                }
            }
            // An element that is neither a tag nor text returns altText unchanged.
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetLogicalText", "Finish");
            return altText;
        }
    }

    #endregion Class ValidationUtilities
}
