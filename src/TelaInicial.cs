/*
 * Startup form that either configures the receipt and label printers or, when started with an
 * existing file path, prints that file and exits. The fileName constructor chains to the
 * parameterless one, which prepares the installation folder and dados.json. The Load handler reads
 * the saved settings and branches on strNomeArquivoChamou. The apply and test buttons all go
 * through AplicaConfiguracoes, and errors are logged through GerenciadorLog rather than rethrown.
 */
using System;

namespace GerenciadorImpressao
{
    public partial class TelaInicial : Form
    {
        private Controllers.ArquivoController arquivoController = new Controllers.ArquivoController();
        private Controllers.PrinterController printerController = new Controllers.PrinterController();
        private Controllers.SistemaController sistemaController = new Controllers.SistemaController();
        private Controllers.InstalacaoAnterior instalacaoAnterior = new Controllers.InstalacaoAnterior();
        private Controllers.ImpressoraController impressoraController = new Controllers.ImpressoraController();
        private Controllers.RegistroController registroController = new Controllers.RegistroController();

        /// <summary>
        /// Holds the entry created in populaListBox; creating it already wrote it to the log.
        /// </summary>
        private models.GerenciadorLog log;


        private models.Dados? dados;

        private string strNomeImpressora = "";
        /// <summary>
        /// Empty means configuration mode; set to a path only when the fileName constructor finds
        /// that the file exists, which makes the Load handler print it.
        /// </summary>
        private string strNomeArquivoChamou = "";
        private string? fileNameLocal;
        /// <summary>
        /// Set on the first Load so later Load events return at once.
        /// </summary>
        private bool carregado;


