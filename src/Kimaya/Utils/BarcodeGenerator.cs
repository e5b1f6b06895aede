namespace Kimaya.Utils
{
    /// <summary>
    /// Text of the barcode printed on a ticket.
    /// </summary>
    public static class BarcodeGenerator
    {
        /// <summary>
        /// The transaction number as ten digits, zero-padded on the left (a uint has at most ten),
        /// so every ticket's barcode has the same length.
        /// </summary>
        public static void GenerateBarcodeString(out string barcode, string number)
        {
            barcode = number.Trim().PadLeft(10, '0');
        }
    }
}
