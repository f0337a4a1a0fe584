namespace Kimaya.Utils
{
    public static class BarcodeGenerator
    {
        // Code 39 text of the data: the printer's barcode font needs the '*' start and stop marks.
        public static void GenerateBarcodeString(out string barcode, string data)
        {
            barcode = "*" + data + "*";
        }
    }
}
