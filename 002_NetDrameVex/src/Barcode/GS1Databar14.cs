/*
 * Encodes up to fourteen digits as a linear symbol of 96 modules, returned as letters whose case
 * alternates from element to element and whose letter gives the element's width. mcode fixes the
 * digits at fourteen and encodes thirteen of them, or fourteen with a leading "1" when linkage is
 * 1, as one integer split into four character values. Each value goes through the private
 * getGS1widths, which picks a row of a WIDTH table and passes it to the internal getGS1widths to
 * derive four odd and four even widths. Those widths feed a mod-79 checksum that selects two
 * finder patterns, and everything is concatenated and mapped by toElements. convertToStacked and
 * convertToStackedOmni expand such a letter string into three or five rows and pack each column
 * into characters.
 */
using System;
using System.Collections.Generic;

namespace Net.DrameVex.Barcode
{
    public class GS1Databar14
    {
        /// <summary>
        /// widthsodd and widthseven are scratch buffers that every getGS1widths call overwrites, so
        /// mcode copies them into the odd/even result pair of character N before computing the next
        /// character. All ten arrays are instance state reused across calls.
        /// </summary>
        private int[] widthsodd = new int[4], widthseven = new int[4], results1odd = new int[4];
        private int[] results1even = new int[4], results2odd = new int[4], results2even = new int[4];
        private int[] results3odd = new int[4], results3even = new int[4], results4odd = new int[4];
        private int[] results4even = new int[4];

        // GS1 Databar-14 SymbolCharacter Width values for variables n = 16, r = 4
        private static int[,] WIDTH16_4_0 = new int[,] {
			{ 0,    160,   1,  4, 4, 1, 0 },
            { 161,  960,  10,  6, 4, 3, 0 },
			{ 961,  2014,  34,  8, 4, 5, 0 },
			{ 2015, 2714,  70, 10, 4, 6, 0 },
			{ 2715, 2840, 126, 12, 4, 8, 0 }
		};

        /// <summary>
        /// Columns are: first value, last value, divisor, total modules n, element count, largest
        /// allowed width and the noNarrow flag. Each row's n plus the n of the same row in
        /// WIDTH16_4_0 is 16, for example 12 + 4.
        /// </summary>
        private static int[,] WIDTH16_4_1 = new int[,]
		{
			{ 0,    160,   1 , 12, 4, 8, 1 },
			{ 161,  960,  10 , 10, 4, 6, 1 },
			{ 961,  2014, 34 ,  8, 4, 4, 1 },
			{ 2015, 2714, 70 ,  6, 4, 3, 1 },
			{ 2715, 2840, 126,  4, 4, 1, 1 }
		};

        // GS1 Databar-14 SymbolCharacter Width values for variables n = 15, r = 4
        private static int[,] WIDTH15_4_0 = new int[,]
		{
			{ 0,   335 ,  4, 10, 4, 7, 1 },
			{ 336, 1035, 20,  8, 4, 5, 1 },
			{ 1036,1515, 48,  6, 4, 3, 1 },
			{ 1516,1596, 81,  4, 4, 1, 1 }
		};

        /// <summary>
        /// Same column layout as the 16-module tables. Paired rows add up to 15 modules (for
        /// example 10 in WIDTH15_4_0 plus 5 here), and the ranges cover the values 0..1596.
        /// </summary>
        private static int[,] WIDTH15_4_1 = new int[,]
		{
			{ 0,   335,   4,  5, 4, 2, 0 },
			{ 336, 1035, 20 , 7, 4, 4, 0 },
			{ 1036,1515, 48 , 9, 4, 6, 0 },
			{ 1516,1596, 81 ,11, 4, 8, 0 }
		};

        /// <summary>
        /// Row k weights character k+1: column 2i multiplies odd width i and column 2i+1 multiplies
        /// even width i, and the total is then reduced mod 79.
        /// </summary>
        private static int[,] CHECKSUM = new int[,]
		{
            {    1,  3,   9,  27,  2,  6,  18,  54 },
			{    4, 12,  36,  29,  8, 24,  72,  58 },
			{   16, 48,  65,  37, 32, 17,  51,  74 },
			{   64, 34,  23,  69, 49, 68,  46,  59 }
		};

