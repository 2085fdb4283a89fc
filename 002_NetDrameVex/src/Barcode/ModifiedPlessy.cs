namespace Net.DrameVex.Barcode
{
    /// <summary>
    /// Modified Plessey (MSI): each digit is four bits, most significant first, with the mod-10
    /// check digit when it is asked for.
    /// </summary>
    public class ModifiedPlessy
    {
        private string humanText;

        /// <summary>
        /// Returns modules: a 1 bit is "bbw", a 0 bit "bww", the start "bbw" and the stop "bwwb".
        /// </summary>
        public string encode(string data, int chk)
        {
            mcode(data, chk);
            string result = "bbw";
            for (int i = 0; i < humanText.Length; i++)
            {
                int digit = humanText[i] - '0';
                for (int bit = 8; bit > 0; bit = bit / 2)
                {
                    result = result + ((digit & bit) != 0 ? "bbw" : "bww");
                }
            }
            return result + "bwwb";
        }

        public string generate(string data, int chk)
        {
            return mcode(data, chk);
        }

        /// <summary>
        /// Keeps the digits, one font character each, between 'Å' and 'Æ' as in I2of5.
        /// </summary>
        private string mcode(string data, int chk)
        {
            string digits = I2of5.filterInput(data);
            if (chk == 1)
            {
                digits = digits + generateCheckDigit(digits);
            }
            humanText = digits;
            return "Å" + digits + "Æ";
        }

        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// From the rightmost digit, every other digit is doubled and the digits of all products
        /// are added; the check digit brings the sum up to a multiple of 10. For "1234567" the sum
        /// is 26 and the check digit 4.
        /// </summary>
        private char generateCheckDigit(string data)
        {
            int sum = 0;
            for (int i = 0; i < data.Length; i++)
            {
                int value = data[i] - '0';
                if ((data.Length - i) % 2 == 1)
                {
                    value = value * 2;
                }
                sum = sum + value / 10 + value % 10;
            }
            return (char)('0' + (10 - sum % 10) % 10);
        }
    }
}
