/*
 * Checks article threads for PDF/UA. The model-level Validate reads the thread collection straight
 * from the document. No threads gives a not-applicable entry, and an empty report from
 * ValidationUtilities.GetUnorderedArticleThreads gives a passed entry. Each reported thread
 * becomes a user-verification entry that lists its elements. Initialize must run first, since it
 * sets the id and the messages those entries use.
 */
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility {
  internal class PDFUAArticleThreads : AccessibilityValidatorImpl,
    IAccessibilityValidator {
    /// <summary>
    /// Only the Document element is handled, and GetElementSpecificName returns this array.
    /// </summary>
    protected ElementType[] _supportedElements = { ElementType.Document };

    #region Constructor

    public PDFUAArticleThreads() {
      ActionLogger.GetInstance.Log("Validation", "PDFUAArticleThreads", "PDFUAArticleThreads", "Begin");
      Initialized = false;
      ActionLogger.GetInstance.Log("Validation", "PDFUAArticleThreads", "PDFUAArticleThreads", "Finish");
    }

    public override bool Initialize() {
      ActionLogger.GetInstance.Log("Validation", "PDFUAArticleThreads", "Initialize", "Begin");
      if (!Initialized) {
        Initialized = true;
        _id = "ACCESS_126";
        getMethod = ValidationUtilities.GetTags;
        PassedMessage = Properties.Resources.ARTICLE_THREADS_PASSED;
        NotApplicableMessage = Properties.Resources.ARTICLE_THREADS_NOT_APPLICABLE;
        // This is the same code that the user-verification entries below carry.
        MatterhornIndex = "22-001";

        var checkProfile = new StandardProfile
        {
          StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
          StandardName = Properties.Resources.PDF_UA_1,
          CheckpointName = Properties.Resources.PDF_UA_7_12_ARTICLE_THREADS,
          TestName = Properties.Resources.PDF_UA_7_12_ARTICLE_THREADS,
          Description = Properties.Resources.PDF_UA_7_12_ARTICLE_THREADS_DESC
        };

        _standardProfiles.Add(Standards.PDF_UA_1, checkProfile);
      }
      ActionLogger.GetInstance.Log("Validation", "PDFUAArticleThreads", "Initialize", "Finish");
      return true;
    }

    #endregion

    #region Implemented Methods

    public ElementType[] GetElementSpecificName() {
      ActionLogger.GetInstance.Log("Validation", "PDFUAArticleThreads", "GetElementSpecificName", "Begin");
      ActionLogger.GetInstance.Log("Validation", "PDFUAArticleThreads", "GetElementSpecificName", "Finish");
      return _supportedElements;
    }

    public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList) {
      ActionLogger.GetInstance.Log("Validation", "PDFUAArticleThreads", "Validate", "Begin");
      if (!Enabled) {
        ActionLogger.GetInstance.Log("Validation", "PDFUAArticleThreads", "Validate", "Finish");
        return ValidationResult.SKIPPED;
      }
      var _threads = model.GetDoc().GetThreads();
      // The result starts as NOT_APPLICABLE, so the no-threads branch needs no assignment.
      var result = ValidationResult.NOT_APPLICABLE;
      // A null collection and a collection with no children are both treated as not applicable.
      if (_threads == null || _threads.GetChildrenCount() <= 0) {
        var resEntry = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
        resList.Add(resEntry);
      }
      else {
        // Each reported item pairs a value, which becomes the entry's AdditionalInfo, with a list
        // of elements that are attached to that entry.
        var unorderedArticleThreads = ValidationUtilities.GetUnorderedArticleThreads(model);
        if (unorderedArticleThreads == null || unorderedArticleThreads.Count == 0) {
          result = ValidationResult.PASSED;
          var resEntry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
          resList.Add(resEntry);
        }
        else {
          foreach (var thread in unorderedArticleThreads) {
            // Any reported thread makes the overall result USER_VERIFICATION. One entry is added
            // per thread, created with a null element and given the thread's elements instead.
            result = ValidationResult.USER_VERIFICATION;
            var userInteractionEntry = ValidationUtilities.CreateUserVerifyEntry(sID, Properties.Resources.USER_VERIFY_ARTICLE_THREADS, null, "22-001");
            thread.Item2.ForEach(a => userInteractionEntry.AddElementWithIssue(a));
            userInteractionEntry.AdditionalInfo = thread.Item1;
            resList.Add(userInteractionEntry);
          }
        }
      }
      ActionLogger.GetInstance.Log("Validation", "PDFUAArticleThreads", "Validate", "Finish");
      return result;
    }
    #endregion
  }
}
