namespace GerenciadorImpressao.models
{
    /// <summary>
    /// Plain holder for paper sizes and printer names; all values stay strings and are parsed where
    /// used.
    /// </summary>
    public class Dados
    {
        public string PapelX;
        public string PepelY;
        public string ReciboX;
        public string ReciboY;
        public string impressoraRecibo;
        public string impressoraEtiqueta;
    }
}
