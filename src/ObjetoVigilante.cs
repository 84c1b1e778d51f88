/*
 * Represents one guard for the rounds monitor. The constructor loads the guard's picture, or a
 * default image, scaled to 90×90, and wraps it in a royal-blue SCNObjeto_Alarma scene object. It
 * also snapshots all of the guard's RON_DescargaNFC rows into ListaPasos. Later members run
 * queries on the instance's own BDDataContext: they find the latest step with a tag, that tag's
 * resource, and the names of tags, zones and incidents. ListaPasos is not refreshed after
 * construction unless it is assigned again.
 */
using System.Collections.Generic;
using System.Linq;
using PAComun.Zonas;
using System.Drawing;
using BD;
using PGNucleo;
using PAComun;

namespace Modulo_ControlRondas
{
    public class ObjetoVigilante
    {
        private int _IDVigilante;
        private Bitmap _Imagen;
        private SCNObjeto_Alarma _ObjetoEscena;
        private string _NombreCompleto = string.Empty;
        private List<RON_DescargaNFC> _ListaPasos = new List<RON_DescargaNFC>();

        /// <summary>
        /// Each instance creates its own BDDataContext, which the constructor and the lookup
        /// methods share.
        /// </summary>
        BDDataContext _DC = new BDDataContext();
        Size TamImagen = new Size(90, 90);

        public ObjetoVigilante(PAC_Persona vigilante)
            : this()
        {
            this.IDVigilante = vigilante.ID;
            this.NombreCompleto = vigilante.NombreCompleto;

            if(vigilante.IDImagen.HasValue)
            {
                PAC_Imagen img = _DC.PAC_Imagens.FirstOrDefault(r => r.ID == vigilante.IDImagen);
                this.Imagen = PGUtilidades.GenerarBitmapDeImagen(img.LeerImagen(), TamImagen);
            }
            else
            {
                this.Imagen = PGUtilidades.GenerarBitmapDeImagen(PAComun.Properties.Resources.Apartado_Rondas, TamImagen);
            }

            this.ObjetoEscena = new SCNObjeto_Alarma();
            ((PGNucleo.SCN.SCNObjeto_Imagen)this.ObjetoEscena).Imagen = this.Imagen;
            this.ObjetoEscena.Color = System.Drawing.Color.RoyalBlue;
            this.ObjetoEscena.FactorBrilloOscuro = 0.5;


            // Loaded once here, so steps recorded later are not seen until ListaPasos is replaced.
            this.ListaPasos = _DC.RON_DescargaNFCs.Where(p => p.IDPersona == this.IDVigilante).ToList();
        }

        public ObjetoVigilante()
        {
        }

        public string NombreCompleto
        {
            get { return _NombreCompleto; }
            set { _NombreCompleto = value; }
        }

        public int IDVigilante
        {
            get { return _IDVigilante; }
            set { _IDVigilante = value; }
        }

        public Bitmap Imagen
        {
            get { return _Imagen; }
            set { _Imagen = value; }
        }

        public SCNObjeto_Alarma ObjetoEscena
        {
            get { return _ObjetoEscena; }
            set { _ObjetoEscena = value; }
        }

        public List<RON_DescargaNFC> ListaPasos
        {
            get { return _ListaPasos; }
            set { _ListaPasos = value; }
        }

        public RON_DescargaNFC UltimoPaso
        {
            get
            {
                // Picks the newest step by Fecha among those that have a tag, and returns null
                // when there is none.
                return
                    this.ListaPasos.OrderByDescending(f => f.Fecha)
                    .FirstOrDefault(o => o.IdRecursoTag != null);
            }
        }

        public REC_Recurso RecursoUltimoPaso
        {
            get
            {
                // Starts as an empty REC_Recurso, which is returned when there is no last step or
                // when the lookup throws. A lookup that finds no match gives null instead.
                REC_Recurso recurso = new REC_Recurso();
                try
                {
                    if(this.UltimoPaso != null)
                    {
                        // Reads UltimoPaso again, so the step list is sorted a second time.
                        recurso = _DC.REC_Recursos.FirstOrDefault(r => r.ID == this.UltimoPaso.IdRecursoTag);
                    }
                }
                catch
                {
                }
                return recurso;
            }
        }

        public override string ToString()
        {
            return this.NombreCompleto;
        }

        /// <summary>
        /// Uses the tag's Descripcion when it is not empty. Otherwise it builds the name from the
        /// REC_TipoRecurso row with ID -80 followed by the tag's NSerie.
        /// </summary>
        public string NombreTag(int IdRecurso)
        {
            string nombreTag = string.Empty;
            REC_TipoRecurso trec = _DC.REC_TipoRecursos.FirstOrDefault(tr => tr.ID == -80);
            REC_Recurso tag = Tag(IdRecurso);
            if (!string.IsNullOrEmpty(tag.Descripcion))
            {
                nombreTag = tag.Descripcion;
            }
            else
            {
                nombreTag = trec.Nombre + " " + tag.NSerie;
            }
            return nombreTag;
        }        

        public REC_Recurso Tag(int IdRecurso)
        {
            return _DC.REC_Recursos.FirstOrDefault(tr => tr.ID == IdRecurso);
        }

        public string NombreZona(int? IdZona)
        {
            string nombreZona = string.Empty;

            // A null zone ID is shown as the FMonitorRondas_FueraDelCentro resource text instead
            // of a zone name.
            if (IdZona == null)
            {
                nombreZona = global::Modulo_ControlRondas.Properties.Resources.FMonitorRondas_FueraDelCentro;
            }
            else
            {
                nombreZona = _DC.PLA_Zonas.FirstOrDefault(z => z.ID == IdZona).Nombre;
            }
            return nombreZona;
        }

        public RON_Incidencia Incidencia(int IdIncidencia)
        {
            return _DC.RON_Incidencias.FirstOrDefault(tr => tr.ID == IdIncidencia);
        }
        
    }
}
