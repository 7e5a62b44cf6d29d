/*
 * Sets the document's title through the remediation services. The constructor stores the services
 * and the validation result, seeds _title from the result's AdditionalInfo, and builds one
 * text-area GUI element that shows that seed as its default. Fix calls SetFixParameters, which
 * replaces _title when the fix parameters hold a DOCUMENT_TITLE entry, and then passes the title
 * to SetDocumentTitle. No element of the validation result is read; the title applies to the
 * document as a whole.
 */
using Validation;
using Remediation.Properties;
using LoggerLibrary;

namespace Remediation
{
	internal class ProvideMetadataTitleFixObject : FixObjImpl
	{
		/// <summary>
		/// Title to apply. It starts empty, may be seeded from AdditionalInfo in the constructor,
		/// and may be overwritten by a parameter in SetFixParameters.
		/// </summary>
		private string _title = string.Empty;

		public ProvideMetadataTitleFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
		{
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "ProvideMetadataTitleFixObject",
								   		 LoggerMessages.Begin);

			RemediationServices = remediationServices;
			ValidationResu = vObj;

			// Any AdditionalInfo type is turned into text through ToString. When AdditionalInfo is
			// null, _title stays empty and the GUI field starts blank.
			if (ValidationResu.AdditionalInfo!=null)
			{
				_title = ValidationResu.AdditionalInfo.ToString();
			}

			// Must run after the seeding above, because the GUI element copies _title as its
			// default value at this moment.
			InitializeFixObjectGUI();

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "ProvideMetadataTitleFixObject",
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
			// Returns false whether or not AdditionalInfo seeded a title.
			return false;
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

			FixObjectGUIElement fixObjGuiTitle = new FixObjectGUIElement
			{
				Label = Properties.Resources.DOCUMENT_TITLE,
				GUIType = GUIElementType.GUI_ELEMENT_TEXT_AREA,
				DefaultValue = _title

			};
			_fixObjectGuiElements.Add(fixObjGuiTitle);
			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "InitializeFixObjectGUI",
								   		 LoggerMessages.Finish);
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

			string description = Properties.Resources.PROVIDE_DOCUMENT_TITLE;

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

			// The lookup key is the same DOCUMENT_TITLE resource string that
			// InitializeFixObjectGUI uses as the element's label.
			if (_fixParameters.ContainsKey(Properties.Resources.DOCUMENT_TITLE))
			{
				_title = _fixParameters[Properties.Resources.DOCUMENT_TITLE].ToString();
			}

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "SetFixParameters",
								   		 LoggerMessages.Finish);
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

			// Reading the parameters first lets a supplied title override the seed. With no
			// DOCUMENT_TITLE parameter, the AdditionalInfo value is applied as it is.
			SetFixParameters();

			// A null or empty title ends with false and makes no service call. For example, this
			// happens when there is no AdditionalInfo and no parameter.
			if (string.IsNullOrEmpty(_title))
			{
				ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "Fix",
								   		 LoggerMessages.Finish);

				return false;
			}

			bool result = RemediationServices.SetDocumentTitle(_title);

			ActionLogger.GetInstance.Log(LoggerNames.RemediationService,
								   		 ClassName,
								   		 "Fix",
								   		 LoggerMessages.Finish);

			return result;
		}
	}
}
