/*
 * Packages one validation result with the standard it was checked against. It copies the profile's
 * checkpoint, test and standard names for display.
 */
using System;
using Validation;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class ResultObject
    {
        public ResultObject(int resultNo, Validation.ValidationResultObject resultObj, IStandardViewModel standard)
        {
            ValidateResult = resultObj;
            ViewStandard = standard;
            // standard must not be null. Without a profile only ValidateResult and ViewStandard
            // are set; ResultNo stays 0 and the names stay null.
            if (standard.Profile != null)
            {
                ResultNo = resultNo;
                CheckpointName = standard.Profile.CheckpointName;
                TestName = standard.Profile.TestName;
                StandardName = standard.Profile.StandardName;
                // The category comes from the validator, not the profile, yet it is only read when
                // a profile exists.
                StandardCategory = standard.Validator.Type;
            }
        }

        public Validation.ValidationResultObject ValidateResult { get; private set; }
        public int ResultNo { get; private set; }
        public string CheckpointName { get; private set; }
        public string TestName { get; private set; }
        public string StandardName { get; private set; }
        public Validation.ValidatorType StandardCategory { get; private set; }
        public IStandardViewModel ViewStandard { get; private set; }

        public string ValidationResultString
        {
            get 
            {
                // Looks up localized text by the result's enum member name.
                return (Validation.ValidationUtilities.ResManager.GetString(ValidateResult.Result.ToString()));
            }
        }
    }
}
