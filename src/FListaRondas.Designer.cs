namespace Modulo_ControlRondas
{
    partial class FListaRondas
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

        #region Código generado por el Diseñador de componentes

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FListaRondas));
            this._PGLectores = new PGNucleo.PGControlPanelGestion();
            this._GridAntenas = new PGNucleo.Controles.PGDataGridEnPanel();
            this._GridAntenas_IDZona = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_Paso = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.Col_Mins = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this._PGLectores.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._GridAntenas)).BeginInit();
            this.SuspendLayout();
            // 
            // _PGLectores
            // 
            resources.ApplyResources(this._PGLectores, "_PGLectores");
            this._PGLectores.BackColor = System.Drawing.Color.Transparent;
            this._PGLectores.BotonBajarEnabled = false;
            this._PGLectores.BotonBajarVisible = false;
            this._PGLectores.BotonEditarEnabled = false;
            this._PGLectores.BotonEditarVisible = false;
            this._PGLectores.BotonEliminarEnabled = false;
            this._PGLectores.BotonEliminarVisible = false;
            this._PGLectores.BotonExtra1Enabled = true;
            this._PGLectores.BotonExtra1Imagen = ((System.Drawing.Image)(resources.GetObject("_PGLectores.BotonExtra1Imagen")));
            this._PGLectores.BotonExtra1Visible = false;
            this._PGLectores.BotonExtra2Enabled = true;
            this._PGLectores.BotonExtra2Imagen = ((System.Drawing.Image)(resources.GetObject("_PGLectores.BotonExtra2Imagen")));
            this._PGLectores.BotonExtra2Visible = false;
            this._PGLectores.BotonNuevoEnabled = true;
            this._PGLectores.BotonNuevoVisible = false;
            this._PGLectores.BotonSubirEnabled = false;
            this._PGLectores.BotonSubirVisible = false;
            this._PGLectores.Controls.Add(this._GridAntenas);
            this._PGLectores.Imagen = null;
            this._PGLectores.Name = "_PGLectores";
            this._PGLectores.SoloLectura = false;
            this._PGLectores.Load += new System.EventHandler(this._PGLectores_Load);
            // 
            // _GridAntenas
            // 
            this._GridAntenas.AllowUserToAddRows = false;
            this._GridAntenas.AllowUserToDeleteRows = false;
            this._GridAntenas.AllowUserToResizeRows = false;
            this._GridAntenas.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._GridAntenas.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._GridAntenas.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._GridAntenas_IDZona,
            this.Col_Paso,
            this.Col_Mins});
            resources.ApplyResources(this._GridAntenas, "_GridAntenas");
            this._GridAntenas.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this._GridAntenas.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
            this._GridAntenas.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this._GridAntenas.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._GridAntenas.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._GridAntenas.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._GridAntenas.MultiSelect = false;
            this._GridAntenas.Name = "_GridAntenas";
            this._GridAntenas.ReadOnly = true;
            this._GridAntenas.RowHeadersVisible = false;
            this._GridAntenas.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._GridAntenas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._GridAntenas.SuspenderRepintado = false;
            // 
            // _GridAntenas_IDZona
            // 
            resources.ApplyResources(this._GridAntenas_IDZona, "_GridAntenas_IDZona");
            this._GridAntenas_IDZona.Name = "_GridAntenas_IDZona";
            this._GridAntenas_IDZona.ReadOnly = true;
            // 
            // Col_Paso
            // 
            this.Col_Paso.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Col_Paso.FillWeight = 30F;
            resources.ApplyResources(this.Col_Paso, "Col_Paso");
            this.Col_Paso.Name = "Col_Paso";
            this.Col_Paso.ReadOnly = true;
            this.Col_Paso.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Col_Mins
            // 
            this.Col_Mins.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Col_Mins.FillWeight = 30F;
            resources.ApplyResources(this.Col_Mins, "Col_Mins");
            this.Col_Mins.Name = "Col_Mins";
            this.Col_Mins.ReadOnly = true;
            this.Col_Mins.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // FListaRondas
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._PGLectores);
            this.Name = "FListaRondas";
            this._PGLectores.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._GridAntenas)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private PGNucleo.PGControlPanelGestion _PGLectores;
        private PGNucleo.Controles.PGDataGridEnPanel _GridAntenas;
        private System.Windows.Forms.DataGridViewTextBoxColumn _GridAntenas_IDZona;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn Col_Paso;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn Col_Mins;

    }
}
