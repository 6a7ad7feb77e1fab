using System;
using System.Windows.Forms;

namespace GerenciadorImpressao
{
    /// <summary>
    /// Entry point; the only input taken from the command line is an optional file path handed to
    /// the form.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string caminhoArquivo = null;

            if (args != null && args.Length > 0)
            {
                // Caminho do arquivo foi passado como argumento
                caminhoArquivo = args[0];
            }

            // caminhoArquivo stays null when no argument is given, so TelaInicial must accept null.
            Application.Run(new TelaInicial(caminhoArquivo));
        }
    }
}
