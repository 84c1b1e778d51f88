// Stand-in for the product's resource module (Modulo_GestionRecursos): creating the round and
// incidence tags, and the card-reader dialog, where the desk reader (or a person) types the code.
using System;
using System.Linq;
using System.Windows.Forms;
using BD;
using PAComun;
using PAComun.Clases.Recursos;

namespace Modulo_GestionRecursos
{
    public static class CreacionRecursos
    {
        public static REC_Recurso CrearEtiquetaRondas(string nombre, string codigo, out bool deOtroTipo)
        {
            return Crear(TipoRecurso.RONEtiqueta, nombre, codigo, new PAComun.ConfiguracionRecursosXML.Etiqueta_ControlRondas { CodigoRFID = codigo }, out deOtroTipo);
        }

        public static REC_Recurso CrearEtiquetaIncidencia(string nombre, string codigo, out bool deOtroTipo)
        {
            return Crear(TipoRecurso.EtiquetaIncidencias, nombre, codigo, new ConfiguracionRecursosXML.EtiquetaIncidencias_ControlRondas { CodigoRFID = codigo }, out deOtroTipo);
        }

        /// <summary>
        /// Stores a tag with its code in its configuration, name and description and the given name as
        /// its serial name; none when the code already belongs to a resource of another kind.
        /// </summary>
        private static REC_Recurso Crear(TipoRecurso tipo, string nombre, string codigo, object configuracion, out bool deOtroTipo)
        {
            using (var dc = new BDDataContext())
            {
                deOtroTipo = dc.REC_Recursos.Any(r => r.Nombre == codigo && r.IDTipoRecurso != (int)tipo);
                if (deOtroTipo)
                    return null;
                var recurso = new REC_Recurso { IDTipoRecurso = (int)tipo, Nombre = codigo, Descripcion = codigo, NSerie = nombre };
                ExtensionBD.EscribirConfiguracion(recurso, configuracion);
                dc.REC_Recursos.InsertOnSubmit(recurso);
                dc.SubmitChanges();
                return recurso;
            }
        }
    }

    public class FLeerTarjeta : Form
    {
        private readonly TextBox _Codigo = new TextBox { Name = "Codigo", Width = 200, Location = new System.Drawing.Point(12, 36) };

        public FLeerTarjeta()
        {
            Text = "Leer tarjeta";
            ClientSize = new System.Drawing.Size(300, 110);
            var aceptar = new Button { Name = "Aceptar", Text = "Aceptar", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(12, 72) };
            var cancelar = new Button { Name = "Cancelar", Text = "Cancelar", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(100, 72) };
            Controls.Add(new Label { Text = "Acerque la tarjeta al lector", AutoSize = true, Location = new System.Drawing.Point(12, 12) });
            Controls.Add(_Codigo);
            Controls.Add(aceptar);
            Controls.Add(cancelar);
            AcceptButton = aceptar;
            CancelButton = cancelar;
        }

        public string Codigo { get { return _Codigo.Text; } }
    }
}
