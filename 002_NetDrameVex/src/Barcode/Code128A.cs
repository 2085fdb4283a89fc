/*
 * Builds Code 128 code set A barcodes from text. mcode keeps only characters 0 to 95, cuts the
 * text to 254 characters, adds a modulo 103 check character and wraps the result in start and stop
 * characters, giving font text. generate returns that font text, while encode passes it to
 * encodeFont, which turns each font character back into a symbol value and then into its bar and
 * space modules. Two pairs of mappings must stay in step: getCode128AValue with translateCharacter
 * on the data side, and getCode128AutoValue with getCode128ACharacter on the font side. humanText
 * is set by each mcode call, so getHumanText returns null until encode or generate has run.
 */
namespace Net.DrameVex.Barcode
{
    public class Code128A
   {
     /// <summary>
     /// Holds the filtered, truncated data after substitution; each call to encode or generate
     /// overwrites it.
     /// </summary>
     string humanText;
     /// <summary>
     /// Turns a font character into a symbol value from 0 to 106: 32..126 become 0..94 (for example
     /// 'A', 65, becomes 33), and 227..238 become 95..106, since 210 + 28 is 238. Any other
     /// character gives -1. It is the inverse of getCode128ACharacter.
     /// </summary>
     private int getCode128AutoValue (int inputvalue)
     {  
       if (inputvalue <= 126 && inputvalue >= 32)
	  inputvalue = inputvalue - 32;
       else if (inputvalue <= 210 + 28 && inputvalue >= 227)
	   inputvalue = inputvalue - 32 - 100;
       else
 	 inputvalue = -1;
 	
       return inputvalue;
     }

     /// <summary>
     /// For text from mcode every character has a symbol value, so the result has 11 modules per
     /// symbol plus 2 extra for the stop. For example, "AB" gives start, A, B, check and stop,
     /// which is 5 symbols and 57 modules.
     /// </summary>
     public string encode(string data)
     {
         return encodeFont(mcode(data));
     }

     /// <summary>
     /// Returns the font text that encode draws.
     /// </summary>
     public string generate(string data)
     {
         // For "AB" this returns (char)235 + "AB" + (char)233 + (char)238, where 233 is the check
         // character worked out in generateCheckDigit.
         return mcode(data);
     }

