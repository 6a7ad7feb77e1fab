using System.Diagnostics;
using System.Security.Principal;

namespace GerenciadorImpressao.Controllers
{
    public class SistemaController
    {
        /// <summary>
        /// Without administrator rights the program starts again with the "runas" verb and this
        /// instance ends; an administrator just goes on.
        /// </summary>
        public void SolicitarPrivilégiosAdministrativos()
        {
            if (new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
            {
                return;
            }

            Process.Start(new ProcessStartInfo(Application.ExecutablePath) { UseShellExecute = true, Verb = "runas" });
            Environment.Exit(0);
        }
    }
}
