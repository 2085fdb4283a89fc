using System;
using System.Drawing.Imaging;
using Net.DrameVex;
using Net.DrameVex.Barcode;

// Usage: Example.exe BarcodeType Data File.png, for example: Example.exe Code128Auto "Hello 123" hello.png
class Program
{
    static void Main(string[] args)
    {
        BarcodeControl control = new BarcodeControl();
        // BarcodeType first: its setter replaces Data with a sample.
        control.BarcodeType = (Barcodes.BarcodeEnum)Enum.Parse(typeof(Barcodes.BarcodeEnum), args[0]);
        control.Data = args[1];
        control.SaveBarcodeAsImage(args[2], ImageFormat.Png);
    }
}
