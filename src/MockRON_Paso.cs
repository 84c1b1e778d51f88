/*
 * Holds the values of one step as plain fields, including person, resource and incident.
 */
using System;
using BD;

namespace Modulo_ControlRondas
{
    class MockRON_Paso
    {
        public byte Tipo;
        public string CodigoRFID;
        public DateTime? Fecha;
        public int? Orden;
        public int? IDIncidencia;
        public string DescripcionIncidencia;
        public PAC_Persona persona;
        public REC_Recurso recurso;
    }
}
