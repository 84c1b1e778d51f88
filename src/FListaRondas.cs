/*
 * Shows a list of rounds in a grid and checks which one the user picks. The constructor only
 * stores the rounds and the initial index, and the panel's Load handler fills the grid. Each row
 * keeps its round in Tag, and the highest percentage among the rows after the first is tracked in
 * porcMax. Validar then copies the selected round into the public field ronda.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PGNucleo;
using PGNucleo.Controles;
using BD;

namespace Modulo_ControlRondas
{
    public partial class FListaRondas : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        BDDataContext _DC;

        public FListaRondas(BDDataContext dc, List<MockRON_Ronda> rondas, int sel)
        {
            _DC = dc;
            InitializeComponent();
            listaRondas = rondas;
            valorInicial = sel;
        }
        
        private void EscribeDatosEnControles()
        {
            _GridAntenas.Rows.Clear();
            foreach (MockRON_Ronda ronda in listaRondas)
            {
                InsertaPlantilla(_GridAntenas.Rows.Add(1), ronda);
            }
            // An initial index of -1 falls back to the first row.
            if (valorInicial == -1)
                valorInicial++;
            _GridAntenas.Rows[valorInicial].Selected = true;
        }

        private void InsertaPlantilla(int fila, MockRON_Ronda ronda)
        {
            var row = _GridAntenas.Rows[fila];
            var plantilla = ronda.plantilla;
            row.Cells[Col_Paso.Name].Value = plantilla.Nombre;
            row.Cells[Col_Mins.Name].Value = ronda.porcentaje;
            row.Tag = ronda;
            // Row 0 is left out of the maximum, so percentages 90, 40, 60 give porcMax 60.
            if (fila > 0 && porcMax < ronda.porcentaje.Value)
                porcMax = ronda.porcentaje.Value;
        }

        public MockRON_Ronda ronda;
        List<MockRON_Ronda> listaRondas;
        int valorInicial;

        int porcMax;

        public bool Validar(object sender)
        {
            var selRows = _GridAntenas.SelectedRows;
            if (selRows.Count == 0)
            {
                PGMessageBox.Error(Properties.Resources.DebeSeleccionarUnaPlantilla);
                return false;
            }
            int sel = selRows[0].Index;
            ronda = selRows[0].Tag as MockRON_Ronda;
            // Choosing the first row clears plantilla on the same round object that sits in the
            // caller's list.
            if (sel == 0)
                ronda.plantilla = null;
            // A null porcentaje makes the lifted comparison false, so no confirmation is asked.
            if (ronda != null && ronda.porcentaje < porcMax && sel != valorInicial)
            {
                return PGMessageBox.Preguntar(Properties.Resources.EstáSeguroDeQueDeseaAsignarUnaRondaNoÓptima);
            }
            return true;
        }

        private void _PGLectores_Load(object sender, EventArgs e)
        {
            EscribeDatosEnControles();
        }
    }
}
