/*
 * Turns a string of digits into letter-coded bar and space widths, plus a "(01)" human-readable
 * text. dalrotia cuts or pads the input to fourteen digits. It then splits the first thirteen,
 * with an optional leading 1, into four values by mixed-radix division. getGS1widths and combins
 * turn each value into odd and even element widths, and a weighted checksum of all widths picks
 * two finder patterns before everything is joined with guards and mapped to letters. Each call
 * overwrites the instance's working arrays and humanText, and the two convertToStacked methods
 * pack such a letter string into three-row or five-row column codes.
 */
using System;

namespace Net.DrameVex.Dalrotia
{

    public class GS1Databar14
    {


        /// <summary>
        /// Each row is [lowest value, highest value, divisor, module total, element count, widest
        /// element, no-narrow flag] for 16-module characters. This table is read with the remainder
        /// of (value - lowest) / divisor, and its ranges together cover 0..2840.
        /// </summary>
        private static int[,] WIDTH16_4_0 = {{ 0, 160, 1, 4, 4, 1, 0},
		{ 161, 960, 10, 6, 4, 3, 0},
		{ 961, 2014, 34, 8, 4, 5, 0},
		{ 2015, 2714, 70, 10, 4, 6, 0},
		{ 2715, 2840, 126, 12, 4, 8, 0}};

        /// <summary>
        /// Read with the quotient of the same division; each row's module total pairs with
        /// WIDTH16_4_0's so the two sum to 16, e.g. 12 + 4.
        /// </summary>
        private static int[,] WIDTH16_4_1 = {{ 0, 160, 1, 12, 4, 8, 1},
		{ 161, 960, 10, 10, 4, 6, 1},
		{ 961, 2014, 34, 8, 4, 4, 1},
		{ 2015, 2714, 70, 6, 4, 3, 1},
		{ 2715, 2840, 126, 4, 4, 1, 1}};

        /// <summary>
        /// Rows for 15-module characters, read with the quotient; ranges cover 0..1596, and each
        /// module total pairs with WIDTH15_4_1's to make 15, e.g. 10 + 5.
        /// </summary>
        private static int[,] WIDTH15_4_0 = {{ 0, 335, 4, 10, 4, 7, 1},
		{ 336, 1035, 20, 8, 4, 5, 1},
		{ 1036, 1515, 48, 6, 4, 3, 1},
		{ 1516, 1596, 81, 4, 4, 1, 1}};
        /// <summary>
        /// Read with the remainder of (value - lowest) / divisor from the matching row.
        /// </summary>
        private static int[,] WIDTH15_4_1 = {{ 0, 335, 4, 5, 4, 2, 0},
		{ 336, 1035, 20, 7, 4, 4, 0},
		{ 1036, 1515, 48, 9, 4, 6, 0},
		{ 1516, 1596, 81, 11, 4, 8, 0}};

        /// <summary>
        /// Weights per character row: column 2k multiplies the k-th odd width and 2k+1 the k-th
        /// even width, and the summed products are reduced modulo 79.
        /// </summary>
        private static int[,] CHECKSUM = {{ 1, 3, 9, 27, 2, 6, 18, 54},
		{ 4, 12, 36, 29, 8, 24, 72, 58},
		{ 16, 48, 65, 37, 32, 17, 51, 74},
		{ 64, 34, 23, 69, 49, 68, 46, 59}};

        /// <summary>
        /// Nine five-element finder patterns, each 15 modules wide; the first finder is written
        /// forward and the second reversed.
        /// </summary>
        private static int[,] GS1DATABAR14FINDERS = {{3,8,2,1,1},
		{3,5,5,1,1},
		{3,3,7,1,1},
		{3,1,9,1,1},
		{2,7,4,1,1},
		{2,5,6,1,1},
		{2,3,8,1,1},
		{1,5,7,1,1},
		{1,3,9,1,1}};

