namespace Net.DrameVex.Barcode
{
    /// <summary>
    /// Makes the human text of a Code 128 symbol printable. It is applied after the check
    /// character is taken and never reaches the bars.
    /// </summary>
    public class Substitute
    {
        /// <summary>
        /// Control characters (0-31) and DEL (127) have no printable form, so each one is shown as
        /// a space. For example "AB\tC" gives "AB C".
        /// </summary>
        public string SubstituteCharacters(string text)
        {
            string result = "";
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c < 32 || c == 127)
                {
                    c = ' ';
                }
                result = result + c.ToString();
            }
            return result;
        }
    }
}
