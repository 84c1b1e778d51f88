// Stand-in for the product's framework (PGNucleo): the search window and its configuration. A search
// runs the configuration's SQL view on the database as "select * from (view) v where ..." with each
// filled search field as a parameter, and shows the result fields.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BD;
using PGNucleo.Clases.Areas.PGBuscador;

namespace PGNucleo
{
    public enum PGFormatoFecha { FechaHoraCompletaConSegundos, FechaHora_Corta }

    public class PGExcepcion_ElementoNoEncontrado : Exception
    {
    }

    /// <summary>An entity that the host can create, load, validate and delete.</summary>
    public abstract class PGEntidadBD
    {
        private BDDataContext _DC;

        protected BDDataContext DC
        {
            get { return _DC ?? (_DC = new BDDataContext()); }
        }

        public abstract int? ID { get; }
        public abstract void PostEliminar(PGIContenedorCliente contenedorCliente);
        public abstract void Validar();
        public abstract void CargarBD(int id);
        public abstract void NuevoBD();
        public abstract bool Eliminar(int id);
        public abstract PGConfigBuscador ConfiguracionBuscador { get; }
        public abstract string NombreTipo { get; }
        public abstract string NombreElemento { get; }
    }
}

namespace PGNucleo.Clases.Areas
{
    public class PGConfigBuscadorSQL : PGConfigBuscador
    {
        public string VistaSQL { get; set; }
        /// <summary>Values that VistaSQL takes as parameters.</summary>
        public Dictionary<string, object> ParametrosSQL { get; } = new Dictionary<string, object>();

        public override DataTable Buscar()
        {
            var parametros = new Dictionary<string, object>(ParametrosSQL);
            var condiciones = CamposBusqueda.Select(c => c.Condicion("v.[" + c.Campo + "]", parametros)).Where(c => c != null).ToList();
            string sql = "select * from (" + VistaSQL + ") v" + (condiciones.Count > 0 ? " where " + string.Join(" and ", condiciones) : "") +
                (string.IsNullOrEmpty(CampoOrden) ? "" : " order by v.[" + CampoOrden + "]" + (OrdenarAscendente ? "" : " desc"));
            using (var dc = new BDDataContext())
                return dc.Consultar(sql, parametros);
        }
    }
}

namespace PGNucleo.Clases.Areas.PGBuscador
{
    public abstract class PGConfigBuscador
    {
        public bool BuscarAlIniciar { get; set; }
        public bool PermitirConfigurarBusqueda { get; set; }
        public List<PGCampoBusqueda> CamposBusqueda { get; } = new List<PGCampoBusqueda>();
        public List<PGCampoResultado> CamposResultado { get; } = new List<PGCampoResultado>();
        public string CampoID { get; set; }
        public string CampoOrden { get; set; }
        public bool OrdenarAscendente { get; set; } = true;

        public abstract DataTable Buscar();
    }

    public class PGCampoResultado
    {
        public PGCampoResultado(string campo, string titulo) : this(campo, titulo, true) { }

        public PGCampoResultado(string campo, string titulo, bool visible)
        {
            Campo = campo;
            Titulo = titulo;
            Visible = visible;
        }

        public string Campo { get; private set; }
        public string Titulo { get; private set; }
        public bool Visible { get; private set; }
    }

    /// <summary>A search field: its input, and the condition it adds when filled.</summary>
    public abstract class PGCampoBusqueda
    {
        private Control _Control;

        protected PGCampoBusqueda(string campo, string titulo)
        {
            Campo = campo;
            Titulo = titulo;
        }

        public string Campo { get; private set; }
        public string Titulo { get; private set; }
        public string TextoAyuda { get; set; }
        public Control Control { get { return _Control ?? (_Control = CrearControl()); } }

        protected abstract Control CrearControl();
        /// <summary>The SQL condition on the column, with its values added as parameters; null when empty.</summary>
        internal abstract string Condicion(string columna, Dictionary<string, object> parametros);

        protected static string Parametro(Dictionary<string, object> parametros, object valor)
        {
            string nombre = "@p" + parametros.Count;
            parametros.Add(nombre, valor);
            return nombre;
        }
    }

    public class PGCampoBusqueda_Cadena : PGCampoBusqueda
    {
        public PGCampoBusqueda_Cadena(string campo, string titulo) : base(campo, titulo) { }
        protected override Control CrearControl() { return new TextBox { Width = 150 }; }

        internal override string Condicion(string columna, Dictionary<string, object> parametros)
        {
            return Control.Text == "" ? null : columna + " like " + Parametro(parametros, "%" + Control.Text + "%");
        }
    }

    public class PGCampoBusqueda_Numero : PGCampoBusqueda
    {
        public PGCampoBusqueda_Numero(string campo, string titulo) : base(campo, titulo) { }
        protected override Control CrearControl() { return new TextBox { Width = 80 }; }

        internal override string Condicion(string columna, Dictionary<string, object> parametros)
        {
            decimal numero;
            return decimal.TryParse(Control.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out numero) ? columna + " = " + Parametro(parametros, numero) : null;
        }
    }

    public class PGCampoBusqueda_SiNo : PGCampoBusqueda
    {
        public PGCampoBusqueda_SiNo(string campo, string titulo) : base(campo, titulo) { }

        protected override Control CrearControl()
        {
            var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 60 };
            combo.Items.AddRange(new object[] { "", "Sí", "No" });
            return combo;
        }

