/*
 * Turns any string into a UPC-E symbol string. Non-digits are dropped and the rest is cut or
 * left-padded with zeros to six digits. The last of those six digits selects how they expand to an
 * 11-digit value that starts with 0, and a weighted check digit is computed over that value. The
 * value is then folded back to a shorter digit string by one of four range-checked rules, and the
 * check digit picks a parity row that decides which digits shift from '0'-'9' to 'a'-'j'. generate
 * also stores the printed digits for getHumanText, so call generate first.
 */
namespace Net.DrameVex.Dalrotia
{
    public class UPCE
    {
        /// <summary>
        /// Null until generate has run; each call overwrites it.
        /// </summary>
        private string humanText;
        /// <summary>
        /// Indexed as [check digit, number system, position 0-5]; in each of the ten rows the
        /// second half is the exact complement of the first, and each half holds three 1s.
        /// </summary>
        private static int[,,] UPCEPARITYMAP = new int[,,]{ 
				{ { 1, 1, 1, 0, 0, 0 }, { 0, 0, 0, 1, 1, 1 } },
				{ { 1, 1, 0, 1, 0, 0 }, { 0, 0, 1, 0, 1, 1 } },
				{ { 1, 1, 0, 0, 1, 0 }, { 0, 0, 1, 1, 0, 1 } },
				{ { 1, 1, 0, 0, 0, 1 }, { 0, 0, 1, 1, 1, 0 } },
				{ { 1, 0, 1, 1, 0, 0 }, { 0, 1, 0, 0, 1, 1 } },
				{ { 1, 0, 0, 1, 1, 0 }, { 0, 1, 1, 0, 0, 1 } },
				{ { 1, 0, 0, 0, 1, 1 }, { 0, 1, 1, 1, 0, 0 } },
				{ { 1, 0, 1, 0, 1, 0 }, { 0, 1, 0, 1, 0, 1 } },
				{ { 1, 0, 1, 0, 0, 1 }, { 0, 1, 0, 1, 1, 0 } },
				{ { 1, 0, 0, 1, 0, 1 }, { 0, 1, 1, 0, 1, 0 } }
			};

        public string generate(string data, int hr)
        {
            return dalrotia(data, hr);
        }


