/*
 * Drives a reader attached to a serial port through a framed ASCII protocol. Set wraps a command
 * between STX and CR and writes it, and Get waits for the next STX…CR reply and returns its text,
 * or null on timeout. Conectar must open a port first. Each public command then writes a
 * one-letter code, with any arguments, and reads one reply. Every command except logout decides
 * its result from the reply's first character, where 'A' marks success. Progress and errors are
 * reported through the events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;

namespace Modulo_ControlRondas
{
    public class GS120U
    {
        public delegate void EventoConexion(GS120U lector, string puerto);
        public delegate void EventoDesconexion(GS120U lector);
        public delegate void EventoLogin(GS120U lector);
        public delegate void EventoLogout(GS120U lector);
        public delegate void EventoNumeroRegistrosPendientesDescarga(GS120U lector, int numRegistro);
        public delegate void EventoRegistroLeido(GS120U lector, DateTime fecha, string codigoRF, string registro);
        public delegate void EventoErrorProcesoLectura(GS120U lector, string error);
        public delegate void EventoNoRegistrosLectura(GS120U lector);

        public event EventoConexion Conexion;
        public event EventoDesconexion Desconexion;
        public event EventoLogout Logout;
        public event EventoLogin Login;
        public event EventoNumeroRegistrosPendientesDescarga NumeroRegistrosPendienteDescarga;
        public event EventoRegistroLeido RegistroLeido;
        public event EventoErrorProcesoLectura ErrorProcesoLectura;
        public event EventoNoRegistrosLectura NoRegistrosPendientesLectura;

        /// <summary>
        /// STX (2) opens a frame and CR (13) closes it, both when sending in Set and when parsing
        /// in Get.
        /// </summary>
        byte STX = 2;
        byte CR = 13;
        /// <summary>
        /// Set only by SetLogin, to whether the reader answered "A".
        /// </summary>
        private bool _Login;
        private SerialPort _PuertoSerie;

        public GS120U()
        {
            _Login = false;
            _PuertoSerie = null;
        }

        private void Set(string strMensaje)
        {
            List<byte> lstMensaje = Encoding.ASCII.GetBytes(strMensaje).ToList();

            lstMensaje.Insert(0, STX);
            lstMensaje.Add(CR);
            _PuertoSerie.Write(lstMensaje.ToArray(), 0, lstMensaje.Count);
        }

        private string Get()
        {
            return Get(200);
        }

        private string Get(int numMilisegundos)
        {
            // One-byte buffer, because the reply is scanned a byte at a time to find the frame
            // markers.
            byte[] _BufferLectura = new byte[1];
            //Leemos byte a byte hasta recibir el CR. Si el buffer sigue vacío
            //más de numMilisegundos, devolvemos null.
            List<byte> lstMensaje = null;
            // Taken once per call, so the limit counts from the start of Get and not from the last
            // byte received; a reply that stops before its CR still times out.
            DateTime tiempoEspera = DateTime.UtcNow;

            while(true)
            {
                if(_PuertoSerie.BytesToRead == 0)
                {
                    if((DateTime.UtcNow - tiempoEspera).TotalMilliseconds > numMilisegundos)
                    {
                        // Null means a timeout; callers read it as a reply other than "A".
                        return null;
                    }
                }
                else
                {



                    _PuertoSerie.Read(_BufferLectura, 0, 1);
                    // Each STX starts a fresh frame and drops any partial one. Bytes that arrive
                    // before the first STX are ignored.
                    if(_BufferLectura[0] == STX)
                    {
                        lstMensaje = new List<byte>();
                    }
                    else if(_BufferLectura[0] == CR && lstMensaje != null)
                    {
                        // Returns the frame body without its STX and CR. For example, the bytes
                        // STX 'A' CR give "A".
                        return Encoding.ASCII.GetString(lstMensaje.ToArray());
                    }
                    else if(lstMensaje != null)
                    {
                        lstMensaje.Add(_BufferLectura[0]);
                    }
                }
            }
        }

        public bool Conectar(string puertoSerie)
        {
            try
            {
                if(_PuertoSerie != null)
                {
                    this.Desconectar();
                }

                // Fixed link settings: 19200 baud, 8 data bits, no parity, one stop bit, no flow
                // control.
                _PuertoSerie = new SerialPort();
                _PuertoSerie.PortName = puertoSerie;
                _PuertoSerie.BaudRate = 19200;
                _PuertoSerie.Parity = Parity.None;
                _PuertoSerie.DataBits = 8;
                _PuertoSerie.StopBits = StopBits.One;
                _PuertoSerie.Handshake = Handshake.None;
                _PuertoSerie.Open();

                if(this.Conexion != null)
                {
                    this.Conexion.Invoke(this, puertoSerie);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Tries each serial port name in turn and sends "I" on every port that opens. The first
        /// port that returns any framed reply within 200 ms is kept and its name returned. Ports
        /// that stay silent are closed again, and null means no port answered.
        /// </summary>
        public string Conectar()
        {
            string[] arrPuertos = SerialPort.GetPortNames();
            foreach(string puerto in arrPuertos)
            {
                if(this.Conectar(puerto))
                {
                    this.Set("I");
                    string ret = Get();
                    if(ret == null)
                    {
                        Desconectar();
                    }
                    else
                    {
                        return puerto;
                    }
                }
            }
            return null;
        }

        public void Desconectar()
        {
            if(_PuertoSerie != null)
            {
                _PuertoSerie.Close();
                _PuertoSerie.Dispose();
            }
            _PuertoSerie = null;
            // Raised even when no port was open.
            if(this.Desconexion != null)
            {
                this.Desconexion.Invoke(this);
            }
        }

        public bool SetLogin(string password)
        {
            this.Set("L" + password);
            string strRetorno = this.Get();
            // Only an exact "A" counts as logged in; a timeout gives null and so false.
            _Login = strRetorno == "A";
            // Login fires whether or not the password was accepted, so handlers must check the
            // return value.
            if(this.Login != null)
            {
                this.Login.Invoke(this);
            }
            return _Login;
        }

        public void SetLogout()
        {
            this.Set("O");
            // The reply is read only to consume it, and its content is not checked.
            this.Get();
            if(this.Logout != null)
            {
                this.Logout.Invoke(this);
            }
        }

        public int GetNumRegistros()
        {
            this.Set("N");
            string strRetorno = this.Get();
            // A null reply from a timeout makes the comparison false, so -1 is returned.
            if(strRetorno?[0] == 'A')
            {
                // The four characters after 'A' are a hexadecimal count. For example, the reply
                // "A001F" gives 0x001F = 31.
                int numRegistro = int.Parse(strRetorno.Substring(1, 4), System.Globalization.NumberStyles.HexNumber);
                if(this.NumeroRegistrosPendienteDescarga != null)
                {
                    this.NumeroRegistrosPendienteDescarga.Invoke(this, numRegistro);
                }
                return numRegistro;
            }
            return -1;
        }

        public int GetNextRegistro(out DateTime fecha, out string codigo)
        {
            this.Set("G");
            string strRetorno = this.Get();
            // Defaults returned when there is no record: the current local time and a null code.
            fecha = DateTime.Now;
            codigo = null;
            // Characters 1 to 8 hold the date as yyyyMMdd and 9 to 14 the time as HHmmss, parsed
            // with the invariant culture.
            if(strRetorno?[0] == 'A') // Hay registro
            {
                string strFecha = strRetorno.Substring(1, 8) + " " + strRetorno.Substring(9, 6);
                fecha = DateTime.ParseExact(strFecha, "yyyyMMdd HHmmss", System.Globalization.CultureInfo.InvariantCulture);
                // Cogemos los 10 últimos caracteres, que son el código del TAG en hexadecimal
                // (uid de 5 bytes).
                codigo = strRetorno.Substring(strRetorno.Count() - 10, 10);
                if(RegistroLeido != null)
                {
                    RegistroLeido.Invoke(this, fecha, codigo, strRetorno);
                }

                // Return codes: 1 means a record was read, 0 means none are left, and -1 means any
                // error, including a timeout.
                return 1;
            }
            else if(strRetorno?[0] == 'E') // No hay registros
            {
                if(NoRegistrosPendientesLectura != null)
                {
                    NoRegistrosPendientesLectura.Invoke(this);
                }
                return 0;
            }
            else if(strRetorno?[0] == 'D') // Acceso denegado, necesita Login
            {
                if(ErrorProcesoLectura != null)
                {
                    this.ErrorProcesoLectura.Invoke(this, "Acceso denegado");
                }
                return -1;
            }
            else if(strRetorno?[0] == 'F') // Lectura erronea
            {
                if(ErrorProcesoLectura != null)
                {
                    this.ErrorProcesoLectura.Invoke(this, "Error en el proceso de lectura");
                }
                return -1;
            }
            else
            {
                if(ErrorProcesoLectura != null)
                {
                    this.ErrorProcesoLectura.Invoke(this, "Error indeterminado en el proceso de lectura");
                }
                return -1;
            }
        }

        /// <summary>
        /// Overload for callers that only need the return code and rely on the RegistroLeido event
        /// for the data.
        /// </summary>
        public int GetNextRegistro()
        {
            DateTime fecha;
            string codigo;

            return this.GetNextRegistro(out fecha, out codigo);
        }

        /// <summary>
        /// Sends "R" and succeeds only on a reply that starts with 'A'.
        /// </summary>
        public bool RollbackTransaction()
        {
            this.Set("R");
            string sRetorno = this.Get();
            if(sRetorno?[0] == 'A')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends "E" and succeeds only on a reply that starts with 'A'.
        /// </summary>
        public bool CommitTransaction()
        {
            this.Set("E");
            string strRetorno = this.Get();
            if(strRetorno?[0] == 'A')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends "S" followed by the PC's local time as 14 digits in yyyyMMddHHmmss form. Only a
        /// reply that starts with 'A' gives true; 'I', 'C', any other reply and a timeout all give
        /// false.
        /// </summary>
        public bool PonerHora()
        {
            this.Set("S" + DateTime.Now.ToString("yyyyMMddHHmmss"));
            string strRetorno = this.Get();
            if(strRetorno?[0] == 'A')
            {
                return true;
            }
            else if(strRetorno?[0] == 'I')
            {
                return false;
            }
            else if(strRetorno?[0] == 'C')
            {
                return false;
            }
            else
            {
                return false;
            }
        }
    }
}