        /// <summary>
        /// Nine finder patterns of five widths each, every row summing to 15 modules; mcode picks
        /// one row for each of the two finders.
        /// </summary>
        private static int[,] GS1DATABAR14FINDERS = new int[,]
		{
            {    3, 8,   2, 1, 1 },
			{    3, 5,   5, 1, 1 },
			{    3, 3,   7, 1, 1 },
			{    3, 1,   9, 1, 1 },
			{    2, 7,   4, 1, 1 },
			{    2, 5,   6, 1, 1 },
			{    2, 3,   8, 1, 1 },
			{    1, 5,   7, 1, 1 },
			{    1, 3,   9, 1, 1 }
		};

        private string humanText;

        /// <summary>
        /// Returns the element letters and sets humanText as a side effect. linkage 1 adds a
        /// leading "1" to the encoded digits; any other value leaves them unchanged.
        /// </summary>
        public string encode(string data, int linkage)
        {
            return mcode(data, linkage);
        }

        private String mcode(String data, int linkage)
        {
            String result = "";
            String filteredinput = filterInput(data);
            int length = filteredinput.Length;
            Int64 dataval = 0;
            Int64 leftHalf, char1, char2, char3, char4, g_sum, val;
            int finderPattern1 = 0, finderPattern2 = 0;

            int n, i;

            // More than 14 digits keeps the first 14, and fewer are left-padded with zeros, so
            // "12345" becomes "00000000012345".
            if (length > 14)
            {
                filteredinput = filteredinput.Remove(14, length - 14);
            }

            if (length < 14)
            {
                n = 14 - length;
                for (i = 0; i < n; i++)
                {
                    filteredinput = filteredinput.Insert(0, "0");
                }
            }
            if (filteredinput.Length > 14)
            {
                humanText = "(01)" + filteredinput.Substring(filteredinput.Length - 14, 14);
            }
            else
            {
                humanText = "(01)" + filteredinput;
            }
            // Only the first 13 digits enter the value; the 14th appears in humanText alone. With
            // linkage 1, "0000000000001" becomes "10000000000001", which adds 10^13 to the value.
            filteredinput = filteredinput.Substring(0, 13);
            if (linkage == 1)
            {
                filteredinput = "1" + filteredinput;
            }


            // At most 14 digits, so dataval stays below 2 * 10^13 and fits in Int64.
            for (i = 0; i < filteredinput.Length; i++)
            {
                dataval = dataval * 10 + (filteredinput[i] - '0');
            }

            g_sum = 0;
            // 4537077 equals 1597 * 2841. char1 and char3 therefore fall in 0..2840, the range of
            // the 16-module tables, and char2 and char4 in 0..1596, the range of the 15-module
            // tables. The largest possible input, "1" followed by thirteen 9s, gives char1 = 2760.
            leftHalf = dataval / 4537077;
            Int64 rightHalf = dataval % 4537077;
            char1 = leftHalf / 1597;
            char2 = leftHalf % 1597;
            char3 = rightHalf / 1597;
            char4 = rightHalf % 1597;

            // oddeven 1 fills the odd widths and 0 the even widths; the loop then adds each width
            // times its CHECKSUM weight.
            getGS1widths(char1, 1, 16, widthsodd);
            getGS1widths(char1, 0, 16, widthseven);
            for (i = 0; i < 4; i++)
            {
                results1odd[i] = widthsodd[i];
                results1even[i] = widthseven[i];
                g_sum = g_sum + CHECKSUM[0, i * 2] * widthsodd[i] + CHECKSUM[0, i * 2 + 1] * widthseven[i];
            }
            getGS1widths(char2, 1, 15, widthsodd);
            getGS1widths(char2, 0, 15, widthseven);
            for (i = 0; i < 4; i++)
            {
                results2odd[i] = widthsodd[i];
                results2even[i] = widthseven[i];
                g_sum = g_sum + CHECKSUM[1, i * 2] * widthsodd[i] + CHECKSUM[1, i * 2 + 1] * widthseven[i];
            }
            getGS1widths(char3, 1, 16, widthsodd);
            getGS1widths(char3, 0, 16, widthseven);
            for (i = 0; i < 4; i++)
            {
                results3odd[i] = widthsodd[i];
                results3even[i] = widthseven[i];
                g_sum = g_sum + CHECKSUM[2, i * 2] * widthsodd[i] + CHECKSUM[2, i * 2 + 1] * widthseven[i];
            }
            getGS1widths(char4, 1, 15, widthsodd);
            getGS1widths(char4, 0, 15, widthseven);
            for (i = 0; i < 4; i++)
            {
                results4odd[i] = widthsodd[i];
                results4even[i] = widthseven[i];
                g_sum = g_sum + CHECKSUM[3, i * 2] * widthsodd[i] + CHECKSUM[3, i * 2 + 1] * widthseven[i];
            }

            val = g_sum % 79;

            // The two increments skip 8 and 72, leaving 79 pairs: val 8 becomes 9 and picks finder
            // rows 1 and 0, val 71 becomes 73 and picks 8 and 1, and the largest, 78, becomes 80
            // and picks 8 and 8, so both indices stay within 0..8.
            Int64 finderPair = val;
            if (finderPair >= 8) finderPair++;
            if (finderPair >= 72) finderPair++;
            finderPattern1 = (int)(finderPair / 9);
            finderPattern2 = (int)(finderPair % 9);

            // The layout is two 1s, then character 1 with odd and even widths interleaved, then
            // finder 1 forward, character 2 reversed with even first, character 4 forward, finder
            // 2 reversed, character 3 reversed with even first, and two final 1s. That makes 46
            // width digits totalling 2+16+15+15+15+15+16+2 = 96 modules; note that character 4
            // comes before character 3.
            result = "11";
            for(i = 0; i < 4; i++)
            {
                result += (char)(results1odd[i] + '0') + "" + (char)(results1even[i] + '0');
            }
            for (i = 0; i < 5; i++)
            {
                result += (char)(GS1DATABAR14FINDERS[finderPattern1, i] + '0') + "";
            }
            for (i = 3; i >= 0; i--)
            {
                result += (char)(results2even[i] + '0') + "" + (char)(results2odd[i] + '0');
            }
            for (i = 0; i < 4; i++)
            {
                result += (char)(results4odd[i] + '0') + "" + (char)(results4even[i] + '0');
            }
            for (i = 4; i >= 0; i--)
            {
                result += (char)(GS1DATABAR14FINDERS[finderPattern2, i] + '0') + "";
            }
            for (i = 3; i >= 0; i--)
            {
                result += (char)(results3even[i] + '0') + "" + (char)(results3odd[i] + '0');
            }
            result = result + "11";
            return toElements(result);
        }

