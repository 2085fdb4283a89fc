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
        private readonly Form1 form = new Form1();

        public Form1Tests()
        {
            form.Show();
        }

        private T Get<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private string Make(string symbol, string data, bool check)
        {
            Get<ListBox>("Symbol").SelectedItem = symbol;
            Get<TextBox>("BarcodeData").Text = data;
            Get<CheckBox>("CheckSum").Checked = check;
            Get<Button>("button3").PerformClick();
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
    }
}
