/*
 * Edits a round template: its name and the ordered list of step resources, each with estimated
 * minutes. The constructor stores the template, the data context and the other templates. When the
 * management panel loads, the grid is filled from the template's marks, and each row is tagged
 * with a MockRON_MarcaPlantilla holding its resource and minutes. The panel buttons add rows (by
 * search or by card read), remove rows and move them. ValidaYGuarda runs Validar and, only on
 * success, writes the grid back into the template, renumbering Orden from 1 and summing minutes
 * into DuracionEstimada.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BD;
using PGNucleo;
using PGNucleo.Controles;
using PGNucleo.Clases.Areas.PGBuscador;

using Modulo_GestionRecursos;
using PAComun;
using PAComun.Clases.Recursos;
using PAComun.ConfiguracionRecursosXML;
using ComponentFactory.Krypton.Toolkit;
using Modulo_ControlRondas.Properties;

namespace Modulo_ControlRondas.Apartado_Configuracion {
    public class FListaBotones : KryptonForm {
        BDDataContext _DC;
        /// <summary>
        /// Template edited in place; the grid's contents reach it only through LeeDatosDeControles.
        /// </summary>
        RON_Plantilla plantilla;
        /// <summary>
        /// Templates checked for duplicate names and step sets; the entry that is the same object
        /// as plantilla is skipped.
        /// </summary>
        List<RON_Plantilla> listaPlantillas;

        private IContainer components;
        private PGControlPanelGestion _PGLectores;
        private PGDataGridEnPanel _GridAntenas;
        private Label label1;
        private TextBox tbNombre;
        private DataGridViewTextBoxColumn _GridAntenas_IDZona;
        private KryptonDataGridViewTextBoxColumn Col_Paso;
        private KryptonDataGridViewTextBoxColumn Col_Mins;

        /// <summary>
        /// ptl is taken by ref but never reassigned; only the object it points to is changed later.
        /// </summary>
        public FListaBotones(ref RON_Plantilla ptl, BDDataContext dc, List<RON_Plantilla> plantillas) {
            _DC = dc;
            InitializeComponent();
            plantilla = ptl;
            listaPlantillas = plantillas;
        }

        /// <summary>
        /// Rebuilds the grid from scratch, so rows appear in ascending Orden of the template's
        /// marks.
        /// </summary>
        void EscribeDatosEnControles() {
            _GridAntenas.Rows.Clear();
            tbNombre.Text = plantilla.Nombre;
            foreach (var marca in plantilla.RON_MarcaPlantillas
                .OrderBy(x => x.Orden)
            ) {
                // Rows.Add(1) returns the index of the new row, which InsertaBoton fills.
                var f = _GridAntenas.Rows.Add(1);
                InsertaBoton(f, Mock(marca));
            }
        }

        /// <summary>
        /// Row edits go into this copy, so the mark entity itself is not touched until the template
        /// is saved.
        /// </summary>
        private MockRON_MarcaPlantilla Mock(RON_MarcaPlantilla marca) {
            return new MockRON_MarcaPlantilla() {
                recurso = marca.REC_Recurso,
                minutos = marca.RetrasoEstimado
            };
        }
        /// <summary>
        /// Color.Empty restores the control's default back colour when the value is valid.
        /// </summary>
        Color Colour(bool err) {
            return !err ? Color.Empty : Color.Tomato;
        }

        /// <summary>
        /// Gathers every problem into one message and highlights each invalid cell, but reports
        /// each kind of row error only once. Returns false after showing the message if anything
        /// was found.
        /// </summary>
        public bool Validar(object sender) {
            _GridAntenas.ClearSelection();
            var strBuild = new System.Text.StringBuilder();
            // A name made only of whitespace counts as empty.
            bool err = string.IsNullOrEmpty(tbNombre.Text.Trim());
            if (err) {
                strBuild.AppendLine(Resources.ElNombreDeLaRutaNoPuedeDejarseVacío);
            }
            tbNombre.BackColor = Colour(err);
            
            bool paso_errored = false;
            bool value_errored = false;
            // Resource IDs of the grid rows, compared as a set with each other template's steps.
            var validIds = new HashSet<int>();
            if (_GridAntenas.Rows.Count == 0) {
                strBuild.AppendLine(Resources.LaRutaNoPuedeEstarVacía);
            }
            foreach (DataGridViewRow row in _GridAntenas.Rows) {
                var mock_row = row.Tag as MockRON_MarcaPlantilla;
                validIds.Add(mock_row.recurso.ID);
                var cpaso = row.Cells[Col_Paso.Name];
                err = string.IsNullOrEmpty(cpaso.Value.ToString().Trim());
                if (err && !paso_errored) {
                    paso_errored = true;
                    strBuild.AppendLine(Resources.LosNombresDeLosPuntosDePasoNoPuedenDejarseVacíos);
                }
                cpaso.Style.BackColor = Colour(err);
                var cmin = row.Cells[Col_Mins.Name];
                // A failed parse leaves r at 0, so text like "abc" is rejected just like 0 or -3,
                // while "5" passes.
                Int32.TryParse(cmin.Value.ToString(), out int r); err = r <= 0;
                if (err && !value_errored) {
                    value_errored = true;
                    strBuild.AppendLine(Resources.LosTiemposEntrePuntosDePasoDebenSerEnterosMayoresQueCero);
                }
                cmin.Style.BackColor = Colour(err);
            }

            bool name_dup = false;
            bool ruta_dup = false;
            // SetEquals ignores order, so steps {3,7} match another template's {7,3}.
            foreach (RON_Plantilla candidato in listaPlantillas) {
                if (plantilla == candidato) {
                    continue;
                }
                if (!ruta_dup) {
                    var candidatoIds = new HashSet<int>(candidato.RON_MarcaPlantillas.Select(x => x.IDRecurso));
                    if (candidatoIds.SetEquals(validIds)) {
                        strBuild.AppendLine(Resources.YaExisteUnaRutaConLosMismosPasos);
                        ruta_dup = true;
                    }
                }
                // Names are compared after trimming and are case-sensitive.
                if (!name_dup && candidato.Nombre.Trim() == tbNombre.Text.Trim()) {
                    strBuild.AppendLine(Resources.YaExisteUnaRutaConElMismoNombre);
                    name_dup = true;
                }
            }

            if (strBuild.Length > 0) {
                PGMessageBox.Error(strBuild.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes into the template only when validation passes, so LeeDatosDeControles can rely on
        /// parsable minutes.
        /// </summary>
        public bool ValidaYGuarda(object sender) {
            var valida = Validar(sender);
            if (valida)
                LeeDatosDeControles();
            return valida;
        }
        /// <summary>
        /// Replaces all marks with new ones in displayed row order. For example, rows of 5 and 10
        /// minutes become Orden 1 and 2, with DuracionEstimada 15.
        /// </summary>
        void LeeDatosDeControles() {
            plantilla.Nombre = tbNombre.Text;
            plantilla.RON_MarcaPlantillas.Clear();
            int i = 0;
            int totaltime = 0;
            foreach (DataGridViewRow row in _GridAntenas.Rows) {
                var mock_row = row.Tag as MockRON_MarcaPlantilla;
                i++;
                mock_row.minutos = int.Parse(row.Cells[Col_Mins.Name].Value.ToString());
                // Copies the Paso text back onto the shared resource's NSerie.
                mock_row.recurso.NSerie = row.Cells[Col_Paso.Name].Value.ToString();
                plantilla.RON_MarcaPlantillas.Add(Marca(mock_row, i));
                totaltime += mock_row.minutos;
            }
            plantilla.DuracionEstimada = totaltime;
        }
        private RON_MarcaPlantilla Marca(MockRON_MarcaPlantilla tag, int orden) {
            return new RON_MarcaPlantilla() {
                RetrasoEstimado = tag.minutos,
                REC_Recurso = tag.recurso,
                Orden = orden
            };
        }

        private void _PGLectores_Load(object sender, EventArgs e) {
            EscribeDatosEnControles();
            EnableGrid();
        }

        /// <summary>
        /// Opens the grid for editing, but only the minutes column; the step name stays read-only.
        /// Called after load and after each add.
        /// </summary>
        private void EnableGrid() {
            this._GridAntenas.ReadOnly = false;
            this.Col_Mins.ReadOnly = false;
            this.Col_Paso.ReadOnly = true;
        }

        /// <summary>
        /// Opens a modal search over label and button resources. Column 0 of each returned row is
        /// taken as the resource ID and looked up in the context; IDs that are not found are
        /// skipped.
        /// </summary>
        private void _PGLectores_BotonNuevoPulsado(object sender) {
            var buscadorRuta = PAComun.Buscadores.DeRecursos(new List<int>() {
                (int)TipoRecurso.RONEtiqueta,
                (int)TipoRecurso.RONBoton}
            );
            buscadorRuta.BuscarAlIniciar = true;
            var rows = PGBuscador.BuscarDataRowsModal(buscadorRuta);
            var etiqs = new List<REC_Recurso>();
            foreach (var row in rows) {
                var etiq = _DC.REC_Recursos.FirstOrDefault(x => x.ID == (int)row.ItemArray[0]);
                if (etiq != null) {
                    etiqs.Add(etiq);
                }
            }
            if (etiqs.Count > 0) {
                CreaBoton(etiqs);
            }
            EnableGrid();
        }

        /// <summary>
        /// Reads a code from a card dialog and reuses the label whose RFID code matches it.
        /// Otherwise it creates a new label. If creation reports an error, a message is shown and
        /// nothing is added.
        /// </summary>
        private void _PGLectores_BotonExtra1Pulsado(object sender) {
            string codigoLeido = null;
            var fLec = new FLeerTarjeta();
            if (fLec.ShowDialog() == DialogResult.OK) {
                codigoLeido = fLec.Codigo.Trim();
                var etiq0 = BuscaEtiqueta(codigoLeido);
                if (etiq0 == null) {
                    etiq0 = CreacionRecursos.CrearEtiquetaRondas(" ", codigoLeido, out bool err);
                    if (err) {
                        PGMessageBox.Error(Resources.ElBotónYaExisteYNoEsDeTipoEtiquetaDeRondas);
                        fLec.Dispose();
                        return;
                    }
                }
                var etiqs = new List<REC_Recurso>();
                etiqs.Add(etiq0);
                CreaBoton(etiqs);
            }
            fLec.Dispose();
            EnableGrid();
        }

        /// <summary>
        /// Skips resources already present and adds the rest with 0 minutes, which Validar rejects
        /// until edited. One duplicate out of one gives an error, a partial overlap gives a
        /// warning, and all duplicates out of several give an error. For example, 3 picked with 1
        /// duplicate adds 2 rows and warns.
        /// </summary>
        private void CreaBoton(IEnumerable<REC_Recurso> etiqs) {
            int ndupes = 0;
            foreach (REC_Recurso etiq in etiqs) {
                var dupe = CheckDupes(etiq);
                if (dupe) {
                    ndupes++;
                    continue;
                }
                var mock_marca = new MockRON_MarcaPlantilla();
                mock_marca.recurso = etiq;
                mock_marca.minutos = 0;
                InsertaBoton(_GridAntenas.Rows.Add(1), mock_marca);
            }
            var cuenta = etiqs.Count();
            if (ndupes == 1 && cuenta == 1) {
                PGMessageBox.Error(Resources.ElPasoYaExisteEnLaLista);
            } else if (ndupes > 0) {
                if (ndupes < cuenta) {
                    PGMessageBox.Avisar(Resources.AlgunosDeLosPasosYaExistenEnLaListaYHanSidoIgnorados);
                } else {
                    PGMessageBox.Error(Resources.LosPasosYaExistenEnLaLista);
                }
            }
        }

        /// <summary>
        /// Compares resources by reference against each row's tag.
        /// </summary>
        private bool CheckDupes(REC_Recurso etiq) {
            foreach (DataGridViewRow row in _GridAntenas.Rows) {
                if (((MockRON_MarcaPlantilla)row.Tag).recurso == etiq) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scans every rounds label and reads its configuration, returning the first whose RFID
        /// code matches exactly. Returns null if none matches.
        /// </summary>
        private REC_Recurso BuscaEtiqueta(string codigo) {
            foreach (var r in _DC.REC_Recursos.Where(x => x.IDTipoRecurso == (int)TipoRecurso.RONEtiqueta)) {
                var config = ExtensionBD.LeerConfiguracion(r) as Etiqueta_ControlRondas;
                if (config.CodigoRFID == codigo) {
                    return r;
                }
            }
            return null;
        }

        /// <summary>
        /// The tag set here is what Validar, LeeDatosDeControles and CheckDupes read back from each
        /// row.
        /// </summary>
        private void InsertaBoton(int fila, MockRON_MarcaPlantilla boton) {
            var row = _GridAntenas.Rows[fila];
            var etiq = boton.recurso;
            row.Cells[Col_Paso.Name].Value = etiq.NSerie;
            row.Cells[Col_Mins.Name].Value = boton.minutos;
            row.Tag = boton;
        }

        /// <summary>
        /// MultiSelect is off, so at most one row is selected and removed.
        /// </summary>
        private void _PGLectores_BotonEliminarPulsado(object sender) {
            var rows = _GridAntenas.SelectedRows;
            if (rows.Count == 0) {
                return;
            }
            _GridAntenas.Rows.Remove(rows[0]);
        }

        private void _PGLectores_BotonSubirPulsado(object sender) {
            MoveRow(true);
        }
        /// <summary>
        /// Swaps the selected row with its neighbour; moving the first row up or the last row down
        /// does nothing. For example, moving index 2 up reinserts it at 1.
        /// </summary>
        private void MoveRow(bool up) {
            var rows = _GridAntenas.SelectedRows;
            if (rows.Count == 0) {
                return;
            }
            var row = rows[0];
            int i = row.Index;
            int j = up ? i - 1 : i + 1;
            if (j >= 0 && j < _GridAntenas.Rows.Count) {
                _GridAntenas.Rows.Remove(row);
                _GridAntenas.Rows.Insert(j, row);
                // After the reinsert, index i holds the displaced neighbour, so the selection is
                // moved to the row at j.
                _GridAntenas.Rows[i].Selected = false;
                _GridAntenas.Rows[j].Selected = true;
            }
        }

        private void _PGLectores_BotonBajarPulsado(object sender) {
            MoveRow(false);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(FListaBotones));
            this._PGLectores = new PGControlPanelGestion();
            this._GridAntenas = new PGDataGridEnPanel();
            this._GridAntenas_IDZona = new DataGridViewTextBoxColumn();
            this.Col_Paso = new KryptonDataGridViewTextBoxColumn();
            this.Col_Mins = new KryptonDataGridViewTextBoxColumn();
            this.label1 = new Label();
            this.tbNombre = new TextBox();
            this._PGLectores.SuspendLayout();
            ((ISupportInitialize)this._GridAntenas).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this._PGLectores, "_PGLectores");
            this._PGLectores.BackColor = Color.Transparent;
            this._PGLectores.BotonBajarEnabled = false;
            this._PGLectores.BotonBajarVisible = true;
            this._PGLectores.BotonEditarEnabled = false;
            this._PGLectores.BotonEditarVisible = false;
            this._PGLectores.BotonEliminarEnabled = false;
            this._PGLectores.BotonEliminarVisible = true;
            this._PGLectores.BotonExtra1Enabled = true;
            this._PGLectores.BotonExtra1Imagen = (Image)resources.GetObject("_PGLectores.BotonExtra1Imagen");
            this._PGLectores.BotonExtra1Visible = true;
            this._PGLectores.BotonExtra2Enabled = true;
            this._PGLectores.BotonExtra2Imagen = (Image)resources.GetObject("_PGLectores.BotonExtra2Imagen");
            this._PGLectores.BotonExtra2Visible = false;
            this._PGLectores.BotonNuevoEnabled = true;
            this._PGLectores.BotonNuevoVisible = true;
            this._PGLectores.BotonSubirEnabled = false;
            this._PGLectores.BotonSubirVisible = true;
            this._PGLectores.Controls.Add(this._GridAntenas);
            this._PGLectores.Imagen = null;
            this._PGLectores.Name = "_PGLectores";
            this._PGLectores.SoloLectura = false;
            this._PGLectores.BotonNuevoPulsado += new PGControlPanelGestion.Delegate_BotonPulsado(this._PGLectores_BotonNuevoPulsado);
            this._PGLectores.BotonEliminarPulsado += new PGControlPanelGestion.Delegate_BotonPulsado(this._PGLectores_BotonEliminarPulsado);
            this._PGLectores.BotonSubirPulsado += new PGControlPanelGestion.Delegate_BotonPulsado(this._PGLectores_BotonSubirPulsado);
            this._PGLectores.BotonBajarPulsado += new PGControlPanelGestion.Delegate_BotonPulsado(this._PGLectores_BotonBajarPulsado);
            this._PGLectores.BotonExtra1Pulsado += new PGControlPanelGestion.Delegate_BotonPulsado(this._PGLectores_BotonExtra1Pulsado);
            this._PGLectores.Load += new EventHandler(this._PGLectores_Load);
            this._GridAntenas.AllowUserToAddRows = false;
            this._GridAntenas.AllowUserToDeleteRows = false;
            this._GridAntenas.AllowUserToResizeRows = false;
            this._GridAntenas.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this._GridAntenas.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this._GridAntenas.Columns.AddRange(new DataGridViewColumn[] {
                this._GridAntenas_IDZona,
                this.Col_Paso,
                this.Col_Mins});
            resources.ApplyResources(this._GridAntenas, "_GridAntenas");
            this._GridAntenas.EditMode = DataGridViewEditMode.EditOnEnter;
            this._GridAntenas.GridStyles.Style = DataGridViewStyle.Custom1;
            this._GridAntenas.GridStyles.StyleBackground = PaletteBackStyle.GridBackgroundCustom1;
            this._GridAntenas.GridStyles.StyleColumn = GridStyle.Custom1;
            this._GridAntenas.GridStyles.StyleDataCells = GridStyle.Custom1;
            this._GridAntenas.GridStyles.StyleRow = GridStyle.Custom1;
            this._GridAntenas.MultiSelect = false;
            this._GridAntenas.Name = "_GridAntenas";
            this._GridAntenas.ReadOnly = true;
            this._GridAntenas.RowHeadersVisible = false;
            this._GridAntenas.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._GridAntenas.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this._GridAntenas.SuspenderRepintado = false;
            resources.ApplyResources(this._GridAntenas_IDZona, "_GridAntenas_IDZona");
            this._GridAntenas_IDZona.Name = "_GridAntenas_IDZona";
            this._GridAntenas_IDZona.ReadOnly = true;
            this.Col_Paso.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Col_Paso.FillWeight = 30F;
            resources.ApplyResources(this.Col_Paso, "Col_Paso");
            this.Col_Paso.Name = "Col_Paso";
            this.Col_Paso.ReadOnly = true;
            this.Col_Paso.Resizable = DataGridViewTriState.True;
            this.Col_Mins.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Col_Mins.FillWeight = 30F;
            resources.ApplyResources(this.Col_Mins, "Col_Mins");
            this.Col_Mins.Name = "Col_Mins";
            this.Col_Mins.ReadOnly = true;
            this.Col_Mins.Resizable = DataGridViewTriState.True;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.tbNombre, "tbNombre");
            this.tbNombre.Name = "tbNombre";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tbNombre);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._PGLectores);
            this.Name = "FListaBotones";
            this._PGLectores.ResumeLayout(false);
            ((ISupportInitialize)this._GridAntenas).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Per-row holder of the resource and minutes, kept in DataGridViewRow.Tag.
    /// </summary>
    internal class MockRON_MarcaPlantilla {
        public REC_Recurso recurso;
        public int minutos;
    }
}
