/*
 * Grid variant whose selection update is overridden to do nothing.
 */
using PGNucleo.Controles;
using System.Windows.Forms;

namespace Modulo_ControlRondas
{
    public class DataGridOverride : PGDataGridEnPanel
    {
        protected override void ActualizarSeleccion()
        {
        }
    }
}
