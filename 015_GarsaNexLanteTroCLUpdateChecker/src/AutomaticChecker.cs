/*
 * Decides whether the PDF product and the validator are installed, by probing local-machine
 * registry keys for a ConfigurationPath value. It also decides whether each one has automatic
 * updating turned on, by reading a Setting.xml under the common application data folder. The
 * static PDFBuildNo links the two PDF checks: CheckPDFInstalled sets it, and
 * CheckPDFAutomaticUpdate reads it to pick the settings folder, so the install check has to run
 * first. Each method returns false when a key, value or file is missing.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Permissions;

using Microsoft.Win32;

using LoggerLibrary;
using GarsaNex.LanteTro.PDF.LicenseManager;

namespace GarsaNex.LanteTro.CLUpdateChecker {
  public static class AutomaticChecker {
    /// <summary>
    /// Set by CheckPDFInstalled: 13 when the "LanteTro PDF" key is found, 12 when only the
    /// "LanteTro GlobalAccess" key is found, otherwise left unchanged.
    /// </summary>
    public static int PDFBuildNo = 0;
    /// <summary>
    /// Tries the newer key first and falls back to the older one only when the newer key is absent
    /// or has no ConfigurationPath value. A key that exists without that value counts as not
    /// installed.
    /// </summary>
    public static bool CheckPDFInstalled() {
      ActionLogger.GetInstance.Log("CLUpdateChecker", "AutomaticChecker", "CheckPDFInstalled", "Begin");
      bool isInstalled = false;

      // RegistryView.Default follows the process bitness, so a 32-bit process reads the 32-bit
      // registry view on 64-bit Windows.
      RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
      string subKeyName = @"SOFTWARE\GarsaNex\LanteTro PDF\";
      RegistryKey subKey = root.OpenSubKey(subKeyName);
      if (subKey != null && subKey.GetValue("ConfigurationPath") != null) {
        PDFBuildNo = 13;
        isInstalled = true;
      }
      else {
        subKeyName = @"SOFTWARE\GarsaNex\LanteTro GlobalAccess\";
        subKey = root.OpenSubKey(subKeyName);
        if (subKey != null && subKey.GetValue("ConfigurationPath") != null) {
          PDFBuildNo = 12;
          isInstalled = true;          
        }
      }
      ActionLogger.GetInstance.Log("CLUpdateChecker", "AutomaticChecker", "CheckPDFInstalled", "Finish");
      return isInstalled;
    }

    public static bool CheckValidatorInstalled() {
      ActionLogger.GetInstance.Log("CLUpdateChecker", "AutomaticChecker", "CheckValidatorInstalled", "Begin");
      bool isInstalled = false;

      RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
      string subKeyName = @"SOFTWARE\GarsaNex\LanteTro PDF Validator\";
      RegistryKey subKey = root.OpenSubKey(subKeyName);
      if (subKey != null && subKey.GetValue("ConfigurationPath") != null) 
        isInstalled = true;

      ActionLogger.GetInstance.Log("CLUpdateChecker", "AutomaticChecker", "CheckValidatorInstalled", "Finish");
      return isInstalled;
    }

    public static bool CheckPDFAutomaticUpdate() {
      ActionLogger.GetInstance.Log("CLUpdateChecker", "AutomaticChecker", "CheckPDFAutomaticUpdate", "Begin");
      bool automaticUpdate = false;
      XmlSettingDocument xmlSettingsDocument = null;

      string settingPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
      // Adds a trailing separator so the folder names can be appended directly; for example,
      // C:\ProgramData becomes C:\ProgramData\.
      if (!settingPath.EndsWith("\\")) settingPath += "\\";
      string fullPath = string.Empty;
      // A build number of 13 selects the newer folder. A value of 12, or the initial 0 when
      // CheckPDFInstalled has not run or found nothing, selects the older folder.
      if (PDFBuildNo >= 13)
        fullPath = settingPath + "GarsaNex\\LanteTro PDF\\";
      else
        fullPath = settingPath + "GarsaNex\\LanteTro GlobalAccess\\";
      
      fullPath += "Setting.xml";
      if (!string.IsNullOrWhiteSpace(fullPath) && File.Exists(fullPath)) {
        xmlSettingsDocument = new XmlSettingDocument("LanteTroPDF", fullPath);
        string update = string.Empty;
        xmlSettingsDocument.GetAutomaticUpdate(out update);
        // TryParse accepts only true or false, ignoring case and surrounding whitespace; any other
        // text leaves automaticUpdate false.
        Boolean.TryParse(update, out automaticUpdate);
      }

      ActionLogger.GetInstance.Log("CLUpdateChecker", "AutomaticChecker", "CheckPDFAutomaticUpdate", "Finish");
      return automaticUpdate;
    }

    public static bool CheckValidatorAutomaticUpdate() {
      ActionLogger.GetInstance.Log("CLUpdateChecker", "AutomaticChecker", "CheckValidatorAutomaticUpdate", "Begin");
      XmlSettingDocument xmlSettingsDocument = null;
      bool automaticUpdate = false;

      string settingPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
      if (!settingPath.EndsWith("\\")) settingPath += "\\";
      // Uses the same lookup as CheckPDFAutomaticUpdate, but with one fixed folder, so it does not
      // depend on PDFBuildNo.
      string fullPath = settingPath + "GarsaNex\\LanteTro PDF Validator\\";
      
      fullPath += "Setting.xml";
      if (!string.IsNullOrWhiteSpace(fullPath) && File.Exists(fullPath)) {
        xmlSettingsDocument = new XmlSettingDocument("LanteTroPDF", fullPath);
        string update = string.Empty;
        xmlSettingsDocument.GetAutomaticUpdate(out update);
        Boolean.TryParse(update, out automaticUpdate);
      }

      ActionLogger.GetInstance.Log("CLUpdateChecker", "AutomaticChecker", "CheckValidatorAutomaticUpdate", "Finish");
      return automaticUpdate;
    }
  }
}
