/*
 * Supplies the time checks used for licensing. These are a shared stopwatch for active minutes, a
 * date read from a configured URL, an offline estimate made from a last known time plus active
 * minutes, and an activation date read from an encoded bin file. The three stopwatch methods act
 * on one static Stopwatch, so every caller in the process shares the same elapsed time.
 * GetTodayDateTimeOnline wraps the private download and turns each failure into DateTime.MaxValue,
 * while GetActivationDateInBinFile decodes its text with the private DecryptValue.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Diagnostics;
using System.Windows;

using GarsaNex.LanteTro.PDF.LicenseManager.Properties;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    /// LicenseManagerImplementation
    /// </summary>
    public class LicenseManagerImplementation
    {
        /// <summary>
        /// StartStopWatch
        /// </summary>
        public static void StartStopWatch()
        {
            // Start resumes without resetting, so repeated start and stop cycles keep adding to
            // the elapsed time.
            stopwatch.Start();
        }

        /// <summary>
        /// GetCurrentMinutesStopWatch
        /// </summary>
        /// <returns></returns>
        public static int GetCurrentMinutesStopWatch()
        {
            // Returns the Minutes component, 0 to 59, not the total: 75 elapsed minutes report 15.
            return stopwatch.Elapsed.Minutes;
        }
        
        /// <summary>
        /// StopStopWatch
        /// </summary>
        /// <param name="currentMinutes"></param>
        /// <returns></returns>
        public static int StopStopWatch(int currentMinutes)
        {
            stopwatch.Stop();

            // currentMinutes is added to the elapsed time, and again only the Minutes component is
            // returned. For example, 50 plus 20 elapsed gives 70 minutes, which is returned as 10.
            TimeSpan total = new TimeSpan(0, currentMinutes, 0).Add(stopwatch.Elapsed);
            return total.Minutes;
        }

        /// <summary>
        /// GetTodayDateOnline
        /// </summary>
        /// <returns></returns>
        private static long GetTodayDateOnline()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseManager", "GetTodayDateOnline", "Begin");

            string sResponseFromServer = string.Empty;
            long dateVal = -1;


            try
            {
                // ServicePointManager settings are process-wide, so they also govern later web
                // requests in the application. The callback accepts a certificate only when there
                // are no SSL policy errors.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | Tls13;
                ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback)((sender, certificate, chain, sslPolicyErrors) => {return sslPolicyErrors == SslPolicyErrors.None;});

                // The address comes from the application settings.
                var sURL = string.Format(Settings.Default.GetDateURL);
                var uri = new Uri(sURL);
            
                var request = WebRequest.Create(uri);
                // Timeout is in milliseconds, which gives two minutes.
                request.Timeout = 120000;
                var response = request.GetResponse();
            
                using (var sr = response.GetResponseStream())
                {
                    using (var reader = new StreamReader(sr, Encoding.ASCII))
                    {
                        // Only the first line of the response is read, decoded as ASCII.
                        sResponseFromServer = reader.ReadLine();
                        reader.Close();
                    }
                    sr.Close();

                    LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseManager", "GetTodayDateOnline",
                        "Response from get date: " + (string.IsNullOrEmpty(sResponseFromServer) ? "Null" : sResponseFromServer));

                    // A reply that is not a decimal long makes TryParse set dateVal to 0. Any
                    // exception before this point leaves -1, so only positive values mean success.
                    long.TryParse(sResponseFromServer, out dateVal); 
                }
            }
            catch (Exception)
            {
                dateVal = -1;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseManager", "GetTodayDateOnline", "Finish");
            return dateVal;
        }
        
        /// <summary>
        /// GetTodayDateTimeOnline
        /// </summary>
        /// <returns></returns>
        public static DateTime GetTodayDateTimeOnline()
        {
            // MaxValue is the failure result of this method.
            DateTime retVal = DateTime.MaxValue;
            long date = GetTodayDateOnline();
            if (date > 0)
            {
                // The downloaded number is taken as ticks, the 100-nanosecond intervals counted
                // from the start of year 1.
                retVal = new DateTime(date); 
            }
            // A result from a year before the current local year is also rejected and becomes
            // MaxValue.
            if (retVal.Year < DateTime.Today.Year)
                retVal = DateTime.MaxValue;
            return retVal;
        }

        /// <summary>
        /// GetDateTimeOffline
        /// </summary>
        /// <param name="LastDateTime"></param>
        /// <param name="NumberOfActiveMinutes"></param>
        /// <returns></returns>
        public static DateTime GetDateTimeOffline(DateTime LastDateTime, int NumberOfActiveMinutes)
        {
            DateTime retVal = DateTime.MaxValue;
            
            // The last known time is advanced by the active minutes, which always overwrites the
            // MaxValue initialiser.
            retVal = LastDateTime.AddMinutes(NumberOfActiveMinutes);
            return retVal;
        }

        public static DateTime GetActivationDateInBinFile()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseManager", "CheckIsKeyExistInBinFile", "Begin");
            DateTime retVal = DateTime.Now;
            // DateTime.Now is returned if the file is absent or empty, or if its value does not
            // decode to exactly 14 characters.
            string filePath = LicenseManager.ExpiryBinFile;

            if (File.Exists(filePath))
            {
                FileInfo fi = new FileInfo(filePath);
                using (StreamReader file = fi.OpenText())
                {
                    string line;

                    // Only the first line is examined, because of the break below.
                    while ((line = file.ReadLine()) != null)
                    {
                        // Takes the characters strictly between the first comma and the first
                        // semicolon. For "k,XYZ;" the comma is at 1 and the semicolon at 5, so a
                        // length of 3 read from index 2 gives "XYZ".
                        int nStartInd = line.IndexOf(",");
                        int nEndInd = line.IndexOf(";") - 1;
                        int nLength = nEndInd - nStartInd;

                        string hashVal = DecryptValue(line.Substring(nStartInd + 1, nLength).Trim());
                        // The decoded digits are read as a four-digit year followed by month, day,
                        // hour, minute and second, each two digits.
                        if (hashVal.Length == 14)
                        {
                            int year = Convert.ToInt32(hashVal.Substring(0, 4));
                            int month = Convert.ToInt32(hashVal.Substring(4, 2));
                            int day = Convert.ToInt32(hashVal.Substring(6, 2));
                            int hour = Convert.ToInt32(hashVal.Substring(8, 2));
                            int minute = Convert.ToInt32(hashVal.Substring(10, 2));
                            int second = Convert.ToInt32(hashVal.Substring(12, 2));

                            retVal = new DateTime(year, month, day, hour, minute, second);
                        }
                        break;
                    }
                    file.Close();
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseManager", "CheckIsKeyExistInBinFile", "Finish");
            return retVal;
        }

        /// <summary>
        /// IsOfflineDateRight
        /// </summary>
        /// <param name="LastDateTime"></param>
        /// <param name="NumberOfActiveMinutes"></param>
        /// <returns></returns>
        public static bool IsOfflineDateRight(DateTime LastDateTime, int NumberOfActiveMinutes)
        {
            bool nRetVal = false;
            // True once the current time reaches the last time plus the active minutes. With 10:00
            // and 30, it is true from 10:30 on.
            if (DateTime.Now >= GetDateTimeOffline(LastDateTime, NumberOfActiveMinutes))
                nRetVal = true;
            return nRetVal;
        }

        /// <summary>
        /// DecryptValue
        /// </summary>
        /// <param name="sEncVal"></param>
        /// <returns></returns>
        private static string DecryptValue(string sEncVal)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseManager", "DecryptValue", "Begin");
            string retVal = "";
            int curVal;
            int len = sEncVal.Length;
            int idx = 1;
            int op = 1;

            for (int i = 0; i < len; i++)
            {
                curVal = sEncVal[i];
                // Each character code is lowered by 65. Odd positions then subtract their 1-based
                // index, and even positions subtract the count of characters after them. Each
                // result is appended as a decimal number, so the output can be longer than the
                // input or contain minus signs. For two codes 70 and 69, this gives 5-1=4 and
                // 4-2=2, so "42".
                curVal = curVal - 65;
                idx = (i + 1);
                op = len - idx;
                if (i % 2 != 0)
                    curVal = curVal - idx;
                else
                    curVal = curVal - op;

                retVal = retVal + Convert.ToString(curVal);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseManager", "DecryptValue", "Finish");
            return retVal;
        }

        /// <summary>
        /// TLS 1.3 protocol flag
        /// </summary>
        private const SecurityProtocolType Tls13 = (SecurityProtocolType)12288;

        /// <summary>
        /// stopwatch
        /// </summary>
        private static Stopwatch stopwatch = new Stopwatch();
    }
}
