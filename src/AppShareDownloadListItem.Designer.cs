namespace AppShareDownloadListItem
{
    partial class AppShareDownloadListItem
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppShareDownloadListItem));
            this.lblListEjemplo = new System.Windows.Forms.Label();
            this.cbListOrigen = new System.Windows.Forms.ComboBox();
            this.lblListOrigen = new System.Windows.Forms.Label();
            this.grpBoxOrigen = new System.Windows.Forms.GroupBox();
            this.grpBoxCargandoOrigen = new System.Windows.Forms.GroupBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblCredencialesOrigen = new System.Windows.Forms.Label();
            this.lblSiteSearchError = new System.Windows.Forms.Label();
            this.txturlSiteSearch = new System.Windows.Forms.TextBox();
            this.lblSiteSearchExample = new System.Windows.Forms.Label();
            this.lblExamplePasswordSiteSearch = new System.Windows.Forms.Label();
            this.lblExampleUserSiteSearch = new System.Windows.Forms.Label();
            this.txtPasswordSiteSearch = new System.Windows.Forms.TextBox();
            this.txtUserSiteSearch = new System.Windows.Forms.TextBox();
            this.btnConectSiteSearch = new System.Windows.Forms.Button();
            this.lblOrigen = new System.Windows.Forms.Label();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.lblErrorApp = new System.Windows.Forms.TextBox();
            this.grpBoxDescargar = new System.Windows.Forms.GroupBox();
            this.pboxMigrar = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnDescargarList = new System.Windows.Forms.Button();
            this.chboxOpcion1Documentos = new System.Windows.Forms.CheckBox();
            this.chboxOpcion2Formularios = new System.Windows.Forms.CheckBox();
            this.chboxOpcion3Informacion = new System.Windows.Forms.CheckBox();
            this.lblTituloOpcionDescarga = new System.Windows.Forms.Label();
            this.lblTituloUnidad = new System.Windows.Forms.Label();
            this.cboxUnidad = new System.Windows.Forms.ComboBox();
            this.pboxMigrarLogo = new System.Windows.Forms.PictureBox();
            this.lblRutaArchivos = new System.Windows.Forms.LinkLabel();
            this.lblRutaErrores = new System.Windows.Forms.LinkLabel();
            this.lblTituloLogErrores = new System.Windows.Forms.Label();
            this.lblTituloBiblioteca = new System.Windows.Forms.Label();
            this.grpBoxOrigen.SuspendLayout();
            this.grpBoxCargandoOrigen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.grpBoxDescargar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxMigrar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxMigrarLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // lblListEjemplo
            // 
            resources.ApplyResources(this.lblListEjemplo, "lblListEjemplo");
            this.lblListEjemplo.Name = "lblListEjemplo";
            // 
            // cbListOrigen
            // 
            this.cbListOrigen.FormattingEnabled = true;
            resources.ApplyResources(this.cbListOrigen, "cbListOrigen");
            this.cbListOrigen.Name = "cbListOrigen";
            this.cbListOrigen.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbListOrigen_KeyDown);
            this.cbListOrigen.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbListOrigen_KeyPress);
            // 
            // lblListOrigen
            // 
            resources.ApplyResources(this.lblListOrigen, "lblListOrigen");
            this.lblListOrigen.Name = "lblListOrigen";
            // 
            // grpBoxOrigen
            // 
            this.grpBoxOrigen.Controls.Add(this.grpBoxCargandoOrigen);
            this.grpBoxOrigen.Controls.Add(this.lblCredencialesOrigen);
            this.grpBoxOrigen.Controls.Add(this.lblSiteSearchError);
            this.grpBoxOrigen.Controls.Add(this.txturlSiteSearch);
            this.grpBoxOrigen.Controls.Add(this.lblSiteSearchExample);
            this.grpBoxOrigen.Controls.Add(this.lblExamplePasswordSiteSearch);
            this.grpBoxOrigen.Controls.Add(this.lblExampleUserSiteSearch);
            this.grpBoxOrigen.Controls.Add(this.txtPasswordSiteSearch);
            this.grpBoxOrigen.Controls.Add(this.txtUserSiteSearch);
            this.grpBoxOrigen.Controls.Add(this.btnConectSiteSearch);
            this.grpBoxOrigen.Controls.Add(this.lblOrigen);
            resources.ApplyResources(this.grpBoxOrigen, "grpBoxOrigen");
            this.grpBoxOrigen.Name = "grpBoxOrigen";
            this.grpBoxOrigen.TabStop = false;
            // 
            // grpBoxCargandoOrigen
            // 
            this.grpBoxCargandoOrigen.BackColor = System.Drawing.Color.Transparent;
            this.grpBoxCargandoOrigen.Controls.Add(this.pictureBox2);
            this.grpBoxCargandoOrigen.Controls.Add(this.label2);
            resources.ApplyResources(this.grpBoxCargandoOrigen, "grpBoxCargandoOrigen");
            this.grpBoxCargandoOrigen.Name = "grpBoxCargandoOrigen";
            this.grpBoxCargandoOrigen.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::AppShareDownloadListItem.Properties.Resources.cargandoapp;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lblCredencialesOrigen
            // 
            resources.ApplyResources(this.lblCredencialesOrigen, "lblCredencialesOrigen");
            this.lblCredencialesOrigen.Name = "lblCredencialesOrigen";
            // 
            // lblSiteSearchError
            // 
            resources.ApplyResources(this.lblSiteSearchError, "lblSiteSearchError");
            this.lblSiteSearchError.Name = "lblSiteSearchError";
            // 
            // txturlSiteSearch
            // 
            resources.ApplyResources(this.txturlSiteSearch, "txturlSiteSearch");
            this.txturlSiteSearch.Name = "txturlSiteSearch";
            // 
            // lblSiteSearchExample
            // 
            resources.ApplyResources(this.lblSiteSearchExample, "lblSiteSearchExample");
            this.lblSiteSearchExample.Name = "lblSiteSearchExample";
            // 
            // lblExamplePasswordSiteSearch
            // 
            resources.ApplyResources(this.lblExamplePasswordSiteSearch, "lblExamplePasswordSiteSearch");
            this.lblExamplePasswordSiteSearch.Name = "lblExamplePasswordSiteSearch";
            // 
            // lblExampleUserSiteSearch
            // 
            resources.ApplyResources(this.lblExampleUserSiteSearch, "lblExampleUserSiteSearch");
            this.lblExampleUserSiteSearch.Name = "lblExampleUserSiteSearch";
            // 
            // txtPasswordSiteSearch
            // 
            resources.ApplyResources(this.txtPasswordSiteSearch, "txtPasswordSiteSearch");
            this.txtPasswordSiteSearch.Name = "txtPasswordSiteSearch";
            // 
            // txtUserSiteSearch
            // 
            resources.ApplyResources(this.txtUserSiteSearch, "txtUserSiteSearch");
            this.txtUserSiteSearch.Name = "txtUserSiteSearch";
            // 
            // btnConectSiteSearch
            // 
            this.btnConectSiteSearch.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnConectSiteSearch, "btnConectSiteSearch");
            this.btnConectSiteSearch.Name = "btnConectSiteSearch";
            this.btnConectSiteSearch.UseVisualStyleBackColor = true;
            this.btnConectSiteSearch.Click += new System.EventHandler(this.btnConectSiteSearch_Click);
            // 
            // lblOrigen
            // 
            resources.ApplyResources(this.lblOrigen, "lblOrigen");
            this.lblOrigen.Name = "lblOrigen";
            // 
            // lblTitulo
            // 
            resources.ApplyResources(this.lblTitulo, "lblTitulo");
            this.lblTitulo.Name = "lblTitulo";
            // 
            // lblErrorApp
            // 
            this.lblErrorApp.BackColor = System.Drawing.SystemColors.Menu;
            this.lblErrorApp.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblErrorApp.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.lblErrorApp, "lblErrorApp");
            this.lblErrorApp.Name = "lblErrorApp";
            this.lblErrorApp.ReadOnly = true;
            // 
            // grpBoxDescargar
            // 
            this.grpBoxDescargar.BackColor = System.Drawing.Color.Transparent;
            this.grpBoxDescargar.Controls.Add(this.pboxMigrar);
            this.grpBoxDescargar.Controls.Add(this.label5);
            resources.ApplyResources(this.grpBoxDescargar, "grpBoxDescargar");
            this.grpBoxDescargar.Name = "grpBoxDescargar";
            this.grpBoxDescargar.TabStop = false;
            // 
            // pboxMigrar
            // 
            this.pboxMigrar.Image = global::AppShareDownloadListItem.Properties.Resources.cargandoapp1;
            resources.ApplyResources(this.pboxMigrar, "pboxMigrar");
            this.pboxMigrar.Name = "pboxMigrar";
            this.pboxMigrar.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // btnDescargarList
            // 
            resources.ApplyResources(this.btnDescargarList, "btnDescargarList");
            this.btnDescargarList.Name = "btnDescargarList";
            this.btnDescargarList.UseVisualStyleBackColor = true;
            this.btnDescargarList.Click += new System.EventHandler(this.btnDescargarList_Click);
            // 
            // chboxOpcion1Documentos
            // 
            resources.ApplyResources(this.chboxOpcion1Documentos, "chboxOpcion1Documentos");
            this.chboxOpcion1Documentos.Name = "chboxOpcion1Documentos";
            this.chboxOpcion1Documentos.UseVisualStyleBackColor = true;
            this.chboxOpcion1Documentos.CheckedChanged += new System.EventHandler(this.chboxOpcion1Documentos_CheckedChanged);
            // 
            // chboxOpcion2Formularios
            // 
            resources.ApplyResources(this.chboxOpcion2Formularios, "chboxOpcion2Formularios");
            this.chboxOpcion2Formularios.Name = "chboxOpcion2Formularios";
            this.chboxOpcion2Formularios.UseVisualStyleBackColor = true;
            this.chboxOpcion2Formularios.CheckedChanged += new System.EventHandler(this.chboxOpcion2Formularios_CheckedChanged);
            // 
            // chboxOpcion3Informacion
            // 
            resources.ApplyResources(this.chboxOpcion3Informacion, "chboxOpcion3Informacion");
            this.chboxOpcion3Informacion.Name = "chboxOpcion3Informacion";
            this.chboxOpcion3Informacion.UseVisualStyleBackColor = true;
            this.chboxOpcion3Informacion.CheckedChanged += new System.EventHandler(this.chboxOpcion3Informacion_CheckedChanged);
            // 
            // lblTituloOpcionDescarga
            // 
            resources.ApplyResources(this.lblTituloOpcionDescarga, "lblTituloOpcionDescarga");
            this.lblTituloOpcionDescarga.Name = "lblTituloOpcionDescarga";
            // 
            // lblTituloUnidad
            // 
            resources.ApplyResources(this.lblTituloUnidad, "lblTituloUnidad");
            this.lblTituloUnidad.Name = "lblTituloUnidad";
            // 
            // cboxUnidad
            // 
            this.cboxUnidad.FormattingEnabled = true;
            resources.ApplyResources(this.cboxUnidad, "cboxUnidad");
            this.cboxUnidad.Name = "cboxUnidad";
            this.cboxUnidad.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cboxUnidad_KeyPress);
            // 
            // pboxMigrarLogo
            // 
            this.pboxMigrarLogo.Image = global::AppShareDownloadListItem.Properties.Resources.logo;
            resources.ApplyResources(this.pboxMigrarLogo, "pboxMigrarLogo");
            this.pboxMigrarLogo.Name = "pboxMigrarLogo";
            this.pboxMigrarLogo.TabStop = false;
            // 
            // lblRutaArchivos
            // 
            resources.ApplyResources(this.lblRutaArchivos, "lblRutaArchivos");
            this.lblRutaArchivos.Name = "lblRutaArchivos";
            this.lblRutaArchivos.TabStop = true;
            this.lblRutaArchivos.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblRutaArchivos_LinkClicked);
            // 
            // lblRutaErrores
            // 
            resources.ApplyResources(this.lblRutaErrores, "lblRutaErrores");
            this.lblRutaErrores.Name = "lblRutaErrores";
            this.lblRutaErrores.TabStop = true;
            this.lblRutaErrores.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblRutaErrores_LinkClicked);
            // 
            // lblTituloLogErrores
            // 
            resources.ApplyResources(this.lblTituloLogErrores, "lblTituloLogErrores");
            this.lblTituloLogErrores.Name = "lblTituloLogErrores";
            // 
            // lblTituloBiblioteca
            // 
            resources.ApplyResources(this.lblTituloBiblioteca, "lblTituloBiblioteca");
            this.lblTituloBiblioteca.Name = "lblTituloBiblioteca";
            // 
            // AppShareDownloadListItem
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblTituloBiblioteca);
            this.Controls.Add(this.lblTituloLogErrores);
            this.Controls.Add(this.lblRutaErrores);
            this.Controls.Add(this.lblRutaArchivos);
            this.Controls.Add(this.cboxUnidad);
            this.Controls.Add(this.lblTituloUnidad);
            this.Controls.Add(this.lblTituloOpcionDescarga);
            this.Controls.Add(this.chboxOpcion3Informacion);
            this.Controls.Add(this.chboxOpcion2Formularios);
            this.Controls.Add(this.chboxOpcion1Documentos);
            this.Controls.Add(this.lblErrorApp);
            this.Controls.Add(this.grpBoxDescargar);
            this.Controls.Add(this.btnDescargarList);
            this.Controls.Add(this.lblListEjemplo);
            this.Controls.Add(this.cbListOrigen);
            this.Controls.Add(this.lblListOrigen);
            this.Controls.Add(this.grpBoxOrigen);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.pboxMigrarLogo);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Name = "AppShareDownloadListItem";
            this.Load += new System.EventHandler(this.AppShareDownloadListItem_Load);
            this.grpBoxOrigen.ResumeLayout(false);
            this.grpBoxOrigen.PerformLayout();
            this.grpBoxCargandoOrigen.ResumeLayout(false);
            this.grpBoxCargandoOrigen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.grpBoxDescargar.ResumeLayout(false);
            this.grpBoxDescargar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxMigrar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxMigrarLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblListEjemplo;
        private System.Windows.Forms.ComboBox cbListOrigen;
        private System.Windows.Forms.Label lblListOrigen;
        private System.Windows.Forms.GroupBox grpBoxOrigen;
        private System.Windows.Forms.GroupBox grpBoxCargandoOrigen;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblCredencialesOrigen;
        private System.Windows.Forms.Label lblSiteSearchError;
        private System.Windows.Forms.TextBox txturlSiteSearch;
        private System.Windows.Forms.Label lblSiteSearchExample;
        private System.Windows.Forms.Label lblExamplePasswordSiteSearch;
        private System.Windows.Forms.Label lblExampleUserSiteSearch;
        private System.Windows.Forms.TextBox txtPasswordSiteSearch;
        private System.Windows.Forms.TextBox txtUserSiteSearch;
        private System.Windows.Forms.Button btnConectSiteSearch;
        private System.Windows.Forms.Label lblOrigen;
        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.PictureBox pboxMigrarLogo;
        private System.Windows.Forms.TextBox lblErrorApp;
        private System.Windows.Forms.GroupBox grpBoxDescargar;
        private System.Windows.Forms.PictureBox pboxMigrar;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnDescargarList;
        private System.Windows.Forms.CheckBox chboxOpcion1Documentos;
        private System.Windows.Forms.CheckBox chboxOpcion2Formularios;
        private System.Windows.Forms.CheckBox chboxOpcion3Informacion;
        private System.Windows.Forms.Label lblTituloOpcionDescarga;
        private System.Windows.Forms.Label lblTituloUnidad;
        private System.Windows.Forms.ComboBox cboxUnidad;
        private System.Windows.Forms.LinkLabel lblRutaArchivos;
        private System.Windows.Forms.LinkLabel lblRutaErrores;
        private System.Windows.Forms.Label lblTituloLogErrores;
        private System.Windows.Forms.Label lblTituloBiblioteca;
    }
}
