using System;
using System.Collections.Generic;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// This class compares two strings using ALPHANUM sorting
    /// </summary>
    /// <seealso cref="System.Collections.Generic.IComparer{System.String}" />
    public class AlphanumComparatorFast : IComparer<string>
    {
        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        /// <param name="x">The first object to compare.</param>
        /// <param name="y">The second object to compare.</param>
        /// <returns>
        /// A signed integer that indicates the relative values of <paramref name="x" />
        /// and <paramref name="y" />, as shown in the following table.
        /// Value
        /// Meaning
        /// Less than zero
        /// <paramref name="x" /> is less than <paramref name="y" />.
        /// Zero
        /// <paramref name="x" /> equals <paramref name="y" />.
        /// Greater than zero
        /// <paramref name="x" /> is greater than <paramref name="y" />.
        /// </returns>
        public int Compare(string x, string y)
        {
            // A null on either side reports equality. Such ordering is not consistent when nulls
            // mix with real strings.
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "AlphanumComparatorFast", "Compare", "Begin");
            string s1 = x as string;
            if (s1 == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "AlphanumComparatorFast", "Compare", "Finish");
                return 0;
            }


            string s2 = y as string;
            if (s2 == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "AlphanumComparatorFast", "Compare", "Finish");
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

                    if (marker1 < len1)
                    {
                        ch1 = s1[marker1];
                    }
                    else
                    {
                        break;
                    }
                } while (char.IsDigit(ch1) == char.IsDigit(space1[0]));

                do
                {
                    space2[loc2++] = ch2;
                    marker2++;

                    if (marker2 < len2)
                    {
                        ch2 = s2[marker2];
                    }
                    else
                    {
                        break;
                    }
                } while (char.IsDigit(ch2) == char.IsDigit(space2[0]));

                // If we have collected numbers, compare them numerically.
                // Otherwise, if we have strings, compare them alphabetically.
                string str1 = new string(space1);
                string str2 = new string(space2);

                int result;

                // Numeric chunks compare by value, so "file2" sorts before "file10". Digit runs of
                // any length compare without parsing: leading zeros are ignored, a longer run is
                // larger, and runs of equal length compare digit by digit.
                if (char.IsDigit(space1[0]) && char.IsDigit(space2[0]))
                {
                    string thisNumericChunk = str1.Substring(0, loc1).TrimStart('0');
                    string thatNumericChunk = str2.Substring(0, loc2).TrimStart('0');
                    result = thisNumericChunk.Length != thatNumericChunk.Length
                        ? thisNumericChunk.Length.CompareTo(thatNumericChunk.Length)
                        : Math.Sign(string.CompareOrdinal(thisNumericChunk, thatNumericChunk));
                }
                else
                {
                    // Non-numeric chunks use culture-sensitive string comparison, which includes
                    // the trailing '\0' padding.
                    result = str1.CompareTo(str2);
                }

                if (result != 0)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "AlphanumComparatorFast", "Compare", "Finish");
                    return result;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "AlphanumComparatorFast", "Compare", "Finish");
            // If all compared chunks are equal, the shorter string sorts first. For example, "a1"
            // < "a1b" gives 2 - 3 = -1.
            return len1 - len2;
        }
    }
}
