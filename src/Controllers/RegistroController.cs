using Microsoft.Win32;

namespace GerenciadorImpressao.Controllers
{
    public class RegistroController
    {
        /// <summary>
        /// Associates the extension with this program in HKEY_CLASSES_ROOT, so that opening such a
        /// file starts it with the file's path as its argument.
        /// </summary>
        public void AlterarRegistro(string extensao)
        {
            string tipo = "GerenciadorImpressao" + extensao;

            using (RegistryKey chaveExtensao = Registry.ClassesRoot.CreateSubKey(extensao))
            {
                chaveExtensao.SetValue("", tipo);
            }

            using (RegistryKey chaveComando = Registry.ClassesRoot.CreateSubKey(tipo + @"\shell\open\command"))
            {
                chaveComando.SetValue("", "\"" + Application.ExecutablePath + "\" \"%1\"");
            }
        }
    }
}
