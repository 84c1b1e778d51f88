/*
 * Checks the module's descriptor (ID, licence flag, sections with their form classes, report views
 * and the manual file name per culture), then that each section's form opens visible in the
 * container.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PGNucleo;
using Xunit;

namespace Modulo_ControlRondas.Tests
{
    public class ModuloTests : Prueba
    {
        [Fact]
        public void ElModuloDaSusApartadosVistasYManual()
        {
            PGModulo modulo = new Modulo_ControlRondas();

            Assert.Equal(20000, modulo.ID);
            Assert.True(modulo.RequiereLicencia);
            // Sections come in this order, not sorted by ID, each paired by position with the form
            // class checked next.
            Assert.Equal(new[] { 20001, 20003, 20004, 20002 }, modulo.Apartados.Select(a => a.ID));
            Assert.Equal(new[] { typeof(FRondas), typeof(MonitorRondas.FMonitorRondas), typeof(Apartado_Incidencias.FIncidencias), typeof(FConfiguracion) },
                modulo.Apartados.Select(a => a.ClaseFormulario));
            Assert.Equal(new[] { 20001, 20002, 20003 }, modulo.VistasInforme.Select(v => v.ID));
            Assert.All(modulo.VistasInforme, v => Assert.NotNull(v.ConfigBuscador));

            // The manual file name depends on the current thread culture, so the culture is set
            // before each read.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            Assert.Equal("Chapter.Guard.Tour.Module.pdf", modulo.NombreFicheroManual);
            Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
            Assert.Equal("Capitulo.Módulo.de.Rondas.pdf", modulo.NombreFicheroManual);
        }

        [Fact]
        public void CadaApartadoSeAbreEnElContenedor()
        {
            foreach (var apartado in new Modulo_ControlRondas().Apartados)
            {
                // Pumping messages lets the opened form finish showing before Visible is checked;
                // the section name labels a failure.
                Form formulario = Contenedor.AbrirFormulario(apartado.ClaseFormulario);
                Application.DoEvents();
                Assert.True(formulario.Visible, apartado.Nombre);
            }
        }
    }
}
