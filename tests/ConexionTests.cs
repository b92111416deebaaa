using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static AppShareDownloadListItem.Tests.Usuario;
using Formulario = AppShareDownloadListItem.AppShareDownloadListItem;

namespace AppShareDownloadListItem.Tests
{
    [Collection("SharePoint")]
    public class ConexionTests
    {
        private readonly ServidorSharePoint servidor;

        public ConexionTests(ServidorSharePoint servidor)
        {
            this.servidor = servidor;
        }

        [Fact]
        public void Conectar_MuestraLasListasDelSitioYDesbloqueaLaDescarga()
        {
            using (Formulario form = Conectar(servidor.UrlSitio))
            {
                var listas = Control<ComboBox>(form, "cbListOrigen");
                // Compares the displayed text of each entry in order, so the combo must hold
                // exactly these four lists of the served site.
                Assert.Equal(new[] { "Documentos", "Imagenes", "Solicitudes", "Tareas" }, listas.Items.Cast<object>().Select(listas.GetItemText));
                listas.SelectedIndex = listas.FindStringExact("Tareas");
                // SelectedValue must parse as the Tareas list's Id, so the combo's values are list
                // Guids, not titles.
                Assert.Equal(new Guid("7e8f9a0b-4c5d-4e6f-9a7b-8c9d0e1f2a05"), new Guid(listas.SelectedValue.ToString()));
                Assert.True(listas.Enabled && Control<ComboBox>(form, "cboxUnidad").Enabled && Control<Button>(form, "btnDescargarList").Enabled);
                Assert.False(Control<TextBox>(form, "txturlSiteSearch").Enabled || Control<TextBox>(form, "txtUserSiteSearch").Enabled || Control<TextBox>(form, "txtPasswordSiteSearch").Enabled);
                Assert.False(Control<Label>(form, "lblSiteSearchError").Visible);
            }
        }

        [Theory]
        [InlineData("usuario", false, "Error no se puedo conectar al sitio, detalle del error")]
        [InlineData("DOMINIO\\usuario", true, "Verifique la URL del sitio")]
        public void ConectarSinExito_MuestraElErrorLoRegistraYNoDesbloquea(string usuario, bool puertoSinServidor, string mensaje)
        {
            string url = puertoSinServidor ? "http://127.0.0.1:" + ServidorSharePoint.PuertoLibre() + "/sites/demo" : servidor.UrlSitio;
            using (Formulario form = Conectar(url, usuario))
            {
                var error = Control<Label>(form, "lblSiteSearchError");
                Assert.True(error.Visible);
                Assert.Contains(mensaje, error.Text);
                Assert.True(Control<LinkLabel>(form, "lblRutaErrores").Visible);
                // A failed connect must also reach the log, not only the label.
                Assert.Contains("Error al cargar contento de Sharepoint", Registro());
                Assert.False(Control<ComboBox>(form, "cbListOrigen").Enabled || Control<Button>(form, "btnDescargarList").Enabled);
                // Unlike after a success, the password box stays enabled so the sign-in can be
                // tried again.
                Assert.True(Control<TextBox>(form, "txtPasswordSiteSearch").Enabled);
            }
        }
    }
}
