/*
 * Tests the guard-tour monitor against a seeded centre: a root zone with three child zones, two
 * NFC readers in zones 2 and 3, two guards (one with a photo) and timestamped passes written
 * straight into RON_DescargaNFC. Pasos and GuardiasEnPlano flatten the passes grid and the
 * blinking guard markers of a plan into comparable text. The tests cover the zone tree and common
 * plan, the per-guard pass list and plan, closing a round, repaints on server events and on the
 * timer tick, and the ObjetoVigilante helper used directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BD;
using PAComun.Zonas;
using PGNucleo;
using PGNucleo.ArbolGenerico;
using PGNucleo.SCN;
using Modulo_ControlRondas.MonitorRondas;
using Xunit;

namespace Modulo_ControlRondas.Tests
{
    public class MonitorTests : Prueba
    {
        private readonly PAC_Persona _Ana = new PAC_Persona { NombreCompleto = "Ana Pérez" };
        private readonly PAC_Persona _Luis = new PAC_Persona { NombreCompleto = "Luis Gil" };
        /// <summary>
        /// Base time of every seeded pass; Paso adds its minute offset to it.
        /// </summary>
        private readonly DateTime _Hora = new DateTime(2024, 1, 31, 10, 0, 0);

        public MonitorTests()
        {
            // An 8x8 PNG is stored first so its generated ID can be put on Ana before she is
            // inserted; Luis gets no image.
            var foto = new MemoryStream();
            new Bitmap(8, 8).Save(foto, ImageFormat.Png);
            var imagen = new PAC_Imagen { Nombre = "Ana", Imagen = foto.ToArray() };
            Insertar(dc => dc.PAC_Imagens.InsertOnSubmit(imagen));
            _Ana.IDImagen = imagen.ID;
            var fuga = new RON_Incidencia { Nombre = "Fuga", Alerta = true, IDRecurso = 1 };
            Insertar(dc =>
            {
                dc.PAC_Personas.InsertOnSubmit(_Ana);
                dc.PAC_Personas.InsertOnSubmit(_Luis);
                dc.RON_Incidencias.InsertOnSubmit(fuga);
                dc.Ejecutar("insert into PLA_TipoZona (ID, Nombre) values (1, 'Edificio')", null);
                // Sótano has no reader, so it never appears in the tree or plans; zones 2 to 4 are
                // children of Centro, zone 1.
                dc.Ejecutar("insert into PLA_Zona (ID, IDPadre, Nombre, IDTipoZona) values (1, null, 'Centro', 1), (2, 1, 'Planta 1', 1), (3, 1, 'Planta 2', 1), (4, 1, 'Sótano', 1)", null);
                // Reader 100 has a description and reader 101 has none, which makes 101's name
                // fall back to its serial number.
                dc.Ejecutar("insert into REC_Recurso (ID, IDTipoRecurso, IDZona, NSerie, Descripcion) values (100, -80, 2, 'NFC-1', 'Lector planta 1'), (101, -80, 3, 'NFC-2', null)", null);
            });
            Insertar(dc =>
            {
                // Ana's passes: a start with no tag at 10:00, reader 100 at 10:05, the incident at
                // 10:09, reader 101 at 10:10 and an end with no tag at 10:20; Luis has only reader
                // 100 at 10:05.
                Paso(dc, _Ana, 0, null, null, "g0");
                Paso(dc, _Ana, 5, 100, null, "g1");
                Paso(dc, _Ana, 9, null, fuga.ID, "g2");
                Paso(dc, _Ana, 10, 101, null, "g3");
                Paso(dc, _Ana, 20, null, null, "g4");
                Paso(dc, _Luis, 5, 100, null, "g5");
            });
        }

        private void Paso(BDDataContext dc, PAC_Persona vigilante, int minuto, int? tag, int? incidencia, string guid)
        {
            // Every pass gets the observation 'Charco'; a null tag or incident is sent as a null
            // parameter value.
            dc.Ejecutar("insert into RON_DescargaNFC (IDPersona, Fecha, IdRecursoTag, IdIncidencia, Observaciones, GUID) values (@p, @f, @t, @i, 'Charco', @g)",
                new Dictionary<string, object> { { "@p", vigilante.ID }, { "@f", _Hora.AddMinutes(minuto) }, { "@t", tag }, { "@i", incidencia }, { "@g", guid } });
        }

        private static string[] Pasos(FMonitorRondas monitor)
        {
            // Each row becomes the first cell's title plus the serial of the reader in its Tag, or
            // "-" when the Tag is not a resource, e.g. "Lector planta 1 @NFC-1".
            return Buscar<DataGridView>(monitor, "pgGridPuntosRonda").Rows.Cast<DataGridViewRow>()
                .Select(f => ((PGTextoCompuesto)f.Cells[0].Value).Titulo + " @" + ((f.Tag as REC_Recurso)?.NSerie ?? "-")).ToArray();
        }

        private static Dictionary<string, string> GuardiasEnPlano(PAVisorPlano visor)
        {
            // Keyed by the first two words of each tooltip, the guard's full name here, with the
            // name of the zone bound to the marker's parent; ToDictionary throws if one guard has
            // two markers.
            return visor.Escena.Objetos.OfType<SCNObjeto_Parpadeo>().ToDictionary(o => o.TextoToolTip.Split(' ')[0] + " " + o.TextoToolTip.Split(' ')[1], o => ((PLA_Zona)o.Padre.Tag).Nombre);
        }

        [Fact]
        public void ElMonitorMuestraLosVigilantesSusPasosYCierraRondas()
        {
            // A third reader in zone 3 with no passes, so zone 3 holds two readers yet must still
            // appear once.
            Insertar(dc => dc.Ejecutar("insert into REC_Recurso (ID, IDTipoRecurso, IDZona, NSerie) values (102, -80, 3, 'NFC-3')", null));
            var monitor = Abrir<FMonitorRondas>();
            var plano = Buscar<PAVisorPlano>(monitor, "paVisordePlanos");
            var planoVigilantes = Buscar<PAVisorPlano>(monitor, "paVisorPlanoVigilantes");
            var combo = Buscar<ComboBox>(monitor, "_CBVigilantes");

            // The tree and the common plan hold the zones with readers and their parents, each once.
            Assert.Equal(new[] { "Centro", "Planta 1", "Planta 2" }, monitor.ListaZonas.Select(z => z.Nombre).OrderBy(n => n));
            Assert.Equal(new[] { "Centro", "Planta 1", "Planta 2" }, plano.Escena.Objetos.OfType<SCNObjeto_Zona>().Select(o => ((PLA_Zona)o.Tag).Nombre).OrderBy(n => n));
            // Reader 100 was passed by both guards, so its tooltip names each of them.
            var lector = plano.Escena.Objetos.OfType<SCNObjeto_Imagen>().Single(o => o.ID == 100);
            Assert.Contains("Ana Pérez", lector.TextoToolTip);
            Assert.Contains("Luis Gil", lector.TextoToolTip);
            // Each guard sits in the zone of the last pass with a reader: Ana's is 101 at 10:10 in
            // Planta 2, Luis's is 100 in Planta 1.
            Assert.Equal(new Dictionary<string, string> { { "Ana Pérez", "Planta 2" }, { "Luis Gil", "Planta 1" } }, GuardiasEnPlano(plano));

            // The first guard is shown; the incident takes the reader of the nearest pass (10:10 rather than 10:05).
            Assert.Equal(new[] { "Ana Pérez", "Luis Gil" }, combo.Items.Cast<object>().Select(v => v.ToString()));
            // Tagless passes show as the start and end of the round; reader 101 shows as "Lector
            // NFC" plus its serial; the incident at 10:09 is one minute from 10:10 and four from
            // 10:05, so it takes NFC-2.
            Assert.Equal(new[] { "Inicio ronda @-", "Lector planta 1 @NFC-1", "Incidencia @NFC-2", "Lector NFC NFC-2 @NFC-2", "Fin ronda @-" }, Pasos(monitor));
            Assert.Equal("Planta 2", planoVigilantes.BDZonaSeleccionada.Nombre);
            // Zone 3 holds readers 101 and 102, yet its object in the guards' plan has a single
            // child.
            Assert.Single(planoVigilantes.Escena.Objetos.OfType<SCNObjeto_Zona>().Single(o => o.Tag == planoVigilantes.BDZonaSeleccionada).Hijos);

            // Choosing the second guard reloads the list and the guards' plan for Luis.
            combo.SelectedIndex = 1;
            Assert.Equal(new[] { "Lector planta 1 @NFC-1" }, Pasos(monitor));
            Assert.Equal("Planta 1", planoVigilantes.BDZonaSeleccionada.Nombre);

            // Cerrar ronda sends the selected pass's GUID and the end date given to the server.
            Buscar<TabControl>(monitor, "Categorias").SelectedIndex = 1;
            // The second tab and the first guard are chosen before a row is picked; row 1 is Ana's
            // 10:05 pass with GUID g1.
            combo.SelectedIndex = 0;
            var grid = Buscar<DataGridView>(monitor, "pgGridPuntosRonda");
            grid.Rows[1].Selected = true;
            // The date dialog opened by the button is answered with 11:00 and accepted; the
            // resulting event is read from the container's sent events.
            Modales.Responder(d =>
            {
                ((GestorClase)((PGDialogoModal)d).Control)["Fecha"].Valor = new DateTime(2024, 1, 31, 11, 0, 0);
                Aceptar(d);
            });
            Buscar<Button>(monitor, "_BCerrarRonda").PerformClick();
            var evento = (PGEvento_CerrarRonda)Contenedor.EventosEnviados.Single();
            Assert.Equal("g1", evento.Guid);
            Assert.Equal(new DateTime(2024, 1, 31, 11, 0, 0), evento.Fecha);

            // With no row selected the button reports this error instead of asking for a date.
            grid.ClearSelection();
            var avisos = new List<string>();
            Modales.Mensaje(avisos);
            Buscar<Button>(monitor, "_BCerrarRonda").PerformClick();
            Assert.Equal(new[] { "Error, debe seleccionar una ronda abierta" }, avisos);
        }

        /// <summary>Only an event for the guard shown repaints its passes.</summary>
        [Fact]
        public void UnEventoDelServidorRepintaSoloAlVigilanteMostrado()
        {
            // The monitor opens on Ana, so a pass added for Luis and his event leave her five rows
            // unchanged.
            var monitor = Abrir<FMonitorRondas>();
            Insertar(dc => Paso(dc, _Luis, 30, 101, null, "g6"));
            Contenedor.RecibirEventoDelServidor(new PGEvento_InformacionRondaActualizada { IDTrabajador = _Luis.ID });
            Assert.Equal(5, Pasos(monitor).Length);

            // Ana's new pass at 10:30 on reader 100 moves her to Planta 1.
            Insertar(dc => Paso(dc, _Ana, 30, 100, null, "g7"));

            // This event names the guard shown and asks for the plan, so her list grows to six and
            // the common plan is redrawn; Luis's 10:30 pass on reader 101 now puts him in Planta
            // 2.
            Contenedor.RecibirEventoDelServidor(new PGEvento_InformacionRondaActualizada { IDTrabajador = _Ana.ID, RepintarPlano = true });
            Assert.Equal(6, Pasos(monitor).Length);
            Assert.Equal("Planta 1", Buscar<PAVisorPlano>(monitor, "paVisorPlanoVigilantes").BDZonaSeleccionada.Nombre);
            Assert.Equal(new Dictionary<string, string> { { "Ana Pérez", "Planta 1" }, { "Luis Gil", "Planta 2" } }, GuardiasEnPlano(Buscar<PAVisorPlano>(monitor, "paVisordePlanos")));
        }

        /// <summary>The 30 s tick repaints the guard shown and the common plan, with a zone other than the root chosen in the tree.</summary>
        [Fact]
        public void ElTemporizadorRepintaAlVigilanteMostradoYElPlanoComun()
        {
            // Planta 1 is picked under the root node, then a new pass for Ana is added before the
            // tick.
            var monitor = Abrir<FMonitorRondas>();
            var arbol = Buscar<TreeView>(Buscar<PGArbolGenerico>(monitor, "pgArbolZonas"), "Arbol");
            Assert.True(arbol.Enabled);
            arbol.SelectedNode = arbol.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Planta 1");
            Application.DoEvents();
            Insertar(dc => Paso(dc, _Ana, 30, 100, null, "g6"));

            // The timer field and its tick handler are private, so the tick is raised by
            // reflection with the timer as sender.
            var temporizador = typeof(FMonitorRondas).GetField("_Timer_Actualizar", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(monitor);
            typeof(FMonitorRondas).GetMethod("_Timer_Actualizar_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(monitor, new[] { temporizador, EventArgs.Empty });
            Assert.Equal(6, Pasos(monitor).Length);
            Assert.Equal("Planta 1", Buscar<PAVisorPlano>(monitor, "paVisorPlanoVigilantes").BDZonaSeleccionada.Nombre);
            var plano = Buscar<PAVisorPlano>(monitor, "paVisordePlanos");
            // Even with Planta 1 chosen in the tree, the common plan keeps both readers; the
            // filter drops the blinking guard markers from the image objects.
            Assert.Equal(new[] { 100, 101 }, plano.Escena.Objetos.OfType<SCNObjeto_Imagen>().Where(o => !(o is SCNObjeto_Parpadeo)).Select(o => o.ID).OrderBy(i => i));
            // Ana's 10:30 pass and Luis's 10:05 pass are both on reader 100, so both stand in
            // Planta 1.
            Assert.Equal(new Dictionary<string, string> { { "Ana Pérez", "Planta 1" }, { "Luis Gil", "Planta 1" } }, GuardiasEnPlano(plano));
        }

        [Fact]
        public void ElVigilanteDaSuUltimoPasoConTagYLosNombres()
        {
            // The last pass is the latest one with a reader: g4 at 10:20 has none, so g3 on reader
            // 101 is taken.
            var ana = new ObjetoVigilante(_Ana);
            Assert.Equal("g3", ana.UltimoPaso.GUID);
            Assert.Equal(101, ana.RecursoUltimoPaso.ID);
            // A reader's name is its description, or "Lector NFC" and its serial when it has none;
            // a null zone reads as outside the centre.
            Assert.Equal("Lector planta 1", ana.NombreTag(100));
            Assert.Equal("Lector NFC NFC-2", ana.NombreTag(101));
            Assert.Equal("Fuera del centro", ana.NombreZona(null));
            Assert.Equal("Planta 2", ana.NombreZona(3));

            // A person with no passes has no last pass, while the last-pass resource is still an
            // object, with ID 0.
            var nadie = new ObjetoVigilante(new PAC_Persona { ID = 99, NombreCompleto = "Nadie" });
            Assert.Null(nadie.UltimoPaso);
            Assert.Equal(0, nadie.RecursoUltimoPaso.ID);
        }
    }
}
