/*
 * Turns any string into a five-digit pattern of 'w' and 'b' modules. encode asks mcode for a
 * packed symbol string, then expands each character of it into a fixed run of modules. mcode keeps
 * only the digits (through filterInput) and forces exactly five of them. Their weighted sum, taken
 * mod 10, picks a row of EXT5PARITYMAP, and the digits that row flags are rewritten as letters.
 * mcode also stores the five digits in humanText, so getHumanText reflects only the most recent
 * encode call and returns null before the first one.
 */
using System;
using System.Collections.Generic;

namespace Net.DrameVex.Barcode
{
    public class EXT5
    {
        /// <summary>
        /// One row for each value of total % 10. A 1 in column x means digit x is written as its
        /// shifted letter 'o'..'x' instead of '0'..'9'; every row flags exactly two of the five
        /// digits.
        /// </summary>
        private static int[,] EXT5PARITYMAP = new int[,] {
            {1,1,0,0,0},
            {1,0,1,0,0},
            {1,0,0,1,0},
            {1,0,0,0,1},
            {0,1,1,0,0},
            {0,0,1,1,0},
            {0,0,0,1,1},
            {0,1,0,1,0},
            {0,1,0,0,1},
            {0,0,1,0,1}
        };

        private string humanText;

        /// <summary>
        /// Each character of the packed string "&lt;d+d+d+d+d" adds its own run: a digit or shifted
        /// letter adds seven modules, '&lt;' adds four and each '+' adds two, so a full result is 4
        /// + 5*7 + 4*2 = 47 characters long. For "12345" the packed string is "&lt;p+2+r+4+5", so
        /// the output starts with "bwbb" and then "wbbwwbb" for 'p'.
        /// </summary>
        public string encode(string data)
        {
            String result = "";
            String pattern = "";
            String pack = mcode(data);
            for (int i = 0; i < pack.Length; i++)
            {
                switch (pack[i])
                {
                    case '0':
                        pattern = "wwwbbwb";
                        break;
                    case '1':
                        pattern = "wwbbwwb";
                        break;
                    case '2':
                        pattern = "wwbwwbb";
                        break;
                    case '3':
                        pattern = "wbbbbwb";
                        break;
                    case '4':
                        pattern = "wbwwwbb";
                        break;
                    case '5':
                        pattern = "wbbwwwb";
                        break;
                    case '6':
                        pattern = "wbwbbbb";
                        break;
                    case '7':
                        pattern = "wbbbwbb";
                        break;
                    case '8':
                        pattern = "wbbwbbb";
                        break;
                    case '9':
                        pattern = "wwwbwbb";
                        break;
                    case 'o':
                        pattern = "wbwwbbb";
                        break;
                    case 'p':
                        pattern = "wbbwwbb";
                        break;
                    case 'q':
                        pattern = "wwbbwbb";
                        break;
                    case 'r':
                        pattern = "wbwwwwb";
                        break;
                    case 's':
                        pattern = "wwbbbwb";
                        break;
                    case 't':
                        pattern = "wbbbwwb";
                        break;
                    case 'u':
                        pattern = "wwwwbwb";
                        break;
                    case 'v':
                        pattern = "wwbwwwb";
                        break;
                    case 'w':
                        pattern = "wwwbwwb";
                        break;
                    case 'x':
                        pattern = "wwbwbbb";
                        break;
                    case '<':
                        pattern = "bwbb";
                        break;
                    case '+':
                        pattern = "wb";
                        break;
                    default:
                        break;
                }
                result = result.Insert(result.Length, pattern);
            }
            return result;
        }

        private String mcode(String data)
        {
            String result = "";
            String filteredinput = filterInput(data);
            String encoded = "";

            int n, i;
            int length = filteredinput.Length;
            // Longer input keeps only its first five digits, so "1234567" becomes "12345". Shorter
            // input is left-padded with zeros, so "42" becomes "00042" and input with no digits
            // becomes "00000".
            if (length > 5)
            {
                filteredinput = filteredinput.Remove(5, length - 5);
            }

            if (length < 5)
            {
                n = 5 - filteredinput.Length;
                for (i = 0; i < n; i++)
                {
                    filteredinput = filteredinput.Insert(0, "0");
                }
            }
            int total = 0;

            int datalength = 0;
            datalength = filteredinput.Length;
            // Digits at even positions (0, 2, 4) weigh 3 and those at odd positions weigh 9. For
            // "12345" the sum is 5*3 + 4*9 + 3*3 + 2*9 + 1*3 = 81, so parityRow is 1.
            for (int pos = datalength - 1; pos >= 0; pos--)
            {
                char ctest = filteredinput[pos];
                int c = (int)ctest;
                if (pos % 2 == 0)
                {
                    total = total + 3 * (c - '0');
                }
                else
                {
                    total = total + 9 * (c - '0');
                }
            }

            int parityRow = total % 10;
            int x, value;
            char letter;
            for (x = 0; x < 5; x++)
            {
                value = 0;
                value = EXT5PARITYMAP[parityRow, x];
                if (value == 0)
                {
                    letter = filteredinput[x];
                    encoded = encoded.Insert(encoded.Length, letter.ToString());
                }
                else
                {
                    int chrvalue = (int)filteredinput[x];
                    // Adding 63 moves '0' (48) to 'o' (111) and '9' (57) to 'x' (120), which are
                    // the letters encode maps to the alternate patterns. With row 1, {1,0,1,0,0},
                    // "12345" becomes "p2r45".
                    letter = (char)(chrvalue + 49 + 14);
                    encoded = encoded.Insert(encoded.Length, letter.ToString());
                }
            }

            // A leading '<' is followed by the five encoded characters with a '+' between each
            // pair, giving "<p+2+r+4+5" for the example.
            result = "<" + encoded[0] + "+" + encoded[1] + "+" + encoded[2] + "+" + encoded[3] + "+" + encoded[4];
            humanText = filteredinput;
            return result;
        }

        public String getHumanText()
        {
            return humanText;
        }

        private String filterInput(String data)
        {
            // Keeps only '0'..'9' in their original order and drops every other character
            // silently.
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
    }
}
