/*
 * Registers the rounds module with the PGNucleo host. It supplies fixed identity data, a manual
 * file chosen by language, four sections and three report views. Each list is rebuilt on every
 * read of its property, each time with new PGApartado or PGVistaInforme objects. Section and
 * report IDs start from the module ID of 20000.
 */
using System.Collections.Generic;
using PGNucleo;
using System.Threading;

namespace Modulo_ControlRondas
{
    public class Modulo_ControlRondas : PGModulo
    {
        public override string NombreFicheroManual
        {
            get
            {
                // Takes the first two letters of the current thread's culture name. For example,
                // "en-GB" gives "en" and leads to the English manual, while "es-ES" or any other
                // language gives the Spanish one.
                string idiomaActual = Thread.CurrentThread.CurrentCulture.Name.Substring(0, 2);

                if (idiomaActual == "en")
                {
                    return "Chapter.Guard.Tour.Module.pdf";
                }
                else
                {
                    return "Capitulo.Módulo.de.Rondas.pdf";
                }
                
            }
        }

        /// <summary>
        /// ID del Módulo
        /// </summary>
        public override int ID
        {
            get { return 20000; }
        }

        /// <summary>
        /// Nombre del Módulo
        /// </summary>
        public override string Nombre
        {
            get { return Properties.Resources.GestiónDeRondas; }
        }

        /// <summary>
        /// Descripción del Módulo
        /// </summary>
        public override string Descripcion
        {
            get { return Properties.Resources.GestionaLasRondasDelPersonalDeVigilancia; }
        }

        public override System.Drawing.Image Imagen
        {
            get { return PAComun.Properties.Resources.Apartado_Rondas; }
        }

        public override int Posicion
        {
            get
            {
                return 3;
            }
        }

        public override int IDSeccion
        {
            get { return 5; }
        }

        /// <summary>
        /// Four sections. Their Posicion values do not follow ID order: the monitor, 20003, is
        /// position 2, and configuration, 20002, is position 4.
        /// </summary>
        protected override List<PGApartado> ListaApartados
        {
            get
            {
                List<PGApartado> lista = new List<PGApartado>();

                PGApartado apartado = new PGApartado();
                apartado.ID = 20001;
                apartado.Nombre = Properties.Resources.Rondas;
                apartado.Descripcion = Properties.Resources.GestiónDeLasRondasRealizadas;
                apartado.ClaseFormulario = typeof(FRondas);
                apartado.Imagen = PAComun.Properties.Resources.Apartado_Rondas;
                apartado.Posicion = 1;
                lista.Add(apartado);



                apartado = new PGApartado();
                apartado.ID = 20003;
                apartado.Nombre = Properties.Resources.Modulo_Rondas_MonitorDeRondas;
                apartado.Descripcion = Properties.Resources.Modulo_Ronda_MuestraLaLocalizacionDeVigilantesEnElPlanoDelCen_Etc;
                apartado.Posicion = 2;
                // Only the monitor section sets AccesibleAUsuarioDeSistema.
                apartado.AccesibleAUsuarioDeSistema = true;
                apartado.ClaseFormulario = typeof(MonitorRondas.FMonitorRondas);
                apartado.Imagen = PAComun.Properties.Resources.Apartado_MonitorRonda;
                lista.Add(apartado);

                apartado = new PGApartado();
                apartado.ID = 20004;
                apartado.Nombre = Properties.Resources.Incdencias;
                apartado.Descripcion = Properties.Resources.GestionIncidencias;
                apartado.ClaseFormulario = typeof(Apartado_Incidencias.FIncidencias);
                // The incidents section reuses the Rondas image rather than having its own.
                apartado.Imagen = PAComun.Properties.Resources.Apartado_Rondas;
                apartado.Posicion = 3;
                lista.Add(apartado);

                apartado = new PGApartado();
                apartado.ID = 20002;
                apartado.Nombre = Properties.Resources.Configuración;
                apartado.Descripcion = Properties.Resources.GestiónDeLosElementosNecesariosParaLasRondas;
                apartado.ClaseFormulario = typeof(FConfiguracion);
                apartado.Imagen = PAComun.Properties.Resources.Apartado_ConfiguracionRondas;
                apartado.Posicion = 4;
                lista.Add(apartado);

                return lista;
            }
        }

        /// <summary>
        /// Three report views, each with ID 20001 to 20003 and a search configuration built by
        /// Busca.
        /// </summary>
        protected override List<PGVistaInforme> ListaVistasInforme
        {
            get
            {
                List<PGVistaInforme> lista = new List<PGVistaInforme>();

                PGVistaInforme vi = new PGVistaInforme();
                vi.Nombre = Properties.Resources.Rondas;
                vi.Descripcion = Properties.Resources.RondasDescargadas;
                vi.ID = 20001;
                // The same search configuration that Entidad_RON_Descarga.BuscadorDescargas
                // returns.
                vi.ConfigBuscador = Busca.Rondas();
                lista.Add(vi);


                vi = new PGVistaInforme();
                vi.Nombre = Properties.Resources.Pasos;
                vi.Descripcion = Properties.Resources.PasosDeLasRondasTeóricas;
                vi.ID = 20002;
                vi.ConfigBuscador = Busca.Pasos();
                lista.Add(vi);

                vi = new PGVistaInforme();
                vi.Nombre = Properties.Resources.DetalleDeRondas;
                vi.Descripcion = Properties.Resources.DetalleDeLasRondasRealizadas;
                vi.ID = 20003;
                vi.ConfigBuscador = Busca.Detalles();
                lista.Add(vi);

                return lista;
            }
        }


        public override bool RequiereLicencia
        {
            get
            {
                return true;
            }
        }
    }
}
