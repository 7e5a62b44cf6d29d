/*
 * Produces hashed hardware identifiers and the checksum helpers used to validate keys. Initialize
 * either splits a 42-character system-information string into three 14-character parts, or queries
 * the processor, disk and MAC identifiers when that string is missing or has another length.
 * Queried values are reduced with the 14-character checksum and kept in static properties, and
 * values already set are not queried again. The processor query runs on a background task while
 * the disk and MAC lookups run on the calling thread. The task is awaited before its result is
 * hashed.
 */
using System;
using System.Text;
using System.IO;
using System.Management;
using System.Windows;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Globalization;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    public static class Utilities
    {

        #region "Private Variable"

        /// <summary>
        /// Its ASCII bytes serve as the AES IV, which must be 16 bytes long.
        /// </summary>
        private const string initVector = "pemgail9uzpgzl88";

        /// <summary>
        /// Key size in bits; dividing by 8 gives the 32-byte key requested from the pass phrase.
        /// </summary>
        private const int keysize = 256;
        #endregion

        /// <summary>
        ///  Initialize CPU ID, Hard Disk ID and Mac Address.
        /// </summary>
        /// <param name="systemInfo"></param>
        public static void Initialize(string systemInfo)
        {
            // Any length other than exactly 42, including null or empty, triggers the hardware
            // lookup.
            if (string.IsNullOrEmpty(systemInfo) || !(systemInfo.Length == 42))
            {
                HardwareInfo hwInfo = new HardwareInfo();

                Task task = null;

                // Only missing values are looked up, so repeated calls keep the values from the
                // first.
                if (string.IsNullOrEmpty(ProcessorId))
                {
                    task = Task.Factory.StartNew(() =>
                    {
                        ProcessorId = hwInfo.GetProcessorID();
                    });
                }

                if (string.IsNullOrEmpty(DiskId))
                {
                    DiskId = hwInfo.GetDiskID();
                    if (DiskId != null)
                    {
                        DiskId = GetChecksum(DiskId);
                    }
                }

                if (string.IsNullOrEmpty(Mac))
                {
                    Mac = hwInfo.GetMacID();
                    if (Mac != null)
                    {
                        Mac = Mac.Replace(":", "");
                        // The hex digits are turned into a decimal string before hashing; e.g.
                        // "00:00:00:00:01:0A" becomes "00000000010A", then "266".
                        Mac = Convert.ToString(long.Parse(Mac, System.Globalization.NumberStyles.HexNumber));
                        Mac = GetChecksum(Mac);
                    }                   
                }

                // The background task must finish before ProcessorId is read and hashed below.
                if (task != null && !task.IsCompleted)
                {
                    task.Wait();
                }

                if (ProcessorId != null)
                {
                    // Hashed only after the wait, because the task stores the raw ID.
                    ProcessorId = GetChecksum(ProcessorId);
                }
            }
            else
            {
                // Parts are taken as given and not hashed; e.g. characters 0–13 become
                // ProcessorId, 14–27 DiskId and 28–41 Mac.
                ProcessorId = systemInfo.Substring(0, 14);
                DiskId = systemInfo.Substring(14, 14);
                Mac = systemInfo.Substring(28, 14);
            }
        }

        /// <summary>
        /// Gets or sets the CPUID.
        /// </summary>
        /// <value>
        /// The CPUID.
        /// </value>
        public static string ProcessorId
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Disk ID.
        /// </summary>
        /// <value>
        /// The Disk ID.
        /// </value>
        public static string DiskId
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Mac Address.
        /// </summary>
        /// <value>
        /// The Mac Address.
        /// </value>
        public static string Mac
        {
            get; 
            private set;
        }

        /// <summary>
        /// Gets the Sub string of checksum.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        internal static string GetChecksum(string data, int length)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "Utilities", "GetChecksum", "Begin");
            string obtainedValue;
            long sum = 0;

            for (int index = 0; index < data.Length; index++)
            {
                // Weighted sum of character codes with weights starting at 2; e.g. "AB" gives 65*2
                // + 66*3 = 328.
                sum += data[index] * (index + 2);
            }

            obtainedValue = Convert.ToString(sum);
            // Keeps the last length digits, or the whole number when it is shorter; for "AB" with
            // length 5 the result is "328".
            var returnvalue = obtainedValue.Length < length ? obtainedValue : obtainedValue.Substring(obtainedValue.Length - length);
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "Utilities", "GetChecksum", "Finish");
            return returnvalue;
        }

        /// <summary>
        /// Get the Checksum of specified string.
        /// </summary>
        /// <param name="sStr"></param>
        /// <returns></returns>
        private static string GetChecksum(string sStr)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "Utilities", "GetChecksum", "Begin");
            if (sStr == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "Utilities", "GetChecksum", "Finish");
                // Null input yields an empty string instead of null.
                return "";
            }
            int ilen = sStr.Length;
            // Seeded from the length times a large constant. Each pass also adds lNum to itself,
            // so the value grows fast and wraps in the default unchecked context.
            long lNum = ilen * 12345678901234;

            for (int i = 1; i < ilen - 1; i++)
            {
                // sStr[i] / i is integer division of the character code by i.
                lNum += sStr[i - 1] * sStr[i + 1] + i * sStr[i] + sStr[i] / i * sStr[ilen - i] * ilen + lNum;
            }
            lNum += ilen;

            string sRet = Convert.ToString(Math.Abs(lNum));
            for (int i = 0; i < (14 - sRet.Length); i++) sRet = "0" + sRet;
            // The leading digits are kept, not the trailing ones.
            sRet = sRet.Substring(0, 14);
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "Utilities", "GetChecksum", "Finish");
            return sRet;
        }

        /// <summary>
        /// Method to Decrypt string with the specified pass phrase.
        /// </summary>
        /// <param name="cipherText">Encrypted Text.</param>
        /// <param name="passPhrase">Passphrase to decrypt text.</param>
        /// <returns>Decrypted string.</returns>
        private static string DecryptString(string cipherText, string passPhrase)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "Utilities", "DecryptString", "Begin");
            // Null or blank text is returned unchanged.
            if (string.IsNullOrWhiteSpace(cipherText))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "Utilities", "DecryptString", "Finish");
                return cipherText;
            }

            var initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            var cipherTextBytes = Convert.FromBase64String(cipherText);
            // The key is derived from the pass phrase with PasswordDeriveBytes and no salt, then
            // used with CBC mode and ANSI X9.23 padding.
            var password = new PasswordDeriveBytes(passPhrase, null);
            var keyBytes = password.GetBytes(keysize / 8);
            var symmetricKey = new AesCryptoServiceProvider();
            symmetricKey.Mode = CipherMode.CBC;
            symmetricKey.Padding = PaddingMode.ANSIX923;
            var decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
            var memoryStream = new MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            var plainTextBytes = new byte[cipherTextBytes.Length];
            var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
            memoryStream.Close();
            cryptoStream.Close();
            // Only decryptedByteCount bytes are decoded as UTF-8; the rest of the buffer, sized to
            // the cipher length, is ignored.
            var sReturn = Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "Utilities", "DecryptString", "Finish");
            return sReturn;
        }
    }
}
