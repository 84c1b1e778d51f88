// Stand-in for the product's data layer (BD): the rows that the module reads and writes, with the
// columns and associations it uses. Parent references set their foreign key; child collections load
// from the context that read the row.
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Drawing;
using System.IO;

namespace BD
{
    public class RON_Descarga : EntidadBD
    {
        public DateTime Fecha { get; set; }
    }

    public class RON_DescargaNFC : EntidadBD
    {
        public int? IDPersona { get; set; }
        public DateTime Fecha { get; set; }
        public int? IdRecursoTag { get; set; }
        public int? IdIncidencia { get; set; }
        public string Observaciones { get; set; }
        public string GUID { get; set; }
    }

    public class RON_Incidencia : EntidadBD
    {
        private REC_Recurso _REC_Recurso;

        /// <summary>
        /// Setting IDRecurso leaves a parent already cached in _REC_Recurso in place, so
        /// REC_Recurso still returns the old row. Setters generated for LINQ to SQL throw
        /// ForeignKeyReferenceAlreadyHasValueException when the parent is already loaded.
        /// </summary>
        public int IDRecurso { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public bool? Alerta { get; set; }

        [ClaveAjena("IDRecurso")]
        public REC_Recurso REC_Recurso
        {
            get { return Padre(ref _REC_Recurso, IDRecurso); }
            set { _REC_Recurso = value; IDRecurso = value == null ? 0 : value.ID; }
        }
    }

    public class RON_Paso : EntidadBD, INotifyPropertyChanged
    {
        private RON_Incidencia _RON_Incidencia;
        private RON_Descarga _RON_Descarga;
        private bool _Procesada;
        private string _Comentario;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only Procesada and Comentario raise PropertyChanged. Entity classes generated for LINQ
        /// to SQL raise it, together with PropertyChanging, from every column setter.
        /// </summary>
        public int IDDescarga { get; set; }
        public byte Tipo { get; set; }
        public DateTime? Fecha { get; set; }
        public int? Orden { get; set; }
        public int? IDRecurso { get; set; }
        public int? IDIncidencia { get; set; }
        public string Observaciones { get; set; }

        public bool Procesada
        {
            get { return _Procesada; }
            set { _Procesada = value; Notificar("Procesada"); }
        }

        public string Comentario
        {
            get { return _Comentario; }
            set { _Comentario = value; Notificar("Comentario"); }
        }

        public RON_Incidencia RON_Incidencia
        {
            get { return Padre(ref _RON_Incidencia, IDIncidencia); }
        }

        [ClaveAjena("IDDescarga")]
        public RON_Descarga RON_Descarga
        {
            get { return Padre(ref _RON_Descarga, IDDescarga); }
            set { _RON_Descarga = value; IDDescarga = value == null ? 0 : value.ID; }
        }

