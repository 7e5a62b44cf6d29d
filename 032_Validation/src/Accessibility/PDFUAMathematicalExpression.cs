/*
 * Fails text runs that use formula fonts but are not inside a Formula tag, under PDF/UA 1.
 * Initialize points getMethod at ValidationUtilities.GetTextRunsUsingFormulaFonts once per
 * instance. Validate fetches those runs, keeps the ones for which IsDescendantOfFormulaTag is
 * false, and adds one failed entry per kept run with Matterhorn index 17-001. With no runs the
 * check is NOT_APPLICABLE, and with no kept runs it adds a single passed entry.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Utilities;

namespace Validation.Accessibility
{
    internal class PDFUAMathematicalExpression : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAMathematicalExpression", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_131";
                getMethod = new GetTagList(ValidationUtilities.GetTextRunsUsingFormulaFonts);
                PassedMessage = Validation.Properties.Resources.FORMULA_TAG_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.FORMULA_TAG_NOT_APPLICABLE;
                StandardProfile profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Validation.Properties.Resources.PDF_UA_7_7_FORMULA;
                profile.TestName = Validation.Properties.Resources.PDF_UA_7_7_FORMULA_IN_FORMULA_TAG;
                profile.Description = Validation.Properties.Resources.PDF_UA_7_7_FORMULA_IN_FORMULA_TAG_DESC;
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUAMathematicalExpression", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Walks up from the element's parent, not from the element itself, and returns true at the
        /// first Formula ancestor. The walk stops with false at a Document or Part element, so a
        /// Formula above a Part is never reached. The loop ends only on a Formula, Document or
        /// Part, so every element's parent chain must reach one of them.
        /// </summary>
        protected bool IsDescendantOfFormulaTag(IModelElement element)
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAMathematicalExpression", "IsDescendantOfFormulaTag", "Begin");
            
            var parentElement = element.GetParent();
            
            while (parentElement.GetElementType() != ElementType.Document && parentElement.GetElementType() != ElementType.Part )
            {
               
                if (parentElement.GetElementType() == ElementType.Formula)
                {
                    
                    ActionLogger.GetInstance.Log("Validation", "PDFUAMathematicalExpression", "IsDescendantOfFormulaTag", "Finish");
                    return true;
                }
                 
                parentElement = parentElement.GetParent();
            }
            
            ActionLogger.GetInstance.Log("Validation", "PDFUAMathematicalExpression", "IsDescendantOfFormulaTag", "Finish");
            return false;
        }

        

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAMathematicalExpression", "Validate", "Begin");
            ValidationResult result = ValidationResult.PASSED;
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "PDFUAMathematicalExpression", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            
            List<IModelElement> elements = getMethod(model);

            // A null list is treated the same as an empty one: one not-applicable entry and
            // NOT_APPLICABLE.
            if(elements == null || elements.Count == 0)
            {
                ValidationResultObject naEntry = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(naEntry);
                ActionLogger.GetInstance.Log("Validation", "PDFUAMathematicalExpression", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Holds the runs that are not under a Formula tag. For example, 5 runs with 3 inside a
            // Formula leave 2 here, giving two failed entries and FAILED.
            var allFormulaTagDescendants =
              (from textRun in elements.Cast<IModelElement>()
               where !IsDescendantOfFormulaTag(textRun)
               select textRun).ToList();

            if (allFormulaTagDescendants.Any())
            {
                foreach (IModelElement element in allFormulaTagDescendants)
                {
                    ValidationResultObject entry = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.FAILED_FORMULA_TAG, element);
                    entry.FixObjectId = FixObjectIds.MISSING_FORMULA_TAG;
                    entry.MatterhornIndex = "17-001";
                    resList.Add(entry);
                    result = ValidationResult.FAILED;
                }
            }

            // A passed entry is added only when no run failed, so failed entries never come with a
            // passed entry.
            if (result == ValidationResult.PASSED)
            {
                ValidationResultObject passEntry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(passEntry);
            }

            ActionLogger.GetInstance.Log("Validation", "PDFUAMathematicalExpression", "Validate", "Finish");
            return result;
        }
    }
}