        internal override string Condicion(string columna, Dictionary<string, object> parametros)
        {
            var valor = ((ComboBox)Control).SelectedItem as string;
            return string.IsNullOrEmpty(valor) ? null : columna + " = " + Parametro(parametros, valor == "Sí");
        }
    }

    public class PGCampoBusqueda_RangoFecha : PGCampoBusqueda
    {
        public PGCampoBusqueda_RangoFecha(string campo, string titulo, PGFormatoFecha formato) : base(campo, titulo)
        {
            string formatoFecha = formato == PGFormatoFecha.FechaHora_Corta ? "dd/MM/yyyy HH:mm" : "dd/MM/yyyy HH:mm:ss";
            Desde = new DateTimePicker { ShowCheckBox = true, Checked = false, Format = DateTimePickerFormat.Custom, CustomFormat = formatoFecha, Width = 160 };
            Hasta = new DateTimePicker { ShowCheckBox = true, Checked = false, Format = DateTimePickerFormat.Custom, CustomFormat = formatoFecha, Width = 160 };
        }

        public DateTimePicker Desde { get; private set; }
        public DateTimePicker Hasta { get; private set; }

        protected override Control CrearControl()
        {
            var panel = new FlowLayoutPanel { AutoSize = true };
            panel.Controls.Add(Desde);
            panel.Controls.Add(Hasta);
            return panel;
        }

        internal override string Condicion(string columna, Dictionary<string, object> parametros)
        {
            var condiciones = new List<string>();
            if (Desde.Checked)
                condiciones.Add(columna + " >= " + Parametro(parametros, Desde.Value));
            if (Hasta.Checked)
                condiciones.Add(columna + " <= " + Parametro(parametros, Hasta.Value));
            return condiciones.Count == 0 ? null : string.Join(" and ", condiciones);
        }
    }

    /// <summary>A list filled by its own SQL; the chosen item's shown text is searched for.</summary>
    public class PGCampoBusqueda_ComboBox : PGCampoBusqueda
    {
        public PGCampoBusqueda_ComboBox(string campo, string titulo) : base(campo, titulo) { }

        public string DataSourceSQL { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public bool Obligatorio { get; set; }
        public bool Configurable { get; set; }

        /// <summary>The ValueMember of each item, by the item's index: what the condition compares.</summary>
        private readonly List<object> _Valores = new List<object> { null };

        protected override Control CrearControl()
        {
            var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
            combo.Items.Add("");
            using (var dc = new BDDataContext())
                foreach (DataRow fila in dc.Consultar(DataSourceSQL, null).Rows)
                {
                    combo.Items.Add(Convert.ToString(fila[DisplayMember]));
                    _Valores.Add(fila[ValueMember]);
                }
            return combo;
        }

        internal override string Condicion(string columna, Dictionary<string, object> parametros)
        {
            int indice = ((ComboBox)Control).SelectedIndex;
            return indice <= 0 ? null : columna + " = " + Parametro(parametros, _Valores[indice]);
        }
    }

    public static class PGBuscador
    {
        /// <summary>Shows the search window; the rows chosen with Aceptar, or none.</summary>
        public static IEnumerable<DataRow> BuscarDataRowsModal(PGConfigBuscador config)
        {
            using (var ventana = new FBuscador(config, true))
                return ventana.ShowDialog() == DialogResult.OK ? ventana.FilasSeleccionadas : new List<DataRow>();
        }
    }

    public class FBuscador : Form
    {
        private readonly PGConfigBuscador _Config;
        private readonly DataGridView _Resultados = new DataGridView
        {
            Name = "Resultados", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
        };

        public FBuscador(PGConfigBuscador config, bool modal)
        {
            _Config = config;
            Text = "Buscar";
            Size = new Size(900, 600);
            var campos = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            foreach (var campo in config.CamposBusqueda)
            {
                campos.Controls.Add(new Label { Text = campo.Titulo, AutoSize = true, Margin = new Padding(3, 6, 0, 0) });
                campos.Controls.Add(campo.Control);
            }
            var buscar = new Button { Name = "Buscar", Text = "Buscar" };
            buscar.Click += (s, e) => Buscar();
            campos.Controls.Add(buscar);
            Controls.Add(_Resultados);
            Controls.Add(campos);
            if (modal)
            {
                var botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
                var aceptar = new Button { Name = "Aceptar", Text = "Aceptar", DialogResult = DialogResult.OK };
                botones.Controls.Add(new Button { Name = "Cancelar", Text = "Cancelar", DialogResult = DialogResult.Cancel });
                botones.Controls.Add(aceptar);
                Controls.Add(botones);
                AcceptButton = aceptar;
            }
            if (config.BuscarAlIniciar)
                Load += (s, e) => Buscar();
        }

        public void Buscar()
        {
            _Resultados.DataSource = _Config.Buscar();
            foreach (DataGridViewColumn columna in _Resultados.Columns)
            {
                var resultado = _Config.CamposResultado.FirstOrDefault(c => c.Campo == columna.DataPropertyName);
                columna.Visible = resultado != null && resultado.Visible;
                columna.HeaderText = resultado == null ? columna.HeaderText : resultado.Titulo;
            }
        }

        public List<DataRow> FilasSeleccionadas
        {
            get { return _Resultados.SelectedRows.Cast<DataGridViewRow>().OrderBy(f => f.Index).Select(f => ((DataRowView)f.DataBoundItem).Row).ToList(); }
        }
    }
}
