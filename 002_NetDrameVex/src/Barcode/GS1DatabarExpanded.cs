using System;
using System.Collections.Generic;

namespace Net.DrameVex.Barcode
{
    /// <summary>
    /// Builds the single-row GS1 DataBar Expanded symbol for data written "(AI)data(AI)data" as
    /// element widths, and holds the caption text.
    /// </summary>
    public class GS1DatabarExpanded
    {
        /// <summary>
        /// The five groups of the n = 17, K = 4 characters: highest value, lowest value, odd
        /// modules, odd widest, even modules, even widest and the number of even patterns.
        /// </summary>
        private static int[,] WIDTH17_4 = new int[,]
        {
            { 347,  0,    12, 7, 5,  2, 4 },
            { 1387, 348,  10, 5, 7,  4, 20 },
            { 2947, 1388, 8,  4, 9,  5, 52 },
            { 3987, 2948, 6,  3, 11, 6, 104 },
            { 4191, 3988, 4,  1, 13, 8, 204 }
        };

        /// <summary>
        /// Finder patterns A to F as five element widths.
        /// </summary>
        private static int[,] FINDERS = new int[,]
        {
            { 1, 8, 4, 1, 1 },
            { 3, 6, 4, 1, 1 },
            { 3, 4, 6, 1, 1 },
            { 3, 2, 8, 1, 1 },
            { 2, 6, 5, 1, 1 },
            { 2, 2, 9, 1, 1 }
        };

        /// <summary>
        /// Finder sequences for 2 to 11 character pairs. 2 * f is finder f and 2 * f + 1 is
        /// finder f reversed, so A1 = 0, A2 = 1, B1 = 2 and so on.
        /// </summary>
        private static int[][] FINDERSEQ = new int[][]
        {
            new int[] { 0, 1 },
            new int[] { 0, 3, 2 },
            new int[] { 0, 5, 2, 7 },
            new int[] { 0, 9, 2, 7, 4 },
            new int[] { 0, 9, 2, 7, 6, 11 },
            new int[] { 0, 9, 2, 7, 8, 11, 10 },
            new int[] { 0, 1, 2, 3, 4, 5, 6, 7 },
            new int[] { 0, 1, 2, 3, 4, 5, 6, 9, 8 },
            new int[] { 0, 1, 2, 3, 4, 5, 6, 9, 10, 11 },
            new int[] { 0, 1, 2, 3, 4, 7, 6, 9, 8, 11, 10 }
        };

        // AIs starting with these two digits have a predefined length and need no FNC1 after them.
        private const String FIXEDAIS = "00 01 02 03 04 11 12 13 14 15 16 17 18 19 20 31 32 33 34 35 36 41";
        // ISO 646 characters outside the alphanumeric set, coded 232 onwards in this order.
        private const String ISOSPECIALS = "!\"%&'()*+,-./:;<=>?_ ";
        private const char FNC1 = '\u001d';

        private GS1Databar14 databar14 = new GS1Databar14();
        private string humanText;

        public string encode(string data)
        {
            return mcode(data);
        }