     /// <summary>
     /// Maps the font text of any Code 128 set, one character per symbol, to its modules.
     /// </summary>
     internal string encodeFont(string code)
     {

         // b collects the module string, and d keeps the pattern most recently appended.
         string b = "";
         string d = "";
         for(int i = 0; i < code.Length; i++)
         {
	    // Switches on the symbol value, not the raw character, so the same table serves data,
	    // check, start and stop characters. Each case appends that value's 'b'/'w' pattern.
	    switch(getCode128AutoValue(code[i]))
	    {
	       case 0:
		 d = "bbwbbwwbbww";
	         b = b.Insert (b.Length, d);
	         break;
	      case 1:
		d = "bbwwbbwbbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 2:
	        d = "bbwwbbwwbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 3:
	        d = "bwwbwwbbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 4:
	        d = "bwwbwwwbbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 5:
	      	d = "bwwwbwwbbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 6:
		d = "bwwbbwwbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 7:
		d = "bwwbbwwwbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 8:
		d = "bwwwbbwwbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 9:
		d = "bbwwbwwbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 10:
		d = "bbwwbwwwbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 11:
		d = "bbwwwbwwbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 12:
		d = "bwbbwwbbbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 13:
		d = "bwwbbwbbbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 14:
	 	d = "bwwbbwwbbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 15:
		d = "bwbbbwwbbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 16:
		d = "bwwbbbwbbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 17:
		d = "bwwbbbwwbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 18:
		d = "bbwwbbbwwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 19:
		d = "bbwwbwbbbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 20:
		d = "bbwwbwwbbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 21:
		d = "bbwbbbwwbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 22:
		d = "bbwwbbbwbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 23:
		d = "bbbwbbwbbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 24:
		d = "bbbwbwwbbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 25:
		d = "bbbwwbwbbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 26:
		d = "bbbwwbwwbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 27:
		d = "bbbwbbwwbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 28:
		d = "bbbwwbbwbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 29:
		d = "bbbwwbbwwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 30:
		d = "bbwbbwbbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 31:
	        d = "bbwbbwwwbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 32:
		d = "bbwwwbbwbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 33:
		d = "bwbwwwbbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 34:
		d = "bwwwbwbbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 35:
		d = "bwwwbwwwbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 36:
		d = "bwbbwwwbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 37:
		d = "bwwwbbwbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 38:
		d = "bwwwbbwwwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 39:
		d = "bbwbwwwbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 40:
		d = "bbwwwbwbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 41:
		d = "bbwwwbwwwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 42:
		d = "bwbbwbbbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 43:
		d = "bwbbwwwbbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 44:
		d = "bwwwbbwbbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 45:
		d = "bwbbbwbbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 46:
		d = "bwbbbwwwbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 47:
		d = "bwwwbbbwbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 48:
		d = "bbbwbbbwbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 49:
		d = "bbwbwwwbbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 50:
		d = "bbwwwbwbbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 51:
		d = "bbwbbbwbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 52:
		d = "bbwbbbwwwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 53:
		d = "bbwbbbwbbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 54:
		d = "bbbwbwbbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 55:
		d = "bbbwbwwwbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 56:
		d = "bbbwwwbwbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 57:
		d = "bbbwbbwbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 58:
		d = "bbbwbbwwwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 59:
		d = "bbbwwwbbwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 60:
		d = "bbbwbbbbwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 61:
		d = "bbwwbwwwwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 62:
	 	
		d = "bbbbwwwbwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 63:
		d = "bwbwwbbwwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 64:
	       	
		d = "bwbwwwwbbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 65:
		d = "bwwbwbbwwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 66:
		d = "bwwbwwwwbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 67:
		d = "bwwwwbwbbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 68:
	 	d = "bwwwwbwwbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 69:
		d = "bwbbwwbwwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 70:
		d = "bwbbwwwwbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 71:
		d = "bwwbbwbwwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 72:
		d = "bwwbbwwwwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 73:
		d = "bwwwwbbwbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 74:
		d = "bwwwwbbwwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 75:
		d = "bbwwwwbwwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 76:
		d = "bbwwbwbwwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 77:
		d = "bbbbwbbbwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 78:
		d = "bbwwwwbwbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 79:
		d = "bwwwbbbbwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 80:
		d = "bwbwwbbbbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 81:
		d = "bwwbwbbbbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 82:
		d = "bwwbwwbbbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 83:
		d = "bwbbbbwwbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 84:
		d = "bwwbbbbwbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 85:
		d = "bwwbbbbwwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 86:
		d = "bbbbwbwwbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 87:
		d = "bbbbwwbwbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 88:
		d = "bbbbwwbwwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 89:
		d = "bbwbbwbbbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 90:
		d = "bbwbbbbwbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 91:
		d = "bbbbwbbwbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 92:
		d = "bwbwbbbbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 93:
		d = "bwbwwwbbbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 94:
		d = "bwwwbwbbbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 95:
		d = "bwbbbbwbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 96:
		d = "bwbbbbwwwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 97:
		d = "bbbbwbwbwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 98:
		d = "bbbbwbwwwbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 99:
		d = "bwbbbwbbbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 100:
		d = "bwbbbbwbbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 101:
		d = "bbbwbwbbbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 102:
	 	d = "bbbbwbwbbbw";
	        b = b.Insert (b.Length, d);
	        break;
	      case 103:
		d = "bbwbwwwwbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 104:
		d = "bbwbwwbwwww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 105:
	 	d = "bbwbwwbbbww";
	        b = b.Insert (b.Length, d);
	        break;
	      case 106:
	        // The stop value 106 has a thirteen-module pattern, the only one that is not eleven
	        // long.
	        d = "bbwwwbbbwbwbb";
	        b = b.Insert (b.Length, d);
	        break;
	      default:
	        b = b.Insert (b.Length, d);
	        break;
	     }
         }
         return b;
    }
    /// <summary>
    /// Filtering comes before truncation and the checksum, so the checksum covers exactly the
    /// characters that are encoded.
    /// </summary>
    private string mcode(string data)
    {
     string checksum = "";
     string code = "";
    
     data = filterInput(data);
     int dataLength = data.Length;
     if ( dataLength > 256 - 2 )
	data = data.Remove (256 - 2, dataLength - (256 - 2));
     
     // The checksum is computed from the untranslated data using code set A values, not from the
     // font characters.
     checksum = generateCheckDigit(data);
    
     humanText = data;
    // preserve substituted character set
     Substitute sb = new Substitute();
     // Only the displayed text goes through Substitute, so the bars are built from the
     // unsubstituted data.
     humanText = sb.SubstituteCharacters(humanText);
     
     for(int i = 0; i < data.Length; i++)
     {
	char c = data[i];
	// Each data character becomes the font character whose getCode128AutoValue equals its code set
	// A value.
	code = code.Insert (code.Length, translateCharacter (c).ToString ());
     }
     // The check character goes after the data and before the stop character.
     code = code + checksum;
     // 235 maps through getCode128AutoValue to 103, the code set A start value, which matches the
     // starting sum of 103 in generateCheckDigit. 238 maps to 106, the stop value.
     char start = (char)235;
     char end = (char)238;
    
    code = start.ToString() + code + end.ToString();
    return code;
    }
    /// <summary>
    /// Returns the text from the most recent mcode call, or null if none has run yet.
    /// </summary>
    public string getHumanText()
    {
	return humanText;
    }
    /// <summary>
    /// Adds 103 to the sum of each character's code set A value times its 1-based position, then
    /// takes the result mod 103. For "AB" with values 33 and 34: 103 + 33·1 + 34·2 = 204, and 204 %
    /// 103 = 101, which getCode128ACharacter turns into (char)233.
    /// </summary>
    private string generateCheckDigit(string data)
    {
     int sum = 103;
    int csValue  = -1;
    string cs = "";
     int len = data.Length;
     int w = 0;
     int i = 1;
    while ( w < data.Length)
    {
	char c = data[w];
	sum = sum + getCode128AValue(c) * i;
	w ++;
	i ++;
    }

    csValue = sum % 103;
    cs = getCode128ACharacter(csValue).ToString();
    return cs;
  }
  private char translateCharacter(char inputchar)
  {
	int returnvalue = inputchar;
	if(returnvalue <= 30 && returnvalue >= 0)
	   returnvalue = returnvalue + 96;
	else if(returnvalue == 31)
	   returnvalue = returnvalue + 96 + 100;
	else if(returnvalue > 95 || returnvalue < 32)
	   	returnvalue = -1;
	return (char)returnvalue;
      }
    
    
      private char getCode128ACharacter(int inputvalue)
      {
      //From table given here: http://www.barcodeisland.com/code128.phtml
      if(inputvalue <= 94 && inputvalue >= 0)
	 inputvalue = inputvalue + 32;
      else if(inputvalue <= 106 && inputvalue >= 95)
	   inputvalue = inputvalue + 227 - 95;
      else
	   inputvalue = -1;
      return (char)inputvalue;
	}
       /// <summary>
       /// Gives code set A symbol values: control characters 0..31 become 64..95 and characters
       /// 32..95 become 0..63. Any other character gives -1, which would make the checksum wrong,
       /// so input must be filtered first.
       /// </summary>
       private int getCode128AValue(char inputchar)
       {
	//From table given here: http://www.barcodeisland.com/code128.phtml
	int returnvalue = 0;
	if(inputchar <= 31 && inputchar >= 0)
	   returnvalue = inputchar + 64;
	else if(inputchar <= 95 && inputchar >= 32)
	   returnvalue = inputchar - 32;
	else
	  returnvalue = -1;
	return returnvalue;
	}
    /// <summary>
    /// Drops every character outside 0..95, such as lowercase 'a' (97). For example, "aB1" becomes
    /// "B1". An empty string stays empty, and null input throws when data.Length is read.
    /// </summary>
    private string filterInput(string data)
    {
     string processeddata = "";
     int len = data.Length;
     char c;
     for(int i = 0; i < len; i++)
     {
        // Characters are appended one at a time in their original order, so the characters that
        // are kept stay in the same sequence.
        c= data[i];
        int j = c;
        //takes out non valid characters incrementally
        if(j >=  0 && j <=  95 )
           processeddata = processeddata.Insert (processeddata.Length , c.ToString ());
     }
      return processeddata;
   }
 }
}
