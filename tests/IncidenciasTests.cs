/*
 * Exercises the incidents form against seeded data: the constructor stores two incidence kinds,
 * one download and four passes, and each test opens the form, runs a search through Buscar and
 * compares each grid row as text built by Fila. The first test edits a row through the modal
 * editor and checks that the change persists only after Guardar and a reopen. The second checks
 * the two date bounds and the open/processed filter one at a time.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BD;
using Modulo_ControlRondas.Apartado_Incidencias;
using PGNucleo;
using Xunit;

namespace Modulo_ControlRondas.Tests
{
    public class IncidenciasTests : Prueba
    {
        public IncidenciasTests()
        {
            var fuga = new RON_Incidencia { Nombre = "Fuga", Alerta = true, IDRecurso = 1 };
            var aviso = new RON_Incidencia { Nombre = "Aviso", Alerta = false, IDRecurso = 2 };
            var descarga = new RON_Descarga { Fecha = new DateTime(2024, 1, 31) };
            // The passes below copy fuga.ID and aviso.ID as plain values, so the incidences go in
            // an earlier Insertar call that gives them their IDs before the passes are built.
            Insertar(dc =>
            {
                dc.RON_Incidencias.InsertOnSubmit(fuga);
                dc.RON_Incidencias.InsertOnSubmit(aviso);
                dc.RON_Descargas.InsertOnSubmit(descarga);
            });
            Insertar(dc =>
            {
                // Of these four passes only the two Fuga ones reach the grid in the tests; the
                // Aviso pass and the type-2 pass without incidence never appear.
                dc.RON_Pasos.InsertOnSubmit(new RON_Paso { RON_Descarga = descarga, Tipo = 3, IDIncidencia = fuga.ID, Fecha = new DateTime(2024, 1, 10, 10, 0, 0), Observaciones = "Charco" });
                dc.RON_Pasos.InsertOnSubmit(new RON_Paso { RON_Descarga = descarga, Tipo = 3, IDIncidencia = fuga.ID, Fecha = new DateTime(2024, 1, 20, 10, 0, 0), Procesada = true, Comentario = "Secado" });
                dc.RON_Pasos.InsertOnSubmit(new RON_Paso { RON_Descarga = descarga, Tipo = 3, IDIncidencia = aviso.ID, Fecha = new DateTime(2024, 1, 12, 10, 0, 0) });
                dc.RON_Pasos.InsertOnSubmit(new RON_Paso { RON_Descarga = descarga, Tipo = 2, Fecha = new DateTime(2024, 1, 15, 10, 0, 0) });
            });
        }

        private static string[] Buscar(FIncidencias incidencias)
        {
            // Clicking the search button reloads the grid, so each call reflects the filters set
            // just before it.
            Buscar<Button>(incidencias, "kryptonButton1").PerformClick();
            return Buscar<DataGridView>(incidencias, "incidenciasDataGrid").Rows.Cast<DataGridViewRow>().Select(Fila).ToArray();
        }

        private static string Fila(DataGridViewRow fila)
        {
            // Dates print as dd/MM HH:mm, so day 10 at 10:00 gives "10/01 10:00"; a null cell
            // prints as an empty string, which is why a row without comment ends in "| ".
            return string.Join(" | ", fila.Cells.Cast<DataGridViewCell>().Select(c => c.Value is DateTime ? ((DateTime)c.Value).ToString("dd/MM HH:mm") : Convert.ToString(c.Value)));
        }

        [Fact]
        public void LaIncidenciaSeComentaYSeMarcaProcesada()
        {
            // Unfiltered, the grid shows date, incidence, observations, processed flag and comment
            // for each Fuga pass.
            var incidencias = Abrir<FIncidencias>();
            Assert.Equal(new[] { "10/01 10:00 | Fuga | Charco | False | ", "20/01 10:00 | Fuga |  | True | Secado" }, Buscar(incidencias));

            var grid = Buscar<DataGridView>(incidencias, "incidenciasDataGrid");
            // Selecting the row and pumping messages lets the form register the selection before
            // Editar acts on it.
            grid.Rows[0].Selected = true;
            Application.DoEvents();
            // The handler is registered before the click so it answers the editor dialog that
            // Editar opens; the comment box starts empty because the first pass has no Comentario.
            Modales.Responder(f =>
            {
                Assert.Equal("", Buscar<TextBox>(f, "ComentarioTB").Text);
                Buscar<TextBox>(f, "ComentarioTB").Text = "Avisado mantenimiento";
                Buscar<CheckBox>(f, "ProcesadoCB").Checked = true;
                Buscar<Button>(f, "guardar").PerformClick();
            });
            Pulsar(Buscar<PGControlPanelGestion>(incidencias, "pgControlPanelGestion1"), "Editar");
            Assert.Equal("10/01 10:00 | Fuga | Charco | True | Avisado mantenimiento", Fila(grid.Rows[0]));
            // The edit changes only the grid and marks the form as modified; the row is stored by
            // Guardar, which the reopen below proves.
            Assert.True(((PGIFormularioConfiguracion)incidencias).HayDatosModificados());

            Pulsar("Guardar");
            incidencias.Close();
            incidencias = Abrir<FIncidencias>();
            Assert.Equal(new[] { "10/01 10:00 | Fuga | Charco | True | Avisado mantenimiento", "20/01 10:00 | Fuga |  | True | Secado" }, Buscar(incidencias));
        }

        /// <summary>Each date bound when checked, and open, processed or all.</summary>
        [Fact]
        public void LaBusquedaFiltraPorFechasYEstado()
        {
            // Rows are compared by their first 11 characters, which hold the formatted date and
            // time.
            var incidencias = Abrir<FIncidencias>();
            var desde = Buscar<DateTimePicker>(incidencias, "fechaInicio");
            var hasta = Buscar<DateTimePicker>(incidencias, "fechaFinal");

            // A start bound at 18:00 on the 15th drops the pass of the 10th and keeps the one of
            // the 20th.
            desde.Value = new DateTime(2024, 1, 15, 18, 0, 0);
            desde.Checked = true;
            Assert.Equal(new[] { "20/01 10:00" }, Buscar(incidencias).Select(f => f.Substring(0, 11)));
            desde.Checked = false;
            // An end bound at 08:00 on the 10th still admits the 10:00 pass of that day, so the
            // end bound covers its whole date; the start bound is unchecked first so the two do
            // not combine.
            hasta.Value = new DateTime(2024, 1, 10, 8, 0, 0);
            hasta.Checked = true;
            Assert.Equal(new[] { "10/01 10:00" }, Buscar(incidencias).Select(f => f.Substring(0, 11)));
            hasta.Checked = false;

            // With no date bound, the open option keeps the unprocessed pass and the closed option
            // the processed one.
            Buscar<RadioButton>(incidencias, "abiertoRadioButton").Checked = true;
            Assert.Equal(new[] { "10/01 10:00" }, Buscar(incidencias).Select(f => f.Substring(0, 11)));
            Buscar<RadioButton>(incidencias, "cerradoRadioButton").Checked = true;
            Assert.Equal(new[] { "20/01 10:00" }, Buscar(incidencias).Select(f => f.Substring(0, 11)));
        }
    }
}
