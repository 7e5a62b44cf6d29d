/*
 * Applies a chosen language to the text runs named in a validation result by passing them to the
 * services' ProvideTagParentOfTextRunLanguage. The constructor keeps AdditionalInfo when it is a
 * TextIncorrectlyFormatted. It then builds a language drop-down whose default is the description
 * that GetLanguageFromCode finds for that object's Language code in the current document's
 * Languages table. During Fix, SetFixParameters reads the LANGUAGE parameter into _language, and
 * the whole list of elements with issues is handed to the service together with that value.
 */
using System.Collections.Generic;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using Validation;
using Remediation.Properties;
using LoggerLibrary;

namespace Remediation
{
	public class ProvideTagParentOfTextRunLanguageFixObject : FixObjImpl
	{
		/// <summary>
		/// Issue details taken from AdditionalInfo. The value is null when AdditionalInfo is
		/// missing or of another type, and Fix then makes no change.
		/// </summary>
		public TextIncorrectlyFormatted _textObj;
		/// <summary>
		/// Language taken from the LANGUAGE parameter. It starts empty and keeps its previous value
		/// when the parameter is absent.
		/// </summary>
		private string _language = string.Empty;
		public ProvideTagParentOfTextRunLanguageFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "ProvideTagParentOfTextRunLanguageFixObject",
								   		 LoggerMessages.Begin);

			RemediationServices = remediationServices;
			ValidationResu = vObj;
			// The as cast yields null instead of throwing when AdditionalInfo has an unexpected
			// type.
			_textObj = ValidationResu.AdditionalInfo != null ? ValidationResu.AdditionalInfo as TextIncorrectlyFormatted : null;

			InitializeFixObjectGUI();

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "ProvideTagParentOfTextRunLanguageFixObject",
								   		 LoggerMessages.Finish);
		}

		/// <summary>
		/// Initializes GUI for FixObject
		/// </summary>
		protected void InitializeFixObjectGUI()
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "InitializeFixObjectGUI",
								   		 LoggerMessages.Begin);

			// The ?. operator keeps a null _textObj from throwing. GetLanguageFromCode then
			// receives null and the drop-down default becomes an empty string.
			FixObjectGUIElement fixObjGuiLanguage = new FixObjectGUIElement
			{
				Label = Properties.Resources.LANGUAGE,
				GUIType = GUIElementType.GUI_ELEMENT_DROP_DOWN,
				GuiDropDownType = DropDownType.LANGUAGE,
				DefaultValue = GetLanguageFromCode(_textObj?.Language)
			};

			_fixObjectGuiElements.Add(fixObjGuiLanguage);

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "InitializeFixObjectGUI",
								   		 LoggerMessages.Finish);
		}
		/// <summary>
		/// That function return LanguageDescription from code
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		protected string GetLanguageFromCode(string code)
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "GetLanguageFromCode",
								   		 LoggerMessages.Begin);

			// Null, empty or whitespace codes skip the lookup and fall through to an empty string.
			if (!string.IsNullOrWhiteSpace(code))
			{
				// Without a current document there is no language table to consult, so the method
				// falls through to the empty result.
				if (DocumentFactory.GetDocument() != null)
				{
					// Languages maps a language code to its description. A code found among the
					// keys returns the stored description; a missing code falls through to the
					// empty string.
					Dictionary<string, string> DocumentLanguages = DocumentFactory.GetDocument().Languages;
					if (DocumentLanguages.Count > 0 && DocumentLanguages.ContainsKey(code))
					{
						string result=DocumentLanguages[code].ToString();

						ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "GetLanguageFromCode",
								   		 LoggerMessages.Finish);

						return result;
					}
				}
			}
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "GetLanguageFromCode",
								   		 LoggerMessages.Finish);
			// The empty string is the single fallback for every miss, so callers get text and
			// never null from this method.
			return string.Empty;
		}

		/// <summary>
		/// Returns localized description for FixObject
		/// </summary>
		/// <returns>Description provided by FixObject</returns>
		public override string GetDescription()
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "GetDescription",
								   		 LoggerMessages.Begin);

			string description = Properties.Resources.PROVIDE_TAG_PARENT_OF_TEXTRUN_LANGUAGE;

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "GetDescription",
								   		 LoggerMessages.Finish);

			return description;
		}

		/// <summary>
		/// Finds corresponding parameter in _fixParameters collection and saves it, in case it's found
		/// </summary>
		protected void SetFixParameters()
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "SetFixParameters",
								   		 LoggerMessages.Begin);

			if (_fixParameters.ContainsKey(Properties.Resources.LANGUAGE))
			{
				_language = _fixParameters[Properties.Resources.LANGUAGE].ToString();
			}

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "SetFixParameters",
								   		 LoggerMessages.Finish);
		}

		/// <summary>
		/// Indicates whether this fix is fully automated or required human intervention.
		/// </summary>
		public override bool HasDefaultValue()
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "HasDefaultValue",
								   		 LoggerMessages.Begin);

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "HasDefaultValue",
								   		 LoggerMessages.Finish);
			return false;
		}

		/// <summary>
		/// Executes fix object logic
		/// </summary>
		/// <returns>True if fix is successful</returns>
		public override bool Fix()
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "Fix",
								   		 LoggerMessages.Begin);

			// Starts as true, so Fix reports success when the guard below skips the service call,
			// for example when _textObj is null.
			bool result = true;

			List<IModelElement> textRuns = ValidationResu.GetElementsWithIssues();

			// The issue elements and _textObj must both be present before anything is changed.
			if (textRuns != null && _language != null && _textObj != null)
			{
				// Parameters are read only here, just before the call, so _language holds the
				// user's choice. Without a LANGUAGE parameter the service receives the empty
				// string or an earlier value.
				SetFixParameters();
				// Every element with issues is passed, not only the first one as in the
				// single-element fixes.
				result = RemediationServices.ProvideTagParentOfTextRunLanguage(textRuns, _language);
			}

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "Fix",
								   		 LoggerMessages.Finish);

			return result;
		}
	}
}
