using GerenciadorImpressao.models;
using PdfiumViewer;
using System.Drawing.Printing;

namespace GerenciadorImpressao.Controllers
{
    public class ImpressoraController
    {
        private ArquivoController arquivoController = new ArquivoController();
        private PrinterController printerController = new PrinterController();

        /// <summary>
        /// Prints the file on the label printer when its name contains "etiqueta", else on the
        /// receipt printer, then deletes it.
        /// </summary>
        public async Task ImprimiDeletaArquivoAsync(string arquivo, TelaInicial tela, Dados dados)
        {
            try
            {
                if (Path.GetFileName(arquivo).Contains("etiqueta"))
                {
                    await printerController.PrinterAsync(dados, arquivo, dados.impressoraEtiqueta, "Roll Paper 80 x 297 mm", arquivo, 1);
                }
                else
                {
                    imprimirReciboPartes(dados.impressoraRecibo, arquivo);
                }

                arquivoController.excluirArquivo(arquivo);
                new GerenciadorLog("ImprimiDeletaArquivoAsync()", "Impresso e excluído: " + arquivo);
            }
            catch (Exception ex)
            {
                new GerenciadorLog("ImprimiDeletaArquivoAsync()", ex.Message);
            }
        }

        // imprime todas as páginas do recibo no papel da própria impressora, sem diálogo e sem margens.
        public void imprimirReciboPartes(string impressora, string arquivo)
        {
            using (PdfDocument pdfDocument = PdfDocument.Load(arquivo))
            {
                using (PrintDocument printDocument = pdfDocument.CreatePrintDocument())
                {
                    printDocument.PrinterSettings.PrinterName = impressora;
                    printDocument.PrintController = new StandardPrintController();
                    printDocument.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);

                    printDocument.Print();
                }
            }
        }
    }
}
