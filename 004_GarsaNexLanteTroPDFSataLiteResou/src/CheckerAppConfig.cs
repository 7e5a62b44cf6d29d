/*
 * Finds a configuration folder from a machine-wide registry value, or falls back to the common
 * application data folder. It keeps a settings document from a fixed file in that folder in memory
 * as parsed XML. The folder path and the parsed document are cached in static fields shared by
 * every caller in the process, and both are filled on first use. Reads and writes find setting
 * elements by their name attribute. Changes stay in memory until Save writes the document back and
 * clears the cache, so the next access reloads from disk. A separate method returns a fixed
 * default window layout string that never touches the cached document.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using System.Xml;
using GarsaNex.LanteTro.PDF.SataLiteResources.Properties;

namespace GarsaNex.LanteTro.PDF.SataLiteResources
{
    /// <summary>
    /// Class to access the ini app configuration
    /// </summary>
    public class CheckerAppConfig
    {
        /// <summary>
        /// This name is joined to ConfigPath both when loading and when saving, so reads and writes
        /// target the same file. Its content is parsed as XML whatever the extension says.
        /// </summary>
        private const string configFileName = "CommonlookChecker.ini";

        /// <summary>
        /// Cached folder path. It is null until ConfigPath is first read and is reused after that,
        /// so registry changes made while the process runs are not seen.
        /// </summary>
        private static string configPath;
        /// <summary>
        /// Cached parsed document, where null means not loaded yet. Save resets it to null so the
        /// file is read again on next use.
        /// </summary>
        private static XmlDocument xmlConfig;

        /// <summary>
        /// Gets the path to config file
        /// </summary>
        public static string ConfigPath
        {
            get
            {
                // The lookup runs only while the cache is null or empty, so once a path is found
                // it is resolved once per process.
                if (string.IsNullOrEmpty(configPath))
                {
                    // RegistryView.Default follows the process bitness. A 32-bit process reads the
                    // redirected 32-bit view of the machine hive, and a 64-bit process reads the
                    // native view.
                    RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
                    // OpenSubKey returns null when the subkey is absent, and the next check
                    // handles that instead of throwing. The key is opened read-only.
                    RegistryKey key = baseKey.OpenSubKey("SOFTWARE\\Garsanex\\CommonLook PDF Validator");

                    // A missing key and a missing value both leave configPath null, so the
                    // fallback below applies.
                    if (key != null && key.GetValue("ConfigurationPath") != null)
                        configPath = key.GetValue("ConfigurationPath").ToString();

                    // A registry value that is empty or only whitespace is treated like an absent
                    // one. For example, a value of three spaces passes the check above but is
                    // replaced here. The fallback ends with a separator, which Path.Combine treats
                    // the same as a path without one.
                    if (string.IsNullOrWhiteSpace(configPath))
                        configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                                    "GarsaNex\\CommonLook PDF Validator\\");

                }

                // Never null or empty here, because the fallback always adds a non-empty relative
                // part to the system folder.
                return configPath;

            }
        }

        /// <summary>
        /// Loads the settings document on first use. Every public member except GetDefaultLayout
        /// reaches the XML through this getter, so the first call to any of them triggers loading.
        /// </summary>
        private static XmlDocument Configuration
        {
            get
            {
                if (xmlConfig == null)
                {
                    string filePath = Path.Combine(ConfigPath, configFileName);

                    // The field is assigned before loading. If Load throws on a malformed file,
                    // the exception propagates and later calls get this empty document instead of
                    // retrying the read.
                    xmlConfig = new XmlDocument();

                    // When the file is absent, the defaults are built in memory only. Nothing is
                    // written to disk until Save is called.
                    if (File.Exists(filePath))
                    {
                        xmlConfig.Load(filePath);
                    }
                    else
                    {
                        // The default document has a configuration root whose first child is the
                        // Settings container, which SetUserSettings appends to. Layouts and
                        // ColorHighlight start empty, so reading them gives an empty string, the
                        // same result as an unknown name. The help URL value is concatenated into
                        // the markup as it is, so it must be text that is valid inside an XML
                        // element.
                        string defaultConfig = "<?xml version='1.0'?>\r\n" +
                                           "<configuration><Settings>\r\n" +
                                           "<setting name = 'Layouts' serializeAs = 'String'/>\r\n" +
                                           "<setting name = 'ColumnNames' serializeAs = 'String'>" +
                                                " Result No.,Checkpoint,Test,Standard Name, Results, Description, Comment</setting>\r\n" +
                                           "<setting name = 'ColorHighlight' serializeAs = 'String'/>\r\n" +
                                           "<setting name = 'IsSecond' serializeAs = 'String'>False</setting>\r\n" +
                                           "<setting name = 'CheckUpdates' serializeAs = 'String'>True</setting>\r\n" +
                                           "<setting name = 'StandardCompliant' serializeAs = 'String'>False</setting>       \r\n" +
                                           "<setting name = 'KeyTrying' serializeAs = 'String' >False</setting>\r\n" +
                                           "<setting name ='HelpUrl' serializeAs = 'String'>" + Settings.Default.ValidatorHelpUrl + "</setting>\r\n" +
                                           "</Settings></configuration>";

                        // XmlDocument drops insignificant whitespace by default, so the line
                        // breaks between elements do not become nodes. The leading space inside
                        // ColumnNames is element text and is kept, so it appears in the value read
                        // back.
                        xmlConfig.LoadXml(defaultConfig);
                    }
                }

                // Never null. The result is either the loaded file, the defaults, or the empty
                // document left after a failed load.
                return xmlConfig;
            }
        }

        /// <summary>
        /// Gets the default layout XML
        /// </summary>
        /// <returns>Layout XML</returns>
        public static string GetDefaultLayout()
        {
            // Builds a new string from constant fragments on each call. The result is layout XML
            // of windows and docked containers. It does not depend on the cached configuration
            // document, so it needs neither loading nor Save. The utf-16 declaration matches how
            // .NET strings are held when the text is parsed from a string rather than a byte
            // stream.
            return "<?xml version='1.0' encoding='utf-16'?>\r\n" +
                    "<SandDockLayout Version='1.4.5.2' IncludeDocuments='False'>\r\n" +
                    "  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c41' ContentSize='225' LastFocused='0' DockedContentSize='220' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Left' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='1' LastDockContainerIndex='0' DockedWorkingSize='240,180' DockedWindowGroupGuid='56ddcb11-e28a-4f19-ac11-2e5833b298e9' DockedIndexInWindowGroup='0' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />\r\n" +
                    "  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c42' ContentSize='225' LastFocused='0' DockedContentSize='220' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Left' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='1' LastDockContainerIndex='0' DockedWorkingSize='240,180' DockedWindowGroupGuid='56ddcb11-e28a-4f19-ac11-2e5833b298e9' DockedIndexInWindowGroup='1' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />\r\n" +
                    "  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c43' ContentSize='225' LastFocused='0' DockedContentSize='220' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Left' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='1' LastDockContainerIndex='0' DockedWorkingSize='240,180' DockedWindowGroupGuid='56ddcb11-e28a-4f19-ac11-2e5833b298e9' DockedIndexInWindowGroup='2' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />\r\n" +
                    "  <Window Guid='2dee41fa-1d32-4c6b-9c5a-41a1f83a32db' ContentSize='225' LastFocused='0' DockedContentSize='220' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Left' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='1' LastDockContainerIndex='0' DockedWorkingSize='240,180' DockedWindowGroupGuid='56ddcb11-e28a-4f19-ac11-2e5833b298e9' DockedIndexInWindowGroup='3' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />\r\n" +
                    "  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c44' ContentSize='225' LastFocused='0' DockedContentSize='220' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Right' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='0' DockedWorkingSize='240,180' DockedWindowGroupGuid='ff977e8c-d078-4647-9b27-db0644b082b3' DockedIndexInWindowGroup='0' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />\r\n" +
                    "  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c45' ContentSize='225' LastFocused='0' DockedContentSize='220' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Right' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='0' DockedWorkingSize='240,180' DockedWindowGroupGuid='d24e6234-85e3-4c2c-a65c-a3fde4fc9774' DockedIndexInWindowGroup='0' DockedSplitPath='1' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />\r\n" +
                    "  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c46' ContentSize='225' LastFocused='-8584938186087312886' DockedContentSize='380' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Right' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='1' DockedWorkingSize='240,180' DockedWindowGroupGuid='852b5298-ad56-4773-829c-7d549eeef486' DockedIndexInWindowGroup='0' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />\r\n" +
                    "  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c47' ContentSize='225' LastFocused='0' DockedContentSize='380' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Right' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='1' DockedWorkingSize='240,180' DockedWindowGroupGuid='852b5298-ad56-4773-829c-7d549eeef486' DockedIndexInWindowGroup='1' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />\r\n" +
                    "  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c48' ContentSize='225' LastFocused='0' DockedContentSize='380' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Right' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='1' DockedWorkingSize='240,180' DockedWindowGroupGuid='852b5298-ad56-4773-829c-7d549eeef486' DockedIndexInWindowGroup='2' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />\r\n" +
                    "  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c49' ContentSize='225' LastFocused='0' DockedContentSize='380' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Right' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='1' DockedWorkingSize='240,180' DockedWindowGroupGuid='852b5298-ad56-4773-829c-7d549eeef486' DockedIndexInWindowGroup='3' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />\r\n" +
                    "  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c50' ContentSize='225' LastFocused='0' DockedContentSize='380' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Right' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='1' DockedWorkingSize='240,180' DockedWindowGroupGuid='852b5298-ad56-4773-829c-7d549eeef486' DockedIndexInWindowGroup='4' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />\r\n" +
                    "  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c51' ContentSize='225' LastFocused='0' DockedContentSize='380' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Right' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='1' DockedWorkingSize='240,180' DockedWindowGroupGuid='852b5298-ad56-4773-829c-7d549eeef486' DockedIndexInWindowGroup='5' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />\r\n" +
                    "  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c52' ContentSize='225' LastFocused='0' DockedContentSize='200' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Bottom' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='1' LastDockContainerIndex='0' DockedWorkingSize='240,180' DockedWindowGroupGuid='55b9c9ad-2f51-4867-8c3c-4ab35af57427' DockedIndexInWindowGroup='0' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />\r\n" +
                    "  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c53' ContentSize='225' LastFocused='0' DockedContentSize='300' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Bottom' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='1' DockedWorkingSize='240,180' DockedWindowGroupGuid='f066d2f4-48f8-424e-8076-0eb8a642920d' DockedIndexInWindowGroup='0' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />\r\n" +
                    "  <DockedSplitContainer Dock='Left' ContentSize='220' SplitterOrientation='Vertical'>\r\n" +
                    "    <WindowGroup WorkingSize='240,180' Pinned='True' SelectedWindow='5cb1dcfe-988d-4449-8ac2-8fc8766c1c41' Guid='56ddcb11-e28a-4f19-ac11-2e5833b298e9'>\r\n" +
                    "      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c41' />\r\n" +
                    "      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c42' />\r\n" +
                    "      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c43' />\r\n" +
                    "      <Window Guid='2dee41fa-1d32-4c6b-9c5a-41a1f83a32db' />\r\n" +
                    "    </WindowGroup>\r\n" +
                    "  </DockedSplitContainer>\r\n" +
                    "  <DockedSplitContainer Dock='Right' ContentSize='220' SplitterOrientation='Horizontal'>\r\n" +
                    "    <WindowGroup WorkingSize='240,180' Pinned='True' SelectedWindow='5cb1dcfe-988d-4449-8ac2-8fc8766c1c44' Guid='ff977e8c-d078-4647-9b27-db0644b082b3'>\r\n" +
                    "      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c44' />\r\n" +
                    "    </WindowGroup>\r\n" +
                    "    <WindowGroup WorkingSize='240,180' Pinned='True' SelectedWindow='5cb1dcfe-988d-4449-8ac2-8fc8766c1c45' Guid='d24e6234-85e3-4c2c-a65c-a3fde4fc9774'>\r\n" +
                    "      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c45' />\r\n" +
                    "    </WindowGroup>\r\n" +
                    "  </DockedSplitContainer>\r\n" +
                    "  <DockedSplitContainer Dock='Right' ContentSize='380' SplitterOrientation='Horizontal'>\r\n" +
                    "    <WindowGroup WorkingSize='240,180' Pinned='False' SelectedWindow='5cb1dcfe-988d-4449-8ac2-8fc8766c1c46' Guid='852b5298-ad56-4773-829c-7d549eeef486'>\r\n" +
                    "      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c46' />\r\n" +
                    "      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c47' />\r\n" +
                    "      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c48' />\r\n" +
                    "      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c49' />\r\n" +
                    "      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c50' />\r\n" +
                    "      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c51' />\r\n" +
                    "    </WindowGroup>\r\n" +
                    "  </DockedSplitContainer>\r\n" +
                    "</SandDockLayout>";
        }

        /// <summary>
        /// Finds the setting element with the given name
        /// </summary>
        /// <param name="elementKey">Key element in the config file</param>
        /// <returns>The setting node, or null</returns>
        private static XmlNode FindSetting(string elementKey)
        {
            // The pattern "//setting" matches setting elements at any depth in the document, in
            // document order, not only those under the Settings container. For an empty document,
            // DocumentElement is null and this call throws a NullReferenceException.
            foreach (XmlNode node in Configuration.DocumentElement.SelectNodes("//setting"))
            {
                // Elements without a name attribute are skipped instead of causing an error.
                XmlAttribute nameAttr = node.Attributes["name"];
                // The comparison is exact and case-sensitive, so "isSecond" does not match the
                // default "IsSecond". The first match in document order wins, so a later element
                // with the same name is never read or updated.
                if (nameAttr != null && nameAttr.Value == elementKey)
                    return node;
            }

            // A null result means the name is absent. GetUserSettings turns it into an empty
            // string, and SetUserSettings creates a new element instead.
            return null;
        }

        /// <summary>
        /// Gets value for the specific key in the config file
        /// </summary>
        /// <param name="elementKey">Key element in the config file</param>
        /// <returns>Value for the config element</returns>
        public static string GetUserSettings(string elementKey)
        {
            // An empty string is returned both for a missing setting and for one with no text, so
            // callers cannot tell these cases apart.
            string result = string.Empty;
            if (Configuration != null)
            {
                XmlNode writeElem = FindSetting(elementKey);
                if (writeElem != null)
                {
                    // InnerText joins all text beneath the element, and no trimming is done. With
                    // the defaults, "IsSecond" gives "False", and "ColumnNames" gives a string
                    // that starts with a space.
                    result = writeElem.InnerText;
                }
            }

            return result;
        }

        /// <summary>
        /// Sets value for the specific key in the config file
        /// </summary>
        /// <param name="elementKey">The element ley</param>
        /// <param name="value">The value to set</param>
        public static void SetUserSettings(string elementKey, string value)
        {
            if (Configuration != null)
            {
                // This changes only the in-memory document, and Save must be called to keep the
                // change. Until then, GetUserSettings already returns the new value.
                XmlNode writeElem = FindSetting(elementKey);
                if (writeElem != null)
                {
                    // Setting InnerText replaces any child nodes of the element with a single text
                    // value.
                    writeElem.InnerText = value;
                }
                else
                {
                    // A missing name gets a new element shaped like the defaults, with a name
                    // attribute and serializeAs set to String.
                    writeElem = Configuration.CreateElement("setting");
                    writeElem.InnerText = value;

                    // The element is inserted under the root's first child, which is the Settings
                    // container in the default document. A loaded file needs that container as the
                    // root's first child for the new setting to sit beside the others. FindSetting
                    // searches the whole document, so it still finds the new element wherever it
                    // lands.
                    Configuration.DocumentElement.FirstChild.AppendChild(writeElem);

                    // The attributes are added after the element is already in the tree. The order
                    // does not matter because nothing reads the element in between, and
                    // FindSetting matches it by name on the next call.
                    XmlAttribute writeAttr = Configuration.CreateAttribute("name");
                    writeAttr.Value = elementKey;
                    writeElem.Attributes.Append(writeAttr);
                    writeAttr = Configuration.CreateAttribute("serializeAs");
                    writeAttr.Value = "String";
                    writeElem.Attributes.Append(writeAttr);
                }
            }
        }

        /// <summary>
        /// Saves the config to the config file
        /// </summary>
        public static void Save()
        {
            // Reading Configuration here loads the document if nothing has loaded it yet. So
            // calling Save first on a machine without the file writes the built-in defaults to
            // disk. XmlDocument.Save overwrites an existing file and throws if the folder does not
            // exist.
            if (Configuration != null)
                Configuration.Save(Path.Combine(ConfigPath, configFileName));

            // Clearing the cache makes the next access reread the file just written. If Save
            // throws, this line is not reached and the in-memory changes stay cached.
            xmlConfig = null;
        }
    }
}
