/*
 * Builds a UPC-E symbol from six digits. mcode expands them to an 11-digit code led by '0',
 * computes the check digit over it and compresses back to seven digits. It then picks one of two
 * digit tables per position from UPCEPARITYMAP according to the check digit. encode maps the
 * resulting font text ('{', six digit codes, '}') to strings of b and w pattern characters.
 * getHumanText returns the seven digits plus the check digit from the last mcode call.
 */
using System;
using System.Collections.Generic;

namespace Net.DrameVex.Barcode
{
    public class UPCE
    {
        public UPCE() { }
        /// <summary>
        /// Indexed as [check digit, number system, position 0..5]. mcode reads only number system
        /// 0, and a 1 moves that digit from '0'..'9' to 111..120 so encode uses the second digit
        /// table.
        /// </summary>
        private static int[,,] UPCEPARITYMAP = new int[,,]
        {
            { 
            {1, 1, 1, 0, 0, 0},
            {0, 0, 0, 1, 1, 1} 
            },

            { 
            {1, 1, 0, 1, 0, 0},
            {0, 0, 1, 0, 1, 1}
            },

            {
            {1, 1, 0, 0, 1, 0},
            {0, 0, 1, 1, 0, 1}
            },

            {
            {1, 1, 0, 0, 0, 1},
            {0, 0, 1, 1, 1, 0}
            },

            {
            {1, 0, 1, 1, 0, 0},
            {0, 1, 0, 0, 1, 1}
            },

            {
            {1, 0, 0, 1, 1, 0},
            {0, 1, 1, 0, 0, 1}
            },

            {
            {1, 0, 0, 0, 1, 1},
            {0, 1, 1, 1, 0, 0}
            },
           
            {
            {1, 0, 1, 0, 1, 0},
            {0, 1, 0, 1, 0, 1}
            },

            {
            {1, 0, 1, 0, 0, 1},
            {0, 1, 0, 1, 1, 0}
            },

            {
            {1, 0, 0, 1, 0, 1},
            {0, 1, 1, 0, 1, 0}
            }
        };
        private string humanText;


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
                value = num;

