/*
 * Reads a reader's records into an ordered list of steps, classifies each step as a card, a round
 * tag, an incidence or an unknown code by database lookups, splits the steps into rounds at each
 * card and suggests for each round the template whose checkpoints it visited most. Steps, rounds
 * and the round-to-row map are shared state, filled either by Descargar from the reader or by
 * CargarDescarga from a saved download; both then call Mostrar to fill the two grids. The reader's
 * transaction stays open until OnBotonGuardar commits it after the submit, or
 * DevolverDescargaPendiente rolls it back before another download, a search or closing. A round's
 * pasoInicial and pasoFinal index into _Pasos, so both lists must come from the same download.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BD;
using PAComun;
using PAComun.Clases.Recursos;
using PAComun.ConfiguracionRecursosXML;
using PGNucleo;
using PGNucleo.Clases.Areas.PGBuscador;
using Modulo_ControlRondas.Properties;

namespace Modulo_ControlRondas
{
    /// <summary>
    /// Downloads the GS120U reader into a new download: its steps, the rounds found in them and each
    /// round's route template. A saved download can be found again and its templates changed.
    /// </summary>
    public partial class FRondas : PGVentanaCliente, PGIFormulario
    {
        /// <summary>
        /// IDs of the RON_TipoPaso rows.
        /// </summary>
        private enum TipoPaso : byte
        {
            /// <summary>
            /// These byte values are written to RON_Paso.Tipo on save and read back by NombreTipo,
            /// which shows any other value as unknown.
            /// </summary>
            Tarjeta = 1,
            PasoDeRonda = 2,
            Incidencia = 3,
            PasoManual = 4,
            Desconocido = 5
        }

        #region Atributos
        /// <summary>
        /// Created anew by each Descargar; Desconectar, OnBotonGuardar and
        /// DevolverDescargaPendiente use it only after a connection has succeeded.
        /// </summary>
        private GS120U _Lector;
        /// <summary>
        /// True while the reader's records are read but not yet saved: the reader's transaction is open.
        /// </summary>
        private bool _DescargaPendiente;
        /// <summary>
        /// Replaced at each download and each search; LeerPaso, Porcentajes, CargarDescarga and
        /// OnBotonGuardar all work through its dc.
        /// </summary>
        private Entidad_RON_Descarga _Entidad;
        /// <summary>
        /// In reading order or stored order; a round's pasoInicial and pasoFinal are 0-based
        /// indexes into this list.
        /// </summary>
        private List<MockRON_Paso> _Pasos = new List<MockRON_Paso>();
        /// <summary>
        /// Shown in the lower grid; while this list is empty, OnBotonGuardar does nothing.
        /// </summary>
        private List<MockRON_Ronda> _Rondas = new List<MockRON_Ronda>();
        /// <summary>
        /// The stored row of each round already saved.
        /// </summary>
        private Dictionary<MockRON_Ronda, RON_Ronda> _RondasBD = new Dictionary<MockRON_Ronda, RON_Ronda>();
        #endregion

        #region Constructores
        public FRondas()
        {
            // When this is false, the designer setup and the texts are skipped and the control
            // fields stay null.
            if (!InicializarComponentes)
                return;

            InitializeComponent();
            EscribirTextos();
        }
        #endregion

        #region Propiedades
        /// <summary>
        /// These flags leave only the search and save buttons active for this form, which is why
        /// the matching handlers below are empty.
        /// </summary>
        public bool PermitirMultiplesInstancias
        {
            get { return false; }
        }

        public bool BotonNuevoActivo
        {
            get { return false; }
        }

        public bool BotonBuscarActivo
        {
            get { return true; }
        }

        public bool BotonGuardarActivo
        {
            get { return true; }
        }

        public bool BotonEliminarActivo
        {
            get { return false; }
        }

        public bool BotonActualizarActivo
        {
            get { return false; }
        }

        public bool BotonImprimirActivo
        {
            get { return false; }
        }

        public bool BotonDeshacerActivo
        {
            get { return false; }
        }

        public bool RequiereConexionConServidor
        {
            get { return false; }
        }
        #endregion

        #region Eventos de los controles
        public void OnBotonNuevo()
        {
        }

        /// <summary>
        /// Loads the download chosen in the search with its steps and rounds. A download read from the
        /// reader and not saved is given back to the reader first.
        /// </summary>
        public void OnBotonBuscar()
        {
            // Only the first chosen row is used, and its first column is cast to int as the
            // download ID, so the search must return the ID first.
            System.Data.DataRow fila = PGBuscador.BuscarDataRowsModal(Entidad_RON_Descarga.BuscadorDescargas).FirstOrDefault();
            if (fila == null)
                return;
            // Runs only after a row was chosen, so cancelling the search keeps a pending download
            // as it is.
            DevolverDescargaPendiente();
            _Entidad = new Entidad_RON_Descarga();
            _Entidad.CargarBD((int)fila.ItemArray[0]);
            CargarDescarga();
        }

        /// <summary>
        /// Stores the download, its steps and its rounds in one submit, or the templates changed in a
        /// saved one. The reader's records are removed only after they are stored.
        /// </summary>
        public void OnBotonGuardar()
        {
            // A download with at least one step always has at least one round, because
            // DividirEnRondas opens a round at the first step.
            if (_Entidad == null || _Rondas.Count == 0)
                return;
            // Rounds without a person come from steps read before the first card; the user must
            // confirm saving them.
            if (_Rondas.Any(r => r.persona == null) && !PGMessageBox.Preguntar(Resources.HayRondasSinPersonaAsociadaEstáSeguroDeQueQuiereGuardarIgualmente))
                return;

            BDDataContext dc = _Entidad.dc;
            // The download and its steps are inserted only for a reader download; a loaded
            // download already has them stored.
            if (_DescargaPendiente)
            {
                _Entidad.NuevoBD();
                foreach (MockRON_Paso paso in _Pasos)
                {
                    dc.RON_Pasos.InsertOnSubmit(new RON_Paso
                    {
                        RON_Descarga = _Entidad._descarga,
                        Tipo = paso.Tipo,
                        Fecha = paso.Fecha,
                        Orden = paso.Orden,
                        IDRecurso = paso.recurso == null ? (int?)null : paso.recurso.ID,
                        IDIncidencia = paso.IDIncidencia,
                        Observaciones = paso.DescripcionIncidencia,
                        Procesada = false
                    });
                }
            }
            // New rounds are inserted and recorded in _RondasBD, so a second save of the same
            // rounds updates the same rows instead of inserting them again.
            foreach (MockRON_Ronda ronda in _Rondas)
            {
                RON_Ronda rondaBD;
                if (!_RondasBD.TryGetValue(ronda, out rondaBD))
                {
                    // Minutos holds the whole minutes between start and end, truncated: 10:00:00
                    // to 10:47:50 gives 47; it is null when either date is null.
                    rondaBD = new RON_Ronda
                    {
                        RON_Descarga = _Entidad._descarga,
                        IDPersona = ronda.persona == null ? (int?)null : ronda.persona.ID,
                        PasoInicial = ronda.pasoInicial,
                        PasoFinal = ronda.pasoFinal,
                        FechaInicio = ronda.fechaIni,
                        FechaFin = ronda.fechaFin,
                        Minutos = (int?)(ronda.fechaFin - ronda.fechaIni)?.TotalMinutes,
                        Incidencias = ronda.incidencias
                    };
                    dc.RON_Rondas.InsertOnSubmit(rondaBD);
                    _RondasBD[ronda] = rondaBD;
                }
                // Written for new and existing rows alike, which is how a template changed on a
                // saved download reaches the database.
                rondaBD.IDPlantilla = ronda.plantilla == null ? (int?)null : ronda.plantilla.ID;
                rondaBD.Porcentaje = ronda.porcentaje;
                rondaBD.Manual = ronda.manual;
            }
            // Download, steps and rounds go in one submit; if it throws, the reader is not
            // committed and the pending flag stays set, so its records stay on the reader.
            dc.SubmitChanges();

            if (_DescargaPendiente)
            {
                // The records are committed on the reader and the session is closed only after the
                // submit has succeeded.
                _Lector.CommitTransaction();
                _Lector.SetLogout();
                Desconectar();
                _DescargaPendiente = false;
            }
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

        private void _BDescargar_Click(object sender, EventArgs e)
        {
            Descargar();
        }

        /// <summary>
        /// Opens the template list of the double-clicked round. The chosen template and its
        /// percentage go to the round, which counts as edited when its template changes.
        /// </summary>
        private void _GridRondas_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicks on the header row arrive with a row index of -1.
            if (e.RowIndex < 0)
                return;
            // The Tag was set by MostrarRondas.
            MockRON_Ronda ronda = _GridRondas.Rows[e.RowIndex].Tag as MockRON_Ronda;

            // Row 0 is the free round, a template that is never added to the database.
            List<MockRON_Ronda> lista = new List<MockRON_Ronda>();
            lista.Add(new MockRON_Ronda() { plantilla = new RON_Plantilla() { Nombre = Resources.RondaLibre } });
            // The templates follow, best first, each with the percentage this round would get.
            lista.AddRange(Porcentajes(ronda));
            // Matching is by reference, so it relies on the round's template and the listed ones
            // being the same objects of _Entidad.dc; a round without a template selects nothing.
            int sel = ronda.plantilla == null ? -1 : lista.FindIndex(r => r.plantilla == ronda.plantilla);

            FListaRondas flr = new FListaRondas(_Entidad.dc, lista, sel);
            PGDialogoModal dialogo = new PGDialogoModal();
            dialogo.OnAceptar += new PGDialogoModal.Delegate_General(flr.Validar);
            // Validar runs on accept; on cancel, the round is left as it was.
            if (dialogo.Mostrar(Resources.Ronda, "", flr))
            {
                // A different template object marks the round as edited; choosing the same one
                // keeps the current flag.
                if (flr.ronda.plantilla != ronda.plantilla)
                    ronda.manual = true;
                ronda.plantilla = flr.ronda.plantilla;
                // Without a template, the percentage is cleared.
                ronda.porcentaje = ronda.plantilla == null ? null : flr.ronda.porcentaje;
                // Only the round grid is redrawn; the steps do not change.
                MostrarRondas();
            }
            dialogo.Dispose();
        }

        private void FRondas_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing with an unsaved download rolls the reader back and disconnects it.
            DevolverDescargaPendiente();
        }
        #endregion

        #region Descarga
        /// <summary>
        /// Reads every record of the reader into steps, in reading order, and splits them into
        /// rounds. The reader stays in its transaction until the download is saved.
        /// </summary>
        private void Descargar()
        {
            // A previous unsaved download is rolled back before a new connection replaces _Lector.
            DevolverDescargaPendiente();
            lbEstado.Text = Resources.Conectando;
            // Refresh shows the label before the blocking reader calls run.
            lbEstado.Refresh();
            _Lector = new GS120U();
            if (_Lector.Conectar() == null)
            {
                lbEstado.Text = Resources.LectorDesconectado;
                PGMessageBox.Error(Resources.NoSeHaPodidoConectarConElLectorDeRondas);
                return;
            }

            string contraseña = PedirContraseña();
            // A cancelled password dialog gives null, so the reader is disconnected without an
            // error message.
            if (contraseña == null || !_Lector.SetLogin(contraseña))
            {
                if (contraseña != null)
                    PGMessageBox.Error(Resources.LoginErróneo);
                Desconectar();
                return;
            }

            lbEstado.Text = Resources.Descargando;
            lbEstado.Refresh();
            // With no records, the session closes and the previous entity, steps and rounds stay
            // on screen.
            if (_Lector.GetNumRegistros() == 0)
            {
                PGMessageBox.Avisar(Resources.NoHayDescargasQueProcesar);
                _Lector.SetLogout();
                Desconectar();
                return;
            }

            // Must come before the reading loop, because LeerPaso looks codes up through this
            // entity's dc.
            _Entidad = new Entidad_RON_Descarga();
            _Pasos = new List<MockRON_Paso>();
            DateTime fecha;
            string codigo;
            // Reads until GetNextRegistro returns anything but 1; Orden starts at 1, so the first
            // record gets 1.
            while (_Lector.GetNextRegistro(out fecha, out codigo) == 1)
                _Pasos.Add(LeerPaso(fecha, codigo, _Pasos.Count + 1));
            // Set as soon as records are read, so any later exit rolls them back.
            _DescargaPendiente = true;

            // Each step after a card is the card holder's.
            PAC_Persona persona = null;
            foreach (MockRON_Paso paso in _Pasos)
            {
                if (paso.Tipo == (byte)TipoPaso.Tarjeta)
                    persona = paso.persona;
                // Steps before the first card get null; for example, tag, card A, tag, card B, tag
                // get null, A, A, B, B.
                paso.persona = persona;
            }

            _Rondas = DividirEnRondas(_Pasos);
            // Rounds from a fresh download have no stored rows yet, so a save inserts them all.
            _RondasBD.Clear();
            foreach (MockRON_Ronda ronda in _Rondas)
            {
                // The best template is assigned only when it scored above 0, so a round that
                // matched no checkpoint stays a free round.
                MockRON_Ronda mejor = Porcentajes(ronda).FirstOrDefault();
                if (mejor != null && mejor.porcentaje > 0)
                {
                    ronda.plantilla = mejor.plantilla;
                    ronda.porcentaje = mejor.porcentaje;
                }
            }
            Mostrar();
        }

        private string PedirContraseña()
        {
            GestorClase gestor = new GestorClase();
            gestor.Configuracion.Add(new GestorClase.CampoTexto("Contraseña", "Contraseña", "", false));

            PGDialogoModal dialogo = new PGDialogoModal();
            string contraseña = null;
            // A cancelled dialog leaves the result null.
            if (dialogo.Mostrar(Resources.Descargar, "", gestor))
                contraseña = gestor["Contraseña"].Valor as string;
            dialogo.Dispose();
            return contraseña;
        }

        private void Desconectar()
        {
            _Lector.Desconectar();
            lbEstado.Text = Resources.LectorDesconectado;
        }

        /// <summary>
        /// Records read and not saved stay on the reader.
        /// </summary>
        private void DevolverDescargaPendiente()
        {
            if (!_DescargaPendiente)
                return;
            // The rollback keeps the records on the reader, so the next download reads them again.
            _Lector.RollbackTransaction();
            Desconectar();
            _DescargaPendiente = false;
        }

        /// <summary>
        /// A person's card, a round tag, the tag of a known incidence, or an unknown code.
        /// </summary>
        private MockRON_Paso LeerPaso(DateTime fecha, string codigo, int orden)
        {
            BDDataContext dc = _Entidad.dc;
            // Starts as unknown; each match below overrides the type and returns early.
            MockRON_Paso paso = new MockRON_Paso() { Fecha = fecha, CodigoRFID = codigo, Orden = orden, Tipo = (byte)TipoPaso.Desconocido };

            // Cards are checked first, so a code that is both a card and a tag counts as a card.
            paso.persona = dc.PAC_Personas.FirstOrDefault(p => p.CodigoTarjeta == codigo);
            if (paso.persona != null)
            {
                paso.Tipo = (byte)TipoPaso.Tarjeta;
                return paso;
            }

            // The first resource of the two round tag types whose configured code equals the read
            // code is taken.
            paso.recurso = dc.REC_Recursos.Where(r => r.IDTipoRecurso == (int)TipoRecurso.RONEtiqueta || r.IDTipoRecurso == (int)TipoRecurso.RONBoton)
                .FirstOrDefault(r => (ExtensionBD.LeerConfiguracion(r) as Etiqueta_ControlRondas)?.CodigoRFID == codigo);
            if (paso.recurso != null)
            {
                paso.Tipo = (byte)TipoPaso.PasoDeRonda;
                return paso;
            }

            // A matching incidence tag counts only when an incidence row is linked to it;
            // otherwise the step stays unknown and has no resource.
            REC_Recurso etiqueta = dc.REC_Recursos.Where(r => r.IDTipoRecurso == -69)
                .FirstOrDefault(r => (ExtensionBD.LeerConfiguracion(r) as ConfiguracionRecursosXML.EtiquetaIncidencias_ControlRondas)?.CodigoRFID == codigo);
            RON_Incidencia incidencia = etiqueta == null ? null : dc.RON_Incidencias.FirstOrDefault(i => i.IDRecurso == etiqueta.ID);
            if (incidencia != null)
            {
                paso.Tipo = (byte)TipoPaso.Incidencia;
                paso.IDIncidencia = incidencia.ID;
                // The incidence name is saved in Observaciones and shown in the resource column.
                paso.DescripcionIncidencia = incidencia.Nombre;
            }
            return paso;
        }

        /// <summary>
        /// A round starts at each card and ends before the next one; steps before the first card
        /// make a round of their own, without person. Steps are 0-based positions here.
        /// </summary>
        private static List<MockRON_Ronda> DividirEnRondas(List<MockRON_Paso> pasos)
        {
            List<MockRON_Ronda> rondas = new List<MockRON_Ronda>();
            MockRON_Ronda ronda = null;
            for (int i = 0; i < pasos.Count; i++)
            {
                // For the types tag, card, tag, card, incidence, the rounds span positions 0 to 0
                // without a person, 1 to 2, and 3 to 4 with one incidence.
                if (ronda == null || pasos[i].Tipo == (byte)TipoPaso.Tarjeta)
                {
                    ronda = new MockRON_Ronda() { pasoInicial = i, fechaIni = pasos[i].Fecha, persona = pasos[i].persona };
                    rondas.Add(ronda);
                }
                ronda.pasoFinal = i;
                ronda.fechaFin = pasos[i].Fecha;
                if (pasos[i].Tipo == (byte)TipoPaso.Incidencia)
                    ronda.incidencias++;
            }
            return rondas;
        }

        /// <summary>
        /// Each template with the share of its checkpoints that the round's tag steps visited, as a
        /// whole percentage, best first.
        /// </summary>
        private List<MockRON_Ronda> Porcentajes(MockRON_Ronda ronda)
        {
            // Takes positions pasoInicial to pasoFinal inclusive; only tag steps that have a
            // resource count, and each resource counts once.
            HashSet<int> visitados = new HashSet<int>(_Pasos.Skip(ronda.pasoInicial).Take(ronda.pasoFinal - ronda.pasoInicial + 1)
                .Where(p => p.Tipo == (byte)TipoPaso.PasoDeRonda && p.recurso != null).Select(p => p.recurso.ID));
            List<MockRON_Ronda> lista = new List<MockRON_Ronda>();
            foreach (RON_Plantilla plantilla in _Entidad.dc.RON_Plantillas)
            {
                // A checkpoint repeated in a template counts once.
                List<int> marcas = plantilla.RON_MarcaPlantillas.Select(m => m.IDRecurso).Distinct().ToList();
                // Integer division truncates: 2 of 3 checkpoints visited gives 66, and a template
                // without checkpoints gives 0.
                int porcentaje = marcas.Count == 0 ? 0 : 100 * marcas.Count(visitados.Contains) / marcas.Count;
                lista.Add(new MockRON_Ronda() { plantilla = plantilla, porcentaje = porcentaje });
            }
            // OrderByDescending is stable, so templates with equal percentages keep the order of
            // dc.RON_Plantillas.
            return lista.OrderByDescending(r => r.porcentaje).ToList();
        }
        #endregion

        #region Descargas guardadas
        /// <summary>
        /// The loaded download's steps in their order and its rounds; each step takes the person of
        /// the round that holds it.
        /// </summary>
        private void CargarDescarga()
        {
            BDDataContext dc = _Entidad.dc;
            int id = _Entidad._descarga.ID;
            // Ordering by Orden makes list positions match the positions stored in the rounds;
            // persons and read codes are not among the stored fields, so CodigoRFID stays unset.
            _Pasos = dc.RON_Pasos.Where(p => p.IDDescarga == id).OrderBy(p => p.Orden).Select(p => new MockRON_Paso()
            {
                Tipo = p.Tipo,
                Fecha = p.Fecha,
                Orden = p.Orden,
                IDIncidencia = p.IDIncidencia,
                DescripcionIncidencia = p.Observaciones,
                recurso = dc.REC_Recursos.FirstOrDefault(r => r.ID == p.IDRecurso)
            }).ToList();

            _Rondas = new List<MockRON_Ronda>();
            _RondasBD.Clear();
            // Each round is mapped to its row, so a later save only updates the template, the
            // percentage and the edited flag.
            foreach (RON_Ronda rondaBD in dc.RON_Rondas.Where(r => r.IDDescarga == id).OrderBy(r => r.PasoInicial))
            {
                MockRON_Ronda ronda = new MockRON_Ronda()
                {
                    plantilla = dc.RON_Plantillas.FirstOrDefault(p => p.ID == rondaBD.IDPlantilla),
                    pasoInicial = rondaBD.PasoInicial,
                    pasoFinal = rondaBD.PasoFinal,
                    incidencias = rondaBD.Incidencias,
                    porcentaje = rondaBD.Porcentaje,
                    persona = dc.PAC_Personas.FirstOrDefault(p => p.ID == rondaBD.IDPersona),
                    manual = rondaBD.Manual,
                    fechaIni = rondaBD.FechaInicio,
                    fechaFin = rondaBD.FechaFin
                };
                _Rondas.Add(ronda);
                _RondasBD[ronda] = rondaBD;
                // Relies on the stored positions being the 0-based indexes that DividirEnRondas
                // wrote.
                foreach (MockRON_Paso paso in _Pasos.Skip(ronda.pasoInicial).Take(ronda.pasoFinal - ronda.pasoInicial + 1))
                    paso.persona = ronda.persona;
            }
            Mostrar();
        }
        #endregion

        #region Pantalla
        private void EscribirTextos()
        {
            _BDescargar.Values.Text = Resources.Descargar;
            lbEstado.Text = Resources.LectorDesconectado;
            Col_Fecha.HeaderText = Resources.Fecha;
            Col_TipoPaso.HeaderText = Resources.TipoDePaso;
            Col_Vigilante.HeaderText = Resources.Modulo_Ronda_Vigilante;
            Col_Recurso.HeaderText = Resources.Modulo_Ronda_Recurso;
            Col_Ronda.HeaderText = Resources.Ronda;
            Col_RondaVigilante.HeaderText = Resources.Vigilante;
            Col_FechaInicial.HeaderText = Resources.FechaInicial;
            Col_FechaFinal.HeaderText = Resources.FechaFinal;
            Col_Porcentaje.HeaderText = Resources.Porcentaje;
            Col_Incidencias.HeaderText = Resources.Incdencias;
            Col_Editada.HeaderText = Resources.Editada;
        }

        /// <summary>
        /// Any value outside 1 to 4 shows as unknown.
        /// </summary>
        private string NombreTipo(byte tipo)
        {
            switch ((TipoPaso)tipo)
            {
                case TipoPaso.Tarjeta: return Resources.Tarjeta;
                case TipoPaso.PasoDeRonda: return Resources.PasoDeRonda;
                case TipoPaso.Incidencia: return Resources.Incidencia;
                case TipoPaso.PasoManual: return Resources.PasoManual;
                default: return Resources.Desconocido;
            }
        }

        private void Mostrar()
        {
            _GridPasos.Rows.Clear();
            foreach (MockRON_Paso paso in _Pasos)
            {
                // Rows.Add(1) returns the index of the new row.
                DataGridViewRow fila = _GridPasos.Rows[_GridPasos.Rows.Add(1)];
                fila.Cells[Col_Fecha.Name].Value = paso.Fecha;
                fila.Cells[Col_TipoPaso.Name].Value = NombreTipo(paso.Tipo);
                fila.Cells[Col_Vigilante.Name].Value = paso.persona == null ? "" : paso.persona.NombreCompleto;
                // Shows the resource's serial number, otherwise the incidence name, otherwise the
                // read code.
                fila.Cells[Col_Recurso.Name].Value = paso.recurso != null ? paso.recurso.NSerie : paso.DescripcionIncidencia ?? paso.CodigoRFID;
                fila.Tag = paso;
            }
            MostrarRondas();
        }

        private void MostrarRondas()
        {
            _GridRondas.Rows.Clear();
            foreach (MockRON_Ronda ronda in _Rondas)
            {
                DataGridViewRow fila = _GridRondas.Rows[_GridRondas.Rows.Add(1)];
                // A round without a template is shown as a free round.
                fila.Cells[Col_Ronda.Name].Value = ronda.plantilla == null ? Resources.RondaLibre : ronda.plantilla.Nombre;
                fila.Cells[Col_RondaVigilante.Name].Value = ronda.persona == null ? "" : ronda.persona.NombreCompleto;
                fila.Cells[Col_FechaInicial.Name].Value = ronda.fechaIni;
                fila.Cells[Col_FechaFinal.Name].Value = ronda.fechaFin;
                fila.Cells[Col_Porcentaje.Name].Value = ronda.porcentaje;
                fila.Cells[Col_Incidencias.Name].Value = ronda.incidencias;
                fila.Cells[Col_Editada.Name].Value = ronda.manual;
                // _GridRondas_CellDoubleClick reads the round back from this Tag.
                fila.Tag = ronda;
            }
        }
        #endregion
    }
}
