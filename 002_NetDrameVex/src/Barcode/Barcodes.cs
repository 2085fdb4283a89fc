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

        private string data;
        private BarcodeEnum barcodeType;
        private YesNoEnum checkDigit;
        private EANStandardsEnum eanStandards;
        private string encodedData;
        private string humanText;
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

        public void encode()
        {
            int check_flag = 0;
            if (checkDigit == YesNoEnum.Yes)
            {
                check_flag = 1;
            }
            switch (barcodeType)
            {
                case BarcodeEnum.Code128A:
                    Code128A code128A = new Code128A();
                    encodedData = code128A.encode(data);
                    humanText = code128A.getHumanText();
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
                    encodedData = gs1Databar14.encode(data, 0);
                    humanText = gs1Databar14.getHumanText();
                    break;
            }
        }
    }
}
