/*
 * Builds Code 93 symbols from text. dalrotia keeps only characters 0–127 and cuts the text to 255
 * characters, or 254 when check characters are wanted. translate turns each character into one or
 * two glyph characters. When chk is 1, generateCheckDigit adds two check glyphs, and 'Å' and 'Æ'
 * frame the result as start and stop. generate returns that glyph string; encode maps each glyph
 * to its value with getCode93Value and expands the value's 9-bit pattern into dark and light
 * modules. Each call also stores starred human-readable text in humanText, which getHumanText
 * returns until the next call.
 */
namespace Net.DrameVex.Dalrotia
{
	public class Code93
	{
		/// <summary>
		/// Set on every dalrotia call, so by generate and encode alike; it stays null until one of
		/// them has run on this instance, and each later call overwrites it.
		/// </summary>
		private string humanText;

		/// <summary>
		/// Returns glyphs, not modules: 'Å', the translated data glyphs, the check glyphs when chk
		/// is 1, then 'Æ'. Any chk value other than 1 means no check glyphs.
		/// </summary>
		public string generate(string data, int chk)
		{
			return this.dalrotia(data, chk);
		}

		/// <summary>
		/// The 9-module patterns of the values 0 to 46, 1 for a dark module, then the start/stop
		/// pattern at 47.
		/// </summary>
		private static int[] CODE93PATTERNS = new int[]
		{
			0x114, 0x148, 0x144, 0x142, 0x128, 0x124, 0x122, 0x150, 0x112, 0x10A,
			0x1A8, 0x1A4, 0x1A2, 0x194, 0x192, 0x18A, 0x168, 0x164, 0x162, 0x134,
			0x11A, 0x158, 0x14C, 0x146, 0x12C, 0x116, 0x1B4, 0x1B2, 0x1AC, 0x1A6,
			0x196, 0x19A, 0x16C, 0x166, 0x136, 0x13A, 0x12E, 0x1D4, 0x1D2, 0x1CA,
			0x16E, 0x176, 0x1AE, 0x126, 0x1DA, 0x1D6, 0x132, 0x15E
		};

		/// <summary>
		/// Returns the symbol of generate as modules, 'b' dark and 'w' light: 9 per glyph and the
		/// termination bar after the stop.
		/// </summary>
		public string encode(string data, int chk)
		{
			// encode rebuilds the glyph string itself, so it refreshes humanText too and needs no
			// earlier generate call.
			string encoded = this.dalrotia(data, chk);
			string result = "";
			for (int i = 0; i < encoded.Length; i++)
			{
				int value = this.getCode93Value(encoded[i]);
				// Only the start glyph and the stop glyph come back above 46.
				if (value > 46)
				{
					value = 47;
				}
				// Bit 8 is read first, so each pattern becomes 9 modules from left to right; for
				// value 0 the pattern 0x114 gives bwwwbwbww.
				for (int bit = 8; bit >= 0; bit--)
				{
					result += ((Code93.CODE93PATTERNS[value] >> bit) & 1) == 1 ? "b" : "w";
				}
			}
			// The extra dark module closes the symbol, so the result has 9 modules per glyph plus
			// one; data "A" with check glyphs is 5 glyphs, giving 46 modules.
			return result + "b";
		}

