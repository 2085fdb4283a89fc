/*
 * Builds Codabar element strings from text. dalrotia keeps only the 20 characters in
 * CODECODABARMAP, cuts the result to 255 and stores it as the human text. generate returns that
 * text, and encode turns each character into its 7-element pattern followed by a narrow gap.
 */
namespace Net.DrameVex.Dalrotia
{
	public class CodeCodabar
	{
		private static char[] CODECODABARMAP = new char[]
		{
			'0',
			'1',
			'2',
			'3',
			'4',
			'5',
			'6',
			'7',
			'8',
			'9',
			'A',
			'B',
			'C',
			'D',
			'-',
			'.',
			'$',
			'/',
			'+',
			':'
		};

		private string humanText;

		public string generate(string data)
		{
			return this.dalrotia(data);
		}

		/// <summary>
		/// The elements of each symbol in CODECODABARMAP order, 't' narrow and 'w' wide, starting
		/// with a bar.
		/// </summary>
		private static string[] CODECODABARPATTERNS = new string[]
		{
			"tttttww", "ttttwwt", "tttwttw", "wwttttt", "ttwttwt",
			"wttttwt", "twttttw", "twttwtt", "twwtttt", "wttwttt",
			"ttwwtwt", "twtwttw", "tttwtww", "tttwwwt", "tttwwtt",
			"wtwtwtt", "ttwwttt", "wtwtttw", "ttwtwtw", "wtttwtw"
		};

		/// <summary>
		/// Returns the text of generate as elements, each symbol followed by its narrow gap.
		/// </summary>
		public string encode(string data)
		{
			string encoded = this.dalrotia(data);
			string result = "";
			for (int i = 0; i < encoded.Length; i++)
			{
				// filterInput has already removed every character without a map entry, so the
				// lookup cannot return -1 here. No start or stop characters are added, so 'A'–'D'
				// appear only where the input has them.
				result += CodeCodabar.CODECODABARPATTERNS[this.getCodeCodabarValue(encoded[i])] + "t";
			}
			return result;
		}

		private string dalrotia(string data)
		{
			string result = "";
			string filtered = this.filterInput(data);
			int length = filtered.Length;
			if (length > 255)
			{
				filtered = filtered.Remove(255, length - 255);
			}
			result = filtered;
			this.humanText = result;
			return result;
		}

		public string getHumanText()
		{
			return this.humanText;
		}

		/// <summary>
		/// Linear search of the 20 map entries. It returns the position, which also indexes
		/// CODECODABARPATTERNS, or -1 if the character is absent.
		/// </summary>
		private int getCodeCodabarValue(char inputchar)
		{
			for (int i = 0; i < 20; i++)
			{
				if (CodeCodabar.CODECODABARMAP[i] == inputchar)
				{
					return i;
				}
			}
			return -1;
		}

		private string filterInput(string data)
		{
			string text = "";
			int length = data.Length;
			for (int i = 0; i < length; i++)
			{
				char c = data[i];
				if (this.getCodeCodabarValue(c) != -1)
				{
					text = text.Insert(text.Length, c.ToString());
				}
			}
			return text;
		}
	}
}
