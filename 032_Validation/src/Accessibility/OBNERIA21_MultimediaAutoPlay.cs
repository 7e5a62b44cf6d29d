/*
 * Lists multimedia annotations for a person to check, under the OBNERIA 2021 standard using the
 * S508 flicker checkpoint texts. Validate takes annotations from getMethod, which Initialize sets
 * to GetAnnotations, and keeps those whose subtype is in _multimediaAnnotations. It adds one
 * user-verify entry per kept annotation and returns USER_VERIFICATION. With no annotations, or
 * none of a listed subtype, it adds one not-applicable entry and returns NOT_APPLICABLE. Only the
 * subtype of each annotation is inspected.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIA21_MultimediaAutoPlay : AccessibilityValidatorImpl
    {
        /// <summary>
        /// These constants repeat the strings in _multimediaAnnotations, but the filter uses its
        /// own literals. Changing a constant does not change which annotations are kept.
        /// </summary>
        public const string Movie = "Movie";
        public const string Screen = "Screen";
        public const string FileAttachment = "FileAttachment";
        public const string RichMedia = "RichMedia";
        public const string Gif = "3D";

        private ElementType[] _supportedElements = new ElementType[1] { ElementType.Annot };

        /// <summary>
        /// Key for multimedia annotations able to be examined within this class
        /// </summary>
        private string[] _multimediaAnnotations = new string[] { "Movie", "Screen", "FileAttachment", "RichMedia", "3D" };       //3D is another identifier for GIFs

        /// <summary>
        /// Default initialization flag to false in the default constructor
        /// </summary>
        public OBNERIA21_MultimediaAutoPlay()
        {
            Initialized = false;
        }

        /// <summary>
        /// Initialize the private variables within the member functions
        /// </summary>
        /// <returns>always true</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_MultimediaAutoPlay", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_28";
                // Validate depends on this assignment, so Initialize must run before it.
                getMethod = ValidationUtilities.GetAnnotations;

                PassedMessage = Resources.FLICKER_PASSED_S508;
                NotApplicableMessage = Resources.FLICKER_NOT_APPLICABLE_S508;

                StandardProfile stp = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Resources.S508_J,
                    TestName = Resources.S508_J_NO_FLICKER,
                    Description = Resources.S508_J_NO_FLICKER_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2021, stp);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_MultimediaAutoPlay", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_MultimediaAutoPlay", "Validate", "Begin");
            //default not applicable
            ValidationResult status = ValidationResult.NOT_APPLICABLE;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_MultimediaAutoPlay", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> annotList = getMethod(model);

            // A null or empty annotation list is treated the same as having no multimedia.
            if (annotList == null || annotList.Count == 0)
            {
                ValidationResultObject res0 = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(res0);

                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_MultimediaAutoPlay", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
            
            //Filter for applicable annotation types
            var filteredList = annotList.Cast<IAnnotation>().Where(annot => _multimediaAnnotations.Contains(annot.GetSubtype())).Select(annot => (IModelElement)annot);

            // filteredList is a lazy query, so Count() runs the filter here and foreach runs it
            // again. Matching uses default string equality and is case-sensitive: "Movie" is kept,
            // while "movie" or "Link" is dropped. Cast<IAnnotation> throws if an element is not an
            // annotation.
            if (filteredList.Count() == 0)
            {
                ValidationResultObject res0 = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(res0);

                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_MultimediaAutoPlay", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
            
            foreach (IModelElement tag in filteredList)
            {
                IAnnotation annot = (IAnnotation)tag;

                string custMessage = string.Format(Resources.FLICKER_MSG, annot.GetSubtype());

                // This sets the validator's own MatterhornIndex member, not a field of res. Every
                // pass writes the same value.
                MatterhornIndex = "03-002";
                ValidationResultObject res = ValidationUtilities.CreateUserVerifyEntry(sID, custMessage, (IModelElement)tag);
                resList.Add(res);
                // This loop has at least one item, so the NOT_APPLICABLE default is always
                // replaced. Nothing here yields PASSED or FAILED.
                status = ValidationResult.USER_VERIFICATION;
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_MultimediaAutoPlay", "Validate", "Finish");
            // status is USER_VERIFICATION once user-verify entries have been added.
            return status;
        }
    }
}
