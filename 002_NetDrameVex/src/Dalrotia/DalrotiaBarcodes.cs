/*
 * Holds the settings for one barcode and, when generate is called, passes them to the encoder
 * class chosen by BarcodeSymbology. generate reads InputText, CheckDigit, ExtendedStyle,
 * BearersBar and EANType. It writes EncodedOuput and HumanText, plus EANText for EAN_13 with an
 * EAN type. The properties are plain setters, so they must be set before generate is called.
 * Fields keep their last values, so any output a call does not write still holds what an earlier
 * call wrote.
 */
using Net.DrameVex.Barcode;

namespace Net.DrameVex.Dalrotia
{
	public class DalrotiaBarcodes
	{
		/// <summary>
		/// Every member has a branch in generate: thirteen in the else-if chain and six in the
		/// checks after it.
		/// </summary>
		public enum BarcodeEnum
		{
			Code128_Auto,
			Code128_A,
			Code128_B,
			Code128_C,
			Code39,
			Code39_Extended,
			Code93,
			EAN_13,
			EAN_8,
			EXT_2,
			EXT_5,
			I2of5,
			ITF14,
			POSTNET,
			UCCEAN,
			UPC_A,
			UPC_E,
			Industrial2of5,
			ModifiedPlessy
		}

		/// <summary>
		/// Read only for EAN_13; None leaves EANText untouched.
		/// </summary>
		public enum EANTypeEnum
		{
			None,
			ISBN,
			ISBN13,
			ISSN
		}

		/// <summary>
		/// Yes is the first member, so fields of this type start as Yes: CheckDigit and
		/// ExtendedStyle default to Yes on a new instance.
		/// </summary>
		public enum YesNoEnum
		{
			Yes,
			No
		}

		/// <summary>
		/// Read only for ITF14: Bars, which is also the default, sends bearer flag 0 and Rectangle
		/// sends 1.
		/// </summary>
		public enum BearersEnum
		{
			Bars,
			Rectangle
		}

		private string inputText;

		/// <summary>
		/// Defaults to Code128_Auto, the enum's first member.
		/// </summary>
		private DalrotiaBarcodes.BarcodeEnum barcodeSymbology;

		private DalrotiaBarcodes.YesNoEnum checkDigit;

		private DalrotiaBarcodes.BearersEnum bearersBar;

		private DalrotiaBarcodes.YesNoEnum extendedStyle;

		private string humanText;

		/// <summary>
		/// Written by generate only for EAN_13 with an EAN type other than None, so it can still
		/// hold text from an earlier call.
		/// </summary>
		private string eanText;

		private string encodedOutput;

		private DalrotiaBarcodes.EANTypeEnum eanType;

		public string InputText
		{
			get
			{
				return this.inputText;
			}
			set
			{
				this.inputText = value;
			}
		}

		public DalrotiaBarcodes.BarcodeEnum BarcodeSymbology
		{
			get
			{
				return this.barcodeSymbology;
			}
			set
			{
				this.barcodeSymbology = value;
			}
		}

		public DalrotiaBarcodes.YesNoEnum CheckDigit
		{
			get
			{
				return this.checkDigit;
			}
			set
			{
				this.checkDigit = value;
			}
		}

		public DalrotiaBarcodes.BearersEnum BearersBar
		{
			get
			{
				return this.bearersBar;
			}
			set
			{
				this.bearersBar = value;
			}
		}

		public DalrotiaBarcodes.YesNoEnum ExtendedStyle
		{
			get
			{
				return this.extendedStyle;
			}
			set
			{
				this.extendedStyle = value;
			}
		}

		public string HumanText
		{
			get
			{
				return this.humanText;
			}
			set
			{
				this.humanText = value;
			}
		}

		public string EANText
		{
			get
			{
				return this.eanText;
			}
			set
			{
				this.eanText = value;
			}
		}

		public string EncodedOuput
		{
			get
			{
				return this.encodedOutput;
			}
			set
			{
				this.encodedOutput = value;
			}
		}

		public DalrotiaBarcodes.EANTypeEnum EANType
		{
			get
			{
				return this.eanType;
			}
			set
			{
				this.eanType = value;
			}
		}