        private string dalrotia(string data, int hr)
        {
            string checkDigit = "";
            string resultstring = "";
            string encodedDigits = "";
            string barcodeData = filterInput(data);
            string dataset = "";
            int dataLength = barcodeData.Length;


            //-----------------------
            // Forcing 6 character length
            //-----------------------
            if (dataLength > 6)
            {
                // Keeps only the first six digits, so "12345678" becomes "123456".
                barcodeData = barcodeData.Remove(6, dataLength - 6);
                dataLength = barcodeData.Length;
            }

            if (dataLength < 6)
            {
                int padCount = 6 - barcodeData.Length;
                for (int i = 0; i < padCount; i++)
                {
                    // Zeros go on the left, so "45" becomes "000045".
                    barcodeData = barcodeData.Insert(0, "0");
                }
            }
            //-----------------------


            //expand the sequence of numbers into a UPC-E standard value
            //zero suppressed UPC-E data:	xabcde
            //zero suppressed expanded:		[0,1,2,3,4,or 10]00000000abcde
            //zero suppressed expanded:		1abc0000000000de	// zero suppressed expanded to ten zeros, just like 10 rule

            int inputNumberLength = 0;
            inputNumberLength = barcodeData.Length;
            string expandedUPCE = "0";
            // Despite the name, this is the sixth (last) digit; every value '0'-'9' is handled by
            // one branch below, so expandedUPCE always ends up 11 characters long.
            char firstDigit = barcodeData[inputNumberLength - 1];

            //if the first digit is zero suppressed, then TYPE1 is used	(force expand)
            if ((firstDigit == '0') || (firstDigit == '1') || (firstDigit == '2'))
            {
                // For "123450" this builds "0" + "12" + "0" + "0000" + "345" = "01200000345".
                expandedUPCE += barcodeData.Substring(0, 2);    //take first two number of barcodedata
                expandedUPCE = expandedUPCE.Insert(expandedUPCE.Length, firstDigit.ToString());    //concat firstdigit
                expandedUPCE += "0000";
                expandedUPCE = expandedUPCE.Insert(expandedUPCE.Length, barcodeData.Substring(2, 3));
            }
            //if the first digit is 3, four zeros are added after the third digit in TYPE2. The rest is added.	(96130=> 035,61,0) (force expand)
            else if (firstDigit == '3')
            {
                // For "961303" this gives "0" + "961" + "00000" + "03" = "09610000003".
                expandedUPCE += barcodeData.Substring(0, 3);
                expandedUPCE += "00000";
                expandedUPCE += barcodeData.Substring(3, 2);
            }
            //TYPE3 expand, five zeros are added after the fourth digit (28694 => 0286,400,4) (force expand)
            else if (firstDigit == '4')
            {
                expandedUPCE += barcodeData.Substring(0, 4);
                expandedUPCE += "00000";
                expandedUPCE += barcodeData.Substring(4, 1);
            }
            else if ((firstDigit == '5') || (firstDigit == '6') || (firstDigit == '7') || (firstDigit == '8') || (firstDigit == '9'))
            {
                expandedUPCE += barcodeData.Substring(0, 5);
                expandedUPCE += "0000";
                expandedUPCE = expandedUPCE.Insert(expandedUPCE.Length, firstDigit.ToString());
            }

            //update barcodeData, this value is for calculating checkdigit and the next process
            barcodeData = expandedUPCE;
            // The check digit is taken over all 11 expanded digits, before the string is folded
            // back below.
            checkDigit = generateCheckDigit(barcodeData);

            // convert UPC - E to UPC - A by manual coercion
            //UPCA rule
            //UPCA:      0ab1000000cde, where right arrow means converting
            //TYPE0:     ab4123500cde -> ab412000350cde
            //TYPE1:     ab4567800de -> ab456000078de
            //TYPE2:     ab41234000de -> ab4123400de
            //TYPE3:     ab4121000005de -> ab412100005de
            //TYPE4:     ab4125000031de -> ab4125000031de
            dataset = barcodeData;

            int tempinteger = 0;
            // Characters 6-10 of the expanded value; each branch below accepts only a limited
            // range of this number and otherwise replaces the data with six zeros.
            tempinteger = int.Parse(expandedUPCE.Substring(6, 5));

            //TYPE0
            if ((dataset.Substring(3, 3) == "000") || (dataset.Substring(3, 3) == "100") || (dataset.Substring(3, 3) == "200"))
            {
                if ((tempinteger >= 0) && (tempinteger <= 999))
                {
                    char currentChar = dataset[3];
                    // For "01200000345": removing positions 3-7 leaves "012345", and re-inserting
                    // the saved '0' at index 6 gives "0123450".
                    dataset = dataset.Remove(3, 5);
                    dataset = dataset.Insert(6, currentChar.ToString());
                }
                else
                {
                    dataset = "000000";
                }
            }
            //TYPE1
            else if (dataset.Substring(4, 2) == "00")
            {
                if ((tempinteger >= 0) && (tempinteger <= 99))
                {
                    // Removes positions 4-8 and appends "3", leaving seven characters.
                    dataset = dataset.Remove(4, 5);
                    dataset = dataset.Insert(6, "3");
                }
                else
                {
                    dataset = "000000";
                }
            }
            //TYPE2
            else if (dataset[5] == '0')
            {
                if ((tempinteger >= 0) && (tempinteger <= 9))
                {
                    // Removes positions 5-9 and appends "4", leaving seven characters.
                    dataset = dataset.Remove(5, 5);
                    dataset = dataset.Insert(6, "4");
                }
                else
                {
                    dataset = "000000";
                }
            }
            //TYPE3
            else if (dataset[5] != '0')
            {
                if ((tempinteger >= 5) && (tempinteger <= 9))
                {
                    // Drops positions 6-9 of the 11 characters, leaving seven; no marker digit is
                    // appended here.
                    dataset = dataset.Remove(6, 4);
                }
                else
                {
                    dataset = "000000";
                }
            }
            else
            {
                dataset = "000000";
            }


            barcodeData = dataset;

            int parityNum = 0; //0: odd, 1: even

            char parityChar = '0';

            int checkDigitValue = checkDigit[0] - '0';

            for (int i = 1; i < 7; i++)
            {
                // parityChar is fixed at '0', so numberSystem is always 0 and only the first half
                // of each parity row is read.
                int numberSystem = parityChar - '0';

                // Index 0 (the leading number-system digit) is skipped, so six characters from
                // positions 1-6 are encoded.
                char currentchar = barcodeData[i];

                // Example: check digit 5 selects {1,0,0,1,1,0}, so "123450" encodes as "b23ef0".
                parityNum = UPCE.UPCEPARITYMAP[checkDigitValue, numberSystem, i - 1];

                //if parity is 1
                if (parityNum == 1)
                {
                    // Adding 49 moves '0' (48) to 'a' (97), so digits 0-9 become a-j.
                    currentchar = (char)(currentchar + 49);    //[0-9] => [a-j]
                }

                encodedDigits = encodedDigits.Insert(encodedDigits.Length, currentchar.ToString());
            }

            //put parityNum
            if (hr == 1)
            {
                // Adds one character before the bracket, parityChar + 65, and one after it, the
                // check digit's code + 65; for check digit 5 the trailing character has code 53 +
                // 65 = 118.
                resultstring = (char)(parityChar + 65) + "<" + encodedDigits + ">" + (char)(checkDigitValue + 48 + 65);
            }
            else
            {
                // Without human-readable text only the bracketed digits are returned, e.g.
                // "<b23ef0>".
                resultstring = "<" + encodedDigits + ">";
            }

            // The folded digits plus the check digit, e.g. "0123450" + "5" = "01234505".
            humanText = barcodeData + checkDigit;

            return resultstring;
        }

