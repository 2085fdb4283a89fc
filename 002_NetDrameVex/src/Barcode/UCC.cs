/*
 * Turns text with application identifiers in parentheses into Code 128 output in two forms.
 * generate returns a font string of start character, encoded symbols, check character and stop.
 * encode turns that same string into text of b and w pattern characters. mcode drives both:
 * filterInput drops characters above 127, replace swaps each "(AI)" for the FNC1 character 234 and
 * records readable text, and detectAllNumbers chooses between a digit-pair path and a mixed path.
 * In the mixed path, getAutoSwitchingAB and generateCheckDigitAB must walk the data the same way
 * so the check weights the symbols the font string holds, and m_x is a cursor shared by
 * getAutoSwitchingAB and OptimizeNumbers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Net.DrameVex.Barcode
{
    public class UCC
    {
        /// <summary>
        /// Holds one entry per application identifier, filled by replace, which sizes them to the
        /// identifiers it finds.
        /// </summary>
        private string[] aiset = new string[8];
        /// <summary>
        /// Per identifier, the letters and digits after its closing parenthesis, up to the next
        /// opening one or the end of the input; replace re-creates it at the same size as aiset.
        /// </summary>
        private string[] dataset = new string[8];

        /// <summary>
        /// Only replace writes this text. Each call starts it afresh and appends the "(AI)data"
        /// pairs of its input.
        /// </summary>
        private string humanText;
        /// <summary>
        /// Read position in the data while getAutoSwitchingAB runs. OptimizeNumbers moves it past
        /// the digits it consumes, so one instance cannot run two encodings at the same time.
        /// </summary>
        private int m_x;

        #region Constructor
        public UCC()
        {
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Inverse of getCode128CCharacter. Font characters 32..126 give values 0..94, and 227..238
        /// give 95..106: 236 gives 104, 237 gives 105, 238 gives 106 and 234 gives 102. Anything
        /// else gives -1. Every character mcode emits lies in one of the two ranges.
        /// </summary>
        private int getUCCValue(int inputvalue)
        {
            if (inputvalue <= 126 && inputvalue >= 32)
            {
                inputvalue -= 32;
            }
            else if (inputvalue <= 238 && inputvalue >= 227)
            {
                inputvalue = inputvalue - 32 - 100;
            }
            else {
                inputvalue = -1;
            }

            return inputvalue;
        }

        #endregion


        #region New Methods

        /// <summary>
        /// This method is called when we need to encode UCC_128.
        /// There is an expected format for the input data string. 
        /// Example input : (10)ABC(15)324(20)123(10)1234
        /// Characters inside brackets represent the application identifier. This is used to differentiate two datasets,
        /// 
        /// </summary>
        /// <param name="data">Specify the data you want to encode in UCC_128 format</param>
        /// <returns>Encoded barcode between start and stop characters UCC_128</returns>
        /// 
        public string encode(string data)
        {
            string nData = mcode(data, 1);
            string encoded = "";
            string filter = "";

            int length = nData.Length;
            int value = 0;
            int num = 0;

            // One pattern is appended per font character. The start, FNC1, code-switch and stop
            // characters are looked up like data, so the result covers the whole symbol.
            for (int i = 0; i < length; i++)
            {
                num = nData[i];
                value = getUCCValue(num);

                // Values 0 to 105 each select an 11-character pattern. Value 106 belongs to the
                // stop character 238 and selects the only 13-character pattern.
                switch (value)
                {
                    case 0:
                        filter = "bbwbbwwbbww";
                        break;
                    case 1:
                        filter = "bbwwbbwbbww";
                        break;
                    case 2:
                        filter = "bbwwbbwwbbw";
                        break;
                    case 3:
                        filter = "bwwbwwbbwww";
                        break;
                    case 4:
                        filter = "bwwbwwwbbww";
                        break;
                    case 5:
                        filter = "bwwwbwwbbww";
                        break;
                    case 6:
                        filter = "bwwbbwwbwww";
                        break;
                    case 7:
                        filter = "bwwbbwwwbww";
                        break;
                    case 8:
                        filter = "bwwwbbwwbww";
                        break;
                    case 9:
                        filter = "bbwwbwwbwww";
                        break;
                    case 10:
                        filter = "bbwwbwwwbww";
                        break;
                    case 11:
                        filter = "bbwwwbwwbww";
                        break;
                    case 12:
                        filter = "bwbbwwbbbww";
                        break;
                    case 13:
                        filter = "bwwbbwbbbww";
                        break;
                    case 14:
                        filter = "bwwbbwwbbbw";
                        break;
                    case 15:
                        filter = "bwbbbwwbbww";
                        break;
                    case 16:
                        filter = "bwwbbbwbbww";
                        break;
                    case 17:
                        filter = "bwwbbbwwbbw";
                        break;
                    case 18:
                        filter = "bbwwbbbwwbw";
                        break;
                    case 19:
                        filter = "bbwwbwbbbww";
                        break;
                    case 20:
                        filter = "bbwwbwwbbbw";
                        break;
                    case 21:
                        filter = "bbwbbbwwbww";
                        break;
                    case 22:
                        filter = "bbwwbbbwbww";
                        break;
                    case 23:
                        filter = "bbbwbbwbbbw";
                        break;
                    case 24:
                        filter = "bbbwbwwbbww";
                        break;
                    case 25:
                        filter = "bbbwwbwbbww";
                        break;
                    case 26:
                        filter = "bbbwwbwwbbw";
                        break;
                    case 27:
                        filter = "bbbwbbwwbww";
                        break;
                    case 28:
                        filter = "bbbwwbbwbww";
                        break;
                    case 29:
                        filter = "bbbwwbbwwbw";
                        break;
                    case 30:
                        filter = "bbwbbwbbwww";
                        break;
                    case 31:
                        filter = "bbwbbwwwbbw";
                        break;
                    case 32:
                        filter = "bbwwwbbwbbw";
                        break;
                    case 33:
                        filter = "bwbwwwbbwww";
                        break;
                    case 34:
                        filter = "bwwwbwbbwww";
                        break;
                    case 35:
                        filter = "bwwwbwwwbbw";
                        break;
                    case 36:
                        filter = "bwbbwwwbwww";
                        break;
                    case 37:
                        filter = "bwwwbbwbwww";
                        break;
                    case 38:
                        filter = "bwwwbbwwwbw";
                        break;
                    case 39:
                        filter = "bbwbwwwbwww";
                        break;
                    case 40:
                        filter = "bbwwwbwbwww";
                        break;
                    case 41:
                        filter = "bbwwwbwwwbw";
                        break;
                    case 42:
                        filter = "bwbbwbbbwww";
                        break;
                    case 43:
                        filter = "bwbbwwwbbbw";
                        break;
                    case 44:
                        filter = "bwwwbbwbbbw";
                        break;
                    case 45:
                        filter = "bwbbbwbbwww";
                        break;
                    case 46:
                        filter = "bwbbbwwwbbw";
                        break;
                    case 47:
                        filter = "bwwwbbbwbbw";
                        break;
                    case 48:
                        filter = "bbbwbbbwbbw";
                        break;
                    case 49:
                        filter = "bbwbwwwbbbw";
                        break;
                    case 50:
                        filter = "bbwwwbwbbbw";
                        break;
                    case 51:
                        filter = "bbwbbbwbwww";
                        break;
                    case 52:
                        filter = "bbwbbbwwwbw";
                        break;
                    case 53:
                        filter = "bbwbbbwbbbw";
                        break;
                    case 54:
                        filter = "bbbwbwbbwww";
                        break;
                    case 55:
                        filter = "bbbwbwwwbbw";
                        break;
                    case 56:
                        filter = "bbbwwwbwbbw";
                        break;
                    case 57:
                        filter = "bbbwbbwbwww";
                        break;
                    case 58:
                        filter = "bbbwbbwwwbw";
                        break;
                    case 59:
                        filter = "bbbwwwbbwbw";
                        break;
                    case 60:
                        filter = "bbbwbbbbwbw";
                        break;
                    case 61:
                        filter = "bbwwbwwwwbw";
                        break;
                    case 62:
                        filter = "bbbbwwwbwbw";
                        break;
                    case 63:
                        filter = "bwbwwbbwwww";
                        break;
                    case 64:
                        filter = "bwbwwwwbbww";
                        break;
                    case 65:
                        filter = "bwwbwbbwwww";
                        break;
                    case 66:
                        filter = "bwwbwwwwbbw";
                        break;
                    case 67:
                        filter = "bwwwwbwbbww";
                        break;
                    case 68:
                        filter = "bwwwwbwwbbw";
                        break;
                    case 69:
                        filter = "bwbbwwbwwww";
                        break;
                    case 70:
                        filter = "bwbbwwwwbww";
                        break;
                    case 71:
                        filter = "bwwbbwbwwww";
                        break;
                    case 72:
                        filter = "bwwbbwwwwbw";
                        break;
                    case 73:
                        filter = "bwwwwbbwbww";
                        break;
                    case 74:
                        filter = "bwwwwbbwwbw";
                        break;
                    case 75:
                        filter = "bbwwwwbwwbw";
                        break;
                    case 76:
                        filter = "bbwwbwbwwww";
                        break;
                    case 77:
                        filter = "bbbbwbbbwbw";
                        break;
                    case 78:
                        filter = "bbwwwwbwbww";
                        break;
                    case 79:
                        filter = "bwwwbbbbwbw";
                        break;
                    case 80:
                        filter = "bwbwwbbbbww";
                        break;
                    case 81:
                        filter = "bwwbwbbbbww";
                        break;
                    case 82:
                        filter = "bwwbwwbbbbw";
                        break;
                    case 83:
                        filter = "bwbbbbwwbww";
                        break;
                    case 84:
                        filter = "bwwbbbbwbww";
                        break;
                    case 85:
                        filter = "bwwbbbbwwbw";
                        break;
                    case 86:
                        filter = "bbbbwbwwbww";
                        break;
                    case 87:
                        filter = "bbbbwwbwbww";
                        break;
                    case 88:
                        filter = "bbbbwwbwwbw";
                        break;
                    case 89:
                        filter = "bbwbbwbbbbw";
                        break;
                    case 90:
                        filter = "bbwbbbbwbbw";
                        break;
                    case 91:
                        filter = "bbbbwbbwbbw";
                        break;
                    case 92:
                        filter = "bwbwbbbbwww";
                        break;
                    case 93:
                        filter = "bwbwwwbbbbw";
                        break;
                    case 94:
                        filter = "bwwwbwbbbbw";
                        break;
                    case 95:
                        filter = "bwbbbbwbwww";
                        break;
                    case 96:
                        filter = "bwbbbbwwwbw";
                        break;
                    case 97:
                        filter = "bbbbwbwbwww";
                        break;
                    case 98:
                        filter = "bbbbwbwwwbw";
                        break;
                    case 99:
                        filter = "bwbbbwbbbbw";
                        break;
                    case 100:
                        filter = "bwbbbbwbbbw";
                        break;
                    case 101:
                        filter = "bbbwbwbbbbw";
                        break;
                    case 102:
                        filter = "bbbbwbwbbbw";
                        break;
                    case 103:
                        filter = "bbwbwwwwbww";
                        break;
                    case 104:
                        filter = "bbwbwwbwwww";
                        break;
                    case 105:
                        filter = "bbwbwwbbbww";
                        break;
                    case 106:
                        filter = "bbwwwbbbwbwbb";
                        break;
                    default:
                        break;
                }

                // The stop character is always last and appears nowhere else, so n font characters
                // give 11*(n-1)+13 pattern characters.
                encoded = encoded.Insert(encoded.Length, filter);
            }

            return encoded;
        }
        /// <summary>
        /// Returns the font text: start character, data, check character and stop.
        /// </summary>
        public string generate(string data)
        {
            return mcode(data, 1);
        }
        /// <summary>
        /// This method is called to generate Code128 ABC format encoded values.
        /// These values are processed so that Code128 -C will be used to store numbers. At least 8 numbers together.
        /// Code128 -A or B will be used to store characters.
        /// Example input : (10)ABC(15)324(20)123(10)12345
        /// Characters inside brackets represent the application identifier. This is used to differentiate two datasets,
        /// 
        /// </summary>
        /// <param name="data">Specify the data you want to encode in UCC_128 format</param>
        /// <param name="fnc1">1 for UCC_128; 0 gives plain Code128 with no FNC1 and no identifiers</param>
        /// <returns>Code128 encoded values for the specified string</returns>
        /// 
        internal string mcode(string data, int fnc1)
        {
            string ccode = "";
            string c = "";
            string nData = "";
            string filterResult = "";
            ////////////////////////////////////
            int length = 0;
            ///////////////////////////////////
            filterResult = filterInput(data);

            // The 254-character cap counts the filtered input before replace reworks it.
            length = filterResult.Length;

            if (length > 254)
            {
                filterResult = filterResult.Remove(254, (length - 254));
            }

            // With fnc1 == 1, the FNC1 character 234 goes before the datasets and between them.
            // With 0, the filtered text goes on unchanged, and humanText keeps whatever an earlier
            // call left there.
            nData = fnc1 == 1 ? replace(filterResult, 234) : filterResult;

            // detectAllNumbers returns 1 only when every digit run between FNC1 characters has
            // even length. The C branch below depends on that to read two digits at a time without
            // running past the end.
            if (detectAllNumbers(nData) == 0)
            {
                // Example: "(1)A" becomes 234, '1', 'A'. The check is (104 + 102*1 + 17*2 + 33*3)
                // % 103 = 30, which is character '>', so the result is 236, 234, '1', 'A', '>',
                // 238.
                c = getAutoSwitchingAB(nData);
                ccode = generateCheckDigitAB(nData);
                c += ccode;
                // Start 236 has value 104, the starting sum in generateCheckDigitAB. Stop 238 has
                // value 106.
                char start = (char)(236);
                char stop = (char)(238);
                c = start.ToString()
                    + c + stop.ToString();
            }
            else
            {
                // Example: "(01)23" becomes 234 "0123". The check is (105 + 102*1 + 1*2 + 23*3) %
                // 103 = 72, which is 'h'. The output is 237, 234, '!', '7', 'h', 238.
                ccode = generateCheckDigitC(nData);
                int i = 0;
                int flag = 0;
                int value = 0;
                while (i < nData.Length)
                {
                    flag = 0;
                    // FNC1 is copied unchanged. Anything else is a digit pair that becomes one
                    // Code C character; for example, "07" is value 7, which becomes character 39.
                    if (nData[i] == 234)
                    {
                        c = c.Insert(c.Length, ((char)(234)).ToString());
                        i = i + 1;
                        flag = 1;
                    }
                    if (flag == 0)
                    {
                        value = int.Parse(nData.Substring(i, 2));
                        c = c.Insert(c.Length, getCode128CCharacter(value).ToString());
                        i = i + 2;
                    }
                }
                c += ccode;
                // Start 237 has value 105, which matches the initial sum in generateCheckDigitC.
                char start = (char)(237);
                char stop = (char)(238);
                c = start.ToString()
                    + c + stop.ToString();
            }

            return c;
        }
        /// <summary>
        /// Holds the "(AI)data" text from the last replace call. It is null before any such call,
        /// after input with no identifiers, or when replace stopped at an empty identifier.
        /// </summary>
        public string getHumanText()
        {
            return humanText;
        }
        /// <summary>
        /// This method is called to add FN1 flags between two Application Unique Identifier Datasets.
        /// In the case where last dataset we do not add FN1 flag.
        /// 
        /// </summary>
        /// <param name="data">Specify the data you want to encode in UCC_128 format</param>
        /// <param name="fncvalue">The value of fnc1. This will change with code128 versions</param>
        /// <returns>Fn1 value inserted in with every two datasets defined in the data string</returns>
        /// 
        private string replace(string data, int fncvalue)
        {
            string start = "";
            string sep = "";
            /////////////////////////////
            int length = data.Length;
            int done = 0;
            int count = 0;
            this.humanText = null;
            /////////////////////////////
            int[] firstparenthesisloclist = new int[length];
            int[] endparenthesisloclist = new int[length];
            // -1 marks unused slots. Only the first count entries are read later.
            for (int y = 0; y < length; y++)
            {
                firstparenthesisloclist[y] = -1;
                endparenthesisloclist[y] = -1;
            }
            // Each '(' is paired with the next ')', and the scan resumes after that ')'. A '('
            // inside an identifier is therefore skipped, and a '(' with no ')' after it ends the
            // scan without being recorded.
            for (int open = 0; open < length; open++)
            {
                char ch = data[open];
                if (ch == '(')
                {
                    int close = open + 1;
                    int process2 = 0;
                    int flag = 0;
                    while (close < length && flag == 0)
                    {
                        char next = data[close];
                        if (next == ')')
                        {
                            firstparenthesisloclist[count] = open;
                            endparenthesisloclist[count] = close;
                            count++;
                            flag = 1;
                        }
                        if (flag == 0)
                        {
                            close++;
                        }
                    }
                    // open jumps to the closing parenthesis, and the loop increment then steps
                    // past it.
                    open = close;
                }
            }
            // Input with no application identifiers is still prefixed with one FNC1. In that case
            // humanText stays null.
            if (count == 0)
            {
                sep = "";
                sep = sep.Insert(0, ((char)fncvalue).ToString());
                return sep + data;
            }
            // Both arrays are re-created at exactly count entries, so nothing from an earlier call
            // remains.
            aiset = new string[count];
            dataset = new string[count];
            for (int j = 0; j < count; j++)
            {
                aiset[j] = "";
                dataset[j] = "";
                if (endparenthesisloclist[j] <= firstparenthesisloclist[j])
                {
                    return "";
                }
                // An empty pair "()" makes replace return an empty string. detectAllNumbers
                // accepts that string, so mcode then yields only start 237, the check character
                // '"' (105 % 103 = 2) and the stop.
                if ((endparenthesisloclist[j] - 1) == firstparenthesisloclist[j])
                {
                    return "";
                }
                // Only ASCII letters and digits between the parentheses are kept, so "(1 0)" gives
                // the identifier "10".
                for (int x = firstparenthesisloclist[j] + 1; x < endparenthesisloclist[j]; x++)
                {
                    char checkchar = data[x];
                    if ((checkchar <= '9' && checkchar >= '0') || (checkchar <= 'Z' && checkchar >= 'A')
                        || (checkchar <= 'z' && checkchar >= 'a'))
                    {
                        aiset[j] = aiset[j].Insert(aiset[j].Length, checkchar.ToString());
                    }
                }
                // The last dataset runs to the end of the input, and earlier ones stop at the next
                // '('. Text before the first '(' goes into no dataset.
                if (j == (count - 1))
                {
                    for (int x = endparenthesisloclist[j] + 1; x < data.Length; x++)
                    {
                        char checkchar = data[x];
                        if ((checkchar <= '9' && checkchar >= '0') || (checkchar <= 'Z' && checkchar >= 'A')
                            || (checkchar <= 'z' && checkchar >= 'a'))
                        {
                            dataset[j] = dataset[j].Insert(dataset[j].Length, checkchar.ToString());
                        }
                    }
                }
                else
                {
                    for (int x = endparenthesisloclist[j] + 1; x < firstparenthesisloclist[j + 1]; x++)
                    {
                        char checkchar = data[x];
                        if ((checkchar <= '9' && checkchar >= '0') || (checkchar <= 'Z' && checkchar >= 'A')
                            || (checkchar <= 'z' && checkchar >= 'a'))
                        {
                            dataset[j] = dataset[j].Insert(dataset[j].Length, checkchar.ToString());
                        }
                    }
                }
            }
            // The result is FNC1, then each identifier with its data, with FNC1 between datasets
            // but not after the last one. For example, "(10)ABC(15)324" gives 234 "10ABC" 234
            // "15324" and humanText "(10)ABC(15)324".
            start = start.Insert(0, ((char)fncvalue).ToString());
            sep = "";
            sep = sep.Insert(0, ((char)fncvalue).ToString());
            for (int j = 0; j < count; j++)
            {
                if (j == (count - 1))
                {
                    start = start + aiset[j] + dataset[j];
                }
                else
                {
                    start = start + aiset[j] + dataset[j] + sep;
                }
                // humanText starts as null, and in C# null concatenated with a string gives that
                // string, so the first append needs no special case.
                this.humanText = this.humanText + "(" + aiset[j] + ")" + dataset[j];
            }
            return start;

        }
        /// <summary>
        /// This method is called to detect whether the data holds only pairs of numbers between FNC1 flags.
        /// </summary>
        /// <param name="data">Full data string</param>
        /// <returns>Returns 1 if all numbers. Returns 0 if there are characters.</returns>

        private int detectAllNumbers(string data)
        {
            int returnvalue = 1;
            int count = 0;
            int length = data.Length;
            // Example: 234 "0123" 234 "45" returns 1. 234 "012" returns 0 because its run has
            // three digits, and any letter returns 0. An empty string returns 1.
            for (int y = 0; y < length; y++)
            {
                char c = data[y];
                if (c <= '9' && c >= '0')
                {
                    count = count + 1;
                }
                else if (c == (char)234)
                {
                    if ((count % 2) == 1)
                    {
                        returnvalue = 0;
                    }
                    count = 0;
                }
                else
                {
                    returnvalue = 0;
                }
            }
            // The last run has no FNC1 after it, so its length is checked here.
            if ((count % 2) == 1)
            {
                returnvalue = 0;
            }
            return returnvalue;
        }
        /// <summary>
        /// Gives the Code 128 value of one character in the mixed path. Controls 0..31 map to
        /// 64..95, characters 32..127 map to 0..95, the shift character 230 maps to 98, and
        /// anything else gives -1.
        /// </summary>
        private int getCode128ABValue(char inputchar)
        {
            int returnvalue = 0;
            if ((inputchar <= 31 && inputchar >= 0))
            {
                returnvalue = inputchar + 64;
            }
            else if (inputchar <= 127 && inputchar >= 32)
            {
                returnvalue = inputchar - 32;
            }
            else if (inputchar == 230)
            {
                returnvalue = 98;
            }
            else
            {
                returnvalue = -1;
            }
            return returnvalue;
        }
        /// <summary>
        /// This method is called to encode data using Code128A or Code128B, switching to Code128C for runs of numbers.
        /// </summary>
        /// <param name="data">Data string values after FNC1 insertion</param>
        /// <returns>Values for encoding</returns>
        private string getAutoSwitchingAB(string data)
        {
            string strResult = "";
            char shift = (char)230;
            int length = data.Length;
            // Resets the cursor shared with OptimizeNumbers for each call.
            m_x = 0;
            while (m_x < data.Length)
            {
                char c = data[m_x];
                int ic = c;
                // A control character is written as shift followed by the character plus 96. For
                // example char 9 becomes 105, whose font value is 73, which is its Code A value.
                // Char 31 would become 127, which is no font character, so it takes 227 (value 95).
                if (ic <= 31 && ic >= 0)
                {
                    strResult = strResult.Insert(strResult.Length, shift.ToString());
                    c = (char)(ic == 31 ? 227 : c + 96);
                    strResult = strResult.Insert(strResult.Length, c.ToString());
                }
                else if (ic == 127)
                {
                    c = (char)(c + 100);
                    strResult = strResult.Insert(strResult.Length, c.ToString());
                }
                else
                {
                    // A run of 8 or more digits, cut to an even length by
                    // ScanAhead_8orMore_Numbers, goes out in Code C between 231 and 232. For
                    // example, "A123456789" gives 'A', 231, then pairs 12 34 56 78, then 232, then
                    // '9'.
                    int s = ScanAhead_8orMore_Numbers(data, m_x);
                    if (s >= 8)
                    {
                        strResult = OptimizeNumbers(data, strResult, s);
                        // OptimizeNumbers leaves m_x on the first character after the run.
                        // Stepping back one cancels the increment at the end of the loop.
                        m_x--;
                    }
                    else
                    {
                        // Printable characters and FNC1 (234) go out unchanged, because their font
                        // codes already give the right values through getUCCValue.
                        strResult = strResult.Insert(strResult.Length, c.ToString());
                    }
                }
                m_x++;
            }
            return strResult;
        }
        private string generateCheckDigitAB(string data)
        {
            // 104 is the value of start 236 and is added without a weight. The first data symbol
            // gets multiplier 1, and each later font symbol gets the next one.
            int sum = 104;
            int multiplier = 1;
            int charvalue = 0;
            int valuetocheck = -1;
            string returnvalue = "";
            int length = data.Length;
            /////////////////////////
            int i = 0;
            int s = 0;
            int value = 0;
            /////////////////////////
            multiplier = 1;
            i = 0;
            s = 0;
            while (i < data.Length)
            {
                // Uses the same digit-run test as getAutoSwitchingAB. The Code C switch 99, each
                // digit pair and the switch back 100 each take one weight, as they do in the font
                // string.
                s = ScanAhead_8orMore_Numbers(data, i);
                if (s >= 8)
                {
                    int end = i + s;
                    value = 99;
                    sum = sum + value * multiplier;
                    multiplier++;
                    while (i < end)
                    {
                        s = int.Parse(data.Substring(i, 2));
                        sum = sum + s * multiplier;
                        i = i + 2;
                        multiplier++;

                    }
                    value = 100;
                    sum = sum + value * multiplier;
                    multiplier++;
                }
                else
                {
                    // FNC1 (234) counts as value 102.
                    if (data[i] == 234)
                    {
                        s = 102;
                        sum = sum + s * multiplier;
                    }
                    else
                    {
                        s = data[i];
                        // A control character follows the shift that getAutoSwitchingAB puts
                        // before it, and that shift takes a weight of its own.
                        if (s <= 31)
                        {
                            sum = sum + 98 * multiplier;
                            multiplier++;
                        }
                        sum = sum + getCode128ABValue((char)(s)) * multiplier;
                    }
                    i = i + 1;
                    multiplier++;
                }
            }
            // The remainder is 0..102, which getCode128ABCharacter maps to characters 32..126 or
            // 227..234.
            valuetocheck = sum % 103;
            returnvalue = getCode128ABCharacter(valuetocheck).ToString();
            return returnvalue;
        }
        /// <summary>
        /// This method is called to generate check digit for all numbers data.
        /// </summary>
        /// <param name="data">Data string values after FNC1 insertion</param>
        /// <returns>Check digit</returns>

        private string generateCheckDigitC(string data)
        {
            int sum = 105;
            int charvalue = 0;
            int valuetocheck = -1;
            string returnvalue = "";
            int length = data.Length;
            ////////////////////////
            int i = 0;
            int multiplier = 0;
            int flag = 0;
            ///////////////////////
            multiplier = 1;
            i = 0;
            // Walks the data exactly as the C branch of mcode does, giving one weight per FNC1 or
            // digit pair. It relies on detectAllNumbers having found every digit run even, so
            // Substring(i, 2) stays in bounds.
            while (i < data.Length)
            {
                flag = 0;
                if (data[i] == 234)
                {
                    charvalue = 102;
                    sum = sum + charvalue * multiplier;
                    i = i + 1;
                    multiplier++;
                    flag = 1;
                }
                if (flag == 0)
                {
                    charvalue = int.Parse(data.Substring(i, 2));
                    sum = sum + charvalue * multiplier;
                    i = i + 2;
                    multiplier++;
                }
            }
            valuetocheck = sum % 103;
            returnvalue = getCode128CCharacter(valuetocheck).ToString();
            return returnvalue;
        }
        /// <summary>
        /// This method is called to get the Code128C character corresponding to a value.
        /// </summary>
        /// <param name="inputvalue">Code128 value</param>
        /// <returns>Character to encode using Code128C</returns>
        internal char getCode128CCharacter(int inputvalue)
        {
            // The same mapping as getCode128ABCharacter and the inverse of getUCCValue: 0..94 maps
            // to 32..126 and 95..106 maps to 227..238. For example, 99 gives 231 and 102 gives
            // 234.
            if (inputvalue <= 94 && inputvalue >= 0)
            {
                inputvalue = inputvalue + 32;
            }
            else if (inputvalue <= 106 && inputvalue >= 95)
            {
                inputvalue = inputvalue + 32 + 100;
            } 
            else
            {
                inputvalue = -1;
            }
            return (char)(inputvalue);
        }

        private char getCode128ABCharacter(int inputvalue)
        {
            if (inputvalue <= 94 && inputvalue >= 0)
            {
                inputvalue = inputvalue + 32;
            }
            else if (inputvalue <= 106 && inputvalue >= 95)
            {
                // 132 is the same as the 32 + 100 in getCode128CCharacter, so both methods give
                // the same character for a given value.
                inputvalue = inputvalue + 132;
            }
            else
            {
                inputvalue = -1;
            }
            return (char)(inputvalue);
        }
        /// <summary>
        /// This method is called to filter input of all characters from 
        /// Ascii 0 to 127. Every other character will be filtered.
        /// There is a check for every character in the data string to see if it is through that filter.
        /// </summary>
        /// <param name="data">Source string that needs to be filtered</param>
        /// <returns>Filtered string</returns>
        internal string filterInput(string data)
        {
            string returnvalue = "";
            int length = data.Length;
            for (int i = 0; i < length; i++)
            {
                char c = data[i];
                int ic = c;

                // Characters above 127 are dropped here, so any character of 227 or more in later
                // strings is one this class inserted itself.
                if (ic <= 127 && ic >= 0)
                {
                    returnvalue = returnvalue.Insert(returnvalue.Length, c.ToString());
                }
            }
            return returnvalue;
        }
        /// <summary>
        /// This method is called to optimize numbers in a particular char12 format using char128C.
        /// </summary>
        /// <param name="data">The main data string where we find numbers to optimize and replace</param>
        /// <param name="strResult">Encode data string</param>
        /// <param name="num">The number of digits to be replaced by a particular char12 code</param>
        /// <returns>Encode data string with the optimized numbers appended</returns>
        private string OptimizeNumbers(string data, string strResult, int num)
        {
            // Precondition: num is even and the num characters from m_x are all digits, which
            // ScanAhead_8orMore_Numbers ensures. 231 has value 99 and 232 has value 100, the same
            // pair that generateCheckDigitAB weights.
            char codec = (char)231;
            strResult = strResult.Insert(strResult.Length, codec.ToString());
            int end = m_x + num;
            int value;
            while (m_x < end)
            {
                value = int.Parse(data.Substring(m_x, 2));
                strResult = strResult.Insert(strResult.Length, getCode128CCharacter(value).ToString());
                // m_x ends one past the run. getAutoSwitchingAB adjusts for its own increment.
                m_x = m_x + 2;
            }
            char codeb = (char)232;
            strResult = strResult.Insert(strResult.Length, codeb.ToString());
            return strResult;
        }
        /// <summary>
        /// This method is called to find number of optimizable numbers from the data string.
        /// </summary>
        /// <param name="data">Data string used to encode unique application data</param>
        /// <param name="x">position we check for numbers</param>
        /// <returns>Number of numbers to be optimized from data position given in x</returns>
        private int ScanAhead_8orMore_Numbers(string data, int x)
        {
            int count = 0;
            int flag = 0;
            while (x < data.Length && flag == 0)
            {
                char c = data[x];
                if (c >= '0' && c <= '9')
                {
                    count++;
                }
                else
                {
                    flag = 1;
                }
                x++;
            }
            // Example: 9 digits give 8, 11 give 10, 10 give 10, and 7 give 7. Any count of 8 or
            // more that is returned is even, so callers can read it in pairs. Shorter counts are
            // returned unchanged, and callers treat them as too short.
            if (count > 8 && (count % 2) == 1)
            {
                count--;
            }
            return count;
        }

        #endregion
    }
}
