/*
 * Holds the values of one round as plain fields: template, step range, incident count, percentage
 * and dates.
 */
using System;
using BD;

namespace Modulo_ControlRondas
{
    public class MockRON_Ronda
    {
        public RON_Plantilla plantilla;
        public int pasoInicial;
        public int pasoFinal;
        public int incidencias;
        public int? porcentaje;
        public PAC_Persona persona;
        public bool manual;
        public DateTime? fechaIni;
        public DateTime? fechaFin;
    }
}
