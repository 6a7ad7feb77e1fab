/*
 * File and folder helpers for the app. They resolve the running app's folder and a fixed
 * installation folder, read a stored path from a text file in that folder, and write, replace,
 * append to and delete files. They also list the folders next to the app's folder. Dados builds
 * its dados.json path by adding a file name to pastaDeInstalacao, which is why that path ends in a
 * separator. Status messages go to the console, and only the folder listing reports errors to the
 * user.
 */
using System.Collections.Generic;
using System.IO;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GerenciadorImpressao.Controllers
{
    public class ArquivoController
    {
        /// <summary>
        /// Folder the running process was loaded from, which can differ from the fixed installation
        /// folder returned below.
        /// </summary>
        public string pastaOrigim()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
        public string pastaDeInstalacao()
        {
            return @"C:\Sytatra - Gerenciador de impressao" + @"\";
        }
        public string arquivoPastadeOrigim()
        {
            // pastaDeInstalacao already ends in a backslash.
            string path = pastaDeInstalacao() + "DiretorioOriginal.txt";

            if (File.Exists(path))
            {
                return File.ReadAllText(path);
            } else
            {
                return "" ;
            }
        }

        public void criarArquivo(string filePath,string conteudo)
        {
            // Verificar se o arquivo não existe antes de criar
            if (!File.Exists(filePath))
            {
                File.WriteAllText(filePath, conteudo);
                Console.WriteLine("Arquivo criado e conteúdo escrito.");
                return;
            }
            // When the file exists, it is deleted and the method calls itself once. The second
            // call finds no file and writes it, so the content is always replaced and both console
            // messages are printed.
            excluirArquivo(filePath);
            criarArquivo(filePath,conteudo);
            Console.WriteLine("O arquivo já existe. Não é necessário criar um novo.");
        }

        public void excluirArquivo(string filePath)
        {
            // Verificar se o arquivo existe antes de excluir
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
                Console.WriteLine("Arquivo deletado com sucesso.");
                return;
            }
            Console.WriteLine("O arquivo não existe.");
        }

        // Cria o arquivo ou adiciona o conteúdo ao final dele.
        public void criarArquivoOuAdicionaFInal(string filePath, string conteudo)
        {
            File.AppendAllText(filePath, conteudo);
        }

        public async Task<List<string>> listaDeArquivosNaPastaDeInstalacao()
        {
            try
            {
                //caminho para app
                string fileDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

                // Goes one level up from the executable's folder, so the result lists the app
                // folder's sibling directories (folders, not files), oldest modification first.
                string parentDirectory = Directory.GetParent(fileDirectory).FullName;

                // Obter uma lista de diretórios no caminho especificado
                return Directory
                    .GetDirectories(parentDirectory)
                    .Select(d => new DirectoryInfo(d))
                    .OrderBy(d => d.LastWriteTime) // Ordenar pela data de modificação
                    .Select(d => d.FullName) // Selecionar apenas os caminhos completos
                    .ToList();
            }
            catch(Exception e)
            {
                // Any failure, such as a folder with no parent or denied access, shows a message
                // box and returns an empty list.
                MessageBox.Show("Um erro ocorreu, informar o Desenvolvimento: " + e.Message);
                return new List<string>();
            }
        }
    }
}
