/*
 * Reads hardware and network identifiers through WMI for the license manager. Each public getter
 * except GetIPAddress calls one of two private GetIdentifier overloads. These enumerate the
 * instances of a WMI class and return the first non-null value of a property, or null after
 * logging any exception. Each getter then applies its own fallback for an empty or failed result:
 * "0" for processor, disk and MAC, and null for BIOS and motherboard. GetIPAddress runs its own
 * WQL query instead. No state is kept between calls, and each method writes Begin and Finish
 * entries to the shared action logger.
 */
using System;
using System.Management;
using System.Diagnostics;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    public class HardwareInfo
    {
        #region Private method

        /// <summary>
        /// GetIdentifier
        /// </summary>
        /// <param name="sWmiClass"></param>
        /// <param name="sWmiProperty"></param>
        /// <param name="sWmiMustBeTrue"></param>
        /// <returns></returns>
        private string GetIdentifier(string sWmiClass, string sWmiProperty, string sWmiMustBeTrue)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetIdentifier", "Begin");
            // Starts empty, so a class whose instances give no usable value returns "", which
            // callers can tell apart from the null returned when WMI throws.
            string sRetVal = "";
            try
            {
                // An unknown class or property name makes the enumeration or the indexer throw a
                // ManagementException, and the catch below turns that into a null result.
                ManagementClass mgmtClass = new ManagementClass(sWmiClass);
                var blockCollection = mgmtClass.GetInstances();
                foreach (ManagementObject currObject in blockCollection)
                {
                    // An instance counts only when its flag property reads exactly "True" and the
                    // wanted property is non-null. A null flag makes ToString throw, which ends
                    // the whole search with null. Example: for two adapters with IPEnabled False
                    // then True, the second adapter's value is returned.
                    if (currObject[sWmiMustBeTrue].ToString() == "True" && sRetVal == "" && currObject[sWmiProperty] != null)
                    {
                        sRetVal = currObject[sWmiProperty].ToString();
                        // Stops at the first match, so with several instances the result follows
                        // WMI enumeration order.
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetIdentifier", exp.Message + Environment.NewLine + exp.StackTrace);
                // Null marks failure, and each getter tests for it alongside the empty string.
                sRetVal = null;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetIdentifier", "Finish");
            return sRetVal;
        }
        
        /// <summary>
        /// GetIdentifier
        /// </summary>
        /// <param name="sWmiClass"></param>
        /// <param name="sWmiProperty"></param>
        /// <returns></returns>
        private string GetIdentifier(string sWmiClass, string sWmiProperty)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetIdentifier", "Begin");
            string sRetVal = "";
            try
            {
                ManagementClass mgmtClass = new ManagementClass(sWmiClass);
                var blockCollection = mgmtClass.GetInstances();
                foreach (ManagementObject currObject in blockCollection)
                {
                    // Same search as the flagged overload but without a filter: the first instance
                    // whose property is non-null wins, even when that value is an empty string.
                    if (sRetVal == "" && currObject[sWmiProperty] != null)
                    {
                        sRetVal = currObject[sWmiProperty].ToString();
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetIdentifier", exp.Message + Environment.NewLine + exp.StackTrace);
                sRetVal = null;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetIdentifier", "Finish");
            return sRetVal;
        }
        #endregion
        /// <summary>
        /// GetProcessorID
        /// </summary>
        /// <returns></returns>
        public string GetProcessorID()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetProcessorID", "Begin");
            // UniqueId is read first, and ProcessorId serves as a second source only when UniqueId
            // gives null or "".
            string processorID = GetIdentifier("Win32_Processor", "UniqueId");

            if (processorID == null || processorID == "")
            {
                processorID = GetIdentifier("Win32_Processor", "ProcessorId");
            }
            // Whitespace-only text also counts as missing here, so a processor with neither
            // property set yields "0".
            if (string.IsNullOrWhiteSpace(processorID))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetProcessorID", "Finish");
                return "0";
            }
            else
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetProcessorID", "Finish");
                return processorID;
            }
        }

        /// <summary>
        /// GetBiosID
        /// </summary>
        /// <returns></returns>
        public string GetBiosID()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetBiosID", "Begin");

            // IdentificationCode and SerialNumber must both be non-empty, and the serial number is
            // queried only after the code is found. If either is missing, the result is null.
            string biosID = GetIdentifier("Win32_BIOS", "IdentificationCode");

            if (biosID == null || biosID == "")
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetBiosID", "Finish");
                return null;
            }
            else
            {
                string sSerialNumber = GetIdentifier("Win32_BIOS", "SerialNumber");
                if (sSerialNumber == null || sSerialNumber == "")
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetBiosID", "Finish");
                    return null;
                }
                LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetBiosID", "Finish");
                // Plain concatenation with no separator: code "AB" and serial "123" give "AB123".
                return biosID + sSerialNumber;
            }
        }

        /// <summary>
        /// GetDiskID
        /// </summary>
        /// <returns></returns>
        public string GetDiskID()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetDiskID", "Begin");

            // Takes the Signature of the first drive that has a non-null value. A failed query, an
            // empty value or a whitespace value all give "0".
            string diskID = GetIdentifier("Win32_DiskDrive", "Signature");

            if (string.IsNullOrWhiteSpace(diskID))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetDiskID", "Finish");
                return "0";
            }
            else
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetDiskID", "Finish");
                return diskID;
            }
        }

        /// <summary>
        /// GetMotherboardID
        /// </summary>
        /// <returns></returns>
        public string GetMotherboardID()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetMotherboardID", "Begin");

            string motherboardID = GetIdentifier("Win32_BaseBoard", "SerialNumber");

            // Only the empty string is mapped here, but a WMI failure already yields null, so both
            // cases return null. Whitespace passes through unchanged.
            if (motherboardID == "")
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetMotherboardID", "Finish");
                return null;
            }
            else
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetMotherboardID", "Finish");
                return motherboardID;
            }
        }

        /// <summary>
        /// GetMacID
        /// </summary>
        /// <returns></returns>
        public string GetMacID()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetMacID", "Begin");
            // Only adapter configurations whose IPEnabled reads True are searched, and the first
            // with a MAC address wins. If there is none, the result is "0".
            string macID = GetIdentifier("Win32_NetworkAdapterConfiguration", "MACAddress", "IPEnabled");

            if (string.IsNullOrWhiteSpace(macID))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetMacID", "Finish");
                return "0";
            }
            else
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetMacID", "Finish");
                return macID;
            }
        }

        /// <summary>
        /// GetIPAddress
        /// </summary>
        /// <returns></returns>
        public string GetIPAddress(bool isIp6)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetIPAddress", "Begin");
            string strRetVal = null;

            // The adapter filter sits in the WQL query itself rather than in GetIdentifier. There
            // is no catch here, so WMI errors reach the caller.
            ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'TRUE'");
            ManagementObjectCollection queryCollection = query.Get();
            if (queryCollection != null)
            {
                foreach (var mo in queryCollection)
                {
                    // Each enabled adapter may list several addresses in its IPAddress array.
                    string[] addresses = (string[])mo["IPAddress"];
                    if (addresses.Length > 0)
                    {
                        // The adapter's first listed address is kept as the default result.
                        strRetVal = addresses[0].ToString();
                        if (isIp6)
                        {
                            for (int i = 0; i < addresses.Length; i++)
                            {
                                // With isIp6 set, the first address whose text contains "::" is
                                // returned at once. An address counts as IPv6 only through this
                                // text test.
                                if (addresses[i].Contains("::"))
                                {
                                    LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetIPAddress", "Finish");
                                    return addresses[i].ToString();
                                }
                            }
                        }
                    }
                    // Stops after the first adapter that listed any address. With isIp6 set and no
                    // "::" address on that adapter, its first address is returned and later
                    // adapters are not searched. If no adapter has any address, the result is
                    // null.
                    if (!string.IsNullOrEmpty(strRetVal)) { break; }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "HardwareInfo", "GetIPAddress", "Finish");
            return strRetVal;
        }
    }
}
