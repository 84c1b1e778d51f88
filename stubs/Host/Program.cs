// Example of the host's part (the product's program is not here): it loads the module into the client
// window, which lists its sections and report views and opens them after asking the licence service.
// An argument "apartado:<ID>" or "informe:<ID>" asks to open that section or report view at start.
using System;
using System.Linq;
using System.Windows.Forms;
using PGNucleo;

namespace Host
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            PGModulo modulo = new Modulo_ControlRondas.Modulo_ControlRondas();
            var contenedor = new PGFContenedorCliente(modulo);
            Console.WriteLine("Módulo " + modulo.ID + ": " + modulo.Nombre + ", manual " + modulo.NombreFicheroManual);
            if (args.Length > 0)
            {
                string[] partes = args[0].Split(':');
                object elemento = partes[0] == "informe"
                    ? (object)modulo.VistasInforme.FirstOrDefault(v => v.ID.ToString() == partes[1])
                    : modulo.Apartados.FirstOrDefault(a => a.ID.ToString() == partes[1]);
                contenedor.Shown += (s, e) => contenedor.Abrir(elemento);
            }
            Application.Run(contenedor);
        }
    }
}
