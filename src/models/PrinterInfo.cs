/*
 * Snapshot of a printer's name, its default paper size as text and its printable area, copied from
 * a PrinterSettings object.
 */
namespace GerenciadorImpressao.models
{
    using System.Drawing.Printing;

    public class PrinterInfo
    {
        public string Nome { get; set; }
        public string TamanhoFolhaPadrao { get; set; }
        public PrintableArea AreaImprimivel { get; set; }

        /// <summary>
        /// Reads only printerSettings and returns a new object, leaving the instance it is called
        /// on unchanged. The area values are in hundredths of an inch, as PageSettings reports
        /// them.
        /// </summary>
        public PrinterInfo ConvertPrinterSettingsToPrinterInfo(PrinterSettings printerSettings)
        {
            return new PrinterInfo
            {
                Nome = printerSettings.PrinterName,
                TamanhoFolhaPadrao = printerSettings.DefaultPageSettings.PaperSize.ToString(),
                AreaImprimivel = new PrintableArea
                {
                    X = printerSettings.DefaultPageSettings.PrintableArea.X,
                    Y = printerSettings.DefaultPageSettings.PrintableArea.Y,
                    Width = printerSettings.DefaultPageSettings.PrintableArea.Width,
                    Height = printerSettings.DefaultPageSettings.PrintableArea.Height,
                }
            };
        }
    }
}
