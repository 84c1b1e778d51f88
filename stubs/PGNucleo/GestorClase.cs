// Stand-in for the product's framework (PGNucleo): the field editor, a label, an input and an error
// text per field, with fields made from an object's public simple properties.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PGNucleo
{
    public class GestorClase : UserControl
    {
        public delegate void Delegate_BotonClick(object sender, GestorClase.CampoBoton campo, EventArgs e);
        public event Delegate_BotonClick BotonClick;

        public class OrigenDatos_Objeto
        {
            public OrigenDatos_Objeto(Type tipo, object objeto)
            {
                Tipo = tipo;
                Objeto = objeto;
            }

            public Type Tipo { get; private set; }
            public object Objeto { get; private set; }
        }

        public abstract class Campo
        {
            private readonly Label _Error = new Label { ForeColor = Color.Red, AutoSize = true };

            protected Campo(string titulo, string nombre, string ayuda, bool enOrigenDatos, System.Windows.Forms.Control entrada)
            {
                Titulo = titulo;
                Nombre = nombre;
                TextoAyuda = ayuda;
                EnOrigenDatos = enOrigenDatos;
                Entrada = entrada;
                Entrada.Name = nombre;
                Visible = true;
            }

            public string Titulo { get; set; }
            public string Nombre { get; set; }
            public string TextoAyuda { get; set; }
            public bool EnOrigenDatos { get; set; }
            public bool Obligatorio { get; set; }
            public bool Visible { get; set; }
            public System.Windows.Forms.Control Entrada { get; private set; }
            internal Label EtiquetaError { get { return _Error; } }
            public string Error { get { return _Error.Text; } set { _Error.Text = value; } }
            public abstract object Valor { get; set; }
        }

        public class CampoTexto : Campo
        {
            public CampoTexto(string titulo, string nombre, string ayuda, bool enOrigenDatos)
                : base(titulo, nombre, ayuda, enOrigenDatos, new TextBox { Width = 220 }) { }

            public override object Valor
            {
                get { return Entrada.Text; }
                set { Entrada.Text = Convert.ToString(value); }
            }
        }

        public class CampoSiNo : Campo
        {
            public CampoSiNo(string titulo, string nombre, string ayuda, bool enOrigenDatos)
                : base(titulo, nombre, ayuda, enOrigenDatos, new CheckBox()) { }

            public override object Valor
            {
                get { return ((CheckBox)Entrada).Checked; }
                set { ((CheckBox)Entrada).Checked = value as bool? ?? false; }
            }
        }

        public class CampoFecha : Campo
        {
            private PGFormatoFecha _Formato;

            public CampoFecha(string titulo, string nombre, string ayuda, bool enOrigenDatos)
                : base(titulo, nombre, ayuda, enOrigenDatos, new DateTimePicker { Width = 220, Format = DateTimePickerFormat.Custom }) { FormatoDateTime = PGFormatoFecha.FechaHora_Corta; }

            public PGFormatoFecha FormatoDateTime
            {
                get { return _Formato; }
                set { _Formato = value; ((DateTimePicker)Entrada).CustomFormat = value == PGFormatoFecha.FechaHora_Corta ? "dd/MM/yyyy HH:mm" : "dd/MM/yyyy HH:mm:ss"; }
            }

            public override object Valor
            {
                get { return ((DateTimePicker)Entrada).Value; }
                set { if (value is DateTime) ((DateTimePicker)Entrada).Value = (DateTime)value; }
            }
        }

        public class CampoBoton : Campo
        {
            public CampoBoton(string titulo)
                : base(titulo, titulo, "", false, new Button { AutoSize = true }) { }

            public string TextoBoton { get { return Entrada.Text; } set { Entrada.Text = value; } }

            public override object Valor { get { return null; } set { } }
        }

        public OrigenDatos_Objeto OrigenDatos { get; set; }
        public List<Campo> Configuracion { get; } = new List<Campo>();

        public GestorClase()
        {
            Size = new Size(480, 200);
        }

        public Campo this[string nombre]
        {
            get { return Configuracion.First(c => c.Nombre == nombre); }
        }

        /// <summary>One field per public simple property of the object, holding its value.</summary>
        public void RegenerarConfiguracionDefecto()
        {
            Configuracion.Clear();
            foreach (var propiedad in OrigenDatos.Tipo.GetProperties().Where(p => p.CanRead && p.CanWrite && BD.BDDataContext.EsSimple(p.PropertyType)))
            {
                Type tipo = Nullable.GetUnderlyingType(propiedad.PropertyType) ?? propiedad.PropertyType;
                Campo campo = tipo == typeof(bool) ? new CampoSiNo(propiedad.Name, propiedad.Name, "", true)
                    : tipo == typeof(DateTime) ? (Campo)new CampoFecha(propiedad.Name, propiedad.Name, "", true)
                    : new CampoTexto(propiedad.Name, propiedad.Name, "", true);
                campo.Valor = propiedad.GetValue(OrigenDatos.Objeto);
                Configuracion.Add(campo);
            }
        }

        /// <summary>Writes the value of every field that belongs to the object back into it.</summary>
        public void LeerDatosDeControles()
        {
            foreach (var campo in Configuracion.Where(c => c.EnOrigenDatos))
            {
                var propiedad = OrigenDatos.Tipo.GetProperty(campo.Nombre);
                object valor = campo.Valor as string == "" ? null : campo.Valor;
                propiedad.SetValue(OrigenDatos.Objeto, BD.BDDataContext.Convertir(valor, propiedad.PropertyType));
            }
        }

        public bool ValidarCampos()
        {
            bool correcto = true;
            foreach (var campo in Configuracion.Where(c => c.Visible && c.Obligatorio))
            {
                if (string.IsNullOrWhiteSpace(Convert.ToString(campo.Valor)))
                {
                    campo.Error = "Campo obligatorio";
                    correcto = false;
                }
            }
            return correcto;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            var tabla = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, AutoScroll = true };
            foreach (var campo in Configuracion.Where(c => c.Visible))
            {
                var boton = campo as CampoBoton;
                if (boton != null)
                    boton.Entrada.Click += (s, e) => { if (BotonClick != null) BotonClick(this, boton, e); };
                tabla.Controls.Add(new Label { Text = campo.Titulo, AutoSize = true, Anchor = AnchorStyles.Left });
                tabla.Controls.Add(campo.Entrada);
                tabla.Controls.Add(campo.EtiquetaError);
            }
            Controls.Add(tabla);
        }
    }
}
