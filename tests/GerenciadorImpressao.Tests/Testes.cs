/*
 * Exercises the printer manager end to end. Each test gets a fresh temporary working folder,
 * drives the TelaInicial form on a dedicated STA thread through NaTela, and then checks the data
 * files, the registry and the cups-pdf output. NaTela closes every modal box and records its text
 * in mensagens, so tests assert on messages only after that thread has joined. Impresso snapshots
 * a queue's output folder before triggering a print and then polls for the new PDF. Tests share
 * the installation folder and the registry, so parallel runs are turned off for the whole
 * assembly.
 */
using System.Reflection;
using System.Runtime.ExceptionServices;
using GerenciadorImpressao;
using GerenciadorImpressao.Controllers;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GerenciadorImpressao.Tests
{
    /// <summary>
    /// Each test runs in a working folder of its own (the program keeps its data beside
    /// pastaDeInstalacao, relative to it), under Xvfb, with the CUPS queues of stubs/impressoras.sh.
    /// </summary>
    public class Testes : IDisposable
    {
        /// <summary>
        /// xunit builds a new instance for every test, so each test gets its own folder, and
        /// Dispose removes it.
        /// </summary>
        private readonly string pasta = Path.Combine(Path.GetTempPath(), "gerenciador-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Written by the timer on the UI thread and read only after that thread has joined, so the
        /// two threads never touch it at once.
        /// </summary>
        private readonly List<string> mensagens = new List<string>();
        private readonly ArquivoController arquivoController = new ArquivoController();

        public Testes()
        {
            Directory.CreateDirectory(pasta);
            // Relative paths the program uses now resolve inside this test's own folder.
            Environment.CurrentDirectory = pasta;

            // xunit's AppDomain has a base folder without the final separator that a program's
            // always has, and pastaOrigim() is used as a folder prefix.
            var dominio = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            // The AppDomain setup is shared by every test in the process, so the check stops later
            // instances from appending a second slash.
            if (!dominio.ApplicationBase.EndsWith("/"))
            {
                dominio.ApplicationBase += "/";
            }
        }

        public void Dispose()
        {
            // Recursive, so it also removes everything the program wrote under the working folder.
            Directory.Delete(pasta, true);
        }

        /// <summary>
        /// Runs the steps on a thread of their own, so that the Application.Exit the program calls
        /// ends only that thread's loop. MessageBox.Show waits for a click: each one is closed and
        /// its text kept (Mono's field).
        /// </summary>
        private void NaTela(Action passos)
        {
            // Set on the worker thread and read after Join, which orders the write before the
            // read.
            Exception? erro = null;
            var thread = new Thread(() =>
            {
                using (var fechaMensagens = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    fechaMensagens.Tick += (s, e) =>
                    {
                        // Modal picks out the message boxes. ToList copies the collection because
                        // Close removes forms from OpenForms during the loop.
                        foreach (Form caixa in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                        {
                            // The text is recorded before the box is closed, so mensagens keeps
                            // the order in which the boxes appeared.
                            mensagens.Add((string)caixa.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(caixa));
                            caixa.Close();
                        }
                    };
                    fechaMensagens.Start();
                    try
                    {
                        // Failures are caught rather than thrown here, so the forms below still
                        // get disposed and the test thread can see the error.
                        passos();
                    }
                    catch (Exception e)
                    {
                        erro = e;
                    }
                    // Leaves OpenForms empty for the next NaTela call. The copy is needed because
                    // Dispose removes each form from the collection.
                    foreach (Form tela in Application.OpenForms.Cast<Form>().ToList())
                    {
                        tela.Dispose();
                    }
                }
            });
            // WinForms needs a single-threaded apartment for its message loop and dialogs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (erro != null)
            {
                // Rethrows with the original stack trace, so xunit reports a failed assertion at
                // the line where it failed.
                ExceptionDispatchInfo.Capture(erro).Throw();
            }
        }

        /// <summary>
        /// Joined without a separator, so this depends on pastaDeInstalacao ending in one, as the
        /// other paths built here also do.
        /// </summary>
        private string Dado(string arquivo) => File.ReadAllText(arquivoController.pastaDeInstalacao() + arquivo);

        private static TelaInicial Abrir(string? arquivo = null)
        {
            var tela = new TelaInicial(arquivo);
            tela.Show();
            // Lets the Load handler and pending messages run before the caller asserts anything.
            Application.DoEvents();
            return tela;
        }

        private static TelaInicial Escolher(string recibo, string etiqueta)
        {
            var tela = Abrir();
            // Setting SelectedItem to null leaves the box with no selection, which is how
            // Escolher("RECIBO", null) leaves the label printer unchosen.
            tela.cboImpressora1.SelectedItem = recibo;
            tela.cboImpressora2.SelectedItem = etiqueta;
            return tela;
        }

        // Waits for the next PDF that cups-pdf writes for the queue, and returns its text.
        private static string Impresso(string fila, Action imprimir)
        {
            // The per-queue folder under HOME where cups-pdf puts its output.
            string saida = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF", fila);
            Directory.CreateDirectory(saida);
            // The snapshot makes PDFs left over from earlier prints count as old.
            var antes = Directory.GetFiles(saida);
            imprimir();
            // 300 polls of 100 ms give the print roughly 30 seconds before the TimeoutException.
            for (int i = 0; i < 300; i++)
            {
                var novo = Directory.GetFiles(saida).Except(antes).FirstOrDefault();
                if (novo != null)
                {
                    // Gives cups-pdf time to finish writing, so a half-written file is not read.
                    Thread.Sleep(500);
                    return File.ReadAllText(novo);
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("nada impresso em " + fila);
        }

        [Fact]
        public void IniciarSemArquivoListaAsImpressorasECriaOsDados()
        {
            NaTela(() =>
            {
                var tela = Abrir();

                Assert.True(tela.Visible);
                // Filtered to the two stub queues, so other installed printers don't affect the
                // result. The order must also be ETIQUETA before RECIBO.
                Assert.Equal(new[] { "ETIQUETA", "RECIBO" }, tela.cboImpressora1.Items.Cast<string>().Where(i => i == "ETIQUETA" || i == "RECIBO"));
                Assert.Equal(tela.cboImpressora1.Items, tela.cboImpressora2.Items);
            });
            // Starting without a file writes the default dados.json.
            Assert.Contains("\"PapelX\":\"400\"", Dado("dados.json"));
            // Load runs once, though Mono raises it again when ShowInTaskbar changes.
            Assert.Single(Dado("Log.json").Split(new[] { "ImpressorasInstaladas" }, StringSplitOptions.None).Skip(1));
        }

        [Fact]
        public void AplicarSemAsDuasImpressorasAvisaENaoGrava()
        {
            // Only the receipt printer is chosen, so Aplicar must refuse to continue.
            NaTela(() => Escolher("RECIBO", null).button1.PerformClick());

            Assert.Equal(new[] { "É preciso selecionar as duas impressoras para continuar." }, mensagens);
            Assert.False(File.Exists(arquivoController.pastaDeInstalacao() + "DiretorioOriginal.txt"));
            // dados.json still exists from the form's load, but neither printer name was saved
            // into it.
            Assert.DoesNotContain("RECIBO", Dado("dados.json"));
        }

        [Fact]
        public void AplicarGravaAsImpressorasEAssociaAsExtensoes()
        {
            NaTela(() => Escolher("RECIBO", "ETIQUETA").button1.PerformClick());

            Assert.Equal(new[] { "Impressoras configuradas com Sucesso!, Inicie a aplicação novamente." }, mensagens);
            foreach (var extensao in new[] { ".sytatra", ".vst" })
            {
                // The extension key's default value names the file type. That type's open command
                // must start this executable with the file path quoted.
                string tipo = (string)Registry.ClassesRoot.OpenSubKey(extensao).GetValue("");
                string comando = (string)Registry.ClassesRoot.OpenSubKey(tipo + @"\shell\open\command").GetValue("");
                Assert.Equal("\"" + Application.ExecutablePath + "\" \"%1\"", comando);
            }
            // Aplicar records the running folder, which arquivoPastadeOrigim then reads back.
            Assert.Equal(arquivoController.pastaOrigim(), arquivoController.arquivoPastadeOrigim());

            // The next start reads the saved printers back and selects them.
            NaTela(() =>
            {
                var tela = Abrir();
                Assert.Equal("RECIBO", tela.cboImpressora1.Text);
                Assert.Equal("ETIQUETA", tela.cboImpressora2.Text);
            });
        }

        [Fact]
        public void TesteReciboImprimeNaImpressoraEscolhida()
        {
            NaTela(() =>
            {
                var tela = Escolher("RECIBO", "ETIQUETA");

                // Any PDF page contains this marker, so this only proves that something reached
                // the RECIBO queue.
                Assert.Contains("/Type/Page", Impresso("RECIBO", () => tela.ButtonRecibo.PerformClick()));
            });
            Assert.Empty(mensagens);
        }

        [Fact]
        public void TesteEtiquetaImprimeNoTamanhoDaEtiqueta()
        {
            NaTela(() =>
            {
                // The boxes are crossed, so the label must go to the queue chosen for labels.
                var tela = Escolher("ETIQUETA", "RECIBO");

                // With the boxes crossed, labels go to RECIBO. The MediaBox check confirms the
                // page was sized as a label.
                Assert.Contains("/MediaBox [0 0 288 432]", Impresso("RECIBO", () => tela.ButtonEtiqueta.PerformClick()));
            });
        }

        [Fact]
        public void IniciarComArquivoImprimeNaImpressoraCertaEExclui()
        {
            // The printers are configured first, so that starting with a file knows which queue to
            // use.
            NaTela(() => Escolher("RECIBO", "ETIQUETA").button1.PerformClick());
            string etiqueta = Path.Combine(pasta, "pedido-etiqueta.sytatra");
            string recibo = Path.Combine(pasta, "pedido.sytatra");
            // The samples are copied because a successful print deletes the file it was given.
            File.Copy(Path.Combine(arquivoController.pastaOrigim(), "teste", "etiqueta-exemplo.sytatra"), etiqueta);
            File.Copy(Path.Combine(arquivoController.pastaOrigim(), "teste", "recibo-exemplo.sytatra"), recibo);

            // Each start runs in its own NaTela, so the Exit it calls ends only that thread's
            // loop.
            NaTela(() => Assert.Contains("/MediaBox [0 0 288 432]", Impresso("ETIQUETA", () => Abrir(etiqueta))));
            NaTela(() => Assert.Contains("/Type/Page", Impresso("RECIBO", () => Abrir(recibo))));
            // After a successful print, both files are gone.
            Assert.False(File.Exists(etiqueta));
            Assert.False(File.Exists(recibo));
        }

        [Fact]
        public void IniciarComArquivoInexistenteAvisaEMostraAConfiguracao()
        {
            // A missing file brings up the warning, and the configuration screen stays visible.
            NaTela(() => Assert.True(Abrir(Path.Combine(pasta, "nao-existe.sytatra")).Visible));

            Assert.Equal(new[] { "Arquivo Inválido." }, mensagens);
        }

        [Fact]
        public void ArquivoQueNaoImprimeNaoEExcluido()
        {
            string arquivo = Path.Combine(pasta, "quebrado.sytatra");
            File.WriteAllText(arquivo, "não é um PDF");
            // Makes sure the installation folder exists before the controller writes its log
            // there.
            Directory.CreateDirectory(arquivoController.pastaDeInstalacao());

            // Called directly, without a form. Wait blocks until the print attempt and its logging
            // are done.
            new ImpressoraController().ImprimiDeletaArquivoAsync(arquivo, null, new models.Dados { impressoraRecibo = "RECIBO" }).Wait();

            // A failed print keeps the file and logs the name of the failing method.
            Assert.True(File.Exists(arquivo));
            Assert.Contains("ImprimiDeletaArquivoAsync()", Dado("Log.json"));
        }

        [Fact]
        public void InstalacoesAnterioresSaoRemovidasMasNuncaAAtual()
        {
            var instalacao = new InstalacaoAnterior();
            string anterior = Path.Combine(pasta, "anterior");
            Directory.CreateDirectory(anterior);
            Directory.CreateDirectory(arquivoController.pastaDeInstalacao());

            // The folder in DiretorioOriginal.txt stays while it holds the file being printed.
            File.WriteAllText(arquivoController.pastaDeInstalacao() + "DiretorioOriginal.txt", anterior);
            // The path lies inside the recorded folder, so the folder is kept.
            instalacao.deletaInstalacaoAnterior(Path.Combine(anterior, "a.sytatra"));
            Assert.True(Directory.Exists(anterior));
            // With an empty path, nothing holds the recorded folder, so it is removed.
            instalacao.deletaInstalacaoAnterior("");
            Assert.False(Directory.Exists(anterior));

            // The running installation is never removed.
            File.WriteAllText(arquivoController.pastaDeInstalacao() + "DiretorioOriginal.txt", arquivoController.pastaOrigim());
            instalacao.deletaInstalacaoAnterior("");
            // Even when the recorded folder is the running one, its executable survives.
            Assert.True(File.Exists(Path.Combine(arquivoController.pastaOrigim(), "GerenciadorImpressao.exe")));

            // An older sibling folder that holds the program goes; the running one stays.
            string irma = Path.Combine(arquivoController.pastaOrigim(), "..", "instalacao-anterior");
            Directory.CreateDirectory(irma);
            File.WriteAllText(Path.Combine(irma, "GerenciadorImpressao.exe"), "");
            // An older write time makes this folder count as an earlier installation than the
            // running one.
            Directory.SetLastWriteTime(irma, DateTime.Now.AddYears(-1));
            instalacao.deletaTodasInstalacoesAnteriores().Wait();
            Assert.False(Directory.Exists(irma));
            Assert.True(File.Exists(Path.Combine(arquivoController.pastaOrigim(), "GerenciadorImpressao.exe")));

            // The older manager's programs go, its data stays.
            File.WriteAllText(arquivoController.pastaDeInstalacao() + "Antigo.exe", "");
            File.WriteAllText(arquivoController.pastaDeInstalacao() + "Antigo.dll", "");
            // Executables and libraries in the installation folder are removed, while the data
            // file DiretorioOriginal.txt remains.
            instalacao.deletaVersaoAnteriorGerenciador();
            Assert.False(File.Exists(arquivoController.pastaDeInstalacao() + "Antigo.exe"));
            Assert.False(File.Exists(arquivoController.pastaDeInstalacao() + "Antigo.dll"));
            Assert.True(File.Exists(arquivoController.pastaDeInstalacao() + "DiretorioOriginal.txt"));
        }
    }
}
