using System.Collections.Generic;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// Mixed H tags represent a remediation concern.  
    /// Any document with a mixed usage of H Tags will be flagged
    /// for manual remediation.  
    /// </summary>
   internal class MixedHeadingsAccessibility : AccessibilityValidatorImpl
   {
      /// <summary>
      /// ctor
      /// </summary>
      public MixedHeadingsAccessibility()
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Constructor,
                                      ActionLoggerConstants.Begin);

         // Initialize() relies on this flag being false so its one-time setup runs on the first
         // call only.
         Initialized = false;

         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Constructor,
                                      ActionLoggerConstants.Finish);
      }

      /// <summary>
      /// overriden Initialize() method
      /// </summary>
      /// <returns></returns>
      public override bool Initialize()
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Initialize,
                                      ActionLoggerConstants.Begin);

         // A second call returns early so the standard profile is not added again to
         // _standardProfiles.
         if (Initialized)
         {
            ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                         AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Initialize,
                                         ActionLoggerConstants.Finish);
            return true;
         }
         Initialized = true;

         // This is a recurring ID tht I need for the clients(s) of this class.
         _id = "ACCESS_61";


         // sets up the appropriate method used to get tags from the PDF document
         // Note: we use a delegate to pass the methods to the checking logic below...
         getMethod = ValidationUtilities.GetHeadings;

         PassedMessage = Properties.Resources.MIXED_HEADINGS_PASSED;
         // Left empty because Validate never produces a not applicable entry; a document without
         // structure is reported as passed instead.
         NotApplicableMessage = "";


         // These are only used when reporting in the PDFUA output mode
         _standardProfiles.Add(Standards.PDF_UA_1,
                               new StandardProfile
                               {
                                  StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                                  StandardName = Properties.Resources.PDF_UA_1,
                                  CheckpointName = Properties.Resources.PDF_UA_7_4_HEADINGS,
                                  TestName = Properties.Resources.PDF_UA_7_4_4_MIXED_HEADINGS,
                                  Description =
                                     Properties.Resources.PDF_UA_7_4_4_MIXED_HEADINGS_DESC
                               });

         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName,
                                             ActionLoggerConstants.Initialize,
                                      ActionLoggerConstants.Finish);
         return true;
      }

      /// <summary>
      /// Returns a ValidationResult as specified by the for documents that present
      /// a concern or mixed tagging used for Headings.
      /// </summary>
      /// <param name="model">The model of the document we are checking.</param>
      /// <param name="resList">The list of things we've appended to from our base class.</param>
      /// <returns></returns>
      public override ValidationResult Validate(CyviDor.Model.IModel model, ref List<ValidationResultObject> resList)
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                      ActionLoggerConstants.Begin);

         // if we are not enabled, we return skip
         if (Enabled == false)
         {
            ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                         AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                         ActionLoggerConstants.Finish);
            return ValidationResult.SKIPPED;
         }

         // Get the list of heading tags that we'll check
         List<CyviDor.Model.IModelElement> headers =  getMethod.Invoke(model);


         // A document with no structural (unnumbered H) headings cannot mix them with numbered
         // ones, so it passes before the heading list is examined.
         if ( ValidationUtilities.GetElementsOfType(model, CyviDor.Model.ElementType.H).Count == 0) {
             ValidationResultObject passedObject = ValidationUtilities.CreatePassedEntry(sID, Properties.Resources.MIXED_HEADINGS_PASSED);
             resList.Add(passedObject);
             ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName, AssemblyReferenceClass.GetFullTypeName,
                 ActionLoggerConstants.Validate,
                 ActionLoggerConstants.Finish);
             return ValidationResult.PASSED;
         }

         // Check the documents H tags for higher than 0 headings.  If any exist, we return failed.
         foreach (CyviDor.Model.IModelElement pElement in headers)
         {
            // Any heading whose level is 1 or more fails the whole document at once; the loop
            // stops at the first such heading, so at most one failed entry is added per run.
            if (ValidationUtilities.GetHeadingLevel((CyviDor.Model.ITag)pElement) >= 1)
            {
               // The failed entry is attached to the document's whole tag collection rather than
               // to the offending heading, so the report points at the tag tree, not at a single
               // element.
               ValidationResultObject resObject = ValidationUtilities.CreateFailedEntry(sID,
                                                                             Properties.Resources
                                                                                       .MIXED_HEADINGS_FAILED, model.GetDoc().GetTags(),"14-007");
               resList.Add(resObject);
               ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                            AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                            ActionLoggerConstants.Finish);
               return ValidationResult.FAILED;
            }
         }

         // Default is a pass
         ValidationResultObject pass = ValidationUtilities.CreatePassedEntry(sID,
                                                                             Properties.Resources
                                                                                       .MIXED_HEADINGS_PASSED);
         // Reached only when every heading returned a level below 1, including the case of an
         // empty heading list.
         resList.Add(pass);
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                      ActionLoggerConstants.Finish);
         return ValidationResult.PASSED;
      }
   }
}
