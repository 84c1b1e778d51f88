// Stand-in for the product's framework (PGNucleo): the plug-in contract that the host reads.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PGNucleo
{
    public abstract class PGModulo
    {
        public abstract string NombreFicheroManual { get; }
        public abstract int ID { get; }
        public abstract string Nombre { get; }
        public abstract string Descripcion { get; }
        public abstract Image Imagen { get; }
        public abstract int Posicion { get; }
        public abstract int IDSeccion { get; }
        public abstract bool RequiereLicencia { get; }
        protected abstract List<PGApartado> ListaApartados { get; }
        protected abstract List<PGVistaInforme> ListaVistasInforme { get; }

        /// <summary>What the host reads of the module's sections and report views.</summary>
        public List<PGApartado> Apartados { get { return ListaApartados; } }
        public List<PGVistaInforme> VistasInforme { get { return ListaVistasInforme; } }
    }

    public class PGApartado
    {
        public int ID { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public Type ClaseFormulario { get; set; }
        public Image Imagen { get; set; }
        public int Posicion { get; set; }
        public bool AccesibleAUsuarioDeSistema { get; set; }
    }

    public class PGVistaInforme
    {
        public int ID { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public Clases.Areas.PGBuscador.PGConfigBuscador ConfigBuscador { get; set; }
    }

    /// <summary>Stand-in for the product's licence service: it always refuses.</summary>
    public static class ServicioLicencias
    {
        public static bool ModuloLicenciado(int idModulo)
        {
            return false;
        }
    }
}
