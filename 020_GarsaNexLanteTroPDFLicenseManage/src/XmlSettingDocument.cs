/*
 * Reads and writes single text values in one XML settings file, each found by an XPath made of
 * "/", the product title and a fixed path such as "/Licensing/Port". The public getters go through
 * GetSettingKey and the setters through SetSettingNodeValue. Both reach the file only through the
 * lazily loaded XmlSetting property, which opens the file at FileName on first use. Each write
 * saves the whole document at once, so there is no separate save step. If the file is missing, a
 * warning box appears, reads return false and writes change nothing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

using System.IO;
using System.Windows;

using GarsaNex.LanteTro.PDF.SataLiteResources;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    public class XmlSettingDocument
    {
        /// <summary>
        /// Stays null until XmlSetting finds the file. Once it is set it is reused and never
        /// reloaded, so changes made to the file by anything else after the first load are not
        /// seen.
        /// </summary>
        XmlDocManager _xmlDocument = null;
        /// <summary>
        /// The path passed to the constructor. If it is null or empty, FileName puts the default
        /// path here the first time it is read.
        /// </summary>
        string _fileName;
        /// <summary>
        /// Must match the root element's name, because every XPath here is absolute and starts with
        /// "/" plus this value. With title "Prod", the key lives at "/Prod/Licensing/Key"; with any
        /// other root name, lookups find nothing.
        /// </summary>
        string _productTitle;

        public string FileName
        {
            get
            {
                // The default path is built once and cached; a path passed to the constructor is
                // used as given. For example, "C:\ProgramData" becomes
                // "C:\ProgramData\GarsaNex\LanteTro PDF\Setting.xml".
                if (string.IsNullOrEmpty(_fileName))
                {
                    // CommonApplicationData is the machine-wide data folder, so every user of the
                    // machine shares this one settings file.
                    string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    // Adds the separator only when it is missing, so the folder and the suffix
                    // join without a doubled or missing backslash.
                    if (!path.EndsWith(@"\")) path += @"\";
                    path += @"GarsaNex\LanteTro PDF\";
                    _fileName = path + "Setting.xml";
                }
                return _fileName;
            }
        }

        /// <summary>
        /// Returns null while the file is absent. Because the null is not stored, each access
        /// checks the disk again and shows the warning again, and the file is picked up as soon as
        /// it appears.
        /// </summary>
        public XmlDocManager XmlSetting
        {
            get
            {
                if (_xmlDocument == null)
                {
                    if (!string.IsNullOrEmpty(FileName))
                    {

                        if (File.Exists(FileName))
                        {
                            _xmlDocument = new XmlDocManager();
                            _xmlDocument.Load(FileName);
                        }
                        else
                            System.Windows.MessageBox.Show(
                                string.Format(Messages.ERROR_VALIDATE_COMMONLOOKPDF, FileName),
                                Messages.CommonLook_Global_Access,
                                MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }

                return _xmlDocument;
            }
        }

        /// <summary>
        /// Only stores the two values. The file is first touched on the first read or write, so a
        /// bad path or title only shows up then.
        /// </summary>
        public XmlSettingDocument(string productTitle, string fileName)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "XmlSettingDocument", "Begin");
            _productTitle = productTitle;
            _fileName = fileName;
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "XmlSettingDocument", "Finish");
        }

        #region "Administrator"
        /// <summary>
        /// Each setter in this region writes one node under the root. Most have a matching getter
        /// in the Getters region that uses the same XPath.
        /// </summary>
        public void SetProductKey(string productKey)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetProductKey", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/Key";
            SetSettingNodeValue(nodeName, productKey);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetProductKey", "Finish");
        }
        public void SetOldProductKey(string productKey)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetOldProductKey", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/OldKey";
            SetSettingNodeValue(nodeName, productKey);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetOldProductKey", "Finish");
        }
        /// <summary>
        /// The node sits directly under the root, not under Licensing. The number is stored as its
        /// decimal text, for example 30 becomes "30".
        /// </summary>
        public void SetNumOfActiveMinutes(int Minutes)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetOldProductKey", "Begin");
            string nodeName = "/" + _productTitle + "/NxOxM";
            SetSettingNodeValue(nodeName, Minutes.ToString());
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetOldProductKey", "Finish");
        }
        /// <summary>
        /// The return value only tells whether the node had non-empty text, not whether it parsed.
        /// "abc" returns true with value 0. A missing node returns false with value 0, since
        /// TryParse on null fails and sets 0.
        /// </summary>
        public bool GetNumOfActiveMinutes(out int value)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetProductKey", "Begin");
            value = 0;
            string strValue = string.Empty;
            string nodeName = "/" + _productTitle + "/NxOxM";
            bool result = GetSettingKey(nodeName, out strValue);
            if (strValue!= string.Empty) int.TryParse(strValue, out value);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetProductKey", "Finish");
            return result;
        }


        public void SetProductVersion(string productVersion)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetProductVersion", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/ProductVersion";
            SetSettingNodeValue(nodeName, productVersion);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetProductVersion", "Finish");
        }

        public void SetActivationKey(string activationKey)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetActivationKey", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/ActivationKey";
            SetSettingNodeValue(nodeName, activationKey);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetActivationKey", "Finish");
        }

        public void SetActivationPeriod(string activationPeriod)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetActivationPeriod", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/APD";
            SetSettingNodeValue(nodeName, activationPeriod);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetActivationPeriod", "Finish");
        }

        public void SetServerAddress(string server)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetServerAddress", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/Server";
            SetSettingNodeValue(nodeName, server);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetServerAddress", "Finish");
        }

        public void SetClientName(string clientName)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetClientName", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/ClientName";
            SetSettingNodeValue(nodeName, clientName);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetClientName", "Finish");
        }

        public void SetPort(string port)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetPort", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/Port";
            SetSettingNodeValue(nodeName, port);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetPort", "Finish");
        }

        public void SetSecurity(string security)
        {
            string nodeName = "/" + _productTitle + "/Licensing/Security";
            SetSettingNodeValue(nodeName, security);
        }

        /// <summary>
        /// Pairs with GetUpdateURL, which reads the same Licensing/UpdateURL node.
        /// </summary>
        public void SetUpdateURL(string updateURL)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetUpdateURL", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/UpdateURL";
            SetSettingNodeValue(nodeName, updateURL);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetUpdateURL", "Finish");
        }

        public void SeAutomaticUpdate(string update)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SeAutomaticUpdate", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/AutomaticUpdate";
            SetSettingNodeValue(nodeName, update);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SeAutomaticUpdate", "Finish");
        }

        public void SetVersion(string version)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetVersion", "Begin");
            // The XPath selects the first Update element, so with several Update entries only the
            // first one's Version is changed. When Version is missing, only that last element is
            // added; the Update parent must already resolve.
            string nodeName = "/" + _productTitle + "/UpdateHistory/Update/Version";
            SetSettingNodeValue(nodeName, version);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetVersion", "Finish");
        }

        public void SetBuildNum(string buildNum)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetBuildNum", "Begin");
            string nodeName = "/" + _productTitle + "/UpdateHistory/Update/BuildNumber";
            SetSettingNodeValue(nodeName, buildNum);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetBuildNum", "Finish");
        }

        public void SetDate(string date)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetDate", "Begin");
            string nodeName = "/" + _productTitle + "/UpdateHistory/Update/Date";
            SetSettingNodeValue(nodeName, date);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetDate", "Finish");
        }

        public void SetDescription(string description)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetDescription", "Begin");
            string nodeName = "/" + _productTitle + "/UpdateHistory/Update/Description";
            SetSettingNodeValue(nodeName, description);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetDescription", "Finish");
        }

        /// <summary>
        /// Unlike GetVersion, this reads every matching Version node and keeps the last one in
        /// document order. With Update entries "1.0" then "2.0" it returns "2.0", while GetVersion
        /// returns "1.0". It returns an empty string when there are none.
        /// </summary>
        public string GetCurrentVersion()
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetCurrentVersion", "Begin");
            XmlNodeList xnList = XmlSetting.DocumentElement.SelectNodes("/" + _productTitle + "/UpdateHistory/Update/Version");
            string version = string.Empty;

            foreach (XmlNode xn in xnList)
            {
                version = xn.InnerText;
            }
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetCurrentVersion", "Finish");
            return version;
        }

        /// <summary>
        /// Reads the first Update entry's Version through GetSettingKey, so an empty node gives
        /// false even though the node exists.
        /// </summary>
        public bool GetVersion(out string version)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetVersion", "Begin");
            string nodeName = "/" + _productTitle + "/UpdateHistory/Update/Version";
            bool returnValue = GetSettingKey(nodeName, out version);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetVersion", "Finish");
            return returnValue;
        }

        public bool GetBuildNum(out string buildNum)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetBuildNum", "Begin");
            string nodeName = "/" + _productTitle + "/UpdateHistory/Update/BuildNumber";
            bool returnValue = GetSettingKey(nodeName, out buildNum);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetBuildNum", "Finish");
            return returnValue;
        }

        public bool GetDate(out string date)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetDate", "Begin");
            string nodeName = "/" + _productTitle + "/UpdateHistory/Update/Date";
            bool returnValue = GetSettingKey(nodeName, out date);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetDate", "Finish");
            return returnValue;
        }

        public bool GetDescription(out string description)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetDescription", "Begin");
            string nodeName = "/" + _productTitle + "/UpdateHistory/Update/Description";
            bool returnValue = GetSettingKey(nodeName, out description);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetDescription", "Finish");
            return returnValue;
        }

        #endregion

        #region "Getters"
        public bool GetProductKey(out string value)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetProductKey", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/Key";
            bool returnValue = GetSettingKey(nodeName, out value);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetProductKey", "Finish");
            return returnValue;
        }

        /// <summary>
        /// Works as a one-time flag. When the node holds exactly "True", it is overwritten with
        /// "False" and saved, so the next call returns false. The result still comes from the value
        /// read before the reset, so this call returns true.
        /// </summary>
        public bool IsJustActivated()
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "IsJustActivated", "Begin");
            string value;
            string nodeName = "/" + _productTitle + "/Licensing/JustActivated";
            bool gotValue = GetSettingKey(nodeName, out value);
            if (gotValue && value == bool.TrueString)
                SetSettingNodeValue(nodeName, bool.FalseString);
            // bool.Parse ignores case, but the reset above compares exactly with "True". So "true"
            // returns true here and is left unchanged in the file.
            bool result = gotValue && bool.Parse(value);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "IsJustActivated", "Finish");
            return result;
        }

        public bool GetOldProductKey(out string value)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetOldProductKey", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/OldKey";
            bool returnValue = GetSettingKey(nodeName, out value);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetOldProductKey", "Finish");
            return returnValue;
        }
        public bool GetProductVersion(out string value)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetProductVersion", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/ProductVersion";
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetProductVersion", "Finish");
            return GetSettingKey(nodeName, out value);
        }

        public bool GetActivationKey(out string value)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetActivationKey", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/ActivationKey";
            bool returnValue = GetSettingKey(nodeName, out value);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetActivationKey", "Finish");
            return returnValue;
        }
        /// <summary>
        /// Reads the same Licensing/APD node that SetActivationPeriod writes.
        /// </summary>
        public bool GetActivationPeriod(out string value)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetActivationKey", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/APD";
            bool returnValue = GetSettingKey(nodeName, out value);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetActivationKey", "Finish");
            return returnValue;
        }

        public bool GetServerAddress(out string value)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetServerAddress", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/Server";
            bool returnValue = GetSettingKey(nodeName, out value);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetServerAddress", "Finish");
            return returnValue;
        }

        public bool GetClientName(out string value)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetClientName", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/ClientName";
            bool returnValue = GetSettingKey(nodeName, out value);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetClientName", "Finish");
            return returnValue;
        }

        /// <summary>
        /// Returns true only when the text parses as an int. The out value is always the raw text:
        /// "8080" gives true and "8080", while "80a" gives false but still hands back "80a".
        /// </summary>
        public bool GetPort(out string value)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetPort", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/Port";
            bool returnValue = GetSettingKey(nodeName, out value);
            if (returnValue)
            {
                int iPort;
                returnValue = int.TryParse(value, out iPort);
            }
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetPort", "Finish");
            return returnValue;
        }

        /// <summary>
        /// Like SetSecurity, this does no Begin and Finish logging, unlike the other accessors.
        /// </summary>
        public bool GetSecurity(out string value)
        {
            string nodeName = "/" + _productTitle + "/Licensing/Security";
            bool returnValue = GetSettingKey(nodeName, out value);
            return returnValue;
        }

        public bool GetUpdateURL(out string value)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetUpdateURL", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/UpdateURL";
            bool returnValue = GetSettingKey(nodeName, out value);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetUpdateURL", "Finish");
            return returnValue;
        }

        public bool GetAutomaticUpdate(out string value)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetAutomaticUpdate", "Begin");
            string nodeName = "/" + _productTitle + "/Licensing/AutomaticUpdate";
            bool returnValue = GetSettingKey(nodeName, out value);
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetAutomaticUpdate", "Finish");
            return returnValue;
        }

        #endregion

        /// <summary>
        /// Public, so callers can read any XPath under the root. The first matching node wins.
        /// value is null when the file or node is missing, and "" for an empty node; both give
        /// false. InnerText joins the text of all descendants, so a node with child elements
        /// returns their text run together.
        /// </summary>
        public bool GetSettingKey(string xPath, out string value)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetSettingKey", "Begin");
            bool returnValue = false;
            value = null;

            if (XmlSetting != null)
            {
                XmlNode xmlNode = XmlSetting.DocumentElement.SelectSingleNode(xPath);
                if (xmlNode != null)
                {
                    value = xmlNode.InnerText;
                    returnValue = !(string.IsNullOrEmpty(value));
                }
            }

            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "GetSettingKey", "Finish");
            return returnValue;
        }

        /// <summary>
        /// There are two paths. An existing node gets its text replaced and the file is saved. A
        /// missing node is added as a child of its parent path, and the file is saved only when
        /// EnsureExist returns a node.
        /// </summary>
        private void SetSettingNodeValue(string xPath, string value)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetSettingNodeValue", "Begin");
            if (XmlSetting != null)
            {
                XmlNode xmlNode = XmlSetting.DocumentElement.SelectSingleNode(xPath);

                if (xmlNode != null)
                {
                    // Setting InnerText replaces any child elements of the node with a single text
                    // value.
                    xmlNode.InnerText = value;
                    // Writes the whole document back to FileName each time, so several setters in
                    // a row rewrite the file once per call.
                    XmlSetting.Save(FileName);
                }
                else
                {
                    // Splitting "/Prod/Licensing/Port" gives "", "Prod", "Licensing", "Port". The
                    // last part becomes the new element's name.
                    string[] aKeys = xPath.Split(new char[] { '/' });

                    if (aKeys != null && aKeys.Length > 0)
                    {
                        string sLastKey = aKeys[aKeys.Length - 1];
                        // Cuts off the last part and its slash: the length is 20, minus 4 for
                        // "Port", minus 1, giving 15, which keeps "/Prod/Licensing".
                        string parentPath = xPath.Remove(xPath.Length - sLastKey.Length - 1);
                        XmlNode xmlParent = XmlSetting.DocumentElement.SelectSingleNode(parentPath);
                        // Only the last path segment is handed over for creation; no intermediate
                        // elements are made here. Whatever the parent lookup found, including
                        // null, is passed on as is.
                        XmlNode newNode = XmlSetting.EnsureExist(xmlParent, sLastKey, value);
                        if (newNode != null)
                        {
                            XmlSetting.Save(FileName);
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("LicenseManager", "XmlSettingDocument", "SetSettingNodeValue", "Finish");
        }
    }

}
