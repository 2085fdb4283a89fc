/*
 * Turns free text into the font text of a two-digit add-on. Only digits are kept, cut or
 * zero-padded to two, and each digit is drawn in set A or set B as chosen by the two-digit value
 * modulo 4. The text starts with the add-on start '=' and puts '+' between the digits, so encode
 * can expand it through EAN13.getModules into 4 + 7 + 2 + 7 = 20 modules. humanText keeps the two
 * digits of the latest call.
 */
using System.Collections.Generic;

namespace Net.DrameVex.Dalrotia
{
    public class EXT2
    {
        // Class to create EXT2 barcode

        private string humanText;


        public string generate(string data)
        {
            return this.dalrotia(data);
        }

        /// <summary>
        /// Returns the 20 modules of the add-on, 'b' dark and 'w' light.
        /// </summary>
        public string encode(string data)
        {
            return EAN13.getModules(this.dalrotia(data));
        }
        /// <summary>
        /// Example: "34" is 34, and 34 % 4 = 2 selects row {1,0}, so '3' becomes 'd' and '4' stays,
        /// giving "=d+4". Input "7" is padded to "07"; 7 % 4 = 3 puts both digits in set B, giving
        /// "=a+h".
        /// </summary>
        private string dalrotia(string data)
        {
            string rst = "";
            string filteredInput = this.filterInput(data);
            
            string left = "";
            string right = "";
            int dataLength = filteredInput.Length;

            

            if (dataLength > 2)
            {
                filteredInput = filteredInput.Remove(2, dataLength - 2);
            }
            if (dataLength < 2)
            {
                int i = 0;
                int max = 2 - filteredInput.Length;
                for (i = 0; i < max; i++)
                {
                    filteredInput = filteredInput.Insert(0, "0");
                }
            }
            int checkSum1 = 0;
            int part1 = 0;
            int part2 = 0;
            int checkDigit = 0;
           


            // The two characters are read as a decimal number from 0 to 99. Padding guarantees
            // that both indices exist.
            part1 = (filteredInput[0] -48)  * 10;
            part2 = filteredInput[1] -48;
            checkSum1 = part1 + part2;
            checkDigit = checkSum1 % 4;
            
            int len = filteredInput.Length;
            
            int tempparity = 0;

            
                tempparity = EXT2PARITYMAP[checkDigit, 0];


                if (tempparity == 0)
                {
                    left = left.Insert(left.Length, filteredInput[0].ToString());

                }
                else
                {
                    // Adding 49 moves '0'-'9' to 'a'-'j', the set B range of getModules.
                    left = left.Insert(left.Length, ((char)(filteredInput[0] + 49)).ToString());
                }
            tempparity = EXT2PARITYMAP[checkDigit, 1];
            if (tempparity == 0)
            {
                right = right.Insert(right.Length, filteredInput[1].ToString());

            }
            else
            {
                right = right.Insert(right.Length, ((char)(filteredInput[1] + 49)).ToString());
            }

            rst = "=" + left + "+" + right;
            this.humanText =  filteredInput;
            return rst;
        }

        public string getHumanText()
        {
            return humanText;
        }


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
        /// The row is the value modulo 4 and the column is the digit position; 1 selects set B.
        /// </summary>
        static int[,] EXT2PARITYMAP = {
		{0,0},
		{0,1},
		{1,0},
		{1,1}
		
        };
    }
}
