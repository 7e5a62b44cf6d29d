/*
 * Finds a shared configuration folder, then keeps an XML settings document in memory that callers
 * read and write by setting name. ConfigPath is worked out on first use and cached for the rest of
 * the process. Configuration loads the .ini file from that folder as XML, or builds a default
 * document with preset values when no file exists there. GetUserSettings and SetUserSettings both
 * find a setting element through FindSetting, and edits stay in memory until Save writes the
 * document back and drops the cached copy, so the next access reloads from disk. GetDefaultLayout
 * does not touch this state and returns a fixed docking-window layout.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Win32;
using GarsaNex.LanteTro.PDF.SataLiteResources.Properties;

namespace GarsaNex.LanteTro.PDF.SataLiteResources
{
   /// <summary>
   /// All state lives in two static fields shared across the process, and neither is locked while
   /// it is lazily set up.
   /// </summary>
   public class AppConfig
    {
       /// <summary>
       /// Both loading and saving join this name to ConfigPath, so reads and writes always use the
       /// same file.
       /// </summary>
       private const string configFileName = "CommonlookPDF.ini";
       /// <summary>
       /// Stays null until ConfigPath is first read; once it holds a non-empty value it is never
       /// worked out again, so registry changes later in the process are not seen.
       /// </summary>
       private static string configPath;

       /// <summary>
       /// Path to the CommonlookPDF.ini file.
       /// </summary>
       public static string ConfigPath
       {
           get
           {
               // Only a call that finds the cache empty does the lookup; every later call returns
               // the stored string straight away.
               if (string.IsNullOrEmpty(configPath))
               {
                   //Checking whether the app is installed by check if the install key exist or not
                   RegistryKey resultKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
                   // With RegistryView.Default, a 32-bit process on 64-bit Windows reads the
                   // 32-bit registry view. OpenSubKey returns null when the key is missing, and
                   // the check below relies on that.
                   RegistryKey rKey = resultKey.OpenSubKey(@"SOFTWARE\GarsaNex\CommonLook PDF\");
                   if (rKey == null) //If not found on CommonLook PDF then look for GA
                   {
                       // The alternative key is tried only when the first one is absent, not when
                       // it exists but lacks a ConfigurationPath value.
                       rKey = resultKey.OpenSubKey(@"SOFTWARE\GarsaNex\CommonLook GlobalAccess\");
                   }
                   if(rKey!= null)
                   {
                       // A key that exists without this value leaves configPath unset, so the
                       // folder fallback below still runs.
                       if (rKey.GetValue("ConfigurationPath") != null)
                       {
                           configPath = rKey.GetValue("ConfigurationPath").ToString();
                       }
                   }
                   // Also catches a registry value that is empty or only whitespace; for example a
                   // stored value of three spaces is first copied into configPath and then
                   // replaced here by a folder path.
                   if (string.IsNullOrWhiteSpace(configPath))
                   {
                       // Only this first folder is checked for existence; the second is taken
                       // without a check, so the result can name a folder that does not exist, and
                       // Save then fails when it writes there.
                       configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"GarsaNex\CommonLook PDF\");
                       if (!Directory.Exists(configPath))
                           configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"GarsaNex\CommonLook GlobalAccess\");
                   }
               }
               // The fallback folders end with a backslash while a registry value is returned as
               // stored; Path.Combine handles both forms when the file name is appended.
               return configPath;
           }
       }
       //Configuration File for reading and writing Xml
       private static XmlDocument xmlConfig;
       /// <summary>
       /// Lazily built document shared by all readers and writers. Once it has been accessed it is
       /// not null, because the field is assigned before anything is loaded into it.
       /// </summary>
       private static XmlDocument Configuration
       {
           get
           {
               if (xmlConfig == null)
               {
                   string configFile = Path.Combine(ConfigPath, configFileName);
                   // The field is set before loading, so if Load throws on a malformed file the
                   // exception reaches the caller. Later accesses then return this empty document
                   // without retrying, and FindSetting fails on its null DocumentElement.
                   xmlConfig = new XmlDocument();
                   // With no resolver, external DTDs and entities named in the file are not
                   // fetched while it loads.
                   xmlConfig.XmlResolver = null;
                   //If already installed then use the ini file from installed version
                   if (File.Exists(configFile))
                   {
                       // Despite the .ini extension the file is parsed as XML, and lookups expect
                       // setting elements that carry a name attribute.
                       xmlConfig.Load(configFile);
                   }
                   else
                   {
                       // Built-in defaults used when no file exists; nothing is written to disk
                       // until Save. The help URL is pasted in without escaping, so a value
                       // containing '<' or '&' makes LoadXml throw. Entries with no text, such as
                       // Layouts, read back as an empty string.
                       string xmlContent = @"<?xml version='1.0'?>
<configuration><Settings>
<setting name = 'Layouts' serializeAs = 'String'/>
<setting name = 'UserSelectedButtons' serializeAs = 'String'/>
<setting name = 'SelectionType' serializeAs = 'String'>Exact, Tagged, Untagged</setting>
<setting name = 'ConsiderElementsContainingOnlySpacesToBeEmpty' serializeAs = 'String'>False</setting>
<setting name = 'BookmarksHeadingsLevel' serializeAs = 'String'>4</setting>
<setting name = 'ColumnNames' serializeAs = 'String'> Result No.,Checkpoint,Test,Standard Name, Results, Description, Comment</setting>
<setting name = 'ColorHighlight' serializeAs = 'String'/>
<setting name = 'IncludeText' serializeAs = 'String'>True</setting>
<setting name = 'IsSecond' serializeAs = 'String'>False</setting>
<setting name = 'CheckUpdates' serializeAs = 'String'>True</setting>
<setting name = 'StandardCompliant' serializeAs = 'String'>False</setting>       
<setting name = 'KeyTrying' serializeAs = 'String' >False</setting>
<setting name ='HelpUrl' serializeAs = 'String'>" + Settings.Default.CommonlookPDFHelpUrl + @"</setting>
</Settings></configuration>";
                       xmlConfig.LoadXml(xmlContent);
                   }
               }
               return xmlConfig;
           }
       }
       /// <summary>
       /// Default Layout to be used if user activates the docking window
       /// </summary>
       public static string GetDefaultLayout()
       {
           // Windows are tied to split containers by matching Guid values, so changing one GUID
           // needs the same change in both places. The left container holds one pinned group of
           // four windows, the first right container two pinned single-window groups, and the
           // second right container one unpinned group of six. The two Bottom-docked entries
           // appear in the per-window list but in no split container.
           string layout = @"<?xml version='1.0' encoding='utf-16'?>
<SandDockLayout Version='1.4.5.2' IncludeDocuments='False'>
  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c41' ContentSize='225' LastFocused='0' DockedContentSize='220' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Left' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='1' LastDockContainerIndex='0' DockedWorkingSize='240,180' DockedWindowGroupGuid='56ddcb11-e28a-4f19-ac11-2e5833b298e9' DockedIndexInWindowGroup='0' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />
  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c42' ContentSize='225' LastFocused='0' DockedContentSize='220' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Left' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='1' LastDockContainerIndex='0' DockedWorkingSize='240,180' DockedWindowGroupGuid='56ddcb11-e28a-4f19-ac11-2e5833b298e9' DockedIndexInWindowGroup='1' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />
  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c43' ContentSize='225' LastFocused='0' DockedContentSize='220' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Left' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='1' LastDockContainerIndex='0' DockedWorkingSize='240,180' DockedWindowGroupGuid='56ddcb11-e28a-4f19-ac11-2e5833b298e9' DockedIndexInWindowGroup='2' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />
  <Window Guid='2dee41fa-1d32-4c6b-9c5a-41a1f83a32db' ContentSize='225' LastFocused='0' DockedContentSize='220' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Left' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='1' LastDockContainerIndex='0' DockedWorkingSize='240,180' DockedWindowGroupGuid='56ddcb11-e28a-4f19-ac11-2e5833b298e9' DockedIndexInWindowGroup='3' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />
  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c44' ContentSize='225' LastFocused='0' DockedContentSize='220' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Right' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='0' DockedWorkingSize='240,180' DockedWindowGroupGuid='ff977e8c-d078-4647-9b27-db0644b082b3' DockedIndexInWindowGroup='0' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />
  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c45' ContentSize='225' LastFocused='0' DockedContentSize='220' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Right' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='0' DockedWorkingSize='240,180' DockedWindowGroupGuid='d24e6234-85e3-4c2c-a65c-a3fde4fc9774' DockedIndexInWindowGroup='0' DockedSplitPath='1' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />
  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c46' ContentSize='225' LastFocused='-8584938186087312886' DockedContentSize='380' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Right' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='1' DockedWorkingSize='240,180' DockedWindowGroupGuid='852b5298-ad56-4773-829c-7d549eeef486' DockedIndexInWindowGroup='0' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />
  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c47' ContentSize='225' LastFocused='0' DockedContentSize='380' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Right' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='1' DockedWorkingSize='240,180' DockedWindowGroupGuid='852b5298-ad56-4773-829c-7d549eeef486' DockedIndexInWindowGroup='1' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />
  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c48' ContentSize='225' LastFocused='0' DockedContentSize='380' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Right' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='1' DockedWorkingSize='240,180' DockedWindowGroupGuid='852b5298-ad56-4773-829c-7d549eeef486' DockedIndexInWindowGroup='2' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />
  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c49' ContentSize='225' LastFocused='0' DockedContentSize='380' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Right' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='1' DockedWorkingSize='240,180' DockedWindowGroupGuid='852b5298-ad56-4773-829c-7d549eeef486' DockedIndexInWindowGroup='3' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />
  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c50' ContentSize='225' LastFocused='0' DockedContentSize='380' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Right' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='1' DockedWorkingSize='240,180' DockedWindowGroupGuid='852b5298-ad56-4773-829c-7d549eeef486' DockedIndexInWindowGroup='4' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />
  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c51' ContentSize='225' LastFocused='0' DockedContentSize='380' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Right' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='1' DockedWorkingSize='240,180' DockedWindowGroupGuid='852b5298-ad56-4773-829c-7d549eeef486' DockedIndexInWindowGroup='5' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />
  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c52' ContentSize='225' LastFocused='0' DockedContentSize='200' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Bottom' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='1' LastDockContainerIndex='0' DockedWorkingSize='240,180' DockedWindowGroupGuid='55b9c9ad-2f51-4867-8c3c-4ab35af57427' DockedIndexInWindowGroup='0' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />
  <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c53' ContentSize='225' LastFocused='0' DockedContentSize='300' LastOpenDockSituation='Docked' LastFixedDockSituation='Docked' DockedPosition='Bottom' LastFloatingWindowGuid='00000000-0000-0000-0000-000000000000' FloatingLocation='' FloatingSize='250,370' LastDockContainerCount='2' LastDockContainerIndex='1' DockedWorkingSize='240,180' DockedWindowGroupGuid='f066d2f4-48f8-424e-8076-0eb8a642920d' DockedIndexInWindowGroup='0' DockedSplitPath='0' DocumentWorkingSize='240,180' DocumentWindowGroupGuid='00000000-0000-0000-0000-000000000000' DocumentIndexInWindowGroup='0' DocumentSplitPath='0' FloatingWorkingSize='240,180' FloatingWindowGroupGuid='00000000-0000-0000-0000-000000000000' FloatingIndexInWindowGroup='0' FloatingSplitPath='0' />
  <DockedSplitContainer Dock='Left' ContentSize='220' SplitterOrientation='Vertical'>
    <WindowGroup WorkingSize='240,180' Pinned='True' SelectedWindow='5cb1dcfe-988d-4449-8ac2-8fc8766c1c41' Guid='56ddcb11-e28a-4f19-ac11-2e5833b298e9'>
      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c41' />
      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c42' />
      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c43' />
      <Window Guid='2dee41fa-1d32-4c6b-9c5a-41a1f83a32db' />
    </WindowGroup>
  </DockedSplitContainer>
  <DockedSplitContainer Dock='Right' ContentSize='220' SplitterOrientation='Horizontal'>
    <WindowGroup WorkingSize='240,180' Pinned='True' SelectedWindow='5cb1dcfe-988d-4449-8ac2-8fc8766c1c44' Guid='ff977e8c-d078-4647-9b27-db0644b082b3'>
      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c44' />
    </WindowGroup>
    <WindowGroup WorkingSize='240,180' Pinned='True' SelectedWindow='5cb1dcfe-988d-4449-8ac2-8fc8766c1c45' Guid='d24e6234-85e3-4c2c-a65c-a3fde4fc9774'>
      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c45' />
    </WindowGroup>
  </DockedSplitContainer>
  <DockedSplitContainer Dock='Right' ContentSize='380' SplitterOrientation='Horizontal'>
    <WindowGroup WorkingSize='240,180' Pinned='False' SelectedWindow='5cb1dcfe-988d-4449-8ac2-8fc8766c1c46' Guid='852b5298-ad56-4773-829c-7d549eeef486'>
      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c46' />
      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c47' />
      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c48' />
      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c49' />
      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c50' />
      <Window Guid='5cb1dcfe-988d-4449-8ac2-8fc8766c1c51' />
    </WindowGroup>
  </DockedSplitContainer>
</SandDockLayout>";
           // Returns the same text on every call and never reads or changes the settings document.
           return layout;
       }
       /// <summary>
       /// Finds the setting node with the given name
       /// </summary>
       private static XmlNode FindSetting(string elementKey)
       {
           // The "//setting" path searches the whole document whatever the context node, so a
           // setting element at any depth matches, not only the children of Settings.
           foreach (XmlNode node in Configuration.DocumentElement.SelectNodes("//setting"))
           {
               // Exact, case-sensitive match: "layouts" does not find "Layouts". Elements without
               // a name attribute are skipped instead of throwing.
               if (node.Attributes != null && node.Attributes["name"] != null && node.Attributes["name"].Value == elementKey)
               {
                   // The first match in document order wins; if names are duplicated, later
                   // elements are never read or updated.
                   return node;
               }
           }
           // Null tells both callers that the name is absent; SetUserSettings then creates the
           // element.
           return null;
       }
       /// <summary>
       /// Gets the settings Value
       /// </summary>
       public static string GetUserSettings(string elementKey)
       {
           string value = string.Empty;
           // The Configuration getter builds or loads the document on first access, so the lookup
           // below always runs against a loaded document.
           if(Configuration != null)
           {
               XmlNode settingsNode = FindSetting(elementKey);
               if (settingsNode != null)
               {
                   // InnerText is returned as is, with no trimming: the default ColumnNames gives
                   // " Result No.,Checkpoint,Test,Standard Name, Results, Description, Comment"
                   // with its leading space and the spaces after some commas.
                   value = settingsNode.InnerText;
               }
           }
           // A missing name returns string.Empty, the same as a setting that exists but is empty,
           // so callers cannot tell the two apart.
           return value;
       }
       /// <summary>
       /// Sets the settings value for given key
       /// </summary>
       public static void SetUserSettings(string elementKey, string value)
       {
           if (Configuration != null)
           {
               XmlNode settingsNode = FindSetting(elementKey);
               if (settingsNode != null)
               {
                   // Replaces all child content with a single text node; the change lives only in
                   // memory until Save.
                   settingsNode.InnerText = value;
               }
               else
               {
                   settingsNode = Configuration.CreateElement("setting");
                   settingsNode.InnerText = value;
                   // The new element goes under the root's first child, which in the built-in
                   // default is Settings, so it sits beside the other entries. Its attributes are
                   // added afterwards, which is fine because FindSetting only looks at them on a
                   // later call.
                   Configuration.DocumentElement.FirstChild.AppendChild(settingsNode);
                   XmlAttribute attrName = Configuration.CreateAttribute("name");
                   attrName.Value = elementKey;
                   settingsNode.Attributes.Append(attrName);
                   // serializeAs="String" is added to match the form of the default entries.
                   attrName = Configuration.CreateAttribute("serializeAs");
                   attrName.Value = "String";
                   settingsNode.Attributes.Append(attrName);
               }
           }
       }
       /// <summary>
       /// Saves the configuration file
       /// </summary>
       public static void Save()
       {
           // Calling Save before any read still runs the getter, so the default document is built
           // and written out, which creates the file.
           if (Configuration != null)
           {
               // Writes to the same path Configuration loads from. If the folder does not exist
               // this throws, the next line is not reached, and unsaved edits stay cached.
               Configuration.Save(Path.Combine(ConfigPath, configFileName));
           }
           // Clearing the cache makes the next access reload from disk, which now reads the saved
           // file instead of the built-in defaults. ConfigPath stays cached.
           xmlConfig = null;
       }
    }
}
