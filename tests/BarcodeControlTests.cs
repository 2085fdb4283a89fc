/*
 * Drives the two barcode controls as a caller would and checks what they output in three ways. The
 * first way compares the drawn image with the module pattern that the Barcodes encoder gives for
 * the same type, data and check flag. The second reads the image back with a ZXing format and
 * compares the text. The third compares the image with fixed module strings written out from the
 * symbology. Control and Encode build the two sides of each comparison from identical inputs.
 * Rotation and save tests show controls on a Form and pump Application.DoEvents before reading
 * sizes, and read temporary files back through memory streams before deleting them.
 */
using System.Drawing;
using System.Windows.Forms;
using Net.DrameVex;
using Net.DrameVex.Barcode;
using Xunit;
using ZXing;
using BarcodeEnum = Net.DrameVex.Barcode.Barcodes.BarcodeEnum;
using YesNoEnum = Net.DrameVex.Barcode.Barcodes.YesNoEnum;

namespace Fenvibex.Tests
{
    /// <summary>
    /// Uses the controls as a caller does: BarcodeType, Data, then an image of the barcode.
    /// </summary>
    public class BarcodeControlTests
    {
        /// <summary>
        /// At 96 dpi, 30 twips make a module 2 pixels wide.
        /// </summary>
        private const int ModuleTwips = 30;
        private const int ModulePx = 2;

        /// <summary>
        /// Returns a control that has already rendered once, so its width follows MinBarWidth
        /// before any test reads or saves it.
        /// </summary>
        private static BarcodeControl Control(BarcodeEnum type, string data, bool check)
        {
            BarcodeControl control = new BarcodeControl();
            control.BarcodeType = type;
            control.Data = data;
            control.CheckDigit = check ? YesNoEnum.Yes : YesNoEnum.No;
            control.MinBarWidth = ModuleTwips;
            control.Height = 80;
            // As on a form, where it is painted before it is saved: that first drawing sets the
            // width from MinBarWidth.
            control.GetPNGImage();
            return control;
        }

        /// <summary>
        /// The bare encoder with the same settings as Control, so a test can set EncodedData
        /// against the pixels of the drawn control.
        /// </summary>
        private static Barcodes Encode(BarcodeEnum type, string data, bool check)
        {
            Barcodes code = new Barcodes();
            code.BarcodeType = type;
            code.Data = data;
            code.CheckDigit = check ? YesNoEnum.Yes : YesNoEnum.No;
            code.encode();
            return code;
        }

        [Theory]
        [InlineData(BarcodeEnum.Code128A, "AB\tC")]
        [InlineData(BarcodeEnum.UCCEAN, "(01)12345678")]
        [InlineData(BarcodeEnum.UPCA, "03600029145")]
        [InlineData(BarcodeEnum.UPCE, "425261")]
        [InlineData(BarcodeEnum.EXT5, "52495")]
        [InlineData(BarcodeEnum.GS1Databar14, "0950110153001")]
        [InlineData(BarcodeEnum.Code39, "CODE39")]
        public void DrawsTheEncodersPattern(BarcodeEnum type, string data)
        {
            Bitmap bmp = BarcodeImage.Draw(Control(type, data, false));
            string pattern = Encode(type, data, false).EncodedData;
            // Both sides are reduced to module strings, so a difference in any bar or space width
            // between the encoder and the control fails the test.
            Assert.Equal(BarcodeImage.Modules(pattern, type == BarcodeEnum.Code39), BarcodeImage.Modules(bmp, 2, ModulePx));
        }

        [Fact]
        public void TheOtherControlVersionDrawsTheSameBars()
        {
            Net.Dalrotia.BarcodeControl control = new Net.Dalrotia.BarcodeControl();
            // 300 pixels wide, with no MinBarWidth set, leaves room at 2 pixels a module for the
            // decoder to read the bars.
            control.Width = 150 * ModulePx;
            control.BarcodeType = BarcodeEnum.Code128Auto;
            control.Data = "Hello 123";
            Bitmap bmp = new Bitmap(new System.IO.MemoryStream(control.GetPNGImage()));
            Assert.Equal("Hello 123", BarcodeImage.Decode(bmp, BarcodeFormat.CODE_128));
        }

