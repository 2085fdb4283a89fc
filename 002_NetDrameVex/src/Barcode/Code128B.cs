namespace Net.DrameVex.Barcode
{
    /// <summary>
    /// Code 128 in set B, which holds ASCII 32 to 127.
    /// </summary>
    public class Code128B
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
        /// Returns the Start B character (236), the data, the mod-103 check character and the stop
        /// (238). Characters 32 to 126 are their own font characters and DEL (value 95) is 227.
        /// Other characters are dropped, and at most 254 are kept.
        /// </summary>
        private string mcode(string data)
        {
            UCC ucc = new UCC();
            string filtered = "";
            string code = "";
            // The sum starts at 104, the Start B value, and each symbol weighs its position.
            int sum = 104;
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] >= 32 && data[i] <= 127 && filtered.Length < 254)
                {
                    filtered = filtered + data[i];
                    sum = sum + (data[i] - 32) * filtered.Length;
                    code = code + ucc.getCode128CCharacter(data[i] - 32);
                }
            }
            humanText = new Substitute().SubstituteCharacters(filtered);
            return (char)236 + code + ucc.getCode128CCharacter(sum % 103) + (char)238;
        }

        public string getHumanText()
        {
            return humanText;
        }
    }
}
