/*
 * Keeps the barcode settings as plain fields and turns them into a pattern only when encode is
 * called. The setters store values without checks and without encoding again, so EncodedData,
 * HumanText and EANText hold the results of the last encode call until it runs again. encode reads
 * Data, BarcodeType, CheckDigit and EANStandards, builds a new encoder of the chosen type, and
 * stores that encoder's pattern and caption text in the read-only fields.
 */
using Net.DrameVex.Dalrotia;

namespace Net.DrameVex.Barcode
{
    /// <summary>
    /// Holds the settings of a barcode control. encode hands Data to the pattern encoder of
    /// BarcodeType and fills EncodedData in the form that BarcodeControl.DrawBarcode reads for
    /// that type, with HumanText and, for EAN13 with an EANStandards other than None, EANText.
    /// </summary>
    public class Barcodes
    {
        /// <summary>
        /// Members take values from 0 in declaration order, so inserting one renumbers every member
        /// after it wherever the numbers are stored; parsing by name is not affected.
        /// </summary>
        public enum BarcodeEnum
        {
            Code39,
            Code39ASCII,
            Code93,
            Code128Auto,
            Code128A,
            Code128B,
            Code128C,
            CodeCodabar,
            EAN13,
            EAN8,
            EXT2,
            EXT5,
            GS1Databar14,
            GS1DatabarTruncated,
            GS1DatabarLimited,
            GS1DatabarExpanded,
            I2of5,
            ITF14,
            Industrial2of5,
            ModifiedPlessy,
            POSTNET,
            UCCEAN,
            UPCA,
            UPCE
        }

        /// <summary>
        /// Yes comes first and so has value 0: a new Barcodes, whose checkDigit field starts at the
        /// default 0, asks for a check digit until CheckDigit is set to No.
        /// </summary>
        public enum YesNoEnum
        {
            Yes,
            No
        }

        public enum TextAlignmentEnum
        {
            Left,
            Center,
            Right
        }

        public enum TextLocationEnum
        {
            Bottom,
            Top
        }

        public enum EANStandardsEnum
        {
            None,
            ISBN,
            ISBN13,
            ISSN
        }

        public enum BearersEnum
        {
            TopBottom,
            Rectangle
        }

        public enum RotateEnum
        {
            None,
            Angle90,
            Angle180,
            Angle270
        }

        /// <summary>
        /// Starts null, and the Code39 and Code128B encoders read data.Length, so Data has to be
        /// set before encode is called for those types.
        /// </summary>
        private string data;
        private BarcodeEnum barcodeType;
        private YesNoEnum checkDigit;
        private EANStandardsEnum eanStandards;
        private string encodedData;
        private string humanText;
        /// <summary>
        /// Only the three EANStandards branches of the EAN13 case in encode assign this field.
        /// </summary>
        private string eanText;

        public string Data
        {
            get { return data; }
            set { data = value; }
        }

        public BarcodeEnum BarcodeType
        {
            get { return barcodeType; }
            set { barcodeType = value; }
        }

        public YesNoEnum CheckDigit
        {
            get { return checkDigit; }
            set { checkDigit = value; }
        }

        public EANStandardsEnum EANStandards
        {
            get { return eanStandards; }
            set { eanStandards = value; }
        }

        public string EncodedData
        {
            get { return encodedData; }
        }

        public string HumanText
        {
            get { return humanText; }
        }

        public string EANText
        {
            get { return eanText; }
        }

