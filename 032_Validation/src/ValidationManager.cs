/*
 * Builds one shared registry of document validators keyed by their sID, along with a static table
 * of Matterhorn failure conditions keyed by codes such as "01-001". Construction fills the
 * registry in three steps. It adds the hand-written structural and accessibility lists, then any
 * further parameterless IValidator types found by reflection in this assembly, then the
 * failure-condition table. Each validator is then initialized, and its settings come either from
 * passed CheckpointConfiguration objects or from a persistence manager. Callers pick validators by
 * standard, type flags or sID and pass them to ValidateModel. ValidateModel runs them against one
 * model, reports progress through Prism events, and can overlay stored verification statuses onto
 * the results.
 */
using CyviDor.Model;
using Microsoft.Practices.Prism.Events;
using ProgressBar.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Threading;
using Validation.Accessibility;
using Validation.Structural;

namespace Validation
{
    /// <summary>
    /// Registry and runner for validators. Both constructors are protected, so outside code reaches
    /// the single shared instance through GetInstance, while subclasses can reuse the protected
    /// constructors, load methods and AddValidator. The class answers
    /// IMatterhornFailureConditionFactory by handing out conditions built from the static table.
    /// </summary>
    public class ValidationManager : IMatterhornFailureConditionFactory
    {
        /// <summary>
        /// Persistence manager that reads and writes validator settings. It is assigned only by
        /// SetupConfigurationManager, which the string constructor and the null-configuration
        /// branch of the list constructor call. RevertConfiguration and the configuration helpers
        /// dereference it.
        /// </summary>
        protected IConfigurationPersistanceManager _configManager;
        /// <summary>
        /// Registered validators keyed by sID. Dictionary.Add in AddValidator throws when an sID is
        /// already present, so every sID across the structural, accessibility and discovered sets
        /// has to be distinct.
        /// </summary>
        private Dictionary<string, IValidator> _validators = new Dictionary<string, IValidator>();
        /// <summary>
        /// Maps each sID to the Standards key of the first entry in that validator's profile
        /// dictionary at registration time. Only AddValidator writes it, right after the same key
        /// goes into _validators, so both maps hold the same sIDs.
        /// </summary>
        private Dictionary<string, Standards> _validatorsStandardsMap = new Dictionary<string, Standards>();
        /// <summary>
        /// Static, so all instances share one table of failure-condition templates keyed by code
        /// strings. Each construction rewrites every entry through the indexer, which replaces
        /// existing keys rather than adding duplicates, so repeated construction leaves the same
        /// set of codes.
        /// </summary>
        protected static Hashtable _failureConditions = new Hashtable();
        /// <summary>
        /// Cached instance handed out by GetInstance; it stays null until the first call.
        /// </summary>
        protected static ValidationManager _validationManagerInstance = null;

