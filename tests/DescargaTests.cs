using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using ClosedXML.Excel;
using Xunit;
using static AppShareDownloadListItem.Tests.Usuario;
using Formulario = AppShareDownloadListItem.AppShareDownloadListItem;

namespace AppShareDownloadListItem.Tests
{
    [Collection("SharePoint")]
    public class DescargaTests
    {
        /// <summary>
        /// Demo is the folder served as /sites/demo, so its files are the expected bytes of every
        /// download.
        /// </summary>
        private static readonly string Demo = Path.Combine(ServidorSharePoint.Carpeta, "sites", "demo");
        private readonly ServidorSharePoint servidor;

        public DescargaTests(ServidorSharePoint servidor)
        {
            this.servidor = servidor;
        }

        [Fact]
        public void Documentos_GuardaLosArchivosDeLaBibliotecaComoLosSirveElSitio()
        {
            using (Formulario form = Conectar(servidor.UrlSitio))
            {
                // Documents land in the Documentos subfolder under their own names.
                string carpeta = Path.Combine(Descargar(form, "Documentos", "chboxOpcion1Documentos"), "Documentos");
                foreach (string archivo in new[] { "informe.txt", "presupuesto.csv" })
                {
                    // The saved bytes must equal the served bytes exactly, so any change to the
                    // content during download fails here.
                    Assert.Equal(File.ReadAllBytes(Path.Combine(Demo, "Documentos", archivo)), File.ReadAllBytes(Path.Combine(carpeta, archivo)));
                }
                // The 2 is the number of files saved from this library.
                Assert.Equal("Se han descargado 2 archivos correctamente", Control<TextBox>(form, "lblErrorApp").Text);
                var enlace = Control<LinkLabel>(form, "lblRutaArchivos");
                Assert.True(enlace.Visible);
                // The link shows the folder with backslashes, so they are turned into slashes
                // before comparing with the local path.
                Assert.Equal(carpeta, enlace.Text.Replace('\\', '/'));
            }
        }

        [Fact]
        public void Documentos_ImagenesPorWebClientYFormulariosComoXml()
        {
            using (Formulario form = Conectar(servidor.UrlSitio))
            {
                // Both later downloads write into the same Documentos folder as this one.
                string carpeta = Path.Combine(Descargar(form, "Imagenes", "chboxOpcion1Documentos"), "Documentos");
                Assert.Equal(File.ReadAllBytes(Path.Combine(Demo, "Imagenes", "logo.png")), File.ReadAllBytes(Path.Combine(carpeta, "logo.png")));
                Descargar(form, "Solicitudes", "chboxOpcion1Documentos");
                // The form is compared as reformatted XML text, so only its XML content must
                // match, not its bytes or whitespace.
                Assert.Equal(XDocument.Load(Path.Combine(Demo, "Solicitudes", "solicitud2.xml")).ToString(), File.ReadAllText(Path.Combine(carpeta, "solicitud2.xml")));
            }
        }

        [Fact]
        public void Formularios_Biblioteca_GuardaElFormularioDeCadaElementoConSusValores()
        {
            using (Formulario form = Conectar(servidor.UrlSitio))
            {
                string carpeta = Path.Combine(Descargar(form, "Documentos", "chboxOpcion2Formularios"), "Formularios");
                // Each document's display form is saved as a numbered page, 1.html and 2.html for
                // the two documents.
                string pagina = File.ReadAllText(Path.Combine(carpeta, "1.html"));
                // The page holds a row per field, labelled with its display name, and sets each
                // value through innerText.
                Assert.Contains("<tr><td>Modificado por</td>", pagina);
                Assert.Contains("innerText='informe.txt'", pagina);
                Assert.Contains("innerText='Ana Pérez'", pagina);
                Assert.Contains("innerText='Luis Gómez'", File.ReadAllText(Path.Combine(carpeta, "2.html")));
                // The site lacks the display form of Imagenes: the error is logged and the item is
                // neither saved nor counted.
                carpeta = Path.Combine(Descargar(form, "Imagenes", "chboxOpcion2Formularios"), "Formularios");
                Assert.False(File.Exists(Path.Combine(carpeta, "1.html")));
                // The double space is part of the exact message shown when nothing was saved.
                Assert.Equal("No tiene archivos  para descargar", Control<TextBox>(form, "lblErrorApp").Text);
                // The log must name the display form URL that failed, built from the site URL and
                // the list's DefaultDisplayFormUrl.
                Assert.Contains(servidor.UrlSitio + "/Imagenes/Forms/DispForm.aspx", Registro());
            }
        }

