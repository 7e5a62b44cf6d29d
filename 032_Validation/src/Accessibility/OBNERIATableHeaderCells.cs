using LoggerLibrary;
using CyviDor;
using CyviDor.Model;

namespace Validation.Accessibility
{
    /// <summary>
    /// A class to verify that table cells have column headers
    /// </summary>
    class OBNERIATableHeaderCells : TableAccessibilityHeaders
    {
        #region Constructor

        /// <summary>
        /// Class Constructor
        /// </summary>
        public OBNERIATableHeaderCells()
        {
        }

        #endregion Constructor

        #region IValidator Implementation

        // In theory could be done over a collection of docs, but we don't currently
        public override bool Initialize()
        {
            // The header scan comes from TableAccessibilityHeaders; this class only sets the id,
            // messages, profile and direction flags.
            ActionLogger.GetInstance.Log("Validation", "OBNERIATableHeaderCells", "Initialize", "Begin");
            // The setup runs only on the first call, so repeat calls leave the single
            // Standards.OBNERIA profile entry as it is.
            if (!Initialized)
            {
                Initialized = true;

                // Set ID
                _id = "ACCESS_39";

                // set this validator to check /Table tags
                getMethod = new ValidatorImpl.GetTagList(ValidationUtilities.GetTables);

                // set our basic clausification messages
                PassedMessage = Validation.Properties.Resources.PASSED_CELLS_HAVE_HEADERS;
                NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_CELLS_HAVE_HEADERS;

                //Standard Profile
                StandardProfile aStandardProfile = new StandardProfile();
                aStandardProfile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                aStandardProfile.StandardName = Validation.Properties.Resources.OBNERIA;
                aStandardProfile.CheckpointName = Validation.Properties.Resources.OBNERIA_5_LISTS_AND_TABLES;
                aStandardProfile.TestName = Validation.Properties.Resources.OBNERIA_5_5_HEADER_CELLS;
                aStandardProfile.Description = Validation.Properties.Resources.OBNERIA_5_5_HEADER_CELLS_DESC;

                //Add this to the collection of standard profiles. This is important.
                _standardProfiles.Add(Standards.OBNERIA, aStandardProfile);

                // set the directional information
                CheckForColHeaders = true;
                // Only column headers are required here. A table whose cells have row headers but
                // no column headers is judged by the base class with row headers ignored.
                CheckForRowHeaders = false;
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIATableHeaderCells", "Initialize", "Finish");
            return true;
        }

        #endregion IValidator Implementation
    }
}
