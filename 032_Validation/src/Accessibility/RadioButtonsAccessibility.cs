/*
 * Checks form widgets that share a field name. Widgets are grouped by name, and each group of two
 * or more is reported through one entry whose severity depends on the first widget's field type.
 * The public Validate fetches widgets through the getMethod delegate set in Initialize and fills
 * the shared name map. It then hands each multi-member group to the protected Validate and folds
 * the group results into one outcome. Initialize must run first, because it sets the fetch
 * delegate, the messages, the warning switch and the S508 profile.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{
    using IModel = CyviDor.Model.IModel;

    #region RadioButtonsAccessibility class
    internal class RadioButtonsAccessibility : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Properties
        /// <summary>
        /// Stored in the base property store and turned on by Initialize. When it is off, groups
        /// that are neither checkboxes nor radio buttons pass silently instead of raising a
        /// warning.
        /// </summary>
        public bool WarnForNonRadioButtons
        {
            get { return (bool)GetProperty("PROP_WARN_FOR_NON_RADIOBUTTONS"); }
            set { SetProperty("PROP_WARN_FOR_NON_RADIOBUTTONS", value); }
        }
        #endregion

        #region Fields
        protected ElementType[] _supportedElements = { ElementType.Annot };
        /// <summary>
        /// Maps each field name to the list of annotations carrying that name. It is instance state
        /// that the model-level Validate clears and refills on every run.
        /// </summary>
        protected System.Collections.Hashtable _nameElementsMap = new System.Collections.Hashtable();
        #endregion

        #region Constructor
        public RadioButtonsAccessibility()
        {
            ActionLogger.GetInstance.Log("Validation", "RadioButtonsAccessibility", "RadioButtonsAccessibility", "Begin");

            Initialized = false;

            ActionLogger.GetInstance.Log("Validation", "RadioButtonsAccessibility", "RadioButtonsAccessibility", "Finish");
        }
        #endregion

        #region Implementation of IValidator
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "RadioButtonsAccessibility", "Initialize", "Begin");

            // Repeated calls return early, so the fields and the S508 profile are set up only once
            // per instance.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "RadioButtonsAccessibility", "Initialize", "Finish");
                return true;
            }

            Initialized = true;

            this._id = "ACCESS_22";
            base.getMethod = ValidationUtilities.GetFormWidgets;
            this.PassedMessage = Resources.RADIOBUTTONS_PASSED;
            this.NotApplicableMessage = Resources.RADIOBUTTONS_NOT_APPLICABLE;
            this.WarnForNonRadioButtons = true;

            StandardProfile standardProfile = new StandardProfile
            {
                StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Resources.S508,
                CheckpointName = Resources.S508_N,
                TestName = Resources.S508_N_RADIO_BUTTONS,
                Description = Resources.S508_N_RADIO_BUTTONS_DESC
            };
            this._standardProfiles.Add(Standards.S508, standardProfile);

            ActionLogger.GetInstance.Log("Validation", "RadioButtonsAccessibility", "Initialize", "Finish");

            return true;
        }
        #endregion

        #region Implementation of IContentItemValidator
        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "RadioButtonsAccessibility", "GetElementSpecificName", "Begin");

            return this._supportedElements;
        }
        #endregion

        /// <summary>
        /// Judges one name group by its first annotation's field type and name only, while the
        /// count in the message is the size of the whole group. Example: three widgets named
        /// "Gender" of type "Radio Button" give a failed entry formatted with "3", "Radio Buttons"
        /// and "Gender", and the method returns FAILED.
        /// </summary>
        protected ValidationResult Validate(List<IAnnotation> annots, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "RadioButtonsAccessibility", "Validate", "Begin");

            ValidationResult vr = ValidationResult.WARNING;

            int annotationCount = annots.Count;
            IAnnotation annot = annots.First();
            var widgetAnnot = annot.GetExtendedAttributes() as IWidgetAnnotationExtendedAttributes;
            // An annotation without widget attributes yields an empty type and name. These match
            // neither test below, so the group falls to the warning branch or passes.
            string fieldType = widgetAnnot != null ? widgetAnnot.GetFieldType() : string.Empty;
            string fieldName = widgetAnnot != null ? widgetAnnot.GetFieldName() : string.Empty;

            string annotType = "";

            if (fieldType == "Checkbox" || fieldType == "Radio Button")
            {
                annotType = fieldType == "Radio Button" ? "Radio Buttons" : "Checkboxes";

                ValidationResultObject resObj = ValidationUtilities.CreateFailedEntry(this.sID,
                string.Format(Resources.RADIOBUTTONS_FAILED, annotationCount.ToString(), annotType, fieldName), annot);

                resList.Add(resObj);
                vr                = ValidationResult.FAILED;
            }
            else if (this.WarnForNonRadioButtons)
            {
                // Maps raw field types to plural labels for the message. A type not listed leaves
                // the label empty, but the warning is still raised.
                switch (fieldType)
                {
                    case "Btn": annotType = "Buttons"; break;
                    case "Combobox": annotType = "Comboboxes"; break;
                    case "Push Button": annotType = "Push Buttons"; break;
                    case "List": annotType = "List"; break;
                    case "Sig": annotType = "Signatures"; break;
                    case "Text Field": annotType = "Text Fields"; break;
                    case "Tx": annotType = "Text Fields"; break;
                    case "Signature": annotType = "Signatures"; break;
                    case "Ch": annotType = "Choice Fields"; break;
                }

                // The warning reuses the failed-message template and differs from the branch above
                // only in severity.
                ValidationResultObject resObj = ValidationUtilities.CreateWarningEntry(this.sID,
                    string.Format(Resources.RADIOBUTTONS_FAILED, annotationCount.ToString(), annotType, fieldName), annot);

                resList.Add(resObj);

                vr = ValidationResult.WARNING;
            }
            else
            {
                // Reached only when the warning switch is off and the group is neither checkboxes
                // nor radio buttons.
                vr = ValidationResult.PASSED;
            }

            ActionLogger.GetInstance.Log("Validation", "RadioButtonsAccessibility", "Validate", "Finish");

            return vr;
        }
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "RadioButtonsAccessibility", "Validate", "Begin");

            ValidationResult vr = ValidationResult.PASSED;

            // A disabled validator adds no entry at all.
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "RadioButtonsAccessibility", "Validate", "Finish");

                return ValidationResult.SKIPPED;
            }

            List<IModelElement> annots = base.getMethod(model);
            // Clearing before grouping keeps names from an earlier model out of this run.
            _nameElementsMap.Clear();

            // A null list and an empty list both produce a single not-applicable entry and stop
            // the check.
            if (annots == null || annots.Count == 0 )
            {
                ValidationResultObject resObj = ValidationUtilities.CreateNotApplicableEntry(this.sID, NotApplicableMessage);
                resList.Add(resObj);

                ActionLogger.GetInstance.Log("Validation", "RadioButtonsAccessibility", "Validate", "Finish");

                return ValidationResult.NOT_APPLICABLE;
            }

            // group elements by name
            foreach (IAnnotation annot in annots)
            {
                // Annotations lacking widget attributes have no field name, so they are left out
                // of every group.
                var widgetAnnot = annot.GetExtendedAttributes() as IWidgetAnnotationExtendedAttributes;
                if (widgetAnnot != null)
                {
                    string attName = widgetAnnot.GetFieldName();

                    if (!this._nameElementsMap.ContainsKey(attName))
                    {
                        this._nameElementsMap[attName] = new List<IAnnotation>();
                    }

                    (this._nameElementsMap[attName] as List<IAnnotation>).Add(annot);
                }
            }

            // validate each element
            foreach (string attName in this._nameElementsMap.Keys)
            {
                // Names held by a single widget are never checked, so a document whose names are
                // all unique ends PASSED. Hashtable key order is unspecified, so group entries
                // need not follow document order.
                if ((this._nameElementsMap[attName] as List<IAnnotation>).Count > 1)
                {
                    ValidationResult tempVr = Validate((List<IAnnotation>)this._nameElementsMap[attName], ref resList);
                    // FAILED is sticky and WARNING only replaces PASSED, so one failed group makes
                    // the whole result FAILED whatever the order.
                    if (tempVr == ValidationResult.FAILED)
                    {
                        vr = ValidationResult.FAILED;
                    }
                    else if (tempVr == ValidationResult.WARNING && vr != ValidationResult.FAILED)
                    {
                        vr = ValidationResult.WARNING;
                    }
                }
            }

            // The passed entry is added only when no group produced a failed or warning entry.
            if (vr == ValidationResult.PASSED)
            {
                ValidationResultObject resObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resObj);
            }

            ActionLogger.GetInstance.Log("Validation", "RadioButtonsAccessibility", "Validate", "Finish");

            return vr;
        }

    }
    #endregion
}