        /// <summary>
        /// Returns the shared instance, creating it on first use with a null configuration list.
        /// The null list makes the list constructor set up the persistence manager and load the
        /// default configuration. Later calls return the same object without rebuilding validators
        /// or reading configuration again.
        /// </summary>
        public static ValidationManager GetInstance(object configurations = null)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "GetInstance", "Begin");
            if (_validationManagerInstance == null)
            {
                // The cast selects the List<CheckpointConfiguration> overload; a bare null literal
                // would be ambiguous between the string and list constructors and would not
                // compile.
                _validationManagerInstance = new ValidationManager((List<CheckpointConfiguration>)null);                
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "GetInstance", "Finish");
            return _validationManagerInstance;
        }
        /// <summary>
        /// Builds the registry and then applies settings from the file at configurationPath. The
        /// order matters. Validators must be registered before InitializeValidators can collect
        /// them, and the persistence manager must hold that collection before it can save or load.
        /// The temp snapshot is written before the given file is loaded.
        /// </summary>
        protected ValidationManager(string configurationPath)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "ValidationManager", "Begin");

            LoadValidators();

            // Initializes every registered validator and gathers them as IConfigurable objects,
            // the form the persistence manager works with.
            List<IConfigurable> confValidators = InitializeValidators();
            SetupConfigurationManager(confValidators);
            // Writes temp/Configuration.xml beside the checkpoint configuration file when
            // configurationPath is empty or names an existing file. RevertConfiguration later
            // reads from that same temp location.
            EnsureConfigurationFileExists(configurationPath);
            // Applies the settings stored at configurationPath through the manager, after the
            // snapshot step above has run.
            _configManager.LoadConfiguration(configurationPath);
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "ValidationManager", "Finish");
        }

        /// <summary>
        /// Builds the registry, then takes one of two paths. With a null list it loads persisted
        /// settings; otherwise it copies property values straight from each CheckpointConfiguration
        /// onto the validator with the same sID. Only the null branch creates the persistence
        /// manager, and the list branch works purely in memory.
        /// </summary>
        protected ValidationManager(List<CheckpointConfiguration> configurations)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "ValidationManager", "Begin");
            // Registration and initialization are the same as in the string constructor; only the
            // source of configuration differs.
            LoadValidators();
            List<IConfigurable> confValidators = InitializeValidators();
            // GetInstance always reaches this branch, because it passes a null list.
            if (configurations == null)
            {
                SetupConfigurationManager(confValidators);
                HandleDefaultConfiguration();
            }
            else
            {
                // An empty list applies nothing, leaving each validator as its Initialize call
                // left it.
                ApplyConfigurations(configurations, confValidators);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "ValidationManager", "Finish");
        }
        /// <summary>
        /// Calls Initialize on each registered validator and returns them as IConfigurable, in the
        /// order the dictionary enumerates its values. The direct cast means every registered
        /// validator must also implement IConfigurable; one that does not raises
        /// InvalidCastException and aborts construction. An empty registry yields an empty list.
        /// </summary>
        private List<IConfigurable> InitializeValidators()
        {
            List<IConfigurable> confValidators = new List<IConfigurable>();
            foreach (IValidator validator in _validators.Values)
            {
                validator.Initialize();
                confValidators.Add((IConfigurable)validator);
            }
            return confValidators;
        }

        /// <summary>
        /// Copies settings onto validators by matching sID. A configuration whose sID matches no
        /// validator is skipped without error. Configurations are applied in list order, so when
        /// two share an sID, the later one's values for the same property names overwrite the
        /// earlier one's.
        /// </summary>
        private void ApplyConfigurations(List<CheckpointConfiguration> configurations, List<IConfigurable> confValidators)
        {
            foreach (var configuration in configurations)
            {
                // FirstOrDefault yields null when no validator has this sID, and the null check
                // below relies on that to skip the configuration.
                var matchedValidator = confValidators.FirstOrDefault(t => t.sID == configuration.sID);
                if (matchedValidator != null)
                {
                    foreach (var propName in configuration.GetPropertiesNames())
                    {
                        // Each named property is passed on exactly as GetProperty returns it; how
                        // the value is interpreted is up to the validator's SetProperty.
                        matchedValidator.SetProperty(propName, configuration.GetProperty(propName));
                    }
                }
            }
        }
        /// <summary>
        /// Fills the registry and the failure-condition table. An sID repeated within the
        /// hand-written lists makes Dictionary.Add throw and stops construction. The Matterhorn
        /// table does not depend on the validators and is loaded last.
        /// </summary>
        private void LoadValidators()
        {
            loadStructuralValidators();
            loadAccessibilityValidators();
            // Discovery runs after both hand-written lists, so it can skip the types and sIDs they
            // already registered.
            loadDiscoveredValidators();
            loadMatterhornFailureConditions();

        }
        /// <summary>
        /// Creates a fresh persistence manager and hands it the validators to read from and write
        /// to; calling this again replaces the previous manager.
        /// </summary>
        private void SetupConfigurationManager(List<IConfigurable> confValidators)
        {
            _configManager = (new XMLConfigurationPersistanceManagerFactory()).CreateConfigurationPersistanceManager();
            _configManager.SetConfigurableObjects(confValidators);
        }

        /// <summary>
        /// Both callers pass an argument, so the default is not used. When configurationPath is
        /// empty or points at an existing file, this creates the checkpoint configuration directory
        /// and its temp subfolder if needed and saves the current settings to
        /// temp/Configuration.xml. When the path is non-empty and no file exists there, nothing is
        /// written.
        /// </summary>
        private void EnsureConfigurationFileExists(string configurationPath = "")
        {
            if (string.IsNullOrEmpty(configurationPath) || File.Exists(configurationPath))
            {
                // The directory of the checkpoint configuration path anchors the snapshot. If that
                // path is D/checkpoints.xml, the snapshot goes to D/temp/Configuration.xml.
                string dirPath = Path.GetDirectoryName(Validation.ApplicationConfigurationManager.GetInstance().GetCheckpointConfigurationPath());
                EnsureDirectoryExists(dirPath);
                dirPath = Path.Combine(dirPath, "temp");
                EnsureDirectoryExists(dirPath);
                string confPath = Path.Combine(dirPath, "Configuration.xml");
                // Saves whatever settings the manager holds at this point. In the string
                // constructor this happens before the file at configurationPath is loaded.
                _configManager.SaveConfiguration(confPath);
            }
        }

        /// <summary>
        /// Creates the directory only when it is missing; Directory.CreateDirectory also creates
        /// any missing parent folders.
        /// </summary>
        private void EnsureDirectoryExists(string directoryPath)
        {
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
        }


        /// <summary>
        /// Loads the default configuration after writing the temp snapshot. If loading throws for
        /// any reason, the current in-memory settings are saved through the parameterless
        /// SaveConfiguration and then loaded back. If that second load also throws, the exception
        /// escapes the constructor.
        /// </summary>
        private void HandleDefaultConfiguration()
        {
            // An empty path always satisfies the first test in EnsureConfigurationFileExists, so
            // this branch writes temp/Configuration.xml before anything is loaded.
            EnsureConfigurationFileExists("");
            try
            {
                _configManager.LoadConfiguration();
            }
            catch (Exception)
            {
                _configManager.SaveConfiguration();
                _configManager.LoadConfiguration();
            }
        }
        /// <summary>
        /// Restores settings from the temp snapshot. It loads temp/Configuration.xml, saves through
        /// the parameterless SaveConfiguration, then reloads through the parameterless
        /// LoadConfiguration. It needs _configManager to have been set by the string constructor or
        /// by the null-configuration branch of the list constructor.
        /// </summary>
        public void RevertConfiguration()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "RevertConfiguration", "Begin");
            // Derives the same temp/Configuration.xml location that EnsureConfigurationFileExists
            // writes, from the directory of the checkpoint configuration path.
            string dirPath = Path.GetDirectoryName(Validation.ApplicationConfigurationManager.GetInstance().GetCheckpointConfigurationPath());

            dirPath = Path.Combine(dirPath, "temp");

            // Creates the temp folder when missing, matching the layout
            // EnsureConfigurationFileExists uses.
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            dirPath = Path.Combine(dirPath, "Configuration.xml");


            _configManager.LoadConfiguration(dirPath);
            // The save sits between the snapshot load and the reload, so what is written and then
            // reloaded through the parameterless calls comes from the snapshot. Swapping the last
            // two calls would reload the earlier default settings over the snapshot before saving.
            _configManager.SaveConfiguration();
            _configManager.LoadConfiguration();
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "RevertConfiguration", "Finish");
        }

        /// <summary>
        /// Registers the structural validators in a fixed order. The unprefixed classes come first,
        /// then the PDFUA and WCAG pairs, four more unprefixed ones, PDFUAUnKnownAnnotations, and
        /// finally the WCAG2 and WCAG22_ groups. Each call goes through AddValidator, so each sID
        /// must be new, and this order is the order in which the dictionary is filled.
        /// </summary>
        protected void loadStructuralValidators() {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "loadStructuralValidators", "Begin");
            AddValidator(new TableStructural());
            AddValidator(new ListStructural());
            AddValidator(new TableRowStructural());
            AddValidator(new TableCellStructural());
            AddValidator(new TableHeadBodyFootStructural());
            AddValidator(new ListItemStructural());
            AddValidator(new LBodyStructural());
            AddValidator(new LblStructural());
            AddValidator(new TOCStructural());
            AddValidator(new TOCIStructural());
            AddValidator(new LinkAnnotationsStructural());
            AddValidator(new FormAnnotationsStructural());
            AddValidator(new OtherAnnotationsStructural());
            AddValidator(new HeadingsStructural());
            AddValidator(new TableStructuralRegularity());
            AddValidator(new LinkStructural());
            AddValidator(new DocumentStructural());
            AddValidator(new LinkDestinationsStructural());
            AddValidator(new AltActualExpansionNoContentStructural());
            AddValidator(new EmptyTagsStructural());
            AddValidator(new PDFUADocumentStructural());
            AddValidator(new PDFUAFormAnnotationsStructural());
            AddValidator(new WCAGFormAnnotationsStructural());
            AddValidator(new PDFUALblStructural());
            AddValidator(new WCAGLblStructural());
            AddValidator(new PDFUALBodyStructural());
            AddValidator(new WCAGLBodyStructural());
            AddValidator(new PDFUALinkAnnotationsStructural());
            AddValidator(new WCAGLinkAnnotationsStructural());
            AddValidator(new PDFUALinkStructural());
            AddValidator(new WCAGLinkStructural());
            AddValidator(new PDFUAListItemStructural());
            AddValidator(new WCAGListItemStructural());
            AddValidator(new PDFUAListStructural());
            AddValidator(new WCAGListStructural());
            AddValidator(new PDFUAOtherAnnotationsStructural());
            AddValidator(new WCAGOtherAnnotationsStructural());
            AddValidator(new PDFUARBRPRTStructural());
            AddValidator(new WCAGRBRPRTStructural());
            AddValidator(new PDFUARubyStructural());
            AddValidator(new WCAGRubyStructural());
            AddValidator(new PDFUATableCellStructural());
            AddValidator(new WCAGTableCellStructural());
            AddValidator(new PDFUATableHeadBodyFootStructural());
            AddValidator(new WCAGTableHeadBodyFootStructural());
            AddValidator(new PDFUATableRowStructural());
            AddValidator(new WCAGTableRowStructural());
            AddValidator(new PDFUATableStructural());
            AddValidator(new WCAGTableStructural());
            AddValidator(new PDFUATOCIStructural());
            AddValidator(new PDFUATOCStructural());
            AddValidator(new PDFUAWarichuStructural());
            AddValidator(new WCAGWarichuStructural());
            AddValidator(new PDFUAWPWTStructural());
            AddValidator(new WCAGWPWTStructural());
            AddValidator(new RubyStructural());
            AddValidator(new RBRPRTStructural());
            AddValidator(new WarichuStructural());
            AddValidator(new WPWTStructural());
            // PDFUAUnKnownAnnotations has no WCAG-prefixed counterpart in this list.
            AddValidator(new PDFUAUnKnownAnnotations());
            AddValidator(new WCAG2FormAnnotationsStructural());
            AddValidator(new WCAG2LblStructural());
            AddValidator(new WCAG2LBodyStructural());
            AddValidator(new WCAG2LinkAnnotationsStructural());
            AddValidator(new WCAG2LinkStructural());
            AddValidator(new WCAG2ListItemStructural());
            AddValidator(new WCAG2ListStructural());
            AddValidator(new WCAG2OtherAnnotationsStructural());
            AddValidator(new WCAG2RBRPRTStructural());
            AddValidator(new WCAG2RubyStructural());
            AddValidator(new WCAG2TableCellStructural());
            AddValidator(new WCAG2TableHeadBodyFootStructural());
            AddValidator(new WCAG2TableRowStructural());
            AddValidator(new WCAG2TableStructural());
            AddValidator(new WCAG2WarichuStructural());
            AddValidator(new WCAG2WPWTStructural());
            AddValidator(new WCAG22_FormAnnotationsStructural());
            AddValidator(new WCAG22_HeadingsStructural());
            AddValidator(new WCAG22_LblStructural());
            AddValidator(new WCAG22_LBodyStructural());
            AddValidator(new WCAG22_LinkAnnotationsStructural());
            AddValidator(new WCAG22_LinkStructural());
            AddValidator(new WCAG22_ListItemStructural());
            AddValidator(new WCAG22_ListStructural());
            AddValidator(new WCAG22_OtherAnnotationsStructural());
            AddValidator(new WCAG22_RBRPRTStructural());
            AddValidator(new WCAG22_RubyStructural());
            AddValidator(new WCAG22_TableCellStructural());
            AddValidator(new WCAG22_TableHeadBodyFootStructural());
            AddValidator(new WCAG22_TableRowStructural());
            AddValidator(new WCAG22_TableStructural());
            AddValidator(new WCAG22_WarichuStructural());
            AddValidator(new WCAG22_WPWTStructural());
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "loadStructuralValidators", "Finish");
        }

        /// <summary>
        /// Initializes a validator and records it under its sID in both maps; a null argument is
        /// ignored. Dictionary.Add throws ArgumentException for an sID already present. That
        /// exception escapes whichever load method is running and, through it, the constructor.
        /// </summary>
        protected void AddValidator(IValidator val)
        {
            if (val != null)
            {
                // Initialize runs before sID and GetStandardProfiles are read, so values a
                // validator fills in during initialization are the ones used as keys.
                val.Initialize();

                _validators.Add(val.sID, val);
                // Records the Standards key of the first entry the profile dictionary enumerates.
                // If the dictionary is empty, FirstOrDefault yields a default KeyValuePair, and
                // the map stores the default Standards value instead of throwing.
                _validatorsStandardsMap.Add(val.sID, val.GetStandardProfiles().ToList().FirstOrDefault().Key);
            }
        }

        /// <summary>
        /// Joins the validators that no list above registers, such as the OBNERIA 2021 checks
        /// that carry the Standards and Validator attributes: every validator class of this
        /// library that sets up a profile for a standard under an unused sID. Base classes that
        /// cannot set themselves up are left out.
        /// </summary>
        protected void loadDiscoveredValidators()
        {
            // Collects the types already registered by the hand-written lists, so discovery never
            // creates a second instance of any of them.
            HashSet<Type> registered = new HashSet<Type>(_validators.Values.Select(v => v.GetType()));
            // Sorting by full type name makes discovery order stable. When two discovered types
            // report the same unused sID, the one whose name sorts first is registered and the
            // other is skipped by the ContainsKey check below.
            foreach (Type type in typeof(ValidationManager).Assembly.GetTypes().OrderBy(t => t.FullName))
            {
                // Skips interfaces and abstract classes (IsAbstract is true for both), types
                // outside IValidator, and types already registered. It also skips types without a
                // public parameterless constructor, since Activator.CreateInstance needs one here.
                if (type.IsAbstract || !typeof(IValidator).IsAssignableFrom(type) || registered.Contains(type) || type.GetConstructor(Type.EmptyTypes) == null)
                {
                    continue;
                }
                IValidator validator;
                try
                {
                    // If a constructor or Initialize throws, only that type is dropped; the
                    // exception is swallowed, so one failing class does not stop the rest of the
                    // scan.
                    validator = (IValidator)Activator.CreateInstance(type);
                    validator.Initialize();
                }
                catch (Exception)
                {
                    continue;
                }
                // A discovered validator is accepted only with a non-empty sID not yet in the
                // registry and at least one standard profile. Checking the sID here keeps
                // AddValidator from throwing on a repeat.
                if (!string.IsNullOrEmpty(validator.sID) && !_validators.ContainsKey(validator.sID) && validator.GetStandardProfiles().Count > 0)
                {
                    AddValidator(validator);
                }
            }
        }

        // Loading Accessibility validators into execution manager
        protected void loadAccessibilityValidators()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "loadAccessibilityValidators", "Begin");

            // Registers the accessibility validators through AddValidator in the listed order.
            // Their sIDs must differ from each other and from every structural sID, because this
            // list runs after the structural one.
            AddValidator(new ImagesAccessibilityFigureParent());
            AddValidator(new RoleMapAccessibility());
            AddValidator(new MetadataAccessibility());
            AddValidator(new LinkAnnotationsContentsOrAltText());
            AddValidator(new SuspectsAccessibility());
            AddValidator(new ListAccessibilityListNumbering());
            AddValidator(new TableAccessibilitySummary());
            AddValidator(new HeadingsAccessibilityNestingLevels());
            AddValidator(new PageAccessibilityTabOrder());
            AddValidator(new TrapNetAccessibility());
            AddValidator(new LanguageIdentifierAccessibility());

            
            // The OBNERIA-prefixed block and the two HHSTOC entries follow the same AddValidator
            // rules as the rest of this list.
            AddValidator(new OBNERIAFileNameNoSpecialAdditional_Checks());       
            AddValidator(new OBNERIAMeaningfulFileNameAdditional_Checks());
            AddValidator(new OBNERIADocumentIsTagged());
            AddValidator(new OBNERIAMetaDataSection_A());
            AddValidator(new OBNERIALanguageIdentifier());
            AddValidator(new OBNERIAAccessibilityCheckerSection_A());
            AddValidator(new OBNERIAFlickeringFlashingSection_A());
            AddValidator(new OBNERIALogicalBookmarksSection_A());
            AddValidator(new OBNERIATrackChangesSection_A());
            AddValidator(new OBNERIATagOrderSection_A());
            AddValidator(new OBNERIAUntaggedContent());
            AddValidator(new OBNERIARoleMapping());
            AddValidator(new OBNERIATextCorrectlyFormatted());
            AddValidator(new OBNERIAParagraphsTagVisual());
            AddValidator(new OBNERIAResizableText());
            AddValidator(new OBNERIAColorAlone());
            AddValidator(new OBNERIAColorContrastSection_B());
            AddValidator(new OBNERIALinksTaggedCorrectly());
            AddValidator(new OBNERIADistinguishableLinks());
            AddValidator(new OBNERIADescriptiveHyperlinksSection_C());
            AddValidator(new OBNERIAImagesInFigures());
            AddValidator(new OBNERIAAlternativeTextSection_D());
            AddValidator(new OBNERIADecorativeImagesSection_D());
            AddValidator(new OBNERIAComplexImages());
            AddValidator(new OBNERIAScannedImagesOfTextSection_D());
            AddValidator(new OBNERIAGroupedImagesSection_D());
            AddValidator(new OBNERIALayoutTablesSection_E());
            AddValidator(new OBNERIAVisualTableLayout());
            AddValidator(new OBNERIATableDataCellsSection_E());
            AddValidator(new OBNERIABlankCellsSection_E());
            AddValidator(new OBNERIACellSpan());
            AddValidator(new OBNERIASimpleTablesScopeSection_E());
            AddValidator(new OBNERIAComplexTablesLinkedHeadersSection_E());
            AddValidator(new OBNERIAListSection_F());
            AddValidator(new OBNERIAListNumberOfItems());
            AddValidator(new OBNERIANestedLists());
            AddValidator(new OBNERIAVisualHeadingsTaggedAsHeadings());
            AddValidator(new OBNERIAHeadingNestingLevelsSection_D());
            AddValidator(new OBNERIAHeadingsSectionalContent());
            AddValidator(new OBNERIAFormsTagged());
            AddValidator(new OBNERIAFormFieldsLabelsSection_H());
            AddValidator(new OBNERIATooltipsContainRequirements());
            AddValidator(new OBNERIARequiredFields());
            AddValidator(new OBNERIATabOrder());
            AddValidator(new OBNERIANonstandardGlyphs());
            AddValidator(new OBNERIAImageOCR());
            AddValidator(new OBNERIALanguageWords());
            AddValidator(new HHSTOCTOCI());
            AddValidator(new HHSTOCFunctioningSection_I());
            AddValidator(new OBNERIAReferencesFootnotesSection_I());
            AddValidator(new RoleMapSemantics());
            AddValidator(new ScriptBeepAccessibility());
            AddValidator(new PDFUAFigureAccessibilityAlternativeText());
            AddValidator(new PDFUAFigureAccessibilityAlternativeOrActualText());
            AddValidator(new WCAGFigureAccessibilityAlternativeText());
            AddValidator(new PDFUAFlickerAccessibility());
            AddValidator(new PDFUAFormulaAccessibilityAlternativeText());
            AddValidator(new PDFUAFormulaAccessibilityAlternativeOrActualText());
            AddValidator(new WCAGFormulaAccessibilityAlternativeText());
            AddValidator(new WCAGHeadingsAccessibilityNestingLevels());
            AddValidator(new WCAGLinkAnnotationsContentsOrAltText());
            AddValidator(new WCAGListAccessibilityListNumbering());
            AddValidator(new PDFUAMultimediaAccessibilityAlternatives());
            AddValidator(new WCAGMultimediaAccessibilityAlternatives());
            AddValidator(new PDFUARadioButtonsAccessibility());
            AddValidator(new WCAGRadioButtonsAccessibility());
            AddValidator(new PDFUAServerSideImageMapsAccessibility());
            AddValidator(new WCAGServerSideImageMapsAccessibility());
            AddValidator(new PDFUATableAccessibilityHeaders());
            AddValidator(new WCAGTableAccessibilityHeaders());
            AddValidator(new WCAGTableAccessibilitySummary());
            AddValidator(new PDFUATHAccessibilityScope());
            AddValidator(new WCAGTHAccessibilityScope());
            AddValidator(new PDFUAUntaggedElementsAccessibility());
            AddValidator(new WCAGUntaggedElementsAccessibility());
            AddValidator(new PDFUAWidgetAnnotationsTooltipOrAlt());
            AddValidator(new WCAGWidgetAnnotationsTooltipOrAlt());
            AddValidator(new TagsLogicalReadingOrderAccessibility());
            AddValidator(new FontNotEmbeddedAccessibility());
            AddValidator(new FontsType0InconsistentRegistry());
            AddValidator(new FontsType0InconsistentOrdering());
            AddValidator(new FontsType0InconsistentSupplement());
            AddValidator(new ReferenceFormXObjectAccessibility());
            AddValidator(new FontsCIDFontType2NoCIDToGIDMap());
            AddValidator(new FontsCIDFontType2CIDToGIDMapType());
            AddValidator(new ToUnicodeEntryMissingAccessibility());
            AddValidator(new FigureAndFormulaBoundingBox());
            AddValidator(new PlacementAttribute());

            AddValidator(new FontAndFontDescriptorDictionaries());

            AddValidator(new FontTrueTypeValidEncoding());
            AddValidator(new FontsType0IncosistentWMode());
            AddValidator(new FontsType0Encoding());
            AddValidator(new FontsType0EncodingUseCMap());
            AddValidator(new PaginationArtifactsAccessibility());
            AddValidator(new UnnumberedHeadingsAccessibility());
            AddValidator(new MixedHeadingsAccessibility());
            AddValidator(new NonInteractiveFormsAccessibility());
            AddValidator(new AlternateFormatAccessibility());
            AddValidator(new NoteTagIDsAccessibility());
            AddValidator(new ReferenceTagsAccessibility());
            AddValidator(new PDFUAOCRAccessibility());
            AddValidator(new PDFUALinkWithGraphics());
            AddValidator(new PDFUAFiguresWithoutCaption());
            AddValidator(new PDFUASemanticValueFigures());
            AddValidator(new PDFUAGraphicsMostAccessibleRepresentation());
            AddValidator(new PDFUAPrinterMarkAnnotation());
            AddValidator(new HeadingAccessibilityArabicNumerals());
            AddValidator(new PDFUARowHeaders());
            AddValidator(new PDFUAColumnHeaders());
            AddValidator(new PDFUANonOrganizedTable());
            AddValidator(new PDFUAOptionalContent());
            AddValidator(new HeadingAccessibilityRepresenting7Level());
            AddValidator(new PDFUAAnnotationsCorrectReadingOrder());
            AddValidator(new PDFUAAnnotationsVisualFormatting());
            AddValidator(new PDFUADynamicRenderElement());
            AddValidator(new PDFUAMathematicalExpression());
            AddValidator(new PDFUAArticleThreads());
            AddValidator(new PDFUATagNestingSemanticAppropriateness());
            AddValidator(new PDFUAColorContrast());
            AddValidator(new PDFUAScriptTiming());
            AddValidator(new PDFUAFormXObjectsMCIDs());
            AddValidator(new PDFUABookmarks());
            AddValidator(new PDFUAEmbeddedFiles());
            AddValidator(new PDFUASecurity());
            AddValidator(new AnnotationsAlternativeDescription());
            // WCAG Validators
            AddValidator(new WCAGOtherAnnotationsAlternativeText());
            // Registration order here only sets the order in which the dictionary is filled; which
            // validators run in a given pass is decided by callers through the GetValidatorsFor
            // methods.
            AddValidator(new WCAGArticleThreads());
            AddValidator(new WCAGTabOrder());
            AddValidator(new WCAGColorContrast());
            AddValidator(new WCAGColorContrastMinimum());
            AddValidator(new WCAGImagesOfTextOCR());
            AddValidator(new WCAGTimingAdjustable());
            AddValidator(new WCAGFlickerFlash());
            AddValidator(new WCAGHeadings());
            AddValidator(new WCAGBookmarks());
            AddValidator(new WCAGDocumentTitle());
            AddValidator(new WCAGLanguage());
            AddValidator(new WCAGPaginationArtifacts());
            AddValidator(new WCAGRequiredFields());
            AddValidator(new WCAGFocus());
            AddValidator(new WCAGFormFieldValueValidation());
            AddValidator(new PDFUAUnicodeMapping());
            AddValidator(new PDFUADocumentIsTagged());
            AddValidator(new WCAG2DocumentIsTagged());
            AddValidator(new WCAG2_1DocumentIsTagged());
            // WCAG Validators
            AddValidator(new WCAG2FigureAccessibilityAlternativeText());
            AddValidator(new WCAG2FormulaAccessibilityAlternativeText());
            AddValidator(new WCAG2HeadingsAccessibilityNestingLevels());
            AddValidator(new WCAG2LinkAnnotationsContentsOrAltText());
            AddValidator(new WCAG2ListAccessibilityListNumbering());
            AddValidator(new WCAG2MultimediaAccessibilityAlternatives());
            AddValidator(new WCAG2RadioButtonsAccessibility());
            AddValidator(new WCAG2ServerSideImageMapsAccessibility());
            AddValidator(new WCAG2TableAccessibilityHeaders());
            AddValidator(new WCAG2TableAccessibilitySummary());
            AddValidator(new WCAG2THAccessibilityScope());
            AddValidator(new WCAG2UntaggedElementsAccessibility());
            AddValidator(new WCAG2WidgetAnnotationsTooltipOrAlt());
            AddValidator(new WCAG2OtherAnnotationsAlternativeText());
            AddValidator(new WCAG2ArticleThreads());
            AddValidator(new WCAG2TabOrder());
            AddValidator(new WCAG2ColorContrast());
            AddValidator(new WCAG2ColorContrastMinimum());
            AddValidator(new WCAG2ImagesOfTextOCR());
            AddValidator(new WCAG2TimingAdjustable());
            AddValidator(new WCAG2FlickerFlash());
            AddValidator(new WCAG2Headings());
            AddValidator(new WCAG2Bookmarks());
            AddValidator(new WCAG2DocumentTitle());
            AddValidator(new WCAG2Language());
            AddValidator(new WCAG2PaginationArtifacts());
            AddValidator(new WCAG2RequiredFields());
            AddValidator(new WCAG2Focus());
            AddValidator(new WCAG2FormFieldValueValidation());
            AddValidator(new WCAG2FormLabelValidation());
            AddValidator(new WCAG2PointerCancellationValidation());
            AddValidator(new WCAG2CharacterKeyShortcutsValidation());
            AddValidator(new WCAG2MotionActuationValidation());
            AddValidator(new WCAG2StatusMessageValidation());
            AddValidator(new WCAG2Orientation());
            AddValidator(new WCAG2Reflow());
            AddValidator(new WCAG2TextSpacing());
            AddValidator(new WCAG2IdentifyInputPurpose());
            AddValidator(new WCAG2PointerGestures());
            AddValidator(new WCAG2NonTextContrast());
            AddValidator(new WCAG2ContentHoverOfFocus());
            AddValidator(new WCAG22_FigureAccessibilityAlternativeText());
            AddValidator(new WCAG22_FormulaAccessibilityAlternativeText());
            AddValidator(new WCAG22_LinkAnnotationsContentsOrAltText());
            AddValidator(new WCAG22_OtherAnnotationsAlternativeText());
            AddValidator(new WCAG22_WidgetAnnotationsTooltipOrAlt());
            AddValidator(new WCAG22_MultimediaAccessibilityAlternatives());
            AddValidator(new WCAG22_ArticleThreads());
            AddValidator(new WCAG22_DocumentIsTagged());
            AddValidator(new WCAG22_HeadingsAccessibilityNestingLevels());
            AddValidator(new WCAG22_IdentifyInputPurpose());
            AddValidator(new WCAG22_ListAccessibilityListNumbering());
            AddValidator(new WCAG22_Orientation());
            AddValidator(new WCAG22_TableAccessibilityHeaders());
            AddValidator(new WCAG22_TableAccessibilitySummary());
            AddValidator(new WCAG22_TabOrder());
            AddValidator(new WCAG22_THAccessibilityScope());
            AddValidator(new WCAG22_UntaggedElementsAccessibility());
            AddValidator(new WCAG22_AccessibleAuthentication());
            AddValidator(new WCAG22_CharacterKeyShortcutsValidation());
            AddValidator(new WCAG22_ColorContrast());
            AddValidator(new WCAG22_ColorContrastMinimum());
            AddValidator(new WCAG22_ConsistentHelp());
            AddValidator(new WCAG22_ContentHoverOfFocus());
            AddValidator(new WCAG22_DraggingMovements());
            AddValidator(new WCAG22_FocusNotObscured());
            AddValidator(new WCAG22_ImagesOfTextOCR());
            AddValidator(new WCAG22_NonTextContrast());
            AddValidator(new WCAG22_RedundantEntry());
            AddValidator(new WCAG22_Reflow());
            AddValidator(new WCAG22_TargetSize());
            AddValidator(new WCAG22_TextSpacing());
            AddValidator(new WCAG22_Bookmarks());
            AddValidator(new WCAG22_DocumentTitle());
            AddValidator(new WCAG22_FlickerFlash());
            AddValidator(new WCAG22_Focus());
            AddValidator(new WCAG22_FormFieldValueValidation());
            AddValidator(new WCAG22_FormLabelValidation());
            AddValidator(new WCAG22_Headings());
            AddValidator(new WCAG22_Language());
            AddValidator(new WCAG22_MotionActuationValidation());
            AddValidator(new WCAG22_PaginationArtifacts());
            AddValidator(new WCAG22_PointerCancellationValidation());
            AddValidator(new WCAG22_PointerGestures());
            AddValidator(new WCAG22_RadioButtonsAccessibility());
            AddValidator(new WCAG22_RequiredFields());
            AddValidator(new WCAG22_ServerSideImageMapsAccessibility());
            AddValidator(new WCAG22_StatusMessageValidation());
            AddValidator(new WCAG22_TimingAdjustable());
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "loadAccessibilityValidators", "Finish");
        }

        // Adding Matterhorn validation conditions to support one-one mapping with Matterhorn protocols
        protected void loadMatterhornFailureConditions()
        {
            // Fills the shared static table. Assignment goes through the indexer, so calling this
            // again replaces entries with equal ones instead of throwing on duplicate keys.
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "loadMatterhornFailureConditions", "Begin");
            // Each entry is stored under the same code it passes as its first constructor
            // argument. Then come a category name, a description and a reference string. The last
            // two fields take values from Object, Doc, Page, JS and All, and from Human and
            // Machine. CreateFailureCondition looks entries up by that code.
            _failureConditions["01-001"] = new MatterhornFailureConditionImpl("01-001", "Real content tagged", "Artifact is tagged as real content.", "UA1:7.1-1", "Object", "Human");
            _failureConditions["01-002"] = new MatterhornFailureConditionImpl("01-002", "Real content tagged", "Real content is marked as an artifact.", "UA1:7.1-1", "Object", "Human");
            _failureConditions["01-003"] = new MatterhornFailureConditionImpl("01-003", "Real content tagged", "Content marked as Artifact is present inside tagged content.", "UA1:7.1-1", "Object", "Machine");
            _failureConditions["01-004"] = new MatterhornFailureConditionImpl("01-004", "Real content tagged", "Tagged content is present inside content marked as Artifact.", "UA1:7.1-1", "Object", "Machine");
            _failureConditions["01-005"] = new MatterhornFailureConditionImpl("01-005", "Real content tagged", "Content is neither marked as Artifact nor tagged as real content.", "UA1:7.1-2", "Object", "Machine");
            _failureConditions["01-006"] = new MatterhornFailureConditionImpl("01-006", "Real content tagged", "The structure type and attributes of a structure element are not semantically appropriate for the structure element.", "UA1:7.1-2", "Object", "Human");
            _failureConditions["01-007"] = new MatterhornFailureConditionImpl("01-007", "Real content tagged", "Suspects value of False.", "UA1:7.1-10", "Doc", "Machine");



            _failureConditions["02-001"] = new MatterhornFailureConditionImpl("02-001", "Role Mapping", "One or more non-standard tag’s mapping does not terminate with a standard type.", "UA1:7.1-3", "Doc", "Human");
            _failureConditions["02-002"] = new MatterhornFailureConditionImpl("02-002", "Role Mapping", "The mapping of one or more non-standard types is semantically inappropriate.", "UA1:7.1-3", "Doc", "Human");
            _failureConditions["02-003"] = new MatterhornFailureConditionImpl("02-003", "Role Mapping", "A circular mapping exists.", "UA1:7.1-3", "Doc", "Machine");
            _failureConditions["02-004"] = new MatterhornFailureConditionImpl("02-004", "Role Mapping", "One or more standard types are remapped.", "UA1:7.1-4", "Doc", "Machine");


            _failureConditions["03-001"] = new MatterhornFailureConditionImpl("03-001", "Flickering", "One or more Actions lead to flickering.", "UA1:7.1-5", "Page", "Human");
            _failureConditions["03-002"] = new MatterhornFailureConditionImpl("03-002", "Flickering", "One or more multimedia objects contains flickering content.", "UA1:7.1-5", "Object", "Human");
            _failureConditions["03-003"] = new MatterhornFailureConditionImpl("03-003", "Flickering", "One or more JavaScript actions leads to flickering.", "UA1:7.1-5", "JS", "Human");

            _failureConditions["04-001"] = new MatterhornFailureConditionImpl("04-001", "Color & Contrast", "Information is conveyed by contrast, color, format or layout, or some combination thereof but the content is not tagged to reflect all meaning conveyed by the use of contrast, color, format or layout, or some combination thereof.", "UA1:7.1-6", "Object", "Human");

            _failureConditions["05-001"] = new MatterhornFailureConditionImpl("05-001", "Sound", "Media annotation present, but audio content not available in another form.", "UA1:7.1-7", "Object", "Human");
            _failureConditions["05-002"] = new MatterhornFailureConditionImpl("05-002", "Sound", "Audio annotation present, but audio content not available in another form.", "UA1:7.1-7", "Object", "Human");
            _failureConditions["05-003"] = new MatterhornFailureConditionImpl("05-003", "Sound", "JavaScript uses beep function but does not provide another means of notification.", "UA1:7.1-7", "JS", "Human");

            _failureConditions["06-001"] = new MatterhornFailureConditionImpl("06-001", "Metadata", "Document does not contain XMP metadata stream.", "UA1:7.1-8", "Doc", "Machine");
            _failureConditions["06-002"] = new MatterhornFailureConditionImpl("06-002", "Metadata", "The metadata stream in the Catalog dictionary does not include the PDF/UA identifier.", "UA1:5", "Doc", "Machine");
            _failureConditions["06-003"] = new MatterhornFailureConditionImpl("06-003", "Metadata", "Metadata stream does not contain dc:title.", "UA1:7.1-8", "Doc", "Machine");
            _failureConditions["06-004"] = new MatterhornFailureConditionImpl("06-004", "Metadata", "dc:title does not clearly identify the document.", "UA1:7.1-8", "Doc", "Human");

            _failureConditions["07-001"] = new MatterhornFailureConditionImpl("07-001", "Dictionary", "ViewerPreferences dictionary of the Catalog dictionary does not contain DisplayDocTitle key.", "UA1:7.1-9", "Doc", "Machine");
            _failureConditions["07-002"] = new MatterhornFailureConditionImpl("07-002", "Dictionary", "ViewerPreferences dictionary of the Catalog dictionary contains DisplayDocTitle key with a value of false.", "UA1:7.1-9", "Doc", "Machine");

            _failureConditions["08-001"] = new MatterhornFailureConditionImpl("08-001", "OCR Validation", "OCR-generated text contains significant errors.", "UA1:7.1-10", "Page", "Human");
            _failureConditions["08-002"] = new MatterhornFailureConditionImpl("08-002", "OCR Validation", "OCR-generated text is not tagged.", "UA1:7.1-10", "Page", "Human");

            _failureConditions["09-001"] = new MatterhornFailureConditionImpl("09-001", "Appropriate Tags", "Tags are not in logical reading order.", "UA1:7.2-1", "Doc", "Human");
            _failureConditions["09-002"] = new MatterhornFailureConditionImpl("09-002", "Appropriate Tags", "Structure elements are nested in a semantically inappropriate manner. (e.g., a table inside a heading).", "UA1:7.2-1", "Object", "Human");
            _failureConditions["09-003"] = new MatterhornFailureConditionImpl("09-003", "Appropriate Tags", "The structure type (after applying any role-mapping as necessary) of a structure element is not semantically appropriate.", "UA1:7.2-1", "Object", "Human");
            _failureConditions["09-004"] = new MatterhornFailureConditionImpl("09-004", "Appropriate Tags", "A table-related structure element is used in a way that does not conform to the syntax defined in ISO 32000-1, Table 337.", "UA1:7.2-1", "Object", "Machine");
            _failureConditions["09-005"] = new MatterhornFailureConditionImpl("09-005", "Appropriate Tags", "A list-related structure element is used in a way that does not conform to Table 336 in ISO 32000-1.", "UA1:7.2-1", "Object", "Machine");
            _failureConditions["09-006"] = new MatterhornFailureConditionImpl("09-006", "Appropriate Tags", "A TOC-related structure element is used in a way that does not conform to Table 333 in ISO 32000-1.", "UA1:7.2-1", "Object", "Machine");
            _failureConditions["09-007"] = new MatterhornFailureConditionImpl("09-007", "Appropriate Tags", "A Ruby-related structure element is used in a way that does not conform to Table 338 in ISO 32000-1.", "UA1:7.2-1", "Object", "Machine");
            _failureConditions["09-008"] = new MatterhornFailureConditionImpl("09-008", "Appropriate Tags", "A Warichu-related structure element is used in a way that does not conform to Table 338 in ISO 32000-1.", "UA1:7.2-1", "Object", "Machine");

            _failureConditions["10-001"] = new MatterhornFailureConditionImpl("10-001", "Character mappings", "Character code cannot be mapped to Unicode.", "UA1:7.2-2", "Object", "Machine");

            _failureConditions["11-001"] = new MatterhornFailureConditionImpl("11-001", "Declared natural language", "Natural language for text in page content cannot be determined.", "UA1:7.2-3", "Object", "Machine");
            _failureConditions["11-002"] = new MatterhornFailureConditionImpl("11-002", "Declared natural language", "Natural language for text in “alternate”, “actual” and “e” attributes cannot be determined.", "UA1:7.2-3", "Object", "Machine");
            _failureConditions["11-003"] = new MatterhornFailureConditionImpl("11-003", "Declared natural language", "Natural language in the Outline entries cannot be determined.", "UA1:7.2-3", "Object", "Machine");
            _failureConditions["11-004"] = new MatterhornFailureConditionImpl("11-004", "Declared natural language", "Natural language in the “Contents” entry for annotations cannot be determined.", "UA1:7.2-3", "Object", "Machine");
            _failureConditions["11-005"] = new MatterhornFailureConditionImpl("11-005", "Declared natural language", "Natural language in the TU key for form fields cannot be determined.", "UA1:7.2-3", "Object", "Machine");
            _failureConditions["11-006"] = new MatterhornFailureConditionImpl("11-006", "Declared natural language", "Natural language for document metadata cannot be determined.", "UA1:7.2-3", "Object", "Machine");
            _failureConditions["11-007"] = new MatterhornFailureConditionImpl("11-007", "Declared natural language", "Natural language is not appropriate.", "UA1:7.2-3", "All", "Human");

            _failureConditions["12-001"] = new MatterhornFailureConditionImpl("12-001", "Stretchable Characters", "Stretched characters are not represented appropriately.", "UA1:7.2-4", "Object", "Human");

            _failureConditions["13-001"] = new MatterhornFailureConditionImpl("13-001", "Graphics", "Graphics objects other than text objects and artifacts are not tagged with a Figure tag.", "UA1:7.3-1", "Object", "Human");
            _failureConditions["13-002"] = new MatterhornFailureConditionImpl("13-002", "Graphics", "A link with a meaningful background does not include alternative text describing both the link and the graphic’s purpose.", "UA1:7.3-1", "Object", "Human");
            _failureConditions["13-003"] = new MatterhornFailureConditionImpl("13-003", "Graphics", "A caption is not tagged with a Caption tag.", "UA1:7.3-1", "Object", "Human");
            _failureConditions["13-004"] = new MatterhornFailureConditionImpl("13-004", "Graphics", "Alternative or replacement text missing for Figure tag.", "UA1:7.3-3", "Doc", "Machine");
            _failureConditions["13-005"] = new MatterhornFailureConditionImpl("13-005", "Graphics", "Actual text used for a Figure for which Alternative text is more appropriate.", "UA1:7.3-4", "Object", "Human");
            _failureConditions["13-006"] = new MatterhornFailureConditionImpl("13-006", "Graphics", "Graphics objects that possess semantic value only within a group of graphics objects is tagged on its own.", "UA1:7.3-5", "Object", "Human");
            _failureConditions["13-007"] = new MatterhornFailureConditionImpl("13-007", "Graphics", "A more accessible representation is not used.", "UA1:7.3-6", "Object", "Human");

            _failureConditions["14-001"] = new MatterhornFailureConditionImpl("14-001", "Headings", "Headings are not tagged", "UA1:7.4-1", "Doc", "Human");
            _failureConditions["14-002"] = new MatterhornFailureConditionImpl("14-002", "Headings", "Does use numbered headings, but the first heading tag is not H1.", "UA1:7.4.2-1", "Doc", "Machine");
            _failureConditions["14-003"] = new MatterhornFailureConditionImpl("14-003", "Headings", "Numbered heading levels in descending sequence are skipped (Example: H3 follows directly after H1).", "UA1:7.4-1", "Doc", "Machine");
            _failureConditions["14-004"] = new MatterhornFailureConditionImpl("14-004", "Headings", "Numbered heading tags do not use Arabic numerals.", "UA1:7.4.3-1", "Object", "Human");
            _failureConditions["14-005"] = new MatterhornFailureConditionImpl("14-005", "Headings", "Content representing a 7th level (or higher) heading does not use an “H7” (or higher) tag.", "UA1:7.4.3-1", "Object", "Human");
            _failureConditions["14-006"] = new MatterhornFailureConditionImpl("14-006", "Headings", "A node contains more than one H tag.", "UA1:7.4.4-1", "Object", "Machine");
            _failureConditions["14-007"] = new MatterhornFailureConditionImpl("14-007", "Headings", "Document uses both H and H# tags.", "UA1:7.4.4-3", "Object", "Machine");

            _failureConditions["15-001"] = new MatterhornFailureConditionImpl("15-001", "Tables", "A row has a header cell, but that header cell is not tagged as a header.", "UA1:7.5-1", "Doc", "Human");
            _failureConditions["15-002"] = new MatterhornFailureConditionImpl("15-002", "Tables", "A column has a header cell, but that header cell is not tagged as a header.", "UA1:7.5-1", "Object", "Human");
            _failureConditions["15-003"] = new MatterhornFailureConditionImpl("15-003", "Tables", "In a table not organized with Headers attributes and IDs, a TH cell does not contain a Scope attribute.", "UA1:7.5-2", "Object", "Machine");
            _failureConditions["15-004"] = new MatterhornFailureConditionImpl("15-004", "Tables", "Content is tagged as a table for information that is not organized in rows and columns.", "UA1:7.5-3", "Object", "Human");
            _failureConditions["15-005"] = new MatterhornFailureConditionImpl("15-005", "Tables", "A given cell’s header cannot be unambiguously determined.", "UA1:7.5-2", "Object", "Human");

            _failureConditions["16-001"] = new MatterhornFailureConditionImpl("16-001", "List", "List is an ordered list, but no value for the ListNumbering attribute is present.", "UA1:7.6-1", "Object", "Human");
            _failureConditions["16-002"] = new MatterhornFailureConditionImpl("16-002", "List", "List is an ordered list, but the ListNumbering value is not one of the following: Decimal, UpperRoman, LowerRoman, UpperAlpha, LowerAlpha.", "UA1:7.6-1", "Object", "Human");
            _failureConditions["16-003"] = new MatterhornFailureConditionImpl("16-003", "List", "Content is a list but is not tagged as a list.", "UA1:7.6-2", "Object", "Human");

            _failureConditions["17-001"] = new MatterhornFailureConditionImpl("17-001", "Mathematical Expressions", "Content is a mathematical expression but is not tagged with a Formula tag.", "UA1:7.7-1", "Object", "Human");
            _failureConditions["17-002"] = new MatterhornFailureConditionImpl("17-002", "Mathematical Expressions", "Formula tag is missing an Alt. attribute.", "UA1:7.7-1", "Object", "Machine");
            _failureConditions["17-003"] = new MatterhornFailureConditionImpl("17-003", "Mathematical Expressions", "Unicode mapping requirements are not met.", "UA1:7.7-2", "Object", "Machine");

            _failureConditions["18-001"] = new MatterhornFailureConditionImpl("18-001", "Page Headers and Footers", "Headers and footers are not marked as pagination artifacts.", "UA1:7.8-1", "Object", "Human");
            _failureConditions["18-002"] = new MatterhornFailureConditionImpl("18-002", "Page Headers and Footers", "Header or footer artifacts are not classified as Header or Footer subtypes.", "UA1:7.8-1", "Object", "Human");

            _failureConditions["19-001"] = new MatterhornFailureConditionImpl("19-001", "Notes and references", "Footnotes, endnotes, note labels are not tagged as Note.", "UA1:7.9-1", "Object", "Human");
            _failureConditions["19-002"] = new MatterhornFailureConditionImpl("19-002", "Notes and references", "References are not tagged as Reference.", "UA1:7.9-1", "Object", "Human");
            _failureConditions["19-003"] = new MatterhornFailureConditionImpl("19-003", "Notes and references", "ID key of the Note tag is not present.", "UA1:7.9-2", "Object", "Machine");
            _failureConditions["19-004"] = new MatterhornFailureConditionImpl("19-004", "Notes and references", "ID key of the Note tag is non-unique.", "UA1:7.9-2", "Object", "Machine");

            _failureConditions["20-001"] = new MatterhornFailureConditionImpl("20-001", "Optional Content", "Name entry is missing or has an empty string as its value in an Optional Content Configuration Dictionary in the Configs entry in the OCProperties entry in the Catalog dictionary.", "UA1:7.10-1", "Object", "Machine");
            _failureConditions["20-002"] = new MatterhornFailureConditionImpl("20-002", "Optional Content", "Name entry is missing or has an empty string as its value in an Optional Content Configuration Dictionary that is the value of the D entry in the OCProperties entry in the Catalog dictionary.", "UA1:7.10-1", "Object", "Machine");
            _failureConditions["20-003"] = new MatterhornFailureConditionImpl("20-003", "Optional Content", "The AS key appears in an Optional Content Configuration Dictionary.", "UA1:7.10-2", "Object", "Machine");

            _failureConditions["21-001"] = new MatterhornFailureConditionImpl("21-001", "Embedded Files", "The file specification dictionary for an embedded file does not contain F and UF keys.", "UA1:7.11-1", "Object", "Machine");

            _failureConditions["22-001"] = new MatterhornFailureConditionImpl("22-001", "Article Threads", "Article threads do not reflect logical reading order.", "UA1:7.12-1", "Object", "Human");

            // No 23-xxx codes are defined, so CreateFailureCondition returns null for any code in
            // that group.
            _failureConditions["24-001"] = new MatterhornFailureConditionImpl("24-001", "Non-Interactive Forms", "Non-interactive forms are not tagged with the PrintFields attribute.", "UA1:7.14-1", "Object", "Human");

            _failureConditions["25-001"] = new MatterhornFailureConditionImpl("25-001", "XFA", "File contains the dynamicRender element with value “required”.", "UA1:7.15-1", "Object", "Machine");

            _failureConditions["26-001"] = new MatterhornFailureConditionImpl("26-001", "Security", "The file is encrypted but does not contain a P key in its encryption dictionary.", "UA1:7.16-1", "Object", "Machine");
            _failureConditions["26-002"] = new MatterhornFailureConditionImpl("26-002", "Security", "The file is encrypted and does contain a P key but the 10th bit position of the P key is false.", "UA1:7.16-1", "Object", "Machine");

            // No 27-xxx codes are defined either; this group follows 26 directly.
            _failureConditions["28-001"] = new MatterhornFailureConditionImpl("28-001", "Annotations", "An annotation whose hidden flag is not set and whose rectangle is not outside the crop-box is not in correct reading order.", "UA1:7.18.1-2", "Object", "Human");
            _failureConditions["28-002"] = new MatterhornFailureConditionImpl("28-002", "Annotations", "An annotation, excluding annotations of subtype Widget, Popup or Link, is not nested within an Annot tag.", "UA1:7.18.1-2", "Object", "Machine");
            _failureConditions["28-003"] = new MatterhornFailureConditionImpl("28-003", "Annotations", "An annotation whose hidden flag is not set and whose rectangle is not outside the crop-box is used for visual formatting but is not tagged according to its semantic function.", "UA1:7.18.1-3", "Object", "Human");
            _failureConditions["28-004"] = new MatterhornFailureConditionImpl("28-004", "Annotations", "An annotation other than annotations of type Link, Widget or Popup whose hidden flag is not set and whose rectangle is not outside the crop-box and does not have a Contents key does not have an alternative description (in the form of an Alt entry in the enclosing structure element).", "UA1:7.18.1-4", "Object", "Machine");
            _failureConditions["28-005"] = new MatterhornFailureConditionImpl("28-005", "Annotations", "A form field whose hidden flag is not set and whose rectangle is not outside the crop-box and does not have a TU key does not have an alternative description (in the form of an Alt entry in the enclosing structure element).", "UA1:7.18.3-4", "Object", "Machine");
            _failureConditions["28-006"] = new MatterhornFailureConditionImpl("28-006", "Annotations", "An annotation with subtype undefined in ISO 32000 does not meet 7.18.1.", "UA1:7.18.3-4", "Object", "Machine");
            _failureConditions["28-007"] = new MatterhornFailureConditionImpl("28-007", "Annotations", "An annotation of subtype TrapNet exists.", "UA1:7.18.2-2", "Object", "Machine");
            _failureConditions["28-008"] = new MatterhornFailureConditionImpl("28-008", "Annotations", "A page containing an annotation does not contain a Tabs key.", "UA1:7.18.3-1", "Object", "Machine");
            _failureConditions["28-009"] = new MatterhornFailureConditionImpl("28-009", "Annotations", "A page containing an annotation has a Tabs key with a value other than S.", "UA1:7.18.3-1", "Object", "Machine");
            _failureConditions["28-010"] = new MatterhornFailureConditionImpl("28-010", "Annotations", "A widget annotation is not nested within a Form tag.", "UA1:7.18.4-1", "Object", "Machine");
            _failureConditions["28-011"] = new MatterhornFailureConditionImpl("28-011", "Annotations", "A link annotation is not nested within a Link tag.", "UA1:7.18.5-1", "Object", "Machine");
            _failureConditions["28-012"] = new MatterhornFailureConditionImpl("28-012", "Annotations", "A link annotation does not include an alternate description in the Contents Key.", "UA1:7.18.5-2", "Object", "Machine");
            _failureConditions["28-013"] = new MatterhornFailureConditionImpl("28-013", "Annotations", "The IsMap key is present with a value of True but the functionality is not provided in some other way.", "UA1:7.18.5-3", "Object", "Human");

            _failureConditions["29-001"] = new MatterhornFailureConditionImpl("29-001", "Actions", "A script requires specific timing for individual keystrokes.", "UA1:7.19-1", "Object", "Human");

            _failureConditions["30-001"] = new MatterhornFailureConditionImpl("30-001", "XObjects", "A reference XObject is present.", "UA1:7.20-1", "Object", "Machine");
            _failureConditions["30-002"] = new MatterhornFailureConditionImpl("30-002", "XObjects", "Form XObject contains MCIDs and is referenced more than once.", "UA1:7.20-2", "Object", "Machine");

            _failureConditions["31-001"] = new MatterhornFailureConditionImpl("31-001", "Fonts", "A Type 0 font dictionary with encoding other than Identity-H and Identity-V has values for Registry in both CIDSystemInfo dictionaries that are not identical.", "UA1:7.21.3-1", "Object", "Machine");
            _failureConditions["31-002"] = new MatterhornFailureConditionImpl("31-002", "Fonts", "A Type 0 font dictionary with encoding other than Identity-H and Identity-V has values for Ordering in both CIDSystemInfo dictionaries that are not identical.", "UA1:7.21.3.1-1", "Object", "Machine");
            _failureConditions["31-003"] = new MatterhornFailureConditionImpl("31-003", "Fonts", "A Type 0 font dictionary with encoding other than Identity-H and Identity-V has a value for Supplement in the CIDSystemInfo dictionary of the CID font that is less than the value for Supplement in the CIDSystemInfo dictionary of the CMap.", "UA1:7.21.3.1-1", "Object", "Machine");
            _failureConditions["31-004"] = new MatterhornFailureConditionImpl("31-004", "Fonts", "A Type 2 CID font contains neither a stream nor the name Identity as the value of the CIDToGIDMap entry.", "UA1:7.21.3.2-1", "Object", "Machine");
            _failureConditions["31-005"] = new MatterhornFailureConditionImpl("31-005", "Fonts", "A Type 2 CID font does not contain a CIDToGIDMap entry.", "UA1:7.21.3.2-1", "Object", "Machine");
            _failureConditions["31-006"] = new MatterhornFailureConditionImpl("31-006", "Fonts", "A CMap is neither listed as described in ISO 32000-1:2008, 9.7.5.2, Table 118 nor is it embedded.", "UA1:7.21.3.3-1", "Object", "Machine");
            _failureConditions["31-007"] = new MatterhornFailureConditionImpl("31-007", "Fonts", "The WMode entry in a CMap dictionary is not identical to the WMode value in the CMap stream.", "UA1:7.21.3.3-1", "Object", "Machine");
            _failureConditions["31-008"] = new MatterhornFailureConditionImpl("31-008", "Fonts", "A CMap references another CMap which is not listed in ISO 32000-1:2008, 9.7.5.2, Table 118.", "UA1:7.21.3.3-2", "Object", "Machine");
            _failureConditions["31-009"] = new MatterhornFailureConditionImpl("31-009", "Fonts", "For a font used by text intended to be rendered the font program is not embedded.", "UA1:7.21.4.1-1", "Object", "Machine");
            // Font codes jump from 31-009 to 31-019 and later leave out 31-022, 31-023, 31-025 and
            // 31-026; CreateFailureCondition returns null for each absent code.
            _failureConditions["31-019"] = new MatterhornFailureConditionImpl("31-019", "Fonts", "The font dictionary for a non-symbolic TrueType font does not contain an Encoding entry.", "UA1:7.21.6-3", "Object", "Machine");
            _failureConditions["31-020"] = new MatterhornFailureConditionImpl("31-020", "Fonts", "The font dictionary for a non-symbolic TrueType font contains an Encoding dictionary which does not contain a BaseEncoding entry.", "UA1:7.21.6-4", "Object", "Machine");
            _failureConditions["31-021"] = new MatterhornFailureConditionImpl("31-021", "Fonts", "The value for either the Encoding entry or the BaseEncoding entry in the Encoding dictionary in a non-symbolic TrueType font dictionary is neither MacRomanEncoding nor WinAnsiEncoding.", "UA1:7.21.6-5", "Object", "Machine");
            _failureConditions["31-024"] = new MatterhornFailureConditionImpl("31-024", "Fonts", "The Encoding entry is present in the font dictionary for a symbolic TrueType font.", "UA1:7.21.6-8", "Object", "Machine");
            _failureConditions["31-027"] = new MatterhornFailureConditionImpl("31-027", "Fonts", "A font dictionary does not contain the ToUnicode entry and none of the following is true: -the font uses MacRomanEncoding, MacExpertEncoding or WinAnsiEncoding - the font is a Type 1 or Type 3 font and the glyph names of the glyphs referenced are all contained in the Adobe Glyph List or the set of named characters in the Symbol font, as defined in ISO 32000-1:2008, Annex D -the font is a Type 0 font, and its descendant CIDFont uses Adobe-GB1, Adobe-CNS1, Adobe-Japan1 or Adobe-Korea1 character collections -the font is a non-symbolic TrueType font", "UA1:7.21.7-1", "Object", "Machine");

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "loadMatterhornFailureConditions", "Finish");
        }

        /// <summary>
        /// Returns a new list of every registered validator that has a profile for the given
        /// standard, in the order the dictionary enumerates them, or an empty list when none match.
        /// </summary>
        public List<IValidator> GetValidatorsForStandard(Standards standard)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "GetValidatorsForStandard", "Begin");

            // A non-null profile from GetProfileForStandard is taken to mean the validator
            // supports that standard.
            List<IValidator> retVal = _validators.Values.Cast<IValidator>().Where(validator => validator.GetProfileForStandard(standard) != null).ToList();
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "GetValidatorsForStandard", "Finish");
            return retVal;
        }

        /// <summary>
        /// Looks up a validator by sID and returns null for an unknown sID; a null id makes
        /// Dictionary.ContainsKey throw ArgumentNullException.
        /// </summary>
        public IValidator GetValidatorForID(string id)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "GetValidatorForID", "Begin");
            
            IValidator retVal = _validators.ContainsKey(id) ? _validators[id] : null;
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "GetValidatorForID", "Finish");
            return retVal;
        }

        /// <summary>
        /// Returns the standard recorded for an sID at registration, or null when the sID is
        /// unknown. The recorded value comes only from the first profile entry, so a validator with
        /// profiles for several standards reports just that one here.
        /// </summary>
        public Standards? GetStandardForValidatorID(string id)
        {
            return (_validatorsStandardsMap.ContainsKey(id) ? _validatorsStandardsMap[id] : (Standards?)null);
        }

        /// <summary>
        /// Returns validators whose Type contains every bit set in the requested type. For a
        /// validator typed A|B, asking for A gives (A|B)&amp;A = A, a match. Asking for A|C gives
        /// A, which is not A|C, so no match. A zero request matches every validator, since x &amp;
        /// 0 equals 0.
        /// </summary>
        public List<IValidator> GetValidatorsForValidatorType(ValidatorType type)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "GetValidatorsForValidatorType", "Begin");

            List<IValidator> retVal = _validators.Values.Cast<IValidator>().Where(validator => (validator.Type & type) == type).ToList();
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "GetValidatorsForValidatorType", "Finish");
            return retVal;
        }

        /// <summary>
        /// Runs the given validators in list order against one model and collects their findings in
        /// a single list that each validator appends to by reference. The event aggregator and
        /// dispatcher are optional, and cancellation is checked only between validators. With
        /// fullValidator false, results are then updated from stored verification statuses on the
        /// elements.
        /// </summary>
        public List<ValidationResultObject> ValidateModel(IModel model, List<IValidator> validators, IEventAggregator eventAggregator, Dispatcher dispatcher = null, CancellationToken? cancelToken = default(CancellationToken?), bool fullValidator = true)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "ValidateModel", "Begin");

            // Clears the cached elements held by ValidationUtilities before any validator runs, so
            // nothing cached during an earlier run is reused for this model.
            ValidationUtilities.ResetCachedElements();

            ActionUtilities act = new ActionUtilities();
            List<ValidationResultObject> retObjList = new List<ValidationResultObject>();
            try
            {                               
                int numOfValidtions = 0;
                foreach (IValidator validator in validators)
                {
                    // Every validator in this run gets the same ActionUtilities object, replacing
                    // any it held from an earlier call.
                    validator.ActionUtilitiesObj = act;
                    // Without a dispatcher, a validator keeps whatever PDFLibraryDispatcher it
                    // already had, possibly from an earlier run.
                    if(dispatcher != null)
                    {
                        validator.PDFLibraryDispatcher = dispatcher;
                    }
                    numOfValidtions++;

                    // Announces the test name before the validator runs, so a progress display can
                    // show which check is under way. The name is the TestName of the profile under
                    // the first key copied out of the validator's profile dictionary. A blank or
                    // whitespace name is not published.
                    if (eventAggregator != null)
                    {
                        string valTestName = string.Empty;
                        Dictionary<Standards, StandardProfile> validatorProfiles = validator.GetStandardProfiles();
                        Standards[] standardKeys = new Standards[1];
                        validatorProfiles.Keys.CopyTo(standardKeys, 0);
                        valTestName = validatorProfiles[standardKeys[0]].TestName;
                        if (!String.IsNullOrWhiteSpace(valTestName))
                        {
                            eventAggregator.GetEvent<AdditionalInfoChangedEvent>().Publish(valTestName);
                        }
                    }

                    // The validator appends its findings to the shared list passed by reference,
                    // so after the loop the list holds every validator's results in run order.
                    validator.Validate(model, ref retObjList);

                    if (eventAggregator != null)
                    {
                        // Publishes one increment per completed validator; a progress bar sized to
                        // validators.Count reaches its end when all of them finish.
                        eventAggregator.GetEvent<IncrementProgressEvent>().Publish(1);
                    }

                    // A null token and CancellationToken.None both skip the check. The test comes
                    // after the validator finishes, so a cancel request lets the current validator
                    // complete and keep its results. The loop then stops before the next
                    // validator, and the partial list is still returned.
                    if (cancelToken != null && cancelToken != CancellationToken.None)
                    {
                        if (cancelToken.Value.IsCancellationRequested)
                        {
                            break;
                        }
                    }   
                }                
            }
            catch (Exception)
            {
                // Rethrows the same exception with its stack trace intact. On this path
                // ProgressCompletedEvent is not published and no list is returned.
                throw;
            }

            // Published after the loop, whether it ran through every validator or stopped on
            // cancellation.
            if (eventAggregator != null)
            {
                eventAggregator.GetEvent<ProgressCompletedEvent>().Publish(0);
            }

            try
            {
                // In this mode each result can take its outcome and comment from a verification
                // status stored on an element, looked up by that result's ValidatorId.
                if (!fullValidator)
                {
                    if (retObjList != null && retObjList.Count > 0)
                    {
                        retObjList.ForEach((result) => {
                            ValidationResult retResult;
                            // Only the first element with an issue is consulted, even when a
                            // result has several.
                            IModelElement elementWithIssue = result.GetElementsWithIssues().FirstOrDefault();
                            // Results without issue elements, or whose first element has a blank
                            // status for this validator id, are left as the validator produced
                            // them.
                            if (elementWithIssue != null && !string.IsNullOrWhiteSpace(elementWithIssue.GetVerificationStatus(result.ValidatorId)))
                            {
                                var verificationStatus = elementWithIssue.GetVerificationStatus(result.ValidatorId);
                                // The status has the form outcome~|~comment. For "X~|~see page 3",
                                // IndexOf returns 1, so the outcome is "X" and the comment is "see
                                // page 3", taken from index 1+3=4. Without the separator, the
                                // whole string is the outcome and the comment stays empty.
                                int separatorIndex = verificationStatus.IndexOf("~|~");
                                string ValidationResultStr = string.Empty;
                                string comment = string.Empty;
                                // The test is greater than zero, so a status that starts with ~|~
                                // counts as having no separator, and the whole string, separator
                                // included, goes to TryParse.
                                if (separatorIndex > 0)
                                {
                                    ValidationResultStr = verificationStatus.Substring(0, separatorIndex);
                                    comment = verificationStatus.Substring(separatorIndex + 3);
                                }
                                else
                                {
                                    ValidationResultStr = verificationStatus;
                                }
                                // When parsing fails, retResult holds default(ValidationResult),
                                // and that value is assigned. This overload of Enum.TryParse
                                // matches names case-sensitively and also accepts numeric strings.
                                Enum.TryParse<ValidationResult>(ValidationResultStr, out retResult);
                                result.Result = retResult;
                                // The comment is assigned even when empty, so a status without a
                                // separator clears any comment the validator set on this result.
                                result.Comment = comment;
                            }
                        });
                    }
                }

            }
            catch (Exception)
            {
                // Rethrows with the original stack trace; no list is returned on this path.
                throw;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "ValidateModel", "Finish");
            return retObjList;
        }
        /// <summary>
        /// Serves the factory interface. It looks up the code in the shared table and returns a new
        /// MatterhornFailureConditionImpl built from the stored entry, or null for a code the table
        /// lacks, such as any 23-xxx code. A null index makes the Hashtable indexer throw
        /// ArgumentNullException.
        /// </summary>
        public IMatterhornFailureCondition CreateFailureCondition(string index)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "CreateFailureCondition", "Begin");

            if (_failureConditions[index] != null)
            {
                // Constructs a new object on each call instead of returning the stored entry
                // itself, so separate calls with the same code yield separate instances.
                MatterhornFailureConditionImpl retVal = new MatterhornFailureConditionImpl((IMatterhornFailureCondition)_failureConditions[index]);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "CreateFailureCondition", "Finish");
                return retVal;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "ValidationManager", "CreateFailureCondition", "Finish");
            return null;
        }
    }
}
