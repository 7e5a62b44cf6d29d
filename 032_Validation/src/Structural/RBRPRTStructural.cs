/*
 * Checks that RB, RP and RT tags sit under an allowed parent and reports under the generic
 * STRUCTURAL standard. Initialize configures the check once. Validate runs the inherited parent
 * check and then sets a Matterhorn index on the results it produced. PDFUARBRPRTStructural
 * replaces only Initialize, so its results go through the same Validate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Validation.Properties;
using ActionLogger = LoggerLibrary.ActionLogger;
using ElementType = CyviDor.Model.ElementType;
using ITag = CyviDor.Model.ITag;
using Validation.Utilities;

namespace Validation.Structural
{
  internal class RBRPRTStructural : StructuralParentValidator, IStructuralValidator, IValidator
  {
    /// <summary>
    /// GetElementSpecificName returns this array as-is. Because it is an array, callers get this
    /// same instance, not a copy.
    /// </summary>
    protected ElementType[] _supportedElements;
    /// <summary>
    /// Initialize copies this into the inherited _allowedParents. The PDF/UA subclass performs the
    /// same assignment.
    /// </summary>
    protected ElementType[] allowedParents;

    public override bool Initialize()
    {
      ActionLogger.GetInstance.Log("Validation", "RBRPRTStructural", "Initialize", "Begin");
      if (Initialized)
      {
        ActionLogger.GetInstance.Log("Validation", "RBRPRTStructural", "Initialize", "Finish");
        return true;
      }
      Initialized = true;

      getMethod = ValidationUtilities.GetRPsRTsRBs;

      NotApplicableMessage = Resources.RP_RB_RT_STRUCTURAL_NOT_APPLICABLE;
      PassedMessage = Resources.RP_RB_RT_STRUCTURAL_PASSED;

      // This id and the STRUCTURAL profile apply only to the base class. The PDF/UA subclass sets
      // its own id and profile in its replacement Initialize.
      _id = "Struct_22";

      _allowedParents = allowedParents;

        StandardProfile profile = new StandardProfile
        {
          StandardCategory = Resources.STRUCTURAL_CATEGORY,
          StandardName = Resources.STRUCTURAL_STANDARD,
          CheckpointName = Resources.STRUCTURAL_CHECKPOINT_RP_RB_RT,
          TestName = Resources.STRUCTURAL_CHECKPOINT_RP_RB_RT_TEST,
          Description = Resources.STRUCTURAL_CHECKPOINT_RP_RB_RT_TEST_DESC
        };
        _standardProfiles.Add(Standards.STRUCTURAL, profile);


      ActionLogger.GetInstance.Log("Validation", "RBRPRTStructural", "Initialize", "Finish");
      return true;
    }

    public ElementType[] GetElementSpecificName()
    {
      ActionLogger.GetInstance.Log("Validation", "RBRPRTStructural", "GetElementSpecificName", "Begin");
      ActionLogger.GetInstance.Log("Validation", "RBRPRTStructural", "GetElementSpecificName", "Finish");
      return _supportedElements;
    }

    #region Overrides

    /// <summary>
    /// Returns the result of ValidateParent unchanged. Afterwards it stamps 09-007 on every entry
    /// in resList whose ValidatorId equals sID. Because resList is shared by ref, matching entries
    /// left by earlier calls are stamped again with the same value.
    /// </summary>
    public override ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
    {
      ActionLogger.GetInstance.Log("Validation", "RBRPRTStructural", "Validate", "Begin");
      var ret = ValidateParent(tag, ref resList);
      // ToList builds a separate list of the matches, so the loop modifies entries from that
      // snapshot rather than from a live query over resList.
      foreach (var obj in resList.Cast<ValidationResultObject>().Where(obj => obj.ValidatorId == sID).ToList())
      {
        obj.MatterhornIndex = "09-007";
      }

      ActionLogger.GetInstance.Log("Validation", "RBRPRTStructural", "Validate", "Finish");
      return ret;
    }

    /// <summary>
    /// Reports SHARED. The PDF/UA subclass does not override this, so it reports SHARED as well.
    /// </summary>
    public override ValidatorType Type
    {
      get { return ValidatorType.SHARED; }
    }
    #endregion
  }
}