        /// <summary>
        /// Maps width digits to elements. GS1DatabarLimited and GS1DatabarExpanded use it too.
        /// </summary>
        internal String toElements(String result)
        {
            // Digits at even indices become lowercase letters ('1' + 48 = 'a' up to '9' = 'i') and
            // those at odd indices uppercase letters ('1' + 16 = 'A' up to 'I'), so a leading "11"
            // becomes "aA". The convert methods expect exactly these letters.
            String newresult = "";
            int parity = 0;
            for (int i = 0; i < result.Length; i++)
            {
                if(parity == 0) 
                { 
                    newresult += (char)(result[i] + '0') + ""; 
                    parity = 1; 
                }
                else
                {
                    newresult += (char)(result[i] + 16) + "";
                    parity = 0;
                }
            }
            return newresult;
        }

        public String getHumanText()
        {
            return humanText;
        }

        private String filterInput(String data)
        {
            // Keeps digits only, in order; input with no digits gives "", which mcode pads to
            // fourteen zeros.
            String filteredinput = "";
            int length = data.Length;
            for (int i = 0; i < length; i++)
            {
                char chr = data[i];
                if (chr <= '9' && chr >= '0')
                {
                    filteredinput = filteredinput.Insert(filteredinput.Length, chr.ToString());
                }
            }
            return filteredinput;
        }

