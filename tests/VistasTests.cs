/*
 * Seeds one download with six steps and two rounds, one on a named two-mark template and one
 * manual round on an unnamed template. Each test then opens one of three report views of the
 * control-rounds module in the search window and checks its rows and filters. A test gets its view
 * by ID, may set a search field's control, and reads the grid rows as pipe-joined text through
 * Filas. The 10:00:59 start and the minute values are chosen so the expected minutes and
 * discrepancies can be traced by hand.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BD;
using Modulo_GestionRecursos;
using PGNucleo;
using PGNucleo.Clases.Areas.PGBuscador;
using Xunit;

namespace Modulo_ControlRondas.Tests
{
    /// <summary>The report views, run by the host's search window on the database.</summary>
    public class VistasTests : Prueba
    {
        public VistasTests()
        {
            bool deOtroTipo;
            var puerta = CreacionRecursos.CrearEtiquetaRondas("Puerta", "00000000A1", out deOtroTipo);
            var almacen = CreacionRecursos.CrearEtiquetaRondas("Almacén", "00000000A2", out deOtroTipo);
            var ana = new PAC_Persona { NombreCompleto = "Ana Pérez" };
            var ruta = new RON_Plantilla { Nombre = "Ruta 1", DuracionEstimada = 10 };
            ruta.RON_MarcaPlantillas.Add(new RON_MarcaPlantilla { REC_Recurso = puerta, Orden = 1, RetrasoEstimado = 4 });
            ruta.RON_MarcaPlantillas.Add(new RON_MarcaPlantilla { REC_Recurso = almacen, Orden = 2, RetrasoEstimado = 6 });
            // This template has no name, so the rounds view shows it as Libre and the details view
            // as Ronda libre.
            var sinNombre = new RON_Plantilla { DuracionEstimada = 8 };
            var descarga = new RON_Descarga { Fecha = new DateTime(2024, 1, 31, 12, 0, 0) };
            // The template, person and download go in a first batch so that their IDs are set
            // before the rounds below refer to them by ID.
            Insertar(dc =>
            {
                dc.PAC_Personas.InsertOnSubmit(ana);
                dc.RON_Plantillas.InsertOnSubmit(ruta);
                dc.RON_Plantillas.InsertOnSubmit(sinNombre);
                dc.RON_Descargas.InsertOnSubmit(descarga);
            });
            Insertar(dc =>
            {
                // Each tuple holds a step type, a time of day and a tag. The rounds below cover
                // these steps by zero-based position: 0–2 for Ruta 1 and 3–5 for the unnamed
                // template, which the details view shows as orders 1–3 and 4–6.
                var pasos = new[] { Tuple.Create(1, "10:00:59", (int?)null), Tuple.Create(2, "10:01:00", (int?)puerta.ID), Tuple.Create(2, "10:12:00", (int?)almacen.ID),
                    Tuple.Create(1, "11:00:00", (int?)null), Tuple.Create(5, "11:03:30", (int?)null), Tuple.Create(3, "11:05:00", (int?)null) };
                for (int i = 0; i < pasos.Length; i++)
                    dc.RON_Pasos.InsertOnSubmit(new RON_Paso { RON_Descarga = descarga, Orden = i + 1, Tipo = (byte)pasos[i].Item1, IDRecurso = pasos[i].Item3, Fecha = DateTime.Parse("2024-01-31 " + pasos[i].Item2) });
                // Minutos 11 against the estimate of 10 gives a discrepancy of 1 in the rounds
                // view.
                dc.RON_Rondas.InsertOnSubmit(new RON_Ronda { RON_Descarga = descarga, IDPlantilla = ruta.ID, IDPersona = ana.ID, PasoInicial = 0, PasoFinal = 2,
                    FechaInicio = DateTime.Parse("2024-01-31 10:00:59"), FechaFin = DateTime.Parse("2024-01-31 10:12:00"), Minutos = 11, Porcentaje = 100 });
                dc.RON_Rondas.InsertOnSubmit(new RON_Ronda { RON_Descarga = descarga, IDPlantilla = sinNombre.ID, IDPersona = ana.ID, PasoInicial = 3, PasoFinal = 5,
                    FechaInicio = DateTime.Parse("2024-01-31 11:00:00"), FechaFin = DateTime.Parse("2024-01-31 11:05:00"), Minutos = 5, Incidencias = 1, Porcentaje = 50, Manual = true });
            });
        }

        private FBuscador Vista(int id)
        {
            var vista = new Modulo_ControlRondas().VistasInforme.Single(v => v.ID == id);
            return (FBuscador)Contenedor.AbrirFormulario(new FBuscador(vista.ConfigBuscador, false) { Text = vista.Nombre });
        }

        private static T Campo<T>(FBuscador buscador, string campo) where T : PGCampoBusqueda
        {
            // The search fields sit in the window's private _Config and are read by reflection.
            // Single throws if no field, or more than one, matches the column name.
            return (T)((PGConfigBuscador)typeof(FBuscador).GetField("_Config", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(buscador))
                .CamposBusqueda.Single(c => c.Campo == campo);
        }

        /// <summary>The shown columns of each row found, as text.</summary>
        private static string[] Filas(FBuscador buscador, params string[] columnas)
        {
            buscador.Buscar();
            var grid = Buscar<DataGridView>(buscador, "Resultados");
            // The ID column is loaded into the grid but must stay hidden.
            Assert.False(grid.Columns["ID"].Visible);
            // Dates are cut to HH:mm:ss so rows compare without the day. A DBNull cell, such as a
            // step with no tag, becomes an empty string.
            return ((DataTable)grid.DataSource).Rows.Cast<DataRow>()
                .Select(f => string.Join("|", columnas.Select(c => f[c] is DateTime ? ((DateTime)f[c]).ToString("HH:mm:ss") : Convert.ToString(f[c])))).ToArray();
        }

        [Fact]
        public void RondasListaCadaRondaConSuPlantillaYDiscrepancia()
        {
            // The view returns the later round first. Its discrepancy is 5 - 8 = -3 for the free
            // round and 11 - 10 = 1 for Ruta 1.
            var rondas = Vista(20001);
            Assert.Equal(new[] { "11:00:00|Libre|5|8|-3|True|Ana Pérez", "10:00:59|Ruta 1|11|10|1|False|Ana Pérez" },
                Filas(rondas, "FechaInicio", "Ronda", "Minutos", "DuracionEstimada", "Discrepancia", "Manual", "Vigilante"));

            ((ComboBox)Campo<PGCampoBusqueda_SiNo>(rondas, "Manual").Control).SelectedItem = "No";
            Assert.Equal(new[] { "Ruta 1" }, Filas(rondas, "Ronda"));
            ((ComboBox)Campo<PGCampoBusqueda_SiNo>(rondas, "Manual").Control).SelectedItem = "";

            // The Manual filter was cleared above, so only the start-date filter applies here, and
            // it keeps just the 11:00 round.
            var inicio = Campo<PGCampoBusqueda_RangoFecha>(rondas, "FechaInicio");
            inicio.Desde.Value = DateTime.Parse("2024-01-31 10:30:00");
            inicio.Desde.Checked = true;
            Assert.Equal(new[] { "Libre" }, Filas(rondas, "Ronda"));
        }

        [Fact]
        public void PasosDaLasMarcasDeCadaPlantillaConSuNombreYCodigo()
        {
            var pasos = Vista(20002);
            // The view's row order isn't asserted, so the rows are sorted by the Orden column.
            Assert.Equal(new[] { "Ruta 1|Puerta|00000000A1|4|1", "Ruta 1|Almacén|00000000A2|6|2" },
                Filas(pasos, "NombreRonda", "Nombre", "Codigo", "RetrasoEstimado", "Orden").OrderBy(f => f.Last()));

            // The upper-case fragment still matches Almacén, so this filter matches part of the
            // name regardless of case.
            Campo<PGCampoBusqueda_Cadena>(pasos, "Nombre").Control.Text = "ALM";
            Assert.Equal(new[] { "Almacén" }, Filas(pasos, "Nombre"));
        }

        [Fact]
        public void DetallesDaLosPasosDeCadaRondaConSusMinutos()
        {
            var detalles = Vista(20003);
            // Minutos counts minute boundaries from the round's start. From 10:00:59, the step at
            // 10:01:00 gives 1 and the one at 10:12:00 gives 12, though only 11 min 1 s pass;
            // 11:03:30 gives 3. Types 1, 2, 3 and 5 show as Tarjeta, Paso de ronda, Incidencia and
            // Desconocido.
            Assert.Equal(new[]
            {
                "1|Tarjeta||0|Ruta 1", "2|Paso de ronda|Puerta|1|Ruta 1", "3|Paso de ronda|Almacén|12|Ruta 1",
                "4|Tarjeta||0|Ronda libre", "5|Desconocido||3|Ronda libre", "6|Incidencia||5|Ronda libre"
            }, Filas(detalles, "Orden", "TipoPaso", "NombrePaso", "Minutos", "NombreRonda").OrderBy(f => f));

            // Only the step at 12 minutes matches. The empty text set afterwards clears the
            // filter.
            Campo<PGCampoBusqueda_Numero>(detalles, "Minutos").Control.Text = "12";
            Assert.Equal(new[] { "Almacén" }, Filas(detalles, "NombrePaso"));
            Campo<PGCampoBusqueda_Numero>(detalles, "Minutos").Control.Text = "";

            ((ComboBox)Campo<PGCampoBusqueda_ComboBox>(detalles, "TipoPaso").Control).SelectedItem = "Tarjeta";
            // Type 1 steps are orders 1 and 4, the first step of each round.
            Assert.Equal(new[] { "1", "4" }, Filas(detalles, "Orden").OrderBy(f => f));
        }
    }
}
