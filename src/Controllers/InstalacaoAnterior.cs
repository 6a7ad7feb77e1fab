using GerenciadorImpressao.models;
using System.Reflection;

namespace GerenciadorImpressao.Controllers
{
    public class InstalacaoAnterior
    {
        private ArquivoController arquivoController = new ArquivoController();

        // seleciona nas listas as impressoras gravadas, quando elas estão instaladas.
        public void carregaImpressoraAnteriorSelecionada(Dados dados, TelaInicial tela)
        {
            try
            {
                // The lists hold upper-cased names (populaListBox).
                string? recibo = dados.impressoraRecibo?.ToUpper();
                string? etiqueta = dados.impressoraEtiqueta?.ToUpper();

                if (tela.cboImpressora1.Items.Contains(recibo))
                {
                    tela.cboImpressora1.SelectedItem = recibo;
                }
                if (tela.cboImpressora2.Items.Contains(etiqueta))
                {
                    tela.cboImpressora2.SelectedItem = etiqueta;
                }
            }
            catch (Exception ex)
            {
                new GerenciadorLog("carregaImpressoraAnteriorSelecionada()", ex.Message);
            }
        }

        /// <summary>
        /// Deletes the sibling folders older than the running one that hold a copy of this
        /// program's exe.
        /// </summary>
        public async Task deletaTodasInstalacoesAnteriores()
        {
            try
            {
                string programa = Assembly.GetExecutingAssembly().Location;
                string pastaAtual = Path.GetDirectoryName(programa);

                var pastas = await arquivoController.listaDeArquivosNaPastaDeInstalacao();
                foreach (var pasta in pastas.TakeWhile(p => p != pastaAtual))
                {
                    if (File.Exists(Path.Combine(pasta, Path.GetFileName(programa))))
                    {
                        Directory.Delete(pasta, true);
                        new GerenciadorLog("deletaTodasInstalacoesAnteriores()", pasta);
                    }
                }
            }
            catch (Exception ex)
            {
                new GerenciadorLog("deletaTodasInstalacoesAnteriores()", ex.Message);
            }
        }

        /// <summary>
        /// Deletes the installation folder named in DiretorioOriginal.txt, unless it is the running
        /// one or holds the file being printed.
        /// </summary>
        public void deletaInstalacaoAnterior(string arquivo)
        {
            try
            {
                string pastaAnterior = arquivoController.arquivoPastadeOrigim();

                if (pastaAnterior == "" || pastaAnterior == arquivoController.pastaOrigim() || !Directory.Exists(pastaAnterior))
                {
                    return;
                }
                if (!string.IsNullOrEmpty(arquivo) && Path.GetFullPath(arquivo).StartsWith(Path.GetFullPath(pastaAnterior)))
                {
                    return;
                }

                Directory.Delete(pastaAnterior, true);
                new GerenciadorLog("deletaInstalacaoAnterior()", pastaAnterior);
            }
            catch (Exception ex)
            {
                new GerenciadorLog("deletaInstalacaoAnterior()", ex.Message);
            }
        }

        // remove os programas do gerenciador antigo deixados na pasta de instalação; os dados ficam.
        public void deletaVersaoAnteriorGerenciador()
        {
            try
            {
                // The files are listed by their full path's prefix: where the backslash is no
                // separator, pastaDeInstalacao() + name is a file beside the folder.
                string prefixo = Path.GetFullPath(arquivoController.pastaDeInstalacao());
                foreach (var arquivo in Directory.GetFiles(Path.GetDirectoryName(prefixo + "x")))
                {
                    if (arquivo.StartsWith(prefixo) && (arquivo.EndsWith(".exe") || arquivo.EndsWith(".dll")))
                    {
                        arquivoController.excluirArquivo(arquivo);
                    }
                }
            }
            catch (Exception ex)
            {
                new GerenciadorLog("deletaVersaoAnteriorGerenciador()", ex.Message);
            }
        }
    }
}
