/*
 * Builds a UPC-A symbol from digits. mcode keeps only digits, fits them to 11, appends a weighted
 * check digit and lays the 12 digits out as font text. encode then maps that text to strings of b
 * and w pattern characters. The left six digits stay '0'..'9' and the right six move to 'a'..'j',
 * so encode picks a different pattern table for each half. With hr == 1, the first and check
 * digits also appear outside the guards and are carried inside under shifted codes that encode
 * folds back.
 */
using System;
using System.Collections.Generic;

namespace Net.DrameVex.Barcode
{
    public class UPCA
    {
        private string humanText;
        #region Constructor

        public UPCA()
        {
        }
        #endregion

        #region Methods

        public string encode(string data, int hr)
        {
            string nData;
            nData = mcode(data, hr);

            string encoded = "";
            string pattern = "";

            int value = 0;
            int length;
            int num;

            length = nData.Length;
            for (int i = 0; i < length; i++)
            {
                num = nData[i];
                // With hr == 1 the first digit comes as 158..167 and the check digit as 207..216;
                // they take the bars of 48..57 and 97..106.
                value = num >= 158 ? num - 110 : num;

                // '[' and ']' (91 and 93) give the outer guards and '-' (45) gives the centre.
                // With 7 characters per digit, the output is 3 + 42 + 5 + 42 + 3 = 95 characters
                // for either hr value.
                switch (value)
                {
                    case 45:
                        pattern = "wbwbw";
                        break;
                    case 48:
                        pattern = "wwwbbwb";
                        break;
                    case 49:
                        pattern = "wwbbwwb";
                        break;
                    case 50:
                        pattern = "wwbwwbb";
                        break;
                    case 51:
                        pattern = "wbbbbwb";
                        break;
                    case 52:
                        pattern = "wbwwwbb";
                        break;
                    case 53:
                        pattern = "wbbwwwb";
                        break;
                    case 54:
                        pattern = "wbwbbbb";
                        break;
                    case 55:
                        pattern = "wbbbwbb";
                        break;
                    case 56:
                        pattern = "wbbwbbb";
                        break;
                    case 57:
                        pattern = "wwwbwbb";
                        break;
                    case 91:
                        pattern = "bwb";
                        break;
                    case 93:
                        pattern = "bwb";
                        break;
                    case 94:
                        break;
                    case 95:
                        break;
                    case 96:
                        break;
                    case 97:
                        pattern = "bbbwwbw";
                        break;
                    case 98:
                        pattern = "bbwwbbw";
                        break;
                    case 99:
                        pattern = "bbwbbww";
                        break;
                    case 100:
                        pattern = "bwwwwbw";
                        break;
                    case 101:
                        pattern = "bwbbbww";
                        break;
                    case 102:
                        pattern = "bwwbbbw";
                        break;
                    case 103:
                        pattern = "bwbwwww";
                        break;
                    case 104:
                        pattern = "bwwwbww";
                        break;
                    case 105:
                        pattern = "bwwbwww";
                        break;
                    case 106:
                        pattern = "bbbwbww";
                        break;
                    case 111:
                        pattern = "wbwwbbb";
                        break;
                    case 112:
                        pattern = "wbbwwbb";
                        break;
                    case 113:
                        pattern = "wwbbwbb";
                        break;
                    case 114:
                        pattern = "wbwwwwb";
                        break;
                    case 115:
                        pattern = "wwbbbwb";
                        break;
                    case 116:
                        pattern = "wbbbwwb";
                        break;
                    case 117:
                        pattern = "wwwwbwb";
                        break;
                    case 118:
                        pattern = "wwbwwwb";
                        break;
                    case 119:
                        pattern = "wwwbwwb";
                        break;
                    case 120:
                        pattern = "wwbwbbb";
                        break;
                    case 107:
                        break;
                    case 108:
                        break;
                    case 109:
                        break;
                    case 110:
                        break;
                    default:
                        // The human-readable marks outside the guards have no bars.
                        pattern = "";
                        break;
                }
                encoded = encoded.Insert(encoded.Length, pattern);

            }
            return encoded;
        }
        /// <summary>
        /// This method is used to calculate digits to encode action and check digit to encode it for UPCA type.
        /// Input is filtered using the filterInput method.
        /// </summary>
        /// <param name="data">Digits you want to encode to UPCA barcode</param>
        /// <returns>Returns digits to encode and their check digit</returns>
        /// 
        private string mcode(string data, int hr)
        {
            string checkdigitchr = "";
            string finalData = "";
            string nData = "";
            string nData2 = "";
            string filterResult = "";
            int length = 0;
            //////////////////
            int i = 0;
            int flag = 0;
            int start = 0;
            char leftch = (char)1;
            char rightch = (char)1;
            //////////////////
            filterResult = filterInput(data);

            length = filterResult.Length;

            // Input is cut to its first 11 digits or padded with leading zeros. length still holds
            // the filtered length, so both checks see the length before cutting.
            if (length > 11)
            {
                filterResult = filterResult.Remove(11, (length - 11));
            }

            if (length < 11)
            {
                i = 11 - filterResult.Length;
                for (int j = 0; j < i; j++)
                {
                    filterResult = filterResult.Insert(0, "0");
                }
            }
            // Example: 03600029145 gives 3*(0+6+0+2+1+5) + (3+0+0+9+4) = 58, so the check digit is
            // 2 and the 12 digits are 036000291452.
            checkdigitchr = generateCheckDigit(filterResult);
            filterResult = filterResult + checkdigitchr;
            length = filterResult.Length;


            for (i = 0; i < 6; i++)
            {
                nData = nData.Insert(nData.Length, filterResult[i].ToString());
            }
            for (i = 6; i < 12; i++)
            {
                rightch = filterResult[i];
                // Adding 49 moves digits 0..9 to 97..106, the codes encode reads as the right
                // half.
                rightch = (char)(rightch + 49);
                nData2 = nData2.Insert(nData2.Length, rightch.ToString());
            }
            if (hr == 1)
            {
                // With d as the first digit and c as the check digit, the mark before '[' is 33 +
                // d and the first digit inside is 158 + d. The check digit inside is 207 + c and
                // the mark after ']' is 33 + c.
                finalData = (char)(nData[0] - 15) + "[" + (char)(nData[0] + 110) + nData.Substring(1, 5) + "-" + nData2.Substring(0, 5)
                    + (char)(nData2[5] - 49 + 159) + "]" + (char)(nData2[5] - 49 - 15);
            }
            else
            {
                finalData = "[" + nData + "-" + nData2 + "]";
            }
            // Holds the 12 digits without guards or marks.
            humanText = filterResult;
            return finalData;
        }

