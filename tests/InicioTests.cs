/*
 * Checks the form's state right after it opens, and that its three download options act as a
 * single choice.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using static AppShareDownloadListItem.Tests.Usuario;
using Formulario = AppShareDownloadListItem.AppShareDownloadListItem;

namespace AppShareDownloadListItem.Tests
{
    public class InicioTests
    {
        [Fact]
        public void AlAbrir_ListaUnidadesYBloqueaLaDescargaHastaConectar()
        {
            // Before a site is connected, the drive list is filled but locked and the list,
            // download and documents controls stay disabled. Forms is the default option, and the
            // password box masks its text.
            using (Formulario form = Abrir())
            {
                var unidades = Control<ComboBox>(form, "cboxUnidad");
                Assert.NotEmpty(unidades.Items);
                Assert.False(unidades.Enabled);
                // Formulario.path is the static folder that the form makes when it opens; the
                // day's error log is written there.
                Assert.True(Directory.Exists(Formulario.path));
                Assert.False(Control<ComboBox>(form, "cbListOrigen").Enabled);
                Assert.False(Control<Button>(form, "btnDescargarList").Enabled);
                Assert.False(Control<CheckBox>(form, "chboxOpcion1Documentos").Enabled);
                Assert.True(Control<CheckBox>(form, "chboxOpcion2Formularios").Checked);
                Assert.Equal('*', Control<TextBox>(form, "txtPasswordSiteSearch").PasswordChar);
            }
        }

        [Fact]
        public void LasOpcionesDeDescargaSeExcluyen()
        {
            using (Formulario form = Abrir())
            {
                var documentos = Control<CheckBox>(form, "chboxOpcion1Documentos");
                var formularios = Control<CheckBox>(form, "chboxOpcion2Formularios");
                var informacion = Control<CheckBox>(form, "chboxOpcion3Informacion");
                // Each check clears the box checked before it. Documents clears the default forms,
                // information clears documents, and forms clears information.
                documentos.Checked = true;
                Assert.False(formularios.Checked);
                informacion.Checked = true;
                Assert.False(documentos.Checked);
                formularios.Checked = true;
                Assert.False(informacion.Checked);
            }
        }
    }
}
