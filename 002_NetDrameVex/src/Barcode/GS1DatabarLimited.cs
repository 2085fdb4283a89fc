using System;

namespace Net.DrameVex.Barcode
{
    /// <summary>
    /// Builds the GS1 DataBar Limited symbol for a 14-digit item number as element widths, and
    /// holds the caption text.
    /// </summary>
    public class GS1DatabarLimited
    {
        /// <summary>
        /// The seven groups of the n = 26, K = 7 data characters: highest value, lowest value,
        /// odd modules, odd widest, even modules, even widest and the number of even patterns.
        /// </summary>
        private static int[,] WIDTH26_7 = new int[,]
        {
            { 183063,  0,       17, 6, 9,  3, 28 },
            { 820063,  183064,  13, 5, 13, 4, 728 },
            { 1000775, 820064,  9,  3, 17, 6, 6454 },
            { 1491020, 1000776, 15, 5, 11, 4, 203 },
            { 1979844, 1491021, 11, 4, 15, 5, 2408 },
            { 1996938, 1979845, 19, 8, 7,  1, 1 },
            { 2013570, 1996939, 7,  1, 19, 8, 16632 }
        };

        /// <summary>
        /// The 89 check characters, indexed by the checksum. Each is 21 * space pattern + bar
        /// pattern, where a pattern spreads 8 modules over 6 elements no wider than 3.
        /// </summary>
        private static int[] CHECKSEQ = new int[]
        {
            0,   1,   2,   3,   4,   5,   6,   7,   8,   9,   10,  11,  12,  13,  14,  15,
            16,  17,  18,  19,  20,  21,  22,  23,  24,  25,  26,  27,  28,  29,  30,  31,
            32,  33,  34,  35,  36,  37,  38,  39,  40,  41,  42,  43,  45,  52,  57,  63,
            64,  65,  66,  73,  74,  75,  76,  77,  78,  79,  82,  126, 127, 128, 129, 130,
            132, 141, 142, 143, 144, 145, 146, 210, 211, 212, 213, 214, 215, 216, 217, 220,
            316, 317, 318, 319, 320, 322, 323, 326, 337
        };

        private GS1Databar14 databar14 = new GS1Databar14();
        private string humanText;

        public string encode(string data)
        {
            return mcode(data);
        }

        /// <summary>
        /// Input is padded or truncated to 14 digits as in GS1Databar14, and only the first 13
        /// are encoded. The result is 74 modules: guards, left character, check, right character.
        /// </summary>
        private String mcode(String data)
        {
            String filteredinput = I2of5.filterInput(data);
            int[] widths = new int[28];
            int[] part = new int[7];
            int checksum = 0, weight = 1;
            int i, j;

            if (filteredinput.Length > 14)
            {
                filteredinput = filteredinput.Substring(0, 14);
            }
            filteredinput = filteredinput.PadLeft(14, '0');
            humanText = "(01)" + filteredinput;
            // Limited holds values below 2 * 10^12 only, so a first digit above 1 gives no symbol.
            if (filteredinput[0] > '1')
            {
                return "";
            }
            Int64 dataval = Int64.Parse(filteredinput.Substring(0, 13));

            // The value splits into a left and a right character of 2013571 values each. Each
            // character's group gives the odd and even element widths, which interleave.
            for (i = 0; i < 2; i++)
            {
                int val = (int)(i == 0 ? dataval / 2013571 : dataval % 2013571);
                int g = 0;
                while (val > WIDTH26_7[g, 0])
                {
                    g++;
                }
                val -= WIDTH26_7[g, 1];
                databar14.getGS1widths(val / WIDTH26_7[g, 6], WIDTH26_7[g, 2], 7, WIDTH26_7[g, 3], 1, part);
                for (j = 0; j < 7; j++)
                {
                    widths[i * 14 + j * 2] = part[j];
                }
                databar14.getGS1widths(val % WIDTH26_7[g, 6], WIDTH26_7[g, 4], 7, WIDTH26_7[g, 5], 0, part);
                for (j = 0; j < 7; j++)
                {
                    widths[i * 14 + j * 2 + 1] = part[j];
                }
            }

            // The 28 element widths are weighted by 3^i mod 89, left character first.
            for (i = 0; i < 28; i++)
            {
                checksum += widths[i] * weight;
                weight = weight * 3 % 89;
            }
            int check = CHECKSEQ[checksum % 89];
            int[] spaces = new int[6], bars = new int[6];
            databar14.getGS1widths(check / 21, 8, 6, 3, 1, spaces);
            databar14.getGS1widths(check % 21, 8, 6, 3, 1, bars);

            String result = "11";
            for (i = 0; i < 14; i++)
            {
                result += (char)(widths[i] + '0');
            }
            for (i = 0; i < 6; i++)
            {
                result += (char)(spaces[i] + '0') + "" + (char)(bars[i] + '0');
            }
            result += "11";
            for (i = 14; i < 28; i++)
            {
                result += (char)(widths[i] + '0');
            }
            result += "11";

            // Odd elements are light ('a'-'i') and even elements dark ('A'-'I').
            return databar14.toElements(result);
        }

        public String getHumanText()
        {
            return humanText;
        }
    }
}
