// Stand-in for the product's framework (PGNucleo): the section window bases and the contracts the host
// uses with them. A window shows each of its categories as one tab page.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace PGNucleo
{
    public class PGVentana : Form
    {
        public static bool InicializarComponentes = true;

        public class PGCategoriaVentana
        {
            public string Titulo { get; set; }
            public bool IncluirTituloEnDescripcion { get; set; }
            public int NumPanel { get; set; }
            public Control Panel { get; set; }
            public bool SoloLectura { get; set; }
        }

        protected List<PGCategoriaVentana> Categorias = new List<PGCategoriaVentana>();
        protected KryptonPanel _PanelFondo = new KryptonPanel { Dock = DockStyle.Fill };
        protected KryptonPanel PanelCategoria1 = new KryptonPanel(), PanelCategoria2 = new KryptonPanel(), PanelCategoria3 = new KryptonPanel(),
            PanelCategoria4 = new KryptonPanel(), PanelCategoria5 = new KryptonPanel(), PanelCategoria6 = new KryptonPanel(),
            PanelCategoria7 = new KryptonPanel(), PanelCategoria8 = new KryptonPanel(), PanelCategoria9 = new KryptonPanel(),
            PanelCategoria10 = new KryptonPanel(), PanelCategoria11 = new KryptonPanel(), PanelCategoria12 = new KryptonPanel(),
            PanelCategoria13 = new KryptonPanel(), PanelCategoria14 = new KryptonPanel(), PanelCategoria15 = new KryptonPanel(),
            PanelCategoria16 = new KryptonPanel(), PanelCategoria17 = new KryptonPanel(), PanelCategoria18 = new KryptonPanel(),
            PanelCategoria19 = new KryptonPanel(), PanelCategoria20 = new KryptonPanel();

        protected override void OnLoad(EventArgs e)
        {
            if (Categorias.Count > 0 && !Controls.Contains(_PanelFondo))
            {
                var pestañas = new TabControl { Dock = DockStyle.Fill, Name = "Categorias" };
                foreach (var categoria in Categorias)
                {
                    var pagina = new TabPage(categoria.Titulo);
                    categoria.Panel.Dock = DockStyle.Fill;
                    pagina.Controls.Add(categoria.Panel);
                    pestañas.TabPages.Add(pagina);
                }
                _PanelFondo.Controls.Add(pestañas);
                Controls.Add(_PanelFondo);
            }
            base.OnLoad(e);
        }
    }

    public class PGVentanaConfiguracion : PGVentana
    {
        public virtual void Cargar()
        {
        }

        public virtual bool HayDatosModificados()
        {
            return false;
        }
    }

    public class PGVentanaCliente : PGVentana
    {
    }

    /// <summary>A configuration window: the host loads it on opening and offers Guardar and Actualizar.</summary>
    public interface PGIFormularioConfiguracion
    {
        void Cargar();
        bool ValidarControles();
        bool HayDatosModificados();
        void Guardar();
    }

    /// <summary>A window with the host's toolbar: the host shows the buttons it allows and calls them.</summary>
    public interface PGIFormulario
    {
        bool PermitirMultiplesInstancias { get; }
        bool BotonNuevoActivo { get; }
        bool BotonBuscarActivo { get; }
        bool BotonGuardarActivo { get; }
        bool BotonEliminarActivo { get; }
        bool BotonActualizarActivo { get; }
        bool BotonImprimirActivo { get; }
        bool BotonDeshacerActivo { get; }
        bool RequiereConexionConServidor { get; }
        void OnBotonNuevo();
        void OnBotonBuscar();
        void OnBotonGuardar();
        void OnBotonEliminar();
        void OnBotonActualizar();
        void OnBotonImprimir();
        void OnBotonDeshacer();
    }

    /// <summary>A window that receives the server's events of the classes it lists.</summary>
    public interface PGIReceptorEventos
    {
        List<Type> ClasesEventoRecepcion { get; }
        void ProcesarEvento(PGEvento evento);
    }

    public class PGEvento
    {
    }

    public class PGEvento_InformacionRondaActualizada : PGEvento
    {
        public int? IDTrabajador { get; set; }
        public bool RepintarPlano { get; set; }
    }

    public class PGEvento_CerrarRonda : PGEvento
    {
        public string Guid { get; set; }
        public DateTime Fecha { get; set; }
    }
}
