namespace Modulo_ControlRondas
{
    partial class FRondas
    {
        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FRondas));
            PGNucleo.PGVentana.PGCategoriaVentana pgCategoriaVentana1 = new PGNucleo.PGVentana.PGCategoriaVentana();
            this.panelSuperior = new System.Windows.Forms.Panel();
            this._BDescargar = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.lbEstado = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._GridPasos = new global::Modulo_ControlRondas.DataGridOverride();
            this.Col_Fecha = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_TipoPaso = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Vigilante = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Recurso = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._GridRondas = new global::Modulo_ControlRondas.DataGridOverride();
            this.Col_Ronda = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_RondaVigilante = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_FechaInicial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_FechaFinal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Porcentaje = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Incidencias = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Editada = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria1)).BeginInit();
            this.PanelCategoria1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria2)).BeginInit();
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
            this.panelSuperior.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._GridPasos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._GridRondas)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelCategoria1
            // 
            this.PanelCategoria1.Controls.Add(this.splitContainer1);
            this.PanelCategoria1.Controls.Add(this.panelSuperior);
            // 
            // panelSuperior
            // 
            this.panelSuperior.Controls.Add(this.lbEstado);
            this.panelSuperior.Controls.Add(this._BDescargar);
            resources.ApplyResources(this.panelSuperior, "panelSuperior");
            this.panelSuperior.Name = "panelSuperior";
            // 
            // _BDescargar
            // 
            resources.ApplyResources(this._BDescargar, "_BDescargar");
            this._BDescargar.Name = "_BDescargar";
            this._BDescargar.Click += new System.EventHandler(this._BDescargar_Click);
            // 
            // lbEstado
            // 
            resources.ApplyResources(this.lbEstado, "lbEstado");
            this.lbEstado.Name = "lbEstado";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._GridPasos);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this._GridRondas);
            // 
            // _GridPasos
            // 
            this._GridPasos.AllowUserToAddRows = false;
            this._GridPasos.AllowUserToDeleteRows = false;
            this._GridPasos.AllowUserToResizeRows = false;
            this._GridPasos.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._GridPasos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_Fecha,
            this.Col_TipoPaso,
            this.Col_Vigilante,
            this.Col_Recurso});
            resources.ApplyResources(this._GridPasos, "_GridPasos");
            this._GridPasos.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
            this._GridPasos.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this._GridPasos.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._GridPasos.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._GridPasos.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._GridPasos.MultiSelect = false;
            this._GridPasos.Name = "_GridPasos";
            this._GridPasos.ReadOnly = true;
            this._GridPasos.RowHeadersVisible = false;
            this._GridPasos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._GridPasos.SuspenderRepintado = false;
            // 
            // Col_Fecha
            // 
            this.Col_Fecha.Name = "Col_Fecha";
            this.Col_Fecha.ReadOnly = true;
            // 
            // Col_TipoPaso
            // 
            this.Col_TipoPaso.Name = "Col_TipoPaso";
            this.Col_TipoPaso.ReadOnly = true;
            // 
            // Col_Vigilante
            // 
            this.Col_Vigilante.Name = "Col_Vigilante";
            this.Col_Vigilante.ReadOnly = true;
            // 
            // Col_Recurso
            // 
            this.Col_Recurso.Name = "Col_Recurso";
            this.Col_Recurso.ReadOnly = true;
            // 
            // _GridRondas
            // 
            this._GridRondas.AllowUserToAddRows = false;
            this._GridRondas.AllowUserToDeleteRows = false;
            this._GridRondas.AllowUserToResizeRows = false;
            this._GridRondas.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._GridRondas.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_Ronda,
            this.Col_RondaVigilante,
            this.Col_FechaInicial,
            this.Col_FechaFinal,
            this.Col_Porcentaje,
            this.Col_Incidencias,
            this.Col_Editada});
            resources.ApplyResources(this._GridRondas, "_GridRondas");
            this._GridRondas.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
            this._GridRondas.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this._GridRondas.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._GridRondas.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._GridRondas.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._GridRondas.MultiSelect = false;
            this._GridRondas.Name = "_GridRondas";
            this._GridRondas.ReadOnly = true;
            this._GridRondas.RowHeadersVisible = false;
            this._GridRondas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._GridRondas.SuspenderRepintado = false;
            this._GridRondas.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._GridRondas_CellDoubleClick);
            // 
            // Col_Ronda
            // 
            this.Col_Ronda.Name = "Col_Ronda";
            this.Col_Ronda.ReadOnly = true;
            // 
            // Col_RondaVigilante
            // 
            this.Col_RondaVigilante.Name = "Col_RondaVigilante";
            this.Col_RondaVigilante.ReadOnly = true;
            // 
            // Col_FechaInicial
            // 
            this.Col_FechaInicial.Name = "Col_FechaInicial";
            this.Col_FechaInicial.ReadOnly = true;
            // 
            // Col_FechaFinal
            // 
            this.Col_FechaFinal.Name = "Col_FechaFinal";
            this.Col_FechaFinal.ReadOnly = true;
            // 
            // Col_Porcentaje
            // 
            this.Col_Porcentaje.Name = "Col_Porcentaje";
            this.Col_Porcentaje.ReadOnly = true;
            // 
            // Col_Incidencias
            // 
            this.Col_Incidencias.Name = "Col_Incidencias";
            this.Col_Incidencias.ReadOnly = true;
            // 
            // Col_Editada
            // 
            this.Col_Editada.Name = "Col_Editada";
            this.Col_Editada.ReadOnly = true;
            // 
            // FRondas
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            resources.ApplyResources(pgCategoriaVentana1, "pgCategoriaVentana1");
            pgCategoriaVentana1.IncluirTituloEnDescripcion = true;
            pgCategoriaVentana1.NumPanel = 0;
            pgCategoriaVentana1.Panel = this.PanelCategoria1;
            pgCategoriaVentana1.SoloLectura = false;
            this.Categorias.Add(pgCategoriaVentana1);
            this.Name = "FRondas";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FRondas_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria1)).EndInit();
            this.PanelCategoria1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria2)).EndInit();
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
            this.panelSuperior.ResumeLayout(false);
            this.panelSuperior.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._GridPasos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._GridRondas)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelSuperior;
        private ComponentFactory.Krypton.Toolkit.KryptonButton _BDescargar;
        private System.Windows.Forms.Label lbEstado;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private global::Modulo_ControlRondas.DataGridOverride _GridPasos;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Fecha;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_TipoPaso;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Vigilante;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Recurso;
        private global::Modulo_ControlRondas.DataGridOverride _GridRondas;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Ronda;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_RondaVigilante;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_FechaInicial;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_FechaFinal;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Porcentaje;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_Incidencias;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Col_Editada;
    }
}
