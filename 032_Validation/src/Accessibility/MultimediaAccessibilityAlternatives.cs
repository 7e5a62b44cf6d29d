using System;
using System.Collections.Generic;
using System.Linq;
using Validation.Properties;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
   /// <summary>
   /// Supports the identification of content in documents.  In this 
   /// implementation we identify multimedia which must support
   /// the checking of multimedia objects only.  For all other purposes
   /// there needs to be a separate validator.  Complex documents may have
   /// multimedia located in various elements within the documents so we need to be 
   /// able to find these regardless of where they are located.
   /// </summary>
   internal class MultimediaAccessibilityAlternatives : AccessibilityValidatorImpl
   {
      // The annotation subtypes of interest.
      public const string Sound = "Sound";
      /// <summary>
      /// These strings are compared exactly against annotation subtypes in the switch and in the
      /// filter, so they must match the subtype names as the model reports them, including case.
      /// </summary>
      public const string Movie = "Movie";
      public const string Screen = "Screen";
      public const string FileAttachment = "FileAttachment";
      public const string RichMedia = "RichMedia";

      // An array of the supported element types that need to be supported by this validator
      private readonly ElementType[] _supportedElements = new [] { ElementType.Annotation };

      // The list of multimedia that we care about.  This will be used to
      // assist us in sifting through annotations that are not multimedia based
      private readonly string[] _multimediaAnnotations = new[]
                                                            {
                                                               Sound,
                                                               Movie,
                                                               Screen,
                                                               FileAttachment,
                                                               RichMedia
                                                            };

      /// <summary>
      /// ctor
      /// </summary>
      public MultimediaAccessibilityAlternatives()
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Constructor,
                                      ActionLoggerConstants.Begin);
         Initialized = false;
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Constructor,
                                      ActionLoggerConstants.Finish);
      }

      /// <summary>
      /// Overriden Initialize() method.
      /// </summary>
      /// <returns>True if it initializes properly, false otherwise.</returns>
      public override bool Initialize()
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Initialize,
                                      ActionLoggerConstants.Begin);

         // Guarding on Initialized keeps the S508 profile from being added twice when Initialize
         // is called more than once.
         if (!Initialized)
         {
            Initialized = true;

            // Associates a globally known ID for the set of tests we are executing.
            _id = "ACCESS_19";


            // Specifies the type of data elements that we are working with.
            getMethod = ValidationUtilities.GetAnnotations;

            // The message that is used per the pattern described.
            PassedMessage = Resources.MULTIMEDIA_ALT_PASSED_S508;
            // Used for both cases that return not applicable: no annotations at all, and
            // annotations of which none is multimedia.
            NotApplicableMessage = Resources.MULTIMEDIA_ALT_NOT_APPLICABLE;


            // These are the external standards information.
            // Used for mapping the internal framework with external documents and plain text definitions.
            _standardProfiles.Add(Standards.S508,
                                  new StandardProfile
                                  {
                                     StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                                     StandardName = Resources.S508,
                                     CheckpointName = Resources.S508_B,
                                     TestName = Resources.S508_B_ALTERNATIVES,
                                     Description = Resources.S508_B_ALTERNATIVES_DESC
                                  });

         }
        ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Initialize,
                                      ActionLoggerConstants.Finish);

        return true;
      }

      /// <summary>
      /// Called if an annotation is discovered that is a sound.
      /// </summary>
      /// <param name="sound">The annotation - multimedia - sound that is being examined.</param>
      /// <param name="resList">The results list to append to.</param>
      /// <returns></returns>
      protected ValidationResult HandleSound(IAnnotation sound, ref List<ValidationResultObject> resList)
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.HandleSound,
                                      ActionLoggerConstants.Begin);

         // Stays PASSED only when the sound has neither parent alt text nor contents; but that
         // case is failed below, so a sound never actually returns PASSED.
         ValidationResult returnResult = ValidationResult.PASSED;

         string contents = sound.GetContents();
         string altText = "";

         // Alt text is taken from the parent tag only; a sound whose parent is not a tag is judged
         // on its Contents alone.
         if (sound.GetParent() is ITag)
         {
             ITag parent = sound.GetParent() as ITag;
             if (parent != null)
                 altText = parent.GetAltText();
         }


         // With neither source of a text alternative the sound fails outright.
         if (string.IsNullOrEmpty(altText) &&
             string.IsNullOrEmpty(contents))
         {
            ValidationResultObject resObject =
                                         ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.FAILED_SOUND,
                                                                               sound,"05-002");
            resList.Add(resObject);
            returnResult = ValidationResult.FAILED;
         }

         // Alt text is present but its adequacy cannot be judged automatically, so a user
         // verification entry is added and the result drops to WARNING.
         if (string.IsNullOrEmpty(altText) == false)
         {
            ValidationResultObject resObject =
                                         ValidationUtilities.CreateUserVerifyEntry(sID,
                                                                                   String.Format(
                                                                                      Properties.Resources.
                                                                                                USER_VERIFY_SOUND,
                                                                                      "an", "Alt", altText,
                                                                                       " for it's parent"),
                                                                                       sound,"05-002");
            resList.Add(resObject);
            returnResult = ValidationResult.WARNING;
         }

         // Contents are checked independently of alt text, so a sound with both gets two verify
         // entries; the result is still WARNING.
         if (string.IsNullOrEmpty(contents) == false)
         {
            ValidationResultObject resObject =
                                         ValidationUtilities.CreateUserVerifyEntry(sID,
                                                                                   String.Format(
                                                                                      Properties.Resources.
                                                                                                USER_VERIFY_SOUND,
                                                                                      "a", "Contents",
                                                                                      contents,""),
                                                                                      sound,"05-002");
            resList.Add(resObject);
            returnResult = ValidationResult.WARNING;
         }

         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.HandleSound,
                                      ActionLoggerConstants.Finish);
         return returnResult;
      }

      /// <summary>
      /// Called if the annotation is a generic multimedia object (screen, movie)
      /// </summary>
      /// <param name="annot">The annotation that we have dealing with.</param>
      /// <param name="resList">The list to append a result to.</param>
      /// <returns></returns>
      private ValidationResult HandleGenericMultimedia(IAnnotation annot,ref List<ValidationResultObject> resList)
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName,
                                             ActionLoggerConstants.HandleGenericMultimedia, ActionLoggerConstants.Begin);

         // Screen, movie and rich media content cannot be checked for captions or descriptions
         // automatically, so every such annotation always needs manual verification.
         ValidationResultObject resObject = ValidationUtilities.CreateUserVerifyEntry(sID, Resources.USER_VERIFY_SCREEN_MOVIE, annot, "05-001");
         resList.Add(resObject);


         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName,
                                             ActionLoggerConstants.HandleGenericMultimedia, ActionLoggerConstants.Finish);
         return ValidationResult.USER_VERIFICATION;
      }

      /// <summary>
      /// Handles the screen annotation.
      /// </summary>
      /// <param name="annot">The annotation to deal with.</param>
      /// <param name="resList">The list to append a result to.</param>
      /// <returns></returns>
      private ValidationResult HandleScreen(IAnnotation annot, ref List<ValidationResultObject> resList)
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName,
                                             ActionLoggerConstants.HandleScreen, ActionLoggerConstants.Begin);

         ValidationResult toReturn = HandleGenericMultimedia(annot, ref resList);
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName,
                                             ActionLoggerConstants.HandleScreen, ActionLoggerConstants.Finish);
         return toReturn;
      }

      /// <summary>
      /// Handles the movie annotation.
      /// </summary>
      /// <param name="annot">The annotation to deal with.</param>
      /// <param name="resList">The list to append a result to.</param>
      /// <returns></returns>
      private ValidationResult HandleMovie(IAnnotation annot, ref List<ValidationResultObject> resList)
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName,
                                             ActionLoggerConstants.HandleMovie, ActionLoggerConstants.Begin);

         ValidationResult toReturn = HandleGenericMultimedia(annot, ref resList);

         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName,
                                             ActionLoggerConstants.HandleMovie, ActionLoggerConstants.Finish);
         return toReturn;
      }

      /// <summary>
      /// Handles the rich media annotation.
      /// </summary>
      /// <param name="annot">The annotation to deal with.</param>
      /// <param name="resList">The list to append a result to.</param>
      /// <returns></returns>
      private ValidationResult HandleRichMedia(IAnnotation annot, ref List<ValidationResultObject> resList)
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName,
                                             ActionLoggerConstants.HandleRichMedia, ActionLoggerConstants.Begin);

         ValidationResult toReturn = HandleGenericMultimedia(annot, ref resList);

         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName,
                                             ActionLoggerConstants.HandleRichMedia, ActionLoggerConstants.Finish);
         return toReturn;
      }

      /// <summary>
      /// Handles the file attachment annotation.
      /// </summary>
      /// <param name="annot">The annotation to deal with.</param>
      /// <param name="resList">The list to append a result to.</param>
      /// <returns></returns>
      private ValidationResult HandleFileAttachment(IAnnotation annot, ref List<ValidationResultObject> resList)
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName,
                                             ActionLoggerConstants.HandleFileAttachment, ActionLoggerConstants.Begin);

         // Logged as a warning entry but returned as USER_VERIFICATION, so the document-level
         // result reflects manual verification even though the entry is a warning.
         ValidationResultObject resObject = ValidationUtilities.CreateWarningEntry(sID,
                                                                                  "A FileAttachment annotation has been detected. " +
                                                                                  "These are not fully supported in this version of CommonLook.", annot);
         resList.Add(resObject);
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName,
                                             ActionLoggerConstants.HandleFileAttachment, ActionLoggerConstants.Finish);
         return ValidationResult.USER_VERIFICATION;
      }

      /// <summary>
      /// Overriden validation function to deal with individual elements
      /// in the document.
      /// </summary>
      /// <param name="element">The element to check.</param>
      /// <param name="resList">The result list to append to.</param>
      /// <returns></returns>
      public override ValidationResult Validate(IModelElement element, ref List<ValidationResultObject> resList)
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                      ActionLoggerConstants.Begin);

         ValidationResult returnResult = ValidationResult.PASSED;

         // Now we do our checking
         var annot = element as IAnnotation;
         // The cast assumes the element is an IAnnotation; a non-annotation gives null here and
         // GetSubtype throws. Validate(IModel) only passes filtered annotations.
         switch (annot.GetSubtype())
         {
            case Sound:
               ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                            AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                            ActionLoggerConstants.Finish);
               return HandleSound(annot, ref resList);
            case Screen:
               ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                            AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                            ActionLoggerConstants.Finish);
               return HandleScreen(annot, ref resList);
            case Movie:
               ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                            AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                            ActionLoggerConstants.Finish);
               return HandleMovie(annot, ref resList);
            case FileAttachment:
               ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                            AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                            ActionLoggerConstants.Finish);
               return HandleFileAttachment(annot, ref resList);
            case RichMedia:
               ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                            AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                            ActionLoggerConstants.Finish);
               return HandleRichMedia(annot, ref resList);
            // Unrecognised subtypes add no entry and count as passed.
            default:
               ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                            AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                            ActionLoggerConstants.Finish);
               return returnResult;
         }
      }

      // Overriden Validate(IModel ...) base function.  We are specifically targeting annotations type elements only.
      // This function exists to manage that process.
      public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                      ActionLoggerConstants.Begin);

         ValidationResult localResult = ValidationResult.PASSED;

         // If not enabled return immediately
         if (Enabled == false)
         {
            ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                         AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                         ActionLoggerConstants.Finish);
            return ValidationResult.SKIPPED;
         }

         // getMethod is set in Initialize, so Initialize must run before this call.
         List<IModelElement> results = getMethod.Invoke(model);

         // If there are no annotations we return NOT_APPLICABLE
         if (results == null || results.Count == 0)
         {
            ValidationResultObject naObject = ValidationUtilities.CreateNotApplicableEntry(sID,
                                                                                           NotApplicableMessage);
            resList.Add(naObject);
            ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                         AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                         ActionLoggerConstants.Finish);
            return ValidationResult.NOT_APPLICABLE;
         }

         // Every element returned by GetAnnotations is cast to IAnnotation; the filter keeps only
         // the five multimedia subtypes listed above.
         var subTargets =
            results.Cast<IAnnotation>().Where(
               annot => _multimediaAnnotations.Contains(annot.GetSubtype())).Select(annot => annot as IModelElement).ToList();

         // If there are no multimedia annotations we return NOT_APPLICABLE
         if (subTargets.Count == 0)
         {
            ValidationResultObject naObject = ValidationUtilities.CreateNotApplicableEntry(sID,
                                                                                           NotApplicableMessage);
            resList.Add(naObject);
            ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                         AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                         ActionLoggerConstants.Finish);
            return ValidationResult.NOT_APPLICABLE;
         }

         // Walk the list of elements of interest
         // handling the different cases as we go
         foreach (IModelElement element in subTargets)
         {
            // Results are combined by severity: FAILED always wins, and after that the last
            // USER_VERIFICATION or WARNING seen is kept, so their order among elements decides
            // which of the two is returned.
            ValidationResult result = Validate(element, ref resList);
            if (result == ValidationResult.FAILED)
            {
               localResult = ValidationResult.FAILED;
            }
            else if (result == ValidationResult.USER_VERIFICATION && localResult != ValidationResult.FAILED)
            {
               localResult = ValidationResult.USER_VERIFICATION;
            }
            else if (result == ValidationResult.WARNING && localResult != ValidationResult.FAILED)
            {
               localResult = ValidationResult.WARNING;
            }
         }

         // A passed entry is added only when no element raised anything; otherwise the per-element
         // entries already describe the outcome.
         if (localResult == ValidationResult.PASSED)
         {
            ValidationResultObject passedObject =
               ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
            resList.Add(passedObject);
         }

         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                      ActionLoggerConstants.Finish);
         return localResult;
      }

      /// <summary>
      /// Returns the element types that we are supporting.  
      /// </summary>
      /// <returns></returns>
      public ElementType[] GetElementSpecificName()
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName,
                                      ActionLoggerConstants.GetElementSpecificName,
                                      ActionLoggerConstants.Begin);

            ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName,
                                      ActionLoggerConstants.GetElementSpecificName,
                                      ActionLoggerConstants.Finish);
         return _supportedElements;
      }
   }
}
