using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{
   /// <summary>
   /// Supports the identification of content in documents.  In this 
   /// implementation we identify Navigation Links that are imbedded
   /// within the document. Navigation links are those that are in the header
   /// or footers of a document and are not specifically mentioned per the
   /// accessibility standard (e.g. can appear in headers of pages)
   /// Since this is a link, and not an annotation, we are using a different
   /// mechanism to get at the data we need.  
   /// </summary>
   internal class NavigationLinksAccessibility : AccessibilityValidatorImpl
   {
      public int ConsiderRepetitiveCount { get; set; }
      public bool WarnRepNavLinks
      {
         // The cast throws if the property has not been set yet, so Initialize must assign it
         // before this getter is read.
         get => (bool) GetProperty("WARN_ABOUT_REP_NAV_LINKS");
         set => SetProperty("WARN_ABOUT_REP_NAV_LINKS", value);
      }

      /// <summary>
      /// ctor
      /// </summary>
      public NavigationLinksAccessibility()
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

         if (!Initialized)
         {
            Initialized = true;
            _id = "ACCESS_31";
            getMethod = ValidationUtilities.GetAnnotations;
            PassedMessage = Resources.NAV_LINKS_PASSED_508;
            NotApplicableMessage = Resources.NAV_LINKS_NOT_APPLICABLE_508;

            WarnRepNavLinks = true;
            // Three is the minimum number of pages, and of links sharing one destination or one
            // location, before links are treated as repetitive.
            ConsiderRepetitiveCount = 3;

            var sp = new StandardProfile
                     {
                        StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                        StandardName = Resources.S508,
                        CheckpointName = Resources.S508_O,
                        TestName = Resources.S508_O_REP_NAV_LINKS,
                        Description = Resources.S508_O_REP_NAV_LINKS_DESC
                     };
            _standardProfiles.Add(Standards.S508, sp);
         }
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Initialize,
                                      ActionLoggerConstants.Finish);
         return true;
      }

      /// <summary>
      /// Called to validate a set of annotations.
      /// </summary>
      /// <param name="annotations"></param>
      /// <param name="resList"></param>
      /// <returns></returns>
      protected ValidationResult Validate(List<IAnnotation> annotations, ref List<ValidationResultObject> resList)
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                      ActionLoggerConstants.Begin);

         ValidationResult localResult = ValidationResult.NOT_APPLICABLE;

         // Convert the types back
         List<int> pages = (from annotation in annotations.Cast<IAnnotation>()
                            select annotation.GetPageNumber()).Distinct().OrderBy(name => name).ToList();


         // Fewer distinct pages than ConsiderRepetitiveCount can never be repetitive, even if many
         // links sit on one page.
         if (pages.Count >= ConsiderRepetitiveCount)
         {
            int iter = pages.ElementAt(0);
            bool isRepeating = true;
            // Any gap breaks the run: pages 2,3,4 are repeating, but 2,3,5 are not, and no entry
            // is produced for them.
            for (int i = 1; i < pages.Count; i++)
            {
               if (pages.ElementAt(i) == (iter + 1))
               {
                  iter++;
                  continue;
               }
               isRepeating = false;
               break;
            }

            if (isRepeating)
            {
               string msg = string.Format(Resources.NAV_LINKS_MSG, ConsiderRepetitiveCount);
               // Once a consecutive run is found, every annotation in the group gets its own
               // verify entry, not only one per page.
               foreach (IAnnotation annot in annotations)
               {
                  ValidationResultObject resObject =
                     ValidationUtilities.CreateUserVerifyEntry(sID,
                                                               msg,
                                                               annot);
                  resList.Add(resObject);
               }
               localResult = ValidationResult.USER_VERIFICATION;
            }
         }

         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                      ActionLoggerConstants.Finish);
         return localResult;
      }

      /// <summary>
      /// Called to validate a set of navigation links.
      /// </summary>
      /// <param name="actions"></param>
      /// <param name="resList"></param>
      /// <returns></returns>
      protected ValidationResult Validate(List<INavigationAction> actions, ref List<ValidationResultObject> resList)
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                      ActionLoggerConstants.Begin);

         ValidationResult localResult = ValidationResult.NOT_APPLICABLE;

         // Links are grouped by their owner's bounding box, so only links drawn at exactly the
         // same rectangle on each page are treated as the same navigation element; this assumes
         // ASFixedRect compares by value as a dictionary key.
         Dictionary<ASFixedRect, List<IAnnotation>> byLocation = new Dictionary<ASFixedRect, List<IAnnotation>>();
         foreach(INavigationAction action in actions)
         {
             // The cast assumes every navigation action is owned by an annotation; another owner
             // type throws here.
             IAnnotation owner = (IAnnotation)action.GetOwner();
             ASFixedRect rect = owner.GetBBox();
             if (!(byLocation.ContainsKey(rect)))
             {
                 byLocation[rect] = new List<IAnnotation>();
             }
             byLocation[rect].Add(owner);
         }               
                    

         foreach(ASFixedRect rect in byLocation.Keys)
         {
             List<IAnnotation> annots = byLocation[rect];
             // Each location group must itself reach the threshold before its pages are examined.
             if (annots.Count >= ConsiderRepetitiveCount)
             {
                 ValidationResult vr2 = Validate(annots, ref resList);
                 // The last group that produced something other than NOT_APPLICABLE decides the
                 // result for this destination.
                 if (vr2 != ValidationResult.NOT_APPLICABLE)
                 {
                     localResult = vr2;
                 }
             }
         }
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                      ActionLoggerConstants.Finish);
         return localResult;
      }

      /// <summary>
      /// Overriden Validation function to deal with document level checking.
      /// </summary>
      /// <param name="model">The model we are dealing with.</param>
      /// <param name="resList">The validation list we append results to.</param>
      /// <returns></returns>
      public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
      {
         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                      ActionLoggerConstants.Begin);

         ValidationResult localResult = ValidationResult.NOT_APPLICABLE;

         // If not enabled then return skipped
         if (Enabled == false)
         {
            ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                         AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                         ActionLoggerConstants.Finish);
            return ValidationResult.SKIPPED;
         }

         // Find any navigation links that are within the document and not associated with
         // structure.

         Hashtable pageToNavigationAction = ValidationUtilities.GetInternalNavigationActions(model,
                                                                                             ActionUtilitiesObj,
                                                                                             PDFLibraryDispatcher);
         Hashtable byUri = new Hashtable();

         // If there are none, we return N/A

         if (pageToNavigationAction.Count == 0 || WarnRepNavLinks == false)
         {
            ValidationResultObject naObject = ValidationUtilities.CreateNotApplicableEntry(sID,
                                                                                           NotApplicableMessage);
            resList.Add(naObject);
            ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                         AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                         ActionLoggerConstants.Finish);
            return ValidationResult.NOT_APPLICABLE;
         }

         // I know this is hackish.  Navigation actions are not easy to locate and there is no
         // convenience library that allows me to easily determine the location of a navigation action...
         // so I need to collect the by whatever distinct field that is available to me.  In this case its the
         // navigation action destination.

         foreach(List<INavigationAction> list in pageToNavigationAction.Values)
         {
             foreach(INavigationAction action in list)
             {
                 // Actions with the same destination string are grouped across all pages, so the
                 // same link target repeated on many pages lands in one list.
                 string dest = action.GetNavigationDestinationAsString();
                 if (!byUri.ContainsKey(dest))
                 {
                     byUri[dest] = new List<INavigationAction>(); 
                 }
                 ((List<INavigationAction>)byUri[dest]).Add(action);
             }
         }

         foreach(string dest in byUri.Keys)
         {
             // This uses strictly greater than, so a destination needs more than
             // ConsiderRepetitiveCount links (at least 4 with the default 3), while the inner
             // checks accept equal counts.
             if (((List<INavigationAction>)byUri[dest]).Count > ConsiderRepetitiveCount)
             {
                 ValidationResult vr1 = Validate(((List<INavigationAction>)byUri[dest]), ref resList);

                 // USER_VERIFICATION outranks WARNING; a later WARNING never replaces an earlier
                 // USER_VERIFICATION.
                 if ((vr1 == ValidationResult.USER_VERIFICATION) ||
                     ((vr1 == ValidationResult.WARNING) && (localResult != ValidationResult.USER_VERIFICATION)))
                 {
                     localResult = vr1;
                 }
             }
         }

         // No destination group was repetitive, so a single not applicable entry summarises the
         // run.
         if (localResult == ValidationResult.NOT_APPLICABLE)
         {
            ValidationResultObject naObject = ValidationUtilities.CreateNotApplicableEntry(sID,
                                                                                           NotApplicableMessage);
             resList.Add(naObject);
         }
         else if (localResult == ValidationResult.PASSED)
         {
            // The passed message is recorded through a not applicable entry; localResult is never
            // set to PASSED in this method, so this branch is not reached by the shown code.
            ValidationResultObject passed = ValidationUtilities.CreateNotApplicableEntry(sID,
                                                                                           PassedMessage);
             resList.Add(passed);
         }

         ActionLogger.GetInstance.Log(AssemblyReferenceClass.AssemblyName,
                                      AssemblyReferenceClass.GetFullTypeName, ActionLoggerConstants.Validate,
                                      ActionLoggerConstants.Finish);
         return localResult;
      }
   }
}