        // Simple method to calculate combinatorics
        private int combins(int n, int r)
        {
            int i, j;
            int maxDenom, minDenom;
            // Computes C(n, r) by multiplying n downward to the larger denominator while dividing
            // by 1, 2, ... along the way, so each division is exact and intermediate values stay
            // small. C(5,2): i=5 gives 5/1 = 5, i=4 gives 20/2 = 10. r = 0 returns 1.
            if (n - r > r)
            {
                minDenom = r;
                maxDenom = n - r;
            }
            else
            {
                minDenom = n - r;
                maxDenom = r;
            }
            int val = 1;
            j = 1;
            for (i = n; i > maxDenom; i--)
            {
                val *= i;
                if (j <= minDenom)
                {
                    val /= j;
                    j++;
                }
            }
            for (; j <= minDenom; j++)
            {
                val /= j;
            }
            return val;
        }

        /// <summary>
        /// Splits n modules among elements widths so that val is the rank of the result. For each
        /// element except the last it tries widths 1, 2, ..., subtracting subVal (the number of
        /// ways to finish the remaining elements with that width) until val goes negative. When
        /// noNarrow is 0 and no element so far has width 1, combinations lacking a width-1 element
        /// are excluded, and lessVal removes those exceeding maxWidth. The last element takes
        /// whatever remains: val 0, n 4, four elements and maxWidth 1 give {1,1,1,1}.
        /// </summary>
        internal void getGS1widths(Int64 val, int n, int elements, int maxWidth, int noNarrow, int[] widths)
        {
            int bar;
            Int64 elmWidth;
            Int64 mxwElement;
            Int64 subVal, lessVal;
            int narrowMask = 0;

            for (bar = 0; bar < elements - 1; bar++)
            {
                // The current element's bit is set at width 1 and cleared at every widening, so it
                // stays set only while this element is narrow.
                for (elmWidth = 1, narrowMask |= (1 << bar); ; elmWidth++, narrowMask &= ~(1 << bar))
                {
                    subVal = combins(n - (int)elmWidth - 1, elements - bar - 2);
                    if (noNarrow == 0 && narrowMask == 0 && n - elmWidth - (elements - bar - 1) >= (elements - bar - 1))
                    {
                        subVal -= combins((int)(n - elmWidth - (elements - bar)), elements - bar - 2);
                    }
                    if (elements - bar - 1 > 1)
                    {
                        lessVal = 0;
                        for (mxwElement = n - elmWidth - (elements - bar - 2); mxwElement > maxWidth; mxwElement--)
                        {
                            lessVal += combins((int)(n - elmWidth - mxwElement - 1), elements - bar - 3);
                        }
                        subVal -= lessVal * (elements - 1 - bar);
                    }
                    else if (n - elmWidth > maxWidth)
                    {
                        subVal--;
                    }
                    val -= subVal;
                    if (val < 0)
                    {
                        break;
                    }
                }
                // Adds back the subtraction that made val negative, so val becomes the rank among
                // combinations that start with this elmWidth.
                val += subVal;
                n -= (int)elmWidth;
                widths[bar] = (int)elmWidth;
            }
            widths[bar] = n;
        }

