using LoggerLibrary;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using System;
using Validation;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// The class used to present validation result
    /// </summary>
    public class ResultObject
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="resultNo"></param>
        /// <param name="resultObj"></param>
        /// <param name="standard"></param>
        public ResultObject(int resultNo, ValidationResultObject resultObj, IStandardViewModel standard)
        {
            // The standard is dereferenced before any null check, so a null standard throws here.
            ActionLogger.GetInstance.Log("Infrastructure", "ResultObject", "ResultObject", "Begin");

            ValidateResult = resultObj;
            ViewStandard = standard;
            // Without a profile the number, names and category keep their defaults: zero, null and
            // the enum default.
            if (standard.Profile != null)
            {
                ResultNo = resultNo;
                CheckpointName = standard.Profile.CheckpointName;
                TestName = standard.Profile.TestName;
                StandardName = standard.Profile.StandardName;
                // Category comes from the validator rather than the profile, but is only set when
                // a profile exists.
                StandardCategory = standard.Validator.Type;
            }

            ActionLogger.GetInstance.Log("Infrastructure", "ResultObject", "ResultObject", "Finish");
        }

        /// <summary>
        /// Validation result
        /// </summary>
        public ValidationResultObject ValidateResult { get; private set; }

        /// <summary>
        /// Check Number
        /// </summary>
        public int ResultNo { get; private set; }

        /// <summary>
        /// Checkpoint name
        /// </summary>
        public string CheckpointName { get; private set; }

        /// <summary>
        /// Test name
        /// </summary>
        public string TestName { get; private set; }

        /// <summary>
        /// Standard name
        /// </summary>
        public string StandardName { get; private set; }

        /// <summary>
        /// Standard category
        /// </summary>
        public ValidatorType StandardCategory { get; private set; }

        /// <summary>
        /// Standard viewmodel object
        /// </summary>
        public IStandardViewModel ViewStandard { get; private set; }

        /// <summary>
        /// Localized text for the result, looked up by the enum member name of the result value.
        /// </summary>
        public string ValidationResultString
        {
            get
            {
                // Returns null when the resource manager has no entry for that name.
                return ValidationUtilities.ResManager.GetString(ValidateResult.Result.ToString());
            }
        }
    }
}
