// Stand-in for the product's framework (PGNucleo): the modal dialog that holds a control, the message
// boxes, the error log and the picture and colour helpers.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PGNucleo
{
    /// <summary>
    /// Modal window holding a control with Aceptar and Cancelar. Aceptar first checks the fields of a
    /// GestorClase, then asks every OnAceptar handler; any false keeps the window open.
    /// </summary>
    public class PGDialogoModal : Form
    {
        public delegate bool Delegate_General(object sender);
        public event Delegate_General OnAceptar;

        public System.Windows.Forms.Control Control { get; private set; }

        public bool Mostrar(string titulo, string descripcion, System.Windows.Forms.Control contenido)
        {
            Control = contenido;
            Text = titulo;
            var formulario = contenido as Form;
            if (formulario != null)
            {
                formulario.TopLevel = false;
                formulario.FormBorderStyle = FormBorderStyle.None;
                formulario.Visible = true;
                // Mono's ShowDialog disables every other open form, the held one too.
                Shown += (s, e) => formulario.Enabled = true;
            }
            var botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var cancelar = new Button { Name = "Cancelar", Text = "Cancelar", DialogResult = DialogResult.Cancel };
            var aceptar = new Button { Name = "Aceptar", Text = "Aceptar" };
            aceptar.Click += Aceptar_Click;
            botones.Controls.Add(cancelar);
            botones.Controls.Add(aceptar);
            ClientSize = new Size(Math.Max(contenido.Width, 300), contenido.Height + botones.Height + (string.IsNullOrEmpty(descripcion) ? 0 : 24));
            contenido.Dock = DockStyle.Fill;
            Controls.Add(contenido);
            if (!string.IsNullOrEmpty(descripcion))
                Controls.Add(new Label { Dock = DockStyle.Top, Height = 24, Text = descripcion });
            Controls.Add(botones);
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = cancelar;
            return ShowDialog() == DialogResult.OK;
        }

        private void Aceptar_Click(object sender, EventArgs e)
        {
            var gestor = Control as GestorClase;
            if (gestor != null && !gestor.ValidarCampos())
                return;
            if (OnAceptar != null)
                foreach (Delegate_General manejador in OnAceptar.GetInvocationList())
                    if (!manejador(this))
                        return;
            DialogResult = DialogResult.OK;
        }
    }

    public static class PGMessageBox
    {
        public static void Error(string mensaje)
        {
            MessageBox.Show(mensaje, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Avisar(string mensaje)
        {
            Avisar(mensaje, "Aviso");
        }

        public static void Avisar(string mensaje, string titulo)
        {
            MessageBox.Show(mensaje, titulo, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static bool Preguntar(string mensaje)
        {
            return MessageBox.Show(mensaje, "Pregunta", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }

    public static class PGLog
    {
        public static void LogError(string origen, Exception ex)
        {
            Console.Error.WriteLine(origen + ": " + ex);
        }
    }

    public static class PGUtilidades
    {
        /// <summary>The picture scaled to the size; a blank bitmap when there is none.</summary>
        public static Bitmap GenerarBitmapDeImagen(Image imagen, Size tamaño)
        {
            var bitmap = new Bitmap(Math.Max(tamaño.Width, 1), Math.Max(tamaño.Height, 1));
            if (imagen != null)
                using (var g = Graphics.FromImage(bitmap))
                    g.DrawImage(imagen, 0, 0, bitmap.Width, bitmap.Height);
            return bitmap;
        }
    }

    public static class RGBHSL
    {
        /// <summary>The colour with its lightness (HSL, 0 to 1) set to the given value.</summary>
        public static Color SetBrightness(Color color, double brillo)
        {
            double h = color.GetHue() / 360.0, s = color.GetSaturation(), l = brillo;
            double q = l < 0.5 ? l * (1 + s) : l + s - l * s, p = 2 * l - q;
            return Color.FromArgb(color.A, Canal(p, q, h + 1 / 3.0), Canal(p, q, h), Canal(p, q, h - 1 / 3.0));
        }

        private static int Canal(double p, double q, double t)
        {
            t = t < 0 ? t + 1 : t > 1 ? t - 1 : t;
            double v = t < 1 / 6.0 ? p + (q - p) * 6 * t : t < 0.5 ? q : t < 2 / 3.0 ? p + (q - p) * (2 / 3.0 - t) * 6 : p;
            return Math.Max(0, Math.Min(255, (int)Math.Round(v * 255)));
        }
    }
}