        /// <summary>
        /// Scratch buffers filled by getGS1widths for the character in progress; they are copied
        /// into the results arrays before the next character reuses them.
        /// </summary>
        private int[] widthsodd = new int[4];
        private int[] widthseven = new int[4];
        /// <summary>
        /// Final odd and even widths of characters one to four, held until the output string is
        /// assembled.
        /// </summary>
        private int[] results1odd = new int[4];
        private int[] results1even = new int[4];
        private int[] results2odd = new int[4];
        private int[] results2even = new int[4];
        private int[] results3odd = new int[4];
        private int[] results3even = new int[4];
        private int[] results4odd = new int[4];
        private int[] results4even = new int[4];

        /// <summary>
        /// Set by each dalrotia call and read back by getHumanText.
        /// </summary>
        private string humanText;

        /// <summary>
        /// Returns one letter per element, alternating lowercase and uppercase starting lowercase,
        /// with 'a'..'i' or 'A'..'I' standing for widths 1 to 9.
        /// </summary>
        public string generate(string data, int linkage)
        {
            return dalrotia(data, linkage);
        }

        private string dalrotia(string data, int linkage)
        {
            string value = "";
            string dataFiltered = filterInput(data);
            long dataInt = 0;
            long V;
            long X = 0;
            long M = 0;
            long Y = 0;
            long L = 0;
            long P = 0;
            long weightedsum = 0;
            long checksum, cs, finder1val, finder2val;
            int finder1pat, finder2pat;
            int dataCount = dataFiltered.Length;
            int padCount;
            int j;
            int x1;

            //if too long, trim end
            if (dataCount > 14)
                dataFiltered = dataFiltered.Remove(14, dataCount - 14);

            //if too short, add 0s
            if (dataCount < 14)
            {
                // Zeros go in front one at a time, e.g. "123" becomes eleven zeros followed by
                // 123.
                padCount = 14 - dataCount;
                for (j = 0; j < padCount; j++)
                    dataFiltered = dataFiltered.Insert(0, "0");
            }

            // After trimming or padding the length is exactly 14, so the text is "(01)" followed
            // by all fourteen digits as given.
            int tempLen = dataFiltered.Length;
            if (tempLen > 14)
                humanText = "(01)" + dataFiltered.Substring(tempLen - 14, 14);
            else
                humanText = "(01)" + dataFiltered;


            // Only the first thirteen digits are encoded; the fourteenth appears only in humanText
            // and is neither recomputed nor checked.
            dataFiltered = dataFiltered.Substring(0, 13);

            // Any linkage other than 1 leaves a 13-digit number; with 1 the value becomes 10^13
            // plus it, which still fits a long.
            if (linkage == 1)
                dataFiltered = "1" + dataFiltered;

            for (j = 0; j < dataFiltered.Length; j++)
                dataInt = dataInt * 10 + (dataFiltered[j] - 48);

            weightedsum = 0;
            // 4537077 is 1597 * 2841, so these divisions give Y and M in 0..2840 and L and X in
            // 0..1596, matching the 16- and 15-module table ranges. Example: 4537078 gives V = 1
            // and P = 1, so Y = 0, L = 1, M = 0 and X = 1.
            V = dataInt / 4537077L;
            P = dataInt % 4537077L;

            Y = V / 1597L;
            L = V % 1597L;
            M = P / 1597L;
            X = P % 1597L;

            // Odd widths use oddeven 1 and even widths oddeven 0; each loop copies the buffers out
            // and adds that character's row of weights to weightedsum.
            getGS1widths(Y, 1, 16, widthsodd);
            getGS1widths(Y, 0, 16, widthseven);
            for (j = 0; j < 4; j++)
            {
                results1odd[j] = widthsodd[j];
                results1even[j] = widthseven[j];
                weightedsum += CHECKSUM[0, j * 2] * widthsodd[j] + CHECKSUM[0, j * 2 + 1] * widthseven[j];
            }
            // Characters two and four use the 15-module tables, characters one and three the
            // 16-module ones.
            getGS1widths(L, 1, 15, widthsodd);
            getGS1widths(L, 0, 15, widthseven);
            for (j = 0; j < 4; j++)
            {
                results2odd[j] = widthsodd[j];
                results2even[j] = widthseven[j];
                weightedsum += CHECKSUM[1, j * 2] * widthsodd[j] + CHECKSUM[1, j * 2 + 1] * widthseven[j];
            }
            getGS1widths(M, 1, 16, widthsodd);
            getGS1widths(M, 0, 16, widthseven);
            for (j = 0; j < 4; j++)
            {
                results3odd[j] = widthsodd[j];
                results3even[j] = widthseven[j];
                weightedsum += CHECKSUM[2, j * 2] * widthsodd[j] + CHECKSUM[2, j * 2 + 1] * widthseven[j];
            }
            getGS1widths(X, 1, 15, widthsodd);
            getGS1widths(X, 0, 15, widthseven);
            for (j = 0; j < 4; j++)
            {
                results4odd[j] = widthsodd[j];
                results4even[j] = widthseven[j];
                weightedsum += CHECKSUM[3, j * 2] * widthsodd[j] + CHECKSUM[3, j * 2 + 1] * widthseven[j];
            }

            checksum = weightedsum % 79;

            cs = checksum;
            // The remapping skips 8 and 72, so cs covers 0..80 without those two and splits into
            // two finder indices 0..8. Example: checksum 8 becomes 9, giving finders 1 and 0;
            // checksum 78 becomes 80, giving 8 and 8.
            if (cs >= 8)
                cs++;
            if (cs >= 72)
                cs++;

            finder1val = cs / 9;
            finder2val = cs % 9;
            // Layout: guard 1,1, character one, finder one, character two reversed with even
            // before odd, character four, finder two reversed, character three reversed, guard
            // 1,1. That is 46 widths summing to 96 modules.
            value = "11";
            for (x1 = 0; x1 < 4; x1++)
            {
                // Widths become the characters '1'..'9' by adding 48.
                value = value + (char)(results1odd[x1] + 48) + (char)(results1even[x1] + 48);
            }
            for (x1 = 0; x1 < 5; x1++)
            {
                finder1pat = GS1DATABAR14FINDERS[finder1val, x1];
                value += (char)(finder1pat + 48);
            }
            for (x1 = 3; x1 >= 0; x1--)
            {
                value = value + (char)(results2even[x1] + 48) + (char)(results2odd[x1] + 48);
            }
            for (x1 = 0; x1 < 4; x1++)
            {
                value = value + (char)(results4odd[x1] + 48) + (char)(results4even[x1] + 48);
            }
            for (x1 = 4; x1 >= 0; x1--)
            {
                finder2pat = GS1DATABAR14FINDERS[finder2val, x1];
                value += (char)(finder2pat + 48);
            }
            for (x1 = 3; x1 >= 0; x1--)
            {
                value = value + (char)(results3even[x1] + 48) + (char)(results3odd[x1] + 48);
            }
            value += "11";

            // Width characters (49..57) become 'a'..'i' by adding 48 at even positions and
            // 'A'..'I' by adding 16 at odd positions.
            string encoded = "";
            int count = 0;
            for (j = 0; j < value.Length; j++)
            {
                if (count == 0)
                {
                    encoded += (char)(value[j] + 48);
                    count = 1;
                }
                else
                {
                    encoded += (char)(value[j] + 16);
                    count = 0;
                }

            }

            return encoded;
        }

