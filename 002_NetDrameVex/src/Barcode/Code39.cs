namespace Net.DrameVex.Barcode
{
    /// <summary>
    /// Code 39: the data between '*' start and stop characters, with the mod-43 check character
    /// before the stop when it is asked for.
    /// </summary>
    public class Code39
    {
        /// <summary>
        /// The 43 characters in order of their value, then the start and stop character '*'.
        /// </summary>
        private const string CODE39CHARACTERS = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%*";

        /// <summary>
        /// Nine elements per character in the order above, bar first: 't' narrow and 'w' wide.
        /// </summary>
        private static string[] CODE39PATTERNS = new string[] {
            "tttwwtwtt", "wttwttttw", "ttwwttttw", "wtwwttttt", "tttwwtttw", "wttwwtttt",
            "ttwwwtttt", "tttwttwtw", "wttwttwtt", "ttwwttwtt", "wttttwttw", "ttwttwttw",
            "wtwttwttt", "ttttwwttw", "wtttwwttt", "ttwtwwttt", "tttttwwtw", "wttttwwtt",
            "ttwttwwtt", "ttttwwwtt", "wttttttww", "ttwttttww", "wtwttttwt", "ttttwttww",
            "wtttwttwt", "ttwtwttwt", "ttttttwww", "wtttttwwt", "ttwtttwwt", "ttttwtwwt",
            "wwttttttw", "twwtttttw", "wwwtttttt", "twttwtttw", "wwttwtttt", "twwtwtttt",
            "twttttwtw", "wwttttwtt", "twwtttwtt", "twtwtwttt", "twtwtttwt", "twtttwtwt",
            "tttwtwtwt", "twttwtwtt"
        };

        private string humanText;

        public string encode(string data, int chk)
        {
            return encodeFont(mcode(data, chk));
        }

        public string generate(string data, int chk)
        {
            return mcode(data, chk);
        }

        /// <summary>
        /// Maps Code 39 font text to its elements, each character followed by its narrow gap.
        /// </summary>
        internal string encodeFont(string code)
        {
            string result = "";
            for (int i = 0; i < code.Length; i++)
            {
                result = result + CODE39PATTERNS[CODE39CHARACTERS.IndexOf(code[i])] + "t";
            }
            return result;
        }

        /// <summary>
        /// Drops every character that Code 39 does not hold, '*' and lower case included. The
        /// human text is the font text, for example "*CODE39W*" for "CODE39" with its check.
        /// </summary>
        private string mcode(string data, int chk)
        {
            string filtered = "";
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] != '*' && CODE39CHARACTERS.IndexOf(data[i]) >= 0)
                {
                    filtered = filtered + data[i];
                }
            }
            if (chk == 1)
            {
                filtered = filtered + generateCheckDigit(filtered);
            }
            humanText = "*" + filtered + "*";
            return humanText;
        }

        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// The sum of the character values mod 43, as a character.
        /// </summary>
        internal char generateCheckDigit(string data)
        {
            int sum = 0;
            for (int i = 0; i < data.Length; i++)
            {
                sum = sum + CODE39CHARACTERS.IndexOf(data[i]);
            }
            return CODE39CHARACTERS[sum % 43];
        }
    }
}