                // '{' (123) opens with 3 characters and '}' (125) closes with 6. With 7 characters
                // per digit, the output is 3 + 42 + 6 = 51 characters.
                switch (value)
                {
                    case 123:
                        pattern = "bwb";
                        break;
                    case 125:
                        pattern = "wbwbwb";
                        break;
                    case 121:
                        break;
                    case 122:
                        break;
                    case 124:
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
                    default:
                        // The human-readable marks outside the guards have no bars.
                        pattern = "";
                        break;
                }
                encoded = encoded.Insert(encoded.Length, pattern);

            }
            return encoded;

        }

        private string mcode(string data, int hr)
        {
            string finalData = "";
            string nData = "";
            string checkdigit = "";
            string filterResult = "";
            int length = 0;
            char leftch;
            int checkdigitvalue;
            char rightch;
            string tempresult;
            string tempresult2;
            int valuecheck = 0;
            string ccode = "";

            //////////////
            filterResult = filterInput(data);

            length = filterResult.Length;

            // Input is cut to its first 6 digits or padded with leading zeros; length is still the
            // filtered length before cutting.
            if (length > 6)
            {
                filterResult = filterResult.Remove(6, (length - 6));
            }

            if (length < 6)
            {
                int padding = 6 - filterResult.Length;
                for (int j = 0; j < padding; j++)
                {
                    filterResult = filterResult.Insert(0, "0");
                }
            }

             
            //Convert the 6 digit number to its expanded 11 digit form 
            length = 0;
            length = filterResult.Length;
            string expandednum = "0";
            // The last digit selects the layout. Example: 654321 ends in 1, giving "0" + "65" +
            // "1" + "0000" + "432" = 06510000432. Another: 123453 gives "0" + "123" + "00000" +
            // "45" = 01230000045.
            char typecheck = filterResult[length - 1];
            if (typecheck == '0' || typecheck == '1' || typecheck == '2')
            {
                expandednum += filterResult.Substring(0, 2);
                expandednum = expandednum.Insert(expandednum.Length, typecheck.ToString());
                expandednum += "0000";
                expandednum = expandednum.Insert(expandednum.Length, filterResult.Substring(2, 3));
            }
            else if (typecheck == '3')
            {
                expandednum += filterResult.Substring(0, 3);
                expandednum += "00000";
                expandednum += filterResult.Substring(3, 2);
            }
            else if (typecheck == '4')
            {
                expandednum += filterResult.Substring(0, 4);
                expandednum += "00000";
                expandednum += filterResult.Substring(4, 1);
            }
            else if (typecheck == '5' || typecheck == '6' || typecheck == '7' || typecheck == '8' || typecheck == '9')
            {
                expandednum += filterResult.Substring(0, 5);
                expandednum += "0000";
                expandednum = expandednum.Insert(expandednum.Length, typecheck.ToString());
            }
            filterResult = expandednum;

            //filterResult now has the expanded number 
            checkdigit = generateCheckDigit(filterResult);

            //Convert the expanded number back to six digits 
            checkdigitvalue = int.Parse(expandednum.Substring(6, 5));
            finalData = expandednum;
            char flag;
            // Branches are tried in order, and each one undoes a layout. For 06510000432 the
            // middle is "100" and 432 is at most 999, so removing five characters at index 3 gives
            // 065432, and inserting '1' gives 0654321. An input whose expansion also fits an
            // earlier layout comes back in that layout's form; for example, 120453 gives 0120450,
            // which expands to the same 11 digits.
            if (finalData.Substring(3, 3) == "000" || finalData.Substring(3, 3) == "100" || finalData.Substring(3, 3) == "200")
            {
                if (checkdigitvalue >= 0 && checkdigitvalue <= 999)
                {
                    flag = finalData[3];
                    finalData = finalData.Remove(3, 5);
                    finalData = finalData.Insert(6, flag.ToString());
                }
                else
                {
                    finalData = "000000";
                }
            }
            else if (finalData.Substring(4, 2) == "00")
            {
                if (checkdigitvalue >= 0 && checkdigitvalue <= 99)
                {
                    // For the layout of last digit 3, the five zeros at indexes 4..8 go and '3'
                    // returns at the end, so 01230000045 becomes 0123453.
                    finalData = finalData.Remove(4, 5);
                    finalData = finalData.Insert(6, "3");
                }
                else
                {
                    finalData = "000000";
                }
            }
            else if (finalData[5] == '0')
            {
                if (checkdigitvalue >= 0 && checkdigitvalue <= 9)
                {
                    // For the layout of last digit 4, the five zeros at indexes 5..9 go and '4' is
                    // appended.
                    finalData = finalData.Remove(5, 5);
                    finalData = finalData.Insert(6, "4");
                }
                else
                {
                    finalData = "000000";
                }
            }
            else if (finalData[5] != '0')
            {
                if (checkdigitvalue >= 5 && checkdigitvalue <= 9)
                {
                    // For last digits 5..9, the four zeros at indexes 6..9 go, and the last digit
                    // stays where it is.
                    finalData = finalData.Remove(6, 4);
                }
                else
                {
                    finalData = "000000";
                }
            }
            else
            {
                finalData = "000000";
            }
            filterResult = finalData;

            valuecheck = 0;
            leftch = '0';
            // checkdigitvalue now holds the check digit, which chooses the parity row.
            checkdigitvalue = checkdigit[0] - 48;
            for (int i = 1; i < 7; i++)
            {
                // The number system is always '0' here, so a is 0. Example: check 7 reads row
                // {1,0,1,0,1,0}, so in 654321 the 6, 4 and 2 become 117, 115 and 113, and ccode is
                // "u5s3q1".
                int a = leftch - 48;
                rightch = filterResult[i];
                valuecheck = UPCEPARITYMAP[checkdigitvalue, a, i - 1];
                if (valuecheck == 1)
                {
                    rightch = (char)(rightch + 63);
                }
                ccode = ccode.Insert(ccode.Length, rightch.ToString());
            }
            if (hr == 1)
            {
                // The number system (character 33) and the check digit (33 + check) are written
                // outside the braces, and encode's default case gives them no bars.
                tempresult2 = ((char)(leftch - 15)).ToString();
                tempresult = "{" + ccode + "}";
                tempresult2 += tempresult;
                tempresult2 += ((char)(checkdigitvalue + 48 - 15));
            }
            else
            {
                tempresult2 = "{" + ccode + "}";
            }
            // The seven compressed digits followed by the check digit, for example 06543217.
            humanText = filterResult + checkdigit;
            return tempresult2;
        }

        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// This number is used to calculate the check digit for UPC_E encoding
        /// </summary>
        /// <param name="data">Input you want to generate check digit value for</param>
        /// <returns>Check digit character</returns>
        private string generateCheckDigit(string data)
        {
            int evenvalue = 0;
            int sum = 0;
            int isevenvalue = 0;
            int checkdigit = -1;
            string returnvalue = "";
            int length = 0;
            int number = 0;
            char process;         
            //////////////
            length = data.Length;

            // Weights alternate 3, 1, 3, ... starting with the first digit, as in UPCA. The result
            // is the digit character of (10 - sum % 10) % 10.
            for (int i = 0; i < length; i++)
            {
                process = data[i];
                number = process - '0';
                if (isevenvalue == 0)
                {
                    sum = sum + (3 * number);
                    isevenvalue = 1;
                }
                else
                {
                    sum = sum + number;
                    isevenvalue = 0;
                }
            }
            checkdigit = sum % 10;
            if (checkdigit == 0)
            {
                checkdigit = 0;
            }
            else
            {
                checkdigit = 10 - checkdigit;
            }

            returnvalue = getUPCECharacter(checkdigit).ToString();

            return returnvalue;
        }

        private char getUPCECharacter(int inputdecimal)
        {
            
            return (char)(inputdecimal + 48);
        }

        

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
    }
}