        public string getHumanText()
        {
            // Null until generate has run on this instance.
            return humanText;
        }

        /// <summary>
        /// Keeps only ASCII digits in order; an empty or digit-free input yields "", which dalrotia
        /// then pads to fourteen zeros.
        /// </summary>
        private string filterInput(String data) {
            string sb = "";
            int j;
            int n = data.Length;
            char c;
            for (j = 0; j < n; j++)
            {
                c = data[j];
                if (c >= '0' && c <= '9') {
                    sb = sb.Insert(sb.Length, c.ToString());
                }
            }
            return sb;
        }

        /// <summary>
        /// Returns the binomial coefficient C(n, r) by multiplying n down to the larger of r and n
        /// - r, dividing by 1, 2, ... along the way so the partial product stays whole and small.
        /// Example: combins(10, 2) gives 10 / 1 = 10, then 90 / 2 = 45. r = 0 or r = n returns 1.
        /// </summary>
        private int combins(int n, int r)
        {
            int maxDenom, minDenom;
            int val;
            int j;
            if (n - r > r) {
                minDenom = r;
                maxDenom = n - r;
            } else {
                minDenom = n - r;
                maxDenom = r;
            }
            val = 1;
            j = 1;
            for (int i = n; i > maxDenom; i--) {
                val *= i;
                if (j <= minDenom) {
                    val /= j;
                    j++;
                }
            }
            while (j <= minDenom) { /* Now get any leftover divisors after cancelling any  multiplications */
                val /= j;
                j++;
            }
            return val;
        }

