using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;
using ClosedXML.Excel;
using Microsoft.Deployment.Compression.Cab;
using Microsoft.SharePoint.Client;
using File = Microsoft.SharePoint.Client.File;
using ListBox = System.Windows.Forms.ListBox;


namespace AppShareDownloadListItem
{
    public partial class AppShareDownloadListItem : System.Windows.Forms.Form
    {
        private const string SALTO_DE_LINEA = "\r\n";
        /// <summary>
        /// Log folder. Load creates it before anything can fail, because ReportarErrores opens
        /// files inside it in append mode and does not create the folder itself.
        /// </summary>
        public static string path = @"c:\logsAppEmptyListItem";
        /// <summary>
        /// Set by ReportarErrores to a sentence that names the current day's log file.
        /// </summary>
        public static string errorInforme = string.Empty;
        /// <summary>
        /// Drive root for exports. DevolverListInformation and DescargarInformacion overwrite it
        /// from the drive combo box before they write anything.
        /// </summary>
        public static string rootPath = @"C:\";
        /// <summary>
        /// Export root, computed once from rootPath when the type initializes and recomputed on
        /// each download. DescargarInformacion later points it at the Excel subfolder, and it stays
        /// there until the next DevolverListInformation call resets it.
        /// </summary>
        public static string RutaContenedorExportacion = rootPath + "DownloadSharePointListItem\\";
        /// <summary>
        /// Starts as the log folder; after each logged error ReportarErrores sets it to the log
        /// file path without ".txt". Error handlers copy it into lblRutaErrores, whose click
        /// handler replaces the text with the folder before opening it.
        /// </summary>
        public static string rutaErrores = path;
        /// <summary>
        /// Display/value pair bound to cbListOrigen (DisplayMember Title, ValueMember Value). Value
        /// holds the list GUID as a string, which the download code parses back with new Guid.
        /// </summary>
        public class AtributosList
        {
            public string Title { get; set; }
            public string Value { get; set; }

        }
        /// <summary>
        /// Subfolder names appended to RutaContenedorExportacion: Excel for the workbook,
        /// Documentos for downloaded files and page captures, Formularios for form pages.
        /// </summary>
        public const string RutaCarpeta_Excel = "Excel";
        public const string RutaCarpeta_Documentos = "Documentos";
        public const string RutaCarpeta_Html = "Formularios";
        public const string RutaCarpeta_Logs = "Logs";
        /// <summary>
        /// Plain holder of a handle, name, found flag, length and byte data for one archive entry;
        /// it has no behavior of its own.
        /// </summary>
        internal class ArchiveFile
        {
            public IntPtr Handle { get; set; }
            public string Name { get; set; }
            public bool Found { get; set; }
            public int Length { get; set; }
            public byte[] Data { get; set; }
        }

        /// <summary>
        /// Filled by OnAfterCopyFile and reset to null at the start of ExtractComponent;
        /// ExtractComponent's return value is whether it ended up non-null.
        /// </summary>
        public XmlDocument ComponentContentInfopath { get; private set; }
        /// <summary>
        /// Connection made by the connect button; null means no successful connect yet.
        /// SiteSearchConnect replaces it with a fresh context before every download, and each
        /// exporter declares a local with the same name that hides this field.
        /// </summary>
        public ClientContext contextConect = null;
        /// <summary>
        /// Last URL given to a hidden WebBrowser; the exporters set it just before waiting on the
        /// page.
        /// </summary>
        public string URLSiteDisplayForm = string.Empty;
        /// <summary>
        /// ID of the row being rendered by DescargarFormularios; wb_Completed reads it to name the
        /// saved page, so it must be set before Navigate.
        /// </summary>
        public string idItemsSite = string.Empty;
        /// <summary>
        /// JavaScript rebuilt for every row, with one statement per column, that writes the row's
        /// values into the page's spans. The page writers append it inside a script block.
        /// </summary>
        public string scriptValoresItem = string.Empty;
        /// <summary>
        /// Internal names of the exported fields joined with "µ", in the same order as the
        /// DataTable columns built by DevolverListInformation. The form exporters split it and pair
        /// it with ItemArray by index.
        /// </summary>
        public string nombresInternosColumnas = string.Empty;
        /// <summary>
        /// Script block holding related discussion messages for a reply row. wb_Completed and
        /// wb_CompletedDoc append it after the page HTML; DescargarFormularios clears it for each
        /// row.
        /// </summary>
        public string htmlReference = string.Empty;
        /// <summary>
        /// Set to 1 by SiteSearchConnect when revalidation succeeds and to 0 otherwise;
        /// btnDescargarList_Click exports only when it is 1.
        /// </summary>
        public int conexionSitio = 0;
        public bool conexionRed = true;
        /// <summary>
        /// Base name for pages captured by wb_CompletedDoc, taken from the row's Name column before
        /// navigation.
        /// </summary>
        public string nombrePaginasSite = string.Empty;
        /// <summary>
        /// Name of the folder where the form template cabinet is unpacked under Formularios;
        /// ExtractComponent also uses it as the prefix of its temporary folder.
        /// </summary>
        public string cabFolder = "SiteFolderInfopath";
        /// <summary>
        /// Names of processing instructions removed from the front of an InfoPath XML document
        /// before the XSL views are applied to it.
        /// </summary>
        public string[] camposInfopath = new string[] { "mso-infoPathSolution", "mso-application", "mso-infoPath-file-attachment-present" };

        public AppShareDownloadListItem()
        {
            InitializeComponent();
        }


        private void AppShareDownloadListItem_Load(object sender, EventArgs e)
        {
            // Creates the log folder first, so that any error logged later in the session can be
            // appended.
            VerificarCarpetaExistente(path);
            //Leyendo las unidades de disco.

            var unidades = DriveInfo.GetDrives().Where(unidad => unidad.DriveType != DriveType.CDRom);
            //Asignar la fuente de datos
            cboxUnidad.DataSource = unidades.ToList();
            //Inicializar mensaje de error.
            lblSiteSearchError.Text = "";
            // Status labels, the progress groups and the result links stay hidden until a connect
            // or download shows them.
            lblSiteSearchError.Visible = false;
            lblErrorApp.Text = "";
            lblErrorApp.Visible = false;
            grpBoxCargandoOrigen.Visible = false;
            grpBoxDescargar.Visible = false;
            this.Cursor = Cursors.Default;
            lblRutaArchivos.Visible = false;
            lblRutaErrores.Visible = false;
            lblTituloLogErrores.Visible = false;
            lblTituloBiblioteca.Visible = false;
            //por defecto formularios el chkecbox
            chboxOpcion2Formularios.Checked = true;
            // Bloquear campos. hasta conectar al sitio 
            btnDescargarList.Enabled = false;
            // Everything except the login fields and the connect button stays disabled until
            // btnConectSiteSearch_Click succeeds and calls DesbloquearOpcionesDescarga.
            cbListOrigen.Enabled = false;
            cboxUnidad.Enabled = false;
            chboxOpcion1Documentos.Enabled = false;
            chboxOpcion2Formularios.Enabled = false;
            chboxOpcion3Informacion.Enabled = false;
            grpBoxDescargar.Visible = false;
        }