        [Fact]
        public void Formularios_BibliotecaDeFormularios_AplicaLasVistasDeLaPlantilla()
        {
            using (Formulario form = Conectar(servidor.UrlSitio))
            {
                string carpeta = Path.Combine(Descargar(form, "Solicitudes", "chboxOpcion2Formularios"), "Formularios");
                // For a form library, each form gets a folder named after it, with one page per
                // view of the template, such as solicitud1view1.html.
                string pagina = File.ReadAllText(Path.Combine(carpeta, "solicitud1", "solicitud1view1.html"));
                Assert.Contains("<td>Solicitante</td><td>Ana Perez</td>", pagina);
                Assert.Contains("<td>Motivo</td><td>Curso de formacion</td>", File.ReadAllText(Path.Combine(carpeta, "solicitud2", "solicitud2view1.html")));
            }
        }

        [Fact]
        public void Informacion_ExportaUnaColumnaPorCampoVisibleYUnaFilaPorElemento()
        {
            using (Formulario form = Conectar(servidor.UrlSitio))
            {
                string libro = Path.Combine(Descargar(form, "Tareas", "chboxOpcion3Informacion"), "Excel", "Tareas.xlsx");
                using (var excel = new XLWorkbook(libro))
                {
                    IXLWorksheet hoja = excel.Worksheet("Tareas");
                    // One header cell per visible field, in the order the fields come, with ID
                    // first.
                    Assert.Equal(new[] { "ID", "Title", "Responsable", "Participantes", "Proyecto", "Relacionados", "Enlace", "Etiquetas", "Categoria", "Body", "Observaciones" },
                        hoja.Row(1).CellsUsed().Select(celda => celda.GetString()));
                    // Multi-valued fields join their values with "#;" after each one; for example,
                    // two users give "Ana Pérez#;Luis Gómez#;". An empty Observaciones is written
                    // as N/A.
                    Assert.Equal(new[] { "1", "Preparar presupuesto", "Ana Pérez", "Ana Pérez#;Luis Gómez#;", "Sede central", "Informe anual#;Presupuesto 2024#;", "http://intranet/presupuesto", "Urgente#;Finanzas#;", "Contabilidad#;", "Revisar el presupuesto con finanzas", "N/A" },
                        hoja.Row(2).Cells(1, 11).Select(celda => celda.GetString()));
                    Assert.Equal("N/A", hoja.Cell(3, 11).GetString());
                    // Row 1 is the header, and rows 2 and 3 are the list's two items.
                    Assert.Equal(3, hoja.LastRowUsed().RowNumber());
                }
            }
            // A title too long for a sheet name, with characters that a sheet name or a file name
            // cannot hold, served from a copy of the site.
            string titulo = "Tareas [finanzas] del presupuesto 2024/2025";
            string copia = Path.Combine(Path.GetTempPath(), "sitio" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(copia, "sites", "demo"));
            // Only the quoted title "Tareas" in the copied site.json is replaced, so the rest of
            // the site is served unchanged.
            File.WriteAllText(Path.Combine(copia, "sites", "demo", "site.json"), File.ReadAllText(Path.Combine(Demo, "site.json")).Replace("\"Tareas\"", "\"" + titulo + "\""));
            using (var servidorCopia = new ServidorSharePoint(copia))
            using (Formulario form = Conectar(servidorCopia.UrlSitio))
            {
                // The file name keeps the brackets and drops the "/", so "2024/2025" becomes
                // "20242025".
                string libro = Path.Combine(Descargar(form, titulo, "chboxOpcion3Informacion"), "Excel", "Tareas [finanzas] del presupuesto 20242025.xlsx");
                using (var excel = new XLWorkbook(libro))
                {
                    // Excel sheet names may not hold [ ] or / and are at most 31 characters.
                    // Dropping those characters gives "Tareas finanzas del presupuesto 20242025",
                    // and its first 31 characters are "Tareas finanzas del presupuesto".
                    Assert.Equal("Tareas finanzas del presupuesto", excel.Worksheet(1).Name);
                }
            }
            Directory.Delete(copia, true);
        }

