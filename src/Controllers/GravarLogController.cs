/*
 * Serializes a log entry to JSON and appends it, followed by a comma, to Log.json in the
 * installation folder.
 */
using GerenciadorImpressao.models;

namespace GerenciadorImpressao.Controllers
{
    public static class GravarLogController
    {

        public static void gravar(GerenciadorLog log)
        {
            var arquivoController = new ArquivoController();
            string jsonString = log.ToJson();
            arquivoController.criarArquivoOuAdicionaFInal(arquivoController.pastaDeInstalacao() + "Log.json", jsonString + ",");               
        }

    }
}
