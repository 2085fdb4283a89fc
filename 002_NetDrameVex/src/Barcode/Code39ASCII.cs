namespace Net.DrameVex.Barcode
{
    /// <summary>
    /// Full ASCII Code 39: each character 0 to 127 becomes one Code 39 character or a pair of a
    /// shift ('$', '%', '/' or '+') and a letter. The mod-43 check is taken over the Code 39
    /// characters.
    /// </summary>
    public class Code39ASCII
    {
        private string humanText;

        public string encode(string data, int chk)
        {
            return new Code39().encodeFont(mcode(data, chk));
        }

        public string generate(string data, int chk)
        {
            return mcode(data, chk);
        }

        /// <summary>
        /// Returns "*", the pairs, the check character when asked for, and "*". The human text is
        /// the data between '*' characters, with the check character. For example "a" gives "*+A*".
        /// </summary>
        private string mcode(string data, int chk)
        {
            string filtered = "";
            string pairs = "";
            string check = "";
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] <= 127)
                {
                    filtered = filtered + data[i];
                    pairs = pairs + getPair(data[i]);
                }
            }
            if (chk == 1)
            {
                check = new Code39().generateCheckDigit(pairs).ToString();
            }
            humanText = "*" + filtered + check + "*";
            return "*" + pairs + check + "*";
        }

        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// The full ASCII table: '-', '.', space, digits and capitals stand for themselves.
        /// </summary>
        private string getPair(char c)
        {
            if (c == 0)
                return "%U";
            if (c <= 26)
                return "$" + (char)('A' + c - 1);
            if (c <= 31)
                return "%" + (char)('A' + c - 27);
            if (c == ' ' || c == '-' || c == '.' || (c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z'))
                return c.ToString();
            if (c <= ',')
                return "/" + (char)('A' + c - '!');
            if (c == '/')
                return "/O";
            if (c == ':')
                return "/Z";
            if (c <= '?')
                return "%" + (char)('F' + c - ';');
            if (c == '@')
                return "%V";
            if (c <= '_')
                return "%" + (char)('K' + c - '[');
            if (c == '`')
                return "%W";
            if (c <= 'z')
                return "+" + (char)(c - 32);
            return "%" + (char)('P' + c - '{');
        }
    }
}
