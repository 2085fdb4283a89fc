/*
 * Turns free text into EAN-13 font text and, through getModules, into the 95 dark and light
 * modules of the symbol. The same 12-digit normalisation also feeds the ISSN, ISBN-10 and ISBN-13
 * text builders. generate and encode both run dalrotia, which keeps only digits, fixes the length
 * at 12, appends the check digit and uses the first digit, via EAN13PARITYMAP, to pick the set of
 * each left digit. The font text uses '0'-'9' for set A, 'a'-'j' for set B and 'A'-'J' for set C,
 * so getModules can recover each pattern from the character range alone; EAN8 and EXT2 reuse
 * getModules. humanText is the only instance state: it holds the 13 digits from the latest
 * dalrotia call and is null until generate or encode has run.
 */
using System.Collections.Generic;

namespace Net.DrameVex.Dalrotia
{
    /// <summary>
    /// This creates a barcode based on the EAN13 (or UPC-A) symbology.
    /// </summary>
    public class EAN13
    {
        // Class to create EAN13 barcode

        private string humanText;


        /// <summary>
        /// EAN13s the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="hr">The human readable text.</param>
        /// <returns></returns>
        public string generate(string data, int hr)
        {
            // With hr equal to 1, the text starts with a character derived from the first digit.
            // Any other value gives only the guarded symbol text.
            return this.dalrotia(data, hr);
        }

        /// <summary>
        /// Returns the 95 modules of the symbol, 'b' dark and 'w' light.
        /// </summary>
        public string encode(string data)
        {
            // Passes 0 for hr, so the text starts with the '[' guard, which is one of the
            // characters getModules maps.
            return EAN13.getModules(this.dalrotia(data, 0));
        }

        /// <summary>
        /// Set A patterns of the digits 0-9, 1 for a dark module. Set C is the complement and set
        /// B is set C reversed.
        /// </summary>
        static int[] EANSETA = { 0x0D, 0x19, 0x13, 0x3D, 0x23, 0x31, 0x2F, 0x3B, 0x37, 0x0B };

