/*
 * Log entry whose constructor stamps the current local time and immediately writes itself through
 * GravarLogController.
 */
using System;
using System.Text.Json;

namespace GerenciadorImpressao.models
{
    public class GerenciadorLog
    {

        public string Origim { get; set; } = string.Empty;
        public string Data { get; set; } = string.Empty;
        public string Acao { get; set; } = string.Empty;

        public GerenciadorLog(string origim, string acao)
        {
            this.Origim = origim;
            this.Data = DateTime.Now.ToString();
            this.Acao = acao.ToString();

            // Runs inside the constructor, so every instance is written even when the caller
            // discards it.
            Controllers.GravarLogController.gravar(this);

        }

        public string ToJson()
        {
            return System.Text.Json.JsonSerializer.Serialize(this);

        }

      

    }
}
