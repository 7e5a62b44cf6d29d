/*
 * Fails the document once for each artifact or annotation whose subtype is exactly "Watermark".
 * Validate scans the artifacts from getMethod, which Initialize sets to
 * ValidationUtilities.GetArtifacts, and then all annotations, adding one failed entry per match. A
 * passed entry is added only when neither scan finds a match. There is no not-applicable outcome:
 * a model with no artifacts and no annotations passes.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIAWatermarks : AccessibilityValidatorImpl
    {
        /// <summary>
        /// Compared with == against each subtype, so the match is ordinal and case-sensitive;
        /// "watermark" does not match.
        /// </summary>
        private const string Watermark = "Watermark";

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAWatermarks", "Initialize", "Begin");

            // If validator has never been initialized
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_118";
                getMethod = ValidationUtilities.GetArtifacts;
                PassedMessage = Validation.Properties.Resources.OBNERIA_PASSED_WATERMARKS;
                NotApplicableMessage = "";

                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_4_IMAGES_REQUIREMENTS,
                    TestName = Resources.OBNERIA_4_1_WATERMARKS_BACKGROUND_IMAGES,
                    Description = Resources.OBNERIA_4_1_WATERMARKS_BACKGROUND_IMAGES_DESC
                };

                _standardProfiles.Add(Standards.OBNERIA, sProfile);

            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIAWatermarks", "Initialize", "Finish");

            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAWatermarks", "Validate", "Begin");

            ValidationResult isValid = ValidationResult.PASSED;
            if (Enabled == false)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAWatermarks", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // check artifacts
            List<IModelElement> artifacts = getMethod(model);
            // Every element is cast to IArtifact, so the list from getMethod must hold only
            // artifacts, or Cast throws.
            if (artifacts.Any())
            {
                var wmArtifacts = artifacts.Cast<IArtifact>().Where(artifact => artifact.GetSubtype() == Watermark).ToList();

                if (wmArtifacts.Any())
                {
                    // A single match makes the result FAILED, and nothing later resets it.
                    isValid = ValidationResult.FAILED;

                    foreach (var artifact in wmArtifacts)
                    {
                        ValidationResultObject resObject = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.OBNERIA_FAILED_ARTIFACT_WATERMARKS, artifact);
                        resList.Add(resObject);
                    }
                }

            }

            // Check Annotations
            var annotations = ValidationUtilities.GetAllAnnotations(model);
            if(annotations.Any())
            {
                // Annotations are scanned even after artifacts have failed, so every match from
                // both sources is reported. For example, two watermark artifacts and one watermark
                // annotation give three failed entries.
                var wmAnnotations = annotations.Cast<IAnnotation>().Where(annot => annot.GetSubtype() == Watermark).ToList();

                if (wmAnnotations.Any())
                {
                    isValid = ValidationResult.FAILED;

                    foreach (var annot in wmAnnotations)
                    {
                        ValidationResultObject resObject = ValidationUtilities.CreateFailedEntry(sID, Validation.Properties.Resources.OBNERIA_FAILED_ANNOTATION_WATERMARKS, annot);
                        resList.Add(resObject);
                    }
                }
            }

            // Add resObject when passed.
            if (isValid == ValidationResult.PASSED)
            {
                // Reached only when neither scan found a watermark.
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIAWatermarks", "Validate", "Finish");

            return isValid;
        }
    }
}