        public string getHumanText()
        {
            return humanText;
        }
        private string generateCheckDigit(string data)
        {
            int evenvalue = 0;
            int sum = 0;
            int remainder = 0;
            int checkdigit = -1;
            string returnvalue = "";
            int length = 0;
            int number = 0;
            char process;
            //////////////
            length = data.Length;

            // Digits at even indexes weigh 3 and odd ones weigh 1. The check is (10 - sum % 10) %
            // 10 written as a digit character, which relies on filterInput and the padding leaving
            // only digits.
            for (int i = 0; i < length; i++)
            {
                process = data[i];
                number = process - '0';
                if (i % 2 == 0)
                {
                    sum = sum + (3 * number);
                }
                else
                {
                    sum = sum + number;
                }
            }
            
            remainder = sum % 10;
            if (remainder == 0)
            {
                returnvalue = "0";
            }
            else
            {
                returnvalue = ((char)(10 - remainder + '0')).ToString();
            }

            return returnvalue;
        }

        /// <summary>
        /// This method is used to get character corresponding to the decimal by adding 48 to the value given
        /// and casting it as a char. This method is specific to UPCA encoding.
        /// </summary>
        /// <param name="inputdecimal">Decimal you need a character for</param>
        /// <returns>Character for the decimal</returns>
        private char getUPCACharacter(int inputdecimal)
        {
            return (char)(inputdecimal + 48);
        }
        /// <summary>
        /// This method filters input between ASCII 48 to ASCII 57 for UPCA encoding.
        /// </summary>
        /// <param name="data">input you want to filter</param>
        /// <returns>Filtered output</returns>
        private string filterInput(string data)
        {
            string returnvalue = "";
            int length = data.Length;
            for (int i = 0; i < length; i++)
            {
                char c = data[i];
                if (c <= '9' && c >= '0')
                {
                    returnvalue = returnvalue.Insert(returnvalue.Length, c.ToString());
                }
            }

            return returnvalue;
        }

        #endregion
    }
}
