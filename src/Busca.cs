/*
 * Builds three ready-made search definitions for patrol-round data, each a PGConfigBuscadorSQL
 * that pairs a SQL view with the filter fields a user can fill in and the columns shown in the
 * results. Every search and result field name repeats a column alias from that method's VistaSQL,
 * so renaming an alias in the query means renaming the matching field entries too. All three start
 * without running a query and let the user configure the search. The methods share no state; each
 * call assembles its configuration from scratch, and only Rondas sets a key column and a sort
 * order.
 */
using PGNucleo;
using PGNucleo.Clases.Areas;
using PGNucleo.Clases.Areas.PGBuscador;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace Modulo_ControlRondas
{
    /// <summary>
    /// Stateless holder: every method builds and returns a new configuration object, so a caller
    /// can change the one it receives without affecting later calls.
    /// </summary>
    public static class Busca
    {
        /// <summary>
        /// Lists downloads with the round read from each one; the left joins keep a download with
        /// no round, template or person, and those columns then come back null. ID is the
        /// download's ID, so a download joined to several rounds gives several rows with the same
        /// ID. Ronda is null when no template matched and 'Libre' when a template matched but has
        /// no name. Discrepancia is real minus estimated minutes, for example 52 − 45 = 7, and in
        /// SQL it is null whenever either side is null.
        /// </summary>
        public static PGConfigBuscadorSQL Rondas()
        {
            // Results are keyed on ID and sorted on FechaInicio with OrdenarAscendente false, so
            // the latest round start comes first; nothing is queried until the user runs a search.
            return new PGConfigBuscadorSQL
            {
                BuscarAlIniciar = false,
                PermitirConfigurarBusqueda = true,

                VistaSQL = "select d.ID, d.Fecha,r.Manual,r.FechaInicio,r.FechaFin,r.Minutos, " +
                "r.Incidencias, per.NombreCompleto as Vigilante, " +
                "case when p.id is null then null else coalesce(p.Nombre,'Libre') end as Ronda, " +
                "r.Porcentaje, p.DuracionEstimada, r.Minutos - p.DuracionEstimada as Discrepancia " +
                $"from RON_Descarga d " +
                $"left join RON_Ronda as r on r.IDDescarga = d.ID " +
                $"left join RON_Plantilla as p on r.IDPlantilla = p.ID " +
                $"left join PAC_Persona as per on per.ID = r.IDPersona",

                CamposBusqueda =
                {
                    new PGCampoBusqueda_RangoFecha("FechaInicio",Properties.Resources.InicioDeRonda, formato: PGFormatoFecha.FechaHoraCompletaConSegundos)
                    {
                        // Fecha further down filters on the download's date (d.Fecha), while
                        // FechaInicio and FechaFin filter on the round's own start and end
                        // columns. All three use the same full date-time format with seconds.
                        TextoAyuda = Properties.Resources.FechaDelPrimerPasoDeRonda
                    },
                    new PGCampoBusqueda_RangoFecha("FechaFin",Properties.Resources.FinDeRonda, formato: PGFormatoFecha.FechaHoraCompletaConSegundos)
                    {
                        TextoAyuda = Properties.Resources.FechaDelÚltimoPasoDeRonda
                    },
                    new PGCampoBusqueda_Numero("DuracionEstimada",Properties.Resources.DuraciónRonda)
                    {
                        TextoAyuda = Properties.Resources.MinutosTeóricosEntreElPrimerYElÚltimoPasoDeRonda
                    },
                    new PGCampoBusqueda_Numero("Minutos",Properties.Resources.Minutos)
                    {
                        TextoAyuda = Properties.Resources.MinutosRealesEntreElPrimerYElÚltimoPasoDeRonda
                    },
                    new PGCampoBusqueda_Numero("Discrepancia",Properties.Resources.Discrepancia)
                    {
                        TextoAyuda = Properties.Resources.MinutosRealesMenosMinutosTeóricos
                    },
                    new PGCampoBusqueda_Numero("Incidencias",Properties.Resources.Incdencias)
                    {
                        TextoAyuda = Properties.Resources.Incdencias
                    },
                    new PGCampoBusqueda_Cadena("Vigilante",Properties.Resources.Vigilante)
                    {
                        TextoAyuda = Properties.Resources.Vigilante
                    },
                    new PGCampoBusqueda_Cadena("Ronda",Properties.Resources.Ronda)
                    {
                        TextoAyuda = Properties.Resources.NombreDeLaPlantilla
                    },
                    new PGCampoBusqueda_Numero("Porcentaje",Properties.Resources.Porcentaje)
                    {
                        TextoAyuda = Properties.Resources.Porcentaje
                    },
                    new PGCampoBusqueda_SiNo("Manual",Properties.Resources.Editada)
                    {
                        TextoAyuda = Properties.Resources.RondaEditadaManualmente
                    },
                    new PGCampoBusqueda_RangoFecha("Fecha",Properties.Resources.Descarga, formato: PGFormatoFecha.FechaHoraCompletaConSegundos)
                    {
                        TextoAyuda = Properties.Resources.FechaDeDescarga
                    },
                },

                CamposResultado =
                {
                    new PGCampoResultado("ID","ID",false),
                    new PGCampoResultado("FechaInicio",Properties.Resources.InicioDeRonda),
                    new PGCampoResultado("FechaFin",Properties.Resources.FinDeRonda),
                    new PGCampoResultado("Vigilante",Properties.Resources.Vigilante),
                    new PGCampoResultado("Ronda",Properties.Resources.Ronda),
                    new PGCampoResultado("Porcentaje",Properties.Resources.Porcentaje),
                    new PGCampoResultado("Manual",Properties.Resources.Editada),
                    new PGCampoResultado("DuracionEstimada",Properties.Resources.DuraciónRonda),
                    new PGCampoResultado("Discrepancia",Properties.Resources.Discrepancia),
                    new PGCampoResultado("Minutos","Minutos"),
                    new PGCampoResultado("Incidencias",Properties.Resources.Incdencias),
                    new PGCampoResultado("Fecha",Properties.Resources.Descarga),
                },

                CampoID = "ID",
                CampoOrden = "FechaInicio",
                OrdenarAscendente = false

            };
        }
        /// <summary>
        /// Lists the steps defined in each round template, one row per RON_MarcaPlantilla entry.
        /// The inner joins drop any template that has no marks and any mark whose resource row is
        /// missing. The aliases cross over: the resource's NSerie column is shown as the step name
        /// (Nombre), and its Nombre column is shown as the RFID code (Codigo). ID is the template's
        /// ID, so all steps of one template share it, and IDRecurso tells them apart by resource.
        /// </summary>
        public static PGConfigBuscadorSQL Pasos()
        {
            // Unlike Rondas, this configuration sets no CampoID, CampoOrden or sort direction.
            return new PGConfigBuscadorSQL
            {
                BuscarAlIniciar = false,
                PermitirConfigurarBusqueda = true,

                VistaSQL = 
                $"select " +
                $" p.ID,r.id as IDRecurso, p.Nombre as NombreRonda, " +
                $"r.NSerie as Nombre, m.RetrasoEstimado, r.Nombre as Codigo, m.Orden " +
                $"from RON_Plantilla p join RON_MarcaPlantilla m on m.IDPlantilla = p.ID join REC_Recurso r on m.IDRecurso = r.ID",

                CamposBusqueda =
                {
                    new PGCampoBusqueda_Cadena("NombreRonda",Properties.Resources.NombreRonda)
                    {
                        // NombreRonda comes from the template (p.Nombre), not from a recorded
                        // round. RetrasoEstimado and Orden come straight from the mark table but
                        // are set up below as text (Cadena) search fields, not number fields.
                        TextoAyuda = Properties.Resources.NombreDeLaRonda
                    },
                    new PGCampoBusqueda_Cadena("Nombre",Properties.Resources.NombrePaso)
                    {
                        TextoAyuda = Properties.Resources.NombreDelPasoDeRonda
                    },
                    new PGCampoBusqueda_Cadena("Codigo",Properties.Resources.CódigoRFID)
                    {
                        TextoAyuda = Properties.Resources.CódigoRFIDDelBotónDeRonda
                    },
                    new PGCampoBusqueda_Cadena("RetrasoEstimado",Properties.Resources.RetrasoEstimado)
                    {
                        TextoAyuda = Properties.Resources.RetrasoEstimado
                    },
                    new PGCampoBusqueda_Cadena("Orden",Properties.Resources.Orden)
                    {
                        TextoAyuda = Properties.Resources.OrdenDePaso
                    },
                },

                CamposResultado =
                {
                    new PGCampoResultado("ID","ID",false),
                    new PGCampoResultado("IDRecurso","IDRecurso",false),
                    new PGCampoResultado("NombreRonda",Properties.Resources.NombreRonda),
                    new PGCampoResultado("Nombre",Properties.Resources.NombrePaso),
                    new PGCampoResultado("Codigo",Properties.Resources.CódigoRFID),
                    new PGCampoResultado("RetrasoEstimado",Properties.Resources.Retraso),
                    new PGCampoResultado("Orden",Properties.Resources.Orden),
                },
            };
        }
        /// <summary>
        /// Lists every step recorded in each round. The query joins a round to its download and
        /// that download's RON_Paso rows, then keeps only the steps whose Orden lies from
        /// PasoInicial+1 to PasoFinal+1. For example, PasoInicial 3 and PasoFinal 7 keep Orden 4
        /// through 8. Minutos is DATEDIFF in minutes from the round's start to the step's time: a
        /// start at 10:00 and a step at 10:17 give 17. DATEDIFF counts minute boundaries crossed,
        /// so 10:00:59 to 10:01:00 already counts as 1. The inner join on RON_TipoPaso drops steps
        /// whose Tipo has no type row. ID is the round's ID, so all steps of a round share it.
        /// </summary>
        public static PGConfigBuscadorSQL Detalles()
        {
            // The localized label is pasted into the SQL inside single quotes, so each quote in it
            // is doubled to keep it from closing the literal early; for example, d'obra becomes
            // 'd''obra'. A null resource interpolates as nothing, which leaves an empty literal.
            string RondaLibre = Properties.Resources.RondaLibre?.Replace("'", "''");
            // Here COALESCE puts in the localized label whenever pl.Nombre is null, including when
            // no template joined at all. Rondas, by contrast, returns null in that case and uses
            // 'Libre' only for an existing template that has no name.
            return new PGConfigBuscadorSQL
            {
                BuscarAlIniciar = false,
                PermitirConfigurarBusqueda = true,

                VistaSQL = $"select r.ID, p.Fecha, tp.Nombre as TipoPaso, pe.NombreCompleto as Vigilante, " +
                $"rec.NSerie as NombrePaso, DATEDIFF(minute, r.FechaInicio, p.Fecha) as Minutos, " +
                $"Coalesce(pl.Nombre,'{RondaLibre}') as NombreRonda,r.FechaInicio, r.FechaFin, pl.DuracionEstimada, " +
                $"r.Minutos as DuracionReal, r.Minutos - pl.DuracionEstimada as Discrepancia, " +
                $"r.Incidencias, r.Manual, p.Orden " +
                $"from RON_Ronda r join RON_Descarga d on r.IDDescarga = d.ID " +
                $"join RON_Paso p on p.IDDescarga = d.ID " +
                $"left join PAC_Persona pe on pe.ID = r.IDPersona " +
                $"left join REC_Recurso rec on rec.ID = p.IDRecurso " +
                $"left join RON_Plantilla pl on pl.ID = r.IDPlantilla " +
                $"join RON_TipoPaso tp on tp.ID = p.Tipo " +
                $"where p.Orden <= r.PasoFinal+1 and p.Orden >= r.PasoInicial + 1",

                CamposBusqueda =
                {
                    new PGCampoBusqueda_RangoFecha("Fecha",Properties.Resources.Fecha, formato: PGFormatoFecha.FechaHoraCompletaConSegundos)
                    {
                        // Fecha here is the step's own time (p.Fecha). The type filter below fills
                        // its list from RON_TipoPaso, and because it is not Obligatorio, a search
                        // can run without choosing a type. The result list shows Orden, but no
                        // search field is defined for it.
                        TextoAyuda = Properties.Resources.FechaDelPasoDeRonda
                    },
                    new PGCampoBusqueda_ComboBox("TipoPaso",Properties.Resources.TipoDePaso)
                    {
                        DataSourceSQL = $"SELECT ID, Nombre FROM RON_TipoPaso",
                        DisplayMember = "Nombre",
                        // The view's TipoPaso column holds the type's name, so the name is the value.
                        ValueMember = "Nombre",
                        Obligatorio = false,
                        TextoAyuda = Properties.Resources.TipoDePaso,
                        Configurable = true
                    },
                    new PGCampoBusqueda_Cadena("NombrePaso",Properties.Resources.NombreDePaso)
                    {
                        TextoAyuda = Properties.Resources.NombreDelPaso
                    },
                    new PGCampoBusqueda_Cadena("Vigilante",Properties.Resources.Vigilante)
                    {
                        TextoAyuda = Properties.Resources.VigilanteQueHaRealizadoElPaso
                    },
                    new PGCampoBusqueda_Numero("Minutos",Properties.Resources.Minutos)
                    {
                        TextoAyuda = Properties.Resources.MinutosDesdeElInicioDeRonda
                    },
                    new PGCampoBusqueda_Cadena("NombreRonda",Properties.Resources.NombreDeRonda)
                    {
                        TextoAyuda = Properties.Resources.NombreDeLaRondaCorrespondienteAlPaso
                    },
                    new PGCampoBusqueda_RangoFecha("FechaInicio",Properties.Resources.InicioDeRonda, formato: PGFormatoFecha.FechaHoraCompletaConSegundos)
                    {
                        TextoAyuda = Properties.Resources.FechaDelPrimerPasoDeRonda
                    },
                    new PGCampoBusqueda_RangoFecha("FechaFin",Properties.Resources.FinDeRonda, formato: PGFormatoFecha.FechaHoraCompletaConSegundos)
                    {
                        TextoAyuda = Properties.Resources.FechaDelÚltimoPasoDeRonda
                    },
                    new PGCampoBusqueda_Numero("DuracionEstimada",Properties.Resources.DuraciónEstimada)
                    {
                        TextoAyuda = Properties.Resources.DuraciónTeoricaDeLaRondaEnMinutos
                    },
                    new PGCampoBusqueda_Numero("DuracionReal",Properties.Resources.DuraciónReal)
                    {
                        TextoAyuda = Properties.Resources.DuraciónRealDeLaRondaEnMinutos
                    },
                    new PGCampoBusqueda_Numero("Discrepancia",Properties.Resources.Discrepancia)
                    {
                        TextoAyuda = Properties.Resources.DiferenciaEntreLaDuraciónRealYLaTeóricaEnMinutos
                    },
                    new PGCampoBusqueda_Numero("Incidencias",Properties.Resources.Incdencias)
                    {
                        TextoAyuda = Properties.Resources.IncidenciasRegistradasDuranteLaRonda
                    },
                    new PGCampoBusqueda_SiNo("Manual",Properties.Resources.Editada)
                    {
                        TextoAyuda = Properties.Resources.IndicaSiLaRondaHaSidoEditadaManualmente
                    }
                },

                CamposResultado =
                {
                    new PGCampoResultado("ID","ID",false),
                    new PGCampoResultado("Fecha",Properties.Resources.Fecha),
                    new PGCampoResultado("TipoPaso",Properties.Resources.TipoDePaso),
                    new PGCampoResultado("NombrePaso",Properties.Resources.NombreDelPaso),
                    new PGCampoResultado("Vigilante",Properties.Resources.Vigilante),
                    new PGCampoResultado("Minutos",Properties.Resources.Minutos),
                    new PGCampoResultado("NombreRonda",Properties.Resources.NombreDeLaRonda),
                    new PGCampoResultado("FechaInicio",Properties.Resources.InicioDeRonda),
                    new PGCampoResultado("FechaFin",Properties.Resources.FinDeRonda),
                    new PGCampoResultado("DuracionEstimada",Properties.Resources.MinsEst),
                    new PGCampoResultado("DuracionReal",Properties.Resources.MinsReales),
                    new PGCampoResultado("Discrepancia",Properties.Resources.Discrepancia),
                    new PGCampoResultado("Incidencias",Properties.Resources.Incdencias),
                    new PGCampoResultado("Manual",Properties.Resources.Editada),
                    new PGCampoResultado("Orden",Properties.Resources.Orden),
                }
            };
        }
    }
}
