/*
 * Monitors guard rounds on two plans: a common plan of the zones that hold resources of type -80
 * with markers for every guard's last pass, and a second plan that shows only the selected guard's
 * last pass. One data context, _DC, feeds the zone tree, the guard combo built from NFC download
 * records, the grid of the selected guard's passes and both plan viewers. Load runs CargarArbol
 * before CargaCombo, because CargarArbol creates _DC, which CargaCombo queries. Afterwards
 * Repintar keeps the screen current. A 30-second timer calls it, and so does each server event of
 * type PGEvento_InformacionRondaActualizada. A 500 ms timer makes the zone of the selected guard's
 * last pass blink. The close-round button sends the selected pass's GUID and a chosen date to the
 * server.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using PAComun;
using PAComun.Clases;
using PAComun.Zonas;
using PGNucleo;
using PGNucleo.ArbolGenerico;
using PGNucleo.Controles;
using PGNucleo.SCN;
using BD;
using System.Transactions;
using Modulo_ControlRondas.Properties;

namespace Modulo_ControlRondas.MonitorRondas
{
    /// <summary>
    /// A client window that implements PGIFormulario with every toolbar button turned off and
    /// PGIReceptorEventos with a single event type. All of its state lives in the fields below and
    /// is rebuilt from the database on each refresh.
    /// </summary>
    public class FMonitorRondas : PGNucleo.PGVentanaCliente, PGIFormulario, PGIReceptorEventos
    {
        #region Atributos
        /// <summary>
        /// Created anew by every CargarArbol call, and so replaced whenever Repintar rebuilds the
        /// tree. It is disposed in FormClosing after both timers stop. Every query in the form runs
        /// through it, so zone and resource objects are tied to the instance that loaded them.
        /// </summary>
        private BDDataContext _DC;
        /// <summary>
        /// Maps a tree node's zone ID to whether the node was expanded because of a plan click. It is
        /// used by EstadoAnteriorNodo.
        /// </summary>
        private Dictionary<Int32, Boolean> EstadosNodos = new Dictionary<Int32, Boolean>();

        /// <summary>
        /// Zone types sorted by name. CargarArbol uses them to build one 24x24 tree icon per type
        /// that has an image, keyed by the type's name.
        /// </summary>
        private List<PLA_TipoZona> _ListaTipoZona = new List<PLA_TipoZona>();
        /// <summary>
        /// Zones that hold at least one resource of type -80, plus all of their ancestors added by
        /// CargaPadres. The tree and both plan viewers are initialised from this same list.
        /// </summary>
        private List<PLA_Zona> _ListaZonas = new List<PLA_Zona>();

        /// <summary>
        /// One entry per distinct IDPersona in the NFC download table. CargaCombo rebuilds it, and
        /// it serves as the combo's data source.
        /// </summary>
        private List<ObjetoVigilante> _ObjetosLocalizados = new List<ObjetoVigilante>();
        /// <summary>
        /// The guard whose passes fill the grid and whose picture appears in the picture box and on
        /// the guard plan. Set it through the ObjetoSeleccionado property so that the combo and the
        /// picture stay in step.
        /// </summary>
        private ObjetoVigilante _ObjetoSeleccionado = null;

        public Boolean Mresult;

        private ImageList _ListaImagenes;
        /// <summary>
        /// Maps each zone object to its type's index in _ListaImagenes. The index is -1 when the
        /// type has no image, because IndexOfKey returns -1 for a missing key.
        /// </summary>
        private Dictionary<Object, Int32> _AsignacionImagenes;
        /// <summary>
        /// While false, _CBVigilantes_SelectedIndexChanged returns at once. The code clears it
        /// around its own changes to the combo, so those changes do not reload the grid and the
        /// plan.
        /// </summary>
        private Boolean _ProcesarCambioElementoEnCombo = false;

        /// <summary>
        /// Receives the string "-80" from CachearTiposRecurso. Each call appends the value again.
        /// </summary>
        private List<String> TipoRecursoLector = new List<String>();

        /// <summary>
        /// Both timers are created and started in Shown and stopped in FormClosing.
        /// </summary>
        private Timer _Timer_Actualizar;
        /// <summary>
        /// Size of the guard's picture in the picture box and of the picture drawn on the guard
        /// plan.
        /// </summary>
        private Size _TamImagenRowGrid = new Size(56, 56);
        private Timer _TimerRefrescoPlano;



        private IContainer components = null;
        /// <summary>
        /// Common plan: reader icons on every zone plus blinking markers for each guard's last
        /// pass. Selecting a zone here selects the matching tree node.
        /// </summary>
        private PAVisorPlano paVisordePlanos;
        private KryptonHeaderGroup _HArbolZonas;
        private PGArbolGenerico pgArbolZonas;
        private Panel panel1;
        private Panel panel2;
        /// <summary>
        /// Guard plan: shows the zone of one pass with the guard's picture placed over its reader.
        /// </summary>
        private PAVisorPlano paVisorPlanoVigilantes;
        private KryptonSplitContainer kryptonSplitContainer1;
        private KryptonHeaderGroup HG1;
        private KryptonHeaderGroup HG2;
        private KryptonComboBox _CBVigilantes;
        private KryptonGroup _GBImagen;
        private PictureBox _PPBImagen;
        private PGDataGridEnPanel pgGridPuntosRonda;
        private PGDataGridViewColumn_Extra Info;
        public ToolTip toolTip;
        private Label lbNoDatos;
        private Panel pnlImagen;
        private KryptonButton _BCerrarRonda;
        #endregion

        #region Constructores
        /// <summary>
        /// When the base class's InicializarComponentes is false, no controls are created, and the
        /// form must not be loaded in that state.
        /// </summary>
        public FMonitorRondas()
        {
            if (InicializarComponentes == false)
                return;

            InitializeComponent();
        }
        #endregion

        #region Propiedades
        /// <summary>
        /// A single instance of this monitor is allowed at a time.
        /// </summary>
        public Boolean PermitirMultiplesInstancias
        {
            get { return false; }
        }

        /// <summary>
        /// This getter and the six that follow switch off every toolbar button, which is why the
        /// OnBoton handlers below are empty.
        /// </summary>
        public Boolean BotonNuevoActivo
        {
            get { return false; }
        }

        public Boolean BotonBuscarActivo
        {
            get { return false; }
        }

        public Boolean BotonGuardarActivo
        {
            get { return false; }
        }

        public Boolean BotonEliminarActivo
        {
            get { return false; }
        }

        public Boolean BotonActualizarActivo
        {
            get { return false; }
        }

        public Boolean BotonImprimirActivo
        {
            get { return false; }
        }

        public Boolean BotonDeshacerActivo
        {
            get { return false; }
        }
        /// <summary>
        /// The form reads and writes the database and sends events to the server, so it needs a
        /// server connection.
        /// </summary>
        public bool RequiereConexionConServidor
        {
            get { return true; }
        }

        public List<PLA_Zona> ListaZonas
        {
            get { return _ListaZonas; }
            set { _ListaZonas = value; }
        }

        public List<PLA_TipoZona> ListaTipoZona
        {
            get { return _ListaTipoZona; }
            set { _ListaTipoZona = value; }
        }

        public ImageList ListaImagenes
        {
            get { return _ListaImagenes; }
            set { _ListaImagenes = value; }
        }

        private List<ObjetoVigilante> ObjetosLocalizados
        {
            get { return _ObjetosLocalizados; }
            set { _ObjetosLocalizados = value; }
        }
        /// <summary>
        /// Assigning the current value does nothing, so the combo and the picture are refreshed
        /// only on a real change.
        /// </summary>
        private ObjetoVigilante ObjetoSeleccionado
        {
            get { return _ObjetoSeleccionado; }
            set
            {
                if (value == _ObjetoSeleccionado)
                    return;

                _ObjetoSeleccionado = value;
                // The combo is synced with the handler flag off, so this assignment does not run
                // the handler and reload everything. The flag is left true afterwards, even if it
                // was false before the assignment.
                if (_CBVigilantes.SelectedItem != _ObjetoSeleccionado)
                {
                    _ProcesarCambioElementoEnCombo = false;
                    _CBVigilantes.SelectedItem = _ObjetoSeleccionado;
                    _ProcesarCambioElementoEnCombo = true;
                }
                // Assigning null leaves the previous picture in place, so Repintar clears the
                // picture itself when no guard remains.
                if (ObjetoSeleccionado != null)
                {
                    _PPBImagen.BackgroundImage = PGUtilidades.GenerarBitmapDeImagen(ObjetoSeleccionado.Imagen, _TamImagenRowGrid);
                }
            }
        }
        #endregion
        
        #region Metodos

            #region Eventos de los controles
            /// <summary>
            /// This handler and the others in this region exist only to satisfy PGIFormulario.
            /// Their buttons are disabled by the properties above.
            /// </summary>
            public void OnBotonNuevo()
            {
            }

            public void OnBotonBuscar()
            {
            }

            public void OnBotonGuardar()
            {
            }

            public void OnBotonEliminar()
            {
            }

            public void OnBotonActualizar()
            {
            }

            public void OnBotonImprimir()
            {
            }

            public void OnBotonDeshacer()
            {
            }
            #endregion

            #region Eventos del Formulario
            /// <summary>
            /// The timers stop before the context is disposed, so no tick can query a disposed _DC.
            /// </summary>
            private void FMonitorRondas_FormClosing(Object sender, FormClosingEventArgs e)
            {
                _Timer_Actualizar.Stop();
                _TimerRefrescoPlano.Stop();
                _DC.Dispose();
            }
            /// <summary>
            /// The timers start only once the form is shown, after Load has built the tree and the
            /// combo. The full refresh runs every 30 s and the blink every 0.5 s.
            /// </summary>
            private void FMonitorRondas_Shown(Object sender, EventArgs e)
            {
                _Timer_Actualizar = new Timer();
                _Timer_Actualizar.Interval = 30000;
                _Timer_Actualizar.Tick += this._Timer_Actualizar_Tick;
                _Timer_Actualizar.Start();

                _TimerRefrescoPlano = new Timer();
                _TimerRefrescoPlano.Interval = 500;
                _TimerRefrescoPlano.Tick += this._TimerRefrescoPlano_Tick;
                _TimerRefrescoPlano.Start();
            }
            /// <summary>
            /// DesHabilitaControles hides the common plan and shows the wait cursor. The finally
            /// block restores both even when a step throws. Errors surface in a message box, and
            /// the form stays open.
            /// </summary>
            private void FMonitorRondas_Load(Object sender, EventArgs e)
            {
                try
                {
                    DesHabilitaControles();

                    // Any failure in the steps below skips the rest and goes straight to the
                    // message box.
                    CachearTiposRecurso();

                    CargarArbol();
                    // true turns on the combo handler for user changes from here on.
                    CargaCombo(true);
                    // The common plan was drawn when the tree selected its root, before the guards
                    // were loaded: it is drawn again with their pictures.
                    PGArbolZonas_DespuesSeleccionNodo(pgArbolZonas, new TreeViewEventArgs(pgArbolZonas.NodoSeleccionado));
                }
                catch (Exception ex)
                {
                    PGMessageBox.Avisar(ex.Message, "Error Cargando eL Formulario");
                }
                finally
                {
                    HabilitaControles();
                }
            }
            #endregion

            #region Eventos de Temporizadores
            /// <summary>
            /// Stopping and starting again resets the countdown, so the next tick comes a full 30 s
            /// after this one. The null worker ID makes Repintar check the guard currently shown,
            /// with plan repainting requested.
            /// </summary>
            private void _Timer_Actualizar_Tick(Object sender, EventArgs e)
            {
                _Timer_Actualizar.Stop();
                _Timer_Actualizar.Start();
                Repintar(null, true);
            }
            /// <summary>
            /// Refreshing the common plan every 0.5 s keeps its blinking markers moving. The rest
            /// marks on the guard plan the zone of the selected guard's last pass. Without a
            /// selected guard only the common plan is refreshed.
            /// </summary>
            private void _TimerRefrescoPlano_Tick(Object sender, EventArgs e)
            {
                paVisordePlanos.Refresh();
                if (ObjetoSeleccionado == null) return;
                List<REC_Recurso> ListaCandidatos = new List<REC_Recurso>();
                foreach (ObjetoVigilante vigilante in ObjetosLocalizados)
                {
                    ListaCandidatos.Add(vigilante.RecursoUltimoPaso);
                }
                try
                {
                    Boolean bRefrescar = false;

                    // The zone is looked up again on each tick from the resource of the last pass.
                    PLA_Zona zona = _DC.PLA_Zonas.FirstOrDefault(o => o.ID == ObjetoSeleccionado.RecursoUltimoPaso.IDZona);

                    foreach (SCNObjeto objeto in paVisorPlanoVigilantes.Escena.Objetos.Where(o => o is SCNObjeto_Zona))
                    {
                        var zonaObjeto = objeto.Tag as PLA_Zona;
                        if (zonaObjeto != null)
                        {
                            // The match is a reference comparison with the zone object the scene
                            // holds in its Tag. Only the matching zone blinks, and every other
                            // zone's blinking is switched off.
                            if (zonaObjeto == zona)
                            {
                                (objeto as SCNObjeto_Zona).Parpadear(true);
                                bRefrescar = true;
                            }
                            else
                            {
                                (objeto as SCNObjeto_Zona).Parpadear(false);
                                bRefrescar = true;
                            }
                        }
                    }
                    if (bRefrescar) paVisorPlanoVigilantes.Refresh();
                }
                catch (Exception ex)
                {

                    // Failures are only logged, so a tick that runs twice a second never opens a
                    // message box.
                    PGLog.LogError("_TimerRefrescoPlano_Tick", ex);
                }
            }

            #endregion

            #region Eventos del verGrid
            /// <summary>
            /// A row's Tag holds the resource that CargaGridPuntosRonda set for it. For an incident
            /// row this is the resource of the nearest ordinary pass. The guard plan is cleared and
            /// then shows that resource's zone with the guard's picture on it. A row with no
            /// resource shows the root plan of the guard viewer.
            /// </summary>
            private void PGGridPuntosRonda_CellClick(Object sender, DataGridViewCellEventArgs e)
            {
                try
                {
                    REC_Recurso recurso = pgGridPuntosRonda.Rows[e.RowIndex].Tag as REC_Recurso;
                    if (recurso != null)
                    {
                        LimpiaPlanoVigilantes();

                        // The zone is read through _DC rather than taken from the resource, so it
                        // is the same tracked instance the other queries return.
                        PLA_Zona zona = _DC.PLA_Zonas.FirstOrDefault(o => o.ID == recurso.IDZona);
                        paVisorPlanoVigilantes.LeerDatos();

                        // As in LeerInfoNodoActual, the zone's name, description and plaza type
                        // are copied onto its linked plaza. For a zone that is a plan, the name is
                        // also copied onto its image.
                        if (zona.PLA_Plaza != null)
                        {
                            zona.PLA_Plaza.Nombre = zona.Nombre;
                            zona.PLA_Plaza.Descripcion = zona.Descripcion;
                            zona.PLA_Plaza.PLA_TipoPlaza = zona.PLA_TipoZona.PLA_TipoPlaza;
                            if (zona.EsPlano)
                            {
                                zona.PAC_Imagen.Nombre = zona.Nombre;
                            }
                        }

                        paVisorPlanoVigilantes.Refresh();
                        paVisorPlanoVigilantes.MostrarPlano(zona);
                        PintaPasoRondaVigilante(recurso);
                    }
                    else
                    {
                        paVisorPlanoVigilantes.MostrarPlano(paVisorPlanoVigilantes.BDZonaPlanoRaiz);
                    }
                }
                catch (Exception ex)
                {
                    PGLog.LogError("pgGridPuntosRonda_CellClick", ex);
                }
            }
            #endregion

            #region Eventos del combo
            /// <summary>
            /// Runs only while the flag is true, that is, for changes made by the user. An empty
            /// selection is put back to the current guard, or to the first item when there is none.
            /// </summary>
            private void _CBVigilantes_SelectedIndexChanged(Object sender, EventArgs e)
            {
                if (_ProcesarCambioElementoEnCombo == false) return;
                if (_CBVigilantes.SelectedItem == null)
                {
                    if (ObjetoSeleccionado != null)
                    {
                        _CBVigilantes.SelectedItem = ObjetoSeleccionado;
                    }
                    else
                    {
                        _CBVigilantes.SelectedIndex = 0;
                    }
                }

                var ovigilante = (ObjetoVigilante)_CBVigilantes.SelectedItem;
                // Picking the guard already shown does nothing. This also ends the nested call
                // raised when the code above reassigns the same item.
                if (ObjetoSeleccionado == ovigilante) return;

                ObjetoSeleccionado = ovigilante;

                // Order matters: the grid is loaded for the new guard, the guard plan is emptied,
                // then the zone of the guard's last pass is drawn with the guard's picture.
                CargaGridPuntosRonda();
                LimpiaPlanoVigilantes();

                PLA_Zona zona = _DC.PLA_Zonas.FirstOrDefault(o => o.ID == ObjetoSeleccionado.RecursoUltimoPaso.IDZona);

                RefrescaVisorVigilantes(zona);
            }
            #endregion

            #region Eventos del ArbolGenerico
            /// <summary>
            /// Before the selection moves, the node being left is written back. Its zone takes the
            /// viewer's data, and the node's icon and text are refreshed.
            /// </summary>
            private void PGArbolZonas_AntesSeleccionNodo(Object sender, TreeViewCancelEventArgs e)
            {
                try
                {
                    TreeNode nodoActual = pgArbolZonas.NodoSeleccionado;
                    if (nodoActual == null)
                        return;
                    LeerInfoNodoActual(nodoActual);
                }
                catch (Exception ex)
                {
                    PGLog.LogError("pgArbolZonas_AntesSeleccionNodo", ex);
                }
            }
            /// <summary>
            /// The new zone's plan replaces the scene of the common viewer. CargaLectoresEnPlano
            /// then adds the reader icons and guard markers again, because they live in that scene.
            /// </summary>
            private void PGArbolZonas_DespuesSeleccionNodo(Object sender, TreeViewEventArgs e)
            {
                try
                {
                    if (e.Node == null)
                        return;

                    PLA_Zona zona = e.Node.Tag as PLA_Zona;
                    paVisordePlanos.MostrarPlano(zona);
                    CargaLectoresEnPlano();
                }
                catch (Exception ex)
                {
                    PGLog.LogError("pgArbolZonas_DespuesSeleccionNodo", ex);
                }
            }

            /// <summary>
            /// Runs when a zone is clicked on the common plan, and Repintar calls it directly to
            /// restore the selection after the tree is rebuilt. Example for zone 7: the first time
            /// it is selected while collapsed, it has no key, so 7 is stored as true and the node
            /// expands. If the user collapses it and it is selected again, the stored key is
            /// removed and the node stays collapsed. The time after that it expands again.
            /// </summary>
            private void PAVisordePlanos_OnZonaSeleccionadaCambiada(Object sender, PLA_Zona zona)
            {
                try
                {
                    if (zona != null)
                    {
                        // Assigning NodoSeleccionado triggers the tree's own before and after
                        // selection handlers, which redraw the common plan for this zone.
                        pgArbolZonas.NodoSeleccionado = pgArbolZonas.BuscarObjetoEnArbol(zona);
                        pgArbolZonas.Focus();
                        if (pgArbolZonas.NodoSeleccionado.IsExpanded == false && EstadoAnteriorNodo(pgArbolZonas.NodoSeleccionado))
                        {
                            // EstadoAnteriorNodo returned true, so the zone has no key yet.
                            EstadosNodos.Add(((PLA_Zona)pgArbolZonas.NodoSeleccionado.Tag).ID, true);
                            pgArbolZonas.NodoSeleccionado.Expand();
                        }
                    }
                }
                catch (Exception ex)
                {
                    PGLog.LogError("paVisordePlanos_OnZonaSeleccionadaCambiada", ex);
                }
            }
            #endregion
        #endregion
           
        #region Metodos Privados

            #region Generales
            /// <summary>
            /// One tooltip line per NFC download record whose IdRecursoTag is this resource's ID,
            /// giving the guard's name and the pass date. A guard's name is read through a separate
            /// query for each record. With no record, the tooltip shows the no-data text. The title
            /// is the resource's serial number.
            /// </summary>
            private void CreaTooltipObjeto(SCNObjeto objeto, REC_Recurso recurso)
            {
                StringBuilder sb = new StringBuilder();
                List<RON_DescargaNFC> Llamadas = _DC.RON_DescargaNFCs.Where(o => o.IdRecursoTag == recurso.ID).ToList();
                if (Llamadas.Count == 0)
                {
                    sb.Append(Resources.FMonitorRonda_Nohaydatos);
                }
                else
                {
                    foreach (var reg in Llamadas)
                    {
                        var fecha = reg.Fecha.ToString();
                        var vigilante = _DC.PAC_Personas.FirstOrDefault(p => p.ID == reg.IDPersona);
                        sb.Append(Resources.FMonitorRonda_Vigilante + " " + vigilante.NombreCompleto + ", ");
                        sb.Append(Resources.FMonitorRonda_FechaPaso + " " + fecha);
                        sb.AppendLine();
                    }
                }
                objeto.TituloToolTip = recurso.NSerie;
                objeto.TextoToolTip = sb.ToString();
            }
            /// <summary>
            /// Searches depth first for a resource of any type on the zone or on any zone below it.
            /// Example: zone A and its child B have none, but B's child C has one. The loop reaches
            /// C through the recursive call on B, so the result is true.
            /// </summary>
            private Boolean TieneRecursos(PLA_Zona zona)
            {
                if (zona.REC_Recursos.Count > 0) return true;
                foreach (PLA_Zona z in zona.PLA_Zona_PLA_Zonas)
                {
                    if (z.REC_Recursos.Count > 0) return true;
                    if (TieneRecursos(z)) return true;
                }
                return false;
            }
            /// <summary>
            /// bLanzaevento sets the combo handler flag for the rebuild, and false keeps the
            /// binding changes below from reloading the grid. Clearing DataSource first lets the
            /// combo take a new list.
            /// </summary>
            private void CargaCombo(Boolean bLanzaevento)
            {
                this._ProcesarCambioElementoEnCombo = bLanzaevento;
                _CBVigilantes.DataSource = null;

                ObjetosLocalizados = new List<ObjetoVigilante>();

                // Records are grouped by person, and only the first record of each group is used,
                // just for its IDPersona. The result is one guard per person who has at least one
                // download.
                foreach (var reg in _DC.RON_DescargaNFCs.GroupBy(elem => elem.IDPersona).Select(group => group.First()))
                {
                    ObjetosLocalizados.Add(new ObjetoVigilante(_DC.PAC_Personas.Where(o => o.ID == reg.IDPersona).FirstOrDefault()));
                }

                // With no guards, the combo and the picture are hidden and the no-data label is
                // shown in their place.
                if (ObjetosLocalizados.Count == 0)
                {
                    _CBVigilantes.Visible = false;
                    _CBVigilantes.DataSource = null;

                    _GBImagen.Visible = false;
                    paVisorPlanoVigilantes.TituloVisor = Resources.FMonitorRonda_NoHayPlanosConfigurados;

                    lbNoDatos.Visible = true;
                    lbNoDatos.Text = Resources.FMonitorRondas_NoVigilantes;
                }
                else
                {
                    lbNoDatos.Visible = false;

                    _GBImagen.Visible = true;
                    _CBVigilantes.Visible = true;

                    _CBVigilantes.DataSource = ObjetosLocalizados;
                    _CBVigilantes.DisplayMember = "NombreCompleto";
                    _CBVigilantes.ValueMember = "IDVigilante";


                    if (ObjetoSeleccionado == null)
                    {
                        this.ObjetoSeleccionado = ObjetosLocalizados.FirstOrDefault();
                    }
                    _CBVigilantes.SelectedValue = ObjetoSeleccionado.IDVigilante;
                }
            }
            /// <summary>
            /// Fills the grid with one row per entry in the selected guard's ListaPasos, in list
            /// order. The first cell's Tag stores the pass GUID, which the close-round button
            /// sends. The row Tag stores the pass's resource. Errors are logged and leave the rows
            /// added so far.
            /// </summary>
            private void CargaGridPuntosRonda()
            {
                try
                {
                    pgGridPuntosRonda.Rows.Clear();

                    foreach (var reg in ObjetoSeleccionado.ListaPasos)
                    {
                        Int32 rowIndex = pgGridPuntosRonda.Rows.Add(1);
                        pgGridPuntosRonda.Rows[rowIndex].Cells[0].Tag = reg.GUID;

                        if (reg.IdRecursoTag != null)
                            pgGridPuntosRonda.Rows[rowIndex].Tag = ObjetoSeleccionado.Tag(reg.IdRecursoTag.Value);

                        // The panel and column widths are set on every row. A guard with no passes
                        // leaves them unchanged.
                        panel1.Width = 295;
                        pgGridPuntosRonda.Columns[0].Width = 285;


                        PGTextoCompuesto texto = new PGTextoCompuesto();

                        // A pass without a resource is titled as an incident when it has one.
                        // Otherwise it is titled as the start of the round on the first row and as
                        // the end on any later row.
                        if (reg.IdRecursoTag == null)
                        {
                            if (reg.IdIncidencia != null)
                            {
                                texto.Titulo = Resources.FMonitorRonda_Incidencia;
                            }
                            else
                            {
                                if (rowIndex > 0)
                                {
                                    texto.Titulo = Resources.FinRonda;
                                }
                                else
                                {
                                    texto.Titulo = Resources.InicioRonda;
                                }
                            }
                        }
                        else
                        {
                            texto.Titulo = ObjetoSeleccionado.NombreTag((Int32)reg.IdRecursoTag);
                        }

                        // Incident rows are drawn in red with white text, and their row Tag points
                        // to the resource of the nearest ordinary pass in time. Example: an
                        // incident at 10:05, a pass at 10:00 (300 s before) and one at 10:08 (180
                        // s after). Since 300 >= 180, the later pass's resource is used, and a tie
                        // also goes to the later pass.
                        if (reg.IdIncidencia != null)
                        {
                            texto.Descripcion = String.Format("{0} {1} \r\n {2} \r\n {3} {4}", Resources.FMonitorRonda_TipoIncidencia, ObjetoSeleccionado.Incidencia((Int32)reg.IdIncidencia).Nombre, reg.Observaciones, Resources.FMonitorRonda_FechaPaso, reg.Fecha);
                            pgGridPuntosRonda.Rows[rowIndex].DefaultCellStyle.BackColor = Color.FromArgb(255, 119, 110);
                            pgGridPuntosRonda.Rows[rowIndex].DefaultCellStyle.ForeColor = Color.White;
                            pgGridPuntosRonda.Rows[rowIndex].DefaultCellStyle.SelectionBackColor = Color.FromArgb(255, 50, 50);
                            pgGridPuntosRonda.Rows[rowIndex].DefaultCellStyle.SelectionForeColor = Color.White;

                            try
                            {
                                RON_DescargaNFC RDNant = ObjetoSeleccionado.ListaPasos.OrderByDescending(o => o.Fecha).FirstOrDefault(f => f.IdIncidencia == null && f.Fecha < reg.Fecha);
                                RON_DescargaNFC RDNpost = ObjetoSeleccionado.ListaPasos.OrderBy(o => o.Fecha).FirstOrDefault(f => f.IdIncidencia == null && f.Fecha > reg.Fecha);

                                // With no earlier non-incident pass, the later pass is used.
                                TimeSpan ts = RDNant == null ? TimeSpan.MaxValue : reg.Fecha.Subtract(RDNant.Fecha);
                                if (RDNpost == null)
                                {
                                    if (RDNant.IdRecursoTag != null)
                                        pgGridPuntosRonda.Rows[rowIndex].Tag = ObjetoSeleccionado.Tag((Int32)RDNant.IdRecursoTag);
                                }
                                else
                                {
                                    TimeSpan ts2 = RDNpost.Fecha.Subtract(reg.Fecha);
                                    if (ts.TotalSeconds >= ts2.TotalSeconds)
                                    {
                                        if (RDNpost.IdRecursoTag != null)
                                            pgGridPuntosRonda.Rows[rowIndex].Tag = ObjetoSeleccionado.Tag((Int32)RDNpost.IdRecursoTag);
                                    }
                                    else
                                    {
                                        if (RDNant.IdRecursoTag != null)
                                            pgGridPuntosRonda.Rows[rowIndex].Tag = ObjetoSeleccionado.Tag((Int32)RDNant.IdRecursoTag);
                                    }
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            texto.Descripcion = String.Format("{0} {1}", Resources.FMonitorRonda_FechaPaso, reg.Fecha);
                        }
                        pgGridPuntosRonda.Rows[rowIndex].Cells["Info"].Value = texto;

                        // The selected row is the one whose resource matches the last pass's
                        // resource. Two null resources also compare equal, so rows without a
                        // resource match a last pass without one.
                        if (ObjetoSeleccionado.UltimoPaso != null)
                        {
                            pgGridPuntosRonda.Rows[rowIndex].Selected = (reg.IdRecursoTag == ObjetoSeleccionado.UltimoPaso.IdRecursoTag);
                        }
                    }
                    pgGridPuntosRonda.AutoResizeRows();
                }
                catch (Exception ex)
                {
                    PGLog.LogError("CargaGridPuntosRonda", ex);
                }
            }
            /// <summary>
            /// The zone must belong to the guard's last pass, because the picture is placed on that
            /// pass's resource.
            /// </summary>
            private void RefrescaVisorVigilantes(PLA_Zona zona)
            {
                paVisorPlanoVigilantes.MostrarPlano(zona);
                PintaPasoRondaVigilante(ObjetoSeleccionado.RecursoUltimoPaso);
            }
            /// <summary>
            /// Expects LimpiaPlanoVigilantes to have suspended painting, which is resumed at the
            /// end. Zones are made unselectable, and only the guard's picture can be picked. A
            /// failure in one resource is logged and the loop goes on, while a failure outside the
            /// loop is shown in a message box.
            /// </summary>
            private void PintaPasoRondaVigilante(REC_Recurso rec)
            {
                try
                {

                    foreach (SCNObjeto objeto in paVisorPlanoVigilantes.Escena.Objetos.Where(o => o is SCNObjeto_Zona))
                    {
                        var zona = objeto.Tag as PLA_Zona;
                        objeto.Seleccionable = false;
                        if (zona != null)
                        {
                            foreach (REC_Recurso recurso in zona.REC_Recursos.Where(o => o.IDTipoRecurso == -80).ToList())
                            {
                                try
                                {
                                    // Only the first matching reader in a zone gets the picture,
                                    // because of the break below.
                                    if (recurso.ID == rec.ID)
                                    {
                                        SCNObjeto_Imagen oi = new SCNObjeto_Imagen(PGUtilidades.GenerarBitmapDeImagen(ObjetoSeleccionado.Imagen, _TamImagenRowGrid));

                                        // The picture is inset by 25% of the zone's size. For a
                                        // 200x100 zone, anchoSCN is 50 and AltoSCN is 25, so the
                                        // area is (25, 12.5, 150, 75), centred in the zone.
                                        float anchoSCN = (float)objeto.Ancho * 25 / 100;
                                        float AltoSCN = (float)objeto.Alto * 25 / 100;

                                        oi.Area = new RectangleF(anchoSCN/2, AltoSCN/2, objeto.Ancho- anchoSCN, objeto.Alto- AltoSCN);


                                        oi.ID = recurso.ID;
                                        oi.Seleccionable = true;
                                        oi.Tag = recurso;
                                        objeto.AñadirHijo(oi);
                                         break;
                                    }



                                }
                                catch (Exception ex)
                                {

                                    PGLog.LogError("PintaPasoRondaVigilante Bucle recursos", ex);
                                }
                            }

                        }
                    }
                    paVisorPlanoVigilantes.ControlEscena.ContinuarRepintado();
                    paVisorPlanoVigilantes.ControlEscena.Refresh();
                }
                catch (Exception ex)
                {
                    PGMessageBox.Avisar(ex.Message, "Error Cargando recursos en el plano vigilantes");
                }
                finally
                {
                    paVisorPlanoVigilantes.Visible = true;
                }
            }
            /// <summary>
            /// Empties the guard plan and reinitialises it with the zone list, so the next plan
            /// starts without earlier pictures. A scene with no root object means nothing has been
            /// drawn yet, and the method returns.
            /// </summary>
            private void LimpiaPlanoVigilantes()
            {
                if (paVisorPlanoVigilantes.Escena.ObjetoRaiz == null)
                    return;

                // Painting is suspended while the objects are removed and the viewer restarts,
                // then resumed.
                paVisorPlanoVigilantes.ControlEscena.SuspenderRepintado();
                foreach (SCNObjeto obj in paVisorPlanoVigilantes.Escena.ObjetoRaiz.Descendientes)
                {
                    obj.Eliminar();
                }
                paVisorPlanoVigilantes.Iniciar(_ListaZonas);
                paVisorPlanoVigilantes.ControlEscena.Escena.ModoSeleccion = SCNEscena.TipoModoSeleccionObjetos.PuntoAPunto;
                paVisorPlanoVigilantes.ControlEscena.ContinuarRepintado();
                paVisorPlanoVigilantes.Refresh();
            }

            #endregion

            #region Arbol Zonas
            /// <summary>
            /// Writes the viewer's data back into the node's zone, then refreshes the node's icon,
            /// named by the zone type, and its data in the tree. A node whose Tag is not a zone
            /// makes the next lines throw, and the message box reports it.
            /// </summary>
            private void LeerInfoNodoActual(TreeNode nodoActual)
            {
                try
                {
                    if (nodoActual == null)
                        return;
                    var zona = nodoActual.Tag as PLA_Zona;
                    paVisordePlanos.LeerDatos();
                    pgArbolZonas.ActualizarImagenObjecto(zona, zona.PLA_TipoZona.Nombre);
                    pgArbolZonas.ActualizarObjetoEnArbol(zona);

                    if (zona.PLA_Plaza != null)
                    {
                        zona.PLA_Plaza.Nombre = zona.Nombre;
                        zona.PLA_Plaza.Descripcion = zona.Descripcion;
                        zona.PLA_Plaza.PLA_TipoPlaza = zona.PLA_TipoZona.PLA_TipoPlaza;
                        if (zona.EsPlano)
                        {
                            zona.PAC_Imagen.Nombre = zona.Nombre;
                        }
                    }

                    paVisordePlanos.Refresh();

                }
                catch (Exception ex)
                {
                    PGMessageBox.Avisar(ex.Message, "Error Leyendo el Nodo");
                }
            }
            #endregion

            #region Plano Comun Zonas
            /// <summary>
            /// Adds to the common plan, which must already show a zone, an icon for every reader of
            /// type -80 and a blinking marker for each guard whose last pass was at that reader.
            /// Painting is suspended during the loop and resumed after it. A zone can be selected
            /// on the plan only when it or a zone below it has resources.
            /// </summary>
            private void CargaLectoresEnPlano()
            {
                try
                {
                    DesHabilitaControles();

                    paVisordePlanos.ControlEscena.SuspenderRepintado();
                    foreach (SCNObjeto objeto in paVisordePlanos.Escena.Objetos.Where(o => o is SCNObjeto_Zona))
                    {
                        var zona = objeto.Tag as PLA_Zona;
                        if (zona != null)
                        {
                            objeto.Seleccionable = TieneRecursos(zona);
                            foreach (REC_Recurso recurso in zona.REC_Recursos.Where(o => o.IDTipoRecurso == -80).ToList())
                            {
                                try
                                {
                                    Image imgMiniatura;
                                    Size SizeImagen;

                                    // Types with IDImagen 0 use the built-in alarm image at 1x1,
                                    // and the others use their own image at 40x40.
                                    if (recurso.REC_TipoRecurso.IDImagen == 0)
                                    {
                                        imgMiniatura = PAComun.Properties.Resources.Alarma;
                                        SizeImagen = new Size(1, 1);
                                    }
                                    else
                                    {
                                        imgMiniatura = recurso.REC_TipoRecurso.PAC_Imagen.LeerImagen();
                                        SizeImagen = new Size(40, 40);
                                    }

                                    SCNObjeto_Imagen oi = new SCNObjeto_Imagen(PGUtilidades.GenerarBitmapDeImagen(imgMiniatura, SizeImagen));

                                    // The reader icon is inset by 10% of the zone's size. For a
                                    // 200x100 zone, anchoSCN is 20 and AltoSCN is 10, giving the
                                    // area (10, 5, 180, 90).
                                    float anchoSCN = (float)objeto.Ancho * 10 / 100;
                                    float AltoSCN = (float)objeto.Alto * 10 / 100;

                                    oi.Area = new RectangleF(anchoSCN / 2, AltoSCN / 2, objeto.Ancho - anchoSCN, objeto.Alto - AltoSCN);
                                    oi.ID = recurso.ID;
                                    oi.Seleccionable = true;
                                    CreaTooltipObjeto(oi, recurso);
                                    objeto.AñadirHijo(oi);

                                    // Markers are spaced by the zone width plus the inset,
                                    // counting from 1. In a 200-wide zone, the first guard at this
                                    // reader starts at x = 220 and the second at x = 440, to the
                                    // right of the icon.
                                    int i = 1;
                                    foreach (var vigilante in ObjetosLocalizados)
                                    {
                                        if (vigilante.UltimoPaso != null)
                                        {
                                            if (recurso.ID == vigilante.UltimoPaso.IdRecursoTag)
                                            {
                                                SCNObjeto_Parpadeo SCNobj = new SCNObjeto_Parpadeo();

                                                SCNobj.Imagen = PGUtilidades.GenerarBitmapDeImagen(vigilante.Imagen, new Size(40, 40));
                                                SCNobj.Area = new RectangleF((anchoSCN + objeto.Ancho) * i, AltoSCN, objeto.Ancho - anchoSCN, objeto.Alto - AltoSCN);

                                                SCNobj.ID = vigilante.IDVigilante;
                                                SCNobj.Seleccionable = true;
                                                SCNobj.Visible = true;
                                                SCNobj.Color = RGBHSL.SetBrightness(Color.Red, 0.8);

                                                SCNobj.TituloToolTip = Resources.FMonitorRonda_UltimoPaso;
                                                SCNobj.TextoToolTip = String.Format("{0} {1} {2}", vigilante.NombreCompleto, Resources.FMonitorRonda_FechaPaso, vigilante.UltimoPaso.Fecha);

                                                SCNobj.IniciarParpadeo();
                                                objeto.AñadirHijo(SCNobj);
                                                i++;
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {

                                    PGLog.LogError("CargaLectoresEnPlano Bucle recursos", ex);
                                }
                            }

                        }
                    }
                    paVisordePlanos.ControlEscena.ContinuarRepintado();
                    paVisordePlanos.ControlEscena.Refresh();
                }
                catch (Exception ex)
                {
                    PGMessageBox.Avisar(ex.Message, "Error Cargando recursos en el plano");
                }
                finally
                {
                    // The common plan becomes visible here even when Load calls this method while
                    // its own controls are still disabled.
                    HabilitaControles();
                }
            }
        
            #endregion

            #region Funciones Privadas
            /// <summary>
            /// Returns false and forgets the stored state when the node's zone was marked as
            /// expanded. A zone ID that is missing throws KeyNotFoundException, and that counts as
            /// true.
            /// </summary>
            private Boolean EstadoAnteriorNodo(TreeNode node)
            {
                try
                {
                    if (EstadosNodos[((PLA_Zona)node.Tag).ID] == true)
                    {
                    EstadosNodos.Remove(((PLA_Zona)node.Tag).ID);
                       return false;
                    }
                   return true;
                }
                catch
                {

                    return true;
                }
            }

            /// <summary>
            /// Each call appends "-80" to TipoRecursoLector again. Load calls it once.
            /// </summary>
            private void CachearTiposRecurso()
            {
                TipoRecursoLector.Add((-80).ToString());
            }
            /// <summary>
            /// Shows the wait cursor and hides the common plan while it is rebuilt.
            /// HabilitaControles restores both.
            /// </summary>
            private void DesHabilitaControles()
            {
                this.Cursor = Cursors.WaitCursor;
                paVisordePlanos.Visible = false;
            }
            private void HabilitaControles()
            {
                this.Cursor = Cursors.Default;
                paVisordePlanos.Visible = true;
            }
            #endregion

            #region Funciones cargar árbol
            /// <summary>
            /// Builds everything that depends on the database: a new data context, the zone types,
            /// the zones with readers plus their ancestors, the tree icons, both plan viewers and
            /// the tree itself. The tree follows each zone's IDPadrePLA_Zona under a single root.
            /// Errors are shown in a message box and not rethrown, so callers carry on with
            /// whatever was loaded.
            /// </summary>
            private void CargarArbol()
            {
                try
                {
                    _DC = new BD.BDDataContext();

                    #region Leer Datos
                    ListaTipoZona = _DC.PLA_TipoZonas.OrderBy(x => x.Nombre).ToList();

                    // Only zones that have at least one resource with IDTipoRecurso -80 are
                    // loaded. A zone with several such resources is loaded once.
                    ListaZonas = (from c in _DC.PLA_Zonas
                                      join r in _DC.REC_Recursos on (Int32?)c.ID equals r.IDZona
                                      where r.IDTipoRecurso == -80
                                      select c).Distinct().ToList();

                    // The ancestors are needed so the tree can link each zone of a reader up to
                    // the root.
                    CargaPadres(ListaZonas);
                    #endregion

                    ListaImagenes = new ImageList();
                    ListaImagenes.ImageSize = new Size(24, 24);
                    ListaImagenes.ColorDepth = ColorDepth.Depth32Bit;
                    foreach (PLA_TipoZona tipoZona in ListaTipoZona)
                    {
                        try
                        {
                            // A type whose IDImagen is null or 0 adds no icon, so its zones get
                            // index -1.
                            if (tipoZona.IDImagen != null && tipoZona.IDImagen != 0)
                            {
                                ListaImagenes.Images.Add(tipoZona.Nombre, PGUtilidades.GenerarBitmapDeImagen(tipoZona.PAC_Imagen.LeerImagen(), new Size(24, 24)));
                            }
                        }
                        catch (Exception ex)
                        {

                            PGLog.LogError("CargarArbol Bucle tipos zona", ex);
                        }
                    }

                    _AsignacionImagenes = new Dictionary<Object, Int32>();
                    foreach (PLA_Zona zona in ListaZonas)
                    {
                        try
                        {
                            // The indexer assigns rather than adds, so a zone that appears twice
                            // would only overwrite its entry.
                            _AsignacionImagenes[zona] = ListaImagenes.Images.IndexOfKey(zona.PLA_TipoZona.Nombre);
                        }
                        catch (Exception ex)
                        {

                            PGLog.LogError("CargarArbol Bucle Zonas", ex);
                        }
                    }

                    // Both viewers are initialised from the same list, with point-to-point
                    // selection of objects.
                    paVisordePlanos.Iniciar(_ListaZonas);
                    paVisordePlanos.ControlEscena.Escena.ModoSeleccion = SCNEscena.TipoModoSeleccionObjetos.PuntoAPunto;

                    paVisorPlanoVigilantes.Iniciar(_ListaZonas);
                    paVisorPlanoVigilantes.ControlEscena.Escena.ModoSeleccion = SCNEscena.TipoModoSeleccionObjetos.PuntoAPunto;

                    pgArbolZonas.NodoRaizMultiple = false;
                    pgArbolZonas.CampoID = "ID";
                    pgArbolZonas.CampoObjetoPadre = "IDPadrePLA_Zona";
                    pgArbolZonas.CampoTexto = "Nombre";
                    pgArbolZonas.CampoDescripcion = "Descripcion";
                    pgArbolZonas.CampoPosicion = "Posicion";

                    pgArbolZonas.SetNodos(typeof(PLA_Zona), _ListaZonas.Cast<Object>().ToList(), ListaImagenes, _AsignacionImagenes);
                    pgArbolZonas.PermitirDragNDrop = false;
                    pgArbolZonas.EscribirDatosEnControl();
                    pgArbolZonas.ComprimirArbol();

                    pgArbolZonas.ListaNodosDragDropProhibido = new List<Object>();
                    // The zone with ID -2 is put on the list of nodes that cannot be dragged. Drag
                    // and drop is also off entirely.
                    pgArbolZonas.ListaNodosDragDropProhibido.Add((_ListaZonas.FirstOrDefault(x => x.ID == -2)));
                    // When no node is selected, selecting the root raises the after-selection
                    // handler, which draws the common plan during Load.
                    if (pgArbolZonas.NodoSeleccionado == null)
                        pgArbolZonas.NodoSeleccionado = pgArbolZonas.NodoRaiz;

                }
                catch (Exception ex)
                {
                    PGMessageBox.Avisar(ex.Message, "Error Cargando el Arbol de Zonas");
                }

            }
            /// <summary>
            /// Adds, one level per call, any parent zone not yet in ListaZonas, and recurses on the
            /// parents just added until a level adds none. Example: Room's parent is Floor and
            /// Floor's parent is Building. The first call adds Floor, the recursive call adds
            /// Building, and the next finds a null parent and stops. The while loop ends after one
            /// pass either way.
            /// </summary>
            private void CargaPadres(List<PLA_Zona> listaHijos)
            {
                List<PLA_Zona> nuevosPadres = new List<PLA_Zona>();
                Boolean primeraVez = true;
                while (primeraVez == true)
                {
                    // Children are grouped by IDPadre, so a parent shared by several children in
                    // the batch is fetched once.
                    foreach (var elem in listaHijos.GroupBy(elem => elem.IDPadre).Select(group => group.First()))
                    {
                        if (elem.IDPadre != null && (ListaZonas.Where(f => f.ID == elem.IDPadre).Count() == 0))
                        {
                            nuevosPadres.Add(_DC.PLA_Zonas.FirstOrDefault(o => o.ID == elem.IDPadre));
                        }
                    }
                    if (nuevosPadres.Count == 0)
                    {
                        primeraVez = false;
                    }
                    else
                    {
                        ListaZonas.AddRange(nuevosPadres);
                        CargaPadres(nuevosPadres);
                        primeraVez = false;
                    }

                }
            }
            #endregion

            #region Refresco
            /// <summary>
            /// Reports whether the guard on screen needs reloading. An ID other than the selected
            /// guard's returns false, and so does any call with no guard selected. An empty grid
            /// returns true. Otherwise all download records in the database are compared by ID with
            /// the passes held by every guard in the combo. Example: stored IDs {1, 2, 3} against
            /// held {1, 2} differ in count, so the result is true.
            /// </summary>
            private Boolean EsNecesarioRepintar(Int32 idTrabajador)
            {
                if (idTrabajador != ObjetoSeleccionado?.IDVigilante) return false;
                if (pgGridPuntosRonda.Rows.Count == 0) return true;

                List<RON_DescargaNFC> list = _DC.RON_DescargaNFCs.ToList();
                List<RON_DescargaNFC> Original = new List<RON_DescargaNFC>();
                foreach (ObjetoVigilante vigilante in ObjetosLocalizados)
                {
                    Original.AddRange(vigilante.ListaPasos);
                }

                if (list == null && Original != null) return true; //o a la inversa
                if (list != null && Original == null) return true; //o a la inversa
                if (list.Count() != Original.Count()) return true;
                if (list.Where(l2 => !Original.Any(l1 => l1.ID == l2.ID)).Any()) return true; //distinto
                if (Original.Where(l2 => !list.Any(l1 => l1.ID == l2.ID)).Any()) return true; //distinto
                return false;
            }

            /// <summary>
            /// Refreshes the whole screen when EsNecesarioRepintar says so, and otherwise only
            /// rebuilds the guard combo. The combo is always rebuilt with its handler off and the
            /// flag set back to true afterwards. A guard who appears is therefore listed on the
            /// next refresh.
            /// </summary>
            private void Repintar(Int32? idTrabajador, Boolean repintarPlano)
            {
                // With no guards listed yet, the combo is rebuilt first so that the check below
                // has a guard to compare with.
                if (ObjetosLocalizados.Count == 0)
                {
                    CargaCombo(false);
                    _ProcesarCambioElementoEnCombo = true;
                    ObjetoSeleccionado = ObjetosLocalizados.FirstOrDefault();
                }

                // A timer tick (null idTrabajador) checks the guard shown; with none shown it only
                // rebuilds the combo.
                if (EsNecesarioRepintar(idTrabajador ?? ObjetoSeleccionado?.IDVigilante ?? 0))
                {
                    Int32? iVigilanteSeleccionado = null;
                    if (ObjetoSeleccionado != null)
                    {
                        if(idTrabajador != null)
                        {
                            // An event for a guard other than the one shown does not repaint.
                            if (ObjetoSeleccionado.IDVigilante != idTrabajador) return;
                        }
                        iVigilanteSeleccionado = ObjetoSeleccionado.IDVigilante;
                    }
                    else
                    {
                        // With no guard left, the picture is cleared and the plan rebuilt
                        // regardless of repintarPlano.
                        _PPBImagen.BackgroundImage = null;
                        _PPBImagen.Refresh();
                        repintarPlano = true;
                    }

                    if (repintarPlano)
                    {
                        // The tree node is remembered before CargarArbol, because the rebuild
                        // changes the tree and its selection.
                        TreeNode NodoPlano = pgArbolZonas.NodoSeleccionado;
                        CargarArbol();

                        PLA_Zona zona = new PLA_Zona();
                        if (NodoPlano != null)
                        {
                            zona = NodoPlano.Tag as PLA_Zona;
                        }
                        else
                        {
                            zona = pgArbolZonas.NodoRaiz.Tag as PLA_Zona;
                        }

                        PAVisordePlanos_OnZonaSeleccionadaCambiada(null, zona);

                        // The zone selection above draws the readers and the old guards, so the
                        // pictures are removed after it.
                        // Image objects are collected into a list first and removed in a second
                        // pass, so the scene collection is not changed while it is being
                        // enumerated.
                        List<SCNObjeto> listaobjetos = new List<SCNObjeto>();

                        foreach (SCNObjeto objeto in paVisordePlanos.Escena.Objetos.Where(o => o is SCNObjeto_Imagen))
                        {
                            listaobjetos.Add(objeto);
                        }
                        foreach (SCNObjeto l in listaobjetos)
                        {
                            paVisordePlanos.Escena.EliminarObjeto(l);
                        }
                    }

                    // The combo is rebuilt with new guard objects, and the readers and markers are
                    // drawn again on the common plan.
                    CargaCombo(false);
                    _ProcesarCambioElementoEnCombo = true;
                    CargaLectoresEnPlano();
                    
                    // The previous guard stays selected while that person still has download
                    // records. The loop picks the object with that ID from the new data source, so
                    // ObjetoSeleccionado matches the combo's bound item. Otherwise the first guard
                    // is used.
                    if(_DC.RON_DescargaNFCs.FirstOrDefault(o => o.IDPersona == iVigilanteSeleccionado) != null)
                    {
                        foreach (var miVigilante in (List<ObjetoVigilante>)_CBVigilantes.DataSource)
                        {
                            if (miVigilante.IDVigilante == iVigilanteSeleccionado)
                            {
                                ObjetoSeleccionado = miVigilante;
                            }
                        }
                    }
                    else
                    {
                        ObjetoSeleccionado = ObjetosLocalizados.FirstOrDefault();
                    }

                    _CBVigilantes.SelectedItem = ObjetoSeleccionado;
                    CargaGridPuntosRonda();
                    // The grid is reloaded, then the guard plan is emptied and redrawn at the
                    // guard's last pass.
                    LimpiaPlanoVigilantes();

                    if (ObjetoSeleccionado != null)
                    {
                        PLA_Zona zona = _DC.PLA_Zonas.FirstOrDefault(o => o.ID == ObjetoSeleccionado.RecursoUltimoPaso.IDZona);
                        RefrescaVisorVigilantes(zona);
                    }
                    
                }
                else
                {
                    CargaCombo(false);
                    _ProcesarCambioElementoEnCombo = true;
                }
            }
            #endregion

        #endregion

        #region Interface IReceptorEventos
        /// <summary>
        /// A new list is built on each read. This form receives only round-information events.
        /// </summary>
        public List<Type> ClasesEventoRecepcion
        {
            get { return new List<Type>() { typeof(PGEvento_InformacionRondaActualizada) }; }
        }
        /// <summary>
        /// A missing IDTrabajador becomes 0. Unlike the timer's null, which falls back to the guard
        /// shown, it repaints only when the selected guard's ID is 0, and otherwise only rebuilds
        /// the combo.
        /// </summary>
        public void ProcesarEvento(PGEvento evento)
        {
            if (evento is PGEvento_InformacionRondaActualizada)
            {
                var parametros = evento as PGEvento_InformacionRondaActualizada;
                Repintar(parametros.IDTrabajador ?? 0, parametros.RepintarPlano);
            }
        }
        #endregion

        #region Eventos KryptonButton
        /// <summary>
        /// Requires a selected pass row. The user enters a required end date, which defaults to
        /// now, in a modal dialog. On acceptance the server receives PGEvento_CerrarRonda with the
        /// GUID that CargaGridPuntosRonda stored in the row's first cell and the chosen date. No
        /// local refresh is made here. The dialog is disposed whether or not it was accepted.
        /// </summary>
        private void _BCerrarRonda_Click(object sender, EventArgs e)
        {
            if (pgGridPuntosRonda.SelectedRows.Count < 1)
            {
                PGMessageBox.Avisar(Resources.Error_DebeSeleccionarUnaRondaAbierta);
                return;
            }
            if (pgGridPuntosRonda.SelectedRows[0].Index < 0)
            {
                PGMessageBox.Avisar(Resources.Error_DebeSeleccionarUnaRondaAbierta);
                return;
            }

            GestorClase gestor = new GestorClase();
            GestorClase.CampoFecha Fecha = new GestorClase.CampoFecha(PAComun.Properties.Resources.Buscadores_Fecha, "Fecha", "", false);
            Fecha.FormatoDateTime = PGFormatoFecha.FechaHora_Corta;
            Fecha.Valor = DateTime.Now;
            Fecha.Obligatorio = true;
            gestor.Configuracion.Add(Fecha);

            PGDialogoModal dialogo = new PGDialogoModal();
            if (dialogo.Mostrar("Introduzca la fecha de fin de ronda", "", gestor))
            {
                PGEvento_CerrarRonda ev = new PGEvento_CerrarRonda();
                ev.Guid = pgGridPuntosRonda.SelectedRows[0].Cells[0].Tag.ToString();
                ev.Fecha = (DateTime)gestor["Fecha"].Valor;

                PGFContenedorCliente.IContenedorCliente.EnviarEventoAlServidor(ev);
            }
            dialogo.Dispose();
        }
        #endregion

        #region Metodos de la interface

        /// <summary>
        /// Disposes the designer container, which holds the tooltip. The data context is disposed
        /// in FormClosing, not here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout in two category panels. The first holds the common plan and the zone
        /// tree in its header group. The second holds the guard plan and a split container with the
        /// guard header group above the pass grid. The header group has the close button, picture,
        /// combo and no-data label. The grid has one frozen, read-only Info column, no headers, and
        /// single full-row selection with rows sized to their content. The tree selection events,
        /// plan zone selection, combo change, grid cell click, close button and the form's Load,
        /// Shown and FormClosing events are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMonitorRondas));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            PGNucleo.PGVentana.PGCategoriaVentana pgCategoriaVentana1 = new PGNucleo.PGVentana.PGCategoriaVentana();
            PGNucleo.PGVentana.PGCategoriaVentana pgCategoriaVentana2 = new PGNucleo.PGVentana.PGCategoriaVentana();
            this._HArbolZonas = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.pgArbolZonas = new PGNucleo.ArbolGenerico.PGArbolGenerico();
            this.paVisordePlanos = new PAComun.Zonas.PAVisorPlano();
            this.panel1 = new System.Windows.Forms.Panel();
            this.paVisorPlanoVigilantes = new PAComun.Zonas.PAVisorPlano();
            this.panel2 = new System.Windows.Forms.Panel();
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.HG1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.pnlImagen = new System.Windows.Forms.Panel();
            this._BCerrarRonda = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._GBImagen = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            this._PPBImagen = new System.Windows.Forms.PictureBox();
            this._CBVigilantes = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.lbNoDatos = new System.Windows.Forms.Label();
            this.HG2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.pgGridPuntosRonda = new PGNucleo.Controles.PGDataGridEnPanel();
            this.Info = new PGNucleo.PGDataGridViewColumn_Extra();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria1)).BeginInit();
            this.PanelCategoria1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria2)).BeginInit();
            this.PanelCategoria2.SuspendLayout();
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
            ((System.ComponentModel.ISupportInitialize)(this._HArbolZonas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._HArbolZonas.Panel)).BeginInit();
            this._HArbolZonas.Panel.SuspendLayout();
            this._HArbolZonas.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HG1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HG1.Panel)).BeginInit();
            this.HG1.Panel.SuspendLayout();
            this.HG1.SuspendLayout();
            this.pnlImagen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._GBImagen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._GBImagen.Panel)).BeginInit();
            this._GBImagen.Panel.SuspendLayout();
            this._GBImagen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PPBImagen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._CBVigilantes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HG2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HG2.Panel)).BeginInit();
            this.HG2.Panel.SuspendLayout();
            this.HG2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pgGridPuntosRonda)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelCategoria1
            // 
            this.PanelCategoria1.Controls.Add(this.paVisordePlanos);
            this.PanelCategoria1.Controls.Add(this.panel1);
            // 
            // PanelCategoria2
            // 
            this.PanelCategoria2.Controls.Add(this.paVisorPlanoVigilantes);
            this.PanelCategoria2.Controls.Add(this.panel2);
            // 
            // _HArbolZonas
            // 
            resources.ApplyResources(this._HArbolZonas, "_HArbolZonas");
            this._HArbolZonas.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Custom1;
            this._HArbolZonas.HeaderVisibleSecondary = false;
            this._HArbolZonas.Name = "_HArbolZonas";
            // 
            // _HArbolZonas.Panel
            // 
            this._HArbolZonas.Panel.Controls.Add(this.pgArbolZonas);
            this._HArbolZonas.StateCommon.HeaderPrimary.Content.Padding = new System.Windows.Forms.Padding(7);
            this._HArbolZonas.ValuesPrimary.Heading = resources.GetString("_HArbolZonas.ValuesPrimary.Heading");
            this._HArbolZonas.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("_HArbolZonas.ValuesPrimary.Image")));
            // 
            // pgArbolZonas
            // 
            this.pgArbolZonas.AsignacionImagenes = null;
            this.pgArbolZonas.BackColor = System.Drawing.Color.Transparent;
            this.pgArbolZonas.CampoDescripcion = null;
            this.pgArbolZonas.CampoID = null;
            this.pgArbolZonas.CampoObjetoPadre = null;
            this.pgArbolZonas.CampoPosicion = null;
            this.pgArbolZonas.CampoTexto = null;
            resources.ApplyResources(this.pgArbolZonas, "pgArbolZonas");
            this.pgArbolZonas.ListaImagenes = null;
            this.pgArbolZonas.ListaNodos = ((System.Collections.Generic.List<object>)(resources.GetObject("pgArbolZonas.ListaNodos")));
            this.pgArbolZonas.ListaNodosDragDropProhibido = null;
            this.pgArbolZonas.Name = "pgArbolZonas";
            this.pgArbolZonas.NodoRaizMultiple = false;
            this.pgArbolZonas.NodoSeleccionado = null;
            this.pgArbolZonas.PermitirDragNDrop = false;
            this.pgArbolZonas.SoloLectura = false;
            this.pgArbolZonas.SuspenderRepintado = false;
            this.pgArbolZonas.TipoNodo = null;
            this.pgArbolZonas.AntesSeleccionNodo += new PGNucleo.ArbolGenerico.PGArbolGenerico.Delegate_AntesSeleccionNodo(this.PGArbolZonas_AntesSeleccionNodo);
            this.pgArbolZonas.DespuesSeleccionNodo += new PGNucleo.ArbolGenerico.PGArbolGenerico.Delegate_DespuesSeleccionNodo(this.PGArbolZonas_DespuesSeleccionNodo);
            // 
            // paVisordePlanos
            // 
            this.paVisordePlanos.AutoAjustar = true;
            this.paVisordePlanos.BackColor = System.Drawing.Color.White;
            this.paVisordePlanos.BDZonaSeleccionada = null;
            resources.ApplyResources(this.paVisordePlanos, "paVisordePlanos");
            this.paVisordePlanos.MostrarBarraControles = true;
            this.paVisordePlanos.Name = "paVisordePlanos";
            this.paVisordePlanos.NoMostrarTitulos = true;
            this.paVisordePlanos.TituloVisor = "Exterior";
            this.paVisordePlanos.OnZonaSeleccionadaCambiada += new PAComun.Zonas.PAVisorPlano.Delegate_OnZonaSeleccionadaCambiada(this.PAVisordePlanos_OnZonaSeleccionadaCambiada);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._HArbolZonas);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // paVisorPlanoVigilantes
            // 
            this.paVisorPlanoVigilantes.AutoAjustar = true;
            this.paVisorPlanoVigilantes.BackColor = System.Drawing.Color.White;
            this.paVisorPlanoVigilantes.BDZonaSeleccionada = null;
            resources.ApplyResources(this.paVisorPlanoVigilantes, "paVisorPlanoVigilantes");
            this.paVisorPlanoVigilantes.MostrarBarraControles = true;
            this.paVisorPlanoVigilantes.Name = "paVisorPlanoVigilantes";
            this.paVisorPlanoVigilantes.NoMostrarTitulos = true;
            this.paVisorPlanoVigilantes.TituloVisor = "Exterior";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.kryptonSplitContainer1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // kryptonSplitContainer1
            // 
            this.kryptonSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainer1, "kryptonSplitContainer1");
            this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
            // 
            // kryptonSplitContainer1.Panel1
            // 
            this.kryptonSplitContainer1.Panel1.Controls.Add(this.HG1);
            // 
            // kryptonSplitContainer1.Panel2
            // 
            this.kryptonSplitContainer1.Panel2.Controls.Add(this.HG2);
            // 
            // HG1
            // 
            resources.ApplyResources(this.HG1, "HG1");
            this.HG1.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this.HG1.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Custom1;
            this.HG1.HeaderVisibleSecondary = false;
            this.HG1.Name = "HG1";
            // 
            // HG1.Panel
            // 
            this.HG1.Panel.Controls.Add(this._BCerrarRonda);
            this.HG1.Panel.Controls.Add(this.pnlImagen);
            this.HG1.Panel.Controls.Add(this._CBVigilantes);
            this.HG1.Panel.Controls.Add(this.lbNoDatos);
            this.HG1.StateCommon.HeaderPrimary.Content.Padding = new System.Windows.Forms.Padding(7);
            this.HG1.ValuesPrimary.Heading = resources.GetString("HG1.ValuesPrimary.Heading");
            this.HG1.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("HG1.ValuesPrimary.Image")));
            // 
            // pnlImagen
            // 
            this.pnlImagen.BackColor = System.Drawing.Color.Transparent;
            this.pnlImagen.Controls.Add(this._GBImagen);
            resources.ApplyResources(this.pnlImagen, "pnlImagen");
            this.pnlImagen.Name = "pnlImagen";
            // 
            // _BCerrarRonda
            // 
            resources.ApplyResources(this._BCerrarRonda, "_BCerrarRonda");
            this._BCerrarRonda.Name = "_BCerrarRonda";
            this._BCerrarRonda.Values.Text = resources.GetString("_BCerrarRonda.Values.Text");
            this._BCerrarRonda.Click += new System.EventHandler(this._BCerrarRonda_Click);
            // 
            // _GBImagen
            // 
            resources.ApplyResources(this._GBImagen, "_GBImagen");
            this._GBImagen.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelRibbonTab;
            this._GBImagen.Name = "_GBImagen";
            // 
            // _GBImagen.Panel
            // 
            this._GBImagen.Panel.Controls.Add(this._PPBImagen);
            this._GBImagen.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this._GBImagen.StateCommon.Border.Rounding = 3;
            // 
            // _PPBImagen
            // 
            this._PPBImagen.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._PPBImagen, "_PPBImagen");
            this._PPBImagen.Name = "_PPBImagen";
            this._PPBImagen.TabStop = false;
            // 
            // _CBVigilantes
            // 
            resources.ApplyResources(this._CBVigilantes, "_CBVigilantes");
            this._CBVigilantes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._CBVigilantes.DropDownWidth = 274;
            this._CBVigilantes.Name = "_CBVigilantes";
            this._CBVigilantes.SelectedIndexChanged += new System.EventHandler(this._CBVigilantes_SelectedIndexChanged);
            // 
            // lbNoDatos
            // 
            this.lbNoDatos.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lbNoDatos, "lbNoDatos");
            this.lbNoDatos.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
            this.lbNoDatos.Name = "lbNoDatos";
            // 
            // HG2
            // 
            resources.ApplyResources(this.HG2, "HG2");
            this.HG2.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this.HG2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Custom1;
            this.HG2.HeaderStyleSecondary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Custom1;
            this.HG2.HeaderVisibleSecondary = false;
            this.HG2.Name = "HG2";
            // 
            // HG2.Panel
            // 
            this.HG2.Panel.Controls.Add(this.pgGridPuntosRonda);
            this.HG2.StateCommon.HeaderPrimary.Content.Padding = new System.Windows.Forms.Padding(7);
            this.HG2.ValuesPrimary.Heading = resources.GetString("HG2.ValuesPrimary.Heading");
            this.HG2.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("HG2.ValuesPrimary.Image")));
            // 
            // pgGridPuntosRonda
            // 
            this.pgGridPuntosRonda.AllowUserToAddRows = false;
            this.pgGridPuntosRonda.AllowUserToDeleteRows = false;
            this.pgGridPuntosRonda.AllowUserToResizeRows = false;
            this.pgGridPuntosRonda.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.pgGridPuntosRonda.ColumnHeadersVisible = false;
            this.pgGridPuntosRonda.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Info});
            resources.ApplyResources(this.pgGridPuntosRonda, "pgGridPuntosRonda");
            this.pgGridPuntosRonda.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
            this.pgGridPuntosRonda.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridBackgroundCustom1;
            this.pgGridPuntosRonda.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this.pgGridPuntosRonda.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this.pgGridPuntosRonda.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this.pgGridPuntosRonda.MultiSelect = false;
            this.pgGridPuntosRonda.Name = "pgGridPuntosRonda";
            this.pgGridPuntosRonda.ReadOnly = true;
            this.pgGridPuntosRonda.RowHeadersVisible = false;
            this.pgGridPuntosRonda.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.pgGridPuntosRonda.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.pgGridPuntosRonda.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.pgGridPuntosRonda.SuspenderRepintado = false;
            this.pgGridPuntosRonda.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.PGGridPuntosRonda_CellClick);
            //
            // Info
            //
            this.Info.Frozen = true;
            resources.ApplyResources(this.Info, "Info");
            this.Info.Name = "Info";
            this.Info.ReadOnly = true;
            this.Info.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // toolTip
            // 
            this.toolTip.ShowAlways = true;
            this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // FMonitorRondas
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            resources.ApplyResources(pgCategoriaVentana1, "pgCategoriaVentana1");
            pgCategoriaVentana1.IncluirTituloEnDescripcion = true;
            pgCategoriaVentana1.NumPanel = 0;
            pgCategoriaVentana1.Panel = this.PanelCategoria1;
            pgCategoriaVentana1.SoloLectura = false;
            resources.ApplyResources(pgCategoriaVentana2, "pgCategoriaVentana2");
            pgCategoriaVentana2.IncluirTituloEnDescripcion = true;
            pgCategoriaVentana2.NumPanel = 1;
            pgCategoriaVentana2.Panel = this.PanelCategoria2;
            pgCategoriaVentana2.SoloLectura = false;
            this.Categorias.Add(pgCategoriaVentana1);
            this.Categorias.Add(pgCategoriaVentana2);
            this.Name = "FMonitorRondas";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FMonitorRondas_FormClosing);
            this.Load += new System.EventHandler(this.FMonitorRondas_Load);
            this.Shown += new System.EventHandler(this.FMonitorRondas_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria1)).EndInit();
            this.PanelCategoria1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria2)).EndInit();
            this.PanelCategoria2.ResumeLayout(false);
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
            ((System.ComponentModel.ISupportInitialize)(this._HArbolZonas.Panel)).EndInit();
            this._HArbolZonas.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._HArbolZonas)).EndInit();
            this._HArbolZonas.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HG1.Panel)).EndInit();
            this.HG1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HG1)).EndInit();
            this.HG1.ResumeLayout(false);
            this.pnlImagen.ResumeLayout(false);
            this.pnlImagen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._GBImagen.Panel)).EndInit();
            this._GBImagen.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._GBImagen)).EndInit();
            this._GBImagen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._PPBImagen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._CBVigilantes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HG2.Panel)).EndInit();
            this.HG2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HG2)).EndInit();
            this.HG2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pgGridPuntosRonda)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
