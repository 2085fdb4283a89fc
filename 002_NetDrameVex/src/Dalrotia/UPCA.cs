namespace Net.DrameVex.Dalrotia
{
   /// <summary>
   /// Turns a product number into a UPC-A font string. Call generate before getHumanText, because
   /// humanText stays null until then.
   /// </summary>
   public class UPCA
    {
        private string humanText;

        public string generate(string data, int hr)
        {
            // The result of dalrotia is passed through unchanged.
            return dalrotia(data, hr);
        }


        private string dalrotia(string data, int hr)
        {
            string checkDigit = "";
            string resultstring = "";
            // Every character outside '0' to '9' is dropped, so an empty or digit-free input
            // becomes eleven zeros after padding.
            string filteredData = filterInput(data);
            string leftSideOfBarcode = "";
            string rightSideOfBarcode = "";
            int dataLength = filteredData.Length;
            char currentChar;

            //-----------------------
            // Forcing 11 character length
            //-----------------------
            if (dataLength > 11)
            {
                // Extra digits are cut from the right, so only the first eleven are kept.
                filteredData = filteredData.Remove(11, dataLength - 11);
                dataLength = filteredData.Length;
            }

            if (dataLength < 11)
            {
                int padCount = 11 - filteredData.Length;
                for (int i = 0; i < padCount; i++)
                {
                    // Zeros are added on the left until there are eleven, so "123" becomes
                    // "00000000123".
                    filteredData = filteredData.Insert(0, "0");
                }
            }
            //-----------------------

            //generate check digit
            checkDigit = generateCheckDigit(filteredData);

            //concat
            filteredData = filteredData + checkDigit;

            //put fix character
            //format [xabcde-mnopq&] for HR,
            //       [xabcde-mnopq]     for barcode only
            dataLength = filteredData.Length;

            //separate to left side and right side
            for (int i = 0; i < 6; i++) //left (xabcde)
            {
                // Digits 0 to 5 make the left half and are kept as plain digits.
                leftSideOfBarcode = leftSideOfBarcode.Insert(leftSideOfBarcode.Length, filteredData[i].ToString());
            }

            for (int i = 6; i < 12; i++)    //right (mnopq&)
            {
                currentChar = filteredData[i];
                // Adding 17 moves '0' (48) to 'A' (65), so the right half uses the letters A to J
                // for the same digits.
                currentChar = (char)(currentChar + 17); //for right side, [0-9] to [A-J]

                rightSideOfBarcode = rightSideOfBarcode.Insert(rightSideOfBarcode.Length, currentChar.ToString());
            }


            //make resultstring by hr setting
            if (hr == 1)
            {
                // The offsets turn the first digit and the check letter into other font glyphs.
                // For example, '0' + 65 gives 'q' and 'A' + 48 gives 'q'. Only an hr value of
                // exactly 1 adds these marks.
                resultstring = (char)(leftSideOfBarcode[0] + 65) + "[" + (char)(leftSideOfBarcode[0] + 143) + leftSideOfBarcode.Substring(1, 5) +
                               "-" + rightSideOfBarcode.Substring(0, 5) + (char)(rightSideOfBarcode[5] + 142) + "]" + (char)(rightSideOfBarcode[5] + 48);
            }
            else
            {
                resultstring = "[" + leftSideOfBarcode + "-" + rightSideOfBarcode + "]";
            }

            // Holds the eleven digits plus the check digit, with no font mapping.
            humanText = filteredData;

            return resultstring;
        }

        public string getHumanText()
        {
            return humanText;
        }


        /// <summary>
        /// Digits at even indexes get weight 3 and the others weight 1, and the check digit makes
        /// the total a multiple of 10. For "03600029145": (0+6+0+2+1+5)*3 = 42, plus 3+0+0+9+4 =
        /// 16, gives 58, so the check digit is 2.
        /// </summary>
        private string generateCheckDigit(string data)
        {
            int sum = 0;
            int dataLength = 0;
            int currentToNumber = 0;
            int sum2 = 0;
            int checkDigitNumber = -1;
            string checkDigit = "";

            char currentChar;

            dataLength = data.Length;

            //input validation
            //skip! because this function is private, this function is called by itself within the class

            //calculate sum
            for (int i = 0; i < dataLength; i++)
            {
                currentChar = data[i];
                currentToNumber = currentChar - 48; //need '0' as offset because '0'(in ASCII chr(0x30)) is first number.

                if ((i % 2) == 0)
                {
                    sum += 3 * currentToNumber;    //if index is even, sum is (sum+3*number), else (sum+number)
                }
                else
                {
                    sum += currentToNumber;
                }
            }

            //calculate check digit
            sum2 = sum % 10;

            // A remainder of 0 must give 0, not 10, so the result stays a single digit.
            if (sum2 == 0)
            {
                checkDigitNumber = 0;
            }
            else
            {
                checkDigitNumber = 10 - sum2;
            }

            //convert number to charcode
            checkDigit = getUPCACharacter(checkDigitNumber).ToString();

            //return check digit
            return checkDigit;
        }

        private char getUPCACharacter(int inputdecimal)
        {
            // Works only for the values 0 to 9, which map to '0' to '9'.
            return (char)(inputdecimal + 48);
        }


        private string filterInput(string data)
        {
            int dataLength = 0;
            string returnstring = "";
            char currentChar;

            dataLength = data.Length;

            for (int i = 0; i < dataLength; i++)
            {
                currentChar = data[i];

                if (currentChar <= '9' && currentChar >= '0')
                {
                    returnstring = returnstring.Insert(returnstring.Length, currentChar.ToString());
                }
            }

            return returnstring;
        }
    }
}
