namespace Net.DrameVex.Barcode
{
    /// <summary>
    /// Code 128 in set C, which holds digit pairs 00 to 99.
    /// </summary>
    public class Code128C
    {
        private string humanText;

        public string encode(string data)
        {
            return new Code128A().encodeFont(mcode(data));
        }

        public string generate(string data)
        {
            return mcode(data);
        }

        /// <summary>
        /// Keeps the digits, with a leading zero when their count is odd, so that they pair up.
        /// UCC then writes data of digit pairs entirely in Code C: Start C (237), one character per
        /// pair, the mod-103 check character and the stop.
        /// </summary>
        private string mcode(string data)
        {
            string digits = I2of5.filterInput(data);
            if (digits.Length % 2 == 1)
            {
                digits = "0" + digits;
            }
            humanText = digits;
            return new UCC().mcode(digits, 0);
        }

        public string getHumanText()
        {
            return humanText;
        }
    }
}
