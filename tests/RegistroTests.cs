/*
 * Checks that error reports are appended to the day's log file. Also checks that turning delimited
 * rows into a table renames repeated headers and rejects rows with more cells than headers.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using static AppShareDownloadListItem.Tests.Usuario;
using Formulario = AppShareDownloadListItem.AppShareDownloadListItem;

namespace AppShareDownloadListItem.Tests
{
    public class RegistroTests
    {
        [Fact]
        public void ReportarErrores_AgregaCadaErrorAlRegistroDelDia()
        {
            // The form's Load makes the log folder, as when the program starts.
            using (Abrir())
            {
                // The GUIDs make each message unique, so the search finds this run's lines and not
                // older ones in the same day's file. The index comparison then shows they were
                // appended in order.
                string primero = "Primer error " + Guid.NewGuid();
                string segundo = "Segundo error " + Guid.NewGuid();
                Formulario.ReportarErrores(primero, "Error de prueba");
                Formulario.ReportarErrores(segundo, "Error de prueba");
                string registro = Registro();
                Assert.True(registro.IndexOf(primero) >= 0 && registro.IndexOf(primero) < registro.IndexOf(segundo));
            }
        }

        [Fact]
        public void ConvertListToDataTable_NumeraTitulosRepetidosYDescartaFilasConCeldasDeMas()
        {
            using (Formulario form = Abrir())
            {
                // The second Title becomes 2Title, and the row 1µaµb splits on µ into ID 1, Title
                // a and 2Title b.
                DataTable tabla = form.ConvertListToDataTable(new[] { "ID", "Title", "Title" }, new[] { "1µaµb" });
                Assert.Equal(new[] { "ID", "Title", "2Title" }, tabla.Columns.Cast<DataColumn>().Select(columna => columna.ColumnName));
                Assert.Equal("b", tabla.Rows[0]["2Title"]);
                // Two cells against one header yield a table with no columns and log the
                // conversion error.
                Assert.Empty(form.ConvertListToDataTable(new[] { "ID" }, new[] { "1µ2" }).Columns);
                Assert.Contains("Error al convertir la lista en DataTable", Registro());
            }
        }
    }
}
