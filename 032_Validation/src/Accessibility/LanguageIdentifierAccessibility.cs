#region Using directives

using System.Collections.Generic;
using System.Text;
using CyviDor.Model;
using Validation.Properties;
using System.Linq;
using LoggerLibrary;

#endregion

/*
 * Use Cases
 * -Determine the value of the Language entry in the document catalog dictionary (-17.xxx)
 * -Determine if any Title, Subject or Keywords metadata exist (-17.xxx)
 * -Determine if any Titles exist in bookmarks (-17.xxx)
 * -Determine if the annotations, actual text or alt text have a language defined
 * -Determine if any structure elements differ from the document language
 *
 * Validate Metadata even if Document Language is set.
 * 
 */

namespace Validation.Accessibility
{
	/// <summary>
	/// Validates proper entry of Language at various levels
	/// </summary>
	/// <remarks>Document Info Entries Only Added If Error</remarks>
	internal class LanguageIdentifierAccessibility : AccessibilityValidatorImpl
	{
		/// <summary>
		/// Never assigned in this class, so GetElementSpecificName returns null unless a subclass
		/// sets it.
		/// </summary>
		protected ElementType[] _supportedElements;

		/// <summary>
		/// Constructor - Marks the validator as not yet initialized
		/// </summary>
		public LanguageIdentifierAccessibility()
		{
			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "LanguageIdentifierAccessibility", "Begin");
            Initialized = false;
			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "LanguageIdentifierAccessibility", "Finish");
		}

		/// <summary>
		/// Initializes the Language Identifier Accessibility validator
		/// </summary>
		/// <returns>Always returns true</returns>
		public override bool Initialize()
		{
			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "Initialize", "Begin");
			// A second call returns early, so the PDF_UA_1 profile is added only once and a
			// repeated Add on the same key is never reached.
			if (Initialized)
			{
				ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "Initialize", "Finish");
				return true;
			}

			Initialized = true;
			getMethod = ValidationUtilities.GetTags;
			PassedMessage = Resources.LANGUAGE_PASSED;
			// Empty on purpose: the model-level Validate never emits a not-applicable entry,
			// because every document gets a catalog language finding.
			NotApplicableMessage = "";

			_id = "ACCESS_21";

			var pdfUainfo = new StandardProfile
			{
				StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
				StandardName = Resources.PDF_UA_1,
				CheckpointName = Resources.PDF_UA_7_2_TEXT,
				TestName = Resources.PDF_UA_7_2_TEXT_LANGUAGE,
				Description = Resources.PDF_UA_7_2_TEXT_LANGUAGE_DESC
			};

			_standardProfiles.Add(Standards.PDF_UA_1, pdfUainfo);
			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "Initialize", "Finish");
			return true;
		}

		public ElementType[] GetElementSpecificName()
		{
			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "GetElementSpecificName", "Begin");
			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "GetElementSpecificName", "Finish");
			return _supportedElements;
		}

		/// <summary>
		/// Overload is always PASSED and adds nothing to retList; the public Validate(IModel, ref
		/// List) override does the real work.
		/// </summary>
		protected ValidationResult Validate(IModel model, List<int> pageNumbers, ref List<ValidationResultObject> retList)
		{
			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "Validate", "Begin");
			ValidationResult vr = ValidationResult.PASSED;
			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "Validate", "Finish");
			return vr;
		}

		/// <summary>
		/// Check the Catalog/Language entry
		/// </summary>
		/// <returns>Returns the ValidationResult</returns>
		protected ValidationResult ValidateCatalogLanguage(IModel model, ref List<ValidationResultObject> resList, ref string languageDefined)
		{
			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "ValidateCatalogLanguage", "Begin");
			ValidationResult vr = ValidationResult.PASSED;

			// Guarded here as well as in Validate, so a direct call on a disabled validator adds
			// no entries.
			if (!Enabled)
			{
				ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "ValidateCatalogLanguage", "Finish");
				return ValidationResult.SKIPPED;
			}

			IMetaData meta = model.GetDoc().GetMetadata();
			string lang = meta.GetLanguage();

			// A missing language is only a warning at this level; the failures are raised per
			// bookmark, metadata field and tagged content that need it.
			if (string.IsNullOrEmpty(lang))
			{
				ValidationResultObject vro = ValidationUtilities.CreateWarningEntry(sID, Resources.LANGUAGE_DOCUMENT_LEVEL_FAILED, meta);
				vro.FixObjectId = FixObjectIds.DOCUMENT_LANGUAGE_MISSING;	//document language missing
				resList.Add(vro);
				vr = ValidationResult.WARNING;
			}
			else
			{
				// A present language cannot be judged by code, so it is always handed to the user,
				// never marked as passed.
				ValidationResultObject vro = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.LANGUAGE_DEFINED_APPROPRIATE_USER_VERIFY, lang, "document"), meta);
				resList.Add(vro);
				vr = ValidationResult.USER_VERIFICATION;
				// Set only when a language exists; the caller derives isDocumentLanguageDefined
				// from this value being non-empty.
				languageDefined = lang;
			}

			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "ValidateCatalogLanguage", "Finish");
			return vr;
		}

		/// <summary>
		/// Check for bookmarks with a language if there isn't one at the catalog level
		/// </summary>
		/// <returns>Returns the ValidationResult</returns>
		protected ValidationResult ValidateBookmarksLanguage(IModel model, bool isDocumentLanguageDefined, ref List<ValidationResultObject> resList)
		{
			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "ValidateBookmarksLanguage", "Begin");
			ValidationResult vr = ValidationResult.PASSED;


			List<IModelElement> bkmrks = ValidationUtilities.GetBookmarks(model);

			// With a document language every bookmark inherits it, so nothing is reported and
			// PASSED is returned.
			if (!isDocumentLanguageDefined)
			{
				// FAILED is returned even when there are no bookmarks, so a document without a
				// language always fails through this step.
				vr = ValidationResult.FAILED;
				foreach (IBookmark bkmrk in bkmrks)
				{
					ValidationResultObject vro = ValidationUtilities.CreateFailedEntry(sID, Resources.LANGUAGE_BOOKMARK_LEVEL_FAILED, bkmrk, "11-003");
					vro.FixObjectId = FixObjectIds.DOCUMENT_LANGUAGE_MISSING;
					resList.Add(vro);
				}
			}


			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "ValidateBookmarksLanguage", "Finish");
			return vr;
		}


		/// <summary>
		/// Check for annotations with a language if there isn't one at the catalog level
		/// </summary>
		/// <returns>Returns the ValidationResult</returns>
		protected ValidationResult ValidateAnnotationLanguage(IAnnotation annotation, bool isDocumentLanguageDefined, ref List<ValidationResultObject> resList)
		{
			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "ValidateAnnotationLanguage", "Begin");
			ValidationResult vr = ValidationResult.PASSED;


			if (!isDocumentLanguageDefined)
			{
				// FAILED comes back once the document has no language, even when the annotation
				// has neither Contents nor a tooltip and no entry is added.
				vr = ValidationResult.FAILED;

				//Contents attribute
				string strVal = annotation.GetContents();

				if (strVal != null && strVal.Length > 0)
				{
					ValidationResultObject vro = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.LANGUAGE_ATTRIBUTE_FAILED, "Contents"), annotation, "11-004");
					vro.FixObjectId = FixObjectIds.ANNOTATION_NO_LANGUAGE;
					resList.Add(vro);
					vr = ValidationResult.FAILED;
				}

				if (annotation.GetSubtype() == "Widget")
				{
					//Tooltip attribute

					IWidgetAnnotationExtendedAttributes ttExtAttr = annotation.GetExtendedAttributes() as IWidgetAnnotationExtendedAttributes;
					// Non-widget extended attributes cast to null, so the tooltip is treated as
					// empty rather than throwing.
					string tooltip = ttExtAttr != null ? ttExtAttr.GetTooltip() : string.Empty;

					if (tooltip != null && tooltip.Length > 0)
					{
						ValidationResultObject vro = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.LANGUAGE_ATTRIBUTE_FAILED, "TU (Tooltip)"), annotation, "11-005");
						vro.FixObjectId = FixObjectIds.ANNOTATION_NO_LANGUAGE;
						resList.Add(vro);
						vr = ValidationResult.FAILED;
					}
				}
			}

			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "ValidateAnnotationLanguage", "Finish");
			return vr;
		}

		/// <summary>
		/// Check the language of a specific tag and its children
		/// </summary>
		/// <returns>Returns the ValidationResult</returns>
		protected ValidationResult ValidateTagLanguage(ITag tag, bool languageDefinedForParent, string languageDefined, ref List<ValidationResultObject> resList)
		{
			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "ValidateTagLanguage", "Begin");
			ValidationResult vr = ValidationResult.PASSED;
			string lang = tag.GetLanguage();

			// A tag with its own Lang starts a new scope: its children are compared with it, not
			// with the document language.
			if (lang != null && lang.Length > 0)
			{
				//Check for language mismatch from defined..

				if (lang != languageDefined)
				{
					ValidationResultObject vro = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.LANGUAGE_CHANGE_APPROPRIATE_USER_VERIFY,
						languageDefined != null && languageDefined.Length > 0 ? languageDefined : "undefined", lang), tag, "11-007");
					resList.Add(vro);
					vr = ValidationResult.USER_VERIFICATION;
				}
				// These assignments only change the values passed down to the children; the
				// caller's variables keep their values.
				languageDefinedForParent = true;
				languageDefined = lang;
			}
			else if (!languageDefinedForParent)
			{
				//fail - no language defined
				//with content
				string strVal = ValidationUtilities.GetTextInTag(tag, false);
				// GetTextInTag is assumed to return non-null here; a tag without text adds no
				// content failure.
				if (strVal.Length != 0)
				{
					ValidationResultObject vro = ValidationUtilities.CreateFailedEntry(sID, Resources.LANGUAGE_PAGE_CONTENT_FAILED, tag, "11-001");
					vro.FixObjectId = FixObjectIds.TAG_NO_LANGUAGE;		
					resList.Add(vro);
					vr = ValidationResult.FAILED;
				}
				//with alt text
				if (!string.IsNullOrEmpty(tag.GetAltText()))
				{
					ValidationResultObject vro = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.LANGUAGE_ATTRIBUTE_FAILED, "Alt"), tag, "11-002");
					vro.FixObjectId = FixObjectIds.TAG_NO_LANGUAGE;
					resList.Add(vro);
					vr = ValidationResult.FAILED;
				}
				//with actual text
				strVal = tag.GetActualText();
				if (strVal != null && strVal.Length > 0)
				{
					ValidationResultObject vro = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.LANGUAGE_ATTRIBUTE_FAILED, "Actual Text"), tag, "11-002");
					vro.FixObjectId = FixObjectIds.TAG_NO_LANGUAGE;
					resList.Add(vro);
					vr = ValidationResult.FAILED;
				}
				//with expansion text
				strVal = tag.GetExpansionText();
				if (strVal != null && strVal.Length > 0)
				{
					ValidationResultObject vro = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.LANGUAGE_ATTRIBUTE_FAILED, "Expansion Text"), tag, "11-002");
					vro.FixObjectId = FixObjectIds.TAG_NO_LANGUAGE;
					resList.Add(vro);
					vr = ValidationResult.FAILED;
				}
				//with title
				strVal = tag.GetTitle();
				if (strVal != null && strVal.Length > 0)
				{
					ValidationResultObject vro = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.LANGUAGE_ATTRIBUTE_FAILED, "Title"), tag, "11-002");
					vro.FixObjectId = FixObjectIds.TAG_NO_LANGUAGE;
					resList.Add(vro);
					vr = ValidationResult.FAILED;
				}
			}

			// Get all the Tag items
			List<ITag> children = tag.Cast<IModelElement>().Where(child => child is ITag).Select(child => child as ITag).ToList();
			// Get all the Annotation items
			List<IAnnotation> annotations = tag.Cast<IModelElement>().Where(child => child is IAnnotation).Select(child => child as IAnnotation).ToList();


			// Recursion depth follows the tag tree depth; every descendant is visited even after a
			// failure.
			foreach (ITag childTag in children)
			{
				ValidateTagLanguage(childTag, languageDefinedForParent, languageDefined, ref resList);
			}

			foreach (IAnnotation annot in annotations)
			{
				// The annotation result is discarded, so annotation failures appear in resList but
				// never change this tag's return value.
				ValidateAnnotationLanguage(annot, languageDefinedForParent, ref resList);
			}

			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "ValidateTagLanguage", "Finish");
			return vr;
		}

		/// <summary>
		/// Check the Language Definition for the whole Document
		/// </summary>
		/// <returns>Returns the ValidationResult</returns>
		protected ValidationResult ValidateTagsLanguage(IModel model, bool languageDefinedForParent, string languageDefined, ref List<ValidationResultObject> resList)
		{
			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "ValidateTagsLanguage", "Begin");
			ValidationResult vr = ValidationResult.PASSED;

			ValidationResult vrRet = ValidationResult.PASSED;

			foreach (ITag tag in model.GetDoc().GetTags())
			{
				vrRet = ValidateTagLanguage(tag, languageDefinedForParent, languageDefined, ref resList);
				// The first non-PASSED result wins and later tags cannot override it. Example:
				// USER_VERIFICATION then FAILED returns USER_VERIFICATION, which is why Validate
				// only promotes FAILED from this step.
				if (vrRet != vr && vr == ValidationResult.PASSED)
				{
					vr = vrRet;
				}
			}
			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "ValidateTagsLanguage", "Finish");
			return vr;
		}

		/// <summary>
		/// Check the Language Definition for Metadata
		/// </summary>
		/// <returns>Returns the ValidationResult</returns>
		protected ValidationResult ValidateMetadataLanguage(IModel model, bool languageDefinedForParent, string languageDefined, ref List<ValidationResultObject> resList)
		{
			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "ValidateMetadataLanguage", "Begin");
			ValidationResult vr = ValidationResult.PASSED;

			// If doc language is defined, exit with passed by default
			if (languageDefinedForParent)
			{
				ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "ValidateMetadataLanguage", "Finish");
				return vr;
			}

			IMetaData meta = model.GetDoc().GetMetadata();
			string title = meta.GetTitle();
			string author = meta.GetAuthor();
			string subject = meta.GetSubject();
			string keywords = meta.GetKeywords();

			// Builds a comma list of the present fields for one combined entry. Example: only
			// Title and Keywords present gives "Title, Keywords".
			StringBuilder sb = new StringBuilder();
			if (title != null && title.Length > 0)
			{
				sb.Append("Title");
			}
			if (author != null && author.Length > 0)
			{
				if (sb.Length > 0)
				{
					sb.Append(", ");
				}
				sb.Append("Author");
			}
			if (subject != null && subject.Length > 0)
			{
				if (sb.Length > 0)
				{
					sb.Append(", ");
				}
				sb.Append("Subject");
			}
			if (keywords != null && keywords.Length > 0)
			{
				if (sb.Length > 0)
				{
					sb.Append(", ");
				}
				sb.Append("Keywords");
			}
			if (sb.Length > 0)
			{
				ValidationResultObject vro = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.LANGUAGE_METADATA_FAILED, sb.ToString()), meta, "11-006");
				vro.FixObjectId = FixObjectIds.DOCUMENT_LANGUAGE_MISSING;		//doc language absent
				resList.Add(vro);
				vr = ValidationResult.FAILED;
			}

			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "ValidateMetadataLanguage", "Finish");
			return vr;
		}

		/// <summary>
		/// Validate whether the language is defined at the document, bookmark, metadata and content levels
		/// </summary>
		/// <returns>Returns the ValidationResult</returns>
		public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
		{
			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "Validate", "Begin");
			ValidationResult vr = ValidationResult.PASSED;

			if (!Enabled)
			{
				ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "Validate", "Finish");
				return ValidationResult.SKIPPED;
			}

			// Check catalog language defintion first
			bool isDocumentLanguageDefined = false;
			string languageDefined = "";

			// Check Catalog Meta Data for Language
			ValidationResult vrRet = ValidateCatalogLanguage(model, ref resList, ref languageDefined);
			// Each later non-PASSED step overwrites vr, so the final value is the last non-PASSED
			// result, not the most severe one.
			if (vrRet != ValidationResult.PASSED)
			{
				vr = vrRet;
			}

			// Recomputed from the ref value rather than from vrRet, since a disabled catalog check
			// returns SKIPPED without setting it.
			isDocumentLanguageDefined = languageDefined != null && languageDefined.Length > 0;

			// Check bookmark only if doc language is not defined
			vrRet = ValidateBookmarksLanguage(model, isDocumentLanguageDefined, ref resList);
			if (vrRet != ValidationResult.PASSED)
			{
				vr = vrRet;
			}

			// Check Catalog Metadata for Language
			vrRet = ValidateMetadataLanguage(model, isDocumentLanguageDefined, languageDefined, ref resList);
			if (vrRet != ValidationResult.PASSED)
			{
				vr = vrRet;
			}

			// Check all the content language definition
			vrRet = ValidateTagsLanguage(model, isDocumentLanguageDefined, languageDefined, ref resList);
			// Only FAILED is taken from the tag walk, so its user-verify entries stay in resList
			// without lowering an earlier result.
			if (vrRet == ValidationResult.FAILED)
			{
				vr = vrRet;
			}

			ActionLogger.GetInstance.Log("Validation", "LanguageIdentifierAccessibility", "Validate", "Finish");
			return vr;
		}
	}
}
