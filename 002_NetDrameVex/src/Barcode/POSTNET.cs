namespace Net.DrameVex.Barcode
{
    /// <summary>
    /// POSTNET: five bars per digit, two of them full and three half, between two full frame
    /// bars, with the mod-10 check digit when it is asked for.
    /// </summary>
    public class POSTNET
    {
        /// <summary>
        /// 'b' is a full bar and 'i' a half bar, for the digits 0 to 9.
        /// </summary>
        private static string[] DIGITPATTERNS = new string[] {
            "bbiii", "iiibb", "iibib", "iibbi", "ibiib", "ibibi", "ibbii", "biiib", "biibi", "bibii"
        };

        private string humanText;

        /// <summary>
        /// Returns the frame bar, a space 's' before each digit bar and the closing frame bar, so
        /// the control's width of five bars for each human text character fits.
        /// </summary>
        public string encode(string data, int chk)
        {
            mcode(data, chk);
            string result = "b";
            for (int i = 0; i < humanText.Length; i++)
            {
                string bars = DIGITPATTERNS[humanText[i] - '0'];
                for (int j = 0; j < 5; j++)
                {
                    result = result + "s" + bars[j];
                }
            }
            return result + "sb";
        }

        public string generate(string data, int chk)
        {
            return mcode(data, chk);
        }

        /// <summary>
        /// Keeps the digits, one font character each, between 'Å' and 'Æ', which draw the frame
        /// bars. The human text holds every encoded digit, the check digit included.
        /// </summary>
        private string mcode(string data, int chk)
        {
            string digits = I2of5.filterInput(data);
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                sum = sum + (digits[i] - '0');
            }
            if (chk == 1)
            {
                // The check digit brings the sum of all digits up to a multiple of 10.
                digits = digits + (char)('0' + (10 - sum % 10) % 10);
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
