// Stand-in for the product's common library (PAComun): its pictures (blank placeholders), the resource
// kinds and searches, the resources' XML configuration, and the plan viewer, which is not rebuilt: it
// holds one scene object per zone, shows one zone's plan and paints plainly.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using BD;
using PGNucleo.Clases.Areas;
using PGNucleo.Clases.Areas.PGBuscador;
using PGNucleo.SCN;

namespace PAComun
{
    public enum TipoRecurso { EtiquetaIncidencias = -69, RONEtiqueta = -70, RONBoton = -71 }

    public static class Buscadores
    {
        /// <summary>Search over the resources of the given kinds.</summary>
        public static PGConfigBuscadorSQL DeRecursos(List<int> tipos)
        {
            var config = new PGConfigBuscadorSQL
            {
                VistaSQL = "select r.ID, r.NSerie, r.Nombre, t.Nombre as Tipo from REC_Recurso r join REC_TipoRecurso t on t.ID = r.IDTipoRecurso " +
                    "where r.IDTipoRecurso in (" + string.Join(", ", tipos.Select((t, i) => "@t" + i)) + ")",
                CamposBusqueda = { new PGCampoBusqueda_Cadena("NSerie", "Nombre"), new PGCampoBusqueda_Cadena("Nombre", "Código") },
                CamposResultado = { new PGCampoResultado("ID", "ID", false), new PGCampoResultado("NSerie", "Nombre"), new PGCampoResultado("Nombre", "Código"), new PGCampoResultado("Tipo", "Tipo") },
                CampoID = "ID",
                CampoOrden = "NSerie"
            };
            for (int i = 0; i < tipos.Count; i++)
                config.ParametrosSQL["@t" + i] = tipos[i];
            return config;
        }
    }
}

namespace PAComun.Properties
{
    public static class Resources
    {
        public static Bitmap Apartado_Rondas { get { return Clases.Imagenes.EnBlanco(); } }
        public static Bitmap Apartado_MonitorRonda { get { return Clases.Imagenes.EnBlanco(); } }
        public static Bitmap Apartado_ConfiguracionRondas { get { return Clases.Imagenes.EnBlanco(); } }
        public static Bitmap Alarma { get { return Clases.Imagenes.EnBlanco(); } }
        public static string Buscadores_Fecha { get { return "Fecha"; } }
    }
}

namespace PAComun.Clases
{
    public static class Imagenes
    {
        /// <summary>Blank placeholder for the product's pictures.</summary>
        public static Bitmap EnBlanco()
        {
            return new Bitmap(32, 32);
        }
    }
}

namespace PAComun.ConfiguracionRecursosXML
{
    public class Etiqueta_ControlRondas
    {
        public string CodigoRFID { get; set; }
    }
}

namespace PAComun.Clases.Recursos
{
    public static class ConfiguracionRecursosXML
    {
        public class EtiquetaIncidencias_ControlRondas
        {
            public string CodigoRFID { get; set; }
        }
    }

    /// <summary>Reads and writes a resource's XML configuration, by the resource's kind.</summary>
    public static class ExtensionBD
    {
        private static Type TipoConfiguracion(int tipoRecurso)
        {
            switch (tipoRecurso)
            {
                case (int)TipoRecurso.EtiquetaIncidencias: return typeof(ConfiguracionRecursosXML.EtiquetaIncidencias_ControlRondas);
                case (int)TipoRecurso.RONEtiqueta:
                case (int)TipoRecurso.RONBoton: return typeof(PAComun.ConfiguracionRecursosXML.Etiqueta_ControlRondas);
                default: return null;
            }
        }

        public static object LeerConfiguracion(REC_Recurso recurso)
        {
            Type tipo = TipoConfiguracion(recurso.IDTipoRecurso);
            if (tipo == null || recurso.Configuracion == null)
                return null;
            return new XmlSerializer(tipo).Deserialize(new StringReader(recurso.Configuracion));
        }

        public static void EscribirConfiguracion(REC_Recurso recurso, object configuracion)
        {
            var texto = new StringWriter();
            new XmlSerializer(configuracion.GetType()).Serialize(texto, configuracion);
            recurso.Configuracion = texto.ToString();
        }
    }
}

namespace PAComun.Zonas
{
    public class SCNObjeto_Alarma : SCNObjeto_Imagen
    {
        public Color Color { get; set; }
        public double FactorBrilloOscuro { get; set; }
    }

    public class PAVisorPlano : UserControl
    {
        public delegate void Delegate_OnZonaSeleccionadaCambiada(object sender, PLA_Zona zona);
        public event Delegate_OnZonaSeleccionadaCambiada OnZonaSeleccionadaCambiada;

        private readonly Label _Titulo = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleCenter };

        public PAVisorPlano()
        {
            ControlEscena = new SCNControlEscena { Dock = DockStyle.Fill, BackColor = Color.White };
            ControlEscena.MouseClick += (s, e) =>
            {
                var objeto = ControlEscena.ObjetoEn(e.Location);
                if (objeto != null && objeto.Seleccionable && OnZonaSeleccionadaCambiada != null)
                    OnZonaSeleccionadaCambiada(this, objeto.Tag as PLA_Zona);
            };
            Controls.Add(ControlEscena);
            Controls.Add(_Titulo);
        }

        public SCNControlEscena ControlEscena { get; private set; }
        public SCNEscena Escena { get { return ControlEscena.Escena; } }
        public bool AutoAjustar { get; set; }
        public bool MostrarBarraControles { get; set; }
        public bool NoMostrarTitulos { get; set; }
        public string TituloVisor { get { return _Titulo.Text; } set { _Titulo.Text = value; } }
        public PLA_Zona BDZonaSeleccionada { get; set; }
        public PLA_Zona BDZonaPlanoRaiz { get; private set; }

        private List<PLA_Zona> _Zonas = new List<PLA_Zona>();

        /// <summary>A new scene with one zone object per zone.</summary>
        public void Iniciar(List<PLA_Zona> zonas)
        {
            _Zonas = zonas.Where(z => z != null).Distinct().ToList();
            Escena.ObjetoRaiz = new SCNObjeto();
            CrearZonas();
            BDZonaPlanoRaiz = _Zonas.FirstOrDefault(z => !_Zonas.Any(p => p.ID == z.IDPadre));
        }

        private void CrearZonas()
        {
            foreach (var objeto in Escena.ObjetoRaiz.Hijos)
                objeto.Eliminar();
            for (int i = 0; i < _Zonas.Count; i++)
                Escena.ObjetoRaiz.AñadirHijo(new SCNObjeto_Zona { Tag = _Zonas[i], TituloToolTip = _Zonas[i].Nombre, Area = new RectangleF(10 + i % 4 * 200, 10 + i / 4 * 160, 120, 110) });
        }

        /// <summary>Loads the zone's plan afresh: the zone and the zones inside it.</summary>
        public void MostrarPlano(PLA_Zona zona)
        {
            BDZonaSeleccionada = zona;
            if (Escena.ObjetoRaiz != null)
                CrearZonas();
            ControlEscena.Mostrar = o => zona != null && o.Tag is PLA_Zona && (o.Tag == zona || ((PLA_Zona)o.Tag).IDPadre == zona.ID);
            ControlEscena.Invalidate();
        }

        public void LeerDatos()
        {
        }
    }
}