        private void Notificar(string propiedad)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propiedad));
        }
    }

    public class RON_Ronda : EntidadBD
    {
        private RON_Descarga _RON_Descarga;

        public int IDDescarga { get; set; }
        public int? IDPlantilla { get; set; }
        public int? IDPersona { get; set; }
        public bool Manual { get; set; }
        public DateTime? FechaInicio { get; set; }
        public DateTime? FechaFin { get; set; }
        public int? Minutos { get; set; }
        public int Incidencias { get; set; }
        public int? Porcentaje { get; set; }
        public int PasoInicial { get; set; }
        public int PasoFinal { get; set; }

        [ClaveAjena("IDDescarga")]
        public RON_Descarga RON_Descarga
        {
            get { return Padre(ref _RON_Descarga, IDDescarga); }
            set { _RON_Descarga = value; IDDescarga = value == null ? 0 : value.ID; }
        }
    }

    public class RON_Plantilla : EntidadBD
    {
        private EntitySet<RON_MarcaPlantilla> _RON_MarcaPlantillas;

        public string Nombre { get; set; }
        public int? DuracionEstimada { get; set; }

        public EntitySet<RON_MarcaPlantilla> RON_MarcaPlantillas
        {
            get { return Hijos(ref _RON_MarcaPlantillas, m => m.RON_Plantilla = this, m => m.RON_Plantilla = null, m => m.IDPlantilla == ID); }
        }
    }

    public class RON_MarcaPlantilla : EntidadBD
    {
        private RON_Plantilla _RON_Plantilla;
        private REC_Recurso _REC_Recurso;

        public int IDPlantilla { get; set; }
        public int IDRecurso { get; set; }
        public int RetrasoEstimado { get; set; }
        public int? Orden { get; set; }

        /// <summary>Setting the template also puts the row into its collection, as LINQ to SQL does.</summary>
        [ClaveAjena("IDPlantilla")]
        public RON_Plantilla RON_Plantilla
        {
            get { return Padre(ref _RON_Plantilla, IDPlantilla); }
            set
            {
                RON_Plantilla anterior = _RON_Plantilla;
                if (anterior == value)
                    return;
                _RON_Plantilla = value;
                IDPlantilla = value == null ? 0 : value.ID;
                if (anterior != null)
                    anterior.RON_MarcaPlantillas.Remove(this);
                if (value != null)
                    value.RON_MarcaPlantillas.Add(this);
            }
        }

        [ClaveAjena("IDRecurso")]
        public REC_Recurso REC_Recurso
        {
            get { return Padre(ref _REC_Recurso, IDRecurso); }
            set { _REC_Recurso = value; IDRecurso = value == null ? 0 : value.ID; }
        }
    }

    public class REC_Recurso : EntidadBD
    {
        private REC_TipoRecurso _REC_TipoRecurso;

        public int IDTipoRecurso { get; set; }
        public int? IDZona { get; set; }
        public string Nombre { get; set; }
        public string NSerie { get; set; }
        public string Descripcion { get; set; }
        /// <summary>The resource's XML configuration (see PAComun's ExtensionBD).</summary>
        public string Configuracion { get; set; }

        public REC_TipoRecurso REC_TipoRecurso
        {
            get { return Padre(ref _REC_TipoRecurso, IDTipoRecurso); }
        }
    }

    public class REC_TipoRecurso : EntidadBD
    {
        private PAC_Imagen _PAC_Imagen;

        public string Nombre { get; set; }
        public int? IDImagen { get; set; }

        public PAC_Imagen PAC_Imagen
        {
            get { return Padre(ref _PAC_Imagen, IDImagen); }
        }
    }

    public class PAC_Persona : EntidadBD
    {
        public string NombreCompleto { get; set; }
        public int? IDImagen { get; set; }
        /// <summary>RFID code of the person's card.</summary>
        public string CodigoTarjeta { get; set; }
    }

    public class PAC_Imagen : EntidadBD
    {
        public string Nombre { get; set; }
        public byte[] Imagen { get; set; }

        public Image LeerImagen()
        {
            return Imagen == null ? null : Image.FromStream(new MemoryStream(Imagen));
        }
    }

    public class PLA_TipoPlaza : EntidadBD
    {
        public string Nombre { get; set; }
    }

    public class PLA_Plaza : EntidadBD
    {
        private PLA_TipoPlaza _PLA_TipoPlaza;

        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public int? IDTipoPlaza { get; set; }

        [ClaveAjena("IDTipoPlaza")]
        public PLA_TipoPlaza PLA_TipoPlaza
        {
            get { return Padre(ref _PLA_TipoPlaza, IDTipoPlaza); }
            set { _PLA_TipoPlaza = value; IDTipoPlaza = value == null ? (int?)null : value.ID; }
        }
    }

    public class PLA_TipoZona : EntidadBD
    {
        private PAC_Imagen _PAC_Imagen;
        private PLA_TipoPlaza _PLA_TipoPlaza;

        public string Nombre { get; set; }
        public int? IDImagen { get; set; }
        public int? IDTipoPlaza { get; set; }

        public PAC_Imagen PAC_Imagen
        {
            get { return Padre(ref _PAC_Imagen, IDImagen); }
        }

        public PLA_TipoPlaza PLA_TipoPlaza
        {
            get { return Padre(ref _PLA_TipoPlaza, IDTipoPlaza); }
        }
    }

    public class PLA_Zona : EntidadBD
    {
        private PLA_Zona _IDPadrePLA_Zona;
        private PLA_Plaza _PLA_Plaza;
        private PLA_TipoZona _PLA_TipoZona;
        private PAC_Imagen _PAC_Imagen;
        private EntitySet<REC_Recurso> _REC_Recursos;
        private EntitySet<PLA_Zona> _PLA_Zona_PLA_Zonas;

        public int? IDPadre { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public bool EsPlano { get; set; }
        public int? IDTipoZona { get; set; }
        public int? IDPlaza { get; set; }
        public int? IDImagen { get; set; }
        public int? Posicion { get; set; }

        /// <summary>The parent zone.</summary>
        public PLA_Zona IDPadrePLA_Zona
        {
            get { return Padre(ref _IDPadrePLA_Zona, IDPadre); }
        }

        public PLA_Plaza PLA_Plaza
        {
            get { return Padre(ref _PLA_Plaza, IDPlaza); }
        }

        public PLA_TipoZona PLA_TipoZona
        {
            get { return Padre(ref _PLA_TipoZona, IDTipoZona); }
        }

        public PAC_Imagen PAC_Imagen
        {
            get { return Padre(ref _PAC_Imagen, IDImagen); }
        }

        public EntitySet<REC_Recurso> REC_Recursos
        {
            get { return Hijos(ref _REC_Recursos, r => r.IDZona = ID, r => r.IDZona = null, r => r.IDZona == ID); }
        }

        public EntitySet<PLA_Zona> PLA_Zona_PLA_Zonas
        {
            get { return Hijos(ref _PLA_Zona_PLA_Zonas, z => z.IDPadre = ID, z => z.IDPadre = null, z => z.IDPadre == ID); }
        }
    }
}
