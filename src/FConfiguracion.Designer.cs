namespace Modulo_ControlRondas
{
    partial class FConfiguracion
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FConfiguracion));
			PGNucleo.PGVentana.PGCategoriaVentana pgCategoriaVentana1 = new PGNucleo.PGVentana.PGCategoriaVentana();
			PGNucleo.PGVentana.PGCategoriaVentana pgCategoriaVentana2 = new PGNucleo.PGVentana.PGCategoriaVentana();
			this._PGPanelIncidencias = new PGNucleo.PGControlPanelGestion();
			this._DGVListaIncidencias = new PGNucleo.Controles.PGDataGridEnPanel();
			this.Col_Incidencia = new PGNucleo.PGDataGridViewColumn_Extra();
			this.Col_Alerta = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.Col_Tag = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._PGPanelRutas = new PGNucleo.PGControlPanelGestion();
			this._DGVRutas = new PGNucleo.Controles.PGDataGridEnPanel();
			this.Col_Nombre = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Col_Resumen = new PGNucleo.PGDataGridViewColumn_Extra();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria1)).BeginInit();
			this.PanelCategoria1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria2)).BeginInit();
			this.PanelCategoria2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._PanelFondo)).BeginInit();
			this._PGPanelIncidencias.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._DGVListaIncidencias)).BeginInit();
			this._PGPanelRutas.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._DGVRutas)).BeginInit();
			this.SuspendLayout();
			// 
			// PanelCategoria1
			// 
			this.PanelCategoria1.Controls.Add(this._PGPanelRutas);
			// 
			// PanelCategoria2
			// 
			this.PanelCategoria2.Controls.Add(this._PGPanelIncidencias);
			// 
			// _PGPanelIncidencias
			// 
			resources.ApplyResources(this._PGPanelIncidencias, "_PGPanelIncidencias");
			this._PGPanelIncidencias.BackColor = System.Drawing.Color.Transparent;
			this._PGPanelIncidencias.BotonBajarEnabled = true;
			this._PGPanelIncidencias.BotonBajarVisible = false;
			this._PGPanelIncidencias.BotonEditarEnabled = true;
			this._PGPanelIncidencias.BotonEditarVisible = true;
			this._PGPanelIncidencias.BotonEliminarEnabled = true;
			this._PGPanelIncidencias.BotonEliminarVisible = true;
			this._PGPanelIncidencias.BotonExtra1Enabled = true;
			this._PGPanelIncidencias.BotonExtra1Imagen = ((System.Drawing.Image)(resources.GetObject("_PGPanelIncidencias.BotonExtra1Imagen")));
			this._PGPanelIncidencias.BotonExtra1Visible = false;
			this._PGPanelIncidencias.BotonExtra2Enabled = true;
			this._PGPanelIncidencias.BotonExtra2Imagen = ((System.Drawing.Image)(resources.GetObject("_PGPanelIncidencias.BotonExtra2Imagen")));
			this._PGPanelIncidencias.BotonExtra2Visible = false;
			this._PGPanelIncidencias.BotonNuevoEnabled = true;
			this._PGPanelIncidencias.BotonNuevoVisible = true;
			this._PGPanelIncidencias.BotonSubirEnabled = true;
			this._PGPanelIncidencias.BotonSubirVisible = false;
			this._PGPanelIncidencias.Controls.Add(this._DGVListaIncidencias);
			this._PGPanelIncidencias.Imagen = null;
			this._PGPanelIncidencias.Name = "_PGPanelIncidencias";
			this._PGPanelIncidencias.SoloLectura = false;
			this._PGPanelIncidencias.Load += new System.EventHandler(this._PGPanelIncidencias_Load);
			this._PGPanelIncidencias.BotonNuevoPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PGPanelIncidencias_BotonNuevoPulsado);
			this._PGPanelIncidencias.BotonEliminarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PGPanelIncidencias_BotonEliminarPulsado);
			this._PGPanelIncidencias.BotonEditarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PGPanelIncidencias_BotonEditarPulsado);
			// 
			// _DGVListaIncidencias
			// 
			this._DGVListaIncidencias.AllowUserToAddRows = false;
			this._DGVListaIncidencias.AllowUserToDeleteRows = false;
			this._DGVListaIncidencias.AllowUserToResizeRows = false;
			this._DGVListaIncidencias.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this._DGVListaIncidencias.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_Incidencia,
            this.Col_Alerta,
            this.Col_Tag});
			resources.ApplyResources(this._DGVListaIncidencias, "_DGVListaIncidencias");
			this._DGVListaIncidencias.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
			this._DGVListaIncidencias.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.TabSelected;
			this._DGVListaIncidencias.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
			this._DGVListaIncidencias.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
			this._DGVListaIncidencias.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
			this._DGVListaIncidencias.MultiSelect = false;
			this._DGVListaIncidencias.Name = "_DGVListaIncidencias";
			this._DGVListaIncidencias.ReadOnly = true;
			this._DGVListaIncidencias.RowHeadersVisible = false;
			this._DGVListaIncidencias.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this._DGVListaIncidencias.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._DGVListaIncidencias.SuspenderRepintado = false;
			// 
			// Col_Incidencia
			// 
			this.Col_Incidencia.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.Col_Incidencia, "Col_Incidencia");
			this.Col_Incidencia.Name = "Col_Incidencia";
			this.Col_Incidencia.ReadOnly = true;
			// 
			// Col_Alerta
			// 
			this.Col_Alerta.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			resources.ApplyResources(this.Col_Alerta, "Col_Alerta");
			this.Col_Alerta.Name = "Col_Alerta";
			this.Col_Alerta.ReadOnly = true;
			// 
			// Col_Tag
			// 
			resources.ApplyResources(this.Col_Tag, "Col_Tag");
			this.Col_Tag.Name = "Col_Tag";
			this.Col_Tag.ReadOnly = true;
			// 
			// _PGPanelRutas
			// 
			resources.ApplyResources(this._PGPanelRutas, "_PGPanelRutas");
			this._PGPanelRutas.BackColor = System.Drawing.Color.Transparent;
			this._PGPanelRutas.BotonBajarEnabled = false;
			this._PGPanelRutas.BotonBajarVisible = false;
			this._PGPanelRutas.BotonEditarEnabled = false;
			this._PGPanelRutas.BotonEditarVisible = true;
			this._PGPanelRutas.BotonEliminarEnabled = false;
			this._PGPanelRutas.BotonEliminarVisible = true;
			this._PGPanelRutas.BotonExtra1Enabled = true;
			this._PGPanelRutas.BotonExtra1Imagen = ((System.Drawing.Image)(resources.GetObject("_PGPanelRutas.BotonExtra1Imagen")));
			this._PGPanelRutas.BotonExtra1Visible = true;
			this._PGPanelRutas.BotonExtra2Enabled = true;
			this._PGPanelRutas.BotonExtra2Imagen = ((System.Drawing.Image)(resources.GetObject("_PGPanelRutas.BotonExtra2Imagen")));
			this._PGPanelRutas.BotonExtra2Visible = false;
			this._PGPanelRutas.BotonNuevoEnabled = true;
			this._PGPanelRutas.BotonNuevoVisible = true;
			this._PGPanelRutas.BotonSubirEnabled = false;
			this._PGPanelRutas.BotonSubirVisible = false;
			this._PGPanelRutas.Controls.Add(this._DGVRutas);
			this._PGPanelRutas.Imagen = null;
			this._PGPanelRutas.Name = "_PGPanelRutas";
			this._PGPanelRutas.SoloLectura = false;
			this._PGPanelRutas.BotonNuevoPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PGPanelRutas_BotonNuevoPulsado);
			this._PGPanelRutas.BotonEliminarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PGPanelRutas_BotonEliminarPulsado);
			this._PGPanelRutas.BotonEditarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PGPanelRutas_BotonEditarPulsado);
			this._PGPanelRutas.BotonExtra1Pulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PGPanelRutas_BotonExtra1Pulsado);
			// 
			// _DGVRutas
			// 
			this._DGVRutas.AllowUserToAddRows = false;
			this._DGVRutas.AllowUserToDeleteRows = false;
			this._DGVRutas.AllowUserToResizeRows = false;
			this._DGVRutas.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this._DGVRutas.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_Nombre,
            this.Col_Resumen});
			resources.ApplyResources(this._DGVRutas, "_DGVRutas");
			this._DGVRutas.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
			this._DGVRutas.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.TabSelected;
			this._DGVRutas.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
			this._DGVRutas.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
			this._DGVRutas.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
			this._DGVRutas.MultiSelect = false;
			this._DGVRutas.Name = "_DGVRutas";
			this._DGVRutas.ReadOnly = true;
			this._DGVRutas.RowHeadersVisible = false;
			this._DGVRutas.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this._DGVRutas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._DGVRutas.SuspenderRepintado = false;
			// 
			// Col_Nombre
			// 
			resources.ApplyResources(this.Col_Nombre, "Col_Nombre");
			this.Col_Nombre.Name = "Col_Nombre";
			this.Col_Nombre.ReadOnly = true;
			// 
			// Col_Resumen
			// 
			this.Col_Resumen.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.Col_Resumen, "Col_Resumen");
			this.Col_Resumen.Name = "Col_Resumen";
			this.Col_Resumen.ReadOnly = true;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			resources.ApplyResources(pgCategoriaVentana1, "pgCategoriaVentana1");
			pgCategoriaVentana1.IncluirTituloEnDescripcion = true;
			pgCategoriaVentana1.NumPanel = 0;
			pgCategoriaVentana1.Panel = this.PanelCategoria1;
			pgCategoriaVentana1.SoloLectura = false;
			resources.ApplyResources(pgCategoriaVentana2, "pgCategoriaVentana2");
			pgCategoriaVentana2.IncluirTituloEnDescripcion = true;
			pgCategoriaVentana2.NumPanel = 1;
			pgCategoriaVentana2.Panel = this.PanelCategoria2;
			pgCategoriaVentana2.SoloLectura = false;
			this.Categorias.Add(pgCategoriaVentana1);
			this.Categorias.Add(pgCategoriaVentana2);
			this.Name = "FConfiguracion";
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria1)).EndInit();
			this.PanelCategoria1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria2)).EndInit();
			this.PanelCategoria2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._PanelFondo)).EndInit();
			this._PGPanelIncidencias.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._DGVListaIncidencias)).EndInit();
			this._PGPanelRutas.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._DGVRutas)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

        private PGNucleo.PGControlPanelGestion _PGPanelIncidencias;
        private PGNucleo.Controles.PGDataGridEnPanel _DGVListaIncidencias;
        private PGNucleo.PGDataGridViewColumn_Extra Col_Incidencia;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Col_Alerta;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Tag;
        private PGNucleo.PGControlPanelGestion _PGPanelRutas;
        private PGNucleo.Controles.PGDataGridEnPanel _DGVRutas;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Nombre;
        private PGNucleo.PGDataGridViewColumn_Extra Col_Resumen;
    }
}