        /// <summary>
        /// The chained this() runs first, so the form and base data files are already prepared
        /// before these steps.
        /// </summary>
        public TelaInicial(string fileName) : this()
        {
            try
            {
                fileNameLocal = fileName;
                dados = new models.Dados();

                instalacaoAnterior.deletaInstalacaoAnterior(fileName);

                if (!Directory.Exists(arquivoController.pastaDeInstalacao()))
                {
                    Directory.CreateDirectory(arquivoController.pastaDeInstalacao());
                }

                strNomeArquivoChamou = "";

                // No file argument: this branch only ensures dados.json exists and leaves
                // strNomeArquivoChamou empty, so Load shows the configuration screen.
                if (fileName == null)
                {
                    
                    var filePath = arquivoController.pastaDeInstalacao() + "dados.json";


                    if (!File.Exists(filePath))
                    {
                        // Constructing the entry writes it to Log.json; the object itself is not
                        // kept.
                        new models.GerenciadorLog("Dados Não existe Criando Dados ", filePath);

                        // verifica se existe o diretorio origem caso não exista cria ele.
                        if (!Directory.Exists(arquivoController.arquivoPastadeOrigim()) && arquivoController.arquivoPastadeOrigim() != "")
                        {
                            Directory.CreateDirectory(arquivoController.arquivoPastadeOrigim());
                        }
                        // cria dados base e o arquivo json.
                        var dados = new models.Dados();
                        // The local dados declared just above shadows the field, which keeps the
                        // instance created at the start.
                        dados.dadosVersaoAnterior();

                    }
                  

                    return;
                }

                // verifica se não existe o arquivo informado.
                if (!File.Exists(fileName))
                {
                    // A path that does not exist only shows a message; strNomeArquivoChamou stays
                    // empty, so the form opens in configuration mode.
                    MessageBox.Show("Arquivo Inválido.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Only a path confirmed to exist reaches here, switching Load to print mode.
                strNomeArquivoChamou = fileName;


            }
            catch (Exception ex)
            {
                // Tratamento de erros
                new models.GerenciadorLog("TelaInicial()", ex.Message);
            }
        }
        public TelaInicial()
        {
            try
            {
                // fileNameLocal is assigned only after this body returns, so the check is true on
                // both construction paths.
                if (fileNameLocal == null)
                {
                    // An origin folder that differs from pastaOrigim is removed recursively; a
                    // failure is logged and setup continues.
                    if (arquivoController.arquivoPastadeOrigim() != arquivoController.pastaOrigim() && Directory.Exists(arquivoController.arquivoPastadeOrigim()))
                    {
                        try
                        {
                            Directory.Delete(arquivoController.arquivoPastadeOrigim(), true);
                        }
                        catch (Exception ex)
                        {
                            // Tratamento de erros
                            new models.GerenciadorLog("TelaInicial()", ex.Message);
                        }
                    }

                    if (!Directory.Exists(arquivoController.pastaDeInstalacao()))
                    {
                        Directory.CreateDirectory(arquivoController.pastaDeInstalacao());
                    }

                    var tCaminhoArquivoDadosJson = this.arquivoController.pastaDeInstalacao() + "dados.json";

                    var tCaminhoDiretorioOrigemTxt = arquivoController.pastaDeInstalacao() + "DiretorioOriginal.txt";


                    // Base data is rebuilt when either dados.json or DiretorioOriginal.txt is
                    // missing; AplicaConfiguracoes is what writes the latter.
                    if (!File.Exists(tCaminhoArquivoDadosJson) || !File.Exists(tCaminhoDiretorioOrigemTxt))
                    {
                        // verifica se existe o diretorio origem caso não exista cria ele.
                        if (!Directory.Exists(arquivoController.arquivoPastadeOrigim()) && arquivoController.arquivoPastadeOrigim() != "")
                        {
                            Directory.CreateDirectory(arquivoController.arquivoPastadeOrigim());
                        }
                        // cria dados base e o arquivo json.
                        var d = new models.Dados();
                        d.dadosVersaoAnterior();
                    }

                   


                   


                    // Sits inside the try, so an exception in the file setup above skips it and
                    // the designer controls stay null.
                    InitializeComponent();
                }
            }
            catch (Exception ex)
            {
                // Tratamento de erros
                new models.GerenciadorLog("TelaInicial()", ex.Message);
            }

        }

        private async void TelaInicial_Carregar(object sender, EventArgs e)
        {
            // Under Mono, changing ShowInTaskbar below re-creates the window and raises Load again.
            if (carregado)
            {
                return;
            }
            // Set before the first await, so a Load raised while printing also returns
            // immediately.
            carregado = true;

            try
            {
                // The form stays hidden until the mode is known.
                this.Text = "Gerenciador De Impressão - SytaTra Version: " + Application.ProductVersion;
                this.Opacity = 0;
                this.ShowInTaskbar = false;
                this.Visible = false;

                var filePath = arquivoController.pastaDeInstalacao() + "dados.json";


                if (File.Exists(filePath))
                {
                    string conteudo = File.ReadAllText(filePath);
                    // The saved file replaces the field; when it has no receipt printer, both
                    // printer names come from PrinterController, so a saved label printer is
                    // overwritten too.
                    dados = System.Text.Json.JsonSerializer.Deserialize<models.Dados>(conteudo);
                    if (dados.impressoraRecibo == "" || dados.impressoraRecibo == null)
                    {
                        dados.impressoraRecibo = printerController.Recibo();
                        dados.impressoraEtiqueta = printerController.Etiqueta();
                    }
                }

                // Print mode hands the file and settings to ImpressoraController, then exits;
                // Application.Exit returns to this method, so the steps below still run.
                if (strNomeArquivoChamou != "")
                {
                    this.Opacity = 0;
                    this.ShowInTaskbar = false;
                    this.Visible = false;
                    await impressoraController.ImprimiDeletaArquivoAsync(strNomeArquivoChamou, this, dados);
                    Application.Exit();
                }

                // Lists must be filled before the previous selection is restored, since a
                // DropDownList combo only shows text that matches one of its items.
                populaListBox();
                instalacaoAnterior.carregaImpressoraAnteriorSelecionada(dados,this);

                // The form becomes visible when no printer is selected, or when one is and no file
                // was passed; in print mode with a saved selection it stays hidden.
                if (this.cboImpressora1.Text != "" || this.cboImpressora2.Text != "")
                {
                    if ((strNomeArquivoChamou == ""))
                    {
                        this.Opacity = 100;
                        this.ShowInTaskbar = true;
                        this.Visible = true;
                    }
                }
                else
                {
                    this.Opacity = 100;
                    this.ShowInTaskbar = true;
                    this.Visible = true;
                }


                instalacaoAnterior.deletaTodasInstalacoesAnteriores();
            }
            catch (Exception ex)
            {
                // Tratamento de erros
                new models.GerenciadorLog("TelaInicial_Carregar()", ex.Message);
            }


        }

        private void populaListBox()
        {
            try
            {
                // Sorting is case-insensitive and happens before upper-casing, e.g. "hp laser" and
                // "Canon" become CANON then HP LASER; one array fills both lists.
                var printers = System.Drawing.Printing.PrinterSettings.InstalledPrinters.Cast<string>()
                    .OrderBy(s => s, StringComparer.OrdinalIgnoreCase)
                    .Select(s => s.ToUpper()) // Converter para maiúsculas
                    .ToArray();

                this.cboImpressora1.Items.AddRange(printers);
                this.cboImpressora2.Items.AddRange(printers);

                log = new models.GerenciadorLog("ImpressorasInstaladas", string.Join(", ", printers));
            }
            catch (Exception ex)
            {
                // Tratamento de erros
                new models.GerenciadorLog("populaListBox()", ex.Message);
            }

        }

        // verifica se foi escolhido as duas impressoras e aplica as configuração e grava no Regestro do Windowns as informações
        private bool AplicaConfiguracoes()
        {
            // Both selections are required; an empty one stops here with a message and nothing
            // changed.
            if (cboImpressora1.Text == "" || cboImpressora2.Text == "")
            {
                MessageBox.Show("É preciso selecionar as duas impressoras para continuar.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            try
            {

                // True requires every step below to succeed; the first exception is logged, shown
                // with a hint to run as administrator, and yields false, leaving earlier steps
                // applied.
                sistemaController.SolicitarPrivilégiosAdministrativos();

                instalacaoAnterior.deletaInstalacaoAnterior(strNomeArquivoChamou);

                // Both the .sytatra and .vst extensions are registered; the test files use
                // .sytatra.
                registroController.AlterarRegistro(".sytatra");
                registroController.AlterarRegistro(".vst");

                // Writes pastaOrigim into DiretorioOriginal.txt, one of the two files the
                // parameterless constructor checks.
                arquivoController.criarArquivo(arquivoController.pastaDeInstalacao() + "DiretorioOriginal.txt", arquivoController.pastaOrigim());

                var DadosDefault = new models.Dados();
                DadosDefault.dadosDefault(this);

                instalacaoAnterior.deletaVersaoAnteriorGerenciador();

                return true;

            }
            catch (Exception ex)
            {
                // Tratamento de erros
                new models.GerenciadorLog("TelaInicial()", ex.Message);
                MessageBox.Show("Erro no gravação do Registro, execute a aplicação em modo administrador: " + ex.Message);

            }

            return false;
        }

        /// <summary>
        /// Repeats the registration and default-data steps of AplicaConfiguracoes without the
        /// privilege request or the previous-installation cleanup; failures are only logged.
        /// </summary>
        private void GravaIni(string inicio)
        {
            try
            {
                registroController.AlterarRegistro(".sytatra");
                registroController.AlterarRegistro(".vst");

                arquivoController.criarArquivo(arquivoController.pastaDeInstalacao() + "DiretorioOriginal.txt", arquivoController.pastaOrigim());

                var DadosDefault = new models.Dados();
                DadosDefault.dadosDefault(this);

                instalacaoAnterior.deletaVersaoAnteriorGerenciador();
            }
            catch (Exception ex)
            {
                // Tratamento de erros
                new models.GerenciadorLog("GravaIni()", ex.Message);
            }

           
        }

        private void buttonAplicarConfiguracoes_Click(object sender, EventArgs e)
        {

            // Also wired to pictureBox1 clicks; on success the application exits so it starts
            // again with the new configuration.
            if (AplicaConfiguracoes())
            {
                MessageBox.Show("Impressoras configuradas com Sucesso!, Inicie a aplicação novamente.", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Application.Exit();
            }

        }

        private void buttonTesteRecibo_click(object sender, EventArgs e)
        {
            // Configuration is applied and saved first, so a failed apply sends nothing to a
            // printer.
            if (!AplicaConfiguracoes())
            {
               return;
            }

            // The teste folder under the origin folder is created if needed; the receipt sample
            // goes to the printer chosen in cboImpressora1.
            string caminhoDiretorio = arquivoController.arquivoPastadeOrigim() + "teste";
            string tNomeArquivoTeste = arquivoController.arquivoPastadeOrigim() + "teste/recibo-exemplo.sytatra";
         


            if (!Directory.Exists(caminhoDiretorio))
            {
                Directory.CreateDirectory(caminhoDiretorio);
            }

            strNomeImpressora = this.cboImpressora1.Text;

            impressoraController.imprimirReciboPartes(strNomeImpressora, tNomeArquivoTeste);


        }

        private void ButtonTesteEtiqueta_Click(object sender, EventArgs e)
        {

           

            // Same flow as the receipt test, but goes through PrinterController to cboImpressora2
            // with the current dados.
            if (!AplicaConfiguracoes())
            {
                return;
            }

            string caminhoDiretorio = arquivoController.arquivoPastadeOrigim() + "teste";
            string tNomeArquivoTeste = arquivoController.arquivoPastadeOrigim() + "teste/etiqueta-exemplo.sytatra";


            if (!Directory.Exists(caminhoDiretorio))
            {
                Directory.CreateDirectory(caminhoDiretorio);
            }

            // The test file path is passed in both file arguments.
            printerController.PrinterAsync(dados, tNomeArquivoTeste, this.cboImpressora2.Text, "Roll Paper 80 x 297 mm", tNomeArquivoTeste, 1);
        }
    }
}
