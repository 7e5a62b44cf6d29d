/*
 * Registers the language check under WCAG 2.2 by subclassing WCAG2Language. Initialize sets the
 * tag delegate, the messages, the id and the profile, using an early return instead of a wrapping
 * if.
 */
using CyviDor.Model;
using System.Reflection;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG22_Language : WCAG2Language
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            // A repeat call logs its finish and returns true here, before any field changes, so
            // the profile is added only once.
            if (Initialized)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
                return true;
            }
            // The flag is raised before the fields are assigned. _id comes last among them, and
            // nothing in between reads it.
            Initialized = true;
            // ValidationUtilities.GetTags is the GetTagList delegate handed to the inherited
            // check.
            getMethod = new ValidatorImpl.GetTagList(ValidationUtilities.GetTags);
            PassedMessage = Validation.Properties.Resources.LANGUAGE_PASSED;
            NotApplicableMessage = "";
            _id = "ACCESS_303";

            // Filed under checkpoint WCAG_2_3_1 with the WCAG_2_3_1 language test name and
            // description.
            StandardProfile sProfile = new StandardProfile
            {
                StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                StandardName = WCAG22_Resources.WCAG2_2,
                CheckpointName = Validation.Properties.Resources.WCAG_2_3_1,
                TestName = Validation.Properties.Resources.WCAG_2_3_1_LANGUAGE,
                Description = Validation.Properties.Resources.WCAG_2_3_1_LANGUAGE_DESC
            };
            _standardProfiles.Add(Standards.WCAG2_2, sProfile);
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return true;
        }
    }
}