        /// <summary>
        /// A new encoder is made on each call, so nothing carries over between calls except these
        /// fields. getHumanText follows encode in every case; the encoders shown set their caption
        /// inside encode, so that order is needed. A BarcodeType outside the enum, for example one
        /// cast from an int, matches no case and leaves the outputs as they were.
        /// </summary>
        public void encode()
        {
            // 1 only for CheckDigit Yes. Only the Code39, Code39ASCII, Code93, I2of5 and ITF14,
            // Industrial2of5, ModifiedPlessy and POSTNET cases pass it on; the other cases never
            // read CheckDigit.
            int check_flag = 0;
            if (checkDigit == YesNoEnum.Yes)
            {
                check_flag = 1;
            }
            switch (barcodeType)
            {
                case BarcodeEnum.Code39:
                    // With CheckDigit Yes, Data "AB" sums the values 10 and 11 to 21, and
                    // character 21 is 'L', so the human text is "*ABL*". Characters that Code 39
                    // lacks, such as lower case, are dropped before the sum.
                    Code39 code39 = new Code39();
                    encodedData = code39.encode(data, check_flag);
                    humanText = code39.getHumanText();
                    break;
                case BarcodeEnum.Code39ASCII:
                    // Lower case goes through shift pairs: "a" becomes "+A", whose check is ('+'
                    // 41 + 'A' 10) mod 43 = 8. The font text is then "*+A8*", while HumanText
                    // shows "*a8*". Characters above 127 are dropped.
                    Code39ASCII code39ASCII = new Code39ASCII();
                    encodedData = code39ASCII.encode(data, check_flag);
                    humanText = code39ASCII.getHumanText();
                    break;
                case BarcodeEnum.Code93:
                    Code93 code93 = new Code93();
                    encodedData = code93.encode(data, check_flag);
                    humanText = code93.getHumanText();
                    break;
                case BarcodeEnum.Code128Auto:
                    Code128Auto code128Auto = new Code128Auto();
                    encodedData = code128Auto.encode(data);
                    humanText = code128Auto.getHumanText();
                    break;
                case BarcodeEnum.Code128A:
                    Code128A code128A = new Code128A();
                    encodedData = code128A.encode(data);
                    humanText = code128A.getHumanText();
                    break;
                // Takes no check flag, and its mod-103 check character is added on every call:
                // Data "A" gives 104 + (65 - 32) * 1 = 137, and 137 mod 103 = 34 is the check
                // value. At most 254 characters from 32 to 127 are kept.
                case BarcodeEnum.Code128B:
                    Code128B code128B = new Code128B();
                    encodedData = code128B.encode(data);
                    humanText = code128B.getHumanText();
                    break;
                case BarcodeEnum.Code128C:
                    // An odd count of digits gets a leading zero, so "123" is encoded and shown as
                    // "0123".
                    Code128C code128C = new Code128C();
                    encodedData = code128C.encode(data);
                    humanText = code128C.getHumanText();
                    break;
                case BarcodeEnum.CodeCodabar:
                    CodeCodabar codeCodabar = new CodeCodabar();
                    encodedData = codeCodabar.encode(data);
                    humanText = codeCodabar.getHumanText();
                    break;
                case BarcodeEnum.EAN13:
                    EAN13 ean13 = new EAN13();
                    encodedData = ean13.encode(data);
                    humanText = ean13.getHumanText();
                    // The controls print this text on the edge opposite the digits.
                    if (eanStandards == EANStandardsEnum.ISBN)
                    {
                        eanText = ean13.GetISBN(data);
                    }
                    else if (eanStandards == EANStandardsEnum.ISBN13)
                    {
                        eanText = ean13.GetISBN13(data);
                    }
                    else if (eanStandards == EANStandardsEnum.ISSN)
                    {
                        eanText = ean13.GetISSN(data);
                    }
                    break;
                case BarcodeEnum.EAN8:
                    EAN8 ean8 = new EAN8();
                    encodedData = ean8.encode(data);
                    humanText = ean8.getHumanText();
                    break;
                case BarcodeEnum.EXT2:
                    EXT2 ext2 = new EXT2();
                    encodedData = ext2.encode(data);
                    humanText = ext2.getHumanText();
                    break;
                case BarcodeEnum.I2of5:
                case BarcodeEnum.ITF14:
                    // ITF14 is the I2of5 symbol of its digits; the control draws its bearers and
                    // quiet zones.
                    I2of5 i2of5 = new I2of5();
                    // CheckDigit applies to ITF14 as well, because it goes through the same call.
                    encodedData = i2of5.encode(data, check_flag);
                    humanText = i2of5.getHumanText();
                    break;
                case BarcodeEnum.Industrial2of5:
                    Industrial2of5 industrial2of5 = new Industrial2of5();
                    encodedData = industrial2of5.encode(data, check_flag);
                    humanText = industrial2of5.getHumanText();
                    break;
                case BarcodeEnum.ModifiedPlessy:
                    ModifiedPlessy modifiedPlessy = new ModifiedPlessy();
                    encodedData = modifiedPlessy.encode(data, check_flag);
                    humanText = modifiedPlessy.getHumanText();
                    break;
                case BarcodeEnum.POSTNET:
                    POSTNET postnet = new POSTNET();
                    encodedData = postnet.encode(data, check_flag);
                    humanText = postnet.getHumanText();
                    break;
                case BarcodeEnum.UCCEAN:
                    UCC ucc = new UCC();
                    encodedData = ucc.encode(data);
                    humanText = ucc.getHumanText();
                    break;
                case BarcodeEnum.UPCA:
                    // The control lays the digits out itself, so the pattern carries no text.
                    UPCA upcA = new UPCA();
                    encodedData = upcA.encode(data, 0);
                    humanText = upcA.getHumanText();
                    break;
                case BarcodeEnum.UPCE:
                    UPCE upcE = new UPCE();
                    encodedData = upcE.encode(data, 0);
                    humanText = upcE.getHumanText();
                    break;
                case BarcodeEnum.EXT5:
                    EXT5 ext5 = new EXT5();
                    encodedData = ext5.encode(data);
                    humanText = ext5.getHumanText();
                    break;
                case BarcodeEnum.GS1Databar14:
                case BarcodeEnum.GS1DatabarTruncated:
                    // Truncated has the same pattern; the control gives it its height.
                    GS1Databar14 gs1Databar14 = new GS1Databar14();
                    // Like UPCA and UPCE, this passes a fixed 0 rather than check_flag, so
                    // CheckDigit has no effect on these types.
                    encodedData = gs1Databar14.encode(data, 0);
                    humanText = gs1Databar14.getHumanText();
                    break;
                case BarcodeEnum.GS1DatabarLimited:
                    GS1DatabarLimited gs1DatabarLimited = new GS1DatabarLimited();
                    encodedData = gs1DatabarLimited.encode(data);
                    humanText = gs1DatabarLimited.getHumanText();
                    break;
                case BarcodeEnum.GS1DatabarExpanded:
                    GS1DatabarExpanded gs1DatabarExpanded = new GS1DatabarExpanded();
                    // Data is read as "(AI)value" fields, and HumanText is Data unchanged. When
                    // the bit string grows past 252 bits the encoder returns an empty string, so
                    // EncodedData is empty while HumanText still holds the data.
                    encodedData = gs1DatabarExpanded.encode(data);
                    humanText = gs1DatabarExpanded.getHumanText();
                    break;
            }
        }
    }
}
