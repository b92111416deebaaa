/*
 * Runs a Python HTTP server over the sample site folder on a free loopback port and shares one
 * instance across the SharePoint collection. Also provides helpers that drive the form through its
 * named controls and read the day's error log. Tests run one at a time because they share the
 * form's static log folder and the export folder that Descargar deletes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Formulario = AppShareDownloadListItem.AppShareDownloadListItem;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AppShareDownloadListItem.Tests
{
    /// <summary>
    /// The sample site of stubs/sharepoint (or a copy), served on 127.0.0.1 on a free port by
    /// servidor_con_clave.py: Python's http.server, as the README starts it, with the password
    /// check that a SharePoint site makes.
    /// </summary>
    public sealed class ServidorSharePoint : IDisposable
    {
        public static readonly string Carpeta = Path.Combine(Raiz(), "stubs", "sharepoint");
        private readonly Process servidor;

        public ServidorSharePoint() : this(Carpeta)
        {
        }

        internal ServidorSharePoint(string carpeta)
        {
            Puerto = PuertoLibre();
            // The script path and folder are quoted in case they hold spaces. Stderr is read
            // asynchronously so the server's output cannot fill the pipe and stall it.
            servidor = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Raiz(), "tests", "servidor_con_clave.py") + "\" " + Puerto + " \"" + carpeta + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true
            });
            servidor.BeginErrorReadLine();
            // Tries to connect every 100 ms, up to 100 times (about ten seconds), then throws
            // rather than let tests hit a dead port.
            for (int intento = 0; intento < 100; intento++)
            {
                try
                {
                    new TcpClient("127.0.0.1", Puerto).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("El servidor de prueba no responde");
        }

        public int Puerto { get; }
        public string UrlSitio => "http://127.0.0.1:" + Puerto + "/sites/demo";

        public void Dispose()
        {
            // Kills a server that is still running, then waits until the process has really ended.
            if (!servidor.HasExited)
            {
                servidor.Kill();
            }
            servidor.WaitForExit();
        }

        public static int PuertoLibre()
        {
            // Port 0 makes the system choose an unused port. The listener is stopped at once so
            // the server can bind that port, which is known to be free only at that moment.
            var libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            int puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            return puerto;
        }

        private static string Raiz()
        {
            var carpeta = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries to the first folder holding stubs. If none exists,
            // Parent turns null and the loop throws.
            while (!Directory.Exists(Path.Combine(carpeta.FullName, "stubs")))
            {
                carpeta = carpeta.Parent;
            }
            return carpeta.FullName;
        }
    }

    /// <summary>
    /// One ServidorSharePoint is created for every class in the SharePoint collection and disposed
    /// after the last of them.
    /// </summary>
    [CollectionDefinition("SharePoint")]
    public class ColeccionSharePoint : ICollectionFixture<ServidorSharePoint>
    {
    }

    /// <summary>Drives the form as a user does: by its controls.</summary>
    public static class Usuario
    {
        public static T Control<T>(Form form, string nombre) where T : Control
        {
            // Searches nested controls as well. Single throws when the name is missing or
            // repeated, and the cast throws on another control type.
            return (T)form.Controls.Find(nombre, true).Single();
        }

        public static Formulario Abrir()
        {
            var form = new Formulario();
            form.Show();
            return form;
        }

        public static Formulario Conectar(string url, string usuario = "DOMINIO\\usuario")
        {
            Formulario form = Abrir();
            Control<TextBox>(form, "txturlSiteSearch").Text = url;
            Control<TextBox>(form, "txtUserSiteSearch").Text = usuario;
            Control<TextBox>(form, "txtPasswordSiteSearch").Text = "clave";
            Control<Button>(form, "btnConectSiteSearch").PerformClick();
            return form;
        }

        /// <summary>Chooses the list and the option, clicks Descargar and returns the export folder.</summary>
        public static string Descargar(Formulario form, string lista, string opcion)
        {
            var unidad = Control<ComboBox>(form, "cboxUnidad").SelectedValue.ToString();
            string exportacion = Path.Combine(unidad, "DownloadSharePointListItem");
            // Removes any earlier export so the returned folder holds only this click's output.
            if (Directory.Exists(exportacion))
            {
                Directory.Delete(exportacion, true);
            }
            var listas = Control<ComboBox>(form, "cbListOrigen");
            listas.SelectedIndex = listas.FindStringExact(lista);
            Control<CheckBox>(form, opcion).Checked = true;
            Control<Button>(form, "btnDescargarList").PerformClick();
            return exportacion;
        }

        public static void AbrirEnlace(LinkLabel enlace)
        {
            // OnLinkClicked is protected, so reflection calls it with the first link to raise the
            // LinkClicked handlers as a click would.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(enlace, new object[] { new LinkLabelLinkClickedEventArgs(enlace.Links[0]) });
        }

        /// <summary>The text that the form's error log holds now.</summary>
        public static string Registro()
        {
            // The file name is the log folder, then log, the day as ddMMyyyy, then .txt. Until an
            // error is written the file may not exist, so empty text is returned.
            string archivo = Formulario.path + "\\log" + DateTime.Now.ToString("ddMMyyyy") + ".txt";
            return File.Exists(archivo) ? File.ReadAllText(archivo) : string.Empty;
        }
    }
}