        [Theory]
        [InlineData(Barcodes.EANStandardsEnum.ISBN, "ISBN 0306406152")]
        [InlineData(Barcodes.EANStandardsEnum.ISBN13, "ISBN 9780306406157")]
        [InlineData(Barcodes.EANStandardsEnum.ISSN, "ISSN 03064069")]
        public void Ean13CarriesItsBookOrSerialNumber(Barcodes.EANStandardsEnum standard, string text)
        {
            Barcodes code = new Barcodes();
            code.BarcodeType = BarcodeEnum.EAN13;
            code.EANStandards = standard;
            // One 12-digit number serves all three standards; only EANStandards changes which
            // check digit and prefix EANText shows.
            code.Data = "978030640615";
            code.encode();
            Assert.Equal(text, code.EANText);
        }

        [Fact]
        public void Code128AShowsControlCharactersAsSpaces()
        {
            // A tab is below 32, so Substitute shows it as a space in HumanText while the data
            // keeps the tab.
            Barcodes code = Encode(BarcodeEnum.Code128A, "AB\tC", false);
            Assert.Equal("AB C", code.HumanText);
        }

        [Fact]
        public void RotationBy90SwapsWidthAndHeight()
        {
            Form form = new Form();
            BarcodeControl control = new BarcodeControl();
            control.Size = new Size(198, 50);
            form.Controls.Add(control);
            form.Show();
            // Rotation is set after the form is shown; the swap to 50x198 is expected only after a
            // Refresh and the pending messages have run.
            control.Rotation = Barcodes.RotateEnum.Angle90;
            control.Refresh();
            Application.DoEvents();
            Assert.Equal(new Size(50, 198), control.Size);
            form.Close();
        }

        [Fact]
        public void OtherControlTurnsAPostnetBy90()
        {
            Form form = new Form();
            Net.Dalrotia.BarcodeControl control = new Net.Dalrotia.BarcodeControl();
            control.BarcodeType = BarcodeEnum.POSTNET;
            control.Data = "55555-1237";
            ShowOn(form, control);
            // The unturned size is taken after the first paint, because the control's size depends
            // on that drawing.
            Size flat = control.Size;
            control.Rotation = Barcodes.RotateEnum.Angle90;
            control.Refresh();
            Application.DoEvents();
            Assert.Equal(new Size(flat.Height, flat.Width), control.Size);
            form.Close();
        }

        private const string Code128BData = "CODE 128B";

        /// <summary>
        /// A 400x120 control of either version with Code128B data at the given angle.
        /// </summary>
        private static UserControl Code128BControl(bool dalrotia, Barcodes.RotateEnum angle)
        {
            if (dalrotia)
            {
                Net.Dalrotia.BarcodeControl other = new Net.Dalrotia.BarcodeControl();
                other.BarcodeType = BarcodeEnum.Code128B;
                other.Data = Code128BData;
                other.Rotation = angle;
                other.Size = new Size(400, 120);
                return other;
            }
            BarcodeControl control = new BarcodeControl();
            control.BarcodeType = BarcodeEnum.Code128B;
            control.Data = Code128BData;
            control.Rotation = angle;
            control.Size = new Size(400, 120);
            return control;
        }

        /// <summary>
        /// Shows the control on the form and lets it paint, as a form would before a save.
        /// </summary>
        private static void ShowOn(Form form, Control control)
        {
            form.Controls.Add(control);
            form.Show();
            control.Refresh();
            Application.DoEvents();
        }

