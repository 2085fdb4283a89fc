/*
 * Draws one-dimensional barcodes onto any Graphics, either in the control's paint handler or into
 * bitmaps for saving. Each entry point first calls HandleRotation. It may resize and move the
 * control, records the unrotated bounds in oRect and fromRotated, and leaves a world transform on
 * the Graphics. DrawBarcode then switches the page to twips and has a Barcodes object encode the
 * data into a pattern string. It turns each pattern letter into a filled rectangle and calls
 * DrawHumanText for the caption. skipBarWidth carries the module width from DrawBarcode to
 * DrawExtendedText, and existingPageUnit and existingPageScale hold a single saved unit state, so
 * each StoreAndSetUnits needs its RestoreUnits before the next one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using System.Text;
using Net.DrameVex.Barcode;
using static Net.DrameVex.Barcode.Barcodes;

namespace Net.DrameVex
{	
	/// <summary>
	/// Windows Forms control that draws a barcode. Drawing happens in twips (1/1440 inch), so pixel
	/// sizes are converted with px * 1440 / dpi; at 96 dpi, 200 px is 3000 twips. While Rotation is
	/// not None, every barcode setter except Rotation is ignored, and resizing is undone once a 90/270
	/// draw has saved the unrotated bounds.
	/// </summary>
	public class BarcodeControl : UserControl
	{
        /// <summary>
        /// Data handed to the encoder on each draw; the BarcodeType setter overwrites it with a
        /// sample value.
        /// </summary>
        string data;
        BarcodeEnum barcodeType;
        YesNoEnum checkDigit, humanText;
        TextAlignmentEnum textAlignment;
        TextLocationEnum textLocation;
        EANStandardsEnum eanStandards;
        YesNoEnum extendedStyle;
        BearersEnum bearersBar;
        RotateEnum rotate;
        /// <summary>
        /// Module width in twips. At 0, DrawBarcode derives the width from the drawing area; a
        /// positive value fixes it, and DrawBarcode then resizes the control to fit the bars.
        /// </summary>
        double minBarWidth;
        /// <summary>
        /// 1 after HandleRotation has drawn at 90 or 270 degrees and oRect holds the unrotated
        /// bounds, 0 otherwise. HandleRotation reads it to resize the control only on the first
        /// rotated draw and to restore the control on the way back.
        /// </summary>
        int fromRotated;
        /// <summary>
        /// Position of the control and its unrotated client size, captured on the first 90/270
        /// draw. The image savers, OnResize and the return to an unrotated state all size
        /// themselves from it.
        /// </summary>
        Rectangle oRect;
        double barWidthRatio;
        /// <summary>
        /// ITF14 quiet zone, counted in thin-bar widths on each side; an ITF14 draw reads 0 as 10.
        /// </summary>
        int qzone;
        /// <summary>
        /// Module width in twips from the Code 128 family branch, taken before the 1-twip floor.
        /// DrawExtendedText reads it to line the digit boxes up with the bar groups.
        /// </summary>
        float skipBarWidth;
        /// <summary>
        /// Page unit and scale saved by StoreAndSetUnits for RestoreUnits. There is a single slot,
        /// so a second StoreAndSetUnits before the matching RestoreUnits loses the first saved
        /// state.
        /// </summary>
        GraphicsUnit existingPageUnit;
        float existingPageScale;
        private IContainer components;

		public BarcodeControl ()
		{
			// The designer setup runs first so its default size is in place; the property setters
			// below take effect only while rotate is RotateEnum.None.
			this.InitializeComponent();

            // This value does not last: setting BarcodeType below resets data to the sample for
            // the chosen type.
            data = "12345678";
            this.Font = new Font(new FontFamily("Times New Roman"), 12);
			this.BackColor = Color.White;
			this.ForeColor = Color.Black;
            TextAlignment = TextAlignmentEnum.Center;
			TextLocation = TextLocationEnum.Bottom;            
            CheckDigit = YesNoEnum.No;
            ExtendedStyle = YesNoEnum.No;
            EANStandards = EANStandardsEnum.None;
            BarcodeType = BarcodeEnum.Code39;
            fromRotated = 0;
            // Assigned to the field directly, within the property's accepted range of 2 to 3.
            barWidthRatio = 3;
		}

        [DefaultValue("12345678")]
        [Category("Barcode"), Description("Data to be encoded.")]
        public string Data
        {
            get { return data; }
            // Any string, including null or empty, is stored as is; whether it can be encoded is
            // left to the encoder at draw time.
            set 
            {
                if (rotate == RotateEnum.None)
                {
                    data = value;
                    this.Invalidate();
                }
            }
        }

        [Description("Barcode Symbology")]
        [DefaultValue(BarcodeEnum.Code39)]
        [Category("Barcode")]
        public BarcodeEnum BarcodeType
        {
            get { return barcodeType; }
            // Changing the symbology replaces data with a sample: "(01)12345678" for UCCEAN and
            // GS1DatabarExpanded, "12345678" for the rest. Code that sets both properties has to
            // set BarcodeType first, or its Data is lost.
            set
            {
                if (rotate == RotateEnum.None)
                {
                    barcodeType = value;
                    if (barcodeType == BarcodeEnum.UCCEAN ||
                        barcodeType == BarcodeEnum.GS1DatabarExpanded)
                        data = "(01)12345678";
                    else
                        data = "12345678";
                    this.Invalidate();
                }
            }
        }

        [Category("Barcode")]
        [DefaultValue(YesNoEnum.No), Description("The Check Digit of the data encoded.")]
        public YesNoEnum CheckDigit
        {
            get { return checkDigit; }
            // Passed to the encoder on each draw; nothing else here reads it.
            set
            {
                if (rotate == RotateEnum.None)
                {
                    checkDigit = value;
                    this.Invalidate();
                }
            }
        }

        [Description("The Human Readable Text of the barcode."),
        Category("Barcode"),
        DefaultValue(YesNoEnum.Yes)]
        public YesNoEnum HumanText
        {
            get { return humanText; }
            // With No, no caption is drawn. POSTNET, GS1 DataBar Truncated and the ITF14 bearers
            // also read it to decide whether to keep a text band.
            set
            {
                if (rotate == RotateEnum.None)
                {
                    humanText = value;
                    this.Invalidate();
                }
            }
        }
               
        [Description("Human Readable Text Alignment."),
        Category("Barcode"),
        DefaultValue(TextAlignmentEnum.Center)]
        public TextAlignmentEnum TextAlignment
        {
            get { return textAlignment; }
            // Read by DrawHumanText only for the plain caption and the EAN standard text; the
            // extended EAN/UPC layout places digits by module positions instead.
            set
            {
                if (rotate == RotateEnum.None)
                {
                    textAlignment = value;
                    this.Invalidate();
                }
            }
        }

        [Description("Human Readable Text Location."),
        DefaultValue(TextLocationEnum.Bottom),
        Category("Barcode")]
        public TextLocationEnum TextLocation
        {
            get { return textLocation; }
            // Bottom is the only location where ExtendedStyle has an effect. With Top, the ITF14
            // bearers and POSTNET short bars move down by the text height.
            set
            {
                if (rotate == RotateEnum.None)
                {
                    textLocation = value;
                    this.Invalidate();
                }
            }
        }

        [Category("Barcode"), Description("Add ISBN, ISBN13 or ISSN standard text. This property only applies to EAN13 barcode.")]
        [DefaultValue(EANStandardsEnum.None)]
        public EANStandardsEnum EANStandards
        {
            // Passed to the encoder, which returns the extra text in EANText. DrawHumanText prints
            // it only for EAN13 with HumanText on, on the edge opposite the main caption.
            set
            {
                if (rotate == RotateEnum.None)
                {
                    eanStandards = value;
                    this.Invalidate();
                }
            }
            get { return eanStandards; }
        }

        [DefaultValue(YesNoEnum.No)]
        [Category("Barcode"), Description("UPC EAN Extended Style.")]
        public YesNoEnum ExtendedStyle
        {
            get { return extendedStyle; }
            // Takes effect only for EAN13, EAN8, UPCA and UPCE with text at the bottom.
            // DrawBarcode then reserves room for the outside digits and shortens the bars, and
            // DrawExtendedText splits the digits into groups.
            set
            {
                if (rotate == RotateEnum.None)
                {
                    extendedStyle = value;
                    this.Invalidate();
                }
            }
        }


        [DefaultValue(BearersEnum.TopBottom)]
        [Category("Barcode"),
        Description("ITF14 Bearers Bar.")]
        public BearersEnum BearersBar
        {
            get { return bearersBar; }
            // Read only for ITF14. TopBottom draws horizontal bearers above and below the bars;
            // Rectangle adds vertical ones and widens each quiet zone by barWidthRatio thin
            // widths.
            set
            {
                if (rotate == RotateEnum.None)
                {
                    bearersBar = value;
                    this.Invalidate();
                }
            }
        }

        [Description("Rotate Barcode. Once a barcode is rotated, resizing and setting of other barcode properties are disallowed.")]
        [Category("Barcode")]
        [DefaultValue(RotateEnum.None)]
        public RotateEnum Rotation
        {
            set
            {
                rotate = value;
                this.Invalidate();
            }
            get { return rotate; }
        }

        [DefaultValue(0d), Category("Barcode"),
        Description("Minimum Bar Width in Twips. 1 twip = 1/1400 inch. A typical value to start with is 35. If set to 0, the minimum bar width will be automatically calculated based on the bounding box.")]
        public double MinBarWidth
        {
            get { return minBarWidth; }
            // Values outside 0 to 1000 fall back to 0, the automatic width. For example, 35 stays
            // 35 twips, about 2.3 px at 96 dpi (35 * 96 / 1440), while -5 or 2000 become 0.
            set
            {
                if (rotate == RotateEnum.None)
                {
                    if (value >= 0 && value <= 1000)
                        minBarWidth = value;
                    else
                        minBarWidth = 0;

                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DefaultValue(0)]
        [Category("Barcode"), Description("FromRotated.")]
        public int FromRotated
        {
            get { return fromRotated; }
            set { fromRotated = value; }
        }

        [Browsable(false)]
        [DefaultValue(0)]
        [Category("Barcode"), Description("OldRect")]
        public Rectangle OldRect
        {
            get { return oRect; }
            set { oRect = value; }
        }

        [DefaultValue(3d)]
        [Category("Barcode"),
        Description("Thick to Thin Bar Ratio. A value from 2.0 to 3.0. This property only applies to the Code 39, Code 39 ASCII, Codabar, I2OF5 and ITF14 barcodes.")]
        public double BarWidthRatio
        {
            get { return barWidthRatio; }
            // Out-of-range values are reset to 3 rather than clamped: 2.5 is kept, while 1.5 and
            // 3.5 both become 3.
            set
            {
                if (rotate == RotateEnum.None)
                {
                    if (value >= 2 && value <= 3)
                        barWidthRatio = value;
                    else
                        barWidthRatio = 3;

                    this.Invalidate();
                }
            }
        }

        [DefaultValue(0), Category("Barcode"), Description("ITF14 Barcode Quiet Zone. Values from 10 to 15 are allowed.")]
        public int ITFQuietZone
        {
            set
            {
                if (rotate == RotateEnum.None)
                {
                    if (value >= 10 && value <= 15)
                        qzone = value;
                    else
                        qzone = 10;

                    this.Invalidate();
                }
            }
            get { return qzone; }
        }

        /// <summary>
        /// Renders the barcode into a new bitmap and saves it to filename. At 90/270 the bitmap
        /// takes the swapped control size before the control has turned, and the swapped
        /// unrotated bounds (oRect) once it has.
        /// </summary>
        public void SaveBarcodeAsImage(string filename, ImageFormat format)
        {
            Bitmap img = null;

            if (rotate == RotateEnum.Angle90 || rotate == RotateEnum.Angle270)
                img = fromRotated == 1 ? new Bitmap(oRect.Height, oRect.Width) : new Bitmap(this.Height, this.Width);
            else
                img = new Bitmap(this.Width, this.Height);

            System.Drawing.Graphics gp = System.Drawing.Graphics.FromImage(img);
            // HandleRotation runs here exactly as in a paint: with a fresh 90/270 rotation it also
            // resizes and moves the control, saves oRect and sets fromRotated. DrawBarcode uses
            // only the rectangle's size and always draws from the origin.
            Rectangle rect = HandleRotation(gp, new Rectangle(0, 0, this.Width, this.Height));
            DrawBarcode(gp, rect);
            // Jpeg output is saved with a quality parameter of 100 through the encoder at index 1
            // of the installed encoder list; every other format uses the default encoder settings.
            if (format == ImageFormat.Jpeg)
            {
                ImageCodecInfo[] codecInfos = ImageCodecInfo.GetImageEncoders();
                long qualityValue = 100;
                EncoderParameters encoderParams = new EncoderParameters();
                EncoderParameter encoderParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qualityValue);
                encoderParams.Param[0] = encoderParam;

                gp.Dispose();
                img.Save(filename, codecInfos[1], encoderParams);
            }
            else
            {
                gp.Dispose();
                img.Save(filename, format);
            }
            img.Dispose();
        }

        /// <summary>
        /// Saves the barcode with a white margin of bLeft, bRight, bTop and bBottom pixels. The
        /// barcode is drawn into its own bitmap as in SaveBarcodeAsImage, then copied pixel by
        /// pixel into a larger white bitmap at offset (bLeft, bTop). A 200 x 50 control with
        /// margins 10, 10, 5, 5 yields a 220 x 60 image. The margin is white whatever BackColor is.
        /// </summary>
        public void SaveBarcodeAsImageWithBoundaries(string filename, ImageFormat format, 
            int bLeft, int bRight, int bTop, int bBottom)
        {
            Bitmap img = null;

            if (rotate == RotateEnum.Angle90 || rotate == RotateEnum.Angle270)
                img = fromRotated == 1 ? new Bitmap(oRect.Height, oRect.Width) : new Bitmap(this.Height, this.Width);
            else
                img = new Bitmap(this.Width, this.Height);

            Graphics gp = Graphics.FromImage(img);
            // The offset in this rectangle does not move the drawing, since DrawBarcode uses only
            // its width and height; the margin comes from the copy below.
            Rectangle rect = HandleRotation(gp, new Rectangle(bLeft, bTop, this.Width, this.Height));
            DrawBarcode(gp, rect);

            Bitmap img1 = new Bitmap(this.Width + bLeft + bRight, this.Height + bTop + bBottom);
            Graphics gp1 = Graphics.FromImage(img1);
            gp1.FillRectangle(Brushes.White, new Rectangle(0, 0, img1.Width, img1.Height));
            gp1.Dispose();
            // One GetPixel and one SetPixel per source pixel, 10000 of each for a 200 x 50
            // control, so the cost grows with the area.
            for (int i = 0; i < img.Width; i++)
            {
                for (int j = 0; j < img.Height; j++)
                {
                    img1.SetPixel(i + bLeft, j + bTop, img.GetPixel(i, j));
                }
            }

            if (format == ImageFormat.Jpeg)
            {                
                ImageCodecInfo[] codecInfos = ImageCodecInfo.GetImageEncoders();
                long qualityValue = 100;
                EncoderParameters encoderParams = new EncoderParameters();
                EncoderParameter encoderParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qualityValue);
                encoderParams.Param[0] = encoderParam;

                gp.Dispose();
                img1.Save(filename, codecInfos[1], encoderParams);
            }
            else
            {
                gp.Dispose();
                img1.Save(filename, format);
            }
            img.Dispose();
            img1.Dispose();
        }
        
        /// <summary>
        /// Renders the barcode as SaveBarcodeAsImage does, with the same HandleRotation side
        /// effects on the control, and returns the PNG bytes instead of writing a file.
        /// </summary>
        public byte[] GetPNGImage()
        {
            MemoryStream ms = new MemoryStream();
            byte[] buf;
            Bitmap img = null;

            if (rotate == RotateEnum.Angle90 || rotate == RotateEnum.Angle270)
                img = fromRotated == 1 ? new Bitmap(oRect.Height, oRect.Width) : new Bitmap(this.Height, this.Width);
            else
                img = new Bitmap(this.Width, this.Height);

            System.Drawing.Graphics gp = System.Drawing.Graphics.FromImage(img);
            Rectangle rect = HandleRotation(gp, new Rectangle(0, 0, this.Width, this.Height));
            DrawBarcode(gp, rect);

            gp.Dispose();
            img.Save(ms, ImageFormat.Png);
            img.Dispose();
            // ToArray copies the stream contents, so the returned array stays valid after the
            // stream is closed.
            buf = ms.ToArray();
            ms.Close();

            return buf;
        }

        /// <summary>
        /// While rotated, any resize is undone: the client size is set back from oRect, swapped for
        /// 90/270. Until a 90/270 draw has saved oRect there is nothing to set back, and the resize
        /// stands.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (rotate == RotateEnum.None || oRect.IsEmpty)
            {
                // Only this branch lets the base class run, so Resize handlers are notified only
                // while unrotated or before oRect has been captured.
                base.OnResize(e);
                return;
            }
            else if ((rotate == RotateEnum.Angle90) || (rotate == RotateEnum.Angle270))
                this.ClientSize = new Size(oRect.Height, oRect.Width);
            else
                this.ClientSize = new Size(oRect.Width, oRect.Height);
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            System.Drawing.Graphics g = e.Graphics;
            // The whole client area is the drawing area, even when only a part of it is repainted,
            // unless a rotation replaces it with the saved bounds.
            Rectangle clrect = HandleRotation(g, this.ClientRectangle);
            // The Graphics still carries HandleRotation's world transform, and DrawBarcode's twip
            // coordinates pass through it.
            DrawBarcode(g, clrect); 
        }

        /// <summary>
        /// Prepares gp for a draw and returns the rectangle whose size DrawBarcode should fill. On
        /// the first draw at 90 or 270 degrees it saves the control's position and unrotated client
        /// size in oRect, swaps the control's width and height about its centre, and sets
        /// fromRotated. It sets a world transform whose offsets are in twips, so the transform
        /// lines up only while DrawBarcode has twips in effect. Returning to None or 180 from a
        /// 90/270 state restores the control from oRect, clears fromRotated and invalidates for a
        /// repaint.
        /// </summary>
        public Rectangle HandleRotation(System.Drawing.Graphics gp, Rectangle clrect)
        {
            // rotate from none to rotated state
            if (fromRotated == 0)
            {
                if ((rotate == RotateEnum.Angle90) || (rotate == RotateEnum.Angle270))
                {
                    // oRect keeps the control's current Left and Top with the unrotated client
                    // size; for a 200 x 50 control at (100, 100) it is (100, 100, 200, 50).
                    oRect = new Rectangle(this.Left, this.Top, clrect.Width, clrect.Height);
                    this.Size = new Size(clrect.Height, clrect.Width);
                    // Shifting by half the size difference keeps the centre in place. With 200 x
                    // 50 at (100, 100), (200 - 50) / 2 = 75 moves the control to (175, 25) at 50 x
                    // 200, and its centre stays at (200, 125).
                    this.Left += ((oRect.Width - oRect.Height) / 2);
                    this.Top -= ((oRect.Width - oRect.Height) / 2);
                    // Size includes any border, so ClientSize is set as well to make the client
                    // area itself the swapped size.
                    this.ClientSize = new Size(clrect.Height, clrect.Width);
                }
            }

            if (rotate == RotateEnum.Angle90)
            {
                // Units are switched and restored around building the transform. The offsets
                // themselves are twips (oRect height * 1440 / dpi) and only line up once
                // DrawBarcode sets twips again.
                StoreAndSetUnits(gp);

                Matrix mt90 = new Matrix();

                // Rotating 90 degrees about (0, H) and then shifting up by H, with H the unrotated
                // height in twips, maps a drawing point (x, y) to (H - y, x). At 96 dpi a 200 x 50
                // px barcode has H = 750, so its top-left corner lands at (750, 0), the top-right
                // of the 50 x 200 control.
                mt90.RotateAt(90, new PointF(
                    0, (float)(0 + oRect.Height * 1440d / gp.DpiY)));
                mt90.Translate(0, (float)(0 - oRect.Height * 1440d / gp.DpiY),
                    MatrixOrder.Append);

                gp.Transform = mt90;

                RestoreUnits(gp); 
                
                // Later draws skip the resize above and reuse oRect.
                fromRotated = 1;
                return oRect;
            }
            else if (rotate == RotateEnum.Angle270)
            {
                StoreAndSetUnits(gp);
                
                Matrix mt270 = new Matrix();

                // Rotating 270 degrees about (0, H) and then shifting by (H, W - H), with W the
                // unrotated width in twips, maps (x, y) to (y, W - x). With W = 3000 and H = 750,
                // the top-left corner goes to (0, 3000), the bottom-left of the rotated control.
                mt270.RotateAt(270, new PointF(
                    0, (float)(0 + oRect.Height * 1440d / gp.DpiY)));
                mt270.Translate((float)(0 + oRect.Height * 1440d / gp.DpiY),
                    (float)(0 + oRect.Width * 1440d / gp.DpiX - oRect.Height * 1440d / gp.DpiY),
                    MatrixOrder.Append);

                gp.Transform = mt270;

                RestoreUnits(gp); 
                
                fromRotated = 1;
                return oRect;
            }
            else
            {
                if (fromRotated == 1)
                {
                    // Leaving a 90/270 state: the control gets back the size and position saved in
                    // oRect.
                    this.Size = new Size(oRect.Width, oRect.Height);
                    this.Left = oRect.Left;
                    this.Top = oRect.Top;

                    if (rotate == RotateEnum.Angle180)
                    {                        
                        StoreAndSetUnits(gp);

                        Matrix mt180 = new Matrix();

                        // Rotating 180 degrees about (0, H) and shifting by (W, -H) maps (x, y) to
                        // (W - x, H - y), turning the drawing upside down in place. W and H come
                        // from oRect because this draw still uses the saved size.
                        mt180.RotateAt(180, new PointF(
                            0, (float)(0 + oRect.Height * 1440d / gp.DpiY)));
                        mt180.Translate((float)(0 + oRect.Width * 1440d / gp.DpiX),
                            (float)(0 - oRect.Height * 1440d / gp.DpiY),
                            MatrixOrder.Append);
                        gp.Transform = mt180;

                        RestoreUnits(gp);     
                    }

                    fromRotated = 0;
                    // The control was just resized during a paint, so a new paint is requested; it
                    // arrives with fromRotated at 0 and the restored client rectangle.
                    this.Invalidate();
                    return oRect;
                }
                else
                {
                    if (rotate == RotateEnum.Angle180)
                    {                        
                        StoreAndSetUnits(gp);

                        Matrix mt180 = new Matrix();

                        // The same 180-degree mapping, (x, y) to (W - x, H - y), but sized from
                        // the rectangle passed in, since no saved bounds are in play.
                        mt180.RotateAt(180, new PointF(
                            0, (float)(0 + clrect.Height * 1440d / gp.DpiY)));
                        mt180.Translate((float)(0 + clrect.Width * 1440d / gp.DpiX),
                            (float)(0 - clrect.Height * 1440d / gp.DpiY),
                            MatrixOrder.Append);
                        gp.Transform = mt180;

                        RestoreUnits(gp);                         
                    }
                }

                fromRotated = 0;
                // Unrotated and 180-degree draws fill the rectangle the caller passed.
                return clrect;
            }
        }

        private void StoreAndSetUnits(System.Drawing.Graphics g)
        {
            // One page unit becomes 1/20 point, which is 1/1440 inch or one twip, so a coordinate
            // of 1440 is one inch at any dpi.
            existingPageScale = g.PageScale;
            existingPageUnit = g.PageUnit;

            g.PageUnit = GraphicsUnit.Point;
            g.PageScale = (1f / 20f);
        }

        private void RestoreUnits(System.Drawing.Graphics g)
        {
            g.PageScale = existingPageScale;
            g.PageUnit = existingPageUnit;
        }

        /// <summary>
        /// Mono's libgdiplus ignores PageScale and measures text in pixels. There DrawBarcode
        /// draws in pixels with the world transform scaled to twips, and text is measured and
        /// drawn with the font enlarged by the same factor.
        /// </summary>
        static readonly bool pageScaleIgnored = Type.GetType("Mono.Runtime") != null;

        private Font TwipsFont(System.Drawing.Graphics g)
        {
            // Outside Mono the page scale already turns font points into twips, so the control's
            // own font is used.
            if (!pageScaleIgnored)
                return this.Font;
            // On Mono the size is multiplied by 1440 / dpi to cancel the pixel-to-twips world
            // scale: 12 pt at 96 dpi becomes 180, which that scale brings back to the size of a 12
            // pt font. A new Font object is created on each call.
            return new Font(this.Font.FontFamily, this.Font.SizeInPoints * 1440f / g.DpiY, this.Font.Style);
        }

        /// <summary>
        /// Draws the barcode in twips from the origin, using only clrect's width and height. It
        /// fills the background, encodes data through Barcodes, and picks a symbology branch that
        /// turns each letter of the encoded pattern into a rectangle. It then draws the caption
        /// and, for ITF14, the bearer bars on top. With MinBarWidth above 0 the bar width is fixed
        /// and the control's width changes to fit, except at 90 or 270 degrees; otherwise the bar
        /// width is the available width divided by the pattern's module count.
        /// </summary>
        public void DrawBarcode(System.Drawing.Graphics gp, Rectangle clrect)
        {
            string encData = "";
            string humanTextStr = "";
            string eanStr = "";
            float curBarWidth = 0;

            StoreAndSetUnits(gp);
            // On Mono the page is drawn in pixels, and a dpi/1440 world scale is appended after
            // any rotation so twip coordinates still land on the right pixels: 1440 twips becomes
            // 96 px at 96 dpi.
            if (pageScaleIgnored)
            {
                gp.PageUnit = GraphicsUnit.Pixel;
                gp.ScaleTransform(gp.DpiX / 1440f, gp.DpiY / 1440f, MatrixOrder.Append);
            }

            // The background covers the full rectangle in twips; for example, 200 x 50 px at 96
            // dpi is 3000 x 750. The bars and texts below paint over it.
            gp.FillRectangle(new SolidBrush(this.BackColor), new Rectangle(0, 0,
                (int)(clrect.Width * 1440d / gp.DpiX),
                (int)(clrect.Height * 1440d / gp.DpiY)));

            // A fresh encoder is created on each draw. Its outputs are EncodedData (the bar
            // pattern), HumanText (the caption) and EANText (the EAN standard line).
            Barcodes code = new Barcodes();
            code.BarcodeType = barcodeType;
            code.CheckDigit = CheckDigit;
            code.EANStandards = EANStandards;
            code.Data = data;
            code.encode();

            encData = code.EncodedData;
            humanTextStr = code.HumanText;
            eanStr = code.EANText;
            int total;

            if (barcodeType == BarcodeEnum.GS1Databar14 ||
                barcodeType == BarcodeEnum.GS1DatabarTruncated ||
                barcodeType == BarcodeEnum.GS1DatabarLimited ||
                barcodeType == BarcodeEnum.GS1DatabarExpanded)
            {
                // In the GS1 DataBar pattern each letter is a run of 1 to 9 modules, A/a = 1
                // through I/i = 9, with upper case a bar and lower case a space. total is the
                // whole width in modules, so "Bc" counts 2 + 3 = 5. Any other character counts 0.
                total = 0;
                for (int i = 0; i < encData.Length; i++)
                {
                    if (encData[i] == 'A' || encData[i] == 'a')
                        total += 1;
                    if (encData[i] == 'B' || encData[i] == 'b')
                        total += 2;
                    if (encData[i] == 'C' || encData[i] == 'c')
                        total += 3;
                    if (encData[i] == 'D' || encData[i] == 'd')
                        total += 4;
                    if (encData[i] == 'E' || encData[i] == 'e')
                        total += 5;
                    if (encData[i] == 'F' || encData[i] == 'f')
                        total += 6;
                    if (encData[i] == 'G' || encData[i] == 'g')
                        total += 7;
                    if (encData[i] == 'H' || encData[i] == 'h')
                        total += 8;
                    if (encData[i] == 'I' || encData[i] == 'i')
                        total += 9;
                }

                // A fixed module width sets the control's width: 35 twips over 96 modules at 96
                // dpi gives 35 * 96 * 96 / 1440 = 224 px, and at 90 or 270 degrees the control is
                // left alone. Otherwise the available width is shared out: 3000 twips over 96
                // modules is 31.25 twips each.
                if (minBarWidth > 0)
                {
                    curBarWidth = (float)minBarWidth;

                    if (rotate != RotateEnum.Angle90 && rotate != RotateEnum.Angle270)
                    {
                        clrect.Width = (int)(curBarWidth * total * gp.DpiX / 1440d);
                        this.Width = clrect.Width;
                    }
                }
                else
                    curBarWidth = (float)(clrect.Width * 1440d / gp.DpiX / total);

                // A floor of one twip keeps each module drawable even in a very narrow control.
                if (curBarWidth < 1)
                    curBarWidth = 1;

                float x = 0;
                float height = (float)(clrect.Height * 1440d / gp.DpiY);

                // Truncated uses a fixed height of 13 modules plus half a text height instead of
                // the control's height. With 31.25-twip modules and an 18 px font at 96 dpi, the
                // bars are 13 * 31.25 + 18 * 1440 / 96 / 2 = 541.25 twips tall. clrect is rebuilt
                // in pixels from the same numbers, and the caption is placed from that size.
                if (barcodeType == BarcodeEnum.GS1DatabarTruncated)
                {
                    int humanTextHeight = 0;
                    if (HumanText == YesNoEnum.Yes)
                        humanTextHeight = this.Font.Height;
                    clrect = new Rectangle(0, 0, (int)(curBarWidth / 1440d * gp.DpiX * total), (int)(13 * (curBarWidth * gp.DpiX / 1440d) + humanTextHeight));
                    height = (float)(13 * curBarWidth + humanTextHeight * 1440d / gp.DpiX / 2);
                }

                SolidBrush s = null;
                for (int i = 0; i < encData.Length; i++)
                {
                    int barsOffset = 0;
                    if (encData[i] == 'A' || encData[i] == 'B' || encData[i] == 'C' || encData[i] == 'D' ||
                        encData[i] == 'E' || encData[i] == 'F' || encData[i] == 'G' || encData[i] == 'H' || encData[i] == 'I')
                        s = new SolidBrush(this.ForeColor);
                    else
                        s = new SolidBrush(this.BackColor);

                    // Runs advance by whole twips because the module width is truncated first.
                    // With 31.25, a 'C' run is 3 * 31 = 93 twips, and the pattern may end a little
                    // short of the right edge.
                    if (encData[i] == 'a' || encData[i] == 'A')
                        barsOffset = (int)curBarWidth * 1;
                    if (encData[i] == 'b' || encData[i] == 'B')
                        barsOffset = (int)curBarWidth * 2;
                    if (encData[i] == 'c' || encData[i] == 'C')
                        barsOffset = (int)curBarWidth * 3;
                    if (encData[i] == 'd' || encData[i] == 'D')
                        barsOffset = (int)curBarWidth * 4;
                    if (encData[i] == 'e' || encData[i] == 'E')
                        barsOffset = (int)curBarWidth * 5;
                    if (encData[i] == 'f' || encData[i] == 'F')
                        barsOffset = (int)curBarWidth * 6;
                    if (encData[i] == 'g' || encData[i] == 'G')
                        barsOffset = (int)curBarWidth * 7;
                    if (encData[i] == 'h' || encData[i] == 'H')
                        barsOffset = (int)curBarWidth * 8;
                    if (encData[i] == 'i' || encData[i] == 'I')
                        barsOffset = (int)curBarWidth * 9;

                    gp.FillRectangle(s, new Rectangle((int)x, 0, barsOffset, (int)height));
                    x += barsOffset;
                }
            }
            else if (barcodeType == BarcodeEnum.POSTNET)
            {
                // Width in inches: each caption character counts 5 bars of 0.02 inch and 5 gaps of
                // 0.026 inch, plus 0.066 inch. Five characters give 0.5 + 0.65 + 0.066 = 1.216
                // inch, or 116 px at 96 dpi. The height below is 1/8 inch plus the text band.
                int bcWidth = (int)(((humanTextStr.Length * 5 * 0.02 + humanTextStr.Length * 5 * 0.026 + 0.04) + 0.026) * gp.DpiX);
                int bcHeight = 0;
                int humanTextHeight = 0;
                int endSpace = 0;

                if (HumanText == YesNoEnum.Yes)
                {
                    humanTextHeight = this.Font.Height;

                    if (TextLocation == TextLocationEnum.Top)
                        endSpace = humanTextHeight;
                }

                bcHeight = (int)((0.125) * gp.DpiY) + humanTextHeight;

                // Unless the barcode is turned sideways, the client area is forced to this fixed
                // size, so POSTNET ignores both the control's size and MinBarWidth.
                if (rotate != RotateEnum.Angle90 && rotate != RotateEnum.Angle270)
                {
                    clrect = new Rectangle(0, 0, bcWidth, bcHeight);
                    this.SetClientSizeCore(bcWidth, bcHeight);
                }

                // 28.8 twips is the 0.02-inch bar above. Gaps are 1.3 times that, 37.44 truncated
                // to 37 twips, matching the 0.026-inch gap.
                curBarWidth = 28.8f;
                float x1 = 0;
                // heightInPoint is the full height in twips, and subHeight is that height without
                // the text band. 'b' bars span the full height; the text band is painted over them
                // when a caption is shown.
                float heightInPoint = clrect.Height * 1440 / gp.DpiY;
                float subHeight = heightInPoint - (float)((humanTextHeight * 1440d / gp.DpiY));

                for (int i = 0; i < encData.Length; i++)
                {
                    if (encData[i] == 'b')
                    {
                        gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle((int)x1, 0, (int)curBarWidth, (int)heightInPoint));
                        x1 += (int)curBarWidth;
                    }
                    // 'i' bars are 40% of subHeight and sit on the lower edge of the bar area,
                    // starting 60% of it down, and endSpace pushes them further down when the text
                    // is on top.
                    if (encData[i] == 'i')
                    {
                        gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(
                            (int)x1, (int)(endSpace * 1440d / gp.DpiY + 0.6 * subHeight), (int)curBarWidth, (int)(0.4 * subHeight)));
                        x1 += (int)curBarWidth;
                    }
                    else if (encData[i] == 's')
                    {
                        gp.FillRectangle(new SolidBrush(this.BackColor), new Rectangle((int)x1, 0, (int)(1.3 * curBarWidth), (int)heightInPoint));
                        x1 += (int)(1.3 * curBarWidth);
                    }
                }
            }
            else if (barcodeType == BarcodeEnum.Code128Auto ||
                barcodeType == BarcodeEnum.Code128A ||
                barcodeType == BarcodeEnum.Code128B ||
                barcodeType == BarcodeEnum.Code128C ||
                barcodeType == BarcodeEnum.Code93 ||
                barcodeType == BarcodeEnum.EAN13 ||
                barcodeType == BarcodeEnum.EAN8 ||
                barcodeType == BarcodeEnum.EXT2 ||
                barcodeType == BarcodeEnum.EXT5 ||
                barcodeType == BarcodeEnum.ModifiedPlessy ||
                barcodeType == BarcodeEnum.UCCEAN ||
                barcodeType == BarcodeEnum.UPCA ||
                barcodeType == BarcodeEnum.UPCE ||
                barcodeType == BarcodeEnum.Industrial2of5)
            {
                float additionalWidth = 0;
                float textWidth = 0;
                float descenderHeight = 0;

                // For extended style with bottom text and one of the four EAN/UPC types, room for
                // the leading digit is kept left of the bars (none for EAN8). UPCA and UPCE keep
                // the same width on the right for the trailing digit, and every bar is shortened
                // by half the text height.
                if (ExtendedStyle == YesNoEnum.Yes)
                {
                    if (TextLocation == TextLocationEnum.Bottom)
                    {
                        if (BarcodeType == BarcodeEnum.EAN13 || BarcodeType == BarcodeEnum.EAN8 ||
                            BarcodeType == BarcodeEnum.UPCA || BarcodeType == BarcodeEnum.UPCE)
                        {
                            // When the caption is empty, the width of '0' is measured instead, so
                            // a width is still available.
                            char c = '0';
                            if (humanTextStr != null && humanTextStr != "")
                                c = humanTextStr[0];

                            if (BarcodeType == BarcodeEnum.EAN8)
                                textWidth = 0;
                            else
                            {
                                SizeF s = gp.MeasureString(c.ToString(), TwipsFont(gp));
                                textWidth = s.Width;
                            }

                            if (BarcodeType == BarcodeEnum.UPCA || BarcodeType == BarcodeEnum.UPCE)
                                additionalWidth = textWidth;

                            descenderHeight = gp.MeasureString(c.ToString(), TwipsFont(gp)).Height / 2;
                        }
                    }
                }

                // A fixed module width sets the control's width to the modules plus the reserved
                // text widths. With the automatic width, 95 modules in 3000 twips with no reserved
                // text gives about 31.58 twips each.
                if (minBarWidth > 0)
                {
                    curBarWidth = (float)minBarWidth;

                    if (rotate != RotateEnum.Angle90 && rotate != RotateEnum.Angle270)
                    {
                        clrect.Width = (int)(((curBarWidth * encData.Length) + textWidth + additionalWidth) * gp.DpiX / 1440d);
                        this.Width = clrect.Width;
                    }
                }
                else
                    curBarWidth = (float)(((clrect.Width * 1440d / gp.DpiX) - textWidth - additionalWidth) / encData.Length);

                // Saved before the one-twip floor for DrawExtendedText, which truncates it to
                // whole twips as the bar loop does.
                skipBarWidth = curBarWidth;

                if (curBarWidth < 1)
                    curBarWidth = 1;

                // Bars start after the room kept for the leading digit and stop descenderHeight
                // above the bottom.
                float x = textWidth;
                float height = (clrect.Height * 1440 / gp.DpiY) - descenderHeight;

                Brush foreground = new SolidBrush(this.ForeColor);
                Brush background = new SolidBrush(this.BackColor);
                for (int i = 0; i < encData.Length; i++)
                {
                    // Each 'b' or 'w' is one module advanced by the truncated width; other
                    // characters draw nothing and take no space.
                    if (encData[i] == 'b')
                    {
                        gp.FillRectangle(foreground, new Rectangle((int)x, 0, (int)curBarWidth, (int)height));
                        x += (int)curBarWidth;
                    }
                    else if (encData[i] == 'w')
                    {
                        gp.FillRectangle(background, new Rectangle((int)x, 0, (int)curBarWidth, (int)height));
                        x += (int)curBarWidth;
                    }
                }
                foreground.Dispose();
                background.Dispose();
            }
            else if (barcodeType == BarcodeEnum.Code39 ||
                barcodeType == BarcodeEnum.Code39ASCII ||
                barcodeType == BarcodeEnum.CodeCodabar ||
                barcodeType == BarcodeEnum.I2of5 ||
                barcodeType == BarcodeEnum.ITF14)
            {
                int total1 = 0;
                int thinBarTotal = 0;
                double thickBarTotal = 0;
                double totalWidth = 0;

                if (!(barWidthRatio >= 2 && barWidthRatio <= 3))
                    barWidthRatio = 3;

                // 't' is a thin element and 'w' a wide one, bar or space alike. totalWidth adds up
                // the pattern width in thin units, with each wide element counting barWidthRatio:
                // 't', 'w', 't' at ratio 3 is 5 units.
                for (int i = 0; i < encData.Length; i++)
                {
                    if (encData[i] == 't')
                    {
                        thinBarTotal++;
                        total1++;
                    }
                    else if (encData[i] == 'w')
                    {
                        thickBarTotal += barWidthRatio;
                        total1 += 3;
                    }
                }

                // ITF14 adds a quiet zone of qzone thin units on each side, plus barWidthRatio
                // more on each side for Rectangle's vertical bearers. qzone 10 with TopBottom adds
                // 20.
                if (barcodeType == BarcodeEnum.ITF14)
                {
                    if (qzone == 0)
                        qzone = 10;

                    if (BearersBar == BearersEnum.TopBottom)
                        totalWidth += qzone + qzone;
                    else if (BearersBar == BearersEnum.Rectangle)
                        totalWidth += qzone + qzone + barWidthRatio + barWidthRatio;
                }

                totalWidth += thinBarTotal + thickBarTotal;

                // A fixed thin width sets the control's width: 20 twips over 150 units at 96 dpi
                // is 200 px. Otherwise 3000 twips over 150 units gives 20 twips per thin unit.
                if (minBarWidth > 0)
                {
                    curBarWidth = (float)minBarWidth;

                    if (rotate != RotateEnum.Angle90 && rotate != RotateEnum.Angle270)
                    {
                        clrect.Width = (int)((curBarWidth * totalWidth) * gp.DpiX / 1440);
                        this.Width = clrect.Width;
                    }
                }
                else
                    curBarWidth = (float)(clrect.Width * 1440d / gp.DpiX / totalWidth);

                if (curBarWidth < 1)
                    curBarWidth = 1;

                // barWidthRatio is always between 2 and 3 here, so the wide width is the thin
                // width times the ratio: 20 * 3 = 60 twips.
                float wideBarWidth = curBarWidth * 3;
                if (barWidthRatio >= 2 && barWidthRatio <= 3)
                    wideBarWidth = (float)(curBarWidth * barWidthRatio);

                double start = 0;

                // ITF14 bars start after the left quiet zone (and vertical bearer), counted in
                // whole-twip thin widths: 10 * 20 = 200 twips for TopBottom.
                if (barcodeType == BarcodeEnum.ITF14)
                {
                    if (BearersBar == BearersEnum.TopBottom)
                        start += qzone * (int)curBarWidth;
                    else if (BearersBar == BearersEnum.Rectangle)
                        start += (qzone + barWidthRatio) * (int)curBarWidth;
                }

                // Elements alternate bar and space, starting with a bar; the toggle flips on every
                // character of the pattern, not only on 't' and 'w'.
                int iBlack = 0;

                for (int i = 0; i < encData.Length; i++)
                {
                    SolidBrush b;

                    if (iBlack == 0)
                    {
                        b = new SolidBrush(this.ForeColor);
                    }
                    else
                    {
                        b = new SolidBrush(this.BackColor);
                    }

                    // Thin elements advance by the truncated thin width and wide ones by the
                    // unrounded wide width. All span the full height, and the text and bearers are
                    // painted over them afterwards.
                    if (encData[i] == 't')
                    {
                        gp.FillRectangle(b, new Rectangle(
                            (int)start, 0, (int)curBarWidth, (int)(clrect.Height * 1440 / gp.DpiY)));
                        start += (int)curBarWidth;
                    }
                    else if (encData[i] == 'w')
                    {
                        gp.FillRectangle(b, new Rectangle((int)start, 0, (int)wideBarWidth, (int)(clrect.Height * 1440 / gp.DpiY)));
                        start += wideBarWidth;
                    }

                    if (iBlack == 0)
                        iBlack = 1;
                    else
                        iBlack = 0;
                }
            }

            // The caption is drawn for every symbology after the bars, so its background band
            // hides the lower or upper end of the bars.
            DrawHumanText(gp, clrect, humanTextStr, eanStr);

            // ITF14 bearers are barWidthRatio thin widths thick (3 * 20 = 60 twips) and are drawn
            // last. They are placed around the text band, which is one font height in twips, the
            // same band DrawHumanText uses.
            if (BarcodeType == BarcodeEnum.ITF14)
            {
                // Horizontal bearers only, one at the top of the bar area and one at its bottom,
                // both full width; with bottom text the lower bearer sits just above the text
                // band.
                if (BearersBar == BearersEnum.TopBottom)
                {
                    int bearersBarWidth = (int)(barWidthRatio * curBarWidth);

                    if (TextLocation == TextLocationEnum.Bottom)
                    {
                        gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(0, 0,
                        (int)(clrect.Width * 1440d / gp.DpiX), bearersBarWidth));

                        if (humanText == YesNoEnum.Yes)
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(0,
                                (int)(clrect.Height * 1440 / gp.DpiY) - (int)(this.Font.Height * 1440d / gp.DpiY) - bearersBarWidth,
                                (int)(clrect.Width * 1440d / gp.DpiX), bearersBarWidth));
                        }
                        else
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(0,
                                (int)(clrect.Height * 1440 / gp.DpiY) - bearersBarWidth,
                                (int)(clrect.Width * 1440d / gp.DpiX), bearersBarWidth));
                        }
                    }
                    else
                    {
                        // With text on top, the upper bearer moves below the text band and the
                        // lower one goes at the very bottom.
                        if (humanText == YesNoEnum.Yes)
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(0,
                                (int)(this.Font.Height * 1440d / gp.DpiY),
                                (int)(clrect.Width * 1440d / gp.DpiX),
                                bearersBarWidth));
                        }
                        else
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(0, 0,
                                (int)(clrect.Width * 1440d / gp.DpiX), bearersBarWidth));
                        }

                        gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(0,
                            (int)(clrect.Height * 1440 / gp.DpiY) - bearersBarWidth,
                            (int)(clrect.Width * 1440d / gp.DpiX), bearersBarWidth));
                    }
                }
                else
                {
                    // A full frame: vertical bearers at the left and right edges plus horizontal
                    // ones. Each vertical bar is shortened to leave the text band free.
                    int bearersBarWidth = (int)(barWidthRatio * curBarWidth);

                    if (TextLocation == TextLocationEnum.Bottom)
                    {
                        if (humanText == YesNoEnum.Yes)
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(0, 0,
                            bearersBarWidth, (int)(clrect.Height * 1440d / gp.DpiY) - (int)(this.Font.Height * 1440d / gp.DpiY)));
                        }
                        else
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(0, 0,
                                bearersBarWidth, (int)(clrect.Height * 1440d / gp.DpiY)));
                        }

                        if (humanText == YesNoEnum.Yes)
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(
                                (int)(clrect.Width * 1440d / gp.DpiX) - bearersBarWidth, 0,
                                bearersBarWidth, (int)(clrect.Height * 1440d / gp.DpiY) - (int)(this.Font.Height * 1440d / gp.DpiY)));
                        }
                        else
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(
                                (int)(clrect.Width * 1440d / gp.DpiX) - bearersBarWidth, 0,
                                bearersBarWidth, (int)(clrect.Height * 1440d / gp.DpiY)));
                        }

                        gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(0, 0,
                            (int)(clrect.Width * 1440d / gp.DpiX), bearersBarWidth));

                        if (humanText == YesNoEnum.Yes)
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(
                                0,
                                (int)(clrect.Height * 1440 / gp.DpiY) - (int)(this.Font.Height * 1440d / gp.DpiY) - bearersBarWidth,
                                (int)(clrect.Width * 1440d / gp.DpiX),
                                bearersBarWidth));
                        }
                        else
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(
                                0,
                                (int)(clrect.Height * 1440 / gp.DpiY) - bearersBarWidth,
                                (int)(clrect.Width * 1440d / gp.DpiX),
                                bearersBarWidth));
                        }
                    }
                    else
                    {
                        if (humanText == YesNoEnum.Yes)
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(0,
                                (int)(this.Font.Height * 1440d / gp.DpiY),
                                bearersBarWidth,
                                (int)(clrect.Height * 1440d / gp.DpiY) - (int)(this.Font.Height * 1440d / gp.DpiY)));
                        }
                        else
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(0, 0,
                                bearersBarWidth, (int)(clrect.Height * 1440d / gp.DpiY)));
                        }

                        if (humanText == YesNoEnum.Yes)
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(
                                (int)(clrect.Width * 1440d / gp.DpiX) - bearersBarWidth,
                                (int)(this.Font.Height * 1440d / gp.DpiY),
                                bearersBarWidth,
                                (int)(clrect.Height * 1440d / gp.DpiY) - (int)(this.Font.Height * 1440d / gp.DpiY)));
                        }
                        else
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(
                                (int)(clrect.Width * 1440d / gp.DpiX) - bearersBarWidth, 0,
                                bearersBarWidth, (int)(clrect.Height * 1440d / gp.DpiY)));
                        }

                        if (humanText == YesNoEnum.Yes)
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(
                                0,
                                (int)(this.Font.Height * 1440d / gp.DpiY),
                                (int)(clrect.Width * 1440d / gp.DpiX),
                                bearersBarWidth));
                        }
                        else
                        {
                            gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(0, 0,
                            (int)(clrect.Width * 1440d / gp.DpiX), bearersBarWidth));
                        }

                        gp.FillRectangle(new SolidBrush(this.ForeColor), new Rectangle(0,
                            (int)(clrect.Height * 1440 / gp.DpiY) - bearersBarWidth,
                            (int)(clrect.Width * 1440d / gp.DpiX), bearersBarWidth));
                    }
                }
            }

            // Undoes the Mono pixel scale by appending its inverse, so the world transform returns
            // to what HandleRotation set.
            if (pageScaleIgnored)
                gp.ScaleTransform(1440f / gp.DpiX, 1440f / gp.DpiY, MatrixOrder.Append);
            // Returns the page unit and scale to those saved at the start of this draw.
            RestoreUnits(gp);
        }

        /// <summary>
        /// Lays out the caption in a band one font height tall at the top or bottom of clrect,
        /// after the bars are drawn. The band is first filled with BackColor, then the text is
        /// drawn aligned within it; the extended EAN/UPC layout is handed to DrawExtendedText
        /// instead. For EAN13 with an EAN standard, the extra text goes in a second band at the
        /// opposite edge. Nothing is drawn when HumanText is No or the caption is null or empty.
        /// </summary>
        private void DrawHumanText(Graphics gp, Rectangle clrect, string humanTextStr, string eanStr)
        {
            Font textFont = TwipsFont(gp);
            Brush background = new SolidBrush(this.BackColor);
            Brush foreground = new SolidBrush(this.ForeColor);
            float textWidth;
            int x, height;
            int textX = 0, textY = 0;

            SizeF s = gp.MeasureString(humanTextStr, textFont);
            textWidth = s.Width;

            // x is the full drawing width in twips, not a position. height is one font height in
            // twips, the band shared by the caption, bearer and text-gap calculations.
            x = (int)(clrect.Width * 1440d / gp.DpiX);
            height = (int)(this.Font.Height * 1440d / gp.DpiY);

            // Centred example: a 3000-twip width and 1000-twip text give textX = 1000, and Right
            // gives 2000. Text wider than the area gets a negative offset.
            if (TextAlignment == TextAlignmentEnum.Left)
                textX = 0;
            else if (TextAlignment == TextAlignmentEnum.Center)
                textX = (int)((x - textWidth) / 2);
            else if (TextAlignment == TextAlignmentEnum.Right)
                textX = (int)(x - textWidth);

            // A bottom band starts one font height above the bottom: 750 - 270 = 480 twips for a
            // 50 px control with an 18 px font at 96 dpi.
            if (TextLocation == TextLocationEnum.Bottom)
                textY = (int)((clrect.Height * 1440 / gp.DpiY) - height);
            else if (TextLocation == TextLocationEnum.Top)
                textY = 0;

            if (HumanText == YesNoEnum.Yes)
            {
                if (humanTextStr != null && humanTextStr != "")
                {
                    bool extendedDrawn = false;

                    if (ExtendedStyle == YesNoEnum.Yes)
                    {
                        if (TextLocation == TextLocationEnum.Bottom)
                        {
                            if (BarcodeType == BarcodeEnum.EAN13 || BarcodeType == BarcodeEnum.EAN8 ||
                                BarcodeType == BarcodeEnum.UPCA || BarcodeType == BarcodeEnum.UPCE)
                            {
                                // The extended layout positions digits by module offsets, so the
                                // alignment offset is dropped.
                                textX = 0;
                                DrawExtendedText(gp, humanTextStr, textFont,
                                    background, foreground, height, textX, textY);
                                extendedDrawn = true;
                            }
                        }
                    }

                    if (!extendedDrawn)
                    {
                        // The band covers the whole width, so bar ends beside the text are hidden
                        // as well; DrawString clips the text to the band.
                        gp.FillRectangle(background, new Rectangle(0, textY, x, height));
                        gp.DrawString(humanTextStr, textFont, foreground, 
                            new RectangleF(textX, textY, x, height));
                    }

                    // The EAN standard text goes on the edge opposite the caption: at the top when
                    // the caption is at the bottom, and at the bottom when it is at the top.
                    if (BarcodeType == BarcodeEnum.EAN13 && EANStandards != EANStandardsEnum.None)
                    {
                        textWidth = gp.MeasureString(eanStr, textFont).Width;

                        if (TextAlignment == TextAlignmentEnum.Left)
                            textX = 0;
                        else if (TextAlignment == TextAlignmentEnum.Center)
                            textX = (int)((x - textWidth) / 2);
                        else if (TextAlignment == TextAlignmentEnum.Right)
                            textX = (int)(x - textWidth);

                        if (TextLocation == TextLocationEnum.Bottom)
                            textY = 0;
                        else if (TextLocation == TextLocationEnum.Top)
                            textY = (int)((clrect.Height * 1440 / gp.DpiY) - height);

                        gp.FillRectangle(background, new Rectangle(0, textY, x, height));
                        gp.DrawString(eanStr, textFont, foreground, 
                            new RectangleF(textX, textY, x, height));
                    }
                }
            }
        }

        /// <summary>
        /// Draws EAN13, EAN8, UPCA and UPCE captions split into digit groups under the matching
        /// parts of the bar pattern. Positions are counted in modules m, the module width truncated
        /// to whole twips, from the left edge. Guard patterns are left uncovered so their bars
        /// reach further down than the others; each group gets a BackColor box, and each digit is
        /// centred in a 7-module cell. The caption must hold every indexed digit (13 for EAN13, 12
        /// for UPCA, 8 for UPCE and EAN8), or Substring throws.
        /// </summary>
        private void DrawExtendedText(Graphics gp, string humanTextStr, Font textFont,
            Brush backgroundBrush, Brush foregroundBrush, int textHeight,
            int textX, int textY)
        {
            float textWidth, textWidth1;
            int i;
            float x, spacingWidth;
            int j;

            if (BarcodeType == BarcodeEnum.EAN13)
            {
                // The leading digit goes left of the bars, in the textWidth that DrawBarcode kept
                // free. Its width also serves as the digit width when centring the digits below.
                textWidth = gp.MeasureString(humanTextStr[0].ToString(), textFont).Width;
                gp.FillRectangle(backgroundBrush, new Rectangle(
                    0, textY, (int)textWidth, textHeight));
                gp.DrawString(humanTextStr[0].ToString(), textFont,
                    foregroundBrush, new RectangleF(textX, textY, textWidth, textHeight));

                // Each left-half digit has a 7-module cell: with m = 31, 42 * 31 / 6 = 217 twips.
                // The group starts after the 3-module start guard, at textWidth + 93.
                textWidth1 = (float)(((int)skipBarWidth * 42) / 6);
                gp.FillRectangle(backgroundBrush, new Rectangle(
                    (int)(0 + textWidth + ((int)skipBarWidth * 3)), textY,
                    (int)skipBarWidth * 42, textHeight));
                for (i = 0; i < 6; i++)
                {
                    gp.DrawString(humanTextStr.Substring(i + 1, 1), textFont,
                    foregroundBrush, new RectangleF(textX + textWidth +
                    ((int)skipBarWidth * 3) + (i * textWidth1) +
                    (int)((textWidth1 - textWidth) / 2), textY, textWidth1, textHeight));
                }

                // The right group starts 47 modules after the left group's start: 42 for the six
                // digits plus the 5-module centre guard.
                gp.FillRectangle(backgroundBrush, new Rectangle(
                    (int)(0 + textWidth + ((int)skipBarWidth * 3) +
                (int)skipBarWidth * 47), textY,
                (int)skipBarWidth * 42, textHeight));
                for (i = 0; i < 6; i++)
                {
                    gp.DrawString(humanTextStr.Substring(i + 7, 1), textFont,
                    foregroundBrush, new RectangleF(textX + textWidth +
                        ((int)skipBarWidth * 3) + ((int)skipBarWidth * 47) + (i * textWidth1) +
                        (int)((textWidth1 - textWidth) / 2), textY, textWidth1, textHeight));
                }
            }
            else if (BarcodeType == BarcodeEnum.UPCA)
            {
                // x here is the width of the first digit, which sits left of the bars.
                x = gp.MeasureString(humanTextStr[0].ToString(), textFont).Width;
                gp.FillRectangle(backgroundBrush, new Rectangle(
                    0, textY, (int)x, textHeight));
                gp.DrawString(humanTextStr[0].ToString(), textFont,
                    foregroundBrush, new RectangleF(textX, textY, x, textHeight));

                // The first group starts 10 modules in, 3 for the guard plus 7 for the first
                // digit's bars, and holds 5 digits in 35 modules.
                spacingWidth = (float)(((int)skipBarWidth * 35) / 5);
                gp.FillRectangle(backgroundBrush, new Rectangle(
                    (int)(0 + x + ((int)skipBarWidth * 10)), textY,
                    (int)skipBarWidth * 35, textHeight));
                for (i = 0; i < 5; i++)
                {
                    gp.DrawString(humanTextStr.Substring(i + 1, 1), textFont,
                        foregroundBrush, new RectangleF(
                        textX +
                        x + ((int)skipBarWidth * 10) + (i * spacingWidth) +
                        (int)((spacingWidth - x) / 2), textY, spacingWidth, textHeight));
                }

                // The second group starts 40 modules after the first: 35 for its digits plus 5 for
                // the centre guard.
                gp.FillRectangle(backgroundBrush, new Rectangle(
                    (int)(0 + x + ((int)skipBarWidth * 10) + ((int)skipBarWidth * 40)), textY,
                    (int)skipBarWidth * 35, textHeight));
                for (i = 0; i < 5; i++)
                {
                    gp.DrawString(humanTextStr.Substring(i + 6, 1), textFont,
                        foregroundBrush, new RectangleF(
                        textX + x + ((int)skipBarWidth * 10) + ((int)skipBarWidth * 40) +
                        (i * spacingWidth) + (int)((spacingWidth - x) / 2), textY, spacingWidth, textHeight));
                }

                // The last digit goes right of the bars, 95 modules from their start, in the room
                // DrawBarcode kept on the right for UPCA.
                gp.FillRectangle(backgroundBrush, new Rectangle(
                    (int)(0 + x + ((int)skipBarWidth * 10) + ((int)skipBarWidth * 85)), textY,
                    (int)x, textHeight));
                gp.DrawString(humanTextStr.Substring(11, 1), textFont,
                    foregroundBrush, new RectangleF(
                    textX + x + ((int)skipBarWidth * 10) + ((int)skipBarWidth * 85), textY, x, textHeight));
            }
            else if (BarcodeType == BarcodeEnum.UPCE)
            {
                // As for EAN13, the leading digit sits left of the bars and its width is used for
                // centring.
                textWidth = gp.MeasureString(humanTextStr[0].ToString(), textFont).Width;
                gp.FillRectangle(backgroundBrush, new Rectangle(
                    0, textY, (int)textWidth, textHeight));
                gp.DrawString(humanTextStr[0].ToString(), textFont,
                    foregroundBrush, new RectangleF(textX, textY, textWidth, textHeight));

                // Six digits share 42 modules after the 3-module start guard, as in EAN13's left
                // half.
                textWidth1 = (float)(((int)skipBarWidth * 42) / 6);
                gp.FillRectangle(backgroundBrush, new Rectangle(
                    (int)(0 + textWidth + ((int)skipBarWidth * 3)), textY,
                    (int)skipBarWidth * 42, textHeight));
                for (j = 0; j < 6; j++)
                {
                    gp.DrawString(humanTextStr.Substring(j + 1, 1), textFont,
                    foregroundBrush, new RectangleF(textX + textWidth +
                    ((int)skipBarWidth * 3) + (j * textWidth1) +
                    (int)((textWidth1 - textWidth) / 2), textY, textWidth1, textHeight));
                }

                // The trailing digit sits 48 modules after the group start, past the 42 digit
                // modules and the 6-module end guard, in the room kept on the right.
                gp.FillRectangle(backgroundBrush, new Rectangle(
                    (int)(0 + textWidth + ((int)skipBarWidth * 3) +
                ((int)skipBarWidth * 48)), textY,
                (int)textWidth, textHeight));

                gp.DrawString(humanTextStr.Substring(7, 1), textFont,
                foregroundBrush, new RectangleF(textX + textWidth +
                    ((int)skipBarWidth * 3) + ((int)skipBarWidth * 48), textY, textWidth, textHeight));
            }
            else if (BarcodeType == BarcodeEnum.EAN8)
            {
                // EAN8 keeps no room for a leading digit, so the first digit's width is measured
                // only to centre the digits in their cells. Four 7-module digits follow the
                // 3-module guard.
                textWidth = gp.MeasureString(humanTextStr[0].ToString(), textFont).Width;
                spacingWidth = (float)(((int)skipBarWidth * 28) / 4);
                gp.FillRectangle(backgroundBrush, new Rectangle(
                    ((int)skipBarWidth * 3), textY,
                    (int)skipBarWidth * 28, textHeight));
                for (i = 0; i < 4; i++)
                {
                    gp.DrawString(humanTextStr.Substring(i, 1), textFont,
                    foregroundBrush, new RectangleF(textX +
                    ((int)skipBarWidth * 3) + (i * spacingWidth) +
                    (int)((spacingWidth - textWidth) / 2),
                    textY, spacingWidth, textHeight));
                }

                // The second group starts 33 modules after the first: 28 for its digits plus the
                // 5-module centre guard.
                gp.FillRectangle(backgroundBrush, new Rectangle(
                    (int)(((int)skipBarWidth * 3) + ((int)skipBarWidth * 33)), textY,
                    (int)skipBarWidth * 28, textHeight));
                for (i = 0; i < 4; i++)
                {
                    gp.DrawString(humanTextStr.Substring(i + 4, 1), textFont,
                    foregroundBrush, new RectangleF(textX +
                    ((int)skipBarWidth * 3) + ((int)skipBarWidth * 33) + (i * spacingWidth) +
                    (int)((spacingWidth - textWidth) / 2),
                    textY, spacingWidth, textHeight));
                }
            }
        }

        /// <summary>
        /// Disposes the designer container when one exists, then lets UserControl release the rest.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
				
		/// <summary>
		/// Sets the designer defaults: a 198 x 50 size and font-based autoscaling, with 6 x 13 as
		/// the design-time font dimensions.
		/// </summary>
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
	}
}
