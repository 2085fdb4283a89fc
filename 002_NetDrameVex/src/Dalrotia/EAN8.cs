/*
 * Turns free text into EAN-8 font text. Only digits are kept, and the first seven (or seven after
 * zero-padding) are followed by a check digit. The first four digits stay in set A ('0'-'9') and
 * the last four are shifted into set C ('A'-'J'). encode passes that text to EAN13.getModules, so
 * this class has to follow the same character scheme, and the result is 3+28+5+28+3 = 67 modules.
 * humanText holds the eight digits of the latest generate or encode call and is null before one.
 */
using System.Collections.Generic;

namespace Net.DrameVex.Dalrotia
{
   public class EAN8
    {
        // Class to create EAN8 barcode
        
            private string humanText;


            public string generate(string data)
            {
                return this.dalrotia(data);
            }

            /// <summary>
            /// Returns the 67 modules of the symbol, 'b' dark and 'w' light.
            /// </summary>
            public string encode(string data)
            {
                return EAN13.getModules(this.dalrotia(data));
            }
            /// <summary>
            /// Example: "9638507" gets check digit 4, giving "96385074". The left "9638" stays as
            /// it is and the right digits 5,0,7,4 become "FAHE", so the result is "[9638-FAHE]". An
            /// empty input becomes seven zeros plus check digit 0.
            /// </summary>
            private string dalrotia(string data)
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
                
                // dataLength is measured before trimming, so at most one of the two branches runs,
                // and digits past the seventh are dropped.
                if (dataLength > 7)
                {
                    filteredInput = filteredInput.Remove(7, dataLength - 7);
                }
                if (dataLength < 7)
                {
                    int i = 0;
                    int max = 7 - filteredInput.Length;
                    for (i = 0; i < max; i++)
                    {
                        filteredInput = filteredInput.Insert(0, "0");
                    }
                }
                checkDigit = generateCheckDigit(filteredInput);
                
                
                filteredInput = filteredInput  + checkDigit;
               
                int len = filteredInput.Length;
                int j;
                int k;
               // All four left digits use set A; no parity pattern is chosen here.
               for (j = 0; j <4; j++ )
               {
                   
                   left = left.Insert(left.Length, filteredInput[j].ToString());
               }
                for (k = 4; k < 8; k++)
                {
                    
                    char temp = filteredInput[k];
                    // Adding 17 maps '0'-'9' onto 'A'-'J', the set C range of getModules.
                    temp = (char)(temp + 17);
                    right = right.Insert(right.Length, temp.ToString());
                    
                }
                
                this.humanText = filteredInput;

                rst = "[" + left + "-" + right + "]";
 
                return rst;
            }

            public string getHumanText()
            {
                return humanText;
            }

          
            /// <summary>
            /// Weights run from the left: j toggles so that indices 0, 2, 4 and 6 count three times
            /// and the others once. For "9638507", that gives 3 × 24 = 72 plus 14, a sum of 86, so
            /// the digit is 10 - 6 = 4. A remainder of 0 gives 0.
            /// </summary>
            private string generateCheckDigit(string data)
            {
                int dataLength = 0;
                int j = 0;
                int sum = 0;
                int temp = -1;
               
                string checkDigit = "";
                char currentChar;
                int currentInt = 0;
                dataLength = data.Length;
                for (int i = 0; i < dataLength; i++)
                {
                    currentChar = data[i];

                    currentInt = currentChar - 48;
                    if (j == 0)
                    {
                        sum += (3 * currentInt);
                        j = 1;
                    }
                    else
                    {
                        sum += currentInt;
                        j = 0;
                    }
                    
                   

                }
                
                temp = sum % 10;
               

                if (temp == 0)
                {
                    temp = 0;               }
                else
                {
                    temp = 10 - temp;
          }
                

                checkDigit = ((char)(temp + 48)).ToString();
                

                
                
                return checkDigit;
            }


            
            /// <summary>
            /// Keeps only '0'-'9' in their original order. A null input throws when Length is read.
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

            static int[,] EAN8PARITYMAP = {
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

    }
}
