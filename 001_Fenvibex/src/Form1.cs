/*
 * Shows a barcode preview window. The user picks a symbology from the Symbol list and types data
 * and options. MakeBarcode then configures a new DalrotiaBarcodes object, calls generate, writes
 * the encoded string into richTextBox1 in a matching barcode font and puts the readable text in
 * textBox1. Symbol_SelectedIndexChanged resets the sample data and enables only the options the
 * chosen symbology uses, and MakeBarcode reads those controls afresh on each run. For EAN, UPC,
 * ISBN and ISSN an optional 2- or 5-digit add-on is encoded by a second object and appended. The
 * font dropdowns and the preview selection update each other, and DoNotUpdateActualFont stops the
 * dropdown handlers from restyling the preview while the dropdowns are being filled from it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Text ;
using Net.DrameVex.Dalrotia;

namespace Fenvibex
{
	/// <summary>
	/// Main window. Picks a symbology, encodes the typed data with DalrotiaBarcodes, and previews
	/// the encoded string in richTextBox1 in the matching barcode font, with the readable text in
	/// textBox1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button2;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.ListBox Symbol;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox BarcodeData;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox CheckSum;
		private System.Windows.Forms.ComboBox FontSize;
		private System.Windows.Forms.ComboBox FontName;
        private System.Windows.Forms.CheckBox ExtendedCheck;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Label BearerLabel;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label labelExtension;
		private System.Windows.Forms.TextBox textBoxExtension;
		/// <summary>
		/// Set to 1 only while UpdateUIFromRTB writes the preview's font into the dropdowns, so
		/// FontName and FontSize handlers return early instead of reapplying that font to the
		/// selection.
		/// </summary>
		private int DoNotUpdateActualFont = 0;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
         
		// Visual Studio generated code
        // Beyond here, at your peril.
        //
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.FontSize = new System.Windows.Forms.ComboBox();
			this.FontName = new System.Windows.Forms.ComboBox();
			this.button2 = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.BearerLabel = new System.Windows.Forms.Label();
			this.ExtendedCheck = new System.Windows.Forms.CheckBox();
			this.button3 = new System.Windows.Forms.Button();
			this.Symbol = new System.Windows.Forms.ListBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.labelExtension = new System.Windows.Forms.Label();
			this.textBoxExtension = new System.Windows.Forms.TextBox();
			this.CheckSum = new System.Windows.Forms.CheckBox();
			this.BarcodeData = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBox1);
			this.groupBox1.Controls.Add(this.FontSize);
			this.groupBox1.Controls.Add(this.FontName);
			this.groupBox1.Controls.Add(this.button2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.richTextBox1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.textBox1);
			this.groupBox1.Location = new System.Drawing.Point(172, 113);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(532, 299);
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Output";
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(20, 272);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(92, 17);
			this.checkBox1.TabIndex = 22;
			this.checkBox1.Text = "Show As Text";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// FontSize
			// 
			this.FontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FontSize.FormattingEnabled = true;
			this.FontSize.Location = new System.Drawing.Point(408, 31);
			this.FontSize.Name = "FontSize";
			this.FontSize.Size = new System.Drawing.Size(92, 21);
			this.FontSize.TabIndex = 21;
			this.FontSize.SelectedIndexChanged += new System.EventHandler(this.FontSize_SelectedIndexChanged);
			// 
			// FontName
			// 
			this.FontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FontName.FormattingEnabled = true;
			this.FontName.Location = new System.Drawing.Point(76, 30);
			this.FontName.Name = "FontName";
			this.FontName.Size = new System.Drawing.Size(231, 21);
			this.FontName.TabIndex = 20;
			this.FontName.SelectedIndexChanged += new System.EventHandler(this.FontName_SelectedIndexChanged);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(346, 267);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(153, 23);
			this.button2.TabIndex = 19;
			this.button2.Text = "Copy Barcode";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(356, 35);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(27, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Size";
			// 
			// richTextBox1
			// 
			this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.richTextBox1.Location = new System.Drawing.Point(17, 68);
			this.richTextBox1.Multiline = false;
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.Size = new System.Drawing.Size(483, 160);
			this.richTextBox1.TabIndex = 13;
			this.richTextBox1.Text = "";
			this.richTextBox1.SelectionChanged += new System.EventHandler(this.richTextBox1_SelectionChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(21, 35);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(35, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Name";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(14, 242);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(114, 13);
			this.label4.TabIndex = 18;
			this.label4.Text = "Human Readable Text";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(138, 239);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(362, 20);
			this.textBox1.TabIndex = 17;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(310, 423);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(157, 23);
			this.button1.TabIndex = 14;
			this.button1.Text = "Close";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click_1);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.comboBox1);
			this.groupBox2.Controls.Add(this.BearerLabel);
			this.groupBox2.Controls.Add(this.ExtendedCheck);
			this.groupBox2.Controls.Add(this.button3);
			this.groupBox2.Controls.Add(this.Symbol);
			this.groupBox2.Location = new System.Drawing.Point(21, 9);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(134, 403);
			this.groupBox2.TabIndex = 13;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Barcode Symbol";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Items.AddRange(new object[] {
            "Bottom/Top",
            "Rectangle"});
			this.comboBox1.Location = new System.Drawing.Point(6, 311);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(122, 21);
			this.comboBox1.TabIndex = 19;
			// 
			// BearerLabel
			// 
			this.BearerLabel.AutoSize = true;
			this.BearerLabel.Location = new System.Drawing.Point(7, 291);
			this.BearerLabel.Name = "BearerLabel";
			this.BearerLabel.Size = new System.Drawing.Size(64, 13);
			this.BearerLabel.TabIndex = 24;
			this.BearerLabel.Text = "Bearer\'s Bar";
			// 
			// ExtendedCheck
			// 
			this.ExtendedCheck.AutoSize = true;
			this.ExtendedCheck.Location = new System.Drawing.Point(8, 343);
			this.ExtendedCheck.Name = "ExtendedCheck";
			this.ExtendedCheck.Size = new System.Drawing.Size(97, 17);
			this.ExtendedCheck.TabIndex = 18;
			this.ExtendedCheck.Text = "Extended Style";
			this.ExtendedCheck.UseVisualStyleBackColor = true;
			// 
			// button3
			// 
			this.button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button3.Location = new System.Drawing.Point(6, 369);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(122, 23);
			this.button3.TabIndex = 16;
			this.button3.Text = "Make Barcode";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// Symbol
			// 
			this.Symbol.FormattingEnabled = true;
			this.Symbol.Location = new System.Drawing.Point(8, 41);
			this.Symbol.Name = "Symbol";
			this.Symbol.Size = new System.Drawing.Size(120, 238);
			this.Symbol.TabIndex = 15;
			this.Symbol.SelectedIndexChanged += new System.EventHandler(this.Symbol_SelectedIndexChanged);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.labelExtension);
			this.groupBox5.Controls.Add(this.textBoxExtension);
			this.groupBox5.Controls.Add(this.CheckSum);
			this.groupBox5.Controls.Add(this.BarcodeData);
			this.groupBox5.Controls.Add(this.label1);
			this.groupBox5.Location = new System.Drawing.Point(172, 8);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(532, 89);
			this.groupBox5.TabIndex = 18;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Input";
			// 
			// labelExtension
			// 
			this.labelExtension.AutoSize = true;
			this.labelExtension.Location = new System.Drawing.Point(405, 25);
			this.labelExtension.Name = "labelExtension";
			this.labelExtension.Size = new System.Drawing.Size(53, 13);
			this.labelExtension.TabIndex = 19;
			this.labelExtension.Text = "Extension";
			// 
			// textBoxExtension
			// 
			this.textBoxExtension.Location = new System.Drawing.Point(408, 47);
			this.textBoxExtension.Name = "textBoxExtension";
			this.textBoxExtension.Size = new System.Drawing.Size(92, 20);
			this.textBoxExtension.TabIndex = 18;
			this.textBoxExtension.TextChanged += new System.EventHandler(this.textBoxExtension_TextChanged);
			// 
			// CheckSum
			// 
			this.CheckSum.AutoSize = true;
			this.CheckSum.Location = new System.Drawing.Point(283, 24);
			this.CheckSum.Name = "CheckSum";
			this.CheckSum.Size = new System.Drawing.Size(119, 17);
			this.CheckSum.TabIndex = 17;
			this.CheckSum.Text = "Include Check Digit";
			this.CheckSum.UseVisualStyleBackColor = true;
			// 
			// BarcodeData
			// 
			this.BarcodeData.Location = new System.Drawing.Point(16, 47);
			this.BarcodeData.Name = "BarcodeData";
			this.BarcodeData.Size = new System.Drawing.Size(386, 20);
			this.BarcodeData.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 25);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(73, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "Barcode Data";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(724, 455);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form1";
			this.Text = "Fenvibex Barcode Generator Trial";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.ResumeLayout(false);

		}
		//
        // Beyond here, all the additional code to get the demo up and running
        //. 
		public Form1()
		{
			InitializeComponent();
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			// The item strings must match the case labels in MakeBarcode and the comparisons in
			// Symbol_SelectedIndexChanged exactly, because symbols are chosen by string, not by
			// index.
			Symbol.Items.Add ("Code 39");
			Symbol.Items.Add ("Code 39 Extended");
			Symbol.Items.Add ("Code 128 Auto");
			Symbol.Items.Add ("Code 128A");
			Symbol.Items.Add ("Code 128B");
			Symbol.Items.Add ("Code 128C");
			Symbol.Items.Add ("EAN13");
			Symbol.Items.Add ("EAN8");
			Symbol.Items.Add ("Industrial 2 of 5");
			Symbol.Items.Add ("ISSN");
			Symbol.Items.Add ("ISBN");
            Symbol.Items.Add("ISBN13");
			Symbol.Items.Add ("I2of5");
			Symbol.Items.Add ("ITF14");
            Symbol.Items.Add("POSTNET");
			Symbol.Items.Add ("Modified Plessy");
			Symbol.Items.Add ("UCCEAN");
			Symbol.Items.Add ("UPCE");
			Symbol.Items.Add ("UPCA");
			Symbol.Items.Add ("EXT2");
			Symbol.Items.Add ("EXT5");
			// Selecting index 0 ("Code 39") raises Symbol_SelectedIndexChanged, which sets up the
			// option controls for that symbol before any barcode is made.
			Symbol.SelectedIndex = 0;

            BarcodeData.Text = "01234567";

			// Fill in the combo box with the installed fonts.
            InstalledFontCollection fonts = new InstalledFontCollection();
            FontFamily [] families = fonts.Families;
            
			foreach (FontFamily f in families)
			{
				this.FontName.Items.Add(f.Name);
			}

			// FindStringExact returns -1 when Arial is not installed, which leaves FontName with
			// no selection.
			int posx = this.FontName.FindStringExact ("Arial");
			// This raises FontName_SelectedIndexChanged while FontSize is still empty, so its size
			// works out as -1 + 7 = 6 for the empty preview; setting FontSize below replaces it.
			this.FontName.SelectedIndex = posx;
			
			// Sizes 7 to 50 are added in order, so a size is always its index plus 7; the font
			// handlers rely on this instead of parsing the item text.
			for (int ix=7; ix<=50; ix++)
			{
				this.FontSize.Items.Add (ix.ToString());
			}
			// Index 19 gives 19 + 7 = 26, the same default size MakeBarcode uses for most symbols.
			this.FontSize.SelectedIndex = 19;
			this.comboBox1.SelectedIndex = 0;
		}

        private void button1_Click_1(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.Exit();
        }

		/// <summary>
		/// Builds the encoded string for the selected symbol and renders it. A fresh
		/// DalrotiaBarcodes is created each call, so no options carry over from an earlier run.
		/// </summary>
		private void MakeBarcode()
		{
			string strSymbol;
			string strFont;
			int intFontSize;
			DalrotiaBarcodes.YesNoEnum lCheckDigit;
			DalrotiaBarcodes objBarcode = new DalrotiaBarcodes();
			string strBarcode;
			string strExtension;
			string strHumanText;
			string strISBNHumanText = "";
			// SelectedItem is the display string, and it selects the case below.
			strSymbol = (string) Symbol.SelectedItem;
			// Arial at 26 stays in force for any symbol string that matches no case, and the
			// barcode object then keeps whatever symbology it starts with.
			strFont = "Arial";
			intFontSize = 26;

			// Computed once and copied into every case that supports a check digit. POSTNET never
			// reads it.
			if (CheckSum.Checked == true)
			{
				lCheckDigit = DalrotiaBarcodes.YesNoEnum.Yes;
			}
			else
			{
				lCheckDigit = DalrotiaBarcodes.YesNoEnum.No;
			}

			// Each case sets the symbology and picks the font that renders that encoder's output.
			// Where Extended Style applies, a separate extended font is used.
			switch (strSymbol)
			{
				case "Code 39":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.Code39 ;
					objBarcode.CheckDigit = lCheckDigit;
					strFont = "FontCode39H3_TR";
					break ;

				case "Code 39 Extended":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.Code39_Extended ;
					objBarcode.CheckDigit = lCheckDigit;
					strFont = "FontCode39H3_TR";
					break ;

				case "Code 128 Auto":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.Code128_Auto ;
					objBarcode.CheckDigit = lCheckDigit;
					strFont = "FontCode128H3_TR";
					break ;

				case "Code 128A":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.Code128_A ;
					objBarcode.CheckDigit = lCheckDigit;
					strFont = "FontCode128H3_TR";
					break ;
					
				case "Code 128B":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.Code128_B ;
					objBarcode.CheckDigit = lCheckDigit;
					strFont = "FontCode128H3_TR";
					break ;

				case "Code 128C":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.Code128_C ;
					objBarcode.CheckDigit = lCheckDigit;
					strFont = "FontCode128H3_TR";
					break ;
					
                case "ISBN13":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.EAN_13 ;
					objBarcode.CheckDigit = lCheckDigit;
					strFont = "FontCodeEANH3_TR";
					if (ExtendedCheck.Checked == true)
					{
						strFont = "FontCodeEANEH3_TR";
						objBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.Yes;
					}
					else
					{
						objBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.No;
					}
					// ISBN, ISBN13 and ISSN are all EAN-13 symbols that differ only in EANType.
					// Their EANText is later shown above the bars.
					objBarcode.EANType = DalrotiaBarcodes.EANTypeEnum.ISBN13;
					break ;

				case "ISBN":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.EAN_13 ;
					objBarcode.CheckDigit = lCheckDigit;
					strFont = "FontCodeEANH3_TR";
					if (ExtendedCheck.Checked == true)
					{
						strFont = "FontCodeEANEH3_TR";
						objBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.Yes;
					}
					else
					{
						objBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.No;
					}
					objBarcode.EANType = DalrotiaBarcodes.EANTypeEnum.ISBN;
					break ;

				case "ISSN":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.EAN_13 ;
					objBarcode.CheckDigit = lCheckDigit;
					if (ExtendedCheck.Checked == true)
					{
						strFont = "FontCodeEANEH3_TR";
						objBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.Yes;
					}
					else
					{
						strFont = "FontCodeEANH3_TR";
						objBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.No;
					}
					objBarcode.EANType = DalrotiaBarcodes.EANTypeEnum.ISSN;
					break ;


				case "EAN13":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.EAN_13 ;
					objBarcode.CheckDigit = lCheckDigit;
					strFont = "FontCodeEANH3_TR";
					if (ExtendedCheck.Checked == true)
					{
						objBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.Yes;
						strFont = "FontCodeEANEH3_TR";
					}
					else
					{
						objBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.No;
					}
					break ;

				case "EAN8":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.EAN_8 ;
					objBarcode.CheckDigit = lCheckDigit;
					if (ExtendedCheck.Checked == true)
					{
						objBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.Yes;
						strFont = "FontCodeEANEH3_TR";
					}
					else
					{
						objBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.No;
						strFont = "FontCodeEANH3_TR";
					}
					break ;

				case "I2of5":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.I2of5 ;
					objBarcode.CheckDigit = lCheckDigit;
					strFont = "FontCodeI2of5H3_TR";
					break ;
					
				case "Modified Plessy":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.ModifiedPlessy ;
					objBarcode.CheckDigit = lCheckDigit;
					strFont = "FontCodeMPH3_TR";
					break ;

				case "Industrial 2 of 5":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.Industrial2of5 ;
					objBarcode.CheckDigit = lCheckDigit;
					strFont = "FontCodeINT2of5H3_TR";
					break ;
					
				case "ITF14":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.ITF14 ;
					objBarcode.CheckDigit = lCheckDigit;
					// Bars is the default. Only comboBox1 index 1 ("Rectangle") changes it.
					objBarcode.BearersBar = DalrotiaBarcodes.BearersEnum.Bars;
					strFont = "FontCodeITFH3_TR";
					if (comboBox1.SelectedIndex == 1)
					{
						objBarcode.BearersBar = DalrotiaBarcodes.BearersEnum.Rectangle;
					}
					break ;
					
				case "POSTNET":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.POSTNET ;
					strFont = "FontCodePOSTNET_TR";
					// POSTNET uses a much smaller font: 9 is index 2, since 2 + 7 = 9.
					intFontSize = 9;
					// Changing the index here raises FontSize_SelectedIndexChanged, which restyles
					// whatever is currently selected in the preview before the new text is
					// written.
					FontSize.SelectedIndex = 2;
					break ;


				case "UCCEAN":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.UCCEAN ;
					objBarcode.CheckDigit = lCheckDigit;
					strFont = "FontCode128H3_TR";
					break ;
					
				case "UPCE":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.UPC_E ;
					objBarcode.CheckDigit = lCheckDigit;
					if (ExtendedCheck.Checked == true)
					{
						objBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.Yes;
						strFont = "FontCodeUPCEH3_TR";
					}
					else
					{
						objBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.No;
						strFont = "FontCodeUPCH3_TR";
					}
					break ;

				case "UPCA":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.UPC_A ;
					objBarcode.CheckDigit = lCheckDigit;
					if (ExtendedCheck.Checked == true)
					{
						objBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.Yes;
						strFont = "FontCodeUPCEH3_TR";
					}
					else
					{
						objBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.No;
						strFont = "FontCodeUPCH3_TR";
					}
					break ;

				case "EXT2":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.EXT_2 ;
					objBarcode.CheckDigit = lCheckDigit;
					strFont = "FontCodeEANH3_TR";
					break ;

				case "EXT5":
					objBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.EXT_5 ;
					objBarcode.CheckDigit = lCheckDigit;
					strFont = "FontCodeEANH3_TR";
					break;
			}
	
	
			strExtension = "";
			strHumanText = "";

			// Options must all be set before generate, because the outputs read below come from
			// that call.
			objBarcode.InputText = BarcodeData.Text;
			objBarcode.generate();
				// Only the ISBN-type symbols keep EANText. For others strISBNHumanText stays empty
				// and is never shown.
				if (strSymbol == "ISBN13")
				{
					strISBNHumanText = objBarcode.EANText;
				}
				else  if (strSymbol == "ISBN")
				{
					strISBNHumanText = objBarcode.EANText;
				}
				else  if (strSymbol == "ISSN")
				{
					strISBNHumanText = objBarcode.EANText;
				}

				strBarcode = objBarcode.EncodedOuput;
				strHumanText = objBarcode.HumanText;

				// Reset on each run because the ISBN/ISSN path below switches the box to
				// multiline, and otherwise that would persist into later symbols.
				this.richTextBox1.Multiline = false;			
				
				string ExtensionBarcode = "";
				string ExtensionHumanText = "";
				// Add-ons are built only for these seven symbols. These are also the only ones for
				// which Symbol_SelectedIndexChanged enables the extension box.
				if ((strSymbol == "EAN13") || (strSymbol == "EAN8") || (strSymbol == "UPCA") || (strSymbol == "UPCE") || (strSymbol == "ISSN") || (strSymbol == "ISBN") || (strSymbol == "ISBN13"))
				{
					strExtension = this.textBoxExtension.Text;
					strExtension = strExtension.Trim();
					// ilen is measured before truncation, but truncation keeps the later tests in
					// range. For example, "1234567" becomes "12345", still greater than 2, and
					// needs no padding.
					int ilen = strExtension.Length;
					if (ilen > 5)
					{
						strExtension = strExtension.Substring(0,5);
					}
					// More than two characters gives a 5-digit add-on, left-padded with zeros:
					// "123" becomes "00123". One or two characters gives a 2-digit add-on: "7"
					// becomes "07". Empty input gives no add-on.
					if (ilen > 2)
					{
						ilen = strExtension.Length;
						if (ilen < 5)
						{
							for (int ix=0; ix<(5 - ilen); ix++)
							{
								strExtension = "0" + strExtension;
							}
						}

						// A separate object is used so the main barcode's settings and output stay
						// untouched. No check digit option is set on it.
						DalrotiaBarcodes extensionBarcode = new DalrotiaBarcodes();
						extensionBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.EXT_5;

						extensionBarcode.InputText = strExtension;
						if(this.ExtendedCheck.Checked)
						{
							extensionBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.Yes;
						}
						else
						{
							extensionBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.No;
						}
						extensionBarcode.generate();
						ExtensionBarcode = extensionBarcode.EncodedOuput;
						ExtensionHumanText = extensionBarcode.HumanText;
					}
					else if (ilen > 0)
					{
						ilen = strExtension.Length;
						if (ilen < 2)
						{
							for (int ix=0; ix<(2 - ilen); ix++)
							{
								strExtension = "0" + strExtension;
							}
						}

						DalrotiaBarcodes extensionBarcode = new DalrotiaBarcodes();
						extensionBarcode.BarcodeSymbology = DalrotiaBarcodes.BarcodeEnum.EXT_2;

						extensionBarcode.InputText = strExtension;
						if(this.ExtendedCheck.Checked)
						{
							extensionBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.Yes;
						}
						else
						{
							extensionBarcode.ExtendedStyle = DalrotiaBarcodes.YesNoEnum.No;
						}
						extensionBarcode.generate();
						ExtensionBarcode = extensionBarcode.EncodedOuput;
						ExtensionHumanText = extensionBarcode.HumanText;
					}
				}
				// The main barcode font uses the size chosen in the switch, while any add-on font
				// below is fixed at 26.
				Font fontBarcode = new Font(strFont, intFontSize);
				// Both branches write the encoded string and give the whole text the barcode font.
				// The ISBN-type header is added later.
				if (strSymbol == "ISBN13" || strSymbol == "ISBN" || strSymbol == "ISSN")
				{
					this.richTextBox1.Text = strBarcode;
					this.richTextBox1.SelectAll();
					this.richTextBox1.SelectionFont = fontBarcode;
				}
				else
				{
					this.richTextBox1.Text = strBarcode;
					this.richTextBox1.SelectAll();
					this.richTextBox1.SelectionFont = fontBarcode;
				}
				// Holds the main readable text only. The add-on text is appended further down when
				// an add-on exists.
				this.textBox1.Text = strHumanText;

                // Set Font name and size dropdown box to match barcode font
                int iposFontName = FontName.FindStringExact(strFont);
                FontName.SelectedIndex = iposFontName;
                string strsize = intFontSize.ToString();
                int iplace = FontSize.FindStringExact(strsize);
                FontSize.SelectedIndex = iplace;

				if (ExtensionBarcode != "")
				{
					// Non-extended add-ons use the EAN font, and extended ones use a separate
					// extension font, each at 26.
					Font BarcodeEAN = new Font("FontCodeEANH3_TR", 26);
					Font BarcodeEAN_less1 = new Font("FontCodeEXTEH3_TR", 26);

					// The length is captured before appending, so it is the start position of the
					// add-on, plus one where a space separator is inserted.
					int lenstrbar = this.richTextBox1.Text.Length;
					if ((strSymbol == "UPCA") || (strSymbol == "UPCE"))
					{
						// Extended UPC add-ons are joined with no space. For example, a
						// 12-character main string puts the add-on at 12; otherwise it would start
						// at 13 after the space.
						if (ExtendedCheck.Checked)
						{
							this.richTextBox1.Text = this.richTextBox1.Text + ExtensionBarcode;
							this.richTextBox1.Select(lenstrbar, ExtensionBarcode.Length);
							this.richTextBox1.SelectionFont = BarcodeEAN_less1;
						}
						else
						{
							this.richTextBox1.Text = this.richTextBox1.Text + " " + ExtensionBarcode;
							this.richTextBox1.Select(lenstrbar + 1, ExtensionBarcode.Length);
							this.richTextBox1.SelectionFont = BarcodeEAN;
						}
					}
					else
					{
						this.richTextBox1.Text = this.richTextBox1.Text + " " + ExtensionBarcode;
						this.richTextBox1.Select(lenstrbar + 1, ExtensionBarcode.Length);
						if (ExtendedCheck.Checked)
						{
							this.richTextBox1.SelectionFont = BarcodeEAN_less1;
						}
						else
						{
							this.richTextBox1.SelectionFont = BarcodeEAN;
						}
					}
					// The readable text gets the add-on digits after one space, mirroring the
					// space used in most encoded layouts.
					strHumanText = strHumanText + " " + ExtensionHumanText;
					this.textBox1.Text = strHumanText;
				}
				// For ISBN, ISBN13 and ISSN, EANText is placed on its own line above the bars in
				// Arial 16, which needs multiline mode.
				if(strSymbol == "ISBN13" || strSymbol == "ISBN" || strSymbol == "ISSN")
				{
					Font ExtFontBar = new Font("Arial", 16);

					richTextBox1.Multiline= true;

					richTextBox1.Text = strISBNHumanText + Environment.NewLine + richTextBox1.Text;
					richTextBox1.Select(0,strISBNHumanText.Length);
					richTextBox1.SelectionFont = ExtFontBar ;

					if (ExtensionBarcode != "")
					{
						Font BarcodeEAN = new Font("FontCodeEANH3_TR", 26);
						Font BarcodeEAN_less1 = new Font("FontCodeEXTEH3_TR", 26);

						// Prepending the header and newline shifts every position, so the add-on
						// is found by counting back from the end instead of using lenstrbar.
						richTextBox1.Select(richTextBox1.Text.Length - ExtensionBarcode.Length, ExtensionBarcode.Length);
						if (ExtendedCheck.Checked)
						{
							richTextBox1.SelectionFont = BarcodeEAN_less1;
						}
						else
						{
							richTextBox1.SelectionFont = BarcodeEAN;
						}
					}
				}
				// Collapsing the selection to the end removes the highlight. Via SelectionChanged,
				// it also lets UpdateUIFromRTB refresh the dropdowns from the font at the caret.
				if (ExtensionBarcode != "")
				{
					this.richTextBox1.Select(richTextBox1.Text.Length, 0);
				}
				if(strSymbol == "ISBN13" || strSymbol == "ISBN" || strSymbol == "ISSN")
				{
					this.richTextBox1.Select(richTextBox1.Text.Length, 0);
				}
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			// Clearing Show As Text returns the preview to dramevex. If it was checked, its
			// handler also runs MakeBarcode.
			checkBox1.Checked = false;
			// The form is rebuilt from the current control values each time. When Show As Text was
			// checked, this is the second build for the same click.
			MakeBarcode();
		}

		private void Symbol_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Always turn off bearer bar except for the ITF symbol
			string strSymbol;
			strSymbol = (string) Symbol.SelectedItem;

            // UCCEAN gets sample data with a bracketed application identifier, and every other
            // symbol gets a digit string. Any data the user typed is overwritten on each change.
            if (strSymbol == "UCCEAN")
            {
                BarcodeData.Text = "(10)12345";
            }
            else
            {
                BarcodeData.Text = "01234567";
            }

            // Everything optional is disabled first, and the chains below re-enable only what the
            // new symbol uses, so nothing stays enabled from the previous choice.
            CheckSum.Enabled = false;
			comboBox1.Enabled = false;
			BearerLabel.Enabled = false;
			this.textBoxExtension.Enabled = false;
			this.labelExtension.Enabled = false;

			if (strSymbol == "Code 39")
			{
				CheckSum.Enabled = true;
				CheckSum.Checked = false;
			}
			else  if (strSymbol == "Code 39 Extended")
			{
				CheckSum.Enabled = true;
				CheckSum.Checked = false;
			}
			else  if (strSymbol == "I2of5")
			{
				// I2of5, Modified Plessy and Industrial 2 of 5 start with the check digit on. Code
				// 39 and ITF14 start with it off but allow it.
				CheckSum.Enabled = true;
				CheckSum.Checked = true;
			}
			else  if (strSymbol == "Modified Plessy")
			{
				CheckSum.Enabled = true;
				CheckSum.Checked = true;
			}
			else  if (strSymbol == "Industrial 2 of 5")
			{
				CheckSum.Enabled = true;
				CheckSum.Checked = true;
			}
			else  if (strSymbol == "ITF14")
			{
				CheckSum.Enabled = true;
				CheckSum.Checked = false;
				comboBox1.Enabled = true;
				BearerLabel.Enabled = true;
			}
			else
			{
				CheckSum.Enabled = false;
				CheckSum.Checked = false;
			}

            // Extended Style and the add-on box are offered only for the EAN, UPC, ISBN and ISSN
            // symbols, matching the add-on list in MakeBarcode. The extension text is disabled but
            // kept.
            if (strSymbol == "EAN13")
			{
				ExtendedCheck.Enabled = true;
				ExtendedCheck.Checked = false;
				textBoxExtension.Enabled = true;
				labelExtension.Enabled = true;
			}
			else  if (strSymbol == "EAN8")
			{
				ExtendedCheck.Enabled = true;
				ExtendedCheck.Checked = false;
				textBoxExtension.Enabled = true;
				labelExtension.Enabled = true;
			}
            else if (strSymbol == "UPCA")
            {
				ExtendedCheck.Enabled = true;
				ExtendedCheck.Checked = false;
				textBoxExtension.Enabled = true;
				labelExtension.Enabled = true;
            }
            else  if (strSymbol == "UPCE")
            {
				ExtendedCheck.Enabled = true;
				ExtendedCheck.Checked = false;
				textBoxExtension.Enabled = true;
				labelExtension.Enabled = true;
            }
			else  if (strSymbol == "ISSN")
			{
				ExtendedCheck.Enabled = true;
				ExtendedCheck.Checked = false;
				textBoxExtension.Enabled = true;
				labelExtension.Enabled = true;
			}
			else  if (strSymbol == "ISBN")
			{
				ExtendedCheck.Enabled = true;
				ExtendedCheck.Checked = false;
				textBoxExtension.Enabled = true;
				labelExtension.Enabled = true;
			}
			else  if (strSymbol == "ISBN13")
			{
				ExtendedCheck.Enabled = true;
				ExtendedCheck.Checked = false;
				textBoxExtension.Enabled = true;
				labelExtension.Enabled = true;
			}
           else
			{
				ExtendedCheck.Enabled = false;
				ExtendedCheck.Checked = false;

			}
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			// Copy takes only the selection, so the whole box is selected first. The clipboard
			// then gets the text with its fonts where the target accepts rich text.
			this.richTextBox1.SelectAll();
			this.richTextBox1.Copy();
		}

		private void FontSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Returns while UpdateUIFromRTB is syncing the dropdowns, so their changes are not
			// written back as a restyle.
			if (DoNotUpdateActualFont == 1)
				return;
			string strfont = (string) FontName.SelectedItem;
			int intFontSize;

			int intval = this.FontSize.SelectedIndex;
			// The size comes from the index, not the item text. For example, index 19 gives 26.
			intFontSize = intval + 7;

			Font fontBarcode = new Font(strfont, intFontSize);
			// Only the current selection is restyled, so after a collapsed selection this affects
			// the caret position rather than existing text.
			richTextBox1.SelectionFont = fontBarcode ;
		}

		private void FontName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (DoNotUpdateActualFont == 1)
				return;
			string strfont = (string) FontName.SelectedItem;
			int intFontSize;

			int intval = this.FontSize.SelectedIndex;
			intFontSize = intval + 7;

			// Combines the newly picked family with the size from the FontSize index and applies
			// them to the current selection only.
			Font fontBarcode = new Font(strfont, intFontSize);
			richTextBox1.SelectionFont = fontBarcode ;
		}

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checked: all text is shown in Arial at the chosen size, so the encoded characters
			// are visible as plain text. Unchecked: MakeBarcode rebuilds and restores the barcode
			// fonts.
			if (checkBox1.Checked == true)
			{
				int intval = this.FontSize.SelectedIndex;
				int intFontSize = intval + 7;

				string strfont = "Arial";
				Font fontBarcode = new Font(strfont, intFontSize);
				this.richTextBox1.SelectAll();
				this.richTextBox1.SelectionFont = fontBarcode ;
			}
			else
			{
				MakeBarcode();
			}
		}

        private void textBoxExtension_TextChanged(object sender, EventArgs e)
        {

        }

		private void UpdateUIFromRTB()
		{
			DoNotUpdateActualFont = 1;
			string strfont = "";
			float fFontSize = 8;
			// SelectionFont is null when the selection spans more than one font, as with a barcode
			// plus add-on. In that case both dropdowns are blanked.
			if (this.richTextBox1.SelectionFont != null)
			{
				strfont = this.richTextBox1.SelectionFont.FontFamily.Name;
				// Truncated to a whole number so it matches the integer size items. For example,
				// 8.25 shows as "8".
				fFontSize = (int)this.richTextBox1.SelectionFont.Size;
				this.FontName.Text = strfont;
				this.FontSize.Text =  fFontSize.ToString();
			}
			else
			{
				this.FontName.Text = "";
				this.FontSize.Text =  "";
			}

			// Cleared only after both dropdowns are set, so neither handler applies a half-updated
			// name and size pair.
			DoNotUpdateActualFont	= 0;
		}

		private void richTextBox1_SelectionChanged(object sender, System.EventArgs e)
		{
			// Fires on every caret or selection move, including the programmatic Select calls in
			// MakeBarcode. This keeps the dropdowns showing the font under the selection.
			UpdateUIFromRTB();
		}
	}
}
