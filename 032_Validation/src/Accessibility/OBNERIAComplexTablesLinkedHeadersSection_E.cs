/*
 * Runs the inherited linked-headers check under OBNERIA 2018 Section E checkpoint 7, with its own
 * rule for which tables need it. Initialize fills simpleTypes with three table types, and the
 * ComplexTables override keeps every table whose TableUtilities type is not among them. Initialize
 * must therefore run before Validate, or no table would be excluded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class OBNERIAComplexTablesLinkedHeadersSection_E : OBNERIAComplexTablesLinkedHeaders
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexTablesLinkedHeadersSection_E", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_194";
                getMethod = ValidationUtilities.GetTables;
                PassedMessage = Properties.Resources.OBNERIA_COMPLEX_TABLES_PASSED;
                NotApplicableMessage = Properties.Resources.OBNERIA_COMPLEX_TABLES_NOT_APPLICABLE;

                StandardProfile sp = new StandardProfile()
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.OBNERIA_2018,
                    CheckpointName = Properties.Resources.OBNERIA_SECTION_E,
                    TestName = Properties.Resources.OBNERIA_CHECKPOINT_E7,
                    Description = Properties.Resources.OBNERIA_CHECKPOINT_E7_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2018, sp);

                // These are added inside the once-only guard, so repeated Initialize calls do not
                // grow the list.
                simpleTypes.Add(TableType.SingleColumnHeaderOnly);
                simpleTypes.Add(TableType.SingleColumnHeaderSingleRowHeader);
                simpleTypes.Add(TableType.SingleRowHeaderOnly);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexTablesLinkedHeadersSection_E", "Initialize", "Finish");
            return true;
        }

        private List<TableType> simpleTypes = new List<TableType>();

        protected override List<IModelElement> ComplexTables(List<IModelElement> tables)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexTablesLinkedHeadersSection_E", "ComplexTables", "Begin");
            // For example, a table typed SingleRowHeaderOnly is dropped and never checked, while a
            // table of any type outside the three is kept; the base IsSimpleTable rule is not
            // consulted.
            var fullyTaggedTables = tables.Where(table => !simpleTypes.Contains(new TableUtilities(table as ITag).GetTableType())).ToList();
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexTablesLinkedHeadersSection_E", "ComplexTables", "Finish");
            return fullyTaggedTables;
        }
    }
}
