using System;

namespace CyviDor.Acrobat.Sdk.Util
{
    /**
     * <summary>
     * Utility functions for ASFixed class
     * </summary>
     */
    public static class ASFixed
    {
        /** 0.0 **/
        public const Int32 fixedZero = 0;
        /** 0.01 */
        public const Int32 fixedHundredth = 655;
        /** 0.0625 */
        public const Int32 fixedSixteenth = 4096;
        /** 0.08333 */
        public const Int32 fixedTwelfth = 5461;
        /** 0.1 */
        public const Int32 fixedTenth = 6553;
        /** 0.125 */
        public const Int32 fixedEighth = 8192;
        /** 0.25 */
        public const Int32 fixedQuarter = 16384;
        /** 0.3333 */
        public const Int32 fixedThird = 21845;
        /** 0.5 */
        public const Int32 fixedHalf = 32768;
        /** 0.6666 */
        public const Int32 fixedTwoThirds = 43690;
        /** 0.75 */
        public const Int32 fixedThreeQuarters = 49152;
        /** pi/4 */
        public const Int32 fixedPi4 = 51472;
        /** 7/8 */
        public const Int32 fixedSevenEighths = 57344;
        /** 0.999985 */
        public const Int32 fixedOne1 = 65535;
        /** 1.0 */
        public const Int32 fixedOne = 65536;
        /** 1.25 */
        public const Int32 fixedOneAndQuarter = 81920;
        /** 1.33333 */
        public const Int32 fixedFourThirds = 87381;
        /** 1.69 */
        public const Int32 fixedSqrtTwo = 92682;
        /** 1.5 */
        public const Int32 fixedThreeHalves = 98304;
        /** 1.75 */
        public const Int32 fixedOneAnd3Qtr = 114688;
        /** pi/2 */
        public const Int32 fixedPi2 = 102944;
        /** golden ratio */
        public const Int32 fixedGolden = 106039;
        /** 2 */
        public const Int32 fixedTwo = 131072;
        /** 3 */
        public const Int32 fixedThree = 196608;
        /** 4 */
        public const Int32 fixedFour = 262144;
        /** 5 */
        public const Int32 fixedFive = 327680;
        /** 6 */
        public const Int32 fixedSix = 393216;
        /** 7 */
        public const Int32 fixedSeven = 458752;
        /** 8 */
        public const Int32 fixedEight = 524288;
        /** 9 */
        public const Int32 fixedNine = 589824;
        /** 10 */
        public const Int32 fixedTen = 655360;
        /** 11 */
        public const Int32 fixedEleven = 720896;
        /** 12 */
        public const Int32 fixedTwelve = 786432;
        /** 16 */
        public const Int32 fixedSixteen = 1048576;
        /** 32 */
        public const Int32 fixedThirtyTwo = 2097152;
        /** 50 */
        public const Int32 fixedFifty = 3276800;
        /** 72 */
        public const Int32 fixedSeventyTwo = 4718592;
        /** 90 */
        public const Int32 fixedNinety = 5898240;
        /** 100 */
        public const Int32 fixedHundred = 6553600;
        /** 150 */
        public const Int32 fixedHundredFifty = 9830400;
        /** 180 */
        public const Int32 fixedOneEighty = 11796480;
        /** 270 */
        public const Int32 fixedTwoSeventy = 17694720;
        /** 500 */
        public const Int32 fixedFiveHundred = 32768000;
        /** 1000 */
        public const Int32 fixedThousand = 65536000;
        /** 10000.0 */
        public const Int32 fixedTenThousand = 655360000;
        /** negative infinity (aka, FixedMin) */
        public const Int32 fixedNegativeInfinity = unchecked((Int32)0x80000000);
        /** positive infinity (aka, FixedMax) */
        public const Int32 fixedPositiveInfinity = unchecked((Int32)0x7FFFFFFF);
    }
}
