/*
 * Drives the main window through its private controls, found by field name with reflection, and
 * checks the preview text and the human readable box against expected strings. Each test sets the
 * symbol, data and check option and clicks Make through Make, or changes an option and watches the
 * form's reaction. Every lookup depends on the form's private field names and control types
 * staying as written here.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Fenvibex.Tests
{
    /// <summary>
    /// Drives the main window as a user does: choose the symbol, type the data, press Make
    /// Barcode and read the preview and the human readable text.
    /// </summary>
    public class Form1Tests
    {
        /// <summary>
        /// xUnit builds a new instance of the test class for each test, so every test starts from a
        /// fresh form with its default symbol and sample data.
        /// </summary>
        private readonly Form1 form = new Form1();

        public Form1Tests()
        {
            // Shown in the constructor so the window and its controls are created before any test
            // sets values or clicks buttons.
            form.Show();
        }

        private T Get<T>(string name)
        {
            // A renamed field makes GetField return null and GetValue throw
            // NullReferenceException; a wrong T throws InvalidCastException.
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private string Make(string symbol, string data, bool check)
        {
            // The symbol is set first because selecting a symbol resets the sample data and
            // options, as ChangingTheSymbolResetsSampleDataAndOptions shows; setting it last would
            // overwrite the data and check box.
            Get<ListBox>("Symbol").SelectedItem = symbol;
            Get<TextBox>("BarcodeData").Text = data;
            Get<CheckBox>("CheckSum").Checked = check;
            Get<Button>("button3").PerformClick();
            // Returns the preview, which holds the barcode font's characters rather than the
            // readable text.
            return Get<RichTextBox>("richTextBox1").Text;
        }

        private string HumanText
        {
            get { return Get<TextBox>("textBox1").Text; }
        }

        [Fact]
        public void StartsWithTheSymbolListAndCode39Sample()
        {
            ListBox symbol = Get<ListBox>("Symbol");
            Assert.Equal(21, symbol.Items.Count);
            Assert.Equal("Code 39", symbol.SelectedItem);
            Assert.Equal("01234567", Get<TextBox>("BarcodeData").Text);
            Assert.True(Get<CheckBox>("CheckSum").Enabled);
        }
        /// <summary>
        /// The font column is the preview text and the human column is textBox1. Check characters
        /// and padding show up here: Code 39 with a check gains S before the stop asterisk, and
        /// Code 128C pads 1234567 to 01234567. I2of5 with a check gives 0012345670: check digit 0,
        /// then a leading zero to make the length even.
        /// </summary>
        [Theory]
        [InlineData("Code 39", "01234567", false, "*01234567*", "*01234567*")]
        [InlineData("Code 39", "01234567", true, "*01234567S*", "*01234567S*")]
        [InlineData("Code 39 Extended", "ab", true, "*+A+BH*", "*abH*")]
        [InlineData("Code 128 Auto", "01234567", false, "\u00ed!7McH\u00ee", "01234567")]
        [InlineData("Code 128 Auto", "AB\tC", false, "\u00ecAB\u00e6iCG\u00ee", "AB C")]
        [InlineData("Code 128A", "AB\tC", false, "\u00ebABiCP\u00ee", "AB C")]
        [InlineData("Code 128B", "01234567", false, "\u00ec012345678\u00ee", "01234567")]
        [InlineData("Code 128C", "1234567", false, "\u00ed!7McH\u00ee", "01234567")]
        [InlineData("EAN13", "400638133393", false, "[0a63ib-DDDJDB]", "4006381333931")]
        [InlineData("EAN8", "9638507", false, "[9638-FAHE]", "96385074")]
        [InlineData("Industrial 2 of 5", "01234567", true, "\u00c5012345670\u00c6", "012345670")]
        [InlineData("I2of5", "01234567", true, "\u00c5 ,BXf\u00c6", "0012345670")]
        [InlineData("ITF14", "1234567890123", true, "\u00c5,BXnz,?\u00c6", "12345678901231")]
        [InlineData("POSTNET", "01234567", false, "\u00c5012345672\u00c6", "012345672")]
        [InlineData("Modified Plessy", "01234567", true, "\u00c5012345674\u00c6", "012345674")]
        [InlineData("UCCEAN", "(10)12345", false, "\u00ec\u00ea1012345L\u00ee", "(10)12345")]
        [InlineData("UCCEAN", "AB\tC", false, "\u00ec\u00eaAB\u00e6iC\"\u00ee", "")]
        [InlineData("UCCEAN", "A\u001fB", false, "\u00ec\u00eaA\u00e6\u00e3Bv\u00ee", "")]
        [InlineData("UPCE", "425261", false, "<e2fc61>", "04252614")]
        [InlineData("UPCA", "03600029145", false, "[036000-CJBEFC]", "036000291452")]
        [InlineData("EXT2", "34", false, "=d+4", "34")]
        [InlineData("EXT5", "52495", false, "=f+2+e+9+5", "52495")]
        public void MakeBarcodeEncodesTheSymbolWithItsCheckCharacter(string symbol, string data, bool check, string font, string human)
        {
            Assert.Equal(font, Make(symbol, data, check));
            Assert.Equal(human, HumanText);
        }

        [Fact]
        public void ExtendedStylePutsTheLeadingDigitBeforeTheBars()
        {
            Get<ListBox>("Symbol").SelectedItem = "EAN13";
            // Ticked after choosing EAN13 because a symbol change resets options. Make then
            // selects the same item again, and the leading u in the expected text shows the option
            // survived.
            Get<CheckBox>("ExtendedCheck").Checked = true;
            Assert.Equal("u[0a63ib-DDDJDB]", Make("EAN13", "400638133393", false));
        }

        [Theory]
        [InlineData("7", "[0a63ib-DDDJDB] =a+h", "4006381333931 07")]
        [InlineData("123", "[0a63ib-DDDJDB] =a+a+1+2+3", "4006381333931 00123")]
        public void ExtensionAddsAnEan2OrEan5AddOn(string extension, string font, string human)
        {
            Get<ListBox>("Symbol").SelectedItem = "EAN13";
            // The expected text shows the padding: one digit, 7, becomes the two-digit 07, and
            // three digits, 123, become the five-digit 00123.
            Get<TextBox>("textBoxExtension").Text = extension;
            Assert.Equal(font, Make("EAN13", "400638133393", false));
            Assert.Equal(human, HumanText);
        }

        [Theory]
        [InlineData("ISBN", "978030640615", "ISBN 0306406152")]
        [InlineData("ISBN13", "978030640615", "ISBN 9780306406157")]
        [InlineData("ISSN", "977031784700", "ISSN 03178471")]
        public void BookAndSerialSymbolsShowTheirNumberAboveTheBars(string symbol, string data, string caption)
        {
            // Strips carriage returns so the caption check works with either line ending in the
            // preview.
            string text = Make(symbol, data, false).Replace("\r", "");
            Assert.StartsWith(caption + "\n[", text);
        }

        [Fact]
        public void Itf14RectangleBearerFramesTheSymbol()
        {
            Get<ListBox>("Symbol").SelectedItem = "ITF14";
            Get<ComboBox>("comboBox1").SelectedIndex = 1;
            // Only the start and stop characters change from the plain ITF14 case; the data
            // characters stay the same.
            Assert.Equal("\u00c7,BXnz,?\u00c8", Make("ITF14", "1234567890123", true));
        }

        [Fact]
        public void ChangingTheSymbolResetsSampleDataAndOptions()
        {
            ListBox symbol = Get<ListBox>("Symbol");
            CheckBox checkSum = Get<CheckBox>("CheckSum");
            symbol.SelectedItem = "UCCEAN";
            Assert.Equal("(10)12345", Get<TextBox>("BarcodeData").Text);
            Assert.False(checkSum.Enabled);
            Assert.False(Get<CheckBox>("ExtendedCheck").Enabled);
            symbol.SelectedItem = "I2of5";
            Assert.Equal("01234567", Get<TextBox>("BarcodeData").Text);
            Assert.True(checkSum.Enabled && checkSum.Checked);
            Assert.False(Get<ComboBox>("comboBox1").Enabled);
            symbol.SelectedItem = "ISBN";
            Assert.True(Get<CheckBox>("ExtendedCheck").Enabled && Get<TextBox>("textBoxExtension").Enabled);
        }

        [Fact]
        public void ShowAsTextAndBackRegeneratesTheBarcode()
        {
            Make("Code 39", "01234567", false);
            RichTextBox preview = Get<RichTextBox>("richTextBox1");
            CheckBox showAsText = Get<CheckBox>("checkBox1");
            showAsText.Checked = true;
            preview.SelectAll();
            // Compares with the name that a new Arial font reports, so a font substituted on the
            // test machine still matches.
            Assert.Equal(new System.Drawing.Font("Arial", 26).Name, preview.SelectionFont.Name);
            Get<TextBox>("BarcodeData").Text = "ABC";
            // Unticking alone must rebuild the preview from the new data, without pressing Make
            // Barcode.
            showAsText.Checked = false;
            Assert.Equal("*ABC*", preview.Text);
        }

        [Fact]
        public void CopyBarcodePutsThePreviewOnTheClipboard()
        {
            Make("Code 39", "01234567", false);
            Get<Button>("button2").PerformClick();
            Assert.Equal("*01234567*", Clipboard.GetText());
        }
    }
}