		/// <summary>
		/// Produces the glyph string and sets humanText. Null data throws from filterInput when it
		/// reads data.Length. Empty data yields just 'Å' and 'Æ', or "Å00Æ" when chk is 1, because
		/// both check sums are then 0.
		/// </summary>
		private string dalrotia(string data, int chk)
		{
			string checkDigits = "";
			string encoded = "";
			string checkText = "";
			// Characters above 127 are dropped without notice, so the length limits below count
			// only the kept characters.
			string filtered = this.filterInput(data);
			int length = filtered.Length;
			if (chk == 1)
			{
				// The limit counts source characters, not glyphs: a character can translate to two
				// glyphs, so 254 lowercase letters give 508 data glyphs.
				if (length > 254)
				{
					filtered = filtered.Remove(254, length - 254);
				}
				// The check glyphs are computed on the already truncated text, so they cover
				// exactly what gets encoded. filterInput leaves only codes 0–127 and translate has
				// a case for each, so generateCheckDigit's empty-string return is not reached from
				// here and the [0] and [1] reads below are in range.
				checkDigits = this.generateCheckDigit(filtered);
				// A check glyph that is one of the four shift glyphs Á–Ä (values 43–46) is shown
				// in the human text as ($), (%), (/) or (+) respectively. Any other check glyph is
				// a digit, capital letter, space or one of - . $ / + % and is shown as it is.
				if (checkDigits[0] == '\u00c1')
				{
					checkText += "($)";
				}
				else
				{
					if (checkDigits[0] == '\u00c2')
					{
						checkText += "(%)";
					}
					else
					{
						if (checkDigits[0] == '\u00c3')
						{
							checkText += "(/)";
						}
						else
						{
							if (checkDigits[0] == '\u00c4')
							{
								checkText += "(+)";
							}
							else
							{
								checkText += checkDigits[0];
							}
						}
					}
				}
				// The second check glyph gets the same labelling and is appended after the first.
				if (checkDigits[1] == '\u00c1')
				{
					checkText += "($)";
				}
				else
				{
					if (checkDigits[1] == '\u00c2')
					{
						checkText += "(%)";
					}
					else
					{
						if (checkDigits[1] == '\u00c3')
						{
							checkText += "(/)";
						}
						else
						{
							if (checkDigits[1] == '\u00c4')
							{
								checkText += "(+)";
							}
							else
							{
								checkText += checkDigits[1];
							}
						}
					}
				}
			}
			else
			{
				// Without check glyphs one more source character fits, 255 in all.
				if (length > 255)
				{
					filtered = filtered.Remove(255, length - 255);
				}
			}
			int i = 0;
			i = filtered.Length;
			for (int j = 0; j < i; j++)
			{
				int ch = filtered[j];
				// Each source character becomes one glyph or two; for example 'A' (65) stays "A"
				// while 'a' (97) becomes "ÄA".
				encoded = encoded.Insert(encoded.Length, this.translate(ch));
			}
			// 'Å' (197) and 'Æ' (198) fall outside every range getCode93Value maps, so they come
			// back as 197 and 198 and encode draws both with the pattern at 47.
			char startChar = 'Å';
			// Order is start, data glyphs, check glyphs (empty when chk is not 1), stop.
			encoded = startChar.ToString() + encoded + checkDigits + 'Æ';
			// The human text shows the filtered source characters rather than the glyphs, with the
			// labelled check glyphs before the closing asterisk; for "A" with chk 1 it is "*AAU*".
			this.humanText = string.Concat(new string[]
			{
				"*",
				filtered,
				checkText,
				"*"
			});
			return encoded;
		}

		public string getHumanText()
		{
			return this.humanText;
		}