        [Fact]
        public void Descargar_ConElServidorDetenido_InformaYDejaCorregirElInicioDeSesion()
        {
            Formulario form;
            using (var detenido = new ServidorSharePoint())
            {
                // The form connects while this server runs. Leaving the using block stops the
                // server, so the later download goes to a site that no longer answers.
                form = Conectar(detenido.UrlSitio);
            }
            using (form)
            {
                Descargar(form, "Documentos", "chboxOpcion1Documentos");
                Assert.Contains("vuelva a conectarse dando clic en Conect", Control<TextBox>(form, "lblErrorApp").Text);
                Assert.True(Control<LinkLabel>(form, "lblRutaErrores").Visible);
                // After the failed download, all three sign-in fields are enabled again so the
                // connection can be redone.
                Assert.True(Control<TextBox>(form, "txturlSiteSearch").Enabled && Control<TextBox>(form, "txtUserSiteSearch").Enabled && Control<TextBox>(form, "txtPasswordSiteSearch").Enabled);
                Assert.Contains("Error al cargar contento de Sharepoint", Registro());
            }
        }

        [Fact]
        public void LosEnlacesAbrenLasCarpetasDeArchivosYDeRegistros()
        {
            // An explorer.exe on PATH that notes each folder it is asked to open.
            string explorador = Path.Combine(Path.GetTempPath(), "explorador" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(explorador);
            string abiertas = Path.Combine(explorador, "abiertas.txt");
            // The script appends its first argument, the folder to open, as one line of
            // abiertas.txt.
            File.WriteAllText(Path.Combine(explorador, "explorer.exe"), "#!/bin/sh\nprintf '%s\\n' \"$1\" >> \"" + abiertas + "\"\n");
            Process.Start("chmod", "+x \"" + Path.Combine(explorador, "explorer.exe") + "\"").WaitForExit();
            string rutaSistema = Environment.GetEnvironmentVariable("PATH");
            // Prepending the folder puts this script ahead of any other explorer.exe on PATH.
            Environment.SetEnvironmentVariable("PATH", explorador + ":" + rutaSistema);
            try
            {
                using (Formulario form = Conectar(servidor.UrlSitio))
                {
                    string excel = Path.Combine(Descargar(form, "Tareas", "chboxOpcion3Informacion"), "Excel");
                    AbrirEnlace(Control<LinkLabel>(form, "lblRutaArchivos"));
                    AbrirEnlace(Control<LinkLabel>(form, "lblRutaErrores"));
                    // Each click starts a separate process, so the test polls up to 50 × 100 ms,
                    // five seconds, for both lines to appear.
                    for (int espera = 0; espera < 50 && (!File.Exists(abiertas) || File.ReadAllLines(abiertas).Length < 2); espera++)
                    {
                        Thread.Sleep(100);
                    }
                    string[] carpetas = File.ReadAllLines(abiertas);
                    // The files link must open the Excel folder first, and then the errors link
                    // opens the form's log folder, Formulario.path.
                    Assert.Equal(excel, carpetas[0].Replace('\\', '/'));
                    Assert.Equal(Formulario.path, carpetas[1]);
                }
            }
            finally
            {
                // PATH is restored even when an assertion fails, so later tests run with the
                // system PATH.
                Environment.SetEnvironmentVariable("PATH", rutaSistema);
                Directory.Delete(explorador, true);
            }
        }
    }
}
