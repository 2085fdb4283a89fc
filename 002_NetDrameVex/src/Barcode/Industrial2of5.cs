namespace Net.DrameVex.Barcode
{
    /// <summary>
    /// Industrial 2 of 5: every digit is five bars, two of them wide, with narrow spaces between
    /// all bars. The optional check digit is the 3/1 mod-10 digit of I2of5.
    /// </summary>
    public class Industrial2of5
    {
        private string humanText;

        /// <summary>
        /// Returns modules: a narrow bar is "b", a wide bar "bbb", and each bar but the last is
        /// followed by one "w". The start is wide, wide, narrow and the stop wide, narrow, wide.
        /// </summary>
        public string encode(string data, int chk)
        {
            mcode(data, chk);
            string bars = "wwt";
            for (int i = 0; i < humanText.Length; i++)
            {
                bars = bars + I2of5.DIGITPATTERNS[humanText[i] - '0'];
            }
            bars = bars + "wtw";
            string result = "";
            for (int i = 0; i < bars.Length; i++)
            {
                result = result + (bars[i] == 'w' ? "bbb" : "b") + "w";
            }
            return result.Substring(0, result.Length - 1);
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
                digits = digits + I2of5.generateCheckDigit(digits);
            }
            humanText = digits;
            return "Å" + digits + "Æ";
        }

        public string getHumanText()
        {
            return humanText;
        }
    }
}
