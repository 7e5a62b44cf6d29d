/*
 * Orders checkpoint names by their leading numeric outline, such as "1.2.10", comparing each
 * dot-separated part as an integer. Names without such a prefix fall back to case-insensitive text
 * order. Null and empty names sort first and count as equal to each other.
 */
using LoggerLibrary;
using System;
using System.Collections.Generic;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class CompareCheckpintNames : IComparer<string>
    {
        /// <summary>
        /// Compare checkpoint names 
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <returns></returns>
        public int Compare(string s1, string s2)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Begin");
            if (string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2))
            {
                ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Finish");
                return 0;
            }
            else if (string.IsNullOrEmpty(s1))
            {
                ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Finish");
                return -1;
            }
            else if (string.IsNullOrEmpty(s2))
            {
                ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Finish");
                return 1;
            }
            var s1_CharArray = s1.ToCharArray();
            var s2_CharArray = s2.ToCharArray();
            int i1 = 0;
            string firstString = string.Empty;
            // Collects the leading run of digits and dots, so "1.10 Intro" yields "1.10" and
            // "Intro" yields nothing.
            while (i1 < s1_CharArray.Length && (char.IsDigit(s1_CharArray[i1]) || s1_CharArray[i1] == '.'))
            {
                firstString += s1_CharArray[i1];
                i1++;
            }
            int i2 = 0;
            string secondString = string.Empty;
            while (i2 < s2_CharArray.Length && (char.IsDigit(s2_CharArray[i2]) || s2_CharArray[i2] == '.'))
            {
                secondString += s2_CharArray[i2];
                i2++;
            }
            // If either name lacks a numeric prefix, the whole names are compared
            // case-insensitively, so "Intro" and "2 Setup" are ordered as plain text.
            if (i1 == 0 || i2 == 0)
            {
                int result = String.Compare(s1, s2,true);
                ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Finish");
                return result;
            }

            string[] stringNumbers1 = firstString.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            string[] stringNumbers2 = secondString.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

            // Parts are compared only up to the shorter list. "1.10 Intro" against "1.9 Setup"
            // gives [1,10] and [1,9], and 10 > 9 returns 1, although "1.10" sorts before "1.9" as
            // text.
            int length = stringNumbers1.Length > stringNumbers2.Length ? stringNumbers2.Length : stringNumbers1.Length;
            for (int i = 0; i < length; i++)
            {
                int first = int.Parse(stringNumbers1[i]);
                int second = int.Parse(stringNumbers2[i]);
                if (first != second)
                {
                    int result = first > second ? 1 : -1;
                    ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Finish");
                    return result;
                }
            }
            // When all shared parts match, the shorter outline comes first, so "2 A" ([2]) sorts
            // before "2.1 B" ([2,1]).
            if (stringNumbers1.Length < stringNumbers2.Length)
            {
                ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Finish");
                return -1;
            }
            else if (stringNumbers1.Length > stringNumbers2.Length)
            {
                ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Finish");
                return 1;
            }

            // Identical numeric prefixes, such as "3.1 b" and "3.1 A", are settled by
            // case-insensitive comparison of the full names.
            int r = String.Compare(s1, s2,true);
            ActionLogger.GetInstance.Log("Infrastructure", "CompareCheckpintNames", "Compare", "Finish");
            return r;
        }
    }
}
