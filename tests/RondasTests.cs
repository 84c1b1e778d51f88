/*
 * Tests the rounds form and the reader driver with a simulated GS120U reader fed from a temporary
 * file of records, each a timestamp and a tag code. The constructor stores two people with cards,
 * three checkpoint tags, an incident tag and two templates sharing the Almacén checkpoint. Each
 * form test writes records, opens FRondas, downloads with a password through Descargar, reads both
 * grids with Filas, then saves or declines and checks the database and what remains in the record
 * file. The last test drives the GS120U class directly, first against the simulated reader and
 * then against a silent pseudo-terminal pair.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BD;
using LectorGS120U;
using Modulo_GestionRecursos;
using PGNucleo;
using Xunit;

namespace Modulo_ControlRondas.Tests
{
    public class RondasTests : Prueba
    {
        /// <summary>
        /// Records the simulated reader still holds; after a saved download the file is empty,
        /// after a declined one it keeps every line.
        /// </summary>
        private readonly string _Registros = Path.GetTempFileName();
        /// <summary>
        /// A card code in the records marks where that person's round starts.
        /// </summary>
        private readonly PAC_Persona _Ana = new PAC_Persona { NombreCompleto = "Ana Pérez", CodigoTarjeta = "00000000C1" };
        private readonly PAC_Persona _Luis = new PAC_Persona { NombreCompleto = "Luis Gil", CodigoTarjeta = "00000000C2" };
        private readonly REC_Recurso _A1, _A2, _A3;
        private readonly RON_Incidencia _Fuga = new RON_Incidencia { Nombre = "Fuga", Alerta = true };
        /// <summary>
        /// Ruta 1 is Puerta then Almacén, Ruta 2 is Almacén then Garaje.
        /// </summary>
        private readonly RON_Plantilla _T1, _T2;

        public RondasTests()
        {
            // The out flag from the creation helpers is not checked.
            bool deOtroTipo;
            _A1 = CreacionRecursos.CrearEtiquetaRondas("Puerta", "00000000A1", out deOtroTipo);
            _A2 = CreacionRecursos.CrearEtiquetaRondas("Almacén", "00000000A2", out deOtroTipo);
            _A3 = CreacionRecursos.CrearEtiquetaRondas("Garaje", "00000000A3", out deOtroTipo);
            // The incident tag is bound to the Fuga incidence, so reading B1 yields an incident
            // pass.
            _Fuga.REC_Recurso = CreacionRecursos.CrearEtiquetaIncidencia("Fuga", "00000000B1", out deOtroTipo);
            _T1 = Plantilla("Ruta 1", _A1, _A2);
            _T2 = Plantilla("Ruta 2", _A2, _A3);
            Insertar(dc =>
            {
                dc.PAC_Personas.InsertOnSubmit(_Ana);
                dc.PAC_Personas.InsertOnSubmit(_Luis);
                dc.RON_Incidencias.InsertOnSubmit(_Fuga);
                dc.RON_Plantillas.InsertOnSubmit(_T1);
                dc.RON_Plantillas.InsertOnSubmit(_T2);
            });
        }

        private static RON_Plantilla Plantilla(string nombre, params REC_Recurso[] marcas)
        {
            // Checkpoints get Orden from 1 in the order given, each with an estimated delay of 5,
            // and the template an estimated duration of 10.
            var plantilla = new RON_Plantilla { Nombre = nombre, DuracionEstimada = 10 };
            for (int i = 0; i < marcas.Length; i++)
                plantilla.RON_MarcaPlantillas.Add(new RON_MarcaPlantilla { REC_Recurso = marcas[i], Orden = i + 1, RetrasoEstimado = 5 });
            return plantilla;
        }

        private LectorSimulado Lector(params string[] registros)
        {
            // The file is rewritten before each reader starts; 1234 is the password that Descargar
            // sends by default and that SetLogin accepts.
            File.WriteAllLines(_Registros, registros);
            var lector = new LectorSimulado(_Registros, "1234", 9);
            lector.Iniciar();
            return lector;
        }

        private static void Descargar(FRondas rondas, string contraseña = "1234")
        {
            // The handler answers the password dialog that the download button opens, so it is
            // registered before the click.
            Modales.Responder(d => { ((GestorClase)((PGDialogoModal)d).Control)["Contraseña"].Valor = contraseña; Aceptar(d); });
            Buscar<Button>(rondas, "_BDescargar").PerformClick();
        }

        private static List<string[]> Filas(Form formulario, string grid)
        {
            return Buscar<DataGridView>(formulario, grid).Rows.Cast<DataGridViewRow>()
                .Select(f => f.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray()).ToList();
        }

        private static void DobleClic(DataGridView grid, int fila)
        {
            // OnCellDoubleClick is protected, so reflection raises the grid's CellDoubleClick for
            // column 0 of the row without mouse input.
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, fila) });
        }

        [Fact]
        public void DescargaElLectorEnPasosYRondasYLaGuarda()
        {
            // The card C1 starts Ana's round, A1 and A2 are its checkpoints, B1 is an incident and
            // FF matches no tag.
            using (Lector("2024-01-31 10:00:00 00000000C1", "2024-01-31 10:05:00 00000000A1", "2024-01-31 10:07:00 00000000B1",
                "2024-01-31 10:12:30 00000000A2", "2024-01-31 10:13:10 00000000FF"))
            {
                var rondas = Abrir<FRondas>();
                Descargar(rondas);

                // Column 1 holds the pass type and column 3 the tag's name, or the raw code when
                // no tag matches.
                Assert.Equal(new[] { "Tarjeta", "Paso de ronda", "Incidencia", "Paso de ronda", "Desconocido" }, Filas(rondas, "_GridPasos").Select(f => f[1]));
                Assert.Equal(new[] { "00000000C1", "Puerta", "Fuga", "Almacén", "00000000FF" }, Filas(rondas, "_GridPasos").Select(f => f[3]));
                // Columns 2 and 3 are left out; both Ruta 1 checkpoints were read, giving 100,
                // with one incident and not manual.
                Assert.Equal(new[] { "Ruta 1", "Ana Pérez", "100", "1", "False" }, Filas(rondas, "_GridRondas").Single().Where((c, i) => i != 2 && i != 3));

                Pulsar("Guardar");
            }

            using (var dc = new BDDataContext())
            {
                var descarga = dc.RON_Descargas.Single();
                var pasos = dc.RON_Pasos.OrderBy(p => p.Orden).ToList();
                Assert.All(pasos, p => Assert.Equal(descarga.ID, p.IDDescarga));
                // Stored types follow the grid: card 1, checkpoint 2, incident 3, unknown 5; Orden
                // counts from 1.
                Assert.Equal(new byte[] { 1, 2, 3, 2, 5 }, pasos.Select(p => p.Tipo));
                Assert.Equal(new int?[] { 1, 2, 3, 4, 5 }, pasos.Select(p => p.Orden));
                Assert.Equal(new int?[] { null, _A1.ID, null, _A2.ID, null }, pasos.Select(p => p.IDRecurso));
                Assert.Equal(new int?[] { null, null, _Fuga.ID, null, null }, pasos.Select(p => p.IDIncidencia));
                // An incident pass stores the incidence name as its observations.
                Assert.Equal("Fuga", pasos[2].Observaciones);
                Assert.All(pasos, p => Assert.False(p.Procesada));

                var ronda = dc.RON_Rondas.Single();
                // PasoInicial and PasoFinal are zero-based positions 0 and 4 of the first and last
                // pass, against Orden 1 and 5; 10:00:00 to 10:13:10 is 13 minutes 10 seconds,
                // stored as 13.
                Assert.Equal(new object[] { _T1.ID, _Ana.ID, 0, 4, 13, 1, 100, false },
                    new object[] { ronda.IDPlantilla, ronda.IDPersona, ronda.PasoInicial, ronda.PasoFinal, ronda.Minutos, ronda.Incidencias, ronda.Porcentaje, ronda.Manual });
                Assert.Equal(new DateTime(2024, 1, 31, 10, 0, 0), ronda.FechaInicio);
                // The round ends at the unknown FF record, the last one downloaded.
                Assert.Equal(new DateTime(2024, 1, 31, 10, 13, 10), ronda.FechaFin);
            }
            // Saving commits the reader's records, leaving the file empty.
            Assert.Equal("", File.ReadAllText(_Registros).Trim());
        }

        /// <summary>
        /// Steps before the first card make a round without person; each card starts a round; each
        /// round takes its best template, or none when no checkpoint of any was visited.
        /// </summary>
        [Fact]
        public void DivideLasRondasPorTarjetaYEligeLaMejorPlantilla()
        {
            // FF and A3 come before any card, C1 starts Ana's round and C2 starts Luis's, whose
            // only record FE matches no tag.
            using (Lector("2024-01-31 09:00:00 00000000FF", "2024-01-31 09:01:00 00000000A3",
                "2024-01-31 10:00:00 00000000C1", "2024-01-31 10:01:00 00000000A1", "2024-01-31 10:02:00 00000000A2",
                "2024-01-31 11:00:00 00000000C2", "2024-01-31 11:01:00 00000000FE"))
            {
                var rondas = Abrir<FRondas>();
                Descargar(rondas);

                Assert.Equal(new[] { "", "", "Ana Pérez", "Ana Pérez", "Ana Pérez", "Luis Gil", "Luis Gil" }, Filas(rondas, "_GridPasos").Select(f => f[2]));
                // The round without person takes Ruta 2 at 50, since Garaje is one of its two
                // checkpoints; Ana's takes Ruta 1 at 100; Luis's visited no checkpoint, so it is a
                // free round with no percentage.
                Assert.Equal(new[] { "Ruta 2||50", "Ruta 1|Ana Pérez|100", "Ronda libre|Luis Gil|" },
                    Filas(rondas, "_GridRondas").Select(f => f[0] + "|" + f[1] + "|" + f[4]));

                // A round without person asks first; answered no, nothing is stored and the reader keeps its records.
                var mensajes = new List<string>();
                // The next message box is answered No.
                Modales.Mensaje(mensajes, DialogResult.No);
                Pulsar("Guardar");
                Assert.Equal(new[] { "Hay rondas sin persona asociada. ¿Está seguro de que quiere guardar igualmente?" }, mensajes);
                Assert.Empty(new BDDataContext().RON_Descargas);

                rondas.Close();
                // Closing without saving leaves all seven records in the reader.
                Assert.Equal(7, File.ReadAllLines(_Registros).Length);
            }
        }

        [Fact]
        public void UnaDescargaGuardadaSeReabreYSeLeCambiaLaPlantilla()
        {
            // A download already saved, with a card pass and passes on Puerta and Almacén, plus
            // one Ruta 1 round at 100.
            var descarga = new RON_Descarga { Fecha = new DateTime(2024, 2, 1, 8, 0, 0) };
            var ronda = new RON_Ronda { RON_Descarga = descarga, IDPersona = _Ana.ID, IDPlantilla = _T1.ID, Porcentaje = 100, PasoInicial = 0, PasoFinal = 2, Incidencias = 0 };
            Insertar(dc =>
            {
                dc.RON_Descargas.InsertOnSubmit(descarga);
                // tipo serves as both type and Orden: the first pass is a card with Orden 1 at
                // minute 1, then both checkpoint passes get type and Orden 2 at minute 2.
                byte tipo = 1;
                foreach (var recurso in new[] { null, _A1, _A2 })
                {
                    dc.RON_Pasos.InsertOnSubmit(new RON_Paso { RON_Descarga = descarga, Tipo = tipo, Orden = tipo, IDRecurso = recurso == null ? (int?)null : recurso.ID, Fecha = descarga.Fecha.AddMinutes(tipo) });
                    tipo = 2;
                }
                dc.RON_Rondas.InsertOnSubmit(ronda);
            });
            var rondas = Abrir<FRondas>();

            // The search dialog runs its search and is accepted, loading the stored download into
            // the form.
            Modales.Responder(b => { ((PGNucleo.Clases.Areas.PGBuscador.FBuscador)b).Buscar(); Aceptar(b); });
            Pulsar("Buscar");
            // For the card pass the tag column is empty, so the person's name in column 2 is taken
            // instead.
            Assert.Equal(new[] { "Ana Pérez", "Puerta", "Almacén" }, Filas(rondas, "_GridPasos").Select(f => f[3] == "" ? f[2] : f[3]));
            Assert.Equal("Ruta 1", Filas(rondas, "_GridRondas").Single()[0]);

            // The list holds the free round and the templates, best first; the current one is chosen.
            // Picking a worse one asks first: answered no, the list stays open.
            var listas = new List<string[]>();
            var mensajes = new List<string>();
            var tomaEntrada = false;
            // Double-clicking the round opens the template list answered here; its first accept
            // picks Ruta 2 and is refused by the No registered below, so the dialog stays open
            // until a Yes is queued and it is accepted again.
            Modales.Responder(d =>
            {
                var grid = Buscar<DataGridView>(d, "_GridAntenas");
                tomaEntrada = grid.Enabled;
                listas.Add(grid.Rows.Cast<DataGridViewRow>().Select(f => f.Cells[1].Value + "|" + f.Cells[2].Value + "|" + f.Selected).ToArray());
                grid.Rows[2].Selected = true;
                Aceptar(d);
                Assert.True(d.Visible);
                Modales.Mensaje(mensajes, DialogResult.Yes);
                Aceptar(d);
            });
            Modales.Mensaje(mensajes, DialogResult.No);
            DobleClic(Buscar<DataGridView>(rondas, "_GridRondas"), 0);

            Assert.True(tomaEntrada);
            // Ruta 2 scores 50 since only Almacén of its two checkpoints was passed; the free
            // round has no score, and the current Ruta 1 row starts selected.
            Assert.Equal(new[] { "Ronda libre||False", "Ruta 1|100|True", "Ruta 2|50|False" }, listas.Single());
            // Both answers went to the same list: the No, then the Yes.
            Assert.Equal(2, mensajes.Count);
            Assert.Equal(new[] { "Ruta 2", "Ana Pérez", "50" }, Filas(rondas, "_GridRondas").Single().Where((c, i) => i == 0 || i == 1 || i == 4));

            Pulsar("Guardar");
            var guardada = new BDDataContext().RON_Rondas.Single();
            // A template chosen by hand is stored with Manual set.
            Assert.Equal(new object[] { _T2.ID, 50, true }, new object[] { guardada.IDPlantilla, guardada.Porcentaje, guardada.Manual });
        }

        /// <summary>The reader's replies through its stand-in, as the driver reads them.</summary>
        [Fact]
        public void ElLectorRespondeAlProtocolo()
        {
            var gs120u = new GS120U();
            // With no reader running, Conectar finds no port and returns null.
            Assert.Null(gs120u.Conectar());

            // 26 valid records from 10:00 to 10:25 with a malformed one inserted second, 27 in
            // all.
            var registros = Enumerable.Range(0, 26).Select(i => "2024-01-31 10:" + i.ToString("00") + ":00 00000000A1").ToList();
            registros.Insert(1, "2024-01-31 mal 00000000A1");
            using (Lector(registros.ToArray()))
            {
                Assert.Equal("/dev/ttyUSB9", gs120u.Conectar());
                DateTime fecha;
                string codigo;
                // A wrong password fails, and reading without login gives -1.
                Assert.False(gs120u.SetLogin("9999"));
                Assert.Equal(-1, gs120u.GetNextRegistro(out fecha, out codigo));
                Assert.True(gs120u.SetLogin("1234"));
                Assert.Equal(27, gs120u.GetNumRegistros());

                Assert.Equal(1, gs120u.GetNextRegistro(out fecha, out codigo));
                Assert.Equal(new DateTime(2024, 1, 31, 10, 0, 0), fecha);
                Assert.Equal("00000000A1", codigo);
                // The malformed second record gives -1 and a null code.
                Assert.Equal(-1, gs120u.GetNextRegistro(out fecha, out codigo));
                Assert.Null(codigo);
                // Rollback rewinds the read position, so the first record is read again.
                Assert.True(gs120u.RollbackTransaction());
                Assert.Equal(1, gs120u.GetNextRegistro(out fecha, out codigo));
                Assert.Equal(-1, gs120u.GetNextRegistro(out fecha, out codigo));
                Assert.True(gs120u.CommitTransaction());
                // Commit removes the two records read: 27 less 2 leaves 25.
                Assert.Equal(25, gs120u.GetNumRegistros());

                while (gs120u.GetNextRegistro(out fecha, out codigo) == 1) { }
                // Once the remaining valid records are read, 0 marks the end.
                Assert.Equal(0, gs120u.GetNextRegistro(out fecha, out codigo));
                Assert.True(gs120u.CommitTransaction());
                Assert.Equal(0, gs120u.GetNumRegistros());
                Assert.True(gs120u.PonerHora());
                gs120u.SetLogout();
                gs120u.Desconectar();
            }

            // A reader that does not answer in time fails each call; a CR before any STX is dropped.
            File.Delete("/dev/ttyUSB9");
            File.Delete("/tmp/lectorMudo");
            // socat joins two pseudo-terminals: the driver opens one end, the test writes to the
            // other, and nothing answers unless it does.
            var mudo = Process.Start(new ProcessStartInfo("socat", "pty,link=/dev/ttyUSB9,raw,echo=0 pty,link=/tmp/lectorMudo,raw,echo=0") { UseShellExecute = false });
            try
            {
                // Waits up to 100 times 50 ms for both links to exist.
                for (int i = 0; i < 100 && !(File.Exists("/dev/ttyUSB9") && File.Exists("/tmp/lectorMudo")); i++)
                    System.Threading.Thread.Sleep(50);
                Assert.True(gs120u.Conectar("/dev/ttyUSB9"));
                DateTime fecha;
                string codigo;
                // No reply comes in time, so each call returns -1 or false.
                Assert.Equal(-1, gs120u.GetNumRegistros());
                Assert.Equal(-1, gs120u.GetNextRegistro(out fecha, out codigo));
                Assert.False(gs120u.RollbackTransaction() || gs120u.CommitTransaction() || gs120u.PonerHora());
                File.WriteAllText("/tmp/lectorMudo", "\r\u0002A0003\r");
                // The reply framed between STX and CR is read as a count of 3 even though a lone
                // CR came before it.
                Assert.Equal(3, gs120u.GetNumRegistros());
                gs120u.Desconectar();
            }
            finally
            {
                // socat is killed even when an assertion fails, so the pseudo-terminal pair does
                // not outlive the test.
                mudo.Kill();
            }
        }
    }
}