        /// <summary>
        /// Each image method of both versions, at 90 and 270, on a control never drawn and on one
        /// drawn on a shown form: the image is the 400x120 control turned, and it reads back.
        /// </summary>
        [Theory]
        [InlineData(Barcodes.RotateEnum.Angle90, false)]
        [InlineData(Barcodes.RotateEnum.Angle90, true)]
        [InlineData(Barcodes.RotateEnum.Angle270, false)]
        [InlineData(Barcodes.RotateEnum.Angle270, true)]
        public void RotatedControlsSaveTheTurnedImageBeforeAndAfterDrawing(Barcodes.RotateEnum angle, bool drawn)
        {
            string file = System.IO.Path.GetTempFileName();
            // The first three entries cast to the main control and the last two to the
            // Net.Dalrotia control, so this order must match the i >= 3 test below.
            var saves = new System.Func<UserControl, Bitmap>[]
            {
                c => BarcodeImage.Saved((BarcodeControl)c),
                c => BarcodeImage.Draw((BarcodeControl)c),
                c =>
                {
                    ((BarcodeControl)c).SaveBarcodeAsImageWithBoundaries(file, System.Drawing.Imaging.ImageFormat.Png, 0, 0, 0, 0);
                    return new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(file)));
                },
                c =>
                {
                    ((Net.Dalrotia.BarcodeControl)c).SaveBarcodeAsImage(file, System.Drawing.Imaging.ImageFormat.Png);
                    return new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(file)));
                },
                c => new Bitmap(new System.IO.MemoryStream(((Net.Dalrotia.BarcodeControl)c).GetPNGImage())),
            };
            for (int i = 0; i < saves.Length; i++)
            {
                Form form = new Form();
                // A fresh form and control per save method, so one method's drawing or turning
                // cannot affect the next.
                UserControl control = Code128BControl(i >= 3, angle);
                if (drawn)
                    ShowOn(form, control);
                Bitmap bmp = saves[i](control);
                form.Close();
                // The 400x120 control turned by 90 or 270 degrees must give a 120x400 image for
                // every save method.
                Assert.Equal(new Size(120, 400), bmp.Size);
                // Rotating by the opposite angle brings the bars back to horizontal, so the Code
                // 128 reader sees them as drawn before turning.
                bmp.RotateFlip(angle == Barcodes.RotateEnum.Angle90 ? RotateFlipType.Rotate270FlipNone : RotateFlipType.Rotate90FlipNone);
                Assert.Equal(Code128BData, BarcodeImage.Decode(bmp, BarcodeFormat.CODE_128));
            }
            System.IO.File.Delete(file);
        }

        [Fact]
        public void UpcHumanReadableMarksAddNoBars()
        {
            Assert.Equal(new UPCA().encode("03600029145", 0), new UPCA().encode("03600029145", 1));
            Assert.Equal(new UPCE().encode("425261", 0), new UPCE().encode("425261", 1));
        }

        /// <summary>
        /// A paint of a part of the control, as when a window that covered a corner moves away,
        /// still lays the barcode out over the whole control, and a first 90 degree paint turns
        /// the whole control.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PaintingAPartOfTheControlDrawsTheWholeBarcode(bool dalrotia)
        {
            // OnPaint is protected, so reflection with NonPublic and Instance is how the test
            // paints into its own Graphics with a chosen clip rectangle.
            System.Reflection.MethodInfo onPaint = typeof(Control).GetMethod("OnPaint",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            UserControl control = Code128BControl(dalrotia, Barcodes.RotateEnum.None);
            Bitmap bmp = new Bitmap(400, 120);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // The clip covers only the top-left 100x30 corner, yet the decoder must still read
                // the whole barcode from the 400x120 bitmap.
                onPaint.Invoke(control, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, 100, 30)) });
            }
            Assert.Equal(Code128BData, BarcodeImage.Decode(bmp, BarcodeFormat.CODE_128));
            control = Code128BControl(dalrotia, Barcodes.RotateEnum.Angle90);
            // This paint is not decoded; it shows that a first 90 degree paint with a small clip
            // still turns the control to 120x400.
            using (Graphics g = Graphics.FromImage(new Bitmap(120, 400)))
                onPaint.Invoke(control, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, 100, 30)) });
            Assert.Equal(new Size(120, 400), control.Size);
        }

        /// <summary>
        /// Saving at a given size at 90 degrees, before and after the control has turned, gives an
        /// image of that size turned, and leaves the control's own size and place alone.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void OtherControlSavesAtTheGivenSizeWhenRotated(bool drawn)
        {
            string file = System.IO.Path.GetTempFileName();
            Form form = new Form();
            Net.Dalrotia.BarcodeControl control = (Net.Dalrotia.BarcodeControl)Code128BControl(true, Barcodes.RotateEnum.Angle90);
            // A location away from the origin makes the Bounds check catch a save that moves the
            // control as well as one that resizes it.
            control.Location = new Point(200, 200);
            if (drawn)
                ShowOn(form, control);
            Rectangle bounds = control.Bounds;
            control.SaveBarcodeAsImage(file, System.Drawing.Imaging.ImageFormat.Png, 300, 100);
            form.Close();
            Assert.Equal(bounds, control.Bounds);
            Bitmap bmp = new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(file)));
            System.IO.File.Delete(file);
            // 300 wide by 100 high at 90 degrees gives a 100x300 image.
            Assert.Equal(new Size(100, 300), bmp.Size);
            bmp.RotateFlip(RotateFlipType.Rotate270FlipNone);
            Assert.Equal(Code128BData, BarcodeImage.Decode(bmp, BarcodeFormat.CODE_128));
        }

        [Theory]
        [InlineData(BarcodeEnum.Code39, "CODE39", true, BarcodeFormat.CODE_39, "CODE39W")]
        [InlineData(BarcodeEnum.Code39ASCII, "Code 39a", false, BarcodeFormat.CODE_39, "Code 39a")]
        [InlineData(BarcodeEnum.Code93, "Code 93", true, BarcodeFormat.CODE_93, "Code 93")]
        [InlineData(BarcodeEnum.Code128Auto, "Lot 1234567890", false, BarcodeFormat.CODE_128, "Lot 1234567890")]
        [InlineData(BarcodeEnum.Code128B, "Code128b", false, BarcodeFormat.CODE_128, "Code128b")]
        [InlineData(BarcodeEnum.Code128C, "123456", false, BarcodeFormat.CODE_128, "123456")]
        [InlineData(BarcodeEnum.CodeCodabar, "A40156B", false, BarcodeFormat.CODABAR, "40156")]
        [InlineData(BarcodeEnum.EAN13, "400638133393", false, BarcodeFormat.EAN_13, "4006381333931")]
        [InlineData(BarcodeEnum.EAN8, "9638507", false, BarcodeFormat.EAN_8, "96385074")]
        [InlineData(BarcodeEnum.I2of5, "01234567", true, BarcodeFormat.ITF, "0012345670")]
        [InlineData(BarcodeEnum.ITF14, "1234567890123", true, BarcodeFormat.ITF, "12345678901231")]
        [InlineData(BarcodeEnum.ModifiedPlessy, "1234567", true, BarcodeFormat.MSI, "12345674")]
        public void SavedImageReadsBackAsTheData(BarcodeEnum type, string data, bool check, BarcodeFormat format, string text)
        {
            // For I2of5 "01234567" with a check digit, 8 digits plus 1 is odd, so a zero goes in
            // front. The 3/1 sum of "001234567" is 60, which gives check digit 0 and the text
            // "0012345670". Codabar reads back without its A and B start and stop.
            Assert.Equal(text, BarcodeImage.Decode(BarcodeImage.Saved(Control(type, data, check)), format));
        }

        [Theory]
        [InlineData(BarcodeEnum.EXT2, "34", false, "1011" + "0100001" + "01" + "0100011")]
        [InlineData(BarcodeEnum.Industrial2of5, "123", false, "1110111010" + "11101010101110" + "10111010101110" + "11101110101010" + "111010111")]
        [InlineData(BarcodeEnum.Industrial2of5, "12", true, "1110111010" + "11101010101110" + "10111010101110" + "11101110101010" + "111010111")]
        public void SavedImageHoldsTheStandardsPattern(BarcodeEnum type, string data, bool check, string modules)
        {
            Bitmap bmp = BarcodeImage.Saved(Control(type, data, check));
            Assert.Equal(modules.Replace('1', 'b').Replace('0', 'w'), BarcodeImage.Modules(bmp, 2, ModulePx));
        }

        [Fact]
        public void PostnetDrawsFrameFullAndHalfBars()
        {
            BarcodeControl control = Control(BarcodeEnum.POSTNET, "12345", true);
            // The caption is turned off so that the rows the test scans cross only bars.
            control.HumanText = YesNoEnum.No;
            // 1 2 3 4 5 and the check digit 5 as full (b) and half (i) bars, between frame bars.
            string bars = "iiibb" + "iibib" + "iibbi" + "ibiib" + "ibibi" + "ibibi";
            string expected = "b";
            foreach (char bar in bars)
                expected += "s" + bar;
            Assert.Equal(expected + "sb", Encode(BarcodeEnum.POSTNET, "12345", true).EncodedData);
            Bitmap bmp = BarcodeImage.Saved(control);
            // Only full bars reach row 1: the two frame bars plus two per digit for six digits
            // gives 14.
            Assert.Equal(2 + 2 * 6, (BarcodeImage.Runs(bmp, 1).Length + 1) / 2);
            // At row 10 the half bars appear as well: the two frame bars plus five per digit for
            // six digits gives 32.
            Assert.Equal(2 + 5 * 6, (BarcodeImage.Runs(bmp, 10).Length + 1) / 2);
        }
    }
}
