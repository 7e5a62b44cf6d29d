using CyviDor.Model;
using HtmlAgilityPack;
using LoggerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Validation.Properties;

namespace Validation.Structural
{
  /// <summary>
  /// Link Structural Checker. This class checks validation points for Link elements in the PDF document tag tree.
  /// Element Type: ElementType.Link
  /// Element Reference: http://www.adobe.com/devnet/acrobat/pdfs/PDF32000_2008.pdf#page=561
  /// Element Dependent: Link Element must contain Annotation element with Link Annotations object
  /// </summary>
  internal class LinkStructural : StructuralValidatorImpl
  {
    /// <summary>
    /// List of element types that are supported by this validator. For now it is only ElementType is Link.
    /// </summary>
    protected ElementType[] _supportedElements = new[] { ElementType.Link, };
    /// <summary>
    /// Compared against the subtype string of each child annotation, so only an annotation whose
    /// subtype is exactly "Link" satisfies the check; other subtypes or a different casing do not
    /// count.
    /// </summary>
    protected const string Link = "Link";

    /// <summary>
    /// Constructor. This constructor sets the Initialized flag to false.
    /// </summary>
    public LinkStructural()
    {
      // Construction only marks the validator as not yet set up; the id, the fetch method, the
      // messages and the profile stay unset until Initialize runs.
      ActionLogger.GetInstance.Log("Validation", "LinkStructural", "LinkStructural", "Begin");
      Initialized = false;
      ActionLogger.GetInstance.Log("Validation", "LinkStructural", "LinkStructural", "Finish");
    }

    /// <summary>
    /// Initialize method, initializes some internal required data like the validator id, the validator logic method and a string to show on all passed validations.
    /// If the method has already been called once, this implementation just returns true.
    /// </summary>
    /// <returns></returns>
    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "LinkStructural", "Initialize", "Begin");
      // Repeated calls return early, so the structural profile is added once only. Adding the same
      // Standards key twice to the profile map would otherwise fail or duplicate it.
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "LinkStructural", "Initialize", "Finish");
        return true;
      }

      Initialized = true;
      // The fetch method decides which tags reach Validate; an empty result presumably yields the
      // not-applicable message set below rather than a pass.
      getMethod = ValidationUtilities.GetLinks;
      PassedMessage = Resources.LINK_STRUCTURAL_PASSED;
      NotApplicableMessage = Resources.LINK_STRUCTURAL_NOT_APPLICABLE;
      // This id is compared against ValidatorId when results are collected, so it must stay unique
      // across validators.
      _id = "Struct_17";
      var profile = new StandardProfile()
      {
        StandardCategory = Resources.STRUCTURAL_CATEGORY,
        StandardName = Resources.STRUCTURAL_STANDARD,
        CheckpointName = Resources.STRUCTURAL_LINK_CHECKPOINT,
        TestName = Resources.STRUCTURAL_LINK_TEST,
        Description = Resources.STRUCTURAL_LINK_TEST_DESC
      };
      _standardProfiles.Add(Standards.STRUCTURAL, profile);
      ActionLogger.GetInstance.Log("Validation", "LinkStructural", "Initialize", "Finish");
      return true;
    }

    /// <summary>
    /// returns a list of element types supported by this validator. When called in the Validator Manager's Initialize method, this data is used to determine what validator to apply to what element type.
    /// </summary>
    /// <returns></returns>
    public ElementType[] GetElementSpecificName()
    {
      ActionLogger.GetInstance.Log("Validation", "LinkStructural", "GetElementSpecificName", "Begin");
      ActionLogger.GetInstance.Log("Validation", "LinkStructural", "GetElementSpecificName", "Finish");
      // Returns the field itself, not a copy, so a caller that changes the array changes what this
      // validator claims to support.
      return _supportedElements;
    }

    /// <summary>
    /// Validate the children of the element. This implementation asserts the Link element for the PDF has a Annotation element as a child.
    /// </summary>
    /// <param name="tag">IModel element representing a Link element in the PDF.</param>
    /// <param name="resList">A list of ValidationObjects, one for each test point. In this case, only one test point, so only one ValidationObject.</param>
    /// <returns></returns>
    public override ValidationResult ValidateChildren(ITag tag, ref List<ValidationResultObject> resList)
    {
      ActionLogger.GetInstance.Log("Validation", "LinkStructural", "ValidateChildren", "Begin");
      var result = ValidationResult.PASSED;
      // Only direct children of the tag are searched. A Link whose annotation sits deeper, or
      // whose only child annotations have another subtype, fails. The cast to IAnnotation relies
      // on every ANNOTATION element implementing that interface. A Link with no children at all
      // also fails.
      if (tag.Cast<IModelElement>().Where(elem => (elem.GetElementType() == ElementType.Annotation) && ((IAnnotation)elem).GetSubtype() == Link).ToList().Count == 0)
      {
        // One failed entry is added per Link tag, whatever the number of children, so the result
        // list grows by at most one per call.
        var entry = ValidationUtilities.CreateFailedEntry(sID, Resources.STRUCTURAL_LINK_FAILED, tag);
        // The fix id ties this failure to the handler that can add a missing link annotation.
        entry.FixObjectId = FixObjectIds.NO_LINK_ANNOTATION_IN_LINK_TAG;
        resList.Add(entry);
        result = ValidationResult.FAILED;
      }
      ActionLogger.GetInstance.Log("Validation", "LinkStructural", "ValidateChildren", "Finish");
      return result;
    }

    /// <summary>
    /// Validate the element. This implementation asserts the Link element for the PDF has a Annotation element as a child.
    /// </summary>
    /// <param name="tag">IModel element representing a Link element in the PDF.</param>
    /// <param name="resList">A list of ValidationObjects, one for each test point. In this case, only one test point, so only one ValidationObject.</param>
    /// <returns></returns>
    public override ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
    {
      ActionLogger.GetInstance.Log("Validation", "LinkStructural", "Validate", "Begin");
      // Validate delegates completely, so both entry points share the same single rule and the
      // same failure entry.
      var result = ValidateChildren(tag, ref resList);
      ActionLogger.GetInstance.Log("Validation", "LinkStructural", "Validate", "Finish");
      return result;
    }

    /// <summary>
    /// Implements the Type property of the IValidator interface. In this case it is Shared.
    /// </summary>
    public override ValidatorType Type { get { return ValidatorType.SHARED; } }
  }
}
