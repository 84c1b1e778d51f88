// Stand-in for the product's client window (PGNucleo): the host's main window that lists a module's
// sections and report views, opens them (after asking the licence service), holds their toolbar and
// is their only link to the server, which is not rebuilt: events sent to it are recorded and printed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PGNucleo.Clases.Areas.PGBuscador;

namespace PGNucleo
{
    public interface PGIContenedorCliente
    {
        void EnviarEventoAlServidor(PGEvento evento);
    }

    public class PGFContenedorCliente : Form, PGIContenedorCliente
    {
        public static PGIContenedorCliente IContenedorCliente { get; private set; }

        private readonly PGModulo _Modulo;
        private readonly TreeView _Arbol = new TreeView { Name = "Modulo", Dock = DockStyle.Left, Width = 260 };
        private readonly ToolStrip _Barra = new ToolStrip { Name = "Barra" };
        private readonly TabControl _Ventanas = new TabControl { Name = "Ventanas", Dock = DockStyle.Fill };
        private readonly StatusStrip _Estado = new StatusStrip();

        public List<PGEvento> EventosEnviados { get; } = new List<PGEvento>();

        public PGFContenedorCliente(PGModulo modulo)
        {
            IContenedorCliente = this;
            _Modulo = modulo;
            Text = modulo.Nombre;
            Size = new System.Drawing.Size(1200, 800);
            var imagenes = new ImageList();
            imagenes.Images.Add(modulo.Imagen);
            _Arbol.ImageList = imagenes;
            var raiz = _Arbol.Nodes.Add(modulo.Nombre + " - " + modulo.Descripcion);
            foreach (var apartado in modulo.Apartados.OrderBy(a => a.Posicion))
                raiz.Nodes.Add(new TreeNode(apartado.Nombre) { Tag = apartado, ToolTipText = apartado.Descripcion });
            var informes = raiz.Nodes.Add("Informes");
            foreach (var vista in modulo.VistasInforme)
                informes.Nodes.Add(new TreeNode(vista.Nombre) { Tag = vista, ToolTipText = vista.Descripcion });
            _Arbol.ExpandAll();
            _Arbol.NodeMouseDoubleClick += (s, e) => Abrir(e.Node.Tag);
            foreach (var boton in new[] { "Nuevo", "Buscar", "Guardar", "Eliminar", "Actualizar", "Imprimir", "Deshacer", "Cerrar" })
            {
                var item = new ToolStripButton(boton) { Name = boton };
                item.Click += (s, e) => Pulsar(((ToolStripItem)s).Name);
                _Barra.Items.Add(item);
                item.Visible = false;
            }
            _Ventanas.SelectedIndexChanged += (s, e) => ActualizarBarra();
            _Estado.Items.Add(new ToolStripStatusLabel { Name = "Mensaje" });
            Controls.Add(_Ventanas);
            Controls.Add(_Arbol);
            Controls.Add(_Barra);
            Controls.Add(_Estado);
        }

        /// <summary>Opens a section (PGApartado) or a report view (PGVistaInforme), if the licence allows it.</summary>
        public Form Abrir(object elemento)
        {
            if (!(elemento is PGApartado) && !(elemento is PGVistaInforme))
                return null;
            if (_Modulo.RequiereLicencia && !ServicioLicencias.ModuloLicenciado(_Modulo.ID))
            {
                string aviso = "El módulo '" + _Modulo.Nombre + "' no tiene licencia: no se puede abrir.";
                _Estado.Items[0].Text = aviso;
                PGMessageBox.Error(aviso);
                return null;
            }
            var apartado = elemento as PGApartado;
            if (apartado != null)
                return AbrirFormulario(apartado.ClaseFormulario);
            var vista = (PGVistaInforme)elemento;
            return AbrirFormulario(new FBuscador(vista.ConfigBuscador, false) { Text = vista.Nombre });
        }

        public Form AbrirFormulario(Type claseFormulario)
        {
            return AbrirFormulario((Form)Activator.CreateInstance(claseFormulario));
        }

        /// <summary>The open call behind the licence: shows the window in a tab and loads it.</summary>
        public Form AbrirFormulario(Form formulario)
        {
            formulario.TopLevel = false;
            formulario.FormBorderStyle = FormBorderStyle.None;
            formulario.Dock = DockStyle.Fill;
            var pagina = new TabPage(formulario.Text) { Tag = formulario };
            pagina.Controls.Add(formulario);
            formulario.FormClosed += (s, e) =>
            {
                _Arbol.Select();
                _Ventanas.TabPages.Remove(pagina);
                ActualizarBarra();
            };
            _Ventanas.TabPages.Add(pagina);
            _Ventanas.SelectedTab = pagina;
            formulario.Show();
            var configuracion = formulario as PGIFormularioConfiguracion;
            if (configuracion != null)
                configuracion.Cargar();
            ActualizarBarra();
            return formulario;
        }

        private Form Activo
        {
            get { return _Ventanas.SelectedTab == null ? null : (Form)_Ventanas.SelectedTab.Tag; }
        }

        private void ActualizarBarra()
        {
            var formulario = Activo as PGIFormulario;
            bool configuracion = Activo is PGIFormularioConfiguracion;
            _Barra.Items["Nuevo"].Visible = formulario != null && formulario.BotonNuevoActivo;
            _Barra.Items["Buscar"].Visible = formulario != null && formulario.BotonBuscarActivo;
            _Barra.Items["Guardar"].Visible = configuracion || formulario != null && formulario.BotonGuardarActivo;
            _Barra.Items["Eliminar"].Visible = formulario != null && formulario.BotonEliminarActivo;
            _Barra.Items["Actualizar"].Visible = configuracion || formulario != null && formulario.BotonActualizarActivo;
            _Barra.Items["Imprimir"].Visible = formulario != null && formulario.BotonImprimirActivo;
            _Barra.Items["Deshacer"].Visible = formulario != null && formulario.BotonDeshacerActivo;
            _Barra.Items["Cerrar"].Visible = Activo != null;
            _Barra.PerformLayout();
        }

        private void Pulsar(string boton)
        {
            var activo = Activo;
            var configuracion = activo as PGIFormularioConfiguracion;
            var formulario = activo as PGIFormulario;
            if (boton == "Cerrar")
            {
                if (configuracion == null || !configuracion.HayDatosModificados() || PGMessageBox.Preguntar("Hay cambios sin guardar. ¿Desea descartarlos?"))
                    activo.Close();
            }
            else if (configuracion != null && boton == "Guardar")
            {
                if (configuracion.ValidarControles())
                    configuracion.Guardar();
            }
            else if (configuracion != null && boton == "Actualizar")
                configuracion.Cargar();
            else if (formulario != null)
                typeof(PGIFormulario).GetMethod("OnBoton" + boton).Invoke(formulario, null);
        }

        public void EnviarEventoAlServidor(PGEvento evento)
        {
            EventosEnviados.Add(evento);
            Console.WriteLine("Evento al servidor: " + evento.GetType().Name + " " +
                string.Join(", ", evento.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(evento))));
        }

        /// <summary>Hands an event of the server to every open window that receives its class.</summary>
        public void RecibirEventoDelServidor(PGEvento evento)
        {
            foreach (TabPage pagina in _Ventanas.TabPages)
            {
                var receptor = pagina.Tag as PGIReceptorEventos;
                if (receptor != null && receptor.ClasesEventoRecepcion.Contains(evento.GetType()))
                    receptor.ProcesarEvento(evento);
            }
        }
    }
}
