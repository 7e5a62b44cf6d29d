/*
 * Orders strings by a leading run of digits and dots, comparing the dot-separated parts as
 * integers, so "2" sorts before "12" and "1.2" before "10.1". When either string has no such
 * prefix, or the prefixes are equal, it falls back to a case-insensitive comparison of the whole
 * strings. Every exit path logs a Finish entry to match the Begin entry.
 */
using LoggerLibrary;
using System.Collections.Generic;


namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class CompareCheckpintNames : IComparer<string>
    {
        #region IComparer<string> Members
        /// <summary>
        /// String comparer that can distinguish up to number.number.number type of string.
        /// 1 2 12 1.1 1.2 10.1
        /// will be sorted accordingly
        /// </summary>
        public int Compare(string s1, string s2)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Begin");
            // Null and empty strings sort before any non-empty string, and two of them are equal.
            if (string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2))
            {
                ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Finish");
                return 0;
            }
            if (string.IsNullOrEmpty(s1))
            {
                ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Finish");
                return -1;
            }
            if (string.IsNullOrEmpty(s2))
            {
                ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Finish");
                return 1;
            }
            char[] chrs1 = s1.ToCharArray();
            char[] chrs2 = s2.ToCharArray();
            // Collects the leading run of digits and dots from each string; q and w end as the
            // lengths of those runs, e.g. "10.1 Intro" gives "10.1" with q = 4.
            int q = 0;
            string str1 = string.Empty;
            while (q < chrs1.Length && (char.IsDigit(chrs1[q]) || chrs1[q] == '.'))
            {
                str1 += chrs1[q];
                q++;
            }
            int w = 0;
            string str2 = string.Empty;
            while (w < chrs2.Length && (char.IsDigit(chrs2[w]) || chrs2[w] == '.'))
            {
                str2 += chrs2[w];
                w++;
            }
            // If either string does not start with a digit or dot, the whole strings are compared
            // case-insensitively.
            if (q == 0 || w == 0)
            {
                int res = string.Compare(s1, s2, true);
                ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Finish");
                return res;
            }
            // Empty entries are dropped, so "1..2" and "1.2." both yield the parts 1 and 2.
            string[] arr1 = str1.Split(new char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);
            string[] arr2 = str2.Split(new char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);
            // Only the parts both prefixes share are compared numerically, so "2" against "12"
            // compares 2 with 12 and returns -1, unlike plain text order.
            int arrLength = arr1.Length > arr2.Length ? arr2.Length : arr1.Length;
            for (int i = 0; i <= arrLength - 1; i++)
            {
                int a1 = int.Parse(arr1[i]);
                int a2 = int.Parse(arr2[i]);
                if (a1 != a2)
                {
                    int res = (a1 > a2 ? 1 : -1);
                    ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Finish");
                    return res;
                }
            }
            // When the shared parts match, the prefix with fewer parts comes first: "1" against
            // "1.1" returns -1.
            if (arr1.Length < arr2.Length)
            {
                ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Finish");
                return -1;
            }
            if (arr1.Length > arr2.Length)
            {
                ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Finish");
                return 1;
            }
            // With equal numeric prefixes, the text after the number decides, through a
            // case-insensitive comparison of the full strings.
            int result = string.Compare(s1, s2, true);
            ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Finish");
            return result;
        }
        #endregion
    }

}
