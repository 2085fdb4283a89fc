/*
 * Windows Forms control that draws a barcode from a set of settings. Each property setter stores
 * its value and invalidates, so OnPaint redraws by calling HandleRotation and then DrawBarcode.
 * HandleRotation turns the control and the Graphics for the chosen rotation and hands DrawBarcode
 * the unrotated area. DrawBarcode asks Barcodes to encode the data into a pattern string, fills
 * one rectangle per pattern element in twips, then draws the readable text and, for ITF14, the
 * bearer bars. The save and PNG methods run the same two calls on an off-screen bitmap, and the
 * fields oRect and fromRotated carry rotation state from one call to the next, so HandleRotation
 * must run before DrawBarcode.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using Net.DrameVex.Barcode;
using BarcodeEnum = Net.DrameVex.Barcode.Barcodes.BarcodeEnum;
using YesNoEnum = Net.DrameVex.Barcode.Barcodes.YesNoEnum;
using TextAlignmentEnum = Net.DrameVex.Barcode.Barcodes.TextAlignmentEnum;
using TextLocationEnum = Net.DrameVex.Barcode.Barcodes.TextLocationEnum;
using EANStandardsEnum = Net.DrameVex.Barcode.Barcodes.EANStandardsEnum;
using BearersEnum = Net.DrameVex.Barcode.Barcodes.BearersEnum;
using RotateEnum = Net.DrameVex.Barcode.Barcodes.RotateEnum;
			 
namespace Net.Dalrotia
{
    /// <summary>
	/// User control that renders a barcode.
    /// </summary>
	public class BarcodeControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Designer container; nothing here assigns it, and Dispose releases it only if it is set.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	

		/// <summary>
		/// Text handed to Barcodes for encoding on every draw; the BarcodeType setter overwrites it
		/// with a sample value.
		/// </summary>
		private string data;

		/// <summary>
		/// Selects which drawing branch DrawBarcode takes and which pattern letters it reads.
		/// </summary>
		private BarcodeEnum barcodeType;
        private YesNoEnum checkDigit;
        private YesNoEnum humanText;
        private TextAlignmentEnum textAlignment;
        private TextLocationEnum textLocation;
        private EANStandardsEnum eanStandards;
        private YesNoEnum extendedStyle;
        private BearersEnum bearersBar;
        private RotateEnum rotate;
        /// <summary>
        /// Module width in twips from the last Code128-family draw, saved before the clamp to 1.
        /// DrawExtendedText places digits by it, so it must come from the same DrawBarcode call.
        /// </summary>
        private float skipBarWidth;
        /// <summary>
        /// Save slot for the page unit and scale that StoreAndSetUnits replaces and RestoreUnits
        /// puts back; a second store before a restore overwrites it.
        /// </summary>
        private GraphicsUnit existingPageUnit;
        private float existingPageScale;
        /// <summary>
        /// Unrotated position and pixel size of the control, saved when a 90 or 270 turn swaps its
        /// size; used to size bitmaps and to put the control back later.
        /// </summary>
        private Rectangle oRect;
        /// <summary>
        /// 1 while the control holds the swapped size of a 90 or 270 turn and oRect holds its
        /// unrotated bounds, 0 otherwise; HandleRotation reads and resets it on every call.
        /// </summary>
        private int fromRotated=0;



		/// <summary>
		/// Releases the designer container, if one was set, before the base control's own cleanup.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// BarcodeControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "BarcodeControl";
			this.Size = new System.Drawing.Size(198, 50);
			this.ResumeLayout(false);

		}

		#region Constructor
		/// <summary>
		/// Each assignment below goes through a property setter and invalidates. BarcodeType comes
		/// last, and its setter replaces data with the sample for that type, here "12345678" again.
		/// </summary>
		public BarcodeControl()
		{
			InitializeComponent();

			this.data = "12345678";
            this.Font = new System.Drawing.Font(new FontFamily("Times New Roman"), 12);
			this.BackColor = System.Drawing.Color.White;
			this.ForeColor = System.Drawing.Color.Black;
			this.TextAlignment = TextAlignmentEnum.Center;
			this.TextLocation=TextLocationEnum.Bottom;
			this.CheckDigit = YesNoEnum.No;
			this.ExtendedStyle= YesNoEnum.No;
			this.EANStandards = EANStandardsEnum.None;
			this.BarcodeType=BarcodeEnum.Code39;
		}
		#endregion Constructor

		#region Accessors

		[Description("Data to be encoded."), Category("Barcode"), DefaultValue("12345678")]
		public string Data
		{
			get
			{
				return this.data;
			}
			set
			{
				// Takes effect on the next paint, when DrawBarcode passes it to Barcodes.
				this.data = value;
				this.Invalidate();
			}
		}

		[Description("Barcode Symbology"), Category("Barcode"), DefaultValue(BarcodeEnum.Code39)]
		public BarcodeEnum BarcodeType
		{
			get
			{
				return this.barcodeType;
			}
			set
			{
				this.barcodeType = value;
				// Changing the symbology always drops the current data for a sample:
				// "(01)12345678" for UCCEAN and GS1DatabarExpanded and "12345678" for every other
				// type. Set Data after BarcodeType, not before.
				if (this.barcodeType == BarcodeEnum.UCCEAN || this.barcodeType == BarcodeEnum.GS1DatabarExpanded)
					this.data = "(01)12345678";
				else
				  this.data="12345678";
				this.Invalidate();
			}
		}

		[Description("The Check Digit of the data encoded."), Category("Barcode"), DefaultValue(YesNoEnum.No)]
		public YesNoEnum CheckDigit
		{
			get
			{
				return this.checkDigit;
			}
			set
			{
				// Passed to Barcodes together with the data on each draw.
				this.checkDigit = value;
				this.Invalidate();
			}
		}

		[Description("The Human Readable Text of the barcode."), Category("Barcode"), DefaultValue(YesNoEnum.Yes)]
		public YesNoEnum HumanText
		{
			get
			{
				return this.humanText;
			}
			set
			{
				// Also decides whether POSTNET, DataBar Truncated and the ITF14 bearers leave room
				// for a text row.
				this.humanText = value;
				this.Invalidate();
			}
		}

		[Description("Human Readable Text Alignment."), Category("Barcode"), DefaultValue(TextAlignmentEnum.Center)]
        public TextAlignmentEnum TextAlignment
		{
			get
			{
				return this.textAlignment;
			}
			set
			{
				this.textAlignment = value;
				this.Invalidate();
			}
		}

		[Description("Human Readable Text Location."), Category("Barcode"), DefaultValue(TextLocationEnum.Bottom)]
        public TextLocationEnum TextLocation
		{
			get
			{
				return this.textLocation;
			}
			set
			{
				// Extended-style digit groups are only drawn when this is Bottom.
				this.textLocation = value;
				this.Invalidate();
			}
		}

		[Description("Add ISBN, ISBN13 or ISSN standard text. This property only applies to EAN13 barcode."), Category("Barcode"), DefaultValue(EANStandardsEnum.None)]
		public EANStandardsEnum EANStandards
		{
			get
			{
				return this.eanStandards;
			}
			set
			{
				// Only read for EAN13 in DrawHumanText, where any value other than None adds
				// eanStr on the side opposite the main text.
				this.eanStandards = value;
				this.Invalidate();
			}
		}

		[Description("UPC EAN Extended Style."), Category("Barcode"), DefaultValue(YesNoEnum.No)]
		public YesNoEnum ExtendedStyle
		{
			get
			{
				return this.extendedStyle;
			}
			set
			{
				// Only has an effect with bottom text for EAN13, EAN8, UPCA and UPCE, where the
				// digits are drawn in groups under the bars.
				this.extendedStyle = value;
				this.Invalidate();
			}
		}

		[Description("ITF14 Bearers Bar."), Category("Barcode"), DefaultValue(BearersEnum.TopBottom)]
		public BearersEnum BearersBar
		{
			get
			{
				return this.bearersBar;
			}
			set
			{
				// Read only for ITF14. It adds extra modules to the width budget and picks which
				// bearer rectangles DrawBarcode fills.
				this.bearersBar = value;
				this.Invalidate();
			}
		}
 
		[Description("Rotate Barcode"), Category("Barcode"), DefaultValue(RotateEnum.None)]
		public RotateEnum Rotation
		{
			get
			{
				return this.rotate;
			}
			set
			{
				// The turn itself happens in HandleRotation on the next paint, where the control
				// may also change its size and place.
				this.rotate = value;
				this.Invalidate();
			}
		}


		#endregion Accessors
		
		#region Public Methods
			 
		#region SaveImage
		/// <summary>
		///  Saves the current barcode as an Image.File type can be specified.
		/// </summary>
		/// <param name="filename"></param>
		/// <param name="format"></param>
		public void SaveBarcodeAsImage(string filename, System.Drawing.Imaging.ImageFormat format)
		{
			// Renders a fresh copy of the barcode into an off-screen bitmap. For 90 and 270 the
			// bitmap takes the swapped control size until the control has turned, then the
			// swapped unrotated size kept in oRect.
			Bitmap theBitMap = null;
			if (this.rotate == RotateEnum.Angle90 || this.rotate == RotateEnum.Angle270)
				theBitMap = fromRotated == 1 ? new Bitmap(oRect.Height, oRect.Width) : new Bitmap(this.Height, this.Width);
			else
				theBitMap = new Bitmap(this.Width,this.Height);
			Graphics gp = Graphics.FromImage(theBitMap);
			// HandleRotation gets the control's current pixel size. At 90 or 270 after a paint it
			// returns oRect instead, so DrawBarcode still draws in the unrotated size.
			Rectangle tempRect = this.HandleRotation(gp, new Rectangle(0, 0, this.Width, this.Height));
			this.DrawBarcode(gp, tempRect);

			// For JPEG the encoder at index 1 of the installed list is used with Quality 100; any
			// other format is saved with the format's default encoder.
			if (format == System.Drawing.Imaging.ImageFormat.Jpeg)
			{
				System.Drawing.Imaging.ImageCodecInfo[] iciencoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
				long quality = 100; // Highest quality 

				System.Drawing.Imaging.EncoderParameters encoderpar = new System.Drawing.Imaging.EncoderParameters();

				System.Drawing.Imaging.EncoderParameter epar = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
				encoderpar.Param[0] = epar;

				// The Graphics is released before Save, and the bitmap only after it.
				gp.Dispose();
				theBitMap.Save(filename, iciencoders[1], encoderpar);  
			}
			else
			{
				gp.Dispose();
				theBitMap.Save(filename, format);
			}
			theBitMap.Dispose();
		}
		#endregion SaveImage

		/// <summary>
		///  Saves the barcode as an image of the given size. File type can be specified.
		/// </summary>
		/// <param name="filename"></param>
		/// <param name="format"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		public void SaveBarcodeAsImage(string filename, System.Drawing.Imaging.ImageFormat format, int width, int height)
		{
			// Same as the overload above, but with a given pixel size instead of the control's
			// size. Width and height swap for 90 and 270, and for the drawing the given size stands
			// in for the unrotated bounds, so the control keeps its own size and place.
			Bitmap theBitMap=null;
			// Keep the control's rotation state so it can be put back right after drawing.
			Rectangle controlRect = oRect;
			int controlRotated = fromRotated;
			if (this.rotate == RotateEnum.Angle90 || this.rotate == RotateEnum.Angle270)
			{
				theBitMap = new Bitmap(height, width);
				// Posing as already turned with these bounds makes HandleRotation skip resizing
				// the control and return the given size to DrawBarcode.
				oRect = new Rectangle(Left, Top, width, height);
				fromRotated = 1;
			}
			else
				theBitMap = new Bitmap(width, height);

			Graphics gp = Graphics.FromImage(theBitMap);
			Rectangle tempRect = HandleRotation(gp, new Rectangle(0, 0, width, height));
			DrawBarcode(gp, tempRect);
			// Restored before saving, because HandleRotation leaves fromRotated at 1 for 90 or 270
			// and a later paint must see the control's real state.
			oRect = controlRect;
			fromRotated = controlRotated;

			if (format == System.Drawing.Imaging.ImageFormat.Jpeg)
			{
				System.Drawing.Imaging.ImageCodecInfo[] iciencoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
				long quality = 100; // Highest quality 

				System.Drawing.Imaging.EncoderParameters encoderpar = new System.Drawing.Imaging.EncoderParameters();

				System.Drawing.Imaging.EncoderParameter epar = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
				encoderpar.Param[0] = epar;

				gp.Dispose();
				theBitMap.Save(filename, iciencoders[1], encoderpar);
			}
			else
			{
				gp.Dispose();
				theBitMap.Save(filename, format);
			}
			theBitMap.Dispose();
		}
		/// <summary>
		///  Returns the barcode as PNG image bytes.
		/// </summary>
		/// <returns></returns>
		public byte[] GetPNGImage()
		{
			// Same drawing as the first SaveBarcodeAsImage overload, encoded as PNG into memory;
			// ToArray copies the bytes out before the stream is closed.
			MemoryStream ms = new MemoryStream();
			Bitmap theBitMap=null;
			if (this.rotate == RotateEnum.Angle90 || this.rotate == RotateEnum.Angle270)
				theBitMap = fromRotated == 1 ? new Bitmap(oRect.Height, oRect.Width) : new Bitmap(this.Height, this.Width);
			else
				theBitMap = new Bitmap(this.Width, this.Height);
			Graphics gp = Graphics.FromImage(theBitMap);
			Rectangle tempRect = this.HandleRotation(gp, new Rectangle(0, 0, this.Width, this.Height));
			DrawBarcode(gp,tempRect);


			gp.Dispose();
			theBitMap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
			theBitMap.Dispose();
			byte[] returnValue = ms.ToArray();
			ms.Close();
			return returnValue;

		}
		#endregion Public Methods

		/// <summary>
		///  Renders the barcode, according to description and rotation.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
        {
			base.OnPaint(e);
			// The whole client area is the barcode area, even when only a part of it is
			// repainted. HandleRotation may also resize and move the control during the paint.
			Rectangle tempRect = this.HandleRotation(e.Graphics, this.ClientRectangle);
            this.DrawBarcode(e.Graphics, tempRect);
        }

		#region Rendering

		/// <summary>
		/// Rotate the whole Usercontrol
		/// </summary>
		/// <param name="gp">Where to render</param>
		/// <param name="clrect">What area is covered</param>
		/// <returns>The size of the rotated Usercontrol</returns>
		public Rectangle HandleRotation(Graphics gp, Rectangle clrect)
		{
			// Only on the first call after a switch to 90 or 270: save the unrotated bounds and
			// swap width and height, moving the control so its centre stays put. Example: a 198×50
			// control at (100,100) becomes 50×198 at (174,26).
			if (this.fromRotated == 0)
			{ 
				if (this.rotate == RotateEnum.Angle90 || this.rotate == RotateEnum.Angle270)
				{	
					oRect = new Rectangle(Left,Top,clrect.Width,clrect.Height);
					Size = new Size(clrect.Height,clrect.Width);
					Left += ((oRect.Width - oRect.Height) / 2);
					Top -= ((oRect.Width-oRect.Height)/2);
				}
			}
			// The matrix values are in twips (1440 per inch), the unit DrawBarcode draws in, hence
			// the ×1440/Dpi conversions from pixels.
			if (this.rotate == RotateEnum.Angle90)
			{	
				//store PageUnit and PageScale;
				StoreAndSetUnits(gp);

				//Rotate and translate
				System.Drawing.Drawing2D.Matrix rotationMatrix = new System.Drawing.Drawing2D.Matrix();
				// With H and W the unrotated height and width, turning 90° about (0,H) and then
				// moving up by H sends the top-left (0,0) to (H,0) and the top-right (W,0) to
				// (H,W). The W×H drawing thus fills the turned H×W control.
				rotationMatrix.RotateAt(90,new PointF(0,
					(float)(0D + ((double)oRect.Height) * 1440 / gp.DpiY)));
				rotationMatrix.Translate(0,(float)(0D - ((double)oRect.Height) * 1440 / gp.DpiY),MatrixOrder.Append);
				gp.Transform = rotationMatrix;

				RestoreUnits(gp);
				
				// Marks the control as turned, so later calls skip the resize above.
				this.fromRotated = 1;
				
				// Only the width and height of the returned rectangle matter, because DrawBarcode
				// and DrawHumanText draw from (0,0).
				return oRect;
			}
			else if (this.rotate == RotateEnum.Angle270)
			{
				//store PageUnit and PageScale;
				StoreAndSetUnits(gp);

				//Rotate and translate
				System.Drawing.Drawing2D.Matrix rotationMatrix = new System.Drawing.Drawing2D.Matrix();
				// Turning 270° about (0,H) and then moving by (H, W−H) sends the top-left (0,0) to
				// (0,W) and the top-right (W,0) to (0,0), so the drawing runs upward along the
				// left edge.
				rotationMatrix.RotateAt(270,new PointF(0,
					(float)(0D + ((double)oRect.Height) * 1440 / gp.DpiY)));
				rotationMatrix.Translate((float)(0D + (double)(oRect.Height) * 1440 / gp.DpiY),
					(float)(0D + ((double)oRect.Width) * 1440 / gp.DpiX - ((double)oRect.Height) * 1440 / gp.DpiY),
					MatrixOrder.Append);
				gp.Transform = rotationMatrix;

				RestoreUnits(gp);
				this.fromRotated = 1;
				return oRect;
			}
			else if (this.fromRotated == 1)
			{
				Size = new Size(oRect.Width, oRect.Height);
				Left = oRect.Left;
				Top = oRect.Top;

				if (rotate == RotateEnum.Angle180)
				{
					//store PageUnit and PageScale;
					StoreAndSetUnits(gp);

					//Rotate and translate
					System.Drawing.Drawing2D.Matrix rotationMatrix = new System.Drawing.Drawing2D.Matrix();
					// Turning 180° about (0,H) and moving by (W,−H) sends (0,0) to (W,H), so the
					// drawing is upside down within the same W×H area.
					rotationMatrix.RotateAt(180,new PointF(0,
						(float)(0D + ((double)oRect.Height) * 1440 / gp.DpiY)));
					rotationMatrix.Translate((float)(0D + (double)(oRect.Width) * 1440 / gp.DpiX),
						(float)(0D - ((double)oRect.Height) * 1440 / gp.DpiY),MatrixOrder.Append);
					gp.Transform = rotationMatrix;
					this.RestoreUnits(gp);
				}
				this.fromRotated = 0;
				return oRect;
			}
			else if (rotate == RotateEnum.Angle180)
			{
				//store PageUnit and PageScale;
				StoreAndSetUnits(gp);
				//Rotate and translate
				System.Drawing.Drawing2D.Matrix rotationMatrix = new System.Drawing.Drawing2D.Matrix();
				rotationMatrix.RotateAt(180,new PointF(0,
					(float)(0D + ((double)clrect.Height) * 1440 / gp.DpiY)));
				rotationMatrix.Translate((float)(0D + (double)(clrect.Width) * 1440 / gp.DpiX),
					(float)(0D - ((double)clrect.Height) * 1440 / gp.DpiY),MatrixOrder.Append);
				gp.Transform = rotationMatrix;
				RestoreUnits(gp);
			}

			// For None nothing is turned and the Graphics transform is left as it was.
			this.fromRotated = 0;
			return clrect;
		}

		/// <summary>
		/// Points at scale 0.05 make one page unit 1/20 point, which is 1/1440 inch (a twip). Every
		/// coordinate in the drawing methods is in these units.
		/// </summary>
		private void StoreAndSetUnits(Graphics gp)
		{
			//store PageUnit and PageScale;
			this.existingPageScale = gp.PageScale;
			this.existingPageUnit = gp.PageUnit;

			//Set the new PageUnit and the new PageScale;
			gp.PageUnit = GraphicsUnit.Point;
			gp.PageScale = .05f;
		}

		/// <summary>
		/// Puts back the values saved by the last StoreAndSetUnits; calls must pair up in that
		/// order.
		/// </summary>
		private void RestoreUnits(Graphics gp)
		{
			gp.PageScale = this.existingPageScale;
			gp.PageUnit = this.existingPageUnit;
		}

		/// <summary>
		/// Mono's libgdiplus ignores PageScale and measures text in pixels. There DrawBarcode
		/// draws in pixels with the world transform scaled to 1/1440 inch, and text is measured
		/// and drawn with the font enlarged by the same factor.
		/// </summary>
		private static readonly bool pageScaleIgnored = System.Type.GetType("Mono.Runtime") != null;

		/// <summary>
		/// Outside Mono the page scale already enlarges the font. Under Mono a new font is made
		/// with the size in twips: 12 pt at 96 dpi gives 12 × 1440 / 96 = 180.
		/// </summary>
		private Font TwipsFont(Graphics gp)
		{
			if (!pageScaleIgnored)
				return this.Font;
			return new Font(this.Font.FontFamily, this.Font.SizeInPoints * 1440f / gp.DpiY, this.Font.Style);
		}

		/// <summary>
		///  Renders the barcode.
		/// </summary>
		/// <param name="gp"></param>
		/// <param name="clrect"></param>
		public void DrawBarcode(Graphics gp, Rectangle clrect)
		{
			string tempdata="";
			string tempHumanText="";
			string tempEanText="";
			float barWidth=0;
            //flush the previous barcode
			StoreAndSetUnits(gp);
			// Under Mono, draw in pixels and append a Dpi/1440 scale after any rotation, so twip
			// coordinates still land on the right pixels; the scale is undone at the end.
			if (pageScaleIgnored)
			{
				gp.PageUnit = GraphicsUnit.Pixel;
				gp.ScaleTransform(gp.DpiX / 1440f, gp.DpiY / 1440f, MatrixOrder.Append);
			}

            // Clears the whole area in twips: 198 px at 96 dpi is 198 × 1440 / 96 = 2970 twips
            // wide.
            gp.FillRectangle(new SolidBrush(this.BackColor), new Rectangle(0, 0, (int)((double)clrect.Width * 1440 / gp.DpiX),
                (int)((double)clrect.Height * 1440 / gp.DpiY)));

		   // A fresh encoder on every draw. EncodedData is the element pattern read by the
		   // branches below; HumanText and EANText are the strings for DrawHumanText.
		   Barcodes barCode = new Barcodes();

           barCode.BarcodeType = barcodeType;
           barCode.CheckDigit = checkDigit;
           barCode.EANStandards = eanStandards;
           barCode.Data = data;
           barCode.encode();
            
            tempdata = barCode.EncodedData;
            tempHumanText = barCode.HumanText;
            tempEanText = barCode.EANText;


			int i;
			double barPos = 0D;
			float skipHeight;
			Brush MyBrush = null;

			int numberOfBars=0;
			
            if (this.barcodeType == BarcodeEnum.GS1Databar14 || this.barcodeType == BarcodeEnum.GS1DatabarTruncated || this.barcodeType == BarcodeEnum.GS1DatabarLimited || this.barcodeType == BarcodeEnum.GS1DatabarExpanded)
            {
                for (i = 0; i < tempdata.Length; i++)
                {
                    if (tempdata[i] == 'A' || tempdata[i] == 'a')
                        numberOfBars += 1;
                    if (tempdata[i] == 'B' || tempdata[i] == 'b')
                        numberOfBars += 2;
                    if (tempdata[i] == 'C' || tempdata[i] == 'c')
                        numberOfBars += 3;
                    if (tempdata[i] == 'D' || tempdata[i] == 'd')
                        numberOfBars += 4;
                    if (tempdata[i] == 'E' || tempdata[i] == 'e')
                        numberOfBars += 5;
                    if (tempdata[i] == 'F' || tempdata[i] == 'f')
                        numberOfBars += 6;
                    if (tempdata[i] == 'G' || tempdata[i] == 'g')
                        numberOfBars += 7;
                    if (tempdata[i] == 'H' || tempdata[i] == 'h')
                        numberOfBars += 8;
                    if (tempdata[i] == 'I' || tempdata[i] == 'i')
                        numberOfBars += 9;
                }
                // Example: 2970 twips over 96 modules gives 30.9375 twips; the floor of 1 keeps
                // elements visible on narrow controls.
                barWidth = (float)(clrect.Width * 1440 / gp.DpiX / numberOfBars);
                if (barWidth < 1) barWidth = 1;
                barPos = 0D;
                skipHeight = (float)(clrect.Height * 1440 / gp.DpiY);

                if (this.barcodeType == BarcodeEnum.GS1DatabarTruncated)
                {
                    int fontHeight = 0;

                    if (this.HumanText == YesNoEnum.Yes)
                    {
                        fontHeight = this.Font.Height;
                    }
                    // Truncated resizes the area to 13 module widths high plus the font height in
                    // pixels, and the bars to 13 module widths plus half that font height in
                    // twips.
                    clrect = new Rectangle(0, 0, (int)(barWidth / 1440 * gp.DpiX * numberOfBars), (int)(13 * (barWidth * gp.DpiX / 1440) + fontHeight));
                    skipHeight = (float)(13 * barWidth + fontHeight * 1440 / gp.DpiX / 2);
                }

                MyBrush = null;
                for (i = 0; i < tempdata.Length; i++)
                {
                    int elementWidth = 0;
                    // Check whether brush is black or white
                    if (tempdata[i] == 'A' || tempdata[i] == 'B' || tempdata[i] == 'C' || tempdata[i] == 'D'
                        || tempdata[i] == 'E' || tempdata[i] == 'F' || tempdata[i] == 'G' || tempdata[i] == 'H'
                        || tempdata[i] == 'I')
                        MyBrush = new SolidBrush(this.ForeColor);
                    else
                        MyBrush = new SolidBrush(this.BackColor);

                    // Widths use the truncated module width, so at 30.9375 a 'C' is 30 × 3 = 90
                    // twips and the pattern can end short of the right edge.
                    if (tempdata[i] == 'a' || tempdata[i] == 'A')
                        elementWidth = (int)barWidth;
                    if (tempdata[i] == 'b' || tempdata[i] == 'B')
                        elementWidth = (int)barWidth * 2;
                    if (tempdata[i] == 'c' || tempdata[i] == 'C')
                        elementWidth = (int)barWidth * 3;
                    if (tempdata[i] == 'd' || tempdata[i] == 'D')
                        elementWidth = (int)barWidth * 4;
                    if (tempdata[i] == 'e' || tempdata[i] == 'E')
                        elementWidth = (int)barWidth * 5;
                    if (tempdata[i] == 'f' || tempdata[i] == 'F')
                        elementWidth = (int)barWidth * 6;
                    if (tempdata[i] == 'g' || tempdata[i] == 'G')
                        elementWidth = (int)barWidth * 7;
                    if (tempdata[i] == 'h' || tempdata[i] == 'H')
                        elementWidth = (int)barWidth * 8;
                    if (tempdata[i] == 'i' || tempdata[i] == 'I')
                        elementWidth = (int)barWidth * 9;
                    gp.FillRectangle(MyBrush,
                       new Rectangle((int)barPos, 0, elementWidth, (int)skipHeight));
                    MyBrush.Dispose();
                    barPos += elementWidth;
                }
            }
            else if (this.barcodeType == BarcodeEnum.POSTNET)
            {
                // Width comes from the text length: five elements per character at 0.02 plus 0.026
                // inch each, plus 0.066 inch. Example: 5 characters at 96 dpi give (0.5 + 0.65 +
                // 0.066) × 96 = 116 px.
                int tempWidth = (int)(((tempHumanText.Length * 5) * 0.02 + (tempHumanText.Length * 5) * 0.026 + 0.040 + 0.026) * gp.DpiX);
                int tempHeight = 0;
                int fontHeight = 0;
                int textHeight = 0;
                if (this.HumanText == YesNoEnum.Yes)
                {
                    fontHeight = this.Font.Height;
                    if (this.TextLocation == TextLocationEnum.Top)
                        textHeight = fontHeight;
                }
                // One eighth of an inch for the bars plus one font row when text is shown;
                // textHeight pushes the short bars down when the text is on top.
                tempHeight = (int)(0.125 * gp.DpiY) + fontHeight;

                // At 90 and 270 the control keeps its turned size and the bars go in oRect.
                if (this.rotate != RotateEnum.Angle90 && this.rotate != RotateEnum.Angle270)
                {
                    // The control resizes itself to fit, and the given rectangle is replaced so
                    // the bars use the new size.
                    clrect = new Rectangle(0, 0, tempWidth, tempHeight);
                    this.SetClientSizeCore(tempWidth, tempHeight);
                }
                // 28.8 twips is 0.02 inch; spaces are 1.3 times that, 37.44, cut to 37 twips.
                barWidth = 28.8f;
                barPos = 0;
                skipHeight = (float)(clrect.Height * 1440 / gp.DpiY);
                // The bar height leaves out the font row. 'b' fills the full skipHeight, while 'i'
                // fills only the lowest 40% of barHeight, below any top text.
                float barHeight = skipHeight - (float)(fontHeight * 1440D / gp.DpiY);
                for (int TempCount = 0; TempCount < tempdata.Length; TempCount++)
                {
                    if (tempdata[TempCount] == 'b')
                    {
                        gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle((int)barPos, 0, (int)barWidth, (int)skipHeight));
                        barPos += (int)barWidth;
                    }
                    if (tempdata[TempCount] == 'i')
                    {
                        gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle((int)barPos, (int)((textHeight * 1440D / gp.DpiY) + (0.6 * barHeight)), (int)barWidth, (int)(0.4 * barHeight)));
                        barPos += (int)barWidth;
                    }
                    else if (tempdata[TempCount] == 's')
                    {
                        gp.FillRectangle(new SolidBrush(this.BackColor), new Rectangle((int)barPos, 0, (int)(barWidth * 1.3), (int)skipHeight));
                        barPos += (int)(barWidth * 1.3);
                    }
                }
            }
            else if (this.barcodeType == BarcodeEnum.Code128Auto || this.barcodeType == BarcodeEnum.Code128A || this.barcodeType == BarcodeEnum.Code128B || this.barcodeType == BarcodeEnum.Code128C || this.barcodeType==BarcodeEnum.Code93
				|| this.barcodeType == BarcodeEnum.EAN13 || this.barcodeType == BarcodeEnum.EAN8
				|| this.barcodeType == BarcodeEnum.EXT2 || this.barcodeType == BarcodeEnum.EXT5
				|| this.barcodeType == BarcodeEnum.ModifiedPlessy|| this.barcodeType == BarcodeEnum.UCCEAN
				|| this.barcodeType== BarcodeEnum.UPCA || this.barcodeType== BarcodeEnum.UPCE
				|| this.barcodeType== BarcodeEnum.Industrial2of5)
			{
				float textWidth=0;
				float textHeight=0;
				float remWidth=0;

				// For EAN13, EAN8, UPCA and UPCE, extended style with bottom text reserves the
				// first digit's width on the left (none for EAN8). UPCA and UPCE reserve the same
				// width on the right, and the bars are shortened by half a character height.
				if (this.ExtendedStyle == YesNoEnum.Yes && this.TextLocation==TextLocationEnum.Bottom)
				{
					if (this.BarcodeType == BarcodeEnum.EAN13 || this.BarcodeType == BarcodeEnum.EAN8 || this.BarcodeType == BarcodeEnum.UPCA || this.BarcodeType == BarcodeEnum.UPCE)
					{
						char firstChar='0';
						if (tempHumanText!=null && tempHumanText!="")
							firstChar=tempHumanText[0];

						if (this.BarcodeType == BarcodeEnum.EAN8)
							textWidth=(0);
						else
							textWidth= gp.MeasureString(firstChar.ToString(), TwipsFont(gp)).Width;

						if (this.BarcodeType == BarcodeEnum.UPCA || this.BarcodeType == BarcodeEnum.UPCE)
							remWidth=textWidth;
						textHeight=(gp.MeasureString(firstChar.ToString(), TwipsFont(gp)).Height/2);
					}
				}

				// Here each pattern character is one module, 'b' a bar and 'w' a space. Example:
				// 2970 twips, UPCA with 180 twips reserved on each side, and a 95-character
				// pattern give (2970 − 360) / 95 ≈ 27.5 twips.
				barWidth = (float) (((double)clrect.Width * 1440 / gp.DpiX-textWidth-remWidth) / tempdata.Length);
				// Saved before the clamp, for DrawExtendedText.
				this.skipBarWidth = barWidth;
				if (barWidth < 1) barWidth = 1;

				// Bars start after the reserved first-digit width.
				barPos=textWidth;
				skipHeight = (float)(clrect.Height * 1440 / gp.DpiY-textHeight);

				for (i = 0; i < tempdata.Length; i++)
				{
					if (tempdata[i] == 'b')
					{
						gp.FillRectangle(new SolidBrush(this.ForeColor),
							new Rectangle((int)barPos, 0, (int)barWidth, (int)skipHeight));
						barPos += (int)barWidth;
					}
					else if (tempdata[i] == 'w')
					{
						gp.FillRectangle(new SolidBrush(this.BackColor),
							new Rectangle((int)barPos, 0, (int)barWidth, (int)skipHeight));
						barPos += (int)barWidth;
					}
				}
			}
			else if (this.barcodeType == BarcodeEnum.Code39 || this.barcodeType == BarcodeEnum.Code39ASCII 
				|| this.barcodeType == BarcodeEnum.CodeCodabar || this.barcodeType == BarcodeEnum.I2of5
				|| this.barcodeType == BarcodeEnum.ITF14)
			{
				// Here 't' is a one-module element and 'w' a three-module one. Elements alternate
				// bar and space, starting with a bar, so the letters carry width only.
				for (i = 0; i < tempdata.Length; i++)
				{
					if (tempdata[i] == 't')
					{
						numberOfBars += 1;
					}
					else if (tempdata[i] == 'w')
					{
						numberOfBars += 3;
					}
				}
				// ITF14 adds 20 modules for top/bottom bearers or 26 for a full frame; the start
				// offset below puts 10 or 13 of them on the left.
				if (this.barcodeType == BarcodeEnum.ITF14)
				{
					if (this.BearersBar == BearersEnum.TopBottom)
					{
						numberOfBars += 20;
					}
					else if (this.BearersBar == BearersEnum.Rectangle)
					{
						numberOfBars += (20 + 3 + 3);
					}
				}

				// Example: 45 't' and 20 'w' make 105 modules, 125 with TopBottom. Then 2970 twips
				// gives 23.76 twips per module, and bars start at 10 × 23 = 230 twips.
				barWidth = (float) (((double)clrect.Width * 1440 / gp.DpiX / numberOfBars));
				
				if (barWidth < 1) barWidth = 1;

				barPos = 0;
				if (this.barcodeType == BarcodeEnum.ITF14 )
				{
					if (this.BearersBar == BearersEnum.TopBottom)
					{					
						barPos += 10 * (int)barWidth;
					}
					else if (this.BearersBar == BearersEnum.Rectangle)
					{					
						barPos += 13 * (int)barWidth;
					}
				}

				
				// Toggles after every element, so colour depends only on position, not on the
				// letter.
				int iBackground = 0;
				for (i = 0; i < tempdata.Length; i++)
				{
					if (iBackground == 0)
						MyBrush = new SolidBrush(this.ForeColor);
					else
						MyBrush = new SolidBrush(this.BackColor);

					if (tempdata[i] == 't')
					{
						gp.FillRectangle(MyBrush,
							new Rectangle((int)barPos, 0, (int)barWidth, (int)(clrect.Height * 1440 / gp.DpiY)));
						barPos += (int)barWidth;
					}
					else if (tempdata[i] == 'w')
					{
						gp.FillRectangle(MyBrush,
							new Rectangle((int)barPos, 0, (3 * (int)barWidth), (int)(clrect.Height * 1440 / gp.DpiY)));
						barPos += (3 * (int)barWidth);
					}
					if (iBackground == 0) iBackground = 1;
					else iBackground = 0;
				}
			}

			// Text comes before the ITF14 bearers, so its background strip cannot cover them.
			this.DrawHumanText(gp,clrect, tempHumanText, tempEanText);				
				
			// Bearers are 3 module widths thick and sit at the edges of the whole area, but stay
			// clear of the text row when human text is shown.
			if (this.BarcodeType == BarcodeEnum.ITF14)
			{
				int bearerWidth;
				
				if (this.BearersBar == BearersEnum.TopBottom)
				{
					bearerWidth=(3 * (int)barWidth);

					// With text below: one bar at the top edge and one just above the text row, or
					// at the bottom edge when no text is shown.
					if (this.TextLocation == TextLocationEnum.Bottom)
					{
						// 2 parallel lines at bottom
						gp.FillRectangle(new SolidBrush(this.ForeColor),
							new Rectangle(0, 0, (int)(clrect.Width*1440/gp.DpiX), bearerWidth));
                        if (this.humanText == YesNoEnum.Yes)
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor),
                                new Rectangle(0, (int)(clrect.Height * 1440 / gp.DpiY) - (int)(this.Font.Height * 1440D / gp.DpiY) - bearerWidth, (int)(clrect.Width*1440/gp.DpiX), bearerWidth));
                        }
                        else
                        {
						    gp.FillRectangle(new SolidBrush(this.ForeColor),
							    new Rectangle(0, (int)((clrect.Height * 1440 / gp.DpiY))-bearerWidth, (int)(clrect.Width*1440/gp.DpiX), bearerWidth));
                        }
					}
					else // top text, 2 bars are on top and bottom of barcode
					{
						//If humantext is not visible then no need to adjust below lines from top.
						if (this.humanText == YesNoEnum.Yes)
						{
							gp.FillRectangle(new SolidBrush(this.ForeColor),
								new Rectangle(0, (int)(this.Font.Height * 1440 / gp.DpiY), (int)(clrect.Width*1440/gp.DpiX), bearerWidth));
						}
						else
						{
							gp.FillRectangle(new SolidBrush(this.ForeColor),
								new Rectangle(0, 0, (int)(clrect.Width*1440/gp.DpiX), bearerWidth));
						}
						gp.FillRectangle(new SolidBrush(this.ForeColor),
							new Rectangle(0, (int)((clrect.Height * 1440 / gp.DpiY))-bearerWidth, (int)(clrect.Width*1440/gp.DpiX), bearerWidth));
					}
				}
				else
				{
					// Frame: vertical bars at the left and right edges plus top and bottom bars,
					// each stopping at the text row when text is shown.
					bearerWidth =3 * (int)barWidth;

					if (this.TextLocation == TextLocationEnum.Bottom)
					{
						// Rectangle at bottom
						if (this.humanText == YesNoEnum.Yes)
						{
							gp.FillRectangle(new SolidBrush(this.ForeColor),
								new Rectangle(0, 0, bearerWidth, (int)(clrect.Height *1440 / gp.DpiY)-(int)(this.Font.Height * 1440 / gp.DpiY)));
						}
						else
						{
							gp.FillRectangle(new SolidBrush(this.ForeColor),
								new Rectangle(0, 0, bearerWidth, (int)(clrect.Height * 1440 / gp.DpiY)));
						}
						if (this.humanText == YesNoEnum.Yes)
						{
							gp.FillRectangle(new SolidBrush(this.ForeColor),
								new Rectangle((int)(clrect.Width*1440/gp.DpiX)-bearerWidth, 0, bearerWidth, (int)(clrect.Height*1440/gp.DpiY)-(int)(this.Font.Height * 1440 / gp.DpiY)));
						}
						else
						{
							gp.FillRectangle(new SolidBrush(this.ForeColor),
								new Rectangle((int)(clrect.Width*1440/gp.DpiX)-bearerWidth, 0, bearerWidth, (int)(clrect.Height*1440/gp.DpiY)));
						}
						//top and bottom lines
						gp.FillRectangle(new SolidBrush(this.ForeColor),
							new Rectangle(0, 0, (int)(clrect.Width*1440/gp.DpiX), bearerWidth));
						if (this.humanText == YesNoEnum.Yes)
						{
							gp.FillRectangle(new SolidBrush(this.ForeColor),
								new Rectangle(0, (int)((clrect.Height * 1440 / gp.DpiY))-(int)(this.Font.Height * 1440 / gp.DpiY)-bearerWidth, (int)(clrect.Width*1440/gp.DpiX), bearerWidth));
						}
						else
						{
							gp.FillRectangle(new SolidBrush(this.ForeColor),
								new Rectangle(0, (int)((clrect.Height * 1440 / gp.DpiY))-bearerWidth, (int)(clrect.Width*1440/gp.DpiX), bearerWidth));
						}
					}
					else
					{
						// Left and right rectangle at top.
						if (this.humanText == YesNoEnum.Yes)
						{
							gp.FillRectangle(new SolidBrush(this.ForeColor),
								new Rectangle(0, (int)(this.Font.Height * 1440 / gp.DpiY), bearerWidth, (int)(clrect.Height * 1440 / gp.DpiY)-(int)(this.Font.Height * 1440 / gp.DpiY)));
						}
						else
						{
							gp.FillRectangle(new SolidBrush(this.ForeColor),
								new Rectangle(0, 0, bearerWidth, (int)(clrect.Height * 1440 / gp.DpiY)));
						}
						if (this.humanText == YesNoEnum.Yes)
						{
							gp.FillRectangle(new SolidBrush(this.ForeColor),
								new Rectangle((int)(clrect.Width*1440/gp.DpiX)-bearerWidth,(int)(this.Font.Height * 1440 / gp.DpiY) , bearerWidth, (int)(clrect.Height*1440/gp.DpiY)-(int)(this.Font.Height * 1440 / gp.DpiY)));
						}
						else
						{
							gp.FillRectangle(new SolidBrush(this.ForeColor),
								new Rectangle((int)(clrect.Width*1440/gp.DpiX)-bearerWidth, 0, bearerWidth, (int)(clrect.Height*1440/gp.DpiY)));
						}
						if (this.humanText == YesNoEnum.Yes)
						{
							gp.FillRectangle(new SolidBrush(this.ForeColor),
								new Rectangle(0, (int)(this.Font.Height * 1440 / gp.DpiY), (int)(clrect.Width*1440/gp.DpiX), bearerWidth));
						}
						else
						{
							gp.FillRectangle(new SolidBrush(this.ForeColor),
								new Rectangle(0, 0, (int)(clrect.Width*1440/gp.DpiX), bearerWidth));
						}

						gp.FillRectangle(new SolidBrush(this.ForeColor),
							new Rectangle(0, (int)((clrect.Height * 1440 / gp.DpiY))-bearerWidth, (int)(clrect.Width*1440/gp.DpiX), bearerWidth));
					}
				}
			}
			// Appends the inverse of the Mono pixel scale, leaving the rotation transform as
			// HandleRotation set it.
			if (pageScaleIgnored)
				gp.ScaleTransform(1440f / gp.DpiX, 1440f / gp.DpiY, MatrixOrder.Append);
			RestoreUnits(gp);
		}
		
		/// <summary>
		/// Places HumanText by TextAlignment in a strip one font height tall at the top or bottom.
		/// The strip is cleared first, so bars under it vanish; for EAN13 with a standard set,
		/// EANText goes in the opposite strip.
		/// </summary>
		private void DrawHumanText(Graphics gp, Rectangle clrect, string humanTextStr, string eanStr)
		{
			Font myFont = TwipsFont(gp);
			Brush backgroundBrush = new SolidBrush(this.BackColor);

			Brush foregroundBrush = new SolidBrush(this.ForeColor);

			float textWidth;
			textWidth= gp.MeasureString(humanTextStr, myFont).Width;

			int tempWidth=(int) (clrect.Width * 1440 / gp.DpiX);
			// The strip height uses the control's font height in pixels converted to twips, not
			// the measured text: a 19 px height at 96 dpi gives 19 × 15 = 285 twips.
			int textHeight2=(int) (this.Font.Height *  1440 / gp.DpiY);

			int textX = 0;
			int textY = 0;

			if (this.TextAlignment == TextAlignmentEnum.Left)
			{
			    textX = 0;
			}
            else if (this.TextAlignment == TextAlignmentEnum.Center)
            {
                // Example: 2970 twips wide with 1200-twip text gives x = 885; text wider than the
                // area gives a negative x.
                textX = (int)((tempWidth - textWidth) / 2);
            }
            else if (this.TextAlignment == TextAlignmentEnum.Right)
            {
                textX =(int)(tempWidth - textWidth);
            }


			if (this.TextLocation == TextLocationEnum.Bottom)
			{
				textY = (int)((clrect.Height * 1440 / gp.DpiY) - (textHeight2));
			}
			else if (this.TextLocation == TextLocationEnum.Top)
			{
				textY = 0;
			}

			// Nothing is drawn when text is off or the string is null or empty; the standard text
			// is skipped along with it.
			if (this.HumanText == YesNoEnum.Yes && humanTextStr != null && humanTextStr != "")
			{
				if (this.ExtendedStyle == YesNoEnum.Yes && this.TextLocation == TextLocationEnum.Bottom)
				{
					if (this.BarcodeType == BarcodeEnum.EAN13 || this.BarcodeType == BarcodeEnum.EAN8 || this.BarcodeType == BarcodeEnum.UPCA || this.BarcodeType == BarcodeEnum.UPCE)
					{
						// Extended style places each digit itself, so alignment is ignored.
						textX=(0);
					
						this.DrawExtendedText(gp, humanTextStr, myFont, backgroundBrush, foregroundBrush, textHeight2, 
							textX, textY);
					}
					else
					{
						gp.FillRectangle(backgroundBrush, new Rectangle(0, textY, tempWidth, textHeight2));
						gp.DrawString(humanTextStr, myFont, foregroundBrush, new RectangleF(textX, textY, tempWidth, textHeight2));
					}
				}
				else
				{
					gp.FillRectangle(backgroundBrush, new Rectangle(0, textY, tempWidth, textHeight2));
					gp.DrawString(humanTextStr, myFont, foregroundBrush, new RectangleF(textX, textY, tempWidth, textHeight2));
				}
				// For EAN13 with ISBN, ISBN13 or ISSN, the standard text goes on the opposite side.
				if (this.BarcodeType == BarcodeEnum.EAN13 && this.EANStandards != EANStandardsEnum.None)
				{
					 textWidth = gp.MeasureString(eanStr, myFont).Width;

					if (this.TextAlignment == TextAlignmentEnum.Left)
					{
						textX = 0;
					}
                    else if (this.TextAlignment == TextAlignmentEnum.Center)
                    {
                        textX = (int)((tempWidth - textWidth) / 2);
                    }
                    else if (this.TextAlignment == TextAlignmentEnum.Right)
                    {
                        textX = (int)(tempWidth - textWidth);
                    }


					// Opposite side: top when the main text is at the bottom, bottom when it is at
					// the top.
					if (this.TextLocation == TextLocationEnum.Bottom)
					{
						textY = 0;
					}
					else if (this.TextLocation == TextLocationEnum.Top)
					{
						textY = (int)(clrect.Height * 1440 / gp.DpiY - textHeight2);
					}

					gp.FillRectangle(backgroundBrush, new Rectangle(0, textY, tempWidth, textHeight2));
					gp.DrawString(eanStr, myFont, foregroundBrush, new RectangleF(textX, textY, tempWidth, textHeight2));
				}
			}
			backgroundBrush.Dispose();
			foregroundBrush.Dispose();
		}
		
		/// <summary>
		/// Draws EAN/UPC digits in groups under the bars, using skipBarWidth from the same
		/// DrawBarcode call as the module width. Each group gets a background fill that shortens
		/// the bars beneath it, while modules outside the fills keep full height. humanTextStr must
		/// hold at least 13 characters for EAN13, 12 for UPCA and 8 for UPCE or EAN8, or Substring
		/// throws.
		/// </summary>
		private void DrawExtendedText(Graphics gp, 
			string humanTextStr, 
			Font textFont, 
			Brush backgroundBrush, 
			Brush foregroundBrush, 
			int textHeight, 
			int textX, 
			int textY)
		{
			float extraStringLength;
			int i;
			
			float currentWidth ;
			int tempi;
										
			float firstExtraStringLength;
            //UPCA
			int j;

			float firstExtraStringLength1;
			float extraStringLength1;
            //UPCE
			float firstExtraStringLength2;
			float extraStringLength2;
			int l;
			
			int m;
			
			if (this.BarcodeType == BarcodeEnum.EAN13)
			{
				// The leading digit goes in the space reserved left of the bars, measured the same
				// way DrawBarcode measured it.
				firstExtraStringLength = gp.MeasureString(humanTextStr[0].ToString(), textFont).Width;
				gp.FillRectangle(backgroundBrush, new Rectangle(0, textY, (int)firstExtraStringLength, textHeight));
				gp.DrawString(humanTextStr[0].ToString(), textFont, foregroundBrush,
					new RectangleF(textX, textY, firstExtraStringLength, textHeight));
				// A 6-digit group spans 42 modules, so each digit gets 7: with skipBarWidth 27.5,
				// the cast gives 27 and a slot of 189 twips.
				extraStringLength = (float)((int)this.skipBarWidth*42/6D);

				//first 6 bars
				gp.FillRectangle(backgroundBrush,
					new Rectangle((int)(firstExtraStringLength+(int)this.skipBarWidth*3), textY, (int)this.skipBarWidth*42, textHeight));
				// Digits start 3 modules into the bars and are centred by half the slot less the
				// first digit's width, which is used as every digit's width.
				for (i = 0; i < 6; i++)
				{
					gp.DrawString(humanTextStr.Substring(i + 1, 1), textFont, foregroundBrush,
						new RectangleF(textX + firstExtraStringLength + (int)this.skipBarWidth*3 + i * extraStringLength + (int)((extraStringLength - firstExtraStringLength) / 2D), textY, extraStringLength, textHeight));
				}

				//second 6 bars
				gp.FillRectangle(backgroundBrush,
					new Rectangle((int)(firstExtraStringLength+(int)this.skipBarWidth*3+(int)this.skipBarWidth*47), textY, (int)this.skipBarWidth*42, textHeight));
				// The second group starts 47 modules later: 42 for the first group plus 5 between
				// the groups.
				for (tempi = 0; tempi < 6; tempi++)
				{
					gp.DrawString(humanTextStr.Substring(tempi + 7, 1), textFont, foregroundBrush,
						new RectangleF(textX + firstExtraStringLength + (int)this.skipBarWidth*3 + (int)this.skipBarWidth*47 + tempi * extraStringLength + (int)((extraStringLength - firstExtraStringLength) / 2D), textY, extraStringLength, textHeight));
				}

			}
			else if (this.BarcodeType == BarcodeEnum.UPCA)
			{
				firstExtraStringLength1 = gp.MeasureString(humanTextStr[0].ToString(), textFont).Width;
				gp.FillRectangle(backgroundBrush,
					new Rectangle(0, textY, (int)firstExtraStringLength1, textHeight));
				gp.DrawString(humanTextStr[0].ToString(), textFont, foregroundBrush,
					new RectangleF(textX, textY, firstExtraStringLength1, textHeight));
				// Each 5-digit group spans 35 modules (7 per digit); the first starts 10 modules
				// into the bars and the second 40 modules after that.
				extraStringLength1 = (float)((int)this.skipBarWidth*35D/5);

				//first 5 bars
				gp.FillRectangle(backgroundBrush,
					new Rectangle((int)(firstExtraStringLength1+(int)this.skipBarWidth*10), textY, (int)this.skipBarWidth*35, textHeight));
				for (j = 0; j < 5; j++)
				{
					gp.DrawString(humanTextStr.Substring(j + 1, 1), textFont, foregroundBrush,
						new RectangleF(textX + firstExtraStringLength1 + (int)this.skipBarWidth*10 + j * extraStringLength1 + (int)((extraStringLength1 - firstExtraStringLength1) / 2D), textY, extraStringLength1, textHeight));
				}

				//second 5 bars
				gp.FillRectangle(backgroundBrush,
					new Rectangle((int)(firstExtraStringLength1+(int)this.skipBarWidth*10+(int)this.skipBarWidth*40), textY, (int)this.skipBarWidth*35, textHeight));
				for (tempi = 0; tempi < 5; tempi++)
				{
					gp.DrawString(humanTextStr.Substring(tempi + 6, 1), textFont, foregroundBrush,
						new RectangleF(textX + firstExtraStringLength1 + (int)this.skipBarWidth*10 + (int)this.skipBarWidth*40 + tempi * extraStringLength1 + (int)((extraStringLength1 - firstExtraStringLength1) / 2D), textY, extraStringLength1, textHeight));
				}
				// The last digit goes in the right-hand space DrawBarcode reserved, 10 + 35 + 5 +
				// 35 + 10 = 95 modules past the first digit's space.
				gp.FillRectangle(backgroundBrush,
					new Rectangle((int)(firstExtraStringLength1+(int)this.skipBarWidth*10+(int)this.skipBarWidth*85), textY, (int)firstExtraStringLength1, textHeight));
				gp.DrawString(humanTextStr.Substring(11, 1), textFont, foregroundBrush,
					new RectangleF(textX + firstExtraStringLength1 + (int)this.skipBarWidth*10 + (int)this.skipBarWidth*85, textY, firstExtraStringLength1, textHeight));
			}
				
			else if (this.BarcodeType == BarcodeEnum.UPCE)
			{
				firstExtraStringLength2 = (gp.MeasureString(humanTextStr[0].ToString(), textFont).Width);
				gp.FillRectangle(backgroundBrush,
					new Rectangle(0, textY, (int)firstExtraStringLength2, textHeight));
				gp.DrawString(humanTextStr[0].ToString(), textFont, foregroundBrush,
					new RectangleF(textX, textY, firstExtraStringLength2, textHeight));
				// Six digits fill 42 modules from module 3; the final character sits 48 modules
				// past that start, in the space reserved on the right.
				extraStringLength2 = (float)((int)this.skipBarWidth*42D / 6);

				//first 6 bars
				gp.FillRectangle(backgroundBrush,
					new Rectangle((int)(firstExtraStringLength2+(int)this.skipBarWidth*3), textY, (int)this.skipBarWidth*42, textHeight));
				for (l = 0; l < 6; l++)
				{
					gp.DrawString(humanTextStr.Substring(l + 1, 1), textFont, foregroundBrush,
						new RectangleF(textX + firstExtraStringLength2 + (int)this.skipBarWidth*3 + l * extraStringLength2 + (int)((extraStringLength2 - firstExtraStringLength2) / 2D), textY, extraStringLength2, textHeight));
				}
				gp.FillRectangle(backgroundBrush,
					new Rectangle((int)(firstExtraStringLength2+(int)this.skipBarWidth*3+(int)this.skipBarWidth*48), textY, (int)firstExtraStringLength2, textHeight));
				gp.DrawString(humanTextStr.Substring(7, 1), textFont, foregroundBrush,
					new RectangleF(textX + firstExtraStringLength2 + (int)this.skipBarWidth*3 + (int)this.skipBarWidth*48, textY, firstExtraStringLength2, textHeight));
			}
			else if (this.BarcodeType == BarcodeEnum.EAN8)
			{
				// EAN8 has no leading digit and no reserved space. Digits 0–3 fill 28 modules from
				// module 3 and digits 4–7 start 33 modules later; the first character's width is
				// used for centring.
				currentWidth = (gp.MeasureString(humanTextStr[0].ToString(), textFont).Width);
				extraStringLength = (float)((int)this.skipBarWidth*28D/4);
				  							
				gp.FillRectangle(backgroundBrush,
					new Rectangle((int)this.skipBarWidth*3, textY, (int)skipBarWidth*28, textHeight));
				for (m = 0; m < 4; m++)
				{
					gp.DrawString(humanTextStr.Substring(m, 1), textFont, foregroundBrush,
						new RectangleF(textX + (int)this.skipBarWidth*3 + m * extraStringLength + (int)((extraStringLength - currentWidth) / 2D), textY, extraStringLength, textHeight));
				}
				gp.FillRectangle(backgroundBrush,
					new Rectangle((int)this.skipBarWidth*3+(int)this.skipBarWidth*33, textY, (int)skipBarWidth*28, textHeight));
				for (m = 0; m < 4; m++)
				{
					gp.DrawString(humanTextStr.Substring(m + 4, 1), textFont, foregroundBrush,
						new RectangleF(textX + (int)this.skipBarWidth*3 + (int)this.skipBarWidth*33 + m * extraStringLength + (int)((extraStringLength - currentWidth) / 2D), textY, extraStringLength, textHeight));
				}
			}
		}
		#endregion Rendering		
	}
}
