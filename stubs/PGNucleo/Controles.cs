// Stand-in for the product's framework (PGNucleo): the management panel (a small toolbar over the
// control it holds), its grid, and the two-line grid column.
using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace PGNucleo
{
    public class PGControlPanelGestion : UserControl
    {
        public delegate void Delegate_BotonPulsado(object sender);

        public event Delegate_BotonPulsado BotonNuevoPulsado;
        public event Delegate_BotonPulsado BotonEditarPulsado;
        public event Delegate_BotonPulsado BotonEliminarPulsado;
        public event Delegate_BotonPulsado BotonSubirPulsado;
        public event Delegate_BotonPulsado BotonBajarPulsado;
        public event Delegate_BotonPulsado BotonExtra1Pulsado;

        private readonly ToolStrip _Barra = new ToolStrip { Name = "Barra", Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        private readonly ToolStripButton _Nuevo, _Editar, _Eliminar, _Subir, _Bajar, _Extra1, _Extra2;
        private bool _SoloLectura;

        public PGControlPanelGestion()
        {
            _Nuevo = Boton("Nuevo", () => BotonNuevoPulsado);
            _Editar = Boton("Editar", () => BotonEditarPulsado);
            _Eliminar = Boton("Eliminar", () => BotonEliminarPulsado);
            _Subir = Boton("Subir", () => BotonSubirPulsado);
            _Bajar = Boton("Bajar", () => BotonBajarPulsado);
            _Extra1 = Boton("Extra1", () => BotonExtra1Pulsado);
            _Extra2 = Boton("Extra2", () => null);
            Controls.Add(_Barra);
        }

        private ToolStripButton Boton(string nombre, Func<Delegate_BotonPulsado> evento)
        {
            var boton = new ToolStripButton(nombre) { Name = nombre };
            boton.Click += (s, e) => { var manejador = evento(); if (manejador != null) manejador(this); };
            _Barra.Items.Add(boton);
            return boton;
        }

        /// <summary>The toolbar docks first, so the control held fills the rest.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != _Barra)
                _Barra.SendToBack();
        }

        public bool BotonNuevoEnabled { get { return _Nuevo.Enabled; } set { _Nuevo.Enabled = value; } }
        public bool BotonEditarEnabled { get { return _Editar.Enabled; } set { _Editar.Enabled = value; } }
        public bool BotonEliminarEnabled { get { return _Eliminar.Enabled; } set { _Eliminar.Enabled = value; } }
        public bool BotonSubirEnabled { get { return _Subir.Enabled; } set { _Subir.Enabled = value; } }
        public bool BotonBajarEnabled { get { return _Bajar.Enabled; } set { _Bajar.Enabled = value; } }
        public bool BotonExtra1Enabled { get { return _Extra1.Enabled; } set { _Extra1.Enabled = value; } }
        public bool BotonExtra2Enabled { get { return _Extra2.Enabled; } set { _Extra2.Enabled = value; } }
        public bool BotonNuevoVisible { get { return _Nuevo.Available; } set { _Nuevo.Visible = value; } }
        public bool BotonEditarVisible { get { return _Editar.Available; } set { _Editar.Visible = value; } }
        public bool BotonEliminarVisible { get { return _Eliminar.Available; } set { _Eliminar.Visible = value; } }
        public bool BotonSubirVisible { get { return _Subir.Available; } set { _Subir.Visible = value; } }
        public bool BotonBajarVisible { get { return _Bajar.Available; } set { _Bajar.Visible = value; } }
        public bool BotonExtra1Visible { get { return _Extra1.Available; } set { _Extra1.Visible = value; } }
        public bool BotonExtra2Visible { get { return _Extra2.Available; } set { _Extra2.Visible = value; } }
        public Image BotonExtra1Imagen { get { return _Extra1.Image; } set { _Extra1.Image = value; } }
        public Image BotonExtra2Imagen { get { return _Extra2.Image; } set { _Extra2.Image = value; } }
        public Image Imagen { get; set; }

        public bool SoloLectura
        {
            get { return _SoloLectura; }
            set { _SoloLectura = value; _Barra.Enabled = !value; }
        }
    }

    /// <summary>Grid column whose cells show a PGTextoCompuesto as its title over its description.</summary>
    public class PGDataGridViewColumn_Extra : DataGridViewColumn
    {
        public PGDataGridViewColumn_Extra() : base(new CeldaExtra())
        {
            DefaultCellStyle.WrapMode = DataGridViewTriState.True;
        }

        /// <summary>Mono does not size a row to a changed value: the row of a changed cell of this column is sized.</summary>
        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
            if (DataGridView != null)
                DataGridView.CellValueChanged += (s, e) =>
                {
                    if (e.ColumnIndex == Index && e.RowIndex >= 0 && DataGridView.AutoSizeRowsMode != DataGridViewAutoSizeRowsMode.None)
                        DataGridView.AutoResizeRow(e.RowIndex);
                };
        }

        /// <summary>Mono's row sizing leaves no room for the cell's border, which hides the second line: it is added.</summary>
        private class CeldaExtra : DataGridViewTextBoxCell
        {
            protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
            {
                Size tamaño = base.GetPreferredSize(graphics, cellStyle, rowIndex, constraintSize);
                return new Size(tamaño.Width, tamaño.Height + 6);
            }
        }
    }

    public class PGTextoCompuesto
    {
        public string Titulo { get; set; }
        public string Descripcion { get; set; }

        public override string ToString()
        {
            return Titulo + Environment.NewLine + Descripcion;
        }
    }
}

namespace PGNucleo.Controles
{
    public class PGDataGridEnPanel : KryptonDataGridView
    {
        public bool SuspenderRepintado { get; set; }

        /// <summary>Enables Editar, Eliminar, Subir and Bajar of the panel that holds the grid while a row is selected.</summary>
        protected virtual void ActualizarSeleccion()
        {
            var panel = Parent as PGControlPanelGestion;
            if (panel == null)
                return;
            bool seleccion = SelectedRows.Count > 0 && !panel.SoloLectura;
            panel.BotonEditarEnabled = panel.BotonEliminarEnabled = panel.BotonSubirEnabled = panel.BotonBajarEnabled = seleccion;
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            ActualizarSeleccion();
        }
    }
}