		/// <summary>
		/// Maps a glyph character to its value 0–46: digits to 0–9, A–Z to 10–35, '-' 36, '.' 37,
		/// space 38, '$' 39, '/' 40, '+' 41, '%' 42, and the shift glyphs Á–Ä (193–196) to 43–46.
		/// Any other input is returned unchanged, which is how the start and stop glyphs reach
		/// encode's clamp.
		/// </summary>
		protected int getCode93Value(int input)
		{
			// 193 − 150 = 43, so Á is 43 and Ä (196) is 46.
			if (input >= 193 && input <= 196)
			{
				input -= 150;
			}
			else
			{
				if (input == 32)
				{
					input = 38;
				}
				else
				{
					if (input == 36)
					{
						input = 39;
					}
					else
					{
						if (input == 37)
						{
							input = 42;
						}
						else
						{
							if (input == 43)
							{
								input = 41;
							}
							else
							{
								if (input == 45)
								{
									input = 36;
								}
								else
								{
									if (input == 46)
									{
										input = 37;
									}
									else
									{
										if (input == 47)
										{
											input = 40;
										}
										else
										{
											if (input >= 48 && input <= 57)
											{
												input -= 48;
											}
											else
											{
												if (input >= 65 && input <= 90)
												{
													input -= 55;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return input;
		}

		/// <summary>
		/// Inverse of getCode93Value for 0–46, used to turn the two check sums into glyph
		/// characters. For example 30 becomes 30 + 55 = 85, 'U', and 45 becomes 195, 'Ã'. Inputs
		/// outside 0–46 would come back unchanged, but both callers pass a sum reduced % 47 from
		/// non-negative terms.
		/// </summary>
		private int getCode93Character(int input)
		{
			// The shift range is tested first: here 43 means the shift glyph Á, while '+' is value
			// 41 and is handled further down.
			if (input >= 43 && input <= 46)
			{
				input += 150;
			}
			else
			{
				if (input == 38)
				{
					input = 32;
				}
				else
				{
					if (input == 39)
					{
						input = 36;
					}
					else
					{
						if (input == 42)
						{
							input = 37;
						}
						else
						{
							if (input == 41)
							{
								input = 43;
							}
							else
							{
								if (input == 36)
								{
									input = 45;
								}
								else
								{
									if (input == 37)
									{
										input = 46;
									}
									else
									{
										if (input == 40)
										{
											input = 47;
										}
										else
										{
											if (input >= 0 && input <= 9)
											{
												input += 48;
											}
											else
											{
												if (input >= 10 && input <= 35)
												{
													input += 55;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return input;
		}

		/// <summary>
		/// Computes the two check glyphs over the translated glyphs of data. The first value, C,
		/// weights glyphs 1, 2, … 20 and then starts over at 1. The second, K, counts C itself at
		/// weight 1 and weights the data glyphs 2 to 15 before wrapping. Example for "A": C = 1 ×
		/// 10 = 10, glyph 'A'; K = 10 + 2 × 10 = 30, glyph 'U'; result "AU".
		/// </summary>
		private string generateCheckDigit(string data)
		{
			int checkC = 0;
			int sum = 0;
			string translated = "";
			int weight = 1;
			int index = 0;
			// Walking backwards gives the rightmost glyph weight 1, which is why a two-glyph
			// translation adds its second glyph before its first.
			index = data.Length - 1;
			while (index >= 0)
			{
				translated = this.translate(data[index]);
				if (translated.Length == 2)
				{
					int code93Value = this.getCode93Value(translated[1]);
					// The weight is reset to 1 before use once it has passed 20, so the 21st glyph
					// from the right is weighted 1 again.
					weight = ((weight > 20) ? 1 : weight);
					sum += weight * code93Value;
					weight++;
					code93Value = this.getCode93Value(translated[0]);
					weight = ((weight > 20) ? 1 : weight);
					sum += weight * code93Value;
					weight++;
				}
				else
				{
					if (translated.Length == 1)
					{
						int code93Value = this.getCode93Value(translated[0]);
						weight = ((weight > 20) ? 1 : weight);
						sum += weight * code93Value;
						weight++;
					}
					else
					{
						return "";
					}
				}
				index--;
			}
			// C is the weighted sum reduced modulo 47, so it lies in 0–46.
			checkC = sum % 47;
			// Starting at weight 2 with sum already reduced to C gives C weight 1 in the K sum, as
			// if it were a glyph just to the right of the data.
			weight = 2;
			sum %= 47;
			index = data.Length - 1;
			while (index >= 0)
			{
				translated = this.translate(data[index]);
				if (translated.Length == 2)
				{
					int code93Value = this.getCode93Value(translated[1]);
					// K wraps after 15 instead of 20: the rightmost data glyph has weight 2, the
					// 14th has 15, and the 15th from the right is weighted 1.
					weight = ((weight > 15) ? 1 : weight);
					sum += weight * code93Value;
					weight++;
					code93Value = this.getCode93Value(translated[0]);
					weight = ((weight > 15) ? 1 : weight);
					sum += weight * code93Value;
					weight++;
				}
				else
				{
					if (translated.Length == 1)
					{
						int code93Value = this.getCode93Value(translated[0]);
						weight = ((weight > 15) ? 1 : weight);
						sum += weight * code93Value;
						weight++;
					}
					else
					{
						return "";
					}
				}
				index--;
			}
			sum %= 47;
			// A value of 43–46 becomes a shift glyph here, which dalrotia then labels in the human
			// text.
			char checkCharC = (char)this.getCode93Character(checkC);
			char checkCharK = (char)this.getCode93Character(sum);
			return string.Concat(new string[]
			{
				checkCharC.ToString(),
				checkCharK.ToString()
			});
		}

		/// <summary>
		/// Maps a code 0–127 to the one or two glyph characters for it. Digits, capitals, space and
		/// the symbols $ % + - . / are single glyphs. Every other code is a shift glyph Á, Â, Ã or
		/// Ä followed by a letter: 1 becomes "ÁA", 33 becomes "ÃA", 59 becomes "ÂF" and 'a' (97)
		/// becomes "ÄA". Codes outside 0–127 give an empty string.
		/// </summary>
		private string translate(int input)
		{
			string text = "";
			switch (input)
			{
				// Code 0 is paired with Â, so the Á pairs cover only codes 1–26.
				case 0:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'U'.ToString());
					break;
				}
				case 1:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'A'.ToString());
					break;
				}
				case 2:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'B'.ToString());
					break;
				}
				case 3:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'C'.ToString());
					break;
				}
				case 4:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'D'.ToString());
					break;
				}
				case 5:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'E'.ToString());
					break;
				}
				case 6:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'F'.ToString());
					break;
				}
				case 7:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'G'.ToString());
					break;
				}
				case 8:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'H'.ToString());
					break;
				}
				case 9:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'I'.ToString());
					break;
				}
				case 10:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'J'.ToString());
					break;
				}
				case 11:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'K'.ToString());
					break;
				}
				case 12:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'L'.ToString());
					break;
				}
				case 13:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'M'.ToString());
					break;
				}
				case 14:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'N'.ToString());
					break;
				}
				case 15:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'O'.ToString());
					break;
				}
				case 16:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'P'.ToString());
					break;
				}
				case 17:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'Q'.ToString());
					break;
				}
				case 18:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'R'.ToString());
					break;
				}
				case 19:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'S'.ToString());
					break;
				}
				case 20:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'T'.ToString());
					break;
				}
				case 21:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'U'.ToString());
					break;
				}
				case 22:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'V'.ToString());
					break;
				}
				case 23:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'W'.ToString());
					break;
				}
				case 24:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'X'.ToString());
					break;
				}
				case 25:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'Y'.ToString());
					break;
				}
				case 26:
				{
					text = text.Insert(text.Length, 'Á'.ToString());
					text = text.Insert(text.Length, 'Z'.ToString());
					break;
				}
				case 27:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'A'.ToString());
					break;
				}
				case 28:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'B'.ToString());
					break;
				}
				case 29:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'C'.ToString());
					break;
				}
				case 30:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'D'.ToString());
					break;
				}
				case 31:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'E'.ToString());
					break;
				}
				case 32:
				{
					text = text.Insert(text.Length, ' '.ToString());
					break;
				}
				case 33:
				{
					text = text.Insert(text.Length, 'Ã'.ToString());
					text = text.Insert(text.Length, 'A'.ToString());
					break;
				}
				case 34:
				{
					text = text.Insert(text.Length, 'Ã'.ToString());
					text = text.Insert(text.Length, 'B'.ToString());
					break;
				}
				case 35:
				{
					text = text.Insert(text.Length, 'Ã'.ToString());
					text = text.Insert(text.Length, 'C'.ToString());
					break;
				}
				case 36:
				{
					text = text.Insert(text.Length, '$'.ToString());
					break;
				}
				case 37:
				{
					text = text.Insert(text.Length, '%'.ToString());
					break;
				}
				case 38:
				{
					text = text.Insert(text.Length, 'Ã'.ToString());
					text = text.Insert(text.Length, 'F'.ToString());
					break;
				}
				case 39:
				{
					text = text.Insert(text.Length, 'Ã'.ToString());
					text = text.Insert(text.Length, 'G'.ToString());
					break;
				}
				case 40:
				{
					text = text.Insert(text.Length, 'Ã'.ToString());
					text = text.Insert(text.Length, 'H'.ToString());
					break;
				}
				case 41:
				{
					text = text.Insert(text.Length, 'Ã'.ToString());
					text = text.Insert(text.Length, 'I'.ToString());
					break;
				}
				case 42:
				{
					text = text.Insert(text.Length, 'Ã'.ToString());
					text = text.Insert(text.Length, 'J'.ToString());
					break;
				}
				case 43:
				{
					text = text.Insert(text.Length, '+'.ToString());
					break;
				}
				case 44:
				{
					text = text.Insert(text.Length, 'Ã'.ToString());
					text = text.Insert(text.Length, 'L'.ToString());
					break;
				}
				case 45:
				{
					text = text.Insert(text.Length, '-'.ToString());
					break;
				}
				case 46:
				{
					text = text.Insert(text.Length, '.'.ToString());
					break;
				}
				case 47:
				{
					text = text.Insert(text.Length, '/'.ToString());
					break;
				}
				case 48:
				{
					text = text.Insert(text.Length, '0'.ToString());
					break;
				}
				case 49:
				{
					text = text.Insert(text.Length, '1'.ToString());
					break;
				}
				case 50:
				{
					text = text.Insert(text.Length, '2'.ToString());
					break;
				}
				case 51:
				{
					text = text.Insert(text.Length, '3'.ToString());
					break;
				}
				case 52:
				{
					text = text.Insert(text.Length, '4'.ToString());
					break;
				}
				case 53:
				{
					text = text.Insert(text.Length, '5'.ToString());
					break;
				}
				case 54:
				{
					text = text.Insert(text.Length, '6'.ToString());
					break;
				}
				case 55:
				{
					text = text.Insert(text.Length, '7'.ToString());
					break;
				}
				case 56:
				{
					text = text.Insert(text.Length, '8'.ToString());
					break;
				}
				case 57:
				{
					text = text.Insert(text.Length, '9'.ToString());
					break;
				}
				case 58:
				{
					text = text.Insert(text.Length, 'Ã'.ToString());
					text = text.Insert(text.Length, 'Z'.ToString());
					break;
				}
				case 59:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'F'.ToString());
					break;
				}
				case 60:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'G'.ToString());
					break;
				}
				case 61:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'H'.ToString());
					break;
				}
				case 62:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'I'.ToString());
					break;
				}
				case 63:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'J'.ToString());
					break;
				}
				case 64:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'V'.ToString());
					break;
				}
				case 65:
				{
					text = text.Insert(text.Length, 'A'.ToString());
					break;
				}
				case 66:
				{
					text = text.Insert(text.Length, 'B'.ToString());
					break;
				}
				case 67:
				{
					text = text.Insert(text.Length, 'C'.ToString());
					break;
				}
				case 68:
				{
					text = text.Insert(text.Length, 'D'.ToString());
					break;
				}
				case 69:
				{
					text = text.Insert(text.Length, 'E'.ToString());
					break;
				}
				case 70:
				{
					text = text.Insert(text.Length, 'F'.ToString());
					break;
				}
				case 71:
				{
					text = text.Insert(text.Length, 'G'.ToString());
					break;
				}
				case 72:
				{
					text = text.Insert(text.Length, 'H'.ToString());
					break;
				}
				case 73:
				{
					text = text.Insert(text.Length, 'I'.ToString());
					break;
				}
				case 74:
				{
					text = text.Insert(text.Length, 'J'.ToString());
					break;
				}
				case 75:
				{
					text = text.Insert(text.Length, 'K'.ToString());
					break;
				}
				case 76:
				{
					text = text.Insert(text.Length, 'L'.ToString());
					break;
				}
				case 77:
				{
					text = text.Insert(text.Length, 'M'.ToString());
					break;
				}
				case 78:
				{
					text = text.Insert(text.Length, 'N'.ToString());
					break;
				}
				case 79:
				{
					text = text.Insert(text.Length, 'O'.ToString());
					break;
				}
				case 80:
				{
					text = text.Insert(text.Length, 'P'.ToString());
					break;
				}
				case 81:
				{
					text = text.Insert(text.Length, 'Q'.ToString());
					break;
				}
				case 82:
				{
					text = text.Insert(text.Length, 'R'.ToString());
					break;
				}
				case 83:
				{
					text = text.Insert(text.Length, 'S'.ToString());
					break;
				}
				case 84:
				{
					text = text.Insert(text.Length, 'T'.ToString());
					break;
				}
				case 85:
				{
					text = text.Insert(text.Length, 'U'.ToString());
					break;
				}
				case 86:
				{
					text = text.Insert(text.Length, 'V'.ToString());
					break;
				}
				case 87:
				{
					text = text.Insert(text.Length, 'W'.ToString());
					break;
				}
				case 88:
				{
					text = text.Insert(text.Length, 'X'.ToString());
					break;
				}
				case 89:
				{
					text = text.Insert(text.Length, 'Y'.ToString());
					break;
				}
				case 90:
				{
					text = text.Insert(text.Length, 'Z'.ToString());
					break;
				}
				case 91:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'K'.ToString());
					break;
				}
				case 92:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'L'.ToString());
					break;
				}
				case 93:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'M'.ToString());
					break;
				}
				case 94:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'N'.ToString());
					break;
				}
				case 95:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'O'.ToString());
					break;
				}
				case 96:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'W'.ToString());
					break;
				}
				case 97:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'A'.ToString());
					break;
				}
				case 98:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'B'.ToString());
					break;
				}
				case 99:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'C'.ToString());
					break;
				}
				case 100:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'D'.ToString());
					break;
				}
				case 101:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'E'.ToString());
					break;
				}
				case 102:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'F'.ToString());
					break;
				}
				case 103:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'G'.ToString());
					break;
				}
				case 104:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'H'.ToString());
					break;
				}
				case 105:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'I'.ToString());
					break;
				}
				case 106:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'J'.ToString());
					break;
				}
				case 107:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'K'.ToString());
					break;
				}
				case 108:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'L'.ToString());
					break;
				}
				case 109:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'M'.ToString());
					break;
				}
				case 110:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'N'.ToString());
					break;
				}
				case 111:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'O'.ToString());
					break;
				}
				case 112:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'P'.ToString());
					break;
				}
				case 113:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'Q'.ToString());
					break;
				}
				case 114:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'R'.ToString());
					break;
				}
				case 115:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'S'.ToString());
					break;
				}
				case 116:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'T'.ToString());
					break;
				}
				case 117:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'U'.ToString());
					break;
				}
				case 118:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'V'.ToString());
					break;
				}
				case 119:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'W'.ToString());
					break;
				}
				case 120:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'X'.ToString());
					break;
				}
				case 121:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'Y'.ToString());
					break;
				}
				case 122:
				{
					text = text.Insert(text.Length, 'Ä'.ToString());
					text = text.Insert(text.Length, 'Z'.ToString());
					break;
				}
				case 123:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'P'.ToString());
					break;
				}
				case 124:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'Q'.ToString());
					break;
				}
				case 125:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'R'.ToString());
					break;
				}
				case 126:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'S'.ToString());
					break;
				}
				case 127:
				{
					text = text.Insert(text.Length, 'Â'.ToString());
					text = text.Insert(text.Length, 'T'.ToString());
					break;
				}
			}
			return text;
		}

		/// <summary>
		/// Keeps the characters 0–127 in their order and drops all others, so translate has a case
		/// for every kept character; "héllo" becomes "hllo".
		/// </summary>
		private string filterInput(string data)
		{
			string text = "";
			int length = data.Length;
			for (int i = 0; i < length; i++)
			{
				char c = data[i];
				if (c >= '\0' && c <= '\u007f')
				{
					text = text.Insert(text.Length, c.ToString());
				}
			}
			return text;
		}
	}
}
