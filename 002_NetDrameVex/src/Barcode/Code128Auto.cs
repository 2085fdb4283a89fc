namespace Net.DrameVex.Barcode
{
    /// <summary>
    /// Code 128 that chooses its sets as UCC does, without FNC1 and identifiers: data of digit
    /// pairs goes in Code C, anything else starts in Code B, shifts to Code A for each control
    /// character and switches to Code C for runs of eight or more digits.
    /// </summary>
    public class Code128Auto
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

        private string mcode(string data)
        {
            UCC ucc = new UCC();
            humanText = new Substitute().SubstituteCharacters(ucc.filterInput(data));
            return ucc.mcode(data, 0);
        }

        public string getHumanText()
        {
            return humanText;
        }
    }
}
