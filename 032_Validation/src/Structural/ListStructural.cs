using System.Windows;
using CyviDor.Model;
using System.Collections.Generic;
using System.Linq;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
  /// <summary>
  /// A validator for the ElementType.L structural element.  This validator asserts that the List element only contains list items
  /// </summary>
  internal class ListStructural : StructuralChildrenValidator
  {

    /// <summary>
    /// List of element types that are supported by this validator. For now only List.
    /// </summary>
    protected ElementType[] _supportedElements = new[] { ElementType.L, };

    /// <summary>
    /// List of element types that are allowed to be a child of this element. In this case it is ListItem and Caption.
    /// </summary>
    protected ElementType[] allowedChildren = new[] { ElementType.LI, ElementType.Caption, };

    /// <summary>
    /// Constructor.  This constructor sets the Initialized flag to false.
    /// </summary>
    public ListStructural()
    {
      ActionLogger.GetInstance.Log("Validation", "ListStructural", "ListStructural", "Begin");
      // Construction leaves the allowed child list, the id and the profile unset; these are
      // assigned only in Initialize.
      Initialized = false;
      ActionLogger.GetInstance.Log("Validation", "ListStructural", "ListStructural", "Finish");
    }

    /// <summary>
    /// Initialize method, initializes some internal required data like the validator id, the validator logic method and a string to show on all passed validations.
    /// </summary>
    /// <returns></returns>
    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "ListStructural", "Initialize", "Begin");
      // An early return keeps the profile map from receiving a second entry for the STRUCTURAL
      // key.
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "ListStructural", "Initialize", "Finish");
        return true;
      }
      Initialized = true;
      PassedMessage = Resources.LIST_STRUCTURAL_PASSED;
      NotApplicableMessage = Resources.LIST_STRUCTURAL_NOT_APPLICABLE;
      getMethod = ValidationUtilities.GetLists;
      _id = "Struct_2";
      // The base children check tests each child against this list. A List holding only ListItem
      // and Caption passes; any other direct child, such as a nested List or a paragraph, fails.
      // An empty List has no child to reject.
      _allowedChildren = allowedChildren;
      // This asks the base class for fuller logging of the children check, which the other
      // validators here leave at their default.
      GenerateDetailedLog = true;
      var profile = new StandardProfile()
      {
        StandardCategory = Resources.STRUCTURAL_CATEGORY,
        StandardName = Resources.STRUCTURAL_STANDARD,
        CheckpointName = Resources.STRUCTURAL_CHECKPOINT_LIST,
        TestName = Resources.STRUCTURAL_CHECKPOINT_LIST_TEST,
        Description = Resources.STRUCTURAL_CHECKPOINT_LIST_DESC
      };
      _standardProfiles.Add(Standards.STRUCTURAL, profile);
      ActionLogger.GetInstance.Log("Validation", "ListStructural", "Initialize", "Finish");
      return true;
    }

    /// <summary>
    /// returns a list of element types supported by this validator. When called in the Validator Manager's Initialize method, this data is used to determine what validator to apply to what element type.
    /// </summary>
    /// <returns></returns>
    public ElementType[] GetElementSpecificName()
    {
      ActionLogger.GetInstance.Log("Validation", "ListStructural", "GetElementSpecificName", "Begin");
      ActionLogger.GetInstance.Log("Validation", "ListStructural", "GetElementSpecificName", "Finish");
      return _supportedElements;
    }

    /// <summary>
    /// Validate the chilren of a List element for conformance to this validator logic.
    /// </summary>
    /// <param name="tag">IModel object representing the element to validate.</param>
    /// <param name="resList">List of ValidationResultObject, one for each test point in this validator.</param>
    /// <returns></returns>
    public override ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
    {
      ActionLogger.GetInstance.Log("Validation", "ListStructural", "Validate", "Begin");
      // Entries are produced first, so the tagging loop below can find them by validator id.
      var result = ValidateChildren(tag, ref resList);
      // Filtering on sID leaves entries of other validators in the shared list untouched. The list
      // is snapshotted with ToList before any entry is changed.
      foreach (var obj in resList.Cast<ValidationResultObject>().Where((obj) => { return obj.ValidatorId == sID; }).ToList())
      {
        // The index is the same as in the list item check, so results from both validators are
        // grouped under one index.
        obj.MatterhornIndex = "09-005";
      }
      ActionLogger.GetInstance.Log("Validation", "ListStructural", "Validate", "Finish");
      return result;
    }


    /// <summary>
    /// Implements the Type property of the IValidator interface. In this case it is Shared.
    /// </summary>
    public override ValidatorType Type { get { return ValidatorType.SHARED; } }

  }
}
