using System.Windows;
using CyviDor.Model;
using System.Collections.Generic;
using System.Linq;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
  /// <summary>
  /// A validator for the ElementType.LI structural element.  This validator asserts that the ListItem element's parent element is an ElementType.L element
  /// </summary>
  internal class ListItemStructural : StructuralParentValidator
  {

    /// <summary>
    /// List of element types that are supported by this validator. For now only ListItem.
    /// </summary>
    protected ElementType[] _supportedElements = new[] { ElementType.LI, };

    /// <summary>
    /// List of element types that are allowed to be the parent of this element. For List, that is just the List element.
    /// </summary>
    protected ElementType[] allowedParents = new[] { ElementType.L, };

    /// <summary>
    /// Constructor.  This constructor sets the Initialized flag to false.
    /// </summary>
    public ListItemStructural()
    {
      ActionLogger.GetInstance.Log("Validation", "ListItemStructural", "ListItemStructural", "Begin");
      // Until Initialize runs, the allowed parent list is empty and ValidateParent has nothing to
      // compare against.
      Initialized = false;
      ActionLogger.GetInstance.Log("Validation", "ListItemStructural", "ListItemStructural", "Finish");
    }

    /// <summary>
    /// Initialize method, initializes some internal required data like the validator id, the validator logic method and a string to show on all passed validations.
    /// </summary>
    /// <returns></returns>
    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "ListItemStructural", "Initialize", "Begin");

      // The guard makes repeated calls harmless and keeps the profile from being added a second
      // time under the same key.
      if (!Initialized)
      {
        Initialized = true;
        getMethod = ValidationUtilities.GetListItems;
        NotApplicableMessage = Resources.LIST_ITEM_STRUCTURAL_NOT_APPLICABLE;
        PassedMessage = Resources.LIST_ITEM_STRUCTURAL_PASSED;
        _id = "Struct_8";
        // The base class checks parents against _allowedParents, so this copy must happen before
        // any validation. With only LIST here, a list item placed directly under any other tag
        // fails.
        _allowedParents = allowedParents;
        var profile = new StandardProfile()
        {
          StandardCategory = Resources.STRUCTURAL_CATEGORY,
          StandardName = Resources.STRUCTURAL_STANDARD,
          CheckpointName = Resources.STRUCTURAL_CHECKPOINT_LIST_ITEM,
          TestName = Resources.STRUCTURAL_CHECKPOINT_LIST_ITEM_TEST,
          Description = Resources.STRUCTURAL_CHECKPOINT_LIST_ITEM_DESC
        };
        _standardProfiles.Add(Standards.STRUCTURAL, profile);
      }
      ActionLogger.GetInstance.Log("Validation", "ListItemStructural", "Initialize", "Finish");
      return true;
    }

    /// <summary>
    /// returns a list of element types supported by this validator. When called in the Validator Manager's Initialize method, this data is used to determine what validator to apply to what element type.
    /// </summary>
    /// <returns></returns>
    public ElementType[] GetElementSpecificName()
    {
      ActionLogger.GetInstance.Log("Validation", "ListItemStructural", "GetElementSpecificName", "Begin");
      ActionLogger.GetInstance.Log("Validation", "ListItemStructural", "GetElementSpecificName", "Finish");
      return _supportedElements;
    }

    /// <summary>
    /// Validate a ListItem element's parent for conformance to this validator logic.
    /// </summary>
    /// <param name="tag">IModel object representing the element to validate.</param>
    /// <param name="resList">List of ValidationResultObject, one for each test point in this validator.</param>
    /// <returns></returns>
    public override ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
    {
      ActionLogger.GetInstance.Log("Validation", "ListItemStructural", "Validate", "Begin");
      // The parent check runs first and appends its entries; the loop below then only tags entries
      // that already exist.
      var result = ValidateParent(tag, ref resList);

      // ToList takes a snapshot before the loop. The filter uses the validator id, so entries that
      // earlier validators added to the shared list keep their own index. Entries from earlier
      // calls of this validator are tagged again with the same value, which does no harm.
      foreach (var obj in resList.Cast<ValidationResultObject>().Where((obj) => { return obj.ValidatorId == sID; }).ToList())
      {
        // Every entry from this validator gets the same index, passed and failed alike.
        obj.MatterhornIndex = "09-005";
      }

      ActionLogger.GetInstance.Log("Validation", "ListItemStructural", "Validate", "Finish");
      return result;
    }


    /// <summary>
    /// Implements the Type property of the IValidator interface. In this case it is Shared.
    /// </summary>
    public override ValidatorType Type { get { return ValidatorType.SHARED; } }
  }
}