        /// <summary>
        /// Maps the font text of EAN13, EAN8 and EXT2 to modules: '0'-'9' set A, 'a'-'j' set B,
        /// 'A'-'J' set C, '[' and ']' guards, '-' centre, '=' add-on start and '+' add-on
        /// separator.
        /// </summary>
        internal static string getModules(string text)
        {
            // Each guard adds 3 modules, the centre 5, '=' 4, '+' 2 and every digit 7. A 13-digit
            // EAN text therefore yields 3+42+5+42+3 = 95 modules. Concatenation builds a new
            // string for each piece.
            string result = "";
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '[' || c == ']')
                {
                    result += "bwb";
                }
                else if (c == '-')
                {
                    result += "wbwbw";
                }
                else if (c == '=')
                {
                    result += "bwbb";
                }
                else if (c == '+')
                {
                    result += "wb";
                }
                else
                {
                    // Only digit characters are left in the font text.
                    for (int m = 6; m >= 0; m--)
                    {
                        int bit;
                        // The character range picks the set. '0'-'9' index set A directly. 'A'-'J'
                        // lie above '9', so c - 'A' gives the digit and XOR 0x7F flips the seven
                        // pattern bits. Anything above 'J' is treated as 'a'-'j'.
                        if (c <= '9')
                        {
                            // Shifting right by m and masking with 1 below takes bit m, so the
                            // seven modules come out from bit 6 first to bit 0 last, left to right
                            // in the symbol.
                            bit = EANSETA[c - '0'] >> m;
                        }
                        else if (c <= 'J')
                        {
                            bit = (EANSETA[c - 'A'] ^ 0x7F) >> m;
                        }
                        else
                        {
                            // Shifting by 6 - m reads the flipped bits from bit 0 upward, which
                            // reverses the set C pattern into set B. For example, 'c' - 'a' = 2
                            // picks the same entry as '2' and 'C'.
                            bit = (EANSETA[c - 'a'] ^ 0x7F) >> (6 - m);
                        }
                        result += (bit & 1) == 1 ? "b" : "w";
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Builds the font text from the 12 digits plus the check digit. Example: "400638133393"
        /// gets check digit 1. Its first digit 4 selects parity row {0,1,0,0,1,1}, so the left
        /// digits 0,0,6,3,8,1 become "0a63ib". The right digits 3,3,3,9,3,1 become "DDDJDB", giving
        /// "[0a63ib-DDDJDB]". An empty or digit-free input becomes twelve zeros with check digit 0.
        /// A null input throws when filterInput reads its Length.
        /// </summary>
        private string dalrotia(string data, int hr)
        {
            string checkDigit = "";
            string rst = "";
            string filteredInput;
          
            string left;
           
            string right;
            int dataLength;
            
           
            filteredInput = this.filterInput(data);
            
            left = "";
            right = "";
            dataLength = filteredInput.Length;
            
            // dataLength is the filtered length before trimming, so at most one of these two
            // branches runs. Digits past the twelfth are dropped.
            if (dataLength > 12)
            {
                filteredInput = filteredInput.Remove(12, dataLength - 12);
            }
            // Zeros go in front so the digits keep their right-aligned positions; for example,
            // "12345" becomes "000000012345".
            if (dataLength < 12)
            {
                int i = 0;
                int max = 12 - filteredInput.Length;
                for (i = 0; i < max; i++)
                {
                    filteredInput = filteredInput.Insert(0, "0");
                }
            }
            // The check digit has to be computed on exactly 12 digits, because generateCheckDigit
            // weights each digit by whether its index is odd or even.
            checkDigit = generateCheckDigit(filteredInput);
          
            
            filteredInput = filteredInput + checkDigit;
           
            int tempparity = 0;
            int parity = 0;
            int len = filteredInput.Length;
            int a = 0;
            int i5 = 0;
            // Index 0 is not drawn as a left digit. It only chooses the parity row used for
            // indices 1 to 6.
            for (a = 0; a < 7; a++)
            {
              
                if (a == 0)
                {
                    // Subtracting 48 ('0') turns the digit character into 0-9, the row index of
                    // EAN13PARITYMAP.
                    parity = filteredInput[a] - 48; // index - offset
                  

                }
                else
                {


                    // Column a - 1 maps left positions 1-6 onto columns 0-5.
                    tempparity = EAN13PARITYMAP[parity, a - 1];
                  
                  
                    
                    if (tempparity == 0)
                    {
                     
                        left = left.Insert(left.Length, filteredInput[a].ToString());
                       
                    }
                    else
                    {
                     
                        // Adding 49 moves '0'-'9' to 'a'-'j', the set B range that getModules
                        // recognises.
                        left = left.Insert(left.Length, ((char)(filteredInput[a] + 49)).ToString());
                    
                        
                    }
                }
            }
          
            for (i5 = 7; i5 < 13; i5++)
            {
                char temp = filteredInput[i5];
                // Adding 17 moves '0'-'9' to 'A'-'J', the set C range. Every right-hand digit,
                // including the check digit, uses set C.
                temp = (char)(temp + 17);

                right = right.Insert(right.Length, temp.ToString());
                

            }

           

            // Overwritten on every call, so getHumanText reflects the latest generate or encode,
            // including the appended check digit.
            this.humanText = filteredInput;
            if (hr == 1)
            {
                // The prefix is char 113 plus the first digit; for example, first digit 4 gives
                // 'u'. It sits outside the guards.
                rst = ((char)(parity + 113)).ToString() + "[" + left + "-" + right + "]";

            }
            else
            {
                rst = "[" + left + "-" + right + "]";
            }

            return rst;
        }

        /// <summary>
        /// Returns null until generate or encode has been called on this instance. The ISSN and
        /// ISBN methods do not change it.
        /// </summary>
        public string getHumanText()
        {
            return humanText;
        }

       
        /// <summary>
        /// Weights run from the right end: odd indices count three times and even indices once,
        /// then the result is the digit that lifts the sum to a multiple of 10. For "400638133393",
        /// the even indices give 20 and the odd ones 23 × 3 = 69, so the sum is 89 and the digit is
        /// 10 - 9 = 1.
        /// </summary>
        private string generateCheckDigit(string data)
        {
            int i = 0;
            int sum = 0;
            int temp = -1;
      
            string checkDigit = "";
            char currentChar;
            int currentInt = 0;
            i = data.Length;
            
                      
            for (int j = i - 1; j >= 0; j--)
            {

                currentChar = data[j];

                currentInt = currentChar - 48;
                if ( j % 2 == 1)
                {
                    sum += (3 * currentInt);
                }
                else
                {
                    sum += currentInt;
                }               
            }                                 

            temp = sum % 10;

            // A remainder of 0 has to give "0", because 10 - 0 would produce the character after
            // '9'.
            if (temp == 0)
            {
                checkDigit = "0";                
            }
            else
            {

                checkDigit = ((char)(10 - temp + 0x30)).ToString();
                
            }

            return checkDigit;
        }


      
        /// <summary>
        /// Keeps only '0'-'9' in their original order. Spaces, hyphens and letters are dropped
        /// without error.
        /// </summary>
        private string filterInput(string data)
        {
            int i = 0;
            string the_checked_data = "";
            int slength = 0;
            slength = data.Length;

            for (i = 0; i < slength; i++)
            {
                char localChar = data[i];
                if (localChar <= '9' && localChar >= '0')
                {
                    the_checked_data = the_checked_data.Insert(the_checked_data.Length, localChar.ToString());
                }

            }
            return the_checked_data;
        }
        /// <summary>
        /// The row is the first digit and the column is the left-hand position 1-6; 1 means set B
        /// and 0 means set A. Row 0 is all zeros, so a leading 0 leaves all six left digits in set
        /// A.
        /// </summary>
        static int[,] EAN13PARITYMAP = {
		{0,0,0,0,0,0},
		{0,0,1,0,1,1},
		{0,0,1,1,0,1},
		{0,0,1,1,1,0},
		{0,1,0,0,1,1},
		{0,1,1,0,0,1},
		{0,1,1,1,0,0},
		{0,1,0,1,0,1},
		{0,1,0,1,1,0},
		{0,1,1,0,1,0}
    };
        


        /// <summary>
        /// Normalises the input to 12 digits in the same way as dalrotia. It then takes the seven
        /// digits at indices 3-9 and appends a mod-11 check character, returning "ISSN " plus eight
        /// characters with no hyphen.
        /// </summary>
        public string GetISSN(string input)
        {
            string filteredInput = this.filterInput(input);
            int dataLength = filteredInput.Length;

            if (dataLength > 12)
            {
                filteredInput = filteredInput.Remove(12, dataLength - 12);
            }
            if (dataLength < 12)
            {
                int i = 0;
                int max = 12 - filteredInput.Length;
                for (i = 0; i < max; i++)
                {
                    filteredInput = filteredInput.Insert(0, "0");
                }
            }
            
            string retString="";
            string tempstring="";
            int sum = 0, weight = 0, i7 = 0, mod = 0;
            
            // Skips the first three digits and stops before the last two of the 12.
            tempstring = filteredInput.Substring(3, 7);
            retString = retString.Insert(retString.Length, tempstring);
         
            sum = 0;
            // Weights run from 8 down to 2 over the seven digits.
            weight = 8;
            i7 = 0;
            
            for (i7 = 0; i7 < tempstring.Length; i7++)
            {
                sum = sum + (tempstring[i7] - 48) * weight;
                weight--;


            }
            i7 = 0;
            // Finds the smallest multiple of 11 that is not below sum, leaving i7 as sum / 11
            // rounded up.
            for (i7 = 0; ((i7 * 11) < sum); i7++)
            {

            }
            // mod ranges from 0 to 10, and 10 is written as 'X'. Example: "977123456700" gives
            // "1234567" and a sum of 8+14+18+20+20+18+14 = 112. The next multiple of 11 is 121, so
            // mod is 9 and the result is "ISSN 12345679".
            mod = (i7 * 11) - sum;
            if (mod == 10)
            {
                retString = retString.Insert(retString.Length, "X");

            }
            else
            {
                retString = retString.Insert(retString.Length, ((char)(mod + 48)).ToString());
            }



            retString = retString.Insert(0, "ISSN ");


            


            return retString;
        }

        /// <summary>
        /// Works like GetISSN but takes nine digits, indices 3-11, with weights from 10 down to 2.
        /// It returns "ISBN " plus ten characters, where a check value of 10 becomes 'X'.
        /// </summary>
        public string GetISBN(string input)
        {
            string filteredInput = this.filterInput(input);
            int dataLength = filteredInput.Length;

            if (dataLength > 12)
            {
                filteredInput = filteredInput.Remove(12, dataLength - 12);
            }
            if (dataLength < 12)
            {
                int i = 0;
                int max = 12 - filteredInput.Length;
                for (i = 0; i < max; i++)
                {
                    filteredInput = filteredInput.Insert(0, "0");
                }
            }
            
            string retString = "";
            string tempstring = "";
            int sum = 0, weight = 0, i7 = 0, mod = 0;
            // Example: "978030640615" gives "030640615" and a weighted sum of 130. The next
            // multiple of 11 is 132, so the check is 2 and the result is "ISBN 0306406152".
            tempstring = filteredInput.Substring(3, 9);
            retString = retString.Insert(retString.Length, tempstring);

            sum = 0;
            weight = 10;
            i7 = 0;

            for (i7 = 0; i7 < tempstring.Length; i7++)
            {
                sum = sum + (tempstring[i7] - 48) * weight;
                weight--;
                

            }
            i7 = 0;
            for (i7 = 0; ((i7 * 11) < sum); i7++)
            {

            }
            mod = (i7 * 11) - sum;
            if (mod == 10)
            {
                retString = retString.Insert(retString.Length, "X");

            }
            else
            {
                retString = retString.Insert(retString.Length, ((char)(mod + 48)).ToString());
            }



            retString = retString.Insert(0, "ISBN ");





            return retString;
        }

        /// <summary>
        /// Uses all 12 normalised digits with the EAN-13 style check, returning "ISBN " plus 13
        /// digits.
        /// </summary>
        public string GetISBN13(string input)
        {
            string filteredInput = this.filterInput(input);
            int dataLength = filteredInput.Length;

            if (dataLength > 12)
            {
                filteredInput = filteredInput.Remove(12, dataLength - 12);
            }
            if (dataLength < 12)
            {
                int i = 0;
                int max = 12 - filteredInput.Length;
                for (i = 0; i < max; i++)
                {
                    filteredInput = filteredInput.Insert(0, "0");
                }
            }
            
            string retString = "";
            string tempstring = "";
            int sum = 0, weight = 0, i7 = 0, mod = 0;
            tempstring = filteredInput.Substring(0, 12);
            retString = retString.Insert(retString.Length, tempstring);

            sum = 0;
            weight = 1;
            for (i7 = 0; i7 < tempstring.Length; i7++)
            {

                // Weights alternate from the left: even indices weigh 1 and odd indices weigh 3,
                // the same pattern generateCheckDigit applies to 12 digits.
                if ((i7 % 2) == 0)
                {
                    weight = 1;
                }
                else
                {
                    weight = 3;

                }
                sum = sum + (tempstring[i7] - 48) * weight;
                weight--;


            }
            // Example: "978030640615" sums to 27 + 22 × 3 = 93, leaving remainder 3, so the check
            // digit is 7 and the result is "ISBN 9780306406157".
            mod = (sum % 10);
            if (mod == 0)
            {
                retString = retString.Insert(retString.Length, "0");
            }
            else
            {
                retString = retString.Insert(retString.Length, ((char)(10 - mod + 48)).ToString());
            }
            
            retString = retString.Insert(0, "ISBN ");





            return retString;
        }
    }
}
