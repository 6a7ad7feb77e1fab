namespace GerenciadorImpressao.models
{
    /// <summary>
    /// Plain holder for paper sizes and printer names; all values stay strings and are parsed where
    /// used.
    /// </summary>
    public class Dados
    {
        public string PapelX { get; set; }
        public string PepelY { get; set; }
        public string ReciboX { get; set; }
        public string ReciboY { get; set; }
        public string impressoraRecibo { get; set; }
        public string impressoraEtiqueta { get; set; }

        // cria dados base e o arquivo json com as impressoras da versão anterior.
        public void dadosVersaoAnterior()
        {
            var printerController = new Controllers.PrinterController();
            gravar(printerController.Recibo(), printerController.Etiqueta());
        }

        // grava as impressoras escolhidas na tela.
        public void dadosDefault(TelaInicial tela)
        {
            gravar(tela.cboImpressora1.Text, tela.cboImpressora2.Text);
        }

        // Sizes in hundredths of an inch: label 4 x 6 in, receipt 80 x 297 mm.
        private void gravar(string recibo, string etiqueta)
        {
            PapelX = "400";
            PepelY = "600";
            ReciboX = "315";
            ReciboY = "1169";
            impressoraRecibo = recibo;
            impressoraEtiqueta = etiqueta;

            var arquivoController = new Controllers.ArquivoController();
            arquivoController.criarArquivo(arquivoController.pastaDeInstalacao() + "dados.json", System.Text.Json.JsonSerializer.Serialize(this));
        }
    }
}
