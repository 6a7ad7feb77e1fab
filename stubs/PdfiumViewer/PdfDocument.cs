// Stand-in for the PdfiumViewer library, which the package registry here does not serve: only the
// members the program calls (PdfDocument.Load, CreatePrintDocument, Dispose). Each page is
// rendered for real by PDFium, through the Docnet.Core package, and drawn on the printed page.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Converters;
using Docnet.Core.Models;
using Docnet.Core.Readers;

namespace PdfiumViewer
{
    public class PdfDocument : IDisposable
    {
        // Pages are rendered at 300 dpi (PDF points are 1/72 inch).
        private const double Escala = 300 / 72.0;

        private readonly IDocReader leitor;

        private PdfDocument(IDocReader leitor)
        {
            this.leitor = leitor;
        }

        public static PdfDocument Load(string path)
        {
            return new PdfDocument(DocLib.Instance.GetDocReader(path, new PageDimensions(Escala)));
        }

        /// <summary>
        /// A document that prints every page, each scaled to fit the printed page.
        /// </summary>
        public PrintDocument CreatePrintDocument()
        {
            var documento = new PrintDocument();
            int pagina = 0;
            documento.BeginPrint += (s, e) => pagina = 0;
            documento.PrintPage += (s, e) =>
            {
                using (IPageReader leitorPagina = leitor.GetPageReader(pagina))
                using (Bitmap imagem = Renderizar(leitorPagina))
                {
                    Rectangle folha = e.PageBounds;
                    float fator = Math.Min((float)folha.Width / imagem.Width, (float)folha.Height / imagem.Height);
                    e.Graphics.DrawImage(imagem, 0, 0, imagem.Width * fator, imagem.Height * fator);
                }
                pagina++;
                e.HasMorePages = pagina < leitor.GetPageCount();
            };
            return documento;
        }

        private static Bitmap Renderizar(IPageReader leitorPagina)
        {
            int largura = leitorPagina.GetPageWidth();
            int altura = leitorPagina.GetPageHeight();
            byte[] bgra = leitorPagina.GetImage(new NaiveTransparencyRemover(255, 255, 255));

            var imagem = new Bitmap(largura, altura, PixelFormat.Format32bppArgb);
            BitmapData dados = imagem.LockBits(new Rectangle(0, 0, largura, altura), ImageLockMode.WriteOnly, imagem.PixelFormat);
            Marshal.Copy(bgra, 0, dados.Scan0, bgra.Length);
            imagem.UnlockBits(dados);
            return imagem;
        }

        public void Dispose()
        {
            leitor.Dispose();
        }
    }
}
