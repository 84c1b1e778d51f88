/*
 * Lists round steps whose incident is flagged as an alert, filtered by date range and processed
 * state, and lets the user edit each step's comment and processed flag. Cargar creates the data
 * context and binds an empty list to the grid. The search button runs Buscar, which refills that
 * list with wrappers around the queried steps. The edit button opens a dialog on the selected row,
 * and accepted values go through the wrapper into the tracked entity. HayDatosModificados and
 * Guardar read and save that same context, so Cargar must run before any of them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BD;
using ComponentFactory.Krypton.Toolkit;
using PGNucleo;
using PGNucleo.Controles;


namespace Modulo_ControlRondas.Apartado_Incidencias
{
    public class FIncidencias : PGVentanaConfiguracion, PGIFormularioConfiguracion
    {
        /// <summary>
        /// One context serves querying, change tracking and saving, so edits made through the
        /// wrappers are what Guardar submits.
        /// </summary>
        private BDDataContext _DC;
        private BindingList<RON_PasoFacade> Incidencias;

        private IContainer components;
        private PGControlPanelGestion pgControlPanelGestion1;
        private PGDataGridEnPanel incidenciasDataGrid;
        private GroupBox groupBox1;
        private Label label2;
        private Label label1;
        private GroupBox groupBox2;
        private RadioButton todosRadioButton;
        private RadioButton cerradoRadioButton;
        private RadioButton abiertoRadioButton;
        private DateTimePicker fechaFinal;
        private DateTimePicker fechaInicio;
        private KryptonButton kryptonButton1;
        private DataGridViewTextBoxColumn Fecha;
        private DataGridViewTextBoxColumn Incidencia;
        private DataGridViewTextBoxColumn Observaciones;
        private DataGridViewCheckBoxColumn Procesada;
        private DataGridViewTextBoxColumn Comentario;

        public FIncidencias()
        {
            // When the flag is off, no controls are created and every control field stays null.
            if (!PGVentana.InicializarComponentes)
                return;
            InitializeComponent();
        }

        public void CargarTrasDescartarCambiosOActualizar()
        {
        }

        public void EscribirDatosEnControles()
        {
        }

        public void LeerDatosDeControles()
        {
        }

        public void Validar()
        {
        }

        public bool ValidarControles()
        {
            return true;
        }

        public override void Cargar()
        {
            _DC = new BDDataContext();
            Incidencias = new BindingList<RON_PasoFacade>();
            // Binding through a BindingSource lets the grid follow the Clear and Add calls made in
            // Buscar.
            BindingSource source = new BindingSource( Incidencias, null );

            incidenciasDataGrid.DataSource = source;
        }

        public override bool HayDatosModificados()
        {
            // Only updated entities count; inserts and deletes do not.
            return _DC.GetChangeSet().Updates.Count > 0;
        }

        void PGIFormularioConfiguracion.Guardar()
        {
            _DC.SubmitChanges();
        }

        public void Buscar()
        {
            // Steps whose incident has a null Alerta are excluded along with those set to false.
            var consulta = _DC.RON_Pasos.Where( p => p.RON_Incidencia.Alerta.HasValue && p.RON_Incidencia.Alerta.Value == true );

            // The start bound is midnight of the chosen day, inclusive, so picking day 5 through
            // day 7 keeps steps from day 5 at 00:00 up to, but not including, day 8 at 00:00.
            if ( fechaInicio.Checked )
                consulta = consulta.Where( i => i.Fecha >= fechaInicio.Value.Date );
            // The chosen day is the last one searched: steps before the next day's midnight.
            if ( fechaFinal.Checked )
                consulta = consulta.Where( i => i.Fecha < fechaFinal.Value.Date.AddDays( 1 ) );
            // With the "all" option checked, neither condition applies and processed state is not
            // filtered.
            if ( abiertoRadioButton.Checked )
                consulta = consulta.Where( i => i.Procesada == false );
            if ( cerradoRadioButton.Checked )
                consulta = consulta.Where( i => i.Procesada == true );

            // The list is emptied before the query runs, so a failing query leaves the grid empty.
            Incidencias.Clear();
            consulta.ToList().ForEach( i => Incidencias.Add( new RON_PasoFacade( i ) ) );
        }

        private void kryptonButton1_Click( object sender, EventArgs e )
        {
            Buscar();
        }

        private void pgControlPanelGestion1_BotonEditarPulsado( object sender )
        {
            // The grid allows no multi-select and selects full rows, so at most one row is taken.
            DataGridViewRow row = incidenciasDataGrid.SelectedRows.Count > 0 ? incidenciasDataGrid.SelectedRows[0] : null;

            if ( row == null )
                return;

            RON_PasoFacade paso = (RON_PasoFacade)row.DataBoundItem;
            FIncidencia ventana = new FIncidencia();
            ventana.Comentario = paso.Comentario;
            ventana.Procesado = paso.Procesada;
            ventana.ShowDialog();

            // Writing through the wrapper changes the tracked entity, which then counts as a
            // pending update.
            if ( ventana.Aceptado )
            {
                paso.Comentario = ventana.Comentario;
                paso.Procesada = ventana.Procesado;
            }
            ventana.Dispose();
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
                components.Dispose();
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager( typeof( FIncidencias ) );
            PGVentana.PGCategoriaVentana pgCategoriaVentana1 = new PGVentana.PGCategoriaVentana();
            pgControlPanelGestion1 = new PGControlPanelGestion();
            incidenciasDataGrid = new PGDataGridEnPanel();
            Fecha = new DataGridViewTextBoxColumn();
            Incidencia = new DataGridViewTextBoxColumn();
            Observaciones = new DataGridViewTextBoxColumn();
            Procesada = new DataGridViewCheckBoxColumn();
            Comentario = new DataGridViewTextBoxColumn();
            groupBox1 = new GroupBox();
            kryptonButton1 = new KryptonButton();
            label2 = new Label();
            label1 = new Label();
            groupBox2 = new GroupBox();
            todosRadioButton = new RadioButton();
            cerradoRadioButton = new RadioButton();
            abiertoRadioButton = new RadioButton();
            fechaFinal = new DateTimePicker();
            fechaInicio = new DateTimePicker();
            ((ISupportInitialize)PanelCategoria1).BeginInit();
            PanelCategoria1.SuspendLayout();
            ((ISupportInitialize)PanelCategoria2).BeginInit();
            ((ISupportInitialize)PanelCategoria3).BeginInit();
            ((ISupportInitialize)PanelCategoria4).BeginInit();
            ((ISupportInitialize)PanelCategoria5).BeginInit();
            ((ISupportInitialize)PanelCategoria6).BeginInit();
            ((ISupportInitialize)PanelCategoria7).BeginInit();
            ((ISupportInitialize)PanelCategoria8).BeginInit();
            ((ISupportInitialize)PanelCategoria9).BeginInit();
            ((ISupportInitialize)PanelCategoria10).BeginInit();
            ((ISupportInitialize)PanelCategoria11).BeginInit();
            ((ISupportInitialize)PanelCategoria12).BeginInit();
            ((ISupportInitialize)PanelCategoria13).BeginInit();
            ((ISupportInitialize)PanelCategoria14).BeginInit();
            ((ISupportInitialize)PanelCategoria15).BeginInit();
            ((ISupportInitialize)PanelCategoria16).BeginInit();
            ((ISupportInitialize)PanelCategoria17).BeginInit();
            ((ISupportInitialize)PanelCategoria18).BeginInit();
            ((ISupportInitialize)PanelCategoria19).BeginInit();
            ((ISupportInitialize)PanelCategoria20).BeginInit();
            ((ISupportInitialize)_PanelFondo).BeginInit();
            pgControlPanelGestion1.SuspendLayout();
            ((ISupportInitialize)incidenciasDataGrid).BeginInit();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            //
            // PanelCategoria1
            //
            PanelCategoria1.Controls.Add( groupBox1 );
            PanelCategoria1.Controls.Add( pgControlPanelGestion1 );
            //
            // pgControlPanelGestion1
            //
            pgControlPanelGestion1.BackColor = Color.Transparent;
            pgControlPanelGestion1.BotonBajarEnabled = false;
            resources.ApplyResources( pgControlPanelGestion1, "pgControlPanelGestion1" );
            pgControlPanelGestion1.BotonBajarVisible = false;
            pgControlPanelGestion1.BotonEditarEnabled = false;
            pgControlPanelGestion1.BotonEditarVisible = true;
            pgControlPanelGestion1.BotonEliminarEnabled = false;
            pgControlPanelGestion1.BotonEliminarVisible = false;
            pgControlPanelGestion1.BotonExtra1Enabled = true;
            pgControlPanelGestion1.BotonExtra1Imagen = (Image)resources.GetObject( "pgControlPanelGestion1.BotonExtra1Imagen" );
            pgControlPanelGestion1.BotonExtra1Visible = false;
            pgControlPanelGestion1.BotonExtra2Enabled = true;
            pgControlPanelGestion1.BotonExtra2Imagen = (Image)resources.GetObject( "pgControlPanelGestion1.BotonExtra2Imagen" );
            pgControlPanelGestion1.BotonExtra2Visible = false;
            pgControlPanelGestion1.BotonNuevoEnabled = true;
            pgControlPanelGestion1.BotonNuevoVisible = false;
            pgControlPanelGestion1.BotonSubirEnabled = false;
            pgControlPanelGestion1.BotonSubirVisible = false;
            pgControlPanelGestion1.Controls.Add( incidenciasDataGrid );
            pgControlPanelGestion1.Imagen = null;
            pgControlPanelGestion1.Name = "pgControlPanelGestion1";
            pgControlPanelGestion1.SoloLectura = false;
            pgControlPanelGestion1.BotonEditarPulsado += new PGControlPanelGestion.Delegate_BotonPulsado( pgControlPanelGestion1_BotonEditarPulsado );
            //
            // incidenciasDataGrid
            //
            incidenciasDataGrid.AllowUserToAddRows = false;
            incidenciasDataGrid.AllowUserToDeleteRows = false;
            incidenciasDataGrid.AllowUserToResizeRows = false;
            incidenciasDataGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            incidenciasDataGrid.Columns.AddRange( new DataGridViewColumn[] { Fecha, Incidencia, Observaciones, Procesada, Comentario } );
            resources.ApplyResources( incidenciasDataGrid, "incidenciasDataGrid" );
            incidenciasDataGrid.GridStyles.Style = DataGridViewStyle.Custom1;
            incidenciasDataGrid.GridStyles.StyleBackground = PaletteBackStyle.ControlClient;
            incidenciasDataGrid.GridStyles.StyleColumn = GridStyle.Custom1;
            incidenciasDataGrid.GridStyles.StyleDataCells = GridStyle.Custom1;
            incidenciasDataGrid.GridStyles.StyleRow = GridStyle.Custom1;
            incidenciasDataGrid.MultiSelect = false;
            incidenciasDataGrid.Name = "incidenciasDataGrid";
            incidenciasDataGrid.ReadOnly = true;
            incidenciasDataGrid.RowHeadersVisible = false;
            incidenciasDataGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            incidenciasDataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            incidenciasDataGrid.SuspenderRepintado = false;
            //
            // Fecha
            //
            Fecha.DataPropertyName = "Fecha";
            resources.ApplyResources( Fecha, "Fecha" );
            Fecha.Name = "Fecha";
            Fecha.ReadOnly = true;
            //
            // Incidencia
            //
            Incidencia.DataPropertyName = "Incidencia";
            resources.ApplyResources( Incidencia, "Incidencia" );
            Incidencia.Name = "Incidencia";
            Incidencia.ReadOnly = true;
            //
            // Observaciones
            //
            Observaciones.DataPropertyName = "Observaciones";
            resources.ApplyResources( Observaciones, "Observaciones" );
            Observaciones.Name = "Observaciones";
            Observaciones.ReadOnly = true;
            //
            // Procesada
            //
            Procesada.DataPropertyName = "Procesada";
            resources.ApplyResources( Procesada, "Procesada" );
            Procesada.Name = "Procesada";
            Procesada.ReadOnly = true;
            Procesada.Resizable = DataGridViewTriState.True;
            Procesada.SortMode = DataGridViewColumnSortMode.Automatic;
            //
            // Comentario
            //
            Comentario.DataPropertyName = "Comentario";
            resources.ApplyResources( Comentario, "Comentario" );
            Comentario.Name = "Comentario";
            Comentario.ReadOnly = true;
            //
            // groupBox1
            //
            groupBox1.Controls.Add( kryptonButton1 );
            groupBox1.Controls.Add( label2 );
            groupBox1.Controls.Add( label1 );
            groupBox1.Controls.Add( groupBox2 );
            groupBox1.Controls.Add( fechaFinal );
            groupBox1.Controls.Add( fechaInicio );
            resources.ApplyResources( groupBox1, "groupBox1" );
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            //
            // kryptonButton1
            //
            resources.ApplyResources( kryptonButton1, "kryptonButton1" );
            kryptonButton1.Name = "kryptonButton1";
            kryptonButton1.Values.Text = resources.GetString( "kryptonButton1.Values.Text" );
            kryptonButton1.Click += new EventHandler( kryptonButton1_Click );
            //
            // label2
            //
            resources.ApplyResources( label2, "label2" );
            label2.Name = "label2";
            //
            // label1
            //
            resources.ApplyResources( label1, "label1" );
            label1.Name = "label1";
            //
            // groupBox2
            //
            groupBox2.Controls.Add( todosRadioButton );
            groupBox2.Controls.Add( cerradoRadioButton );
            groupBox2.Controls.Add( abiertoRadioButton );
            resources.ApplyResources( groupBox2, "groupBox2" );
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            //
            // todosRadioButton
            //
            resources.ApplyResources( todosRadioButton, "todosRadioButton" );
            todosRadioButton.Checked = true;
            todosRadioButton.Name = "todosRadioButton";
            todosRadioButton.TabStop = true;
            todosRadioButton.UseVisualStyleBackColor = true;
            //
            // cerradoRadioButton
            //
            resources.ApplyResources( cerradoRadioButton, "cerradoRadioButton" );
            cerradoRadioButton.Name = "cerradoRadioButton";
            cerradoRadioButton.UseVisualStyleBackColor = true;
            //
            // abiertoRadioButton
            //
            resources.ApplyResources( abiertoRadioButton, "abiertoRadioButton" );
            abiertoRadioButton.Name = "abiertoRadioButton";
            abiertoRadioButton.UseVisualStyleBackColor = true;
            //
            // fechaFinal
            //
            fechaFinal.Checked = false;
            resources.ApplyResources( fechaFinal, "fechaFinal" );
            fechaFinal.Name = "fechaFinal";
            fechaFinal.ShowCheckBox = true;
            //
            // fechaInicio
            //
            fechaInicio.Checked = false;
            resources.ApplyResources( fechaInicio, "fechaInicio" );
            fechaInicio.Name = "fechaInicio";
            fechaInicio.ShowCheckBox = true;
            //
            // FIncidencias
            //
            resources.ApplyResources( this, "$this" );
            AutoScaleMode = AutoScaleMode.Font;
            resources.ApplyResources( pgCategoriaVentana1, "pgCategoriaVentana1" );
            pgCategoriaVentana1.IncluirTituloEnDescripcion = true;
            pgCategoriaVentana1.NumPanel = 0;
            pgCategoriaVentana1.Panel = PanelCategoria1;
            pgCategoriaVentana1.SoloLectura = false;
            base.Categorias.Add( pgCategoriaVentana1 );
            Name = "FIncidencias";
            ((ISupportInitialize)PanelCategoria1).EndInit();
            PanelCategoria1.ResumeLayout( false );
            ((ISupportInitialize)PanelCategoria2).EndInit();
            ((ISupportInitialize)PanelCategoria3).EndInit();
            ((ISupportInitialize)PanelCategoria4).EndInit();
            ((ISupportInitialize)PanelCategoria5).EndInit();
            ((ISupportInitialize)PanelCategoria6).EndInit();
            ((ISupportInitialize)PanelCategoria7).EndInit();
            ((ISupportInitialize)PanelCategoria8).EndInit();
            ((ISupportInitialize)PanelCategoria9).EndInit();
            ((ISupportInitialize)PanelCategoria10).EndInit();
            ((ISupportInitialize)PanelCategoria11).EndInit();
            ((ISupportInitialize)PanelCategoria12).EndInit();
            ((ISupportInitialize)PanelCategoria13).EndInit();
            ((ISupportInitialize)PanelCategoria14).EndInit();
            ((ISupportInitialize)PanelCategoria15).EndInit();
            ((ISupportInitialize)PanelCategoria16).EndInit();
            ((ISupportInitialize)PanelCategoria17).EndInit();
            ((ISupportInitialize)PanelCategoria18).EndInit();
            ((ISupportInitialize)PanelCategoria19).EndInit();
            ((ISupportInitialize)PanelCategoria20).EndInit();
            ((ISupportInitialize)_PanelFondo).EndInit();
            pgControlPanelGestion1.ResumeLayout( false );
            ((ISupportInitialize)incidenciasDataGrid).EndInit();
            groupBox1.ResumeLayout( false );
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout( false );
            groupBox2.PerformLayout();
            ResumeLayout( false );
        }

        /// <summary>
        /// Flattens a step into the properties named by the grid columns' DataPropertyName, and
        /// relays the entity's change notifications so bound rows refresh.
        /// </summary>
        private class RON_PasoFacade : INotifyPropertyChanged
        {
            private RON_Paso paso;

            public RON_PasoFacade(RON_Paso paso)
            {
                this.paso = paso;

                paso.PropertyChanged += new PropertyChangedEventHandler( Paso_PropertyChanged );
            }

            private void Paso_PropertyChanged( object sender, PropertyChangedEventArgs e )
            {
                // The entity stays the sender, and the property names are passed unchanged.
                if ( PropertyChanged != null )
                    PropertyChanged( sender, e );
            }

            public DateTime Fecha
            {
                get { return paso.Fecha.Value; }
            }

            public String Observaciones
            {
                get { return paso.Observaciones; }
            }

            public String Incidencia
            {
                get { return paso.RON_Incidencia.Nombre; }
            }

            public Boolean Procesada
            {
                get { return paso.Procesada; }
                set { paso.Procesada = value; }
            }

            public String Comentario
            {
                get { return paso.Comentario; }
                set { paso.Comentario = value; }
            }

            public event PropertyChangedEventHandler PropertyChanged;
        }
    }
}