        /// <summary>
        /// Picks the encodation method, writes the binary string, and lays out the check and data
        /// characters with their finders. Data that needs more than 21 data characters gives an
        /// empty result.
        /// </summary>
        private String mcode(String data)
        {
            List<String> ais = new List<String>(), vals = new List<String>();
            String method = "00", cdf = "", gp = "";
            bool gpfield = true;
            int first = 0;
            int i, j;

            humanText = data;
            foreach (String field in data.Split(new char[] { '(' }, StringSplitOptions.RemoveEmptyEntries))
            {
                String[] parts = field.Split(new char[] { ')' }, 2);
                ais.Add(parts[0]);
                // A short (01) is padded to 14 digits as in GS1Databar14.
                vals.Add(parts.Length < 2 ? "" : parts[0] == "01" ? parts[1].PadLeft(14, '0') : parts[1]);
            }

            // Method 1 compresses (01). The shorter methods also take a weight, date or price that
            // follows a GTIN starting with 9.
            if (ais.Count > 0 && ais[0] == "01" && isDigits(vals[0], 14))
            {
                method = "1";
                cdf = toBinary(vals[0][0] - '0', 4) + gtinBits(vals[0]);
                first = 1;
                if (vals[0][0] == '9' && ais.Count > 1 && ais[1].Length == 4)
                {
                    String ai = ais[1], val = vals[1];
                    int weight = isDigits(val, 6) ? int.Parse(val) : -1;
                    int date = ais.Count == 3 && isDigits(vals[2], 6) ? int.Parse(vals[2]) : -1;
                    bool dated = date >= 0 && ais[2].Length == 2 && "11 13 15 17".IndexOf(ais[2]) >= 0 &&
                        date / 100 % 100 >= 1 && date / 100 % 100 <= 12 && date % 100 <= 31;
                    if (ais.Count == 2 && ai == "3103" && weight >= 0 && weight <= 32767)
                    {
                        method = "0100";
                        cdf = gtinBits(vals[0]) + toBinary(weight, 15);
                    }
                    else if (ais.Count == 2 && weight >= 0 &&
                        (ai == "3202" && weight <= 9999 || ai == "3203" && weight <= 22767))
                    {
                        method = "0101";
                        cdf = gtinBits(vals[0]) + toBinary(ai == "3202" ? weight : weight + 10000, 15);
                    }
                    else if ((ai.StartsWith("310") || ai.StartsWith("320")) && weight >= 0 && weight <= 99999 &&
                        (ais.Count == 2 || dated))
                    {
                        // The method bits name the date AI and 310x or 320x. Date 38400 means none.
                        method = "0111" + toBinary((dated ? int.Parse(ais[2]) - 11 : 0) + (ai[1] == '2' ? 1 : 0), 3);
                        date = dated ? date / 10000 * 384 + (date / 100 % 100 - 1) * 32 + date % 100 : 38400;
                        cdf = gtinBits(vals[0]) + toBinary((ai[3] - '0') * 100000 + weight, 20) + toBinary(date, 16);
                    }
                    else if (ai.StartsWith("392") && ai[3] <= '3')
                    {
                        method = "01100";
                        cdf = gtinBits(vals[0]) + toBinary(ai[3] - '0', 2);
                        gp = val;
                    }
                    else if (ai.StartsWith("393") && ai[3] <= '3' && val.Length >= 3 && isDigits(val.Substring(0, 3), 3))
                    {
                        // The ISO 4217 currency code takes 10 bits, and the price follows.
                        method = "01101";
                        cdf = gtinBits(vals[0]) + toBinary(ai[3] - '0', 2) + toBinary(int.Parse(val.Substring(0, 3)), 10);
                        gp = val.Substring(3);
                    }
                    if (method != "1")
                    {
                        gpfield = method.Length == 5;
                        first = gpfield ? 2 : ais.Count;
                        if (gpfield && ais.Count > 2)
                        {
                            gp += FNC1;
                        }
                    }
                }
            }

            // The remaining AIs go to the general-purpose field, with FNC1 after a value of
            // variable length that is not the last.
            for (i = first; i < ais.Count; i++)
            {
                gp += ais[i] + vals[i];
                if (i < ais.Count - 1 && (ais[i].Length < 2 || FIXEDAIS.IndexOf(ais[i].Substring(0, 2)) < 0))
                {
                    gp += FNC1;
                }
            }

            // Linkage flag 0, the method, two bits for the symbol size when there is a
            // general-purpose field, then the compressed field.
            String bits = "0" + method;
            int vlfpos = bits.Length;
            if (gpfield)
            {
                bits += "00";
            }
            bits += cdf;

            // The general-purpose field starts in numeric mode (0) and latches to alphanumeric (1)
            // and ISO 646 (2) as the data needs. FNC1 returns to numeric.
            int mode = 0;
            i = 0;
            while (i < gp.Length)
            {
                char c = gp[i];
                if (mode == 0)
                {
                    if (i + 1 < gp.Length && numericValue(c) >= 0 && numericValue(gp[i + 1]) >= 0)
                    {
                        bits += toBinary(11 * numericValue(c) + numericValue(gp[i + 1]) + 8, 7);
                        i += 2;
                    }
                    else if (i + 1 == gp.Length && c >= '0' && c <= '9')
                    {
                        // A last single digit takes 4 bits (digit + 1) when 4 to 6 bits are left
                        // in the symbol, and otherwise 7 bits as the digit followed by FNC1.
                        int rem = remainingBits(bits.Length);
                        if (rem >= 4 && rem <= 6)
                        {
                            bits += toBinary(c - '0' + 1, 4).PadRight(rem, '0');
                        }
                        else
                        {
                            bits += toBinary(11 * (c - '0') + 10 + 8, 7);
                        }
                        i++;
                    }
                    else
                    {
                        bits += "0000";
                        mode = 1;
                    }
                }
                else if (c == FNC1)
                {
                    bits += "01111";
                    mode = 0;
                    i++;
                }
                else if (mode == 1)
                {
                    int run = numericRun(gp, i);
                    if (alphaBits(c) == null)
                    {
                        bits += "00100";
                        mode = 2;
                    }
                    else if (run >= 6 || run >= 4 && i + run == gp.Length)
                    {
                        bits += "000";
                        mode = 0;
                    }
                    else
                    {
                        bits += alphaBits(c);
                        i++;
                    }
                }
                else
                {
                    if (numericRun(gp, i) >= 4 && nextIsoOnly(gp, i) >= 10)
                    {
                        bits += "000";
                        mode = 0;
                    }
                    else if (alphaRun(gp, i) >= 5 && nextIsoOnly(gp, i) >= 10)
                    {
                        bits += "00100";
                        mode = 1;
                    }
                    else
                    {
                        bits += isoBits(c);
                        i++;
                    }
                }
            }

            // Padding is "00100" repeated, after a latch out of numeric mode.
            int padlength = remainingBits(bits.Length);
            String pad = mode == 0 ? "0000" : "";
            while (pad.Length < padlength)
            {
                pad += "00100";
            }
            bits += pad.Substring(0, padlength);
            if (bits.Length > 252)
            {
                return "";
            }
            int datalen = bits.Length / 12;
            if (gpfield)
            {
                // Parity of the symbol character count, and whether it is above 14.
                bits = bits.Substring(0, vlfpos) + (datalen + 1) % 2 + (datalen + 1 > 14 ? "1" : "0") + bits.Substring(vlfpos + 2);
            }

            // Characters 1 to datalen hold 12 bits each. Character 0 is the check character:
            // 211 * (symbol characters - 4) + the weighted width sum mod 211. The weights are
            // 3^k mod 211, with k set by the finder next to the character.
            int[,] chars = new int[datalen + 1, 8];
            int[] seq = FINDERSEQ[(datalen - 2) / 2];
            int checksum = 0;
            for (i = 1; i <= datalen; i++)
            {
                charWidths(Convert.ToInt32(bits.Substring((i - 1) * 12, 12), 2), chars, i);
                int weight = 1;
                for (j = 0; j < 8 * (2 * seq[i / 2] - 1 + i % 2); j++)
                {
                    weight = weight * 3 % 211;
                }
                for (j = 0; j < 8; j++)
                {
                    checksum += chars[i, j] * weight;
                    weight = weight * 3 % 211;
                }
            }
            charWidths(211 * (datalen - 3) + checksum % 211, chars, 0);

            // Each pair is a left character, its finder and a right character read backwards.
            String result = "11";
            for (i = 0; i <= datalen; i++)
            {
                for (j = 0; j < 8; j++)
                {
                    result += (char)(chars[i, i % 2 == 0 ? j : 7 - j] + '0');
                }
                if (i % 2 == 0)
                {
                    for (j = 0; j < 5; j++)
                    {
                        result += (char)(FINDERS[seq[i / 2] / 2, seq[i / 2] % 2 == 0 ? j : 4 - j] + '0');
                    }
                }
            }
            result += "11";

            // Odd elements are light ('a'-'i') and even elements dark ('A'-'I').
            return databar14.toElements(result);
        }

