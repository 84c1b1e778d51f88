/*
 * Tests of the rounds configuration window. Each test opens FConfiguracion through the host
 * container from Prueba, queues an answer for every modal window it expects before the click that
 * opens it, and then checks the window's grids and the rows stored in the database. Modales
 * answers modal windows in queue order. A modal window left open or not expected is closed after
 * about three seconds and recorded, and that fails the test when it is disposed. Routes are
 * checked through their grid and their ordered steps (RON_MarcaPlantillas); incidences are checked
 * through their grid and RON_Incidencias.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BD;
using Modulo_ControlRondas.Apartado_Configuracion;
using Modulo_GestionRecursos;
using PAComun.Clases.Recursos;
using PGNucleo;
using PGNucleo.Clases.Areas.PGBuscador;
using Xunit;

namespace Modulo_ControlRondas.Tests
{
    public class ConfiguracionTests : Prueba
    {
        private readonly REC_Recurso _Puerta, _Almacen, _Garaje;

        /// <summary>
        /// Every test starts with three round tags. The first argument is what the NSerie column of
        /// the tag search and Marcas show; the second is the card code that LeerTarjeta types, so
        /// 00000000A2 gives Almacén.
        /// </summary>
        public ConfiguracionTests()
        {
            bool deOtroTipo;
            _Puerta = CreacionRecursos.CrearEtiquetaRondas("Puerta", "00000000A1", out deOtroTipo);
            _Almacen = CreacionRecursos.CrearEtiquetaRondas("Almacén", "00000000A2", out deOtroTipo);
            _Garaje = CreacionRecursos.CrearEtiquetaRondas("Garaje", "00000000A3", out deOtroTipo);
        }

        /// <summary>
        /// Searches the whole control tree below the form and takes the first match; First throws
        /// if no control has that name.
        /// </summary>
        private static PGControlPanelGestion Panel(Form formulario, string nombre)
        {
            return Buscar<PGControlPanelGestion>(formulario, nombre);
        }

        /// <summary>
        /// DoEvents lets the window handle the selection change before the next step clicks a
        /// button that depends on it.
        /// </summary>
        private static void Seleccionar(DataGridView grid, int fila)
        {
            grid.Rows[fila].Selected = true;
            Application.DoEvents();
        }

        /// <summary>Answers the tag search by choosing the rows whose name is given.</summary>
        private static void ElegirEtiquetas(params string[] nombres)
        {
            Modales.Responder(b =>
            {
                // Sets every row, so rows not named are cleared from any earlier selection. Only
                // the listed NSerie values stay selected.
                foreach (DataGridViewRow fila in Buscar<DataGridView>(b, "Resultados").Rows)
                    fila.Selected = nombres.Contains(fila.Cells["NSerie"].Value);
                Aceptar(b);
            });
        }

        private static void LeerTarjeta(string codigo)
        {
            // Answers the card-reading dialog: types the code into Codigo and accepts.
            Modales.Responder(f => { Buscar<TextBox>(f, "Codigo").Text = codigo; Aceptar(f); });
        }

        /// <summary>Answers the route dialog: the action fills it, then Aceptar.</summary>
        private static void Ruta(Action<FListaBotones, DataGridView> accion, bool aceptar = true)
        {
            // The route dialog is a PGDialogoModal whose Control is the route editor, and
            // _GridAntenas holds its steps. With aceptar false, the action must close the dialog
            // itself; otherwise Modales closes it later as unexpected.
            Modales.Responder(d =>
            {
                var lista = (FListaBotones)((PGDialogoModal)d).Control;
                accion(lista, Buscar<DataGridView>(lista, "_GridAntenas"));
                if (aceptar)
                    Aceptar(d);
            });
        }

        private static string[] Rutas(Form configuracion)
        {
            // The second cell holds several lines, so it becomes one string. For example, "Pasos:
            // 2 Duración Estimada: 15 min." and "Pasos: Almacén; Puerta" join into the text that
            // the first test expects.
            return Buscar<DataGridView>(configuracion, "_DGVRutas").Rows.Cast<DataGridViewRow>()
                .Select(f => f.Cells[0].Value + " | " + f.Cells[1].Value.ToString().Replace(Environment.NewLine, " | ")).ToArray();
        }

        private static List<string> Marcas(string ruta)
        {
            // Uses a fresh data context, so it sees only what is stored, not what is pending in
            // the window. Each step reads "Orden:NSerie:RetrasoEstimado", for example
            // "1:Almacén:5". Single throws unless exactly one route has that name.
            return new BDDataContext().RON_Plantillas.Single(p => p.Nombre == ruta).RON_MarcaPlantillas.OrderBy(m => m.Orden)
                .Select(m => m.Orden + ":" + m.REC_Recurso.NSerie + ":" + m.RetrasoEstimado).ToList();
        }

        [Fact]
        public void LasRutasSeCreanEditanDuplicanYEliminan()
        {
            var configuracion = Abrir<FConfiguracion>();
            var rutas = Panel(configuracion, "_PGPanelRutas");
            // Set inside the dialog's answer and asserted only after the dialog has closed.
            var tomaEntrada = false;

            Ruta((lista, grid) =>
            {
                tomaEntrada = Buscar<TextBox>(lista, "tbNombre").Enabled && Buscar<ToolStrip>(lista, "Barra").Items["Nuevo"].Enabled && grid.Enabled;
                Buscar<TextBox>(lista, "tbNombre").Text = "Ruta norte";
                // Nuevo on the steps panel opens the tag search answered here. The rows come out
                // Almacén, then Puerta, so row 0 gets 5 and row 1 gets 10.
                ElegirEtiquetas("Puerta", "Almacén");
                Pulsar(Panel(lista, "_PGLectores"), "Nuevo");
                grid.Rows[0].Cells["Col_Mins"].Value = "5";
                grid.Rows[1].Cells["Col_Mins"].Value = "10";
            });
            // Opens the route dialog answered above; the click returns only after the dialog has
            // been handled.
            Pulsar(rutas, "Nuevo");
            Assert.True(tomaEntrada);
            // The estimated duration is the sum of the step times: 5 + 10 = 15.
            Assert.Equal(new[] { "Ruta norte | Pasos: 2 Duración Estimada: 15 min. | Pasos: Almacén; Puerta" }, Rutas(configuracion));
            // The new route is already stored here, with no Guardar, because Marcas reads only the
            // database.
            Assert.Equal(new[] { "1:Almacén:5", "2:Puerta:10" }, Marcas("Ruta norte"));

            var gridRutas = Buscar<DataGridView>(configuracion, "_DGVRutas");
            Seleccionar(gridRutas, 0);
            // An edit, unlike a new route, stays pending until Guardar, as HayDatosModificados
            // shows.
            Ruta((lista, grid) => grid.Rows[1].Cells["Col_Mins"].Value = "12");
            Pulsar(rutas, "Editar");
            Assert.True(((PGIFormularioConfiguracion)configuracion).HayDatosModificados());
            Pulsar("Guardar");
            // Only one route exists at this point; its new duration is 5 + 12 = 17.
            Assert.Equal(17, new BDDataContext().RON_Plantillas.Single().DuracionEstimada);
            Assert.Equal(new[] { "1:Almacén:5", "2:Puerta:12" }, Marcas("Ruta norte"));

            // The copy must differ in its steps from the route it copies.
            Seleccionar(gridRutas, 0);
            Ruta((lista, grid) =>
            {
                // The suggested name is the original with Copia appended, without a space.
                Assert.Equal("Ruta norteCopia", Buscar<TextBox>(lista, "tbNombre").Text);
                Seleccionar(grid, 0);
                Pulsar(Panel(lista, "_PGLectores"), "Eliminar");
            });
            // Extra1 on the routes panel opens the copy. Removing row 0 (Almacén) leaves Puerta,
            // renumbered to order 1, with its 12 minutes kept, and the copy is stored at once.
            Pulsar(rutas, "Extra1");
            Assert.Equal(new[] { "1:Puerta:12" }, Marcas("Ruta norteCopia"));

            Seleccionar(gridRutas, 0);
            var preguntas = new List<string>();
            // The deletion asks for confirmation; answering Yes lets it go ahead.
            Modales.Mensaje(preguntas, DialogResult.Yes);
            // Row 0 is still Ruta norte, so the original route is the one deleted.
            Pulsar(rutas, "Eliminar");
            Pulsar("Guardar");
            // Actualizar reloads from the database, so the grid shows what Guardar stored.
            Pulsar("Actualizar");
            Assert.Equal(new[] { "Ruta norteCopia | Pasos: 1 Duración Estimada: 12 min. | Pasos: Puerta" }, Rutas(configuracion));
            // The deleted route's steps are gone along with it; only the copy's single step
            // remains.
            Assert.Single(new BDDataContext().RON_MarcaPlantillas);
        }

        [Fact]
        public void LaRutaSeValidaAntesDeGuardarse()
        {
            // A route stored before the window opens, for the new route's name and steps to clash
            // with.
            Insertar(dc =>
            {
                var existente = new RON_Plantilla { Nombre = "Ruta sur", DuracionEstimada = 5 };
                existente.RON_MarcaPlantillas.Add(new RON_MarcaPlantilla { REC_Recurso = _Puerta, Orden = 1, RetrasoEstimado = 5 });
                dc.RON_Plantillas.InsertOnSubmit(existente);
            });
            var configuracion = Abrir<FConfiguracion>();
            var errores = new List<string>();

            // One dialog answer tries Aceptar three times. Each failed try is answered by the
            // message box queued just before it, and its text is kept in errores.
            Ruta((lista, grid) =>
            {
                var dialogo = lista.Parent.FindForm();
                Modales.Mensaje(errores);
                // First try: the name is empty and there are no steps, so two errors are reported.
                Aceptar(dialogo);

                // The surrounding spaces don't hide the clash: the second message also reports the
                // existing name.
                Buscar<TextBox>(lista, "tbNombre").Text = " Ruta sur ";
                ElegirEtiquetas("Puerta");
                Pulsar(Panel(lista, "_PGLectores"), "Nuevo");
                // A time that is not an integer is refused, alongside the clashes with Ruta sur.
                grid.Rows[0].Cells["Col_Mins"].Value = "cinco";
                Modales.Mensaje(errores);
                Aceptar(dialogo);

                grid.Rows[0].Cells["Col_Mins"].Value = "5";
                Modales.Mensaje(errores);
                Aceptar(dialogo);
                // A refused Aceptar leaves the dialog open, so Cancelar must close it here.
                Assert.True(dialogo.Visible);
                Buscar<Button>(dialogo, "Cancelar").PerformClick();
            }, false);
            Pulsar(Panel(configuracion, "_PGPanelRutas"), "Nuevo");

            // Message lines are joined with |, and each message ends in a line break, which gives
            // the trailing |.
            Assert.Equal(new[]
            {
                "El nombre de la ruta no puede dejarse vacío|La ruta no puede estar vacía|",
                "Los tiempos entre puntos de paso deben ser enteros mayores que cero|Ya existe una ruta con los mismos pasos|Ya existe una ruta con el mismo nombre|",
                "Ya existe una ruta con los mismos pasos|Ya existe una ruta con el mismo nombre|"
            }, errores.Select(e => e.Replace(Environment.NewLine, "|")));
            // No attempt stored anything; only Ruta sur exists.
            Assert.Single(new BDDataContext().RON_Plantillas);
        }

        /// <summary>Steps come from the tag search or a read card; a step is never listed twice.</summary>
        [Fact]
        public void LosPasosSeAnadenSinRepetirseYSeOrdenan()
        {
            bool deOtroTipo;
            // An incidence tag whose card code is read later, to show that a tag of another type
            // is refused as a step.
            CreacionRecursos.CrearEtiquetaIncidencia("Fuga", "00000000B1", out deOtroTipo);
            var configuracion = Abrir<FConfiguracion>();
            var mensajes = new List<string>();

            Ruta((lista, grid) =>
            {
                var lectores = Panel(lista, "_PGLectores");
                Buscar<TextBox>(lista, "tbNombre").Text = "Ruta este";
                // The first read of A2 adds Almacén without a message, so no answer is queued for
                // one.
                LeerTarjeta("00000000A2");
                Pulsar(lectores, "Extra1");
                // The second read of the same card is refused with "El paso ya existe en la
                // lista".
                LeerTarjeta("00000000A2");
                Modales.Mensaje(mensajes);
                Pulsar(lectores, "Extra1");
                // Almacén is already listed, so only Puerta is added, and the partial message is
                // shown.
                ElegirEtiquetas("Puerta", "Almacén");
                Modales.Mensaje(mensajes);
                Pulsar(lectores, "Nuevo");
                // Both tags are already listed this time, so nothing is added.
                ElegirEtiquetas("Puerta", "Almacén");
                Modales.Mensaje(mensajes);
                Pulsar(lectores, "Nuevo");
                LeerTarjeta("00000000B1");
                Modales.Mensaje(mensajes);
                Pulsar(lectores, "Extra1");
                // An unknown card makes a round tag without name, which the route can't keep.
                LeerTarjeta("00000000D9");
                // Added with no message, so no answer is queued; the empty name is refused only at
                // Aceptar.
                Pulsar(lectores, "Extra1");
                foreach (DataGridViewRow fila in grid.Rows)
                    fila.Cells["Col_Mins"].Value = "3";
                Modales.Mensaje(mensajes);
                // This Aceptar fails on the unnamed step, so the dialog stays open for the steps
                // below.
                Aceptar(lista.Parent.FindForm());
                Seleccionar(grid, 2);
                // Rows are Almacén, Puerta and the unnamed step, so row 2 removes the unnamed
                // step.
                Pulsar(lectores, "Eliminar");

                // Almacén, Puerta: the last goes up one, then down one; the last can't go further down.
                LeerTarjeta("00000000A3");
                Pulsar(lectores, "Extra1");
                Seleccionar(grid, 2);
                // The selection follows the moved row. From Almacén, Puerta, Garaje, Subir gives
                // Almacén, Garaje, Puerta; Bajar puts it back; Subir moves Garaje up again.
                Pulsar(lectores, "Subir");
                Pulsar(lectores, "Bajar");
                Pulsar(lectores, "Subir");
                Seleccionar(grid, 0);
                // Almacén moves down below Garaje, which gives Garaje, Almacén, Puerta.
                Pulsar(lectores, "Bajar");
                Seleccionar(grid, 2);
                // Puerta is last, so Bajar leaves the order unchanged.
                Pulsar(lectores, "Bajar");
                // Garaje was added after the minutes were filled in, and after the moves it is row
                // 0.
                grid.Rows[0].Cells["Col_Mins"].Value = "3";
            });
            Pulsar(Panel(configuracion, "_PGPanelRutas"), "Nuevo");

            Assert.Equal(new[]
            {
                "El paso ya existe en la lista",
                "Algunos de los pasos ya existen en la lista y han sido ignorados",
                "Los pasos ya existen en la lista",
                "El botón ya existe y no es de tipo Etiqueta de rondas",
                "Los nombres de los puntos de paso no pueden dejarse vacíos" + Environment.NewLine
            }, mensajes);
            // Every step is stored in the final order, each with 3 minutes.
            Assert.Equal(new[] { "1:Garaje:3", "2:Almacén:3", "3:Puerta:3" }, Marcas("Ruta este"));
            // The unknown card stays stored as a resource named by its code, even though the route
            // refused the step.
            var nueva = new BDDataContext().REC_Recursos.Single(r => r.Nombre == "00000000D9");
            Assert.Equal(-70, nueva.IDTipoRecurso);
        }

        private static void Incidencia(Action<GestorClase> accion, bool aceptar = true)
        {
            Modales.Responder(d =>
            {
                // The incidence dialog's Control is a GestorClase, whose fields are reached by
                // name.
                accion((GestorClase)((PGDialogoModal)d).Control);
                if (aceptar)
                    Aceptar(d);
            });
        }

        private static string[] Incidencias(Form configuracion)
        {
            // The first cell may hold several lines. The others are the description, the alert
            // flag and the code, so an empty description shows as two spaces between bars.
            return Buscar<DataGridView>(configuracion, "_DGVListaIncidencias").Rows.Cast<DataGridViewRow>()
                .Select(f => f.Cells[0].Value.ToString().Replace(Environment.NewLine, " | ") + " | " + f.Cells[1].Value + " | " + f.Cells[2].Value).ToArray();
        }

        [Fact]
        public void LasIncidenciasSeCreanEditanYEliminan()
        {
            var configuracion = Abrir<FConfiguracion>();
            var panel = Panel(configuracion, "_PGPanelIncidencias");

            Incidencia(gestor =>
            {
                // The key fields are hidden from the user.
                Assert.False(gestor["ID"].Visible || gestor["IDRecurso"].Visible);
                gestor["Nombre"].Valor = "Fuga";
                gestor["Descripcion"].Valor = "Agua en el suelo";
                gestor["Alerta"].Valor = true;
                // The code is read with spaces around it, and the field receives it trimmed.
                LeerTarjeta(" 00000000B1 ");
                ((Button)gestor["Boton"].Entrada).PerformClick();
                Assert.Equal("00000000B1", gestor["CodigoRFID"].Valor);
            });
            Pulsar(panel, "Nuevo");
            Assert.Equal(new[] { "Fuga | Agua en el suelo | True | 00000000B1" }, Incidencias(configuracion));
            // A new incidence is only listed until Guardar; nothing is stored yet.
            Assert.Empty(new BDDataContext().RON_Incidencias);
            Pulsar("Guardar");

            var guardada = new BDDataContext().RON_Incidencias.Single();
            // Saving stores the incidence with a resource of type -69, whose configuration keeps
            // the card code.
            Assert.Equal(-69, guardada.REC_Recurso.IDTipoRecurso);
            Assert.Equal("00000000B1", ((ConfiguracionRecursosXML.EtiquetaIncidencias_ControlRondas)ExtensionBD.LeerConfiguracion(guardada.REC_Recurso)).CodigoRFID);

            Seleccionar(Buscar<DataGridView>(configuracion, "_DGVListaIncidencias"), 0);
            Incidencia(gestor =>
            {
                Assert.Equal("00000000B1", gestor["CodigoRFID"].Valor);
                gestor["Nombre"].Valor = "Fuga de agua";
                gestor["Alerta"].Valor = false;
                gestor["CodigoRFID"].Valor = "00000000B2";
            });
            Pulsar(panel, "Editar");
            Assert.True(((PGIFormularioConfiguracion)configuracion).HayDatosModificados());
            Pulsar("Guardar");
            guardada = new BDDataContext().RON_Incidencias.Single();
            // The resource's name follows the code that was changed.
            Assert.Equal(new object[] { "Fuga de agua", false, "00000000B2" }, new object[] { guardada.Nombre, guardada.Alerta, guardada.REC_Recurso.Nombre });

            // An incidence not yet saved stays listed when a stored one is deleted.
            Incidencia(gestor => { gestor["Nombre"].Valor = "Humo"; gestor["CodigoRFID"].Valor = "00000000B3"; });
            // Humo is listed but not stored, while row 0 is the stored Fuga de agua.
            Pulsar(panel, "Nuevo");
            Seleccionar(Buscar<DataGridView>(configuracion, "_DGVListaIncidencias"), 0);
            Pulsar(panel, "Eliminar");
            Assert.Equal(new[] { "Humo |  | False | 00000000B3" }, Incidencias(configuracion));
            // A route dialog cancelled meanwhile keeps those changes pending.
            Ruta((lista, grid) => Buscar<Button>(lista.Parent.FindForm(), "Cancelar").PerformClick(), false);
            Pulsar(Panel(configuracion, "_PGPanelRutas"), "Nuevo");
            // Cancelling the route dialog doesn't drop the incidence changes still pending.
            Assert.Equal(new[] { "Humo |  | False | 00000000B3" }, Incidencias(configuracion));
            Pulsar("Guardar");
            // One Guardar stores both the deletion of the stored incidence and the new Humo.
            Assert.Equal("Humo", new BDDataContext().RON_Incidencias.Single().Nombre);
        }

        /// <summary>
        /// An incidence's code is 10 hexadecimal characters, unique among the listed incidences (the
        /// edited one aside) and not the code of a round checkpoint.
        /// </summary>
        [Fact]
        public void ElCodigoDeLaIncidenciaSeValida()
        {
            var configuracion = Abrir<FConfiguracion>();
            var panel = Panel(configuracion, "_PGPanelIncidencias");
            // Fuga is listed with code B1 but not yet stored.
            Incidencia(gestor => { gestor["Nombre"].Valor = "Fuga"; gestor["CodigoRFID"].Valor = "00000000B1"; });
            Pulsar(panel, "Nuevo");

            // A new incidence is checked against every listed one, also the selected one.
            Seleccionar(Buscar<DataGridView>(configuracion, "_DGVListaIncidencias"), 0);
            var errores = new List<string>();
            Incidencia(gestor =>
            {
                var dialogo = gestor.FindForm();
                gestor["Nombre"].Valor = "Humo";
                // The four codes are refused as too short, not hexadecimal, already used by Fuga,
                // and the code of the round tag Puerta. A refused Aceptar keeps the dialog open
                // and sets the field's Error.
                foreach (string codigo in new[] { "B1", "00000000BX", "00000000B1", "00000000A1" })
                {
                    gestor["CodigoRFID"].Valor = codigo;
                    Aceptar(dialogo);
                    errores.Add(gestor["CodigoRFID"].Error);
                }
                // B3 is valid, so this Aceptar closes the dialog; that is why aceptar is false in
                // the call.
                gestor["CodigoRFID"].Valor = "00000000B3";
                Aceptar(dialogo);
            }, false);
            Pulsar(panel, "Nuevo");

            Seleccionar(Buscar<DataGridView>(configuracion, "_DGVListaIncidencias"), 0);
            // Accepting Fuga unchanged succeeds, because its own B1 doesn't count as a duplicate
            // when it is the one edited; otherwise the dialog would stay open.
            Incidencia(gestor => { });
            Pulsar(panel, "Editar");

            Assert.Equal(new[]
            {
                "El código RFID no es correcto", "El código RFID no es correcto",
                "Ya existe una incidencia con este código RFID", "Este recurso está dado de alta como etiqueta de paso de ronda"
            }, errores);
            // Both incidences are listed with their own codes, and none of the refused codes was
            // kept.
            Assert.Equal(new[] { "Fuga |  | False | 00000000B1", "Humo |  | False | 00000000B3" }, Incidencias(configuracion));
        }
    }
}