        /// <summary>
        /// Finds the table row whose range holds data and derives both width sets from (data -
        /// base): one side uses the quotient by the row's divisor and the other the remainder. For
        /// 16 modules the odd side divides; for 15 modules the even side does. char1 = 500 falls in
        /// row 1 with rank 339, giving odd rank 33 with n 10 and even rank 9 with n 6.
        /// </summary>
        private void getGS1widths(Int64 data, int oddeven, int modules, int[] widths)
        {
            if (modules == 16)
            {
                if (oddeven == 0)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        if (data >= WIDTH16_4_0[i, 0] && data <= WIDTH16_4_0[i, 1])
                        {
                            getGS1widths((data - WIDTH16_4_0[i, 0]) % (WIDTH16_4_0[i, 2]), WIDTH16_4_0[i, 3], WIDTH16_4_0[i, 4], WIDTH16_4_0[i, 5], WIDTH16_4_0[i, 6], widths);
                        }
                    }
                }    
                else
                {
                    for (int i = 0; i < 5; i++)
                    {
                        if (data >= WIDTH16_4_1[i, 0] && data <= WIDTH16_4_1[i, 1])
                        {
                            getGS1widths((data - WIDTH16_4_1[i, 0]) / (WIDTH16_4_1[i, 2]), WIDTH16_4_1[i, 3], WIDTH16_4_1[i, 4], WIDTH16_4_1[i, 5], WIDTH16_4_1[i, 6], widths);
                        }
                    }
                }
            }
            else if (modules == 15)
            {
                if (oddeven == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (data >= WIDTH15_4_0[i, 0] && data <= WIDTH15_4_0[i, 1])
                        {
                            getGS1widths((data - WIDTH15_4_0[i, 0]) / (WIDTH15_4_0[i, 2]), WIDTH15_4_0[i, 3], WIDTH15_4_0[i, 4], WIDTH15_4_0[i, 5], WIDTH15_4_0[i, 6], widths);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (data >= WIDTH15_4_1[i, 0] && data <= WIDTH15_4_1[i, 1])
                        {
                            getGS1widths((data - WIDTH15_4_1[i, 0]) % (WIDTH15_4_1[i, 2]), WIDTH15_4_1[i, 3], WIDTH15_4_1[i, 4], WIDTH15_4_1[i, 5], WIDTH15_4_1[i, 6], widths);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Expands the letter string into modules: 'A'..'I' become one to nine 'A' and 'a'..'i' one
        /// to nine 'a'. The result is then split into two 48-module rows with a separator row
        /// between them.
        /// </summary>
        private String convertToStacked(String data)
        {
            int i = 0;
            String total1 = "", total2 = "", total3 = "";
            for (i = 0; i < data.Length; i++)
            {
                if (data[i] == 'A')
                {
                    total1 += "A";
                }
                else if (data[i] == 'B')
                {
                    total1 += "AA";
                }
                else if (data[i] == 'C')
                {
                    total1 += "AAA";
                }
                else if (data[i] == 'D')
                {
                    total1 += "AAAA";
                }
                else if (data[i] == 'E')
                {
                    total1 += "AAAAA";
                }
                else if (data[i] == 'F')
                {
                    total1 += "AAAAAA";
                }
                else if (data[i] == 'G')
                {
                    total1 += "AAAAAAA";
                }
                else if (data[i] == 'H')
                {
                    total1 += "AAAAAAAA";
                }
                else if (data[i] == 'I')
                {
                    total1 += "AAAAAAAAA";
                }
                else if (data[i] == 'a')
                {
                    total1 += "a";
                }
                else if (data[i] == 'b')
                {
                    total1 += "aa";
                }
                else if (data[i] == 'c')
                {
                    total1 += "aaa";
                }
                else if (data[i] == 'd')
                {
                    total1 += "aaaa";
                }
                else if (data[i] == 'e')
                {
                    total1 += "aaaaa";
                }
                else if (data[i] == 'f')
                {
                    total1 += "aaaaaa";
                }
                else if (data[i] == 'g')
                {
                    total1 += "aaaaaaa";
                }
                else if (data[i] == 'h')
                {
                    total1 += "aaaaaaaa";
                }
                else if (data[i] == 'i')
                {
                    total1 += "aaaaaaaaa";
                }
            }
            i = 0;
            // Assumes at least 96 modules, the size mcode's output expands to.
            for (i = 0; i < 48; i++)
            {
                total2 += total1[i];
            }
            for (i = 48; i < 96; i++)
            {
                total3 += total1[i];
            }

            string[] lines = new string[3];
            int lnpos = 0;
            lines[lnpos] = "";


            for (i = 0; i < 48; i++)
            {
                lines[lnpos] += total2[i];
            }
            lines[lnpos] = lines[lnpos] + "Aa";
            lnpos = 2;
            lines[lnpos] = "Aa";
            for (i = 0; i < 48; i++)
            {
                lines[lnpos] += total3[i];
            }

            // The separator has four 'a' at each end. In columns 4..45 it is 'a' where both outer
            // rows are 'A', 'A' where both are 'a', and otherwise the opposite of its own previous
            // module.
            lnpos = 1;
            lines[lnpos] = "aaaa";
            for (i = 4; i < 46; i++)
            {
                if(lines[lnpos-1][i] == lines[lnpos + 1][i] && lines[lnpos - 1][i] == 'A')
                {
                    lines[lnpos] = lines[lnpos] + "a";
                }
                else if 
                    (lines[lnpos - 1][i] == lines[lnpos + 1][i] && lines[lnpos - 1][i] == 'a')
                {
                     lines[lnpos] = lines[lnpos] + "A";
                }
                else if (lines[lnpos][i - 1] == 'a')
                {
                    lines[lnpos] = lines[lnpos] + "A";
                }
                else if (lines[lnpos][i - 1] == 'A')
                {
                    lines[lnpos] = lines[lnpos] + "a";
                }
            }
            
            lines[lnpos] = lines[lnpos] + "aaaa";
            int columnnum = 48;
            String convertresult = "";
            // Each output character packs a block of two columns by three rows as six bits (row 0
            // weighs 32 and 16, row 1 weighs 8 and 4, row 2 weighs 2 and 1) plus 48. The 50
            // columns give 25 characters, from '0' for all 'a' to 'o' (111) for all 'A'.
            for(i = 0; i < 50; i = i + 2)
            {
                if (lines[0][i] == 'A')
                {
                    columnnum += 32;
                }
                if (lines[0][i+1] == 'A')
                {
                    columnnum += 16;
                }
                if (lines[1][i] == 'A')
                {
                    columnnum += 8;
                }
                if (lines[1][i + 1] == 'A')
                {
                    columnnum += 4;
                }
                if (lines[2][i] == 'A')
                {
                    columnnum += 2;
                }
                if (lines[2][i + 1] == 'A')
                {
                    columnnum += 1;
                }
                convertresult = convertresult + (char)columnnum;
                columnnum = 48;
            }
            return convertresult;
        }

        /// <summary>
        /// Same expansion and split as convertToStacked, but builds five rows: the halves in rows 0
        /// and 4, a separator below row 0, a constant row 2 and a separator above row 4.
        /// </summary>
        private String convertToStackedOmni(String data)
        {
            int i = 0;
            String total1 = "", total2 = "", total3 = "";
            for (i = 0; i < data.Length; i++)
            {
                if (data[i] == 'A')
                {
                    total1 += "A";
                }
                else if (data[i] == 'B')
                {
                    total1 += "AA";
                }
                else if (data[i] == 'C')
                {
                    total1 += "AAA";
                }
                else if (data[i] == 'D')
                {
                    total1 += "AAAA";
                }
                else if (data[i] == 'E')
                {
                    total1 += "AAAAA";
                }
                else if (data[i] == 'F')
                {
                    total1 += "AAAAAA";
                }
                else if (data[i] == 'G')
                {
                    total1 += "AAAAAAA";
                }
                else if (data[i] == 'H')
                {
                    total1 += "AAAAAAAA";
                }
                else if (data[i] == 'I')
                {
                    total1 += "AAAAAAAAA";
                }
                else if (data[i] == 'a')
                {
                    total1 += "a";
                }
                else if (data[i] == 'b')
                {
                    total1 += "aa";
                }
                else if (data[i] == 'c')
                {
                    total1 += "aaa";
                }
                else if (data[i] == 'd')
                {
                    total1 += "aaaa";
                }
                else if (data[i] == 'e')
                {
                    total1 += "aaaaa";
                }
                else if (data[i] == 'f')
                {
                    total1 += "aaaaaa";
                }
                else if (data[i] == 'g')
                {
                    total1 += "aaaaaaa";
                }
                else if (data[i] == 'h')
                {
                    total1 += "aaaaaaaa";
                }
                else if (data[i] == 'i')
                {
                    total1 += "aaaaaaaaa";
                }
            }
            i = 0;
            for (i = 0; i < 48; i++)
            {
                total2 += total1[i];
            }
            for (i = 48; i < 96; i++)
            {
                total3 += total1[i];
            }

            string[] lines = new string[5];
            int lnpos = 0;
            lines[lnpos] = "";


            for (i = 0; i < 48; i++)
            {
                lines[lnpos] += total2[i];
            }
            lines[lnpos] = lines[lnpos] + "Aa";
            lnpos = 4;
            lines[lnpos] = "Aa";
            for (i = 0; i < 48; i++)
            {
                lines[lnpos] += total3[i];
            }

            lnpos = 1;
            lines[lnpos] = "aaaa";
            char whichcolor = 'A';
            // Row 1 inverts row 0, except in columns 18..30, where an 'a' above yields alternating
            // 'A' and 'a'; each 'A' above gets 'a' and restarts the alternation at 'A'.
            for (i = 4; i < 46; i++)
            {
                if (i >= 18 && i <= 30)
                {
                    if (lines[lnpos - 1][i] == 'A')
                    {
                        whichcolor = 'A';
                        lines[lnpos] = lines[lnpos] + "a";
                    }
                    else if (lines[lnpos - 1][i] == 'a')
                    {
                        lines[lnpos] = lines[lnpos] + whichcolor;
                        if (whichcolor == 'A')
                        {
                            whichcolor = 'a';
                        }
                        else
                        {
                            whichcolor = 'A';
                        }
                    }
                }
                else
                {
                    if (lines[lnpos - 1][i] == 'A')
                    {
                        lines[lnpos] = lines[lnpos] + "a";
                    }
                    else if (lines[lnpos - 1][i] == 'a')
                    {
                        lines[lnpos] = lines[lnpos] + "A";
                    }
                }
            }
            lines[lnpos] = lines[lnpos] + "aaaa";

            lnpos = 2;
            lines[lnpos] = "aaaaaAaAaAaAaAaAaAaAaAaAaAaAaAaAaAaAaAaAaAaAaAaaaa";

            lnpos = 3;
            // Stays 1 only if row 4 columns 19..31 match finderrows exactly.
            int isitafinderpattern = 1;
            char[] finderrows ={'A','A','A','A','A','A','A','A','A','a','A','A','A'};
            for (i = 19; i < 32; i++)
            {
                if (lines[lnpos + 1][i] != finderrows[i - 19])
                {
                    isitafinderpattern = 0;
                    break;
                }
            }
            lines[lnpos] = "aaaa";
            whichcolor = 'A';
            // Row 3 inverts row 4 outside columns 19..31. Inside them it uses splitrows when the
            // finder matched, and otherwise applies row 1's alternation rule driven by row 4.
            for (i = 4; i < 46; i++)
            {
                if (i >= 4 && i <= 16)
                {
                    if (lines[lnpos + 1][i] == 'a')
                    {
                        lines[lnpos] = lines[lnpos] + "A";
                    }
                    else
                    {
                        lines[lnpos] = lines[lnpos] + "a";
                    }
                }
                if (i >= 17 && i <= 18)
                {
                    if (lines[lnpos + 1][i] == 'a')
                    {
                        lines[lnpos] = lines[lnpos] + "A";
                    }
                    else
                    {
                        lines[lnpos] = lines[lnpos] + "a";
                    }

                }
                if (i >= 19 && i <= 31)
                {
                    if (isitafinderpattern == 0)
                    {
                        if (lines[lnpos + 1][i] == 'a')
                        {
                            lines[lnpos] = lines[lnpos] + whichcolor;
                            if (whichcolor == 'A')
                            {
                                whichcolor = 'a';
                            }
                            else
                            {
                                whichcolor = 'A';
                            }
                        }
                        else
                        {
                            whichcolor = 'A';
                            lines[lnpos] = lines[lnpos] + 'a';
                        }
                    }
                    else
                    {
                        char[] splitrows ={'a','a','a','a','a','a','a','a','a','a','A','a','a'};
                        lines[lnpos] = lines[lnpos] + splitrows[i - 19];
                    }
                }
                if (i >= 32 && i <= 45)
                {
                    if (lines[lnpos + 1][i] == 'a')
                    {
                        lines[lnpos] = lines[lnpos] + "A";
                    }
                    else
                    {
                        lines[lnpos] = lines[lnpos] + "a";
                    }
                }
            }

            lines[lnpos] = lines[lnpos] + "aaaa";
            int columnnum = 48;
            String convertresult = "";
            // Packs each single column of five rows as bits 16, 8, 4, 2 and 1 plus 48, giving 50
            // characters in the range '0' (48) to 'O' (79).
            for (i = 0; i < 50; i++)
            {
                if (lines[0][i] == 'A')
                {
                    columnnum += 16;
                }
                if (lines[1][i] == 'A')
                {
                    columnnum += 8;
                }
                if (lines[2][i] == 'A')
                {
                    columnnum += 4;
                }
                if (lines[3][i] == 'A')
                {
                    columnnum += 2;
                }
                if (lines[4][i] == 'A')
                {
                    columnnum += 1;
                }
                convertresult = convertresult + (char)columnnum;
                columnnum = 48;
            }
            return convertresult;
        }
    }
}
