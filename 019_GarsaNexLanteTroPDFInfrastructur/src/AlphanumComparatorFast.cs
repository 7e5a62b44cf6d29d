using System;
using System.Collections.Generic;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    // This class is used to sort item using Alhpabitecal order.
    // using the method Sort() of List<String>,
    // e.g: { "A1", "A11", "A13", "A2", "A3" }
    public class AlphanumComparatorFast : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            // This is a natural-order comparison: digit runs compare by value and other runs
            // compare as strings. For example, "A2" sorts before "A11" because 2 < 11.
            ActionLogger.GetInstance.Log("Structure", "AlphanumComparatorFast", "Compare", "Begin");

            string s1 = x;
            // A null on either side compares equal to anything. The ordering is therefore not
            // consistent when nulls are present.
            if (s1 == null)
            {
                ActionLogger.GetInstance.Log("Structure", "AlphanumComparatorFast", "Compare", "Finish");
                return 0;
            }
            string s2 = y;
            if (s2 == null)
            {
                ActionLogger.GetInstance.Log("Structure", "AlphanumComparatorFast", "Compare", "Finish");
                return 0;
            }

            int len1 = s1.Length;
            int len2 = s2.Length;
            int marker1 = 0;
            int marker2 = 0;

            // Walk through two the strings with two markers.
            while (marker1 < len1 && marker2 < len2)
            {
                char ch1 = s1[marker1];
                char ch2 = s2[marker2];

                // Some buffers we can build up characters in for each chunk.
                char[] space1 = new char[len1];
                int loc1 = 0;
                char[] space2 = new char[len2];
                int loc2 = 0;

                // Walk through all following characters that are digits or
                // characters in BOTH strings starting at the appropriate marker.
                // Collect char arrays.
                do
                {
                    space1[loc1++] = ch1;
                    marker1++;

                    if (marker1 >= len1)
                    {
                        break;
                    }
                    ch1 = s1[marker1];
                }
                while (char.IsDigit(ch1) == char.IsDigit(space1[0]));

                do
                {
                    space2[loc2++] = ch2;
                    marker2++;

                    if (marker2 >= len2)
                    {
                        break;
                    }
                    ch2 = s2[marker2];
                }
                while (char.IsDigit(ch2) == char.IsDigit(space2[0]));

                // If we have collected numbers, compare them numerically.
                // Otherwise, if we have strings, compare them alphabetically.
                string str1 = new string(space1);
                string str2 = new string(space2);

                int result;

                if (char.IsDigit(space1[0]) && char.IsDigit(space2[0]))
                {
                    // Digit runs of any length compare by length after leading zeros are removed,
                    // then digit by digit.
                    string thisNumericChunk = new string(space1, 0, loc1).TrimStart('0');
                    string thatNumericChunk = new string(space2, 0, loc2).TrimStart('0');
                    result = thisNumericChunk.Length != thatNumericChunk.Length
                        ? thisNumericChunk.Length.CompareTo(thatNumericChunk.Length)
                        : string.CompareOrdinal(thisNumericChunk, thatNumericChunk);
                }
                else
                {
                    result = str1.CompareTo(str2);
                }

                if (result != 0)
                {
                    ActionLogger.GetInstance.Log("Structure", "AlphanumComparatorFast", "Compare", "Finish");
                    return result;
                }
            }
            // When all compared chunks are equal, the shorter string comes first. For example,
            // "A1" versus "A1B" gives 2 - 3 = -1.
            int lenghtResult = len1 - len2;
            ActionLogger.GetInstance.Log("Structure", "AlphanumComparatorFast", "Compare", "Finish");
            return lenghtResult;
        }
    }
}
