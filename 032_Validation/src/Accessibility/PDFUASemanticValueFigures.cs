/*
 * Finds groups of figures with GetSemanticValueFigures and asks the user to verify each group
 * instead of failing it. Validate works in stages: no figures gives NOT_APPLICABLE, and figures
 * with no groups gives PASSED. Otherwise each group becomes one user-verify entry, and the run
 * returns USER_VERIFICATION. Initialize sets the id, the messages and the PDF/UA-1 graphics
 * profile once per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Logger = LoggerLibrary.ActionLogger;

namespace Validation.Accessibility
{
    class PDFUASemanticValueFigures : Validation.Accessibility.AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// Figure is the only element type this check covers, and GetElementSpecificName returns
        /// this array.
        /// </summary>
        protected CyviDor.Model.ElementType[] _supportedElements = { CyviDor.Model.ElementType.Figure };

        public PDFUASemanticValueFigures()
        {
            Logger.GetInstance.Log("Validation", "PDFUASemanticValueFigures", "PDFUASemanticValueFigures", "Begin");
            Initialized = false;
            Logger.GetInstance.Log("Validation", "PDFUASemanticValueFigures", "PDFUASemanticValueFigures", "Finish");
        }

        public override ValidationResult Validate(CyviDor.Model.IModel model, ref List<ValidationResultObject> resList)
        {
            Logger.GetInstance.Log("Validation", "PDFUASemanticValueFigures", "Validate", "Begin");
            // This value is returned only when at least one group is reported; the earlier exits
            // return their own results.
            ValidationResult retVal = ValidationResult.USER_VERIFICATION;

            if (!Enabled)
            {
                Logger.GetInstance.Log("Validation", "PDFUASemanticValueFigures", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Figures are fetched directly through ValidationUtilities.GetFigures, the same method
            // Initialize assigns to getMethod.
            List<CyviDor.Model.IModelElement> figures = ValidationUtilities.GetFigures(model);
            if (!figures.Any())
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
                Logger.GetInstance.Log("Validation", "PDFUASemanticValueFigures", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Each inner list is one group of figures reported together. An empty outer list means
            // nothing needs checking, so the run passes.
            List<List<CyviDor.Model.IModelElement>> semanticValueFigures = ValidationUtilities.GetSemanticValueFigures(figures);
            if (!semanticValueFigures.Any())
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
                Logger.GetInstance.Log("Validation", "PDFUASemanticValueFigures", "Validate", "Finish");
                return ValidationResult.PASSED;
            }
            foreach (List<CyviDor.Model.IModelElement> semanticValueFigure in semanticValueFigures)
            {
                // The first figure anchors the entry, and the loop below attaches the rest of its
                // group. For example, a group of three figures gives one entry on the first figure
                // with two added elements.
                CyviDor.Model.IModelElement firstFigure = semanticValueFigure.FirstOrDefault();
                ValidationResultObject resultObject = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.USER_VERIFY_SEMANTIC_VALUE_FIGURE, firstFigure,
                    "13-006");

                foreach (var odd in semanticValueFigure)
                {
                    // This is a reference comparison on the interface, so only the anchor element
                    // itself is skipped.
                    if (odd != firstFigure)
                    {
                        resultObject.AddElementWithIssue(odd);
                    }
                }

                resList.Add(resultObject);
            }
            Logger.GetInstance.Log("Validation", "PDFUASemanticValueFigures", "Validate", "Finish");
            return retVal;
        }

        public CyviDor.Model.ElementType[] GetElementSpecificName()
        {
            Logger.GetInstance.Log("Validation", "PDFUASemanticValueFigures", "GetElementSpecificName", "Begin");
            Logger.GetInstance.Log("Validation", "PDFUASemanticValueFigures", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        /// <summary>
        /// Reports this validator as an accessibility check.
        /// </summary>
        public override ValidatorType Type
        {
            get { return ValidatorType.ACCESSIBILITY; }
        }

        public override bool Initialize()
        {
            Logger.GetInstance.Log("Validation", "PDFUASemanticValueFigures", "Initialize", "Begin");
            // The guard makes the setup, including the addition to _standardProfiles, happen once
            // per instance.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_103";
                getMethod = ValidationUtilities.GetFigures;
                PassedMessage = Validation.Properties.Resources.SEMANTIC_VALUE_FIGURE_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.SEMANTIC_VALUE_FIGURE_NOT_APPLICABLE;

                StandardProfile whitespace = new StandardProfile();

                whitespace.StandardCategory = global::Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                whitespace.StandardName = global::Validation.Properties.Resources.PDF_UA_1;
                whitespace.CheckpointName = global::Validation.Properties.Resources.PDF_UA_7_3_GRAPHICS;
                whitespace.TestName = global::Validation.Properties.Resources.PDF_UA_7_3_SEMANTIC_VALUE_FIGURE;
                whitespace.Description = global::Validation.Properties.Resources.PDF_UA_7_3_SEMANTIC_VALUE_FIGURE_DESC;
                _standardProfiles.Add(global::Validation.Standards.PDF_UA_1, whitespace);
            }

            Logger.GetInstance.Log("Validation", "PDFUASemanticValueFigures", "Initialize", "Finish");
            return true;
        }

    }
}
