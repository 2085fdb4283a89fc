/*
 * Turns free text into the font text of a five-digit add-on. Only digits are kept, cut or
 * zero-padded to five, and a weighted checksum picks an EXT5PARITYMAP row that puts each digit in
 * set A or set B. The result starts with '=' and separates the five digit characters with '+', the
 * same characters EXT2 emits. humanText keeps the five digits of the latest generate call and is
 * null before one.
 */
using System.Collections.Generic;

namespace Net.DrameVex.Dalrotia
{
    public class EXT5
    {
        // Class to create EXT5 barcode

        private string humanText;


        public string generate(string data)
        {
            return this.dalrotia(data);
        }
        private string dalrotia(string data)
        {
            string rst = "";
            string filteredInput = this.filterInput(data);
            
            string left = "";
            string right = "";
            int dataLength = filteredInput.Length;

            

            if (dataLength > 5)
            {
                filteredInput = filteredInput.Remove(5, dataLength - 5);
            }
            if (dataLength < 5)
            {
                int i = 0;
                int max = 5 - filteredInput.Length;
                for (i = 0; i < max; i++)
                {
                    filteredInput = filteredInput.Insert(0, "0");
                }
            }
            int parity = 0;

            int checkLoop = 0;
            int checkLoopMax = 0;
            checkLoopMax = filteredInput.Length;
            char currentChar;
            int currentInt;
            // Indices 0, 2 and 4 weigh 3, indices 1 and 3 weigh 9, and only the last decimal digit
            // of the sum is kept, giving a row from 0 to 9. Example: "52495" gives 3 × 14 + 9 × 11
            // = 141, so row 1.
            for (checkLoop = checkLoopMax-1; checkLoop >= 0; checkLoop--)
            {
                currentChar = filteredInput[checkLoop];

                currentInt = currentChar;
                if ((checkLoop % 2) == 0)
                {
                    parity +=  3*(currentInt-48);
                }
                else
                {
                    parity += 9 * (currentInt-48);
                }
            }

            parity = parity % 10;

            int len = filteredInput.Length;
            int i9;

            int tempparity = 0;

            // Row 1 is {1,0,1,0,0}, so "52495" becomes "f2e95". A 1 adds 49, moving the digit into
            // 'a'-'j'.
            for (i9 = 0; i9 < 5; i9++)
            {
                tempparity = EXT5PARITYMAP[parity, i9];


                if (tempparity == 0)
                {
                    left = left.Insert(left.Length, filteredInput[i9].ToString());

                }
                else
                {
                    left = left.Insert(left.Length, ((char)(filteredInput[i9] + 49)).ToString());
                }
            }
            // After padding, left always holds five characters, so indices 0-4 are in range. The
            // example gives "=f+2+e+9+5".
            rst = "=" + left[0] + "+" + left[1] + "+" + left[2] + "+" + left[3] + "+" + left[4];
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
        /// Rows are indexed by the checksum digit, and each row has exactly two 1s, marking the
        /// positions drawn in set B.
        /// </summary>
        static int[,] EXT5PARITYMAP = {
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
    }
}