        public string getHumanText()
        {
            return humanText;
        }


        /// <summary>
        /// Weights the digits 3, 1, 3, 1 ... from the left and returns the amount that brings the
        /// total up to a multiple of ten, as a character.
        /// </summary>
        private string generateCheckDigit(string data)
        {
            int sum = 0;
            int dataLength = 0;
            int currentToNumber = 0;
            int parity = 0;
            int sum2 = -1;
            string checkDigit = "";

            char currentChar;


            dataLength = data.Length;

            //skip! input validation

            for (int i = 0; i < dataLength; i++)
            {
                currentChar = data[i];
                currentToNumber = currentChar - '0';    //need '0' as offset because '0'(in ASCII chr(0x30)) is first number.

                if (parity == 0)
                {
                    // parity starts at 0, so index 0 gets weight 3; for "01200000345" the weight-3
                    // digits sum to 10 and the weight-1 digits to 5, giving 30 + 5 = 35.
                    sum += 3 * currentToNumber;
                    parity = 1;
                }
                else
                {
                    sum += currentToNumber;
                    parity = 0;
                }
            }

            sum2 = sum % 10;

            if (sum2 == 0)
            {
                sum2 = 0;
            }
            else
            {
                // 35 % 10 = 5, so the check digit is 10 - 5 = 5; a remainder of 0 stays 0 so the
                // result is one digit.
                sum2 = 10 - sum2;
            }

            checkDigit = getUPCECharacter(sum2).ToString();

            return checkDigit;
        }

        private char getUPCECharacter(int inputdecimal)
        {
            // Adding 48 maps 0-9 onto the characters '0'-'9'.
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

                // Only ASCII '0'-'9' pass; spaces, dashes and letters are dropped without error,
                // and empty input yields an empty string that is later padded to "000000".
                if (currentChar <= '9' && currentChar >= '0')
                {
                    returnstring = returnstring.Insert(returnstring.Length, currentChar.ToString());
                }
            }

            return returnstring;
        }
    }
}
