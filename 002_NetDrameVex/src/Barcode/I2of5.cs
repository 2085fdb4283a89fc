namespace Net.DrameVex.Barcode
{
    /// <summary>
    /// Interleaved 2 of 5: digit pairs, the first digit of a pair in the bars and the second in
    /// the spaces between them, with the 3/1 mod-10 check digit when it is asked for. ITF14 uses
    /// the same symbol.
    /// </summary>
    public class I2of5
    {
        /// <summary>
        /// Five elements per digit, 't' narrow and 'w' wide. Industrial2of5 uses the same table.
        /// </summary>
        internal static string[] DIGITPATTERNS = new string[] {
            "ttwwt", "wtttw", "twttw", "wwttt", "ttwtw", "wtwtt", "twwtt", "tttww", "wttwt", "twtwt"
        };

        private string humanText;

        /// <summary>
        /// Returns narrow and wide elements, bar first: the start (four narrow elements), the
        /// interleaved pairs and the stop (wide bar, narrow space, narrow bar).
        /// </summary>
        public string encode(string data, int chk)
        {
            mcode(data, chk, 0);
            string result = "tttt";
            for (int i = 0; i < humanText.Length; i = i + 2)
            {
                string bars = DIGITPATTERNS[humanText[i] - '0'];
                string spaces = DIGITPATTERNS[humanText[i + 1] - '0'];
                for (int j = 0; j < 5; j++)
                {
                    result = result + bars[j] + spaces[j];
                }
            }
            return result + "wtt";
        }

        public string generate(string data, int chk, int bearer)
        {
            return mcode(data, chk, bearer);
        }

        /// <summary>
        /// Keeps the digits and puts a zero in front when the digits and the check digit would not
        /// pair up. Each pair is one font character as in Code 128 set C (value + 32, or + 132 from
        /// 95). As in Code93's font, 'Å' and 'Æ' draw the start and stop; with bearer 1, 'Ç' and
        /// 'È' draw them framed by the bearer bars. ITF14's Bottom/Top bearers (bearer 0) come from
        /// its own font, which Form1 picks for it.
        /// </summary>
        private string mcode(string data, int chk, int bearer)
        {
            string digits = filterInput(data);
            if ((digits.Length + chk) % 2 == 1)
            {
                digits = "0" + digits;
            }
            if (chk == 1)
            {
                digits = digits + generateCheckDigit(digits);
            }
            humanText = digits;
            UCC ucc = new UCC();
            string code = "";
            for (int i = 0; i < digits.Length; i = i + 2)
            {
                code = code + ucc.getCode128CCharacter(int.Parse(digits.Substring(i, 2)));
            }
            if (bearer == 1)
            {
                return "Ç" + code + "È";
            }
            return "Å" + code + "Æ";
        }

        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// Keeps the digits in order. The other numeric symbologies filter their data here too.
        /// </summary>
        internal static string filterInput(string data)
        {
            string digits = "";
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] >= '0' && data[i] <= '9')
                {
                    digits = digits + data[i];
                }
            }
            return digits;
        }

        /// <summary>
        /// Weights 3 and 1 alternate from the rightmost digit, and the check digit brings the sum
        /// up to a multiple of 10. For "1234567" the sum is 60 and the check digit 0.
        /// </summary>
        internal static char generateCheckDigit(string data)
        {
            int sum = 0;
            for (int i = 0; i < data.Length; i++)
            {
                if ((data.Length - i) % 2 == 1)
                {
                    sum = sum + 3 * (data[i] - '0');
                }
                else
                {
                    sum = sum + (data[i] - '0');
                }
            }
            return (char)('0' + (10 - sum % 10) % 10);
        }
    }
}