        /// <summary>
        /// Turns index val into the val-th width arrangement of the given element count summing to
        /// n modules, none wider than maxWidth. Each element but the last tries widths 1, 2, ...,
        /// subtracting the arrangements that start with that width until val would go negative.
        /// That count is then added back, the width is kept, and the last element takes the
        /// leftover modules. Example: val 0, n 12, 4 elements, maxWidth 8, noNarrow 1 gives 1, 1,
        /// 2, 8.
        /// </summary>
        private void getGS1widths(long val, int n, int elements, int maxWidth, int noNarrow, int[] widths)
        {
            int bar = 0;
            int narrowMask = 0;
            int elmWidth, subVal, lessVal;
            int i;

            for (bar = 0; bar < elements - 1; bar++) {
                elmWidth = 1;
                narrowMask |= (1 << bar);
                while (true) {
                    subVal = combins(n - elmWidth - 1, elements - bar - 2);
                    // narrowMask keeps a bit for each element so far still at width 1. When
                    // noNarrow is 0 and none is narrow, the arrangements whose remaining elements
                    // also avoid width 1 are removed from the count.
                    if ((noNarrow == 0) && (narrowMask == 0) && (n - elmWidth - (elements - bar - 1) >= (elements - bar - 1))) {
                        subVal -= combins(n - elmWidth - (elements - bar), elements - bar - 2);
                    }
                    // With two or more elements left, arrangements where a remaining element
                    // exceeds maxWidth are subtracted; with one left, its single arrangement is
                    // dropped if that element would exceed maxWidth.
                    if (elements - bar - 1 > 1) {
                        lessVal = 0;
                        for (i = n - elmWidth - (elements - bar - 2); i > maxWidth; i--) {
                            lessVal += combins(n - elmWidth - i - 1, elements - bar - 3);
                        }
                        subVal -= lessVal * (elements - 1 - bar);
                    } else if (n - elmWidth > maxWidth) {
                        subVal--;
                    }
                    val -= subVal;
                    if (val < 0) {
                        break; /* No good */
                    }
                    elmWidth++;
                    // A widened element loses its narrow bit; breaking out leaves the bit set for
                    // the elements that follow.
                    narrowMask &= ~(1 << bar);
                }
                val += subVal;
                n -= elmWidth;
                widths[bar] = elmWidth;
            }
            widths[bar] = n;
        }

