/*
 * Wraps one RON_Descarga row as a PGEntidadBD. CargarBD loads an existing row by ID and NuevoBD
 * creates and queues a new one. The other members read the row held in _descarga. Eliminar returns
 * false without touching any row, and the search configuration comes from Busca.Rondas.
 */
using System;
using System.Linq;
using PGNucleo;
using PGNucleo.Clases.Areas.PGBuscador;
using BD;

namespace Modulo_ControlRondas
{
    class Entidad_RON_Descarga : PGEntidadBD
    {
        /// <summary>
        /// Null until CargarBD or NuevoBD has run; ID and NombreElemento dereference it, so one of
        /// those must come first.
        /// </summary>
        public RON_Descarga _descarga;
        
        public BDDataContext dc
        {
            get
            {
                return DC;
            }
        }

        public override int? ID
        {
            get
            {
                return _descarga.ID;
            }
        }

        public override void PostEliminar(PGIContenedorCliente contenedorCliente)
        {
            
        }

        public override void Validar()
        {
          
        }

        public override void CargarBD(int id)
        {
            _descarga = DC.RON_Descargas.FirstOrDefault(x => x.ID == id);
            // An unknown ID raises PGExcepcion_ElementoNoEncontrado instead of leaving _descarga
            // null for later members.
            if (_descarga == null)
            {
                throw new PGExcepcion_ElementoNoEncontrado();
            }
        }

        public override void NuevoBD()
        {
            _descarga = new RON_Descarga();
            // A new download is stamped with the local creation time, which NombreElemento later
            // shows as its label.
            _descarga.Fecha = DateTime.Now;
            DC.RON_Descargas.InsertOnSubmit(_descarga);
        }

        public override bool Eliminar(int id)
        {
            return false;
        }

        public override PGConfigBuscador ConfiguracionBuscador
        {
            get { return BuscadorDescargas; }
        }

        /// <summary>
        /// Static, so the search configuration can be had without loading an entity;
        /// ConfiguracionBuscador returns this same value.
        /// </summary>
        public static PGConfigBuscador BuscadorDescargas
        {
            get
            {
                return Busca.Rondas();
            }
        }

        public override string NombreTipo
        {
            get { return global::Modulo_ControlRondas.Properties.Resources.Descarga; }
        }

        public override string NombreElemento
        {
            get { return _descarga.Fecha.ToString(); }
        }
    }
}
