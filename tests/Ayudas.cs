using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BD;
using PGNucleo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Modulo_ControlRondas.Tests
{
    /// <summary>
    /// Answers the modal windows that the code under test opens, in the order they are expected.
    /// A modal window that no answer expects is closed and recorded.
    /// </summary>
    static class Modales
    {
        private static readonly Queue<Action<Form>> _Respuestas = new Queue<Action<Form>>();
        /// <summary>The modal windows answered, with when their answer ended (null while it runs).</summary>
        private static readonly Dictionary<Form, DateTime?> _Atendidos = new Dictionary<Form, DateTime?>();
        private static System.Windows.Forms.Timer _Reloj;
        private static DateTime _Desde;
        public static readonly List<string> Inesperados = new List<string>();

        public static void Reiniciar()
        {
            _Respuestas.Clear();
            _Atendidos.Clear();
            Inesperados.Clear();
            if (_Reloj == null)
            {
                _Reloj = new System.Windows.Forms.Timer { Interval = 50 };
                _Reloj.Tick += Atender;
                _Reloj.Start();
            }
        }

        public static void Responder(Action<Form> respuesta)
        {
            _Respuestas.Enqueue(respuesta);
        }

        /// <summary>Closes the next message box with the answer given, keeping its text.</summary>
        public static void Mensaje(List<string> textos, DialogResult respuesta = DialogResult.OK)
        {
            Responder(f => { textos.Add(Texto(f)); f.DialogResult = respuesta; });
        }

        public static string Texto(Form mensaje)
        {
            var campo = mensaje.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return campo == null ? mensaje.Text : (string)campo.GetValue(mensaje);
        }

        private static void Atender(object sender, EventArgs e)
        {
            var abiertos = Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList();
            var nuevo = abiertos.LastOrDefault(f => !_Atendidos.ContainsKey(f));
            if (nuevo != null && _Respuestas.Count > 0)
            {
                _Atendidos[nuevo] = null;
                var respuesta = _Respuestas.Dequeue();
                nuevo.BeginInvoke(new Action(() => { respuesta(nuevo); _Atendidos[nuevo] = DateTime.Now; }));
                return;
            }
            var olvidado = abiertos.LastOrDefault(f => nuevo == f || _Atendidos.ContainsKey(f) && _Atendidos[f] != null);
            if (olvidado == null || _Atendidos.Values.Any(v => v == null) && nuevo == null)
            {
                _Desde = DateTime.Now;
                return;
            }
            if ((DateTime.Now - _Desde).TotalSeconds > 3)
            {
                _Atendidos[olvidado] = DateTime.Now;
                Inesperados.Add(olvidado.GetType().Name + ": " + Texto(olvidado));
                olvidado.DialogResult = DialogResult.Cancel;
                _Desde = DateTime.Now;
            }
        }
    }

    /// <summary>
    /// Each test gets its own database file made from the schema files, and the host's client
    /// window with the module, through which it opens the sections as the host does behind the
    /// licence.
    /// </summary>
    public abstract class Prueba : IDisposable
    {
        private readonly string _Fichero = Path.Combine(Path.GetTempPath(), "rondas-" + Guid.NewGuid() + ".db");
        protected readonly PGFContenedorCliente Contenedor;

        protected Prueba()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
            Environment.SetEnvironmentVariable("RONDAS_BD", _Fichero);
            Modales.Reiniciar();
            Contenedor = new PGFContenedorCliente(new Modulo_ControlRondas());
            Contenedor.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            Contenedor.Close();
            Contenedor.Dispose();
            File.Delete(_Fichero);
            Assert.Empty(Modales.Inesperados);
        }

        protected T Abrir<T>() where T : Form
        {
            var formulario = (T)Contenedor.AbrirFormulario(typeof(T));
            Application.DoEvents();
            return formulario;
        }

        protected static T Buscar<T>(Control raiz, string nombre) where T : Control
        {
            return (T)raiz.Controls.Find(nombre, true).First();
        }

        /// <summary>Clicks a button of the host's toolbar.</summary>
        protected void Pulsar(string boton)
        {
            ((ToolStrip)Contenedor.Controls["Barra"]).Items[boton].PerformClick();
            Application.DoEvents();
        }

        /// <summary>Clicks a button of a management panel's toolbar.</summary>
        protected static void Pulsar(PGControlPanelGestion panel, string boton)
        {
            Buscar<ToolStrip>(panel, "Barra").Items[boton].PerformClick();
            Application.DoEvents();
        }

        protected static void Aceptar(Form dialogo)
        {
            Buscar<Button>(dialogo, "Aceptar").PerformClick();
        }

        /// <summary>Stores the rows that the action queues, in one submit.</summary>
        protected static void Insertar(Action<BDDataContext> accion)
        {
            using (var dc = new BDDataContext())
            {
                accion(dc);
                dc.SubmitChanges();
            }
        }
    }
}