        /// <summary>
        /// Finds the row whose range holds data and passes that row's parameters with the quotient
        /// or remainder of the offset. Example: 16-module data 500 falls in 161..960 with offset
        /// 339, so odd uses 339 / 10 = 33 over 10 modules and even uses 339 % 10 = 9 over 6. A
        /// value in no row, or modules other than 15 or 16, leaves widths unchanged.
        /// </summary>
        private void getGS1widths(long data, int oddeven, int modules, int[] widths)
        {
            int i;
            if (modules == 16) {
                if (oddeven == 0) {
                    for (i = 0; i < 5; i++) {
                        if ((data >= WIDTH16_4_0[i, 0]) && (data <= WIDTH16_4_0[i, 1])) {
                            getGS1widths((int) ((data - WIDTH16_4_0[i, 0])%WIDTH16_4_0[i, 2]), WIDTH16_4_0[i, 3], WIDTH16_4_0[i, 4], WIDTH16_4_0[i, 5], WIDTH16_4_0[i, 6], widths);
                        }
                    }
                } else {
                    for (i = 0; i < 5; i++) {
                        if ((data >= WIDTH16_4_1[i, 0]) && (data <= WIDTH16_4_1[i, 1])) {
                            getGS1widths((int) ((data - WIDTH16_4_1[i, 0])/WIDTH16_4_1[i, 2]), WIDTH16_4_1[i, 3], WIDTH16_4_1[i, 4], WIDTH16_4_1[i, 5], WIDTH16_4_1[i, 6], widths);
                        }
                    }
                }
            } else if (modules == 15) {
                if (oddeven == 0) {
                    for (i = 0; i < 4; i++) {
                        if ((data >= WIDTH15_4_0[i, 0]) && (data <= WIDTH15_4_0[i, 1])) {
                            getGS1widths((int) ((data - WIDTH15_4_0[i, 0])/WIDTH15_4_0[i, 2]), WIDTH15_4_0[i, 3], WIDTH15_4_0[i, 4], WIDTH15_4_0[i, 5], WIDTH15_4_0[i, 6], widths);
                        }
                    }
                } else {
                    for (i = 0; i < 4; i++) {
                        if ((data >= WIDTH15_4_1[i, 0]) && (data <= WIDTH15_4_1[i, 1])) {
                            getGS1widths((int) ((data - WIDTH15_4_1[i, 0])%WIDTH15_4_1[i, 2]), WIDTH15_4_1[i, 3], WIDTH15_4_1[i, 4], WIDTH15_4_1[i, 5], WIDTH15_4_1[i, 6], widths);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Expands each width letter into that many 'A' or 'a' modules, skipping other characters,
        /// then builds three 50-column rows. The rows are the first 48 modules plus "Aa", a
        /// computed middle row, and "Aa" plus modules 48..95. Input must expand to at least 96
        /// modules, as dalrotia's output does, or Substring or the indexer throws.
        /// </summary>
        private string convertToStacked(string data)
        {
            string[] lines = new string[3];

            string rawVal = "";
            string rawVal2;
            int i;
            int j;
            int k;
            int charValue;
            for (int s = 0; s < data.Length; s++)
            {
                if (data[s] == 'A')
                    rawVal += "A";
                else if (data[s] == 'B')
                    rawVal += "AA";
                else if (data[s] == 'C')
                    rawVal += "AAA";
                else if (data[s] == 'D')
                    rawVal += "AAAA";
                else if (data[s] == 'E')
                    rawVal += "AAAAA";
                else if (data[s] == 'F')
                    rawVal += "AAAAAA";
                else if (data[s] == 'G')
                    rawVal += "AAAAAAA";
                else if (data[s] == 'H')
                    rawVal += "AAAAAAAA";
                else if (data[s] == 'I')
                    rawVal += "AAAAAAAAA";
                else if (data[s] == 'a')
                    rawVal += "a";
                else if (data[s] == 'b')
                    rawVal += "aa";
                else if (data[s] == 'c')
                    rawVal += "aaa";
                else if (data[s] == 'd')
                    rawVal += "aaaa";
                else if (data[s] == 'e')
                    rawVal += "aaaaa";
                else if (data[s] == 'f')
                    rawVal += "aaaaaa";
                else if (data[s] == 'g')
                    rawVal += "aaaaaaa";
                else if (data[s] == 'h')
                    rawVal += "aaaaaaaa";
                else if (data[s] == 'i')
                    rawVal += "aaaaaaaaa";
            }

            rawVal2 = rawVal.Substring(0, 48);
            lines[0] = "";

            for (k = 0; k < 48; k++)
            {
                lines[0] = lines[0] + rawVal2[k];
            }
            lines[0] = lines[0] + "Aa";
            j = 2;
            lines[j] = "Aa";
            for (k = 0; k < 48; k++)
            {
                lines[j] = lines[j] + rawVal[48 + k];
            }
            j = 1;
            lines[j] = "aaaa";
            // Middle-row columns 4..45 are 'a' under two 'A', 'A' under two 'a', and otherwise the
            // opposite of the previous middle column; four 'a' on each end make 50.
            for (i = 4; i < 46; i++)
            {
                if (lines[j - 1][i] == lines[j + 1][i] && lines[j - 1][i] == 'A')
                {
                    lines[j] = lines[j] + "a"; // A AND A
                }
                else if (lines[j - 1][i] == lines[j + 1][i] && lines[j - 1][i] == 'a')
                {
                    lines[j] = lines[j] + "A"; // a AND a
                }
                else if (lines[j][i - 1] == 'a')
                {
                    lines[j] = lines[j] + "A"; // a followed by A
                }
                else if (lines[j][i - 1] == 'A')
                {
                    lines[j] = lines[j] + "a"; // A followed by a
                }
            }
            lines[j] = lines[j] + "aaaa";
            charValue = 48;
            string finalString = "";
            // Each column pair becomes one character: six bits from the top row down, left column
            // first, weighted 32 to 1 and added to 48, giving '0'..'o' and 25 characters.
            for (i = 0; i < 50; i += 2)
            {
                if (lines[0][i] == 'A')
                    charValue += 32;
                if (lines[0][i + 1] == 'A')
                    charValue += 16;
                if (lines[1][i] == 'A')
                    charValue += 8;
                if (lines[1][i + 1] == 'A')
                    charValue += 4;
                if (lines[2][i] == 'A')
                    charValue += 2;
                if (lines[2][i + 1] == 'A')
                    charValue += 1;
                finalString = finalString + (char)charValue;
                charValue = 48;
            }
            return finalString;
        }


        /// <summary>
        /// Same expansion and outer rows as convertToStacked, but five rows: top, a row derived
        /// from the top, a fixed row, a row derived from the bottom, and bottom.
        /// </summary>
        private String convertToStackedOmni(String data)
        {
            String[] lines = new String[5];

            String rawVal = "";
            String rawVal2;
            int i;
            int j;
            int k;
            char order = ('A');
            int charValue;
            char[] PS15;
            for (int s = 0; s < data.Length; s++)
            {
                if (data[s] == 'A')
                    rawVal += "A";
                else if (data[s] == 'B')
                    rawVal += "AA";
                else if (data[s] == 'C')
                    rawVal += "AAA";
                else if (data[s] == 'D')
                    rawVal += "AAAA";
                else if (data[s] == 'E')
                    rawVal += "AAAAA";
                else if (data[s] == 'F')
                    rawVal += "AAAAAA";
                else if (data[s] == 'G')
                    rawVal += "AAAAAAA";
                else if (data[s] == 'H')
                    rawVal += "AAAAAAAA";
                else if (data[s] == 'I')
                    rawVal += "AAAAAAAAA";
                else if (data[s] == 'a')
                    rawVal += "a";
                else if (data[s] == 'b')
                    rawVal += "aa";
                else if (data[s] == 'c')
                    rawVal += "aaa";
                else if (data[s] == 'd')
                    rawVal += "aaaa";
                else if (data[s] == 'e')
                    rawVal += "aaaaa";
                else if (data[s] == 'f')
                    rawVal += "aaaaaa";
                else if (data[s] == 'g')
                    rawVal += "aaaaaaa";
                else if (data[s] == 'h')
                    rawVal += "aaaaaaaa";
                else if (data[s] == 'i')
                    rawVal += "aaaaaaaaa";
            }

            rawVal2 = rawVal.Substring(0, 48);
            lines[0] = "";

            for (k = 0; k < 48; k++)
            {
                lines[0] = lines[0] + rawVal2[k];
            }
            lines[0] = lines[0] + "Aa";
            j = 4;
            lines[j] = "Aa";
            for (k = 0; k < 48; k++)
            {
                lines[j] = lines[j] + rawVal[48 + k];
            }
            j = 1;
            lines[j] = "aaaa";
            // Row 1 inverts the top row, except in columns 18..30, where a top 'A' gives 'a' and
            // resets order, and each top 'a' takes order, which flips 'A', 'a', 'A'...
            for (i = 4; i < 46; i++)
            {
                if (i >= 18 && i <= 30) // if in ALT section
                {
                    if (lines[j - 1][i] == 'A')
                    {
                        order = ('A');
                        lines[j] = lines[j] + "a";
                    }
                    else if (lines[j - 1][i] == 'a')
                    {
                        lines[j] = lines[j] + (order);
                        if (order == 'A')
                            order = 'a';
                        else
                            order = 'A';
                    }
                }
                else // standard: invert the row above
                {
                    if (lines[j - 1][i] == 'A')
                    {
                        lines[j] = lines[j] + "a";
                    }
                    else if (lines[j - 1][i] == 'a')
                    {
                        lines[j] = lines[j] + "A";
                    }
                }

            }
            lines[j] = lines[j] + "aaaa";
            j = 2;
            lines[j] = "aaaaaAaAaAaAaAaAaAaAaAaAaAaAaAaAaAaAaAaAaAaAaAaaaa";
            j = 3;
            bool altcheck = true;
            char[] comparisonArray = {'A', 'A', 'A', 'A', 'A', 'A', 'A', 'A', 'A', 'a', 'A', 'A', 'A'};


            // altcheck stays true only if bottom-row columns 19..31 match comparisonArray exactly;
            // row 3 then uses the fixed PS15 pattern there instead of alternating.
            for (i = 19; i < 32; i++)
            {
                if (lines[j + 1][i] == comparisonArray[i - 19])
                {
                    continue;
                }
                else
                {
                    altcheck = false;
                    break;
                }
            }
            lines[j] = "aaaa";
            order = 'A';
            // Columns 4..18 and 32..45 invert the bottom row; columns 19..31 use PS15 or the same
            // alternation as row 1, driven by the bottom row.
            for (i = 4; i < 46; i++)
            {
                if (i >= 4 && i <= 16)
                {
                    if (lines[j + 1][i] == 'a')
                    {
                        lines[j] = lines[j] + "A";
                    }
                    else
                    {
                        lines[j] = lines[j] + "a";
                    }
                }
                if (i >= 17 && i <= 18)
                {
                    if (lines[j + 1][i] == 'a')
                    {
                        lines[j] = lines[j] + "A";
                    }
                    else
                    {
                        lines[j] = lines[j] + "a";
                    }
                }

                if (i >= 19 && i <= 31) // if in ALT section
                {
                    if (altcheck == false)
                    {
                        if (lines[j + 1][i] == 'a')
                        {
                            lines[j] = lines[j] + (order);
                            if (order == 'A')
                                order = 'a';
                            else
                                order = 'A';
                        }
                        else
                        {
                            order = 'A';
                            lines[j] = lines[j] + 'a';
                        }
                    }
                    else
                    {

                        PS15 = new char[] { 'a', 'a', 'a', 'a', 'a', 'a', 'a', 'a', 'a', 'a', 'A', 'a', 'a' };
                        lines[j] = lines[j] + (PS15[i - 19]);
                    }
                }
                if (i >= 32 && i <= 45)
                {
                    if (lines[j + 1][i] == 'a')
                    {
                        lines[j] = lines[j] + "A";
                    }
                    else
                    {
                        lines[j] = lines[j] + "a";
                    }
                }
            }
            lines[j] = lines[j] + "aaaa";
            charValue = 48;
            String finalString = "";
            // Each column becomes one character: five bits from the top row (16) to the bottom (1)
            // added to 48, giving '0'..'O' and 50 characters.
            for (i = 0; i < 50; i += 1)
            {

                if (lines[0][i] == 'A')
                    charValue += 16;
                if (lines[1][i] == 'A')
                    charValue += 8;
                if (lines[2][i] == 'A')
                    charValue += 4;
                if (lines[3][i] == 'A')
                    charValue += 2;
                if (lines[4][i] == 'A')
                    charValue += 1;

                finalString = finalString + (char)charValue;
                charValue = 48;
            }
            return finalString;
        }
    }
}
