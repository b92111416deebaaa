/*
 * Checks that the form pulls one named file out of a form template package and loads it as XML. A
 * name the package lacks yields false and leaves the loaded document null, and a null stream or
 * empty name is refused.
 */
using System;
using System.IO;
using Xunit;
using Formulario = AppShareDownloadListItem.AppShareDownloadListItem;

namespace AppShareDownloadListItem.Tests
{
    public class InfoPathTests
    {
        /// <summary>
        /// The sample template sits in the site folder's FormServerTemplates, reached through the
        /// fixture's static path, so no server has to run.
        /// </summary>
        private static readonly string Plantilla = Path.Combine(ServidorSharePoint.Carpeta, "FormServerTemplates", "Solicitud.xsn");

        [Fact]
        public void ExtractComponent_CargaElComponenteSinSusInstruccionesDeInfoPath()
        {
            using (var form = new Formulario())
            using (Stream plantilla = File.OpenRead(Plantilla))
            {
                Assert.True(form.ExtractComponent(plantilla, "template.xml"));
                Assert.Equal("my:misCampos", form.ComponentContentInfopath.DocumentElement.Name);
                Assert.Equal(0, form.ComponentContentInfopath.SelectNodes("/processing-instruction()").Count);
            }
        }

        [Fact]
        public void ExtractComponent_SinElComponenteDevuelveFalsoYSinArgumentosFalla()
        {
            using (var form = new Formulario())
            using (Stream plantilla = File.OpenRead(Plantilla))
            {
                Assert.False(form.ExtractComponent(plantilla, "manifest.xsf"));
                Assert.Null(form.ComponentContentInfopath);
                Assert.Throws<ArgumentNullException>(() => form.ExtractComponent(null, "template.xml"));
                Assert.Throws<ArgumentNullException>(() => form.ExtractComponent(plantilla, ""));
            }
        }
    }
}