        public String getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// Writes the 8 element widths of the character for val into row index of chars, odd
        /// and even elements interleaved.
        /// </summary>
        private void charWidths(int val, int[,] chars, int index)
        {
            int[] odd = new int[4], even = new int[4];
            int g = 0;
            while (val > WIDTH17_4[g, 0])
            {
                g++;
            }
            val -= WIDTH17_4[g, 1];
            databar14.getGS1widths(val / WIDTH17_4[g, 6], WIDTH17_4[g, 2], 4, WIDTH17_4[g, 3], 0, odd);
            databar14.getGS1widths(val % WIDTH17_4[g, 6], WIDTH17_4[g, 4], 4, WIDTH17_4[g, 5], 1, even);
            for (int i = 0; i < 4; i++)
            {
                chars[index, i * 2] = odd[i];
                chars[index, i * 2 + 1] = even[i];
            }
        }

        /// <summary>
        /// Bits still free in the symbol after length bits: whole 12-bit characters, counting
        /// the check character, and at least 4 of them.
        /// </summary>
        private int remainingBits(int length)
        {
            int size = (length + 12 + 11) / 12 * 12;
            if (size < 48)
            {
                size = 48;
            }
            return size - length - 12;
        }

        // GTIN digits 2 to 13 in four groups of three, 10 bits each.
        private String gtinBits(String gtin)
        {
            String bits = "";
            for (int i = 1; i < 13; i += 3)
            {
                bits += toBinary(int.Parse(gtin.Substring(i, 3)), 10);
            }
            return bits;
        }

