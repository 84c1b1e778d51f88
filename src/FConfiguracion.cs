/*
 * Lets the user maintain two lists for rounds control, route templates and incidences, each shown
 * in a grid inside its own category panel, with all changes kept pending in one data context that
 * Guardar submits. Each grid row stores its entity in Tag, so the edit and delete handlers act on
 * the selected row's object. The fill methods rebuild rows from the context's tables and skip
 * entities marked as deleted in this window. Incidences are edited in a GestorClase dialog that
 * validates an RFID code and links the incidence to an existing or newly created tag resource.
 * Routes are edited through FListaBotones, and new or duplicated routes are submitted at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PGNucleo;
using BD;
using PAComun;
using PAComun.Clases.Recursos;
using Modulo_GestionRecursos;
using Modulo_ControlRondas.Apartado_Configuracion;
using System.Windows.Forms;
using System.Globalization;
using Modulo_ControlRondas.Properties;

namespace Modulo_ControlRondas
{
	public partial class FConfiguracion : PGVentanaConfiguracion, PGIFormularioConfiguracion
	{
		/// <summary>
		/// Data context holding every pending insert, delete and update of this window. Cargar
		/// replaces it with a new one, and HayDatosModificados and Guardar both read it.
		/// </summary>
		private BDDataContext _DC;
		/// <summary>
		/// Field set of the incidence dialog, kept in a field so Gc_BotonClick can write the code
		/// read from the card into it. Each VentanaGestionIncidencia call replaces it.
		/// </summary>
		private GestorClase gcIncidencia;
		/// <summary>
		/// Incidences marked for deletion here. The table still returns them until the delete is
		/// submitted, so RellenarListaIncidencias has to skip them.
		/// </summary>
		List<RON_Incidencia> inc_borradas = new List<RON_Incidencia>();
		/// <summary>
		/// Routes marked for deletion here, which RellenarListaRutas skips for the same reason.
		/// </summary>
		List<RON_Plantilla> rutas_borradas = new List<RON_Plantilla>();

		#region CONSTRUCTOR
		public FConfiguracion()
		{
			if (!InicializarComponentes)
				return;
		
			_DC = new BDDataContext();
			InitializeComponent();
		}
		#endregion

		#region INTERFAZ GESTORFORMULARIOCONFIGURACION
		public void CargarTrasDescartarCambiosOActualizar()
		{
		}

		public void Cargar()
		{
            // A new context is created so the lists are read again instead of from the entities
            // the previous context already held.
            _DC = new BDDataContext();
			EscribirDatosEnControles();
		}

		public void EscribirDatosEnControles()
		{
			RellenarListaIncidencias();
			RellenarListaRutas();
		}

		public void LeerDatosDeControles()
		{
		}

		public bool ValidarControles()
		{
			return true;
		}

		public void Guardar()
		{
			try
			{
				_DC.SubmitChanges();
			}
			catch
			{
				PGMessageBox.Avisar(Resources.ErrorGuardandoInformaciónEnLaBaseDeDatos);
			}
		}

		/// <summary>
		/// True as soon as the context holds at least one pending delete, insert or update of any
		/// entity type.
		/// </summary>
		public bool HayDatosModificados()
		{
			return _DC.GetChangeSet().Deletes.Count > 0 || _DC.GetChangeSet().Inserts.Count > 0 || _DC.GetChangeSet().Updates.Count > 0;
		}

		public void Validar()
		{

		}
		#endregion

		#region EVENTOS PANEL INCIDENCIAS
		/// <summary>
		/// The row stays selected while the dialog is open, so ValidaRFID skips it and the
		/// incidence may keep its own code. The row is rewritten in place only when the dialog
		/// returns a resource.
		/// </summary>
		private void _PGPanelIncidencias_BotonEditarPulsado(object sender)
		{
			if (_DGVListaIncidencias.SelectedRows.Count == 0)
				return;
			if (_DGVListaIncidencias.SelectedRows[0].Index < 0)
				return;
			// Se da el caso estupendo de que realmente va a actuar sobre un RON_Incidencia.
			DataGridViewRow dgv = _DGVListaIncidencias.SelectedRows[0];
			RON_Incidencia ri = dgv.Tag as RON_Incidencia;
			REC_Recurso r = VentanaGestionIncidencia(false, ri);
			if (r == null)
				return;
			ri.REC_Recurso = r;
			InsertarIncidenciaEnLista(_DGVListaIncidencias.SelectedRows[0].Index, ri);
		}

		/// <summary>
		/// Deletes without confirmation. The incidence is only marked for deletion and remembered
		/// in inc_borradas, so the next submit writes the delete and later refills leave it out.
		/// </summary>
		private void _PGPanelIncidencias_BotonEliminarPulsado(object sender)
		{
			if (_DGVListaIncidencias.SelectedRows.Count == 0)
				return;
			if (_DGVListaIncidencias.SelectedRows[0].Index < 0)
				return;
			// Se da el caso estupendo de que realmente va a actuar sobre un RON_Incidencia.
			DataGridViewRow dgv = _DGVListaIncidencias.SelectedRows[0];
			RON_Incidencia ri = dgv.Tag as RON_Incidencia;
			_DC.RON_Incidencias.DeleteOnSubmit(ri); // No me fío de los borrados en cascada.
			inc_borradas.Add(ri);

			// Only the deleted row leaves the grid: the context's table lacks the incidences not yet saved.
			_DGVListaIncidencias.Rows.Remove(dgv);
		}

		private void _PGPanelIncidencias_BotonNuevoPulsado(object sender)
		{
			// No row is the edited one, so ValidaRFID checks the code against every listed incidence.
			_DGVListaIncidencias.ClearSelection();
			RON_Incidencia ri = new RON_Incidencia();
			REC_Recurso r = VentanaGestionIncidencia(true, ri);
			if (r == null)
				return;

			ri.REC_Recurso = r;
			int pos = _DGVListaIncidencias.Rows.Add(1);
			InsertarIncidenciaEnLista(pos, ri);
			// InsertOnSubmit runs only after an accepted dialog, so a cancelled new incidence
			// leaves nothing pending.
			_DC.RON_Incidencias.InsertOnSubmit(ri);
		}

		private void RellenarListaIncidencias()
		{
			_DGVListaIncidencias.Rows.Clear();
			foreach (RON_Incidencia ri in _DC.RON_Incidencias)
			{
				if (inc_borradas.Contains(ri))
					continue;
				int pos = _DGVListaIncidencias.Rows.Add(1);
				InsertarIncidenciaEnLista(pos, ri);
			}
		}

		/// <summary>
		/// Fills the existing row at pos and stores the entity in its Tag, which the edit and
		/// delete handlers and ValidaRFID read back.
		/// </summary>
		private void InsertarIncidenciaEnLista(int pos, RON_Incidencia incidencia)
		{
			DataGridViewRow dgvr = _DGVListaIncidencias.Rows[pos];
			dgvr.Tag = incidencia;

			PGTextoCompuesto ptr = new PGTextoCompuesto();
			ptr.Titulo = incidencia.Nombre;
			ptr.Descripcion = incidencia.Descripcion ?? "";
			dgvr.Cells[Col_Incidencia.Name].Value = ptr;
			dgvr.Cells[Col_Alerta.Name].Value = incidencia.Alerta;


			string codigo = "";
			// Any exception while reading the resource's configuration, such as a cast failure
			// when it is of another type, leaves the code cell empty instead of stopping the fill.
			try
			{
				ConfiguracionRecursosXML.EtiquetaIncidencias_ControlRondas d = (ConfiguracionRecursosXML.EtiquetaIncidencias_ControlRondas)ExtensionBD.LeerConfiguracion(incidencia.REC_Recurso);
				codigo = d.CodigoRFID;
			}
			catch { }

			dgvr.Cells[Col_Tag.Name].Value = codigo;
		}

		/// <summary>
		/// Returns the tag resource to link to the incidence. It returns null when the dialog is
		/// cancelled or when creation reports a deleted resource.
		/// </summary>
		REC_Recurso VentanaGestionIncidencia(bool esNuevo, RON_Incidencia incidencia)
		{
			string titulo = Resources.EditarIncidenciaDeControlDeRondas;
			if (esNuevo)
				titulo = Resources.NuevaIncidenciaDeControlDeRondas;

			gcIncidencia = new GestorClase();
			gcIncidencia.OrigenDatos = new GestorClase.OrigenDatos_Objeto(incidencia.GetType(), incidencia);
			gcIncidencia.RegenerarConfiguracionDefecto();
			gcIncidencia["ID"].Visible = false;
			gcIncidencia["IDRecurso"].Visible = false;

			//Botón leer etiqueta
			GestorClase.CampoBoton cBoton = new GestorClase.CampoBoton(Resources.BotónIncidencia);
			cBoton.Nombre = "Boton";
			cBoton.EnOrigenDatos = false;
			cBoton.TextoAyuda = cBoton.TextoBoton = Resources.PulseParaSeleccionarElBotón;
			gcIncidencia.BotonClick += new GestorClase.Delegate_BotonClick(Gc_BotonClick);
			gcIncidencia.Configuracion.Add(cBoton);

			GestorClase.CampoTexto cTextoRFID = new GestorClase.CampoTexto(Resources.CódigoRFID, "CodigoRFID", Resources.CódigoDelBotón, false);
			cTextoRFID.Obligatorio = true;
			gcIncidencia.Configuracion.Add(cTextoRFID);

			// When editing, the code field starts with the code stored in the current resource's
			// configuration.
			if (!esNuevo)
				gcIncidencia["CodigoRFID"].Valor = ((ConfiguracionRecursosXML.EtiquetaIncidencias_ControlRondas)ExtensionBD.LeerConfiguracion(incidencia.REC_Recurso)).CodigoRFID;

			PGDialogoModal pgDialogoModal = new PGDialogoModal();
			pgDialogoModal.OnAceptar += new PGDialogoModal.Delegate_General(ValidaRFID);
			bool res = pgDialogoModal.Mostrar(titulo, "", gcIncidencia); // El mostrar ya valida y te deja avisar al usuario.

			REC_Recurso r = null;
			if (res)
			{
				gcIncidencia.LeerDatosDeControles();
				string codigo = gcIncidencia["CodigoRFID"].Valor as string;

				// A resource already carrying this code is reused, and a new tag resource is
				// created only when none matches.
				r = BuscaIncidencia(codigo);

				if (r == null)
				{
					bool estabaBorrada;
					r = CreacionRecursos.CrearEtiquetaIncidencia(gcIncidencia["Nombre"].Valor as string, codigo, out estabaBorrada);
					if (estabaBorrada) // Esto no debería popasar nunca dada la comprobación de antes pero vaya, costumbre.
					{
						PGMessageBox.Error("Ya existe un paso de ronda con este código");
						r = null;
					}
				}
			}
			pgDialogoModal.Dispose();
			return r;
		}

		/// <summary>
		/// Scans every resource whose IDTipoRecurso is -69, reading each one's configuration, and
		/// returns the first whose CodigoRFID equals codigo, or null.
		/// </summary>
		REC_Recurso BuscaIncidencia(string codigo)
		{
			foreach (REC_Recurso r in _DC.REC_Recursos.Where(x => x.IDTipoRecurso == -69))
			{
				if ((ExtensionBD.LeerConfiguracion(r) as ConfiguracionRecursosXML.EtiquetaIncidencias_ControlRondas).CodigoRFID == codigo)
					return r;
			}
			return null;
		}

		/// <summary>
		/// Validation runs even when the reader is cancelled, so the code field's error mark
		/// matches its current value. Its result is ignored here.
		/// </summary>
		private void Gc_BotonClick(object sender, GestorClase.CampoBoton campo, EventArgs e)
		{
			FLeerTarjeta f = new FLeerTarjeta();
			if (f.ShowDialog() == DialogResult.OK)
				gcIncidencia["CodigoRFID"].Valor = f.Codigo.Trim();

			ValidaRFID(sender as GestorClase);
			f.Dispose();
		}

		/// <summary>
		/// OnAceptar handler: takes the GestorClase shown in the dialog and hands its validation
		/// result back to the dialog.
		/// </summary>
		bool ValidaRFID(object sender)
		{
			GestorClase gc = (sender as PGDialogoModal).Control as GestorClase;
			return ValidaRFID(gc);
		}
		/// <summary>
		/// Checks run in this order: format, duplicates among listed incidences, a clash with a -70
		/// resource, then the dialog's own field rules. The first failure sets the code field's
		/// error text and returns false.
		/// </summary>
		bool ValidaRFID(GestorClase gc)
		{
			gc["CodigoRFID"].Error = "";
			string codigo = gc["CodigoRFID"].Valor as string;
			long num;
			// The code must be exactly 10 characters and parse as hexadecimal. For example,
			// 00A1B2C3D4 passes, A1B2C3 fails on length and 00A1B2C3DZ fails to parse. A null code
			// fails in TryParse before Length is read.
			if (!long.TryParse(codigo, NumberStyles.HexNumber, null, out num) || codigo.Length != 10)
			{
				gc["CodigoRFID"].Error = Resources.ElCódigoRFIDNoEsCorrecto;
				return false;
			}
			// The selected row is the incidence under edit and is left out. Rows come from the
			// grid, so incidences deleted here no longer block a code, while unsaved new ones do.
			var filas = _DGVListaIncidencias.SelectedRows;
			DataGridViewRow check = null;
			if (filas.Count > 0)
				check = filas[0];
			foreach (DataGridViewRow dgv in _DGVListaIncidencias.Rows)
			{
				if (dgv != check)
				{
					REC_Recurso r = (dgv.Tag as RON_Incidencia).REC_Recurso;
					if (r != null)
					{
						ConfiguracionRecursosXML.EtiquetaIncidencias_ControlRondas d = ExtensionBD.LeerConfiguracion(r) as ConfiguracionRecursosXML.EtiquetaIncidencias_ControlRondas;
						if (d != null && d.CodigoRFID == codigo)
						{
							gc["CodigoRFID"].Error = Resources.YaExisteUnaIncidenciaConEsteCódigoRFID;
							return false;
						}
					}
				}
			}
			// The code is also refused when it equals the Descripcion of any resource with
			// IDTipoRecurso -70.
			if (CheckCodigo(-70, codigo))
			{
				gc["CodigoRFID"].Error = Resources.EsteRecursoEstáDadoDeAltaComoEtiquetaDePasoDeRonda;
				return false;
			}

			// No me fío de que la comprobación de la RFID se haga en un solo sitio así que nos quedamos la existente.
			return (gc.ValidarCampos());
		}

		/// <summary>
		/// Counts, through a query on the context, the resources of the given type whose
		/// Descripcion equals the code.
		/// </summary>
		private bool CheckCodigo(int tipo, string codigo)
		{
			return _DC.REC_Recursos.Count(x => x.IDTipoRecurso == tipo && x.Descripcion == codigo) > 0;
		}

		/// <summary>
		/// Each time the panel loads, the deleted list is emptied before the grid is refilled.
		/// </summary>
		private void _PGPanelIncidencias_Load(object sender, EventArgs e)
		{
			inc_borradas.Clear();
			RellenarListaIncidencias();
		}
        #endregion

        #region EVENTOS PANEL RUTAS
        /// <summary>
        /// The route is edited through the dialog and, on acceptance, only its row is redrawn.
        /// Unlike a new route, an edit is not submitted here.
        /// </summary>
        private void _PGPanelRutas_BotonEditarPulsado(object sender)
        {
            if (_DGVRutas.SelectedRows.Count == 0)
                return;
            if (_DGVRutas.SelectedRows[0].Index < 0)
                return;
            DataGridViewRow dgv = _DGVRutas.SelectedRows[0];
            RON_Plantilla ruta = dgv.Tag as RON_Plantilla;
            var res = VentanaGestionRutas(false, ruta);
            if (res)
                InsertarRutaEnLista(_DGVRutas.SelectedRows[0].Index, ruta);
        }

        /// <summary>
        /// Asks for confirmation and attaches the route if the context does not track it. It then
        /// marks the route's steps and the route itself for deletion, and refills the grid.
        /// </summary>
        private void _PGPanelRutas_BotonEliminarPulsado(object sender)
        {
            if (_DGVRutas.SelectedRows.Count == 0)
                return;
            if (_DGVRutas.SelectedRows[0].Index < 0)
                return;
            // Se da el caso estupendo de que realmente va a actuar sobre un RON_Plantilla.
            DataGridViewRow dgv = _DGVRutas.SelectedRows[0];
            RON_Plantilla ruta = dgv.Tag as RON_Plantilla;
            if (!PGMessageBox.Preguntar("Está seguro de que desea eliminar la ruta seleccionada?"))
                return;
            if (!_DC.IsAttached(ruta))
                _DC.RON_Plantillas.Attach(ruta);
            _DC.RON_MarcaPlantillas.DeleteAllOnSubmit(ruta.RON_MarcaPlantillas);
            _DC.RON_Plantillas.DeleteOnSubmit(ruta);// No me fío de los borrados en cascada.
            rutas_borradas.Add(ruta);
            RellenarListaRutas();
        }

        private void _PGPanelRutas_BotonNuevoPulsado(object sender)
        {
            RON_Plantilla ruta = new RON_Plantilla();
            CreaRuta(ruta);
        }

        private void CreaRuta(RON_Plantilla ruta)
        {
            if (VentanaGestionRutas(true, ruta))
            {
                int pos = _DGVRutas.Rows.Add(1);
                InsertarRutaEnLista(pos, ruta);
                _DC.RON_Plantillas.InsertOnSubmit(ruta);
                // Unlike incidences, a new or duplicated route is written to the database at once,
                // with whatever else is pending, through Guardar: a failed submit is a warning.
                Guardar();
            }
            else
                // A cancelled route left nothing pending; the other pending changes stay.
                RellenarListaRutas();
        }

        /// <summary>
        /// Lists one row per route in the table, skipping those in rutas_borradas. Routes from
        /// CreaRuta have already been submitted, so they appear here if that save succeeded.
        /// </summary>
        private void RellenarListaRutas()
        {
            _DGVRutas.Rows.Clear();
            foreach (RON_Plantilla ruta in _DC.RON_Plantillas)
            {
                if (rutas_borradas.Contains(ruta))
                    continue;
                int pos = _DGVRutas.Rows.Add(1);
                InsertarRutaEnLista(pos, ruta);
            }
        }

        private void InsertarRutaEnLista(int pos, RON_Plantilla ruta)
        {
            DataGridViewRow dgvr = _DGVRutas.Rows[pos];
            dgvr.Tag = ruta;

            PGTextoCompuesto ptr = new PGTextoCompuesto();
            int num_pasos = ruta.RON_MarcaPlantillas.Count;
            // The title shows the step count and the estimated duration as format arguments 0 and
            // 1.
            ptr.Titulo = String.Format(Resources.Pasos0DuraciónEstimada1Minutos, num_pasos, ruta.DuracionEstimada);
            StringBuilder sb = new StringBuilder();
            StringBuilder sbToolTip = new StringBuilder();
            sb.Append(Resources.Pasos).Append(": ");
            // Steps are listed by Orden. Each adds its NSerie and a separator to the description,
            // and a line such as P1 (5 min.) to the tooltip.
            foreach (RON_MarcaPlantilla rmp in ruta.RON_MarcaPlantillas.OrderBy(x => x.Orden))
            {
                string nombre = rmp.REC_Recurso.NSerie;
                sb.Append(nombre).Append("; ");
                sbToolTip.Append(nombre).Append(" (").Append(rmp.RetrasoEstimado).AppendLine(" min.)");
            }
            // Removes the last two characters: with steps P1 and P2 the text ends in "P1; P2; "
            // and becomes "P1; P2". With no steps the text is the label plus ": ", which shrinks
            // to the bare label.
            if (sb.Length > 2)
                sb.Remove(sb.Length - 2, 2);
            ptr.Descripcion = sb.ToString();
            dgvr.Cells[Col_Resumen.Name].Value = ptr;
            dgvr.Cells[Col_Resumen.Name].ToolTipText = sbToolTip.ToString();
            dgvr.Cells[Col_Nombre.Name].Value = ruta.Nombre.Trim();
       }

        /// <summary>
        /// Returns whether the dialog was accepted, with OnAceptar running
        /// FListaBotones.ValidaYGuarda. FListaBotones gets the context and every route in the grid,
        /// the edited one included. The ref reaches only this method's parameter, so the caller's
        /// variable keeps the object it passed.
        /// </summary>
        bool VentanaGestionRutas(bool esNuevo, RON_Plantilla ruta)
        {
            string titulo = Resources.EditarRutaDeControlDeRondas;
            if (esNuevo)
                titulo = Resources.NuevaRutaDeControlDeRondas;

            PGDialogoModal pgDialogoModal = new PGDialogoModal();
            List<RON_Plantilla> rutasExistentes = new List<RON_Plantilla>();
            foreach (DataGridViewRow dgvr in _DGVRutas.Rows)
                rutasExistentes.Add(dgvr.Tag as RON_Plantilla);
            FListaBotones flb = new FListaBotones(ref ruta, _DC, rutasExistentes);
            pgDialogoModal.OnAceptar += new PGDialogoModal.Delegate_General(flb.ValidaYGuarda);
            var res = pgDialogoModal.Mostrar(titulo, "", flb);
            pgDialogoModal.Dispose();
            return res;
        }

        /// <summary>
        /// Duplicates the selected route as a new template named after it plus a suffix. Each
        /// original step is copied with the same resource, order and estimated delay, and CreaRuta
        /// then opens the copy as a new route.
        /// </summary>
        private void _PGPanelRutas_BotonExtra1Pulsado(object sender)
        {
            var dgv = _DGVRutas.SelectedRows;
            if (dgv.Count == 0)
                return;
            RON_Plantilla ruta = dgv[0].Tag as RON_Plantilla;
            RON_Plantilla d = new RON_Plantilla();
            d.Nombre = ruta.Nombre.Trim() + Resources.Copia;
            foreach (RON_MarcaPlantilla rp in ruta.RON_MarcaPlantillas)
            {
                RON_MarcaPlantilla rm = new RON_MarcaPlantilla();
                rm.RON_Plantilla = d;                       // Creo que así se guarda un nuevo RON_MarcaPlantilla también.
                rm.REC_Recurso = rp.REC_Recurso;
                rm.Orden = rp.Orden;
                rm.RetrasoEstimado = rp.RetrasoEstimado;
                d.RON_MarcaPlantillas.Add(rm);
            }
            CreaRuta(d);
        }
        #endregion
    }
}
