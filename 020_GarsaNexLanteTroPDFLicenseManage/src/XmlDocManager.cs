/*
 * Extends XmlDocument to remember the file a document came from or was last saved to, so later
 * saves can go back there without a path. Load records the path after parsing, Save(string)
 * records it after writing, and parameterless Save writes to whatever path was last recorded.
 * Before either save writes, it checks that the app domain grants write permission on the target;
 * when it does not, it shows a message box and skips the write. Helpers add child elements that
 * default when missing and append attributes while reporting failure as false instead of throwing.
 */
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using System;
using System.Security;
using System.Security.Permissions;
using System.Windows;
using System.Xml;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    /// This is a help class to manage the XML documents
    /// </summary>
    public class XmlDocManager : XmlDocument
    {
        /// <summary>
        /// Null after the parameterless constructor until Load or Save(string) succeeds; set
        /// directly by the filename constructor without touching the disk.
        /// </summary>
        private string _filename;

        public string Filename
        {
            get
            {
                return this._filename;
            }
        }

        public XmlDocManager()
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlDocManager", "XmlDocManager", "Begin");

            ActionLogger.GetInstance.Log("LicenseManager", "XmlDocManager", "XmlDocManager", "Finish");
        }

        public XmlDocManager(string filename)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlDocManager", "XmlDocManager", "Begin");
            this._filename = filename;
            ActionLogger.GetInstance.Log("LicenseManager", "XmlDocManager", "XmlDocManager", "Finish");
        }

        /// <summary>
        /// The child string serves both as an XPath query and as the new element's name, so it must
        /// be a plain element name for creation to work. An existing node is returned unchanged and
        /// defaultValue is ignored. Example: on a root without Key, EnsureExist(root, "Key", "0")
        /// appends a Key element holding 0 and returns it, and a second call returns that same
        /// node.
        /// </summary>
        public XmlNode EnsureExist(XmlNode Parent, string child, string defaultValue)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlDocManager", "EnsureExist", "Begin");
            XmlNode newitem = Parent.SelectSingleNode(child);

            if (newitem == null)
            {
                newitem = base.CreateNode(XmlNodeType.Element, child, "");
                newitem.InnerText = defaultValue;
                Parent.AppendChild(newitem);
            }
            ActionLogger.GetInstance.Log("LicenseManager", "XmlDocManager", "EnsureExist", "Finish");
            return newitem;
        }

        public override void Save(string filename)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlDocManager", "Save", "Begin");
            // A set holding only write access to this file is a subset of the domain's grant
            // exactly when that write is allowed.
            PermissionSet permSet = new PermissionSet(PermissionState.None);
            permSet.AddPermission(new FileIOPermission(FileIOPermissionAccess.Write, filename));
            bool hasPermission = permSet.IsSubsetOf(AppDomain.CurrentDomain.PermissionSet);

            if (!hasPermission)
            {
                //prompt user
                object[] parameters = { filename };
                // The filename is formatted into the message template, so the user sees which path
                // could not be written.
                string formatString = Messages.MSG_FOLDER_PERMISSION;
                MessageBox.Show(
                    string.Format(formatString, parameters),
                    Messages.CommonLook_Global_Access,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
            }
            else
            {
                base.Save(filename);
                // Recorded only after the write, so a denied or failed save keeps the previous
                // target for later Save calls.
                this._filename = filename;
                ActionLogger.GetInstance.Log("LicenseManager", "XmlDocManager", "Save", "Finish");
            }
        }

        /// <summary>
        /// Returns false when permission is denied and true after a write. Any other exception,
        /// from the check or the write, is rethrown as a plain Exception carrying only the inner
        /// message text.
        /// </summary>
        public bool Save()
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlDocManager", "Save", "Begin");
            try
            {
                PermissionSet permSet = new PermissionSet(PermissionState.None);
                permSet.AddPermission(new FileIOPermission(FileIOPermissionAccess.Write, this._filename));
                bool hasPermission = permSet.IsSubsetOf(AppDomain.CurrentDomain.PermissionSet);

                if (!hasPermission)
                {
                    //prompt user
                    object[] parameters = { this._filename };
                    string formatString = Messages.MSG_FOLDER_PERMISSION;
                    MessageBox.Show(
                        string.Format(formatString, parameters),
                        Messages.CommonLook_Global_Access,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    ActionLogger.GetInstance.Log("LicenseManager", "XmlDocManager", "Save", "Finish");
                    return false;
                }
                base.Save(this._filename);
            }
            catch (Exception ex)
            {
                // Let the caller know the save failed.
                throw new Exception("Error saving XML data.\n\n" + ex.Message);
            }
            ActionLogger.GetInstance.Log("LicenseManager", "XmlDocManager", "Save", "Finish");
            return true;
        }

        public override void Load(string filename)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlDocManager", "Load", "Begin");
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are parsed, but with no resolver set, no external DTD or entity files are
            // fetched during the load.
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(filename, settings))
            {
                base.Load(reader);
            }
            // Set only after a successful parse, so a load that throws leaves the previous
            // filename in place.
            this._filename = filename;
            ActionLogger.GetInstance.Log("LicenseManager", "XmlDocManager", "Load", "Finish");
        }

        public bool AddAttribute(XmlNode node, string name, string value)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlDocManager", "AddAttribute", "Begin");
            try
            {
                XmlAttribute newAttribute = base.CreateAttribute(name);
                newAttribute.Value = value;
                // When the node already has an attribute of that name, Append replaces it rather
                // than adding a duplicate. Nodes without an attribute collection make this throw,
                // which the catch turns into false.
                node.Attributes.Append(newAttribute);
            }
            catch (Exception ex)
            {
                // Only an AccessViolationException is shown to the user; every other failure is
                // silent apart from the false result.
                if (ex is AccessViolationException)
                    MessageBox.Show(
                        ex.Message,
                        Messages.CommonLook_Global_Access,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                ActionLogger.GetInstance.Log("LicenseManager", "XmlDocManager", "AddAttribute", "Finish");
                return false;
            }
            ActionLogger.GetInstance.Log("LicenseManager", "XmlDocManager", "AddAttribute", "Finish");
            return true;
        }
    }
}