		/// <summary>
		/// Dispatches on barcodeSymbology in two stages: an else-if chain, then a run of ifs that
		/// each return. A symbology handled in the chain matches none of the later ifs, so control
		/// ends there too. A value outside the enum matches nothing and leaves every output as it
		/// was.
		/// </summary>
		public void generate()
		{
			// The flag is 1 only when CheckDigit is Yes. It is passed to Code93, ModifiedPlessy,
			// Code39, Code39ASCII, POSTNET, I2of5 and Industrial2of5, and the other encoders never
			// receive it.
			int check_flag = 0;
			if (this.checkDigit == DalrotiaBarcodes.YesNoEnum.Yes)
			{
				check_flag = 1;
			}
			if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.Code128_Auto)
			{
				Code128Auto code128Auto = new Code128Auto();
				this.encodedOutput = code128Auto.generate(this.inputText);
				this.humanText = code128Auto.getHumanText();
			}
			else
			{
				if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.Code128_A)
				{
					Code128A code128A = new Code128A();
					this.encodedOutput = code128A.generate(this.inputText);
					this.humanText = code128A.getHumanText();
				}
				else
				{
					if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.Code128_B)
					{
						Code128B code128B = new Code128B();
						this.encodedOutput = code128B.generate(this.inputText);
						this.humanText = code128B.getHumanText();
					}
					else
					{
						if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.Code128_C)
						{
							Code128C code128C = new Code128C();
							this.encodedOutput = code128C.generate(this.inputText);
							this.humanText = code128C.getHumanText();
						}
						else
						{
							if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.Code93)
							{
								Code93 code93 = new Code93();
								// With check_flag 1 the Code93 result carries two check glyphs and
								// its human text shows them.
								this.encodedOutput = code93.generate(this.inputText, check_flag);
								this.humanText = code93.getHumanText();
							}
							else
							{
								if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.EAN_13)
								{
									EAN13 ean13 = new EAN13();
									// The extended flag goes only to EAN13, UPCA and UPCE, and
									// only ExtendedStyle Yes makes it 1.
									int extended_flag = 0;
									if (this.ExtendedStyle == DalrotiaBarcodes.YesNoEnum.Yes)
									{
										extended_flag = 1;
									}
									this.encodedOutput = ean13.generate(this.inputText, extended_flag);
									this.humanText = ean13.getHumanText();
									// The EAN text is derived from the raw InputText, not from the
									// human text the encoder returned.
									if (this.EANType == DalrotiaBarcodes.EANTypeEnum.ISBN)
									{
										this.eanText = ean13.GetISBN(this.inputText);
									}
									else
									{
										if (this.EANType == DalrotiaBarcodes.EANTypeEnum.ISBN13)
										{
											this.eanText = ean13.GetISBN13(this.inputText);
										}
										else
										{
											if (this.EANType == DalrotiaBarcodes.EANTypeEnum.ISSN)
											{
												this.eanText = ean13.GetISSN(this.inputText);
											}
										}
									}
								}
								else
								{
									if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.EAN_8)
									{
										EAN8 ean8 = new EAN8();
										this.encodedOutput = ean8.generate(this.inputText);
										this.humanText = ean8.getHumanText();
									}
									else
									{
										if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.EXT_2)
										{
											EXT2 ext2 = new EXT2();
											this.encodedOutput = ext2.generate(this.inputText);
											this.humanText = ext2.getHumanText();
										}
										else
										{
											if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.EXT_5)
											{
												EXT5 ext5 = new EXT5();
												this.encodedOutput = ext5.generate(this.inputText);
												this.humanText = ext5.getHumanText();
											}
											else
											{
												if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.ModifiedPlessy)
												{
													ModifiedPlessy modifiedPlessy = new ModifiedPlessy();
													this.encodedOutput = modifiedPlessy.generate(this.inputText, check_flag);
													this.humanText = modifiedPlessy.getHumanText();
												}
												else
												{
													if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.UCCEAN)
													{
														UCC ucc = new UCC();
														this.encodedOutput = ucc.generate(this.inputText);
														this.humanText = ucc.getHumanText();
													}
													else
													{
														if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.UPC_A)
														{
															UPCA upcA = new UPCA();
															int extended_flag = 0;
															if (this.ExtendedStyle == DalrotiaBarcodes.YesNoEnum.Yes)
															{
																extended_flag = 1;
															}
															this.encodedOutput = upcA.generate(this.inputText, extended_flag);
															this.humanText = upcA.getHumanText();
														}
														else
														{
															if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.UPC_E)
															{
																UPCE upcE = new UPCE();
																int extended_flag = 0;
																if (this.ExtendedStyle == DalrotiaBarcodes.YesNoEnum.Yes)
																{
																	extended_flag = 1;
																}
																this.encodedOutput = upcE.generate(this.inputText, extended_flag);
																this.humanText = upcE.getHumanText();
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
					}
				}
			}
			if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.Code39)
			{
				Code39 code39 = new Code39();
				this.encodedOutput = code39.generate(this.inputText, check_flag);
				this.humanText = code39.getHumanText();
				return;
			}
			if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.Code39_Extended)
			{
				Code39ASCII code39ASCII = new Code39ASCII();
				this.encodedOutput = code39ASCII.generate(this.inputText, check_flag);
				this.humanText = code39ASCII.getHumanText();
				return;
			}
			if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.POSTNET)
			{
				POSTNET postnet = new POSTNET();
				this.encodedOutput = postnet.generate(this.inputText, check_flag);
				this.humanText = postnet.getHumanText();
				return;
			}
			if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.I2of5)
			{
				I2of5 i2of5 = new I2of5();
				// Plain I2of5 always passes 0 as the third argument; only the ITF14 branch takes
				// it from BearersBar.
				this.encodedOutput = i2of5.generate(this.inputText, check_flag, 0);
				this.humanText = i2of5.getHumanText();
				return;
			}
			if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.Industrial2of5)
			{
				Industrial2of5 industrial2of5 = new Industrial2of5();
				this.encodedOutput = industrial2of5.generate(this.inputText, check_flag);
				this.humanText = industrial2of5.getHumanText();
				return;
			}
			if (this.barcodeSymbology == DalrotiaBarcodes.BarcodeEnum.ITF14)
			{
				// ITF14 uses the same I2of5 encoder; it differs from the I2of5 branch only in the
				// third argument.
				I2of5 itf14 = new I2of5();
				int bearer_flag = 0;
				if (this.bearersBar == DalrotiaBarcodes.BearersEnum.Bars)
				{
					bearer_flag = 0;
				}
				else
				{
					bearer_flag = 1;
				}
				this.encodedOutput = itf14.generate(this.inputText, check_flag, bearer_flag);
				this.humanText = itf14.getHumanText();
			}
		}
	}
}