        /// <summary>
        /// control que no se borre algo en el combobox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbListOrigen_KeyDown(object sender, KeyEventArgs e)
        {
            // Setting SuppressKeyPress also marks the key as handled, so the key is not passed to
            // the combo. Its text cannot be typed over or deleted, and the choice comes from the
            // drop-down list.
            e.SuppressKeyPress = true;
        }
        private void cbListOrigen_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Replacing the typed character with the null character means no text is inserted into
            // the combo's edit box.
            e.KeyChar = (char)0;
        }
        /// <summary>
        /// Same as for the list combo: no character can be typed into the drive combo, so its value
        /// is always one of the bound drives.
        /// </summary>
        private void cboxUnidad_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = (char)0;
        }
        /// <summary>
        /// Checkbox versions of the same null-character replacement, so key presses do not add
        /// text.
        /// </summary>
        private void chboxOpcion1Documentos_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = (char)0;

        }

        private void chboxOpcion2Formularios_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = (char)0;

        }
        private void chboxOpcion3Informacion_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = (char)0;

        }




        /// <summary>
        /// Evento que al seleccionar el check correspondiente se desseleccionaran las demas opciones
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chboxOpcion1Documentos_CheckedChanged(object sender, EventArgs e)
        {
            // The three options are kept mutually exclusive. Clearing the other two raises their
            // CheckedChanged, but their Checked is then false, so the handlers do not loop. If the
            // user unchecks the checked box, none is selected and a download builds the table but
            // writes nothing.
            if (chboxOpcion1Documentos.Checked)
            {
                chboxOpcion2Formularios.Checked = false;
                chboxOpcion3Informacion.Checked = false;
            }
        }
        private void chboxOpcion2Formularios_CheckedChanged(object sender, EventArgs e)
        {
            if (chboxOpcion2Formularios.Checked)
            {
                chboxOpcion3Informacion.Checked = false;
                chboxOpcion1Documentos.Checked = false;
            }
        }
        private void chboxOpcion3Informacion_CheckedChanged(object sender, EventArgs e)
        {
            if (chboxOpcion3Informacion.Checked)
            {
                chboxOpcion2Formularios.Checked = false;
                chboxOpcion1Documentos.Checked = false;
            }
        }
        private void lblRutaArchivos_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens Explorer at the path shown in the label. The path is quoted so that folders
            // with spaces arrive as one argument.
            System.Diagnostics.Process.Start("explorer.exe", "\"" + lblRutaArchivos.Text + "\"");
        }

        private void lblRutaErrores_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The label may hold the log file path without extension, set from rutaErrores. It is
            // reset to the log folder so that Explorer opens an existing folder.
            lblRutaErrores.Text = path;

            System.Diagnostics.Process.Start("explorer.exe", "\"" + lblRutaErrores.Text + "\"");
        }
        /// <summary>
        /// Conecta al sitio y muestra sus listas; GetContextOrigen informa los errores.
        /// </summary>
        private void btnConectSiteSearch_Click(object sender, EventArgs e)
        {
            // Hides any earlier connection error and shows the loading group while the synchronous
            // connect runs on the UI thread.
            lblSiteSearchError.Visible = false;
            grpBoxCargandoOrigen.Visible = true;
            StartProgress();
            // GetContextOrigen shows and logs its own errors and returns null on failure, so only
            // the null check is needed here.
            contextConect = GetContextOrigen();
            if (contextConect != null)
            {
                ListCollection listas = contextConect.Web.Lists;
                // The lists collection is loaded and fetched in one round trip before it is bound.
                contextConect.Load(listas);
                contextConect.ExecuteQuery();
                cbListOrigen.DisplayMember = "Title";
                cbListOrigen.ValueMember = "Value";
                // Each list becomes a Title/GUID pair. Later steps read cbListOrigen.SelectedValue
                // and parse it with new Guid.
                cbListOrigen.DataSource = listas.Select(l => new AtributosList { Title = l.Title, Value = l.Id.ToString() }).ToList();
                // The login fields are locked so that later calls to GetContextOrigen, which
                // reread the text boxes, connect with the same URL and user.
                BloquearComponentesLogueo();
                DesbloquearOpcionesDescarga();
                btnDescargarList.Enabled = true;
            }
            else
            {
                // The message text was already set by GetContextOrigen; here it only becomes
                // visible.
                lblSiteSearchError.Visible = true;
            }
            grpBoxCargandoOrigen.Visible = false;
            CloseProgress();
        }
        /// <summary>
        /// Descarga la lista seleccionada según la opción marcada.
        /// </summary>
        private void btnDescargarList_Click(object sender, EventArgs e)
        {
            // Builds and checks a new context from the current text boxes and sets conexionSitio.
            // If there is no earlier connection it only shows a message, and nothing below runs.
            SiteSearchConnect();
            if (conexionSitio == 1)
            {
                grpBoxDescargar.Visible = true;
                // Options and the connect button are disabled for the whole export, because every
                // step below runs synchronously with DoEvents pumping the UI.
                BloquearOpcionesDescarga();
                StartProgress();
                // SelectedValue is the GUID string stored in AtributosList.Value when the combo
                // was bound.
                List lista = contextConect.Web.Lists.GetById(new Guid(cbListOrigen.SelectedValue.ToString()));
                FieldCollection campos = lista.Fields;
                // A CamlQuery with no ViewXml carries no Where clause, so the list's items are
                // returned without a filter.
                ListItemCollection elementos = lista.GetItems(new CamlQuery());
                // The root folder URL, the fields and the items are fetched together in a single
                // ExecuteQuery.
                contextConect.Load(lista, l => l.RootFolder.ServerRelativeUrl);
                contextConect.Load(campos);
                contextConect.Load(elementos);
                contextConect.ExecuteQuery();
                // Besides building the table, this sets the export root for the chosen drive and
                // fills nombresInternosColumnas, which the form exporters read.
                DataTable dt = DevolverListInformation(elementos, campos);
                string urlLista = lista.RootFolder.ServerRelativeUrl;
                // The CheckedChanged handlers keep at most one option checked; with none checked,
                // this chain writes nothing.
                if (chboxOpcion1Documentos.Checked)
                {
                    DescargarDocumentos(dt, urlLista);
                }
                else if (chboxOpcion2Formularios.Checked)
                {
                    // Las bibliotecas tienen la columna "Name"; las demás listas se muestran con el navegador.
                    if (dt.Columns.Contains("Name"))
                    {
                        DescargarFormulariosDoc(dt, urlLista);
                    }
                    else
                    {
                        // Lists without a Name column get their display forms rendered row by row
                        // in a hidden WebBrowser.
                        DescargarFormularios(dt, urlLista);
                    }
                }
                else if (chboxOpcion3Informacion.Checked)
                {
                    // Writes the same table to an .xlsx file.
                    DescargarInformacion(dt, urlLista);
                }
                // Hides the progress group and re-enables the options. The exporters catch their
                // own exceptions, so this runs after each of them.
                grpBoxDescargar.Visible = false;
                DesbloquearOpcionesDescarga();
                CloseProgress();
            }
        }
        /// <summary>
        /// Obtener los campos correspondientes a la lista de SharePoint
        /// </summary>
        /// <param name="collListItem"></param>
        /// <param name="fields"></param>
        /// <returns></returns>
        public DataTable DevolverListInformation(Microsoft.SharePoint.Client.ListItemCollection collListItem, Microsoft.SharePoint.Client.FieldCollection fields)
        {
            // Flattens the items into strings. For every item, each visible field not excluded by
            // DetetarCamposNoRequeridos adds one value and a "µ" separator; a second pass over the
            // fields builds the column titles in the same order. ConvertListToDataTable then
            // splits both into a table of string columns.
            DataTable dt = new DataTable();
            string row = string.Empty;
            string title = string.Empty;
            List<string> rowList = new List<string>();
            string[] titles = new string[] { };
            // rootpath tiene el valor del disco seleccionado ejecutar funcion cboxunidad
            if (cboxUnidad.SelectedValue.ToString() != string.Empty)
            {
                // DriveInfo.ToString returns the drive name. For drive D this gives rootPath "D:\"
                // and an export root of "D:\DownloadSharePointListItem\".
                rootPath = cboxUnidad.SelectedValue.ToString();
                RutaContenedorExportacion = rootPath + "DownloadSharePointListItem\\";
            }
            else
            {
                // Fallback when the selection renders as empty text: exports go under drive C.
                rootPath = @"c:\";
                RutaContenedorExportacion = rootPath + "DownloadSharePointListItem\\";
            }

            // The export root is created before any exporter adds its subfolder.
            VerificarCarpetaExistente(RutaContenedorExportacion);

            dt.Clear();
            // Green progress text; the whole method runs on the UI thread, so the label shows it
            // when the form next repaints.
            lblErrorApp.Visible = true;
            lblErrorApp.ForeColor = Color.Green;
            lblErrorApp.Text = "Espere un momento mientras se consulta la información";
            foreach (ListItem item in collListItem)
            {

                foreach (Field field in fields)
                {

                    if (!field.Hidden)
                    {
                        if (!DetetarCamposNoRequeridos(field.InternalName))
                        {
                            // A missing value or an empty string becomes "N/A". Later steps treat
                            // "N/A" as absent: DescargarDocumentos skips such rows and the
                            // discussion logic tests Subject and Parent Item ID against it.
                            string val = item[field.InternalName] == null ? "N/A" : item[field.InternalName].ToString() == string.Empty ? "N/A" : item[field.InternalName].ToString();
                            // Note fields can hold rich text as HTML; StripHTML removes the tags
                            // and leaves the text and any entities.
                            if (field.TypeAsString == "Note")
                            {
                                val = StripHTML(val);
                            }
                            // Value objects such as FieldUserValue do not override ToString, so
                            // val holds their type name, and the comparisons below choose a branch
                            // by value kind. A single user contributes its LookupValue.
                            if (val == "Microsoft.SharePoint.Client.FieldUserValue")//user
                            {
                                var fieldUser = item[field.InternalName] as FieldUserValue;

                                var fieldUserValue = fieldUser.LookupValue.ToString();
                                row = row + fieldUserValue + "µ";

                            }
                            else if (val == "Microsoft.SharePoint.Client.FieldUserValue[]")//user
                            {
                                // Multi-value fields are joined with "#;" after each entry. Two
                                // users A and B give "A#;B#;" before the column separator.
                                string fieldUserValue = string.Empty;
                                var fieldUser = item[field.InternalName] as FieldUserValue[];
                                foreach (FieldUserValue value in fieldUser)
                                {
                                    fieldUserValue = fieldUserValue + value.LookupValue.ToString() + "#;";
                                }
                                row = row + fieldUserValue + "µ";


                            }
                            else if (val == "Microsoft.SharePoint.Client.FieldUrlValue")
                            {
                                // Only the URL of a hyperlink field is kept; its description is
                                // not exported.
                                var fieldUrl = item[field.InternalName] as FieldUrlValue;

                                var fieldUrlValue = fieldUrl.Url.ToString();
                                row = row + fieldUrlValue + "µ";

                            }
                            else if (val == "Microsoft.SharePoint.Client.FieldLookupValue[]")
                            {
                                // Multi-lookup values are joined like users; if the cast to
                                // FieldLookupValue[] gives null, the cell is "-".
                                string fieldLookupValue = string.Empty;
                                var fieldLookup = item[field.InternalName] as FieldLookupValue[];
                                if (fieldLookup != null)
                                {
                                    foreach (FieldLookupValue value in fieldLookup)
                                    {
                                        fieldLookupValue = fieldLookupValue + value.LookupValue.ToString() + "#;";
                                    }
                                }
                                else
                                {
                                    fieldLookupValue = "-";
                                }
                                row = row + fieldLookupValue + "µ";
                            }
                            else if (val == "Microsoft.SharePoint.Client.FieldLookupValue")
                            {
                                // A single lookup contributes only its display value, not the
                                // lookup ID.
                                var fieldLookup = item[field.InternalName] as FieldLookupValue;

                                var fieldLookupValue = fieldLookup.LookupValue.ToString();
                                row = row + fieldLookupValue + "µ";

                            }
                            else if (val == "System.String[]")
                            {
                                // Multi-choice fields arrive as string arrays and are joined with
                                // "#;" like the other multi-value kinds.
                                string fieldChoiceValue = string.Empty;
                                var fieldChoice = item[field.InternalName] as string[];
                                foreach (string value in fieldChoice)
                                {
                                    fieldChoiceValue = fieldChoiceValue + value.ToString() + "#;";
                                }
                                row = row + fieldChoiceValue + "µ";
                            }
                            else if (val == "System.Collections.Generic.Dictionary`2[System.String,System.Object]")
                            {
                                // Dictionary values contribute only the entry whose key is
                                // "Label". A dictionary holds each key once, so the result is at
                                // most one label followed by "#;".
                                var fieldTaxonomy = item[field.InternalName] as Dictionary<string, object>;
                                string fieldTaxonomyValue = string.Empty;
                                foreach (KeyValuePair<string, object> x in fieldTaxonomy.Where(x => x.Key == "Label"))
                                {
                                    fieldTaxonomyValue = fieldTaxonomyValue + x.Value.ToString() + "#;";
                                }
                                row = row + fieldTaxonomyValue + "µ";
                            }
                            else
                            {
                                // Every other value, such as numbers, dates and plain text, is
                                // written as its ToString text, so dates follow the current
                                // culture's format.
                                row = row + val + "µ";
                            }



                        }

                    }

                }
                // Drops the trailing separator and starts the next item, e.g. "1µN/Aµ" becomes
                // "1µN/A".
                rowList.Add(row.Remove(row.Length - 1, 1));
                row = "";

            }
            #region obtener las columnas de la lista
            // The titles pass applies the same two filters in the same field order as the value
            // pass, so the title at position j names the value at position j of every row.
            nombresInternosColumnas = string.Empty;
            foreach (Field field in fields)
            {
                if (!field.Hidden)
                {
                    if (!DetetarCamposNoRequeridos(field.InternalName))
                    {
                        // Display titles become column names, so two fields sharing a title
                        // collide; ConvertListToDataTable renames the later one.
                        title = title + field.Title + "µ";
                        nombresInternosColumnas = nombresInternosColumnas + field.InternalName + "µ";
                    }
                }
            }
            // Internal names carry the same separator and order. The form exporters split this
            // string and pair it with each row's ItemArray by index.
            nombresInternosColumnas = nombresInternosColumnas.Remove(nombresInternosColumnas.Length - 1, 1);
            #endregion
            string titlesCol = title.Remove(title.Length - 1, 1);
            titles = titlesCol.Split(new string[] { "µ" }, StringSplitOptions.None);
            // ConvertListToDataTable reports its own errors and returns an empty table when
            // conversion fails.
            dt = ConvertListToDataTable(titles, rowList.ToArray());
            VerificarCarpetaExistente(RutaContenedorExportacion);
            return dt;
        }
        #region DESCARGAR DOCUMNTOS Y FORMULARIOS
        public void DescargarDocumentos(DataTable dt, string urlLista)
        {
            // Saves the file behind each row into the Documentos subfolder. The list's
            // BaseTemplate decides how: template 115 rewrites the file as XML, 119 and 850 capture
            // a rendered page through wb_CompletedDoc, 101 streams the file through the client
            // object model, and any other template downloads it with WebClient. Rows without a
            // usable Name are skipped.
            bool Errores = false;
            string columnLocationContemt = string.Empty;
            string localPath = string.Empty;
            int archivosDescargados = 0;
            string respuesta = string.Empty;
            string urlAsiteDownload = string.Empty;
            // Rows are read through the "Name" column. A table without it makes the first row
            // lookup throw ArgumentException, which the outer catch logs, ending the method.
            string columnNameLink = "Name";
            try
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    lblErrorApp.ForeColor = Color.Green;
                    lblErrorApp.Text = "Iniciando la descarga de documentos. Esto puede tomar un tiempo...";
                    // The short sleep followed by DoEvents lets the new label text paint before
                    // the long synchronous work starts.
                    Thread.Sleep(5);
                    Application.DoEvents();
                    #region Seleccion de Sitio Origen
                    // A new context from the text boxes, held in a local that hides the field. If
                    // it is null, the next line throws and the catch logs it; the first use of
                    // contextConect.Web then throws again into the outer catch.
                    ClientContext contextConect = GetContextOrigen();

                    try
                    {
                        contextConect.ExecuteQuery();
                    }
                    catch (Exception ex)
                    {
                        lblRutaErrores.Text = rutaErrores;

                        MostrarBotonError();
                        DesbloquearBotonesLogueo();
                        Errores = false;
                        ReportarErrores("Error al conectarse al sistio:  " + ex.Message, "Error al descargar archivo");
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                    }
                    Web web = contextConect.Web;
                    contextConect.Load(web);
                    // The list is fetched again by its GUID on this context, and its base
                    // properties are loaded first.
                    List listDownload = web.Lists.GetById(new Guid(cbListOrigen.SelectedValue.ToString()));
                    contextConect.Load(listDownload);
                    contextConect.ExecuteQuery();
                    // Extra list properties are queued and fetched in one round trip; BaseTemplate
                    // is the one that selects the download branch below.
                    contextConect.Load(listDownload, l => l.RootFolder.ServerRelativeUrl);
                    contextConect.Load(listDownload, l => l.BaseTemplate);
                    contextConect.Load(listDownload, l => l.AllowContentTypes);
                    contextConect.Load(listDownload, l => l.BrowserFileHandling);
                    contextConect.Load(listDownload, l => l.DefaultDisplayFormUrl);
                    contextConect.Load(listDownload, l => l.DefaultView);
                    contextConect.Load(listDownload, l => l.ServerTemplateCanCreateFolders);
                    contextConect.Load(listDownload, l => l.Views);
                    contextConect.Load(listDownload, l => l.TemplateFeatureId);
                    contextConect.ExecuteQuery();
                    #endregion
                    #region Predeterminado si tiene vacios la tabla                    
                    using (var wb = new WebClient())
                    {
                        wb.Credentials = CredentialCache.DefaultCredentials;
                        wb.UseDefaultCredentials = true;
                        // Setting UseDefaultCredentials replaces Credentials with the process's
                        // default credentials, and this assignment then replaces them with the
                        // NetworkCredential of the site context, so WebClient logs in as the typed
                        // user.
                        wb.Credentials = contextConect.Credentials;
                        foreach (DataRow adjunto in dt.Rows)
                        {
                            columnLocationContemt = adjunto[columnNameLink].ToString();
                            // Only rows with a real name, not "N/A", are downloaded.
                            if (!string.IsNullOrEmpty(columnLocationContemt) && columnLocationContemt != "N/A")
                            {

                                // The local name is the file name alone, e.g.
                                // "D:\DownloadSharePointListItem\Documentos\report.docx". Files
                                // with the same name in different folders map to one path, and the
                                // later ones are skipped by the existence check.
                                localPath = RutaContenedorExportacion + RutaCarpeta_Documentos + "\\" + Path.GetFileName(columnLocationContemt);
                                if (contextConect == null)
                                {
                                    lblErrorApp.Visible = true;
                                    lblErrorApp.ForeColor = Color.Red;
                                    lblErrorApp.Text = "No fue posible conectarse al sitio" + Environment.NewLine;
                                    Thread.Sleep(5);
                                    Application.DoEvents();
                                }
                                else
                                {
                                    // The row's "ID" column picks the list item, and its File is
                                    // loaded to get the server-relative URL.
                                    var listItem = listDownload.GetItemById(Convert.ToInt32(adjunto["ID"].ToString()));
                                    contextConect.Load(listItem);
                                    contextConect.Load(listItem.File);
                                    contextConect.ExecuteQuery();
                                    var urlSite = txturlSiteSearch.Text.Split(new string[] { "/" }, StringSplitOptions.None);
                                    var siteResult = urlSite[0] + urlSite[1] + "//" + urlSite[2];
                                    urlAsiteDownload = siteResult + listItem.File.ServerRelativeUrl;

                                    try
                                    {
                                        VerificarCarpetaExistente(RutaContenedorExportacion + RutaCarpeta_Documentos);
                                        // A file already on disk is left untouched and no request
                                        // is made for it.
                                        if (System.IO.File.Exists(localPath))
                                        {
                                        }
                                        else
                                        {
                                            // Template 115: the file is read with OpenBinaryDirect
                                            // into memory, parsed as XML and written back as text.
                                            if (listDownload.BaseTemplate == 115)
                                            {
                                                var urlArchivolocal = listItem["FileRef"].ToString();
                                                FileInformation fileInfo = Microsoft.SharePoint.Client.File.OpenBinaryDirect(contextConect, urlArchivolocal);
                                                XDocument doc = new XDocument();
                                                using (fileInfo.Stream)
                                                using (MemoryStream dataStream = new MemoryStream())
                                                {
                                                    // The response stream is copied in 64 KB chunks into
                                                    // a MemoryStream, which is rewound before parsing
                                                    // because XDocument.Load reads from the current
                                                    // position.
                                                    byte[] buffer = new byte[65536];
                                                    int bytesRead = 0;
                                                    while ((bytesRead = fileInfo.Stream.Read(buffer, 0, buffer.Length)) > 0)
                                                    {
                                                        dataStream.Write(buffer, 0, bytesRead);
                                                    }
                                                    dataStream.Seek(0, SeekOrigin.Begin);
                                                    doc = XDocument.Load(dataStream);
                                                }
                                                // XDocument.ToString writes the element tree without
                                                // the XML declaration, so the saved file is the
                                                // re-serialized content rather than the original
                                                // bytes.
                                                System.IO.File.WriteAllText(localPath, doc.ToString());

                                                Thread.Sleep(12);
                                                Application.DoEvents();
                                            }
                                            else if (listDownload.BaseTemplate == 119 || listDownload.BaseTemplate == 850)
                                            {
                                                // Templates 119 and 850: the page is loaded in an
                                                // off-screen WebBrowser and wb_CompletedDoc writes
                                                // its HTML to disk.
                                                nombrePaginasSite = string.Empty;
                                                WebBrowser simulateBrowser = new WebBrowser();
                                                // A Basic Authorization header is built from
                                                // "user:password" as typed, encoded in UTF-8 and
                                                // then Base64, and sent with the extra request
                                                // headers on the navigation.
                                                byte[] authBytes = System.Text.Encoding.UTF8.GetBytes((this.txtUserSiteSearch.Text + ":" + this.txtPasswordSiteSearch.Text));
                                                string additionalHeaders = "Authorization: Basic " + Convert.ToBase64String(authBytes) + "\r\n" + "User-Agent: Mozilla/5.0 Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.3; WOW64; Trident/7.0; .NET4.0E; .NET4.0C; InfoPath.3; .NET CLR 3.5.30729; .NET CLR 2.0.50727; .NET CLR 3.0.30729)\r\nAccept:*/*\r\nX-FRAME-OPTIONS:SAMEORIGIN\r\nContent-Type: text/html; charset=ISO-8859-1\r\nAccept-Language:es-419,es;q=0.9\r\nConnection:keep-alive\r\nX-Requested-With:XMLHttpRequest\r\nX-SharePointHealthScore: 1\r\nVary: Accept-Encoding\r\nX-Powered-By: ASP.NET\r\nX-MS-InvokeApp: 1; RequireReadOnly\r\n";
                                                simulateBrowser.Navigate(urlAsiteDownload, "", null, additionalHeaders);
                                                simulateBrowser.AllowWebBrowserDrop = true;
                                                simulateBrowser.ScriptErrorsSuppressed = true;
                                                simulateBrowser.IsWebBrowserContextMenuEnabled = false;
                                                simulateBrowser.WebBrowserShortcutsEnabled = false;
                                                URLSiteDisplayForm = urlAsiteDownload;
                                                // Set before the wait loop; wb_CompletedDoc names
                                                // the saved page after this Name value.
                                                nombrePaginasSite = adjunto["Name"].ToString();
                                                simulateBrowser.ScrollBarsEnabled = false;
                                                simulateBrowser.AllowNavigation = true;
                                                simulateBrowser.Width = 1400;
                                                simulateBrowser.Height = 1800;
                                                // The handler is attached after Navigate. This still
                                                // works because DocumentCompleted is raised only
                                                // while the loop below pumps messages.
                                                simulateBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(wb_CompletedDoc);
                                                // Pumps messages until the top-level document
                                                // reports Complete; DocumentCompleted fires during
                                                // one of these DoEvents calls. The loop has no time
                                                // limit.
                                                while (simulateBrowser.ReadyState != WebBrowserReadyState.Complete)
                                                {
                                                    Application.DoEvents();
                                                }
                                                Thread.Sleep(2);
                                                simulateBrowser.Dispose();
                                            }
                                            else if (listDownload.BaseTemplate == 101)
                                            {
                                                // Template 101: FileRef gives the server-relative
                                                // path. OpenBinaryStream's result has data only
                                                // after ExecuteQuery, and CopyStream then writes it
                                                // to disk.
                                                var urlDocumento = listItem["FileRef"].ToString();
                                                var documento = web.GetFileByServerRelativeUrl(urlDocumento);
                                                //Se carga le archivo.
                                                contextConect.Load(documento);
                                                //Descargarlo
                                                var result = documento.OpenBinaryStream();
                                                contextConect.ExecuteQuery();
                                                if (documento != null)
                                                {
                                                    using (System.IO.Stream fileContent = System.IO.File.Create(localPath))
                                                    {
                                                        CopyStream(result.Value, fileContent);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                //Descargar archivo
                                                wb.DownloadFile(urlAsiteDownload, localPath);
                                            }
                                        }
                                        // A two-second pause after each row, so a list of N rows
                                        // with files takes at least 2N seconds.
                                        Thread.Sleep(2000);
                                        Application.DoEvents();
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure on one file is logged and shown through the
                                        // error link; continue skips the counter and goes to the
                                        // next row.
                                        lblRutaErrores.Text = rutaErrores;
                                        MostrarBotonError();
                                        DesbloquearBotonesLogueo();
                                        ReportarErrores("Error al descargar el archivo (" + urlAsiteDownload + "): " + ex.Message, "Error al descargar archivo");
                                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                                        Errores = true;
                                        continue;
                                    }

                                    // Counts the rows whose download did not fail; a file that
                                    // already exists is counted too.
                                    archivosDescargados++;
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-file try end the loop; files already saved stay on disk
                // and are counted below.
                lblRutaErrores.Text = rutaErrores;

                MostrarBotonError();
                DesbloquearBotonesLogueo();
                Errores = false;
                ReportarErrores("Error al descargar el archivo (" + urlAsiteDownload + "): " + ex.Message, "Error al descargar archivo");
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }

            if (archivosDescargados > 0)
            {
                // Singular or plural noun for the summary, e.g. 1 gives "archivo" and 3 gives
                // "archivos".
                respuesta = archivosDescargados == 1 ? "archivo" : "archivos";
                lblErrorApp.ForeColor = Color.Green;
                lblErrorApp.Text = "Se han descargado " + archivosDescargados + " " + respuesta + " correctamente";
                Thread.Sleep(5);
                Application.DoEvents();
                //ruta donde exporto los archivos
                lblRutaArchivos.Text = RutaContenedorExportacion + RutaCarpeta_Documentos;
                lblRutaArchivos.Visible = true;
                lblTituloBiblioteca.Visible = true;
            }
            else
            {
                lblRutaArchivos.Visible = false;
                lblTituloBiblioteca.Visible = false;
                lblErrorApp.ForeColor = Color.Green;
                lblErrorApp.Text = "No tiene archivos  para descargar";
            }
            Cursor.Current = Cursors.Default;
        }
        public void DescargarFormularios(DataTable dt, string urlLista)
        {
            // Renders each row's display form in an off-screen WebBrowser. wb_Completed saves each
            // page as Formularios\<ID>.html, adding the row's values through scriptValoresItem
            // and, for discussion replies, the related messages through htmlReference.
            bool Errores = false;
            int archivosDescargados = 0;
            string urlAsiteDownload = string.Empty;
            try
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    lblErrorApp.ForeColor = Color.Green;
                    lblErrorApp.Text = "Iniciando la descarga de formularios. Esto puede tomar un tiempo...";
                    Thread.Sleep(5);
                    Application.DoEvents();
                    #region Seleccion de Sitio Origen
                    // Same reconnect as in DescargarDocumentos: a null context is logged here and
                    // makes the next use throw into the outer catch.
                    ClientContext contextConect = GetContextOrigen();
                    try
                    {
                        contextConect.ExecuteQuery();
                    }
                    catch (Exception ex)
                    {
                        lblRutaErrores.Text = rutaErrores;

                        MostrarBotonError();
                        DesbloquearBotonesLogueo();
                        Errores = false;
                        ReportarErrores("Error al conectarse al sistio:  " + ex.Message, "Error al descargar archivo");
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                    }
                    Web web = contextConect.Web;
                    contextConect.Load(web);
                    List listDownload = web.Lists.GetById(new Guid(cbListOrigen.SelectedValue.ToString()));
                    contextConect.Load(listDownload);
                    contextConect.ExecuteQuery();
                    FieldCollection fieldsList = listDownload.Fields;
                    contextConect.Load(fieldsList);
                    contextConect.ExecuteQuery();
                    // The root folder URL, the display form URL, the base type and template and
                    // the site URL are fetched in a single round trip.
                    contextConect.Load(listDownload, l => l.RootFolder.ServerRelativeUrl);
                    contextConect.Load(listDownload, l => l.DefaultDisplayFormUrl);
                    contextConect.Load(listDownload, l => l.BaseType);
                    contextConect.Load(listDownload, l => l.BaseTemplate);
                    contextConect.Load(contextConect.Site, s => s.Url);
                    contextConect.ExecuteQuery();
                    bool esForoDeDiscusion = false;
                    // Template 108 is treated as a discussion list, which turns on the
                    // related-message block for reply rows below.
                    if (listDownload.BaseTemplate == 108)
                    {
                        esForoDeDiscusion = true;
                    }

                    #endregion
                    #region Predeterminado si tiene vacios la tabla Formularios Creados                  
                    foreach (DataRow adjunto in dt.Rows)
                    {
                        // aqui va el container
                        VerificarCarpetaExistente(RutaContenedorExportacion + RutaCarpeta_Html);
                        // ID as text from the table; it forms the query string and, through
                        // idItemsSite, the saved page's name.
                        var itemId = adjunto["ID"].ToString();
                        var urlSite = txturlSiteSearch.Text.Split(new string[] { "/" }, StringSplitOptions.None);
                        var siteResult = urlSite[0] + urlSite[1] + "//" + urlSite[2];
                        string uriItemForm = listDownload.DefaultDisplayFormUrl != null ? siteResult + listDownload.DefaultDisplayFormUrl : siteResult + listDownload.RootFolder.ServerRelativeUrl + "/DispForm.aspx";
                        urlAsiteDownload = uriItemForm + "?ID=" + itemId;
                        // wb_Completed reads this field to name the file, so it is set before the
                        // navigation for the same row.
                        idItemsSite = itemId;
                        string[] columnasInternas = nombresInternosColumnas.Split(new string[] { "µ" }, StringSplitOptions.None);
                        scriptValoresItem = string.Empty;
                        for (int j = 0; j < columnasInternas.Length; j++)
                        {
                            // ItemArray[j] is read by position against columnasInternas[j]. This
                            // relies on the DataTable columns and nombresInternosColumnas being
                            // produced in the same field order by DevolverListInformation, which
                            // must have run first.
                            string wbContenido = adjunto.ItemArray[j].ToString();
                            if (wbContenido.Length > 0)
                            {
                                wbContenido = wbContenido.Trim();
                            }
                            // For each column, a statement that sets the innerText of the first
                            // span whose data-sp-options attribute contains the column's internal
                            // name, if such a span exists. Non-breaking-space entities and bullets
                            // are removed, apostrophes become ´, and CodificarCadenaJs escapes the
                            // rest for the single-quoted literal.
                            scriptValoresItem = scriptValoresItem + "document.querySelector('span[data-sp-options*=" + '"' + columnasInternas[j] + '"' + "]')!==null ? document.querySelector('span[data-sp-options*=" + '"' + columnasInternas[j] + '"' + "]').innerText='" + CodificarCadenaJs(wbContenido.Replace("&#160;", "").Replace("•", "").Replace("'", "´")) + "':'';";
                        }

                        // Only a reply gets the related-message block; every other row starts without it.
                        htmlReference = string.Empty;
                        // Reply handling applies only to lists with template 108.
                        if (esForoDeDiscusion)
                        {
                            string userRow = string.Empty;
                            string titleRow = string.Empty;
                            string bodyRow = string.Empty;
                            string idRow = string.Empty;
                            // A row with no Subject but with a Parent Item ID is taken as a reply.
                            // The columns are looked up by display title, so a list without
                            // "Subject" or "Parent Item ID" throws here into the outer catch.
                            if (adjunto["Subject"].ToString() == "N/A" && adjunto["Parent Item ID"].ToString() != "N/A")
                            {
                                // Finds the parent row by ID. Field<string> works because every
                                // column built by ConvertListToDataTable holds strings.
                                var listRowMensaje = (from myRow in dt.AsEnumerable()
                                                      where myRow.Field<string>("ID") == adjunto["Parent Item ID"].ToString()
                                                      select new
                                                      {
                                                          userMensajeRow = myRow.Field<string>("Created By"),
                                                          titleMensajeRow = myRow.Field<string>("Subject"),
                                                          bodyMensajeRow = myRow.Field<string>("Body"),
                                                          idRow = myRow.Field<string>("ID"),
                                                      }).ToList();
                                if (listRowMensaje.Count() > 0)
                                {
                                    htmlReference = "";
                                    // Adds the rows whose Parent Item ID equals this row's ID,
                                    // i.e. the direct replies to the current message.
                                    var commentInOut = ComentariosAnidados(dt, adjunto["Parent Item ID"].ToString(), adjunto["ID"].ToString(), null);
                                    foreach (var node in listRowMensaje)
                                    {
                                        userRow = node.userMensajeRow;
                                        titleRow = node.titleMensajeRow;
                                        bodyRow = node.bodyMensajeRow;
                                        idRow = node.idRow;
                                        // Every value passes through CodificarTextoHtml, so
                                        // quotes, tags and line breaks in messages cannot end the
                                        // JavaScript string it is placed in.
                                        htmlReference = htmlReference + "<b>related messages first:</b><br/>Create  By: " + CodificarTextoHtml(userRow) + "<br/>Subject : " + CodificarTextoHtml(titleRow) + "<br/>Body : " + CodificarTextoHtml(bodyRow) + "<br/>ID : " + CodificarTextoHtml(idRow) + "<br/><br/>";
                                    }
                                    // Wraps the messages in a script that parses them through a
                                    // temporary div and inserts them before the element with id
                                    // idAttachmentsRow. The script needs that element, and it runs
                                    // when the saved page is opened.
                                    htmlReference = " <script type='text/javascript'>var scriptMensaje = '" + htmlReference + commentInOut + "'; var child = document.getElementById('idAttachmentsRow');var parent = child.parentNode;var helperdiv = document.createElement('div');helperdiv.innerHTML = scriptMensaje;while (helperdiv.firstChild){ parent.insertBefore(helperdiv.firstChild, child);}</script> ";
                                }

                            }

                        }

                        try
                        {
                            
                            WebBrowser simulateBrowser = new WebBrowser();
                            byte[] authBytes = System.Text.Encoding.UTF8.GetBytes((this.txtUserSiteSearch.Text + ":" + this.txtPasswordSiteSearch.Text));
                            // Same Basic Authorization header as in DescargarDocumentos, but with
                            // only a User-Agent line added.
                            string additionalHeaders = "Authorization: Basic " + Convert.ToBase64String(authBytes) + "\r\nUser-Agent: MyUserAgent\r\n";
                            simulateBrowser.Navigate(urlAsiteDownload, "", null, additionalHeaders);
                            simulateBrowser.AllowWebBrowserDrop = true;
                            simulateBrowser.ScriptErrorsSuppressed = true;
                            simulateBrowser.IsWebBrowserContextMenuEnabled = false;
                            simulateBrowser.WebBrowserShortcutsEnabled = false;
                            URLSiteDisplayForm = urlAsiteDownload;
                            simulateBrowser.ScrollBarsEnabled = false;
                            simulateBrowser.AllowNavigation = true;
                            simulateBrowser.Width = 1400;
                            simulateBrowser.Height = 1800;
                            // wb_Completed writes the page using idItemsSite, scriptValoresItem
                            // and htmlReference as they are set for this row.
                            simulateBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(wb_Completed);
                            // Blocks the row until the page completes, so the shared fields cannot
                            // change before the handler reads them.
                            while (simulateBrowser.ReadyState != WebBrowserReadyState.Complete)
                            {
                                Application.DoEvents();
                            }
                            Thread.Sleep(2);
                            simulateBrowser.Dispose();
                        }
                        catch (Exception ex)
                        {
                            // A navigation failure is logged, the row is not counted and the loop
                            // goes on with the next row.
                            lblRutaErrores.Text = rutaErrores;
                            MostrarBotonError();
                            DesbloquearBotonesLogueo();
                            Errores = true;
                            ReportarErrores("Error al descargar el archivo (" + urlAsiteDownload + "): " + ex.Message, "Error al descargar archivo");
                            continue;
                        }
                        // The count goes up once the wait ends, whether or not wb_Completed
                        // managed to write the file.
                        archivosDescargados++;
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                lblRutaErrores.Text = rutaErrores;

                MostrarBotonError();
                DesbloquearBotonesLogueo();
                Errores = false;
                ReportarErrores("Error al descargar el archivo (" + urlAsiteDownload + "): " + ex.Message, "Error al descargar archivo");
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            // A success only shows the folder link; unlike the other exporters, it does not write
            // a count message into the status label.
            if (archivosDescargados > 0)
            {
                //ruta donde exporto los archivos
                lblRutaArchivos.Text = RutaContenedorExportacion + RutaCarpeta_Html;
                lblRutaArchivos.Visible = true;
                lblTituloBiblioteca.Visible = true;

            }
            else
            {

                lblRutaArchivos.Visible = false;
                lblTituloBiblioteca.Visible = false;
                lblErrorApp.ForeColor = Color.Green;
                lblErrorApp.Text = "No tiene archivos  para descargar";
            }
        }
        public void DescargarFormulariosDoc(DataTable dt, string urlLista)
        {
            // Exports document-library rows as HTML. For a template-115 library it downloads the
            // form template cabinet once, unpacks its XSL views and writes one page per view for
            // each item's XML. For other libraries it downloads each item's display form as raw
            // HTML and saves it as Formularios\<ID>.html.
            bool Errores = false;
            int archivosDescargados = 0;
            string respuesta = string.Empty;
            string urlAsiteDownload = string.Empty;
            string contenidoFormulario = string.Empty;
            string nombreFormulario = string.Empty;
            string rutaGuardaTemporal = string.Empty;
            string rutaTemporal = string.Empty;
            try
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    lblErrorApp.ForeColor = Color.Green;
                    lblErrorApp.Text = "Iniciando la descarga de formularios. Esto puede tomar un tiempo...";
                    Thread.Sleep(5);
                    Application.DoEvents();
                    #region Seleccion de Sitio Origen
                    ClientContext contextConect = GetContextOrigen();
                    try
                    {
                        contextConect.ExecuteQuery();
                    }
                    catch (Exception ex)
                    {
                        lblRutaErrores.Text = rutaErrores;

                        MostrarBotonError();
                        DesbloquearBotonesLogueo();
                        Errores = false;
                        ReportarErrores("Error al conectarse al sistio:  " + ex.Message, "Error al descargar archivo");
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                    }
                    Web web = contextConect.Web;
                    contextConect.Load(web);
                    List listDownload = web.Lists.GetById(new Guid(cbListOrigen.SelectedValue.ToString()));
                    contextConect.Load(listDownload);
                    contextConect.ExecuteQuery();
                    contextConect.Load(listDownload, l => l.RootFolder.ServerRelativeUrl);
                    contextConect.Load(listDownload, l => l.DefaultDisplayFormUrl);
                    contextConect.Load(listDownload, l => l.BaseTemplate);                   
                    contextConect.Load(contextConect.Site, s => s.Url);
                    contextConect.ExecuteQuery();
                    bool plantillaFormulario = false;
                    // Parsing the typed URL as a Uri makes a malformed address throw
                    // UriFormatException here, which the outer catch logs before any row runs.
                    var uri = new Uri(this.txturlSiteSearch.Text);
                    string[] urlSite = txturlSiteSearch.Text.Split(new string[] { "/" }, StringSplitOptions.None);
                    var siteResultadoPath = urlSite[0] + urlSite[1] + "//" + urlSite[2];
                    string ructaplantillaDocumento = string.Empty;
                    string typeTemplateContentList = string.Empty;
                    if (listDownload.BaseTemplate == 115)
                    {
                        plantillaFormulario = true;
                        ContentTypeCollection sourceContentType = listDownload.ContentTypes;
                        contextConect.Load(sourceContentType);
                        contextConect.ExecuteQuery();
                        // Only the first content type is used: its document template URL gives the
                        // cabinet's file name and its ID feeds the CAML filter below.
                        ructaplantillaDocumento = sourceContentType[0].DocumentTemplateUrl;
                        typeTemplateContentList = sourceContentType[0].Id.StringValue;
                    }
                    #endregion

                    #region Predeterminado si tiene vacios la tabla Formularios Creados                  
                    using (var wb = new WebClient())
                    {
                        wb.Credentials = CredentialCache.DefaultCredentials;
                        wb.UseDefaultCredentials = true;
                        // As in DescargarDocumentos, the final assignment leaves the site
                        // context's NetworkCredential on the WebClient.
                        wb.Credentials = contextConect.Credentials;
                        foreach (DataRow adjunto in dt.Rows)
                        {
                            nombreFormulario = adjunto["Name"].ToString();
                            var itemId = adjunto["ID"].ToString();
                            // aqui va el container
                            VerificarCarpetaExistente(RutaContenedorExportacion + RutaCarpeta_Html);
                            // Output path without extension, e.g. "...\Formularios\7"; the
                            // display-form branch adds ".html".
                            rutaGuardaTemporal = RutaContenedorExportacion + RutaCarpeta_Html + "\\" + itemId;
                            // Display-form libraries use the list's DefaultDisplayFormUrl on the
                            // site's host; in template mode this URL appears only in error
                            // messages.
                            urlAsiteDownload = !plantillaFormulario ? siteResultadoPath + listDownload.DefaultDisplayFormUrl : siteResultadoPath + "/_layouts/15/FormServer.aspx";
                            var nameFile = Path.GetFileName(nombreFormulario);
                            // Same per-column script as in DescargarFormularios, pairing internal
                            // names with ItemArray by index.
                            string[] columnasInternas = nombresInternosColumnas.Split(new string[] { "µ" }, StringSplitOptions.None);
                            scriptValoresItem = string.Empty;
                            for (int j = 0; j < columnasInternas.Length; j++)
                            {
                                string wbContenido = adjunto.ItemArray[j].ToString();
                                if (wbContenido.Length > 0)
                                {
                                    wbContenido = wbContenido.Trim();
                                }
                                scriptValoresItem = scriptValoresItem + "document.querySelector('span[data-sp-options*=" + '"' + columnasInternas[j] + '"' + "]')!==null ? document.querySelector('span[data-sp-options*=" + '"' + columnasInternas[j] + '"' + "]').innerText='" + CodificarCadenaJs(wbContenido.Replace("&#160;", "").Replace("•", "").Replace("'", "´")) + "': '';";
                            }

                            try
                            {
                                Thread.Sleep(80);
                                Application.DoEvents();
                                NameValueCollection nameValueCollectionQueryString = new NameValueCollection();
                                if (!plantillaFormulario)
                                {

                                    // WebClient appends the collection as "?ID=<id>" to the
                                    // request. DownloadString returns the server's HTML without
                                    // running any of its scripts.
                                    nameValueCollectionQueryString.Add("ID", itemId);
                                    wb.QueryString = nameValueCollectionQueryString;
                                    contenidoFormulario = wb.DownloadString(urlAsiteDownload);
                                }
                                else
                                {
                                    
                                    // All items share one cabinet folder, so the XSL views
                                    // unpacked for the first item serve every later item.
                                    string rutaDestinoCab = RutaContenedorExportacion + RutaCarpeta_Html + "\\" + cabFolder;
                                    VerificarCarpetaExistente(rutaDestinoCab);
                                    ListItem plantilla = listDownload.GetItemById(itemId);
                                    contextConect.Load(plantilla);
                                    contextConect.ExecuteQuery();
                                    //CAB OBTENER
                                    #region Cab Download
                                    if (archivosDescargados == 0)
                                    {
                                        // The template is fetched while the counter is still 0, so
                                        // it is fetched again for each item that fails before one
                                        // succeeds.
                                        string cabName = System.IO.Path.GetFileName(ructaplantillaDocumento);
                                        // A second context on the host root, because the "Form
                                        // Templates" list is read from the root site and not from
                                        // the typed site.
                                        ClientContext contextUrlSite = GetContextOrigenBaseURL();
                                        Web webUrlSite = contextUrlSite.Web;
                                        contextUrlSite.Load(webUrlSite);
                                        contextUrlSite.ExecuteQuery();
                                        // GetByTitle does not fail until ExecuteQuery; a root site
                                        // without this list throws there, and the row's catch
                                        // handles it.
                                        List listFormTemplate = webUrlSite.Lists.GetByTitle("Form Templates");
                                        contextUrlSite.Load(listFormTemplate);
                                        contextUrlSite.ExecuteQuery();
                                        CamlQuery camlQueryItem = new CamlQuery();
                                        // RecursiveAll takes items in every folder. The Neq filter
                                        // keeps items whose ContentTypeId differs from the
                                        // library's first content type.
                                        camlQueryItem.ViewXml = "<View  Scope='RecursiveAll'>" +
                                                                 "<Query>" +
                                                                     "<Where>" +
                                                                         "<Neq>" +
                                                                                "<FieldRef Name='ContentTypeId' />" +
                                                                                "<Value Type='Text'>" + typeTemplateContentList + "</Value>" +
                                                                        "</Neq>" +
                                                                     "</Where>" +
                                                                "</Query>" +
                                                             "</View>";
                                        ListItemCollection collListFormTemplate = listFormTemplate.GetItems(camlQueryItem);
                                        contextUrlSite.Load(collListFormTemplate);
                                        contextUrlSite.ExecuteQuery();
                                        if (collListFormTemplate.Count() > 0)
                                        {
                                            foreach (ListItem FormTemplate in collListFormTemplate)
                                            {
                                                var urlArchivolocal = FormTemplate["FileRef"].ToString();
                                                var fileGetFormInfoPath = webUrlSite.GetFileByServerRelativeUrl(urlArchivolocal);
                                                //Se carga le archivo.
                                                contextUrlSite.Load(fileGetFormInfoPath);
                                                //Descargarlo
                                                var result = fileGetFormInfoPath.OpenBinaryStream();
                                                contextUrlSite.ExecuteQuery();
                                                if (fileGetFormInfoPath != null)
                                                {
                                                    // Every matching template is written to the same
                                                    // .cab path, which replaces the previous one, and is
                                                    // unpacked into one folder, so files with equal
                                                    // names from later templates overwrite earlier ones.
                                                    rutaTemporal = RutaContenedorExportacion + RutaCarpeta_Html + "\\" + cabName + ".cab";
                                                    using (System.IO.Stream fileContent = System.IO.File.Create(rutaTemporal))
                                                    {
                                                        CopyStream(result.Value, fileContent);
                                                        Thread.Sleep(500);
                                                        Application.DoEvents();
                                                    }
                                                    Thread.Sleep(5);
                                                    Application.DoEvents();
                                                    // Path.Combine returns its second argument when that
                                                    // argument is an absolute path, so this opens
                                                    // rutaTemporal itself.
                                                    CabInfo cabI = new CabInfo(Path.Combine(rutaDestinoCab, rutaTemporal));
                                                    cabI.Unpack(rutaDestinoCab);
                                                }
                                            }
                                        }
                                    }
                                    #endregion
                                    // Each XSL view found in the unpacked template produces one
                                    // HTML page per item.
                                    string []fileXsltList  = Directory.GetFiles(rutaDestinoCab, "*.xsl");
                                    // Folder named after the text before the first dot of the
                                    // item's name, e.g. "form1.v2.xml" gives "form1".
                                    string rutaDocument = RutaContenedorExportacion +  RutaCarpeta_Html + "\\" + nombreFormulario.Split(new string[] { "." }, StringSplitOptions.None)[0];
                                    VerificarCarpetaExistente(rutaDocument);
                                    string urlArchivolocalInfoPath = plantilla["FileRef"].ToString();
                                    FileInformation fileInfo = Microsoft.SharePoint.Client.File.OpenBinaryDirect(contextConect, urlArchivolocalInfoPath);
                                    XDocument doc = new XDocument();
                                    string rutaBody = rutaDocument + "\\" + nameFile;
                                    using (fileInfo.Stream)
                                    using (MemoryStream dataStream = new MemoryStream())
                                    {
                                        // The item's XML is buffered in 64 KB chunks, rewound and
                                        // parsed, then written as text without its XML
                                        // declaration.
                                        byte[] buffer = new byte[65536];
                                        int bytesRead = 0;
                                        while ((bytesRead = fileInfo.Stream.Read(buffer, 0, buffer.Length)) > 0)
                                        {
                                            dataStream.Write(buffer, 0, bytesRead);
                                        }
                                        dataStream.Seek(0, SeekOrigin.Begin);
                                        doc = XDocument.Load(dataStream);
                                    }
                                    System.IO.File.WriteAllText(rutaDocument + "\\" + nameFile, doc.ToString());
                                    for (int i = 0; i < fileXsltList.Count(); i++)
                                    {
                                        string xstFile = fileXsltList[i];
                                        string xstFileName = Path.GetFileName(xstFile);
                                        StringBuilder result = new StringBuilder();
                                        // The transform writes into a StringBuilder, which becomes
                                        // the body of the page written below.
                                        using (XmlWriter writer = XmlWriter.Create(result))
                                        {
                                            XslCompiledTransform xslt = new XslCompiledTransform();
                                            xslt.Load(xstFile);
                                            XsltArgumentList argsList = new XsltArgumentList();
                                            XmlDocument xmlDoc = new XmlDocument();
                                            // With no resolver, external DTDs and entities are not
                                            // fetched while the XML loads.
                                            xmlDoc.XmlResolver = null;
                                            xmlDoc.Load(rutaBody);
                                            // Namespace declarations and xml:lang are removed from
                                            // the root element. RemoveNamedItem returns null for a
                                            // missing name, so absent attributes do not cause an
                                            // error.
                                            var atributes = xmlDoc.DocumentElement.Attributes;
                                            atributes.RemoveNamedItem("xmlns:xsi");
                                            atributes.RemoveNamedItem("xmlns:pc");
                                            atributes.RemoveNamedItem("xmlns:ma");
                                            atributes.RemoveNamedItem("xmlns:d");
                                            atributes.RemoveNamedItem("xmlns:q");
                                            atributes.RemoveNamedItem("xmlns:dfs");
                                            atributes.RemoveNamedItem("xmlns:dms");
                                            atributes.RemoveNamedItem("xmlns:tns");
                                            atributes.RemoveNamedItem("xmlns:soap");
                                            atributes.RemoveNamedItem("xmlns:soapenc");
                                            atributes.RemoveNamedItem("xmlns:tm");
                                            atributes.RemoveNamedItem("xmlns:ns1");
                                            atributes.RemoveNamedItem("xmlns:mime");
                                            atributes.RemoveNamedItem("xmlns:http");
                                            atributes.RemoveNamedItem("xmlns:soap12");
                                            atributes.RemoveNamedItem("xmlns:wsdl");
                                            atributes.RemoveNamedItem("xmlns:my");
                                            atributes.RemoveNamedItem("xmlns:xd");
                                            atributes.RemoveNamedItem("xml:lang");
                                            // Checks the current first child against each name in
                                            // array order, removing it on a match. Instructions in
                                            // a different order are not all removed: if
                                            // mso-application comes before mso-infoPathSolution,
                                            // the second one stays.
                                            for (int j = 0; j < camposInfopath.Count(); j++)
                                            {
                                                if (xmlDoc.FirstChild.LocalName == camposInfopath[j])
                                                {
                                                    xmlDoc.RemoveChild(xmlDoc.FirstChild);
                                                }
                                            }
                                            // The edited document is saved over the item's XML, so
                                            // the next view for the same item loads the already
                                            // stripped file.
                                            xmlDoc.Save(rutaBody);
                                            Thread.Sleep(5);
                                            Application.DoEvents();
                                            // A failing transform only sets the flag; the page is
                                            // still written with whatever output was produced.
                                            try
                                            {
                                                xslt.Transform(xmlDoc, argsList, writer);
                                            }
                                            catch
                                            {
                                                Errores = true;
                                            }
                                        }
                                        Thread.Sleep(20);
                                        Application.DoEvents();

                                        string res = result.ToString();

                                        // The relative resource paths resolve against the
                                        // process's working directory, not the executable's
                                        // folder.
                                        string strFilePath = "Resources\\cssEstilos.txt";
                                        string cssEstilos = System.IO.File.ReadAllText(strFilePath);
                                        string strFilePath2 = "Resources\\jsDisabled.txt";
                                        string templatejs = System.IO.File.ReadAllText(strFilePath2);
                                        res = "<style type='text/css'>" + cssEstilos + "</style>" + res + "<script type='text/javascript'>" + templatejs + scriptValoresItem + "</script><script type='text/javascript'> document.querySelector('#idAttachmentsRow')== null? '' : document.querySelector('#idAttachmentsRow').setAttribute('style', 'display:inline !important');document.querySelector('#idAttachmentsRow>.ms-formbody')== null ? '' : document.querySelector('#idAttachmentsRow>.ms-formbody').innerHTML  ='<a href=" + '"' + "../Documentos/" + nameFile + '"' + " target=" + '"' + "_blank" + '"' + ">" + nameFile + "</a>' </script>";

                                        //Guardar resultado para luego mostrar en el Browser
                                        System.IO.File.WriteAllText(rutaBody.Replace(".xml", "") + xstFileName.Replace(".xsl", "") + ".html", res);
                                    }
                                    Thread.Sleep(2);
                                }
                                Thread.Sleep(40);
                                Application.DoEvents();
                            }
                            catch (Exception ex)
                            {
                                lblRutaErrores.Text = rutaErrores;
                                MostrarBotonError();
                                DesbloquearBotonesLogueo();
                                Errores = true;
                                ReportarErrores("Error al descargar el archivo (" + urlAsiteDownload + "): " + ex.Message, "Error al descargar archivo");
                                System.Windows.Forms.Cursor.Current = Cursors.Default;
                                // The item is not counted and no page is written for it.
                                continue;
                            }

                            try
                            {
                                if (!plantillaFormulario)
                                {
                                    Thread.Sleep(8);
                                    Application.DoEvents();
                                    string strFilePath = "Resources\\cssEstilos.txt";
                                    string cssEstilos = System.IO.File.ReadAllText(strFilePath);
                                    string strFilePath2 = "Resources\\jsDisabled.txt";
                                    string templatejs = System.IO.File.ReadAllText(strFilePath2);
                                    // Same wrapper as in template mode, applied to the raw
                                    // display-form HTML downloaded above.
                                    contenidoFormulario = "<style type='text/css'>" + cssEstilos + "</style>" + contenidoFormulario + "<script type='text/javascript'>" + templatejs + scriptValoresItem + "</script><script type='text/javascript'>document.querySelector('#idAttachmentsRow') == null ? '' :document.querySelector('#idAttachmentsRow').setAttribute('style', 'display:inline !important');document.querySelector('#idAttachmentsRow>.ms-formbody')== null ? '' : document.querySelector('#idAttachmentsRow>.ms-formbody').innerHTML  ='<a href=" + '"' + "../Documentos/" + nameFile + '"' + " target=" + '"' + "_blank" + '"' + ">" + nameFile + "</a>' </script>";
                                    System.IO.File.WriteAllText(rutaGuardaTemporal + ".html", contenidoFormulario);
                                    Thread.Sleep(12);
                                    Application.DoEvents();
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failed write is logged, but the row still reaches the counter
                                // below.
                                lblRutaErrores.Text = rutaErrores;
                                MostrarBotonError();
                                DesbloquearBotonesLogueo();
                                Errores = false;
                                ReportarErrores("Error al descargar el archivo en el disco, detalle (" + rutaGuardaTemporal + "): " + ex.Message, "Error al descargar archivo");
                                System.Windows.Forms.Cursor.Current = Cursors.Default;
                            }
                            archivosDescargados++;
                        }
                    }
                    #endregion
                    if (archivosDescargados != 0)
                    {
                        lblRutaArchivos.Text = RutaContenedorExportacion + RutaCarpeta_Html;
                        lblRutaArchivos.Visible = true;
                        lblTituloBiblioteca.Visible = true;
                        respuesta = archivosDescargados == 1 ? "archivo" : "archivos";
                        lblErrorApp.ForeColor = Color.Green;
                        lblErrorApp.Text = "Se han descargado " + archivosDescargados + " " + respuesta + " correctamente";
                    }
                    else
                    {
                        lblRutaArchivos.Visible = false;
                        lblTituloBiblioteca.Visible = false;
                        lblErrorApp.ForeColor = Color.Green;
                        lblErrorApp.Text = "No tiene archivos  para descargar";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure outside the per-row tries ends the export; the library title is
                // shown along with the error link.
                lblTituloBiblioteca.Visible = true;
                lblRutaErrores.Text = rutaErrores;
                MostrarBotonError();
                DesbloquearBotonesLogueo();
                Errores = false;
                ReportarErrores("Error al descargar el archivo (" + urlAsiteDownload + "): " + ex.Message, "Error al descargar archivo");
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }


        }
        public void DescargarInformacion(DataTable dt, string urlLista)
        {
            // Writes the whole table to one worksheet in Excel\<list title>.xlsx on the chosen
            // drive. The status label gets a success sentence or the failure text at the end in
            // either case.
            string mensaje = "";
            try
            {

                #region Exportar a Excel
                // rootpath tiene el valor del disco seleccionado ejecutar funcion cboxunidad
                if (cboxUnidad.SelectedValue.ToString() != string.Empty)
                {
                    // Same drive selection as DevolverListInformation, e.g. "D:\" gives
                    // "D:\DownloadSharePointListItem\".
                    rootPath = cboxUnidad.SelectedValue.ToString();
                    RutaContenedorExportacion = rootPath + "DownloadSharePointListItem\\";
                }
                else
                {
                    rootPath = @"c:\";
                    RutaContenedorExportacion = rootPath + "DownloadSharePointListItem\\";
                }
                lblErrorApp.ForeColor = Color.Green;
                lblErrorApp.Text = "Iniciando la descarga de la información de un archivo de Excel. Esto puede tomar un tiempo...";
                Thread.Sleep(2);
                Application.DoEvents();

                VerificarCarpetaExistente(RutaContenedorExportacion);
                // From here the export root points at "...\DownloadSharePointListItem\Excel" with
                // no trailing backslash, which is why the file path below adds one.
                rootPath = cboxUnidad.SelectedValue.ToString();
                RutaContenedorExportacion = rootPath + "DownloadSharePointListItem\\" + RutaCarpeta_Excel;
                // The workbook is disposed when the block ends, after SaveAs has written the file.
                using (var wb = new XLWorkbook())
                {
                    VerificarCarpetaExistente(RutaContenedorExportacion);
                    var tituloLista = cbListOrigen.Text;
                    // The list title shown in the combo box names the sheet and the file. A sheet name
                    // holds at most 31 characters and none of : \ / ? * [ ], and a file name none of the
                    // characters that the system forbids in it, so those are dropped.
                    string hoja = Regex.Replace(tituloLista, @"[:\\/?*\[\]]", "");
                    // Splitting on the invalid file-name characters and joining the pieces drops
                    // them, e.g. "A/B" gives "AB".
                    string archivo = string.Concat(tituloLista.Split(Path.GetInvalidFileNameChars()));
                    // Adding a DataTable makes its column names the header row and its rows the
                    // data.
                    wb.Worksheets.Add(dt, hoja.Length > 31 ? hoja.Substring(0, 31) : hoja);
                    wb.SaveAs(RutaContenedorExportacion + "\\" + archivo + ".xlsx");
                    mensaje = mensaje + "\nArchivo (" + archivo + ".xlsx) creado correctamente.Se encuentra en la siguiente ruta :";
                    lblRutaArchivos.Text = RutaContenedorExportacion;
                    lblRutaArchivos.Visible = true;
                    lblErrorApp.ForeColor = Color.Green;
                    lblTituloBiblioteca.Visible = true;
                }
                #endregion

            }
            catch (Exception ex)
            {
                // Failure text is appended to mensaje and shown in red after the catch.
                lblRutaErrores.Text = rutaErrores;
                MostrarBotonError();
                DesbloquearBotonesLogueo();
                mensaje += "No se pudo exportar la lista a Excel";
                lblErrorApp.ForeColor = Color.Red;
                ReportarErrores("No se pudo exportar la lista a Excel: " + ex.Message, "Error al exportar lista a Excel");
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            lblErrorApp.Text = mensaje;
            Thread.Sleep(2);
            Application.DoEvents();
        }

        public void wb_CompletedDoc(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Writes a captured page for DescargarDocumentos into
            // Documentos\<nombrePaginasSite>.html. The resource files are reread on every call.
            var myWebBrowser = sender as WebBrowser;
            string strFilePath = "Resources\\cssEstilos.txt";
            string cssEstilos = System.IO.File.ReadAllText(strFilePath);
            string strFilePath2 = "Resources\\jsDisabled.txt";
            string templatejs = System.IO.File.ReadAllText(strFilePath2);
            //directorio 
            string nameCarpetas = RutaContenedorExportacion + RutaCarpeta_Documentos + "\\";
            // DocumentCompleted is also raised for frames; only the event for the top-level URL
            // with the browser Complete writes the file.
            if (e.Url == myWebBrowser.Url && myWebBrowser.ReadyState == WebBrowserReadyState.Complete)
            {

                try
                {
                    var html = myWebBrowser.DocumentText;
                    // If DomDocument is not an IHTMLDocument2, the cast gives null and the next
                    // line throws into the catch below.
                    var doc = myWebBrowser.Document.DomDocument as mshtml.IHTMLDocument2;
                    var count = doc.styleSheets.length;
                    var allCss = string.Empty;

                    for (var i = 0; i < count; i++)
                    {
                        allCss += ((mshtml.IHTMLStyleSheet)doc.styleSheets.item(i)).cssText;
                    }


                    // Stylesheet text from the loaded page is inlined ahead of the HTML so the
                    // saved file keeps its look when opened from disk. The local CSS comes after
                    // it and wins on equal specificity. scriptValoresItem then writes the item's
                    // values into the matching spans.
                    html = "<style type='text/css'>" + allCss + cssEstilos + "</style>" + html + htmlReference +"<script type='text/javascript'>" + templatejs + scriptValoresItem + "</script><script type='text/javascript'>document.querySelector('#idAttachmentsRow') == null ? '' : document.querySelector('#idAttachmentsRow').setAttribute('style', 'display:inline !important');document.querySelector('#idAttachmentsRow>.ms-formbody') == null ? '' : document.querySelector('#idAttachmentsRow>.ms-formbody').innerHTML  = '' </script>";
                    // The name keeps its source extension, e.g. Name "Home.aspx" gives
                    // "Home.aspx.html".
                    System.IO.File.WriteAllText(nameCarpetas + nombrePaginasSite + ".html", html);
                    Thread.Sleep(5);
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    lblRutaErrores.Text = rutaErrores;
                    MostrarBotonError();
                    DesbloquearBotonesLogueo();
                    ReportarErrores("Error al descargar el archivo (" + myWebBrowser.Url + ") :" + ex.Message, "Error al descargar archivo");
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                }
            }
        }
        public void wb_Completed(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // DescargarFormularios' version of wb_CompletedDoc: same guard, CSS inlining and
            // scripts, written to the Formularios folder.
            var myWebBrowser = sender as WebBrowser;
            string strFilePath = "Resources\\cssEstilos.txt";
            string cssEstilos = System.IO.File.ReadAllText(strFilePath);
            string strFilePath2 = "Resources\\jsDisabled.txt";
            string templatejs = System.IO.File.ReadAllText(strFilePath2);
            //directorio 
            string nameCarpetas = RutaContenedorExportacion + RutaCarpeta_Html + "\\";
            if (e.Url == myWebBrowser.Url && myWebBrowser.ReadyState == WebBrowserReadyState.Complete)
            {

                try
                {
                    var html = myWebBrowser.DocumentText;
                    var doc = myWebBrowser.Document.DomDocument as mshtml.IHTMLDocument2;
                    var count = doc.styleSheets.length;
                    var allCss = string.Empty;

                    for (var i = 0; i < count; i++)
                    {
                        allCss += ((mshtml.IHTMLStyleSheet)doc.styleSheets.item(i)).cssText;
                    }


                    // htmlReference sits after the page HTML, so its insertion script runs once
                    // idAttachmentsRow is already in the document.
                    html = "<style type='text/css'>" + allCss + cssEstilos + "</style>" + html + htmlReference + "<script type='text/javascript'>" + templatejs + scriptValoresItem + "</script><script type='text/javascript'>document.querySelector('#idAttachmentsRow') == null ? '' : document.querySelector('#idAttachmentsRow').setAttribute('style', 'display:inline !important');document.querySelector('#idAttachmentsRow>.ms-formbody') == null ? '' : document.querySelector('#idAttachmentsRow>.ms-formbody').innerHTML  = '' </script>";
                    // idItemsSite was set by DescargarFormularios before the navigation that
                    // raised this event.
                    System.IO.File.WriteAllText(nameCarpetas + idItemsSite + ".html", html);
                    Thread.Sleep(5);
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    lblRutaErrores.Text = rutaErrores;
                    MostrarBotonError();
                    DesbloquearBotonesLogueo();
                    ReportarErrores("Error al descargar el archivo (" + myWebBrowser.Url + ") :" + ex.Message, "Error al descargar archivo");
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                }
            }
        }
        public void wb_CompletedForm(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Same guard and stylesheet collection as wb_Completed, with only the local CSS read
            // and no scripts appended; the combined text stays in the local html.
            var myWebBrowser = sender as WebBrowser;
            string strFilePath = "Resources\\cssEstilos.txt";
            string cssEstilos = System.IO.File.ReadAllText(strFilePath);

            if (e.Url == myWebBrowser.Url && myWebBrowser.ReadyState == WebBrowserReadyState.Complete)
            {

                try
                {
                    var html = myWebBrowser.DocumentText;
                    var doc = myWebBrowser.Document.DomDocument as mshtml.IHTMLDocument2;
                    var count = doc.styleSheets.length;
                    var allCss = string.Empty;

                    for (var i = 0; i < count; i++)
                    {
                        allCss += ((mshtml.IHTMLStyleSheet)doc.styleSheets.item(i)).cssText;
                    }


                    html = "<style type='text/css'>" + allCss + cssEstilos + "</style>" + html + htmlReference;
                    Thread.Sleep(2);
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    lblRutaErrores.Text = rutaErrores;
                    MostrarBotonError();
                    DesbloquearBotonesLogueo();
                    ReportarErrores("Error al descargar el archivo (" + myWebBrowser.Url + ") :" + ex.Message, "Error al descargar archivo");
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                }
            }
        }
        #endregion

        /// <summary>
        /// Appends a four-line entry (date, type, message, separator) to today's log file under
        /// path and records that file in errorInforme and rutaErrores.
        /// </summary>
        public static void ReportarErrores(string mensageError, string tipoError)
        {
            try
            {
                // Day and month take two digits each, e.g. day 3 and month 11 give "0311" followed by
                // the year, so no two days share a name. All entries from one day go to one file.
                string fechaInforme = DateTime.Now.Day.ToString("00") + DateTime.Now.Month.ToString("00") + DateTime.Now.Year.ToString();
                errorInforme = " Revisar el informe de errores en la siguiente ruta " + path + "\\log" + fechaInforme + ".txt";

                // The writer opens in append mode and creates the file if needed; the folder
                // itself must already exist.
                using (StreamWriter sw = new StreamWriter(path + "\\log" + fechaInforme + ".txt", true))
                {
                    sw.Flush();
                    // The date inside the entry is not padded: day 3 of month 11 is written as
                    // "3/11/" followed by the year.
                    sw.WriteLine("Fecha :" + DateTime.Now.Day.ToString() + "/" + DateTime.Now.Month.ToString() + "/" + DateTime.Now.Year.ToString());
                    sw.WriteLine(tipoError);
                    sw.WriteLine(mensageError);
                    sw.WriteLine("------------------");
                    sw.Close();
                    // Without ".txt"; the error link shows this value until it is clicked.
                    rutaErrores = path + "\\log" + fechaInforme;

                }
            }
            catch (Exception ex)
            {
                // The fallback writes to the same file again; if that also fails, the exception
                // leaves ReportarErrores and reaches the caller.
                string fechaInforme = DateTime.Now.Day.ToString("00") + DateTime.Now.Month.ToString("00") + DateTime.Now.Year.ToString();
                rutaErrores = path;
                using (StreamWriter sw = new StreamWriter(path + "\\log" + fechaInforme + ".txt", true))
                {
                    sw.Flush();
                    sw.WriteLine("No se tienen  permisos a los archivos");
                    sw.WriteLine(ex.Message + "No se tienen  permisos a los archivos");
                    sw.WriteLine("No se tienen  permisos a los archivos");
                    sw.Close();
                    rutaErrores = path + "\\log" + fechaInforme;
                }
            }
        }
        public ClientContext GetContextOrigen()
        {

            // Returns a ClientContext that has completed one round trip, or null after showing and
            // logging the error.
            ClientContext context = null;
            try
            {
                string url = txturlSiteSearch.Text.Trim();
                string user = txtUserSiteSearch.Text.Trim().Split(new string[] { "\\" }, StringSplitOptions.None)[1];
                string domain = txtUserSiteSearch.Text.Trim().Split(new string[] { "\\" }, StringSplitOptions.None)[0];
                // The password is trimmed, so leading or trailing spaces typed in the box are not
                // sent.
                string pass = txtPasswordSiteSearch.Text.Trim();
                NetworkCredential credentials = new NetworkCredential(user, pass, domain);
                // The context is handed to the caller, which runs its queries on it, so it is not disposed here.
                var clientContext = new ClientContext(url);
                {
                    clientContext.AuthenticationMode = ClientAuthenticationMode.Default;
                    clientContext.Credentials = credentials;
                    // Every request from this context gets the header added by
                    // clientContext_ExecutingWebRequest.
                    clientContext.ExecutingWebRequest += new EventHandler<WebRequestEventArgs>(clientContext_ExecutingWebRequest);


                    try
                    {
                        // An ExecuteQuery with nothing queued is a connection test: a wrong URL or
                        // rejected credentials throw here.
                        clientContext.ExecuteQuery();
                        context = clientContext;

                    }
                    catch (Exception ex)
                    {
                        // Reports a failed round trip: shows the error link, unlocks the login
                        // fields for another try and returns null.
                        lblRutaErrores.Text = rutaErrores;
                        MostrarBotonError();
                        DesbloquearBotonesLogueo();
                        lblSiteSearchError.Text = "Error no se puedo conectar al sitio, Verifique la URL del sitio e intente nuevamente ";
                        lblSiteSearchError.ForeColor = Color.Red;
                        ReportarErrores(ex.Message + "Error al cargar información", "Error al cargar contento de Sharepoint");
                        return context;

                    }
                }



                return context;
            }
            catch (Exception ex)
            {
                // Catches failures while reading the inputs or building the context, e.g. a user
                // without a backslash or an invalid URL.
                lblRutaErrores.Text = rutaErrores;
                MostrarBotonError();
                DesbloquearBotonesLogueo();
                lblSiteSearchError.Text = "Error no se puedo conectar al sitio, detalle del error " + ex.Message;
                lblSiteSearchError.ForeColor = Color.Red;
                ReportarErrores(ex.Message + "Error al cargar información", "Error al cargar contento de Sharepoint");
                return context;
            }
        }
        public ClientContext GetContextOrigenBaseURL()
        {
            // Same as GetContextOrigen, but connects to the scheme and host of the typed URL.
            ClientContext context = null;
            try
            {
                string[] urlSite = txturlSiteSearch.Text.Trim().Split(new string[] { "/" }, StringSplitOptions.None);
                string url = urlSite[0] + "//" + urlSite[1] + urlSite[2];
                string user = txtUserSiteSearch.Text.Trim().Split(new string[] { "\\" }, StringSplitOptions.None)[1];
                string domain = txtUserSiteSearch.Text.Trim().Split(new string[] { "\\" }, StringSplitOptions.None)[0];
                string pass = txtPasswordSiteSearch.Text.Trim();
                NetworkCredential credentials = new NetworkCredential(user, pass, domain);
                // The context is handed to the caller, which runs its queries on it, so it is not disposed here.
                var clientContext = new ClientContext(url);
                {
                    clientContext.AuthenticationMode = ClientAuthenticationMode.Default;
                    clientContext.Credentials = credentials;
                    clientContext.ExecutingWebRequest += new EventHandler<WebRequestEventArgs>(clientContext_ExecutingWebRequest);
                    try
                    {
                        clientContext.ExecuteQuery();
                        context = clientContext;

                    }
                    catch (Exception ex)
                    {
                        lblRutaErrores.Text = rutaErrores;
                        MostrarBotonError();
                        DesbloquearBotonesLogueo();
                        lblSiteSearchError.Text = "Error no se puedo conectar al sitio, Verifique la URL del sitio e intente nuevamente ";
                        lblSiteSearchError.ForeColor = Color.Red;
                        ReportarErrores(ex.Message + "Error al cargar información", "Error al cargar contento de Sharepoint");
                        return context;

                    }
                }



                return context;
            }
            catch (Exception ex)
            {
                lblRutaErrores.Text = rutaErrores;
                MostrarBotonError();
                DesbloquearBotonesLogueo();
                lblSiteSearchError.Text = "Error no se puedo conectar al sitio, detalle del error " + ex.Message;
                lblSiteSearchError.ForeColor = Color.Red;
                ReportarErrores(ex.Message + "Error al cargar información", "Error al cargar contento de Sharepoint");
                return context;
            }
        }
        /// <summary>
        /// Sending "f" in this header asks SharePoint not to use forms-based authentication, so the
        /// request is authenticated with the context's NetworkCredential.
        /// </summary>
        static void clientContext_ExecutingWebRequest(object sender, WebRequestEventArgs e)
        {
            e.WebRequestExecutor.WebRequest.Headers.Add("X-FORMS_BASED_AUTH_ACCEPTED", "f");
        }
        /// <summary>
        /// Builds the same DOMAIN\name credential as GetContextOrigen; the password is cut at its
        /// first backslash, e.g. "ab\cd" gives "ab".
        /// </summary>
        public NetworkCredential GetCredentialsOrigen()
        {
            string user = txtUserSiteSearch.Text.Trim().Split(new string[] { "\\" }, StringSplitOptions.None)[1];
            string domain = txtUserSiteSearch.Text.Trim().Split(new string[] { "\\" }, StringSplitOptions.None)[0];
            string pass = txtPasswordSiteSearch.Text.Trim().Split(new string[] { "\\" }, StringSplitOptions.None)[0];
            NetworkCredential credentials = new NetworkCredential(user, pass, domain);
            return credentials;
        }
        /// <summary>
        /// Sets the wait cursor, then sleeps and pumps messages so it is drawn before the
        /// synchronous work blocks the UI thread.
        /// </summary>
        private void StartProgress()
        {
            // mouse cursor as hourglass
            Cursor = Cursors.WaitCursor;
            Thread.Sleep(200);
            Application.DoEvents();
        }
        /// <summary>
        /// Restores the normal cursor with short pauses on both sides and pumps messages so the
        /// change paints.
        /// </summary>
        private void CloseProgress()
        {
            Thread.Sleep(200);
            Cursor = Cursors.Default;
            Thread.Sleep(200);
            Application.DoEvents();
        }
        /// <summary>
        /// Maps a comparison symbol or word to a CAML operator element name, e.g. "&gt;=" to "Geq"
        /// and "NoContenga" to "NotIncludes". Input matching none of the names returns the empty
        /// string.
        /// </summary>
        public string ConvertirOperador(string operador)
        {
            string operadorConverter = string.Empty;

            if (operador == "=")
            {
                operadorConverter = "Eq";
            }
            if (operador == ">")
            {
                operadorConverter = "Gt";
            }
            if (operador == ">=")
            {
                operadorConverter = "Geq";
            }
            if (operador == "<")
            {
                operadorConverter = "Lt";
            }
            if (operador == "<=")
            {
                operadorConverter = "Leq";
            }
            if (operador == "!=")
            {
                operadorConverter = "Neq";
            }
            if (operador == "Contenga")
            {
                operadorConverter = "Contains";
            }
            if (operador == "NoContenga")
            {
                operadorConverter = "NotIncludes";
            }



            return operadorConverter;
        }
        /// <summary>
        /// Builds a table of string columns from the titles, then splits each row on "µ" and fills
        /// the cells by position. Any failure is logged and yields an empty table.
        /// </summary>
        public DataTable ConvertListToDataTable(string[] fieldNamesCol, string[] ListInformation)
        {
            DataTable dt = new DataTable();

            try
            {
                for (int i = 0; i < fieldNamesCol.Length; i++)
                {
                    // A title already present gets its index as a prefix: ["ID","Title","Title"]
                    // gives columns "ID", "Title", "2Title". If the prefixed name is also taken,
                    // Add throws and the catch returns an empty table.
                    var containsColumnName = ContainColumn(fieldNamesCol[i], dt);
                    if (containsColumnName)
                    {
                        dt.Columns.Add(i + fieldNamesCol[i]);
                    }
                    else
                    {
                        dt.Columns.Add(fieldNamesCol[i]);
                    }
                }


                foreach (string rowItem in ListInformation)
                {
                    DataRow dtrow = dt.NewRow();
                    // A value that itself contains "µ" splits into an extra cell and shifts the
                    // rest of the row; more cells than columns throws into the catch.
                    string[] itemrow = rowItem.Split(new string[] { "µ" }, StringSplitOptions.None);
                    for (int i = 0; i < itemrow.Length; i++)
                    {
                        dtrow[i] = itemrow[i];
                    }
                    dt.Rows.Add(dtrow);
                }
            }
            catch (Exception ex)
            {
                lblRutaErrores.Text = rutaErrores;
                MostrarBotonError();
                DesbloquearBotonesLogueo();
                Cursor.Current = Cursors.Default;
                ReportarErrores("Error al convertir la lista en DataTable: " + ex.Message, "Error inesperado");
                dt = new DataTable();
            }
            return dt;
        }

        /// <summary>
        /// DataColumnCollection.Contains falls back to a case-insensitive match, so "title" counts
        /// as a duplicate of "Title".
        /// </summary>
        private bool ContainColumn(string columnName, DataTable table)
        {
            bool containColumn = false;
            var columns = table.Columns;
            if (columns.Contains(columnName))
            {
                containColumn = true;
            }
            else
            {
                containColumn = false;
            }
            return containColumn;
        }
        /// <summary>
        /// Keeps ASCII letters and digits only: "Año 1" gives "Ao1".
        /// </summary>
        private string RemoveSpecialCharacters(string str)
        {
            return Regex.Replace(str, @"[^0-9a-zA-Z]+", "");
        }
        /// <summary>
        /// Removes each "&lt;...&gt;" by shortest match, e.g. "&lt;p&gt;Hi&lt;/p&gt;" gives "Hi".
        /// Entities such as "&amp;nbsp;" stay, and because "." does not match a newline, a tag
        /// split across lines is left in place.
        /// </summary>
        public static string StripHTML(string input)
        {
            return Regex.Replace(input, "<.*?>", String.Empty);
        }
        private static string CodificarTextoHtml(string valor)
        {
            if (valor == null)
            {
                return string.Empty;
            }
            // HTML-encodes the text and also turns backslash, CR, LF and U+2028/U+2029 into
            // entities. The result is embedded in a single-quoted JS string (scriptMensaje in
            // DescargarFormularios), where raw line breaks would end the literal.
            return WebUtility.HtmlEncode(valor).Replace("\\", "&#92;").Replace("\r", "&#13;").Replace("\n", "&#10;").Replace("\u2028", "&#8232;").Replace("\u2029", "&#8233;");
        }
        /// <summary>
        /// Escapes text for a single-quoted JavaScript literal inside a script block. Backslashes
        /// go first so the escapes added later are not doubled, and "&lt;" and "&gt;" become \x3C
        /// and \x3E, so "&lt;/script&gt;" in a value cannot close the block. Single quotes are not
        /// escaped; callers turn them into ´ first.
        /// </summary>
        private static string CodificarCadenaJs(string valor)
        {
            if (valor == null)
            {
                return string.Empty;
            }
            return valor.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029").Replace("<", "\\x3C").Replace(">", "\\x3E");
        }
        /// <summary>
        /// Returns one HTML block for each row whose Parent Item ID equals IdActual, i.e. only the
        /// direct replies one level down, or the empty string when there are none. Values are
        /// encoded by CodificarTextoHtml.
        /// </summary>
        public string ComentariosAnidados(DataTable dtSite, string IdRegistro, string IdActual, StringBuilder sb)
        {

            string userRow = string.Empty;
            string titleRow = string.Empty;
            string bodyRow = string.Empty;
            string idRow = string.Empty;
            var listRowMensaje = (from myRow in dtSite.AsEnumerable()
                                  where myRow.Field<string>("Parent Item ID") == IdActual
                                  select new
                                  {
                                      userMensajeRow = myRow.Field<string>("Created By"),
                                      titleMensajeRow = myRow.Field<string>("Subject"),
                                      bodyMensajeRow = myRow.Field<string>("Body"),
                                      idRow = myRow.Field<string>("ID"),
                                      idActual = myRow.Field<string>("Parent Item ID"),
                                  }).ToList();

            if (listRowMensaje.Count() > 0)
            {
                string mensaje = "";
                foreach (var node in listRowMensaje)
                {
                    userRow = node.userMensajeRow;
                    titleRow = node.titleMensajeRow;
                    bodyRow = node.bodyMensajeRow;
                    idRow = node.idRow;
                    mensaje = mensaje + "<b>related messages additional:</b><br/>Create  By: " + CodificarTextoHtml(userRow) + "<br/>Subject : " + CodificarTextoHtml(titleRow) + "<br/>Body : " + CodificarTextoHtml(bodyRow) + "<br/>ID : " + CodificarTextoHtml(idRow) + "<br/><br/>";
                }

                return mensaje;
            }

            return string.Empty;
        }
        /// <summary>
        /// Checks the saved connection before an export. With no earlier connect it only shows a
        /// message; otherwise it connects again from the locked text boxes, replaces contextConect
        /// and loads the Web. conexionSitio ends as 1 on success and 0 otherwise.
        /// </summary>
        public void SiteSearchConnect()
        {
            if (contextConect == null)
            {
                lblErrorApp.Visible = true;
                lblErrorApp.ForeColor = Color.Red;
                lblErrorApp.Text = "Primero debe conectarse al sitio de SharePoint, dando clic en Conect";
                conexionSitio = 0;
            }
            else
            {
                lblErrorApp.ForeColor = Color.Green;
                lblErrorApp.Text = "Espere un segundo se estan validando la información";
                var contextSite = GetContextOrigen();
                if (contextSite == null)
                {
                    lblErrorApp.Visible = true;
                    lblErrorApp.ForeColor = Color.Red;
                    lblErrorApp.Text = "Algunos datos no sean agregado correctamente para conectarse,\n vuelva a conectarse dando clic en Conect";
                    conexionSitio = 0;
                }
                else
                {
                    conexionSitio = 1;
                    contextConect = contextSite;
                    var webContexto = contextSite.Web;
                    contextSite.Load(webContexto);
                    contextSite.ExecuteQuery();
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive match of an internal name against fields left out of exports. Both
        /// passes in DevolverListInformation call it, so rows and titles skip the same fields; a
        /// name listed twice does no harm.
        /// </summary>
        public bool DetetarCamposNoRequeridos(string nombreCampo)
        {
            bool eliminado = false;
            string[] camposNoValidos = new string[] { "ContentType", "LinkFilenameNoMenu", "LinkFilename", "DocIcon", "FileSizeDisplay", "Edit", "ParentVersionString", "FolderChildCount", "ItemChildCount", "FileSizeDisplay", "_CopySource", "ParentLeafName", "AppAuthor", "AppEditor", "LinkTitleNoMenu", "LinkTitleMenu", "LinkTitle", "PreviewOnForm", "FileType", "ImageSize", "SelectedFlag", "NameOrTitle", "RequiredField", "Thumbnail", "Preview", "URLwMenu", "URLwMenu2", "URLNoMenu", "ThumbnailOnForm", "DisplayResponseNoMenu", "DisplayResponse", "Completed", "Facilities", "DiscussionTitle", "LinkDiscussionTitleNoMenu", "LinkDiscussionTitle", "LinkDiscussionTitle", "LinkDiscussionTitle2", "ReplyNoGif", "BodyAndMore", "Threading", "PersonViewMinimal", "LinkTemplateName", "WikiField" };
            for (int i = 0; i < camposNoValidos.Length; i++)
            {
                if (nombreCampo == camposNoValidos[i])
                {
                    eliminado = true;
                }

            }
            return eliminado;
        }
        /// <summary>
        /// CreateDirectory also creates any missing parent folders, so one call sets up a path such
        /// as "...\Formularios\SiteFolderInfopath".
        /// </summary>
        public void VerificarCarpetaExistente(string nombreCarpeta)
        {
            if (!Directory.Exists(nombreCarpeta))
            {
                Directory.CreateDirectory(nombreCarpeta);
            }
        }
        /// <summary>
        /// Locks the URL, user and password once connected, so later reconnects reuse the values
        /// that worked.
        /// </summary>
        public void BloquearComponentesLogueo()
        {
            txturlSiteSearch.Enabled = false;
            txtUserSiteSearch.Enabled = false;
            txtPasswordSiteSearch.Enabled = false;
        }
        /// <summary>
        /// Called from the error paths, so the user can correct the URL or login after a failure.
        /// </summary>
        public void DesbloquearBotonesLogueo()
        {
            txturlSiteSearch.Enabled = true;
            txtUserSiteSearch.Enabled = true;
            txtPasswordSiteSearch.Enabled = true;
        }


        /// <summary>
        /// True on the first interface that is up, not loopback or tunnel, at least minimumSpeed
        /// bits per second, with no "virtual" in its name or description and not the Microsoft
        /// Loopback Adapter. Otherwise false, and also false when the system reports no network at
        /// all.
        /// </summary>
        public static bool IsNetworkAvailable(long minimumSpeed)
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
                return false;

            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                // discard because of standard reasons
                if ((ni.OperationalStatus != OperationalStatus.Up) ||
                    (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) ||
                    (ni.NetworkInterfaceType == NetworkInterfaceType.Tunnel))
                    continue;

                // this allow to filter modems, serial, etc.
                if (ni.Speed < minimumSpeed)
                    continue;

                // discard virtual cards (virtual box, virtual pc, etc.)
                if ((ni.Description.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0) ||
                    (ni.Name.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0))
                    continue;

                // discard "Microsoft Loopback Adapter", it will not show as NetworkInterfaceType.Loopback but as Ethernet Card.
                if (ni.Description.Equals("Microsoft Loopback Adapter", StringComparison.OrdinalIgnoreCase))
                    continue;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the log link and its title; the link text is whatever rutaErrores held when the
        /// handler copied it.
        /// </summary>
        public void MostrarBotonError()
        {
            lblRutaErrores.Visible = true;
            lblTituloLogErrores.Visible = true;
        }

        /// <summary>
        /// Also disables the connect button, so the context cannot be replaced while an export
        /// runs.
        /// </summary>
        public void BloquearOpcionesDescarga()
        {
            cbListOrigen.Enabled = false;
            chboxOpcion1Documentos.Enabled = false;
            chboxOpcion2Formularios.Enabled = false;
            chboxOpcion3Informacion.Enabled = false;
            cboxUnidad.Enabled = false;
            btnConectSiteSearch.Enabled = false;
        }
        public void DesbloquearOpcionesDescarga()
        {
            cbListOrigen.Enabled = true;
            chboxOpcion1Documentos.Enabled = true;
            chboxOpcion2Formularios.Enabled = true;
            chboxOpcion3Informacion.Enabled = true;
            cboxUnidad.Enabled = true;
            btnConectSiteSearch.Enabled = true;

        }
        /// <summary>
        /// Copies in 8 KB blocks until Read returns 0. It starts at each stream's current position
        /// and leaves both streams open.
        /// </summary>
        public static void CopyStream(System.IO.Stream input, System.IO.Stream output)
        {
            byte[] buffer = new byte[8 * 1024];
            int length;
            while ((length = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, length);
            }
        }

        /// <summary>
        /// Writes a form template cabinet to a temporary folder, unpacks it and loads one named
        /// file from it into ComponentContentInfopath. The folder name gets a 32-digit GUID so
        /// calls do not collide, and it is deleted afterwards; the return value says whether the
        /// file was found and loaded.
        /// </summary>
        public bool ExtractComponent(Stream formStream, string componentFilename)
        {
            if (formStream == null)
                throw (new ArgumentNullException("formStream"));

            if (string.IsNullOrEmpty(componentFilename))
                throw (new ArgumentNullException("componentFilename"));

            this.ComponentContentInfopath = null;

            // The stream is rewound before copying, so it must support seeking.
            formStream.Seek(0, SeekOrigin.Begin);

            // The form template is a cabinet: it is written to a folder of its own and unpacked there.
            string rutaCab = Path.Combine(Path.GetTempPath(), cabFolder + Guid.NewGuid().ToString("N"));
            VerificarCarpetaExistente(rutaCab);
            string rutaArchivoCab = Path.Combine(rutaCab, "plantilla.cab");
            using (Stream cabFile = System.IO.File.Create(rutaArchivoCab))
            {
                CopyStream(formStream, cabFile);
            }
            CabInfo cab = new CabInfo(rutaArchivoCab);
            cab.Unpack(rutaCab);
            string rutaComponente = Path.Combine(rutaCab, componentFilename);
            if (System.IO.File.Exists(rutaComponente))
            {
                OnAfterCopyFile(componentFilename, System.IO.File.ReadAllBytes(rutaComponente));
            }
            Directory.Delete(rutaCab, true);

            return (this.ComponentContentInfopath != null);
        }

        private void OnAfterCopyFile(string fileName, byte[] u8FileContent)
        {
            // ASCII decoding turns every byte above 0x7F into '?', so only plain ASCII text
            // reaches LoadXml unchanged.
            string strContent = System.Text.Encoding.ASCII.GetString(u8FileContent);
            if (strContent.Length > 1 && strContent[0] == 0xFEFF)
                strContent = strContent.Substring(1);
            // XmlResolver is null, so external DTDs and entities are not fetched while parsing.
            this.ComponentContentInfopath = new XmlDocument();
            this.ComponentContentInfopath.XmlResolver = null;
            this.ComponentContentInfopath.LoadXml(strContent);
            // Takes the processing instructions at document level and removes the solution and
            // application ones, leaving the rest of the document as loaded.
            XmlNodeList pins = this.ComponentContentInfopath.SelectNodes("/processing-instruction()");
            if (pins == null) return;
            foreach (XmlNode node in pins)
            {
                if (node.LocalName == "mso-infoPathSolution" || node.LocalName == "mso-application")
                    this.ComponentContentInfopath.RemoveChild(node);
            }
        }

    }
}
