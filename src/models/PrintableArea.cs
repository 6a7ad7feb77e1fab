namespace GerenciadorImpressao.models
{
    /// <summary>
    /// Printable area of the printer's default page, in hundredths of an inch.
    /// </summary>
    public class PrintableArea
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }
}