        private String toBinary(int value, int length)
        {
            return Convert.ToString(value, 2).PadLeft(length, '0');
        }

        private bool isDigits(String s, int length)
        {
            if (s.Length != length)
            {
                return false;
            }
            foreach (char c in s)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }

        // 0-9 for a digit and 10 for FNC1 in numeric mode, -1 for anything else.
        private int numericValue(char c)
        {
            if (c == FNC1)
            {
                return 10;
            }
            return c >= '0' && c <= '9' ? c - '0' : -1;
        }

        // Characters from i that numeric mode can take in pairs, plus a last single digit.
        private int numericRun(String gp, int i)
        {
            int n = 0;
            while (i + n + 1 < gp.Length && numericValue(gp[i + n]) >= 0 && numericValue(gp[i + n + 1]) >= 0)
            {
                n += 2;
            }
            if (i + n == gp.Length - 1 && gp[i + n] >= '0' && gp[i + n] <= '9')
            {
                n++;
            }
            return n;
        }

        private int alphaRun(String gp, int i)
        {
            int n = 0;
            while (i + n < gp.Length && (gp[i + n] == FNC1 || alphaBits(gp[i + n]) != null))
            {
                n++;
            }
            return n;
        }

        // Distance to the next character only ISO 646 mode can take, counted up to 10.
        private int nextIsoOnly(String gp, int i)
        {
            int n;
            for (n = 0; n < 10 && i + n < gp.Length; n++)
            {
                if (alphaBits(gp[i + n]) == null && isoBits(gp[i + n]) != null)
                {
                    break;
                }
            }
            return i + n < gp.Length ? n : 10;
        }

        private String alphaBits(char c)
        {
            if (c >= '0' && c <= '9')
            {
                return toBinary(c - 43, 5);
            }
            if (c >= 'A' && c <= 'Z')
            {
                return toBinary(c - 33, 6);
            }
            if ("*,-./".IndexOf(c) >= 0)
            {
                return toBinary(58 + "*,-./".IndexOf(c), 6);
            }
            return null;
        }

        private String isoBits(char c)
        {
            if (c >= '0' && c <= '9')
            {
                return toBinary(c - 43, 5);
            }
            if (c >= 'A' && c <= 'Z')
            {
                return toBinary(c - 1, 7);
            }
            if (c >= 'a' && c <= 'z')
            {
                return toBinary(c - 7, 7);
            }
            if (ISOSPECIALS.IndexOf(c) >= 0)
            {
                return toBinary(232 + ISOSPECIALS.IndexOf(c), 8);
            }
            return null;
        }
    }
}
