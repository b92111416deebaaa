using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static AppShareDownloadListItem.Tests.Usuario;
using Formulario = AppShareDownloadListItem.AppShareDownloadListItem;

namespace AppShareDownloadListItem.Tests
{
    [Collection("SharePoint")]
    public class EnlacesTests
    {
        private readonly ServidorSharePoint servidor;

        public EnlacesTests(ServidorSharePoint servidor)
        {
            this.servidor = servidor;
        }

        [Fact]
        public void LosEnlacesAbrenLasCarpetasDeArchivosYDeRegistros()
        {
            // An explorer.exe on PATH that notes each folder it is asked to open.
            string explorador = Path.Combine(Path.GetTempPath(), "explorador" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(explorador);
            string abiertas = Path.Combine(explorador, "abiertas.txt");
            File.WriteAllText(Path.Combine(explorador, "explorer.exe"), "#!/bin/sh\nprintf '%s\\n' \"$1\" >> \"" + abiertas + "\"\n");
            Process.Start("chmod", "+x \"" + Path.Combine(explorador, "explorer.exe") + "\"").WaitForExit();
            string rutaSistema = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", explorador + ":" + rutaSistema);
            try
            {
                using (Formulario form = Conectar(servidor.UrlSitio))
                {
                    string excel = Path.Combine(Descargar(form, "Tareas", "chboxOpcion3Informacion"), "Excel");
                    AbrirEnlace(Control<LinkLabel>(form, "lblRutaArchivos"));
                    AbrirEnlace(Control<LinkLabel>(form, "lblRutaErrores"));
                    for (int espera = 0; espera < 50 && (!File.Exists(abiertas) || File.ReadAllLines(abiertas).Length < 2); espera++)
                    {
                        Thread.Sleep(100);
                    }
                    string[] carpetas = File.ReadAllLines(abiertas);
                    Assert.Equal(excel, carpetas[0].Replace('\\', '/'));
                    Assert.Equal(Formulario.path, carpetas[1]);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", rutaSistema);
                Directory.Delete(explorador, true);
            }
        }
    }
}
