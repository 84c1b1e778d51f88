// Stand-in for the GS120U handheld reader (a device, not rebuilt). It plays the reader on a pseudo-
// terminal pair made with socat, one end linked as /dev/ttyUSB<n> where GS120U.Conectar() finds it,
// and answers the frames that GS120U sends (STX text CR) from a records file (one record a line: the
// date-time "yyyy-MM-dd HH:mm:ss" and the tag's 10-hex code) and a password.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace LectorGS120U
{
    /// <summary>
    /// Iniciar starts socat with two linked pseudo-terminals and waits up to 100 times 50 ms for
    /// both links to appear. It then opens the second end for reading and for writing, and starts a
    /// background thread that gathers the bytes between STX and CR. That thread writes back
    /// Responder's answer, framed the same way. Responder keeps a login flag and a read position
    /// across frames: G hands out the next record only after a matching L, E rewrites the file
    /// without the records handed out, and R starts over. Dispose kills socat and closes both
    /// streams.
    /// </summary>
    public class LectorSimulado : IDisposable
    {
        private const byte STX = 2, CR = 13;
        private readonly string _Fichero;
        private readonly string _Contraseña;
        private readonly string _Enlace;
        private Process _Socat;
        private FileStream _Entrada, _Salida;
        private bool _Login;
        private int _Leidos;

        public LectorSimulado(string ficheroRegistros, string contraseña, int numeroPuerto)
        {
            _Fichero = ficheroRegistros;
            _Contraseña = contraseña;
            Puerto = "/dev/ttyUSB" + numeroPuerto;
            _Enlace = "/tmp/lectorGS120U" + numeroPuerto;
        }

        /// <summary>The serial port where the module finds the reader.</summary>
        public string Puerto { get; private set; }

        public void Iniciar()
        {
            File.Delete(Puerto);
            File.Delete(_Enlace);
            _Socat = Process.Start(new ProcessStartInfo("socat", "pty,link=" + Puerto + ",raw,echo=0 pty,link=" + _Enlace + ",raw,echo=0") { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(Puerto) && File.Exists(_Enlace)); i++)
                Thread.Sleep(50);
            _Entrada = new FileStream(_Enlace, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            _Salida = new FileStream(_Enlace, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            new Thread(Atender) { IsBackground = true }.Start();
        }

        private void Atender()
        {
            var trama = new List<byte>();
            try
            {
                int b;
                while ((b = _Entrada.ReadByte()) >= 0)
                {
                    if (b == STX)
                        trama.Clear();
                    else if (b != CR)
                        trama.Add((byte)b);
                    else
                    {
                        byte[] respuesta = Encoding.ASCII.GetBytes((char)STX + Responder(Encoding.ASCII.GetString(trama.ToArray())) + (char)CR);
                        _Salida.Write(respuesta, 0, respuesta.Length);
                        _Salida.Flush();
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private List<string> Registros()
        {
            return File.ReadAllLines(_Fichero).Where(l => l.Trim() != "").ToList();
        }

        /// <summary>The reply to one command of the reader's protocol.</summary>
        private string Responder(string orden)
        {
            switch (orden.Substring(0, 1))
            {
                case "I":
                    return "A";
                case "L":
                    _Login = orden.Substring(1) == _Contraseña;
                    return _Login ? "A" : "E";
                case "O":
                    _Login = false;
                    return "A";
                case "N":
                    return "A" + Registros().Count.ToString("X4");
                case "G":
                    if (!_Login)
                        return "D";
                    var registros = Registros();
                    if (_Leidos >= registros.Count)
                        return "E";
                    string[] partes = registros[_Leidos++].Trim().Split(' ');
                    DateTime fecha;
                    if (partes.Length != 3 || partes[2].Length != 10 || !DateTime.TryParseExact(partes[0] + " " + partes[1], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out fecha))
                        return "F";
                    return "A" + fecha.ToString("yyyyMMddHHmmss") + partes[2];
                case "E":
                    // Commit: the records read are gone from the reader.
                    File.WriteAllLines(_Fichero, Registros().Skip(_Leidos));
                    _Leidos = 0;
                    return "A";
                case "R":
                    _Leidos = 0;
                    return "A";
                case "S":
                    return "A";
                default:
                    return "C";
            }
        }

        public void Dispose()
        {
            if (_Socat != null && !_Socat.HasExited)
            {
                _Socat.Kill();
                _Socat.WaitForExit();
            }
            if (_Entrada != null)
                _Entrada.Dispose();
            if (_Salida != null)
                _Salida.Dispose();
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Uso: LectorGS120U.exe <fichero de registros> <contraseña> [número de /dev/ttyUSB, 9 por defecto]");
                return;
            }
            using (var lector = new LectorSimulado(args[0], args[1], args.Length > 2 ? int.Parse(args[2]) : 9))
            {
                lector.Iniciar();
                Console.WriteLine("Lector GS120U en " + lector.Puerto + ". Intro para terminar.");
                if (Console.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
