/*
 * Prints PDF files to a named printer and reads the receipt and label printer names stored in a
 * registry subkey under the local machine's Software key. A printer name comes back as an empty
 * string on any failure, so callers cannot tell a missing entry from an error. PrinterAsync prints
 * only label jobs: it loads the PDF with PdfiumViewer and sends it straight to the spooler, using
 * the label size from Dados.
 */
using GerenciadorImpressao.models;
using Microsoft.Win32;
using PdfiumViewer;
using System.Drawing.Printing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GerenciadorImpressao.Controllers
{
    public class PrinterController
    {
        /// <summary>
        /// Reads the receipt printer name; any failure, including a missing key or value, returns
        /// an empty string.
        /// </summary>
        public string Recibo()
        {
            try
            {
                using RegistryKey chaveSoftware = Registry.LocalMachine.OpenSubKey("Software");
                using var chaveVisualSet = chaveSoftware.OpenSubKey("Visual Set");
                return chaveVisualSet.GetValue("Impressora Recibo").ToString();
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Same lookup and empty-string fallback as Recibo, but for the label printer value.
        /// </summary>
        public string Etiqueta()
        {
            try
            {
                using RegistryKey chaveSoftware = Registry.LocalMachine.OpenSubKey("Software");
                using var chaveVisualSet = chaveSoftware.OpenSubKey("Visual Set");
                return chaveVisualSet.GetValue("Impressora Etiqueta").ToString();
            }
            catch
            {
                return "";
            }
        }

        public async Task PrinterAsync(Dados dados,string strNomeArquivoChamou,string printer, string paperName, string filename, int copies)
        {
            //definir impressora de recibo(resto) e quantidade de impressoes
            PrinterSettings printerSettings = new PrinterSettings
            {
                PrinterName = printer,
                Copies = (short)copies
            };

            //definir configuraçoes da pagina
            PageSettings pageSettings = new PageSettings(printerSettings)
            {
                Margins = new Margins(0, 0, 0, 0)
            };
            

            //definir tamanho da folha da impressora de recibo2(resto)
            foreach (PaperSize paper in printerSettings.PaperSizes)
            {
                // Paper names are compared exactly and the first match wins. If none matches,
                // pageSettings keeps the printer's default size.
                if (paper.PaperName == paperName)
                {
                    pageSettings.PaperSize = paper;
                    break;
                }
            }

            // Case-sensitive check on the caller's file name; any name without lowercase
            // "etiqueta" makes the method return without printing.
            if (strNomeArquivoChamou.Contains("etiqueta"))
            {
                using (PdfDocument pdfDocument = PdfDocument.Load(filename))
                {
                    using (PrintDocument printDocument = pdfDocument.CreatePrintDocument())
                    {
                        printDocument.PrinterSettings = printerSettings;
                        printDocument.PrintController = new StandardPrintController();//para nao mostrar o dialogo de impressoes do windows
                        printDocument.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                        // PaperSize takes hundredths of an inch, so PapelX "400" and PepelY "600"
                        // give a 4 x 6 inch label. int.Parse throws if either value is not an
                        // integer.
                        printDocument.DefaultPageSettings.PaperSize = new PaperSize(paperName, int.Parse(dados.PapelX),int.Parse(dados.PepelY));

                        printDocument.Print();
                    }
                }

            }
        }
    }
}
