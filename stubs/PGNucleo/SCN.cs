// Stand-in for the product's scene renderer (PGNucleo.SCN), which is not rebuilt: a tree of objects,
// each a plain area (relative to its parent) with an optional picture, drawn plainly by ControlEscena.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PGNucleo.SCN
{
    public class SCNObjeto
    {
        private readonly List<SCNObjeto> _Hijos = new List<SCNObjeto>();

        public SCNObjeto() { Visible = true; }

        public int ID { get; set; }
        public object Tag { get; set; }
        public bool Seleccionable { get; set; }
        public bool Visible { get; set; }
        public RectangleF Area { get; set; }
        public float Ancho { get { return Area.Width; } }
        public float Alto { get { return Area.Height; } }
        public string TituloToolTip { get; set; }
        public string TextoToolTip { get; set; }
        public SCNObjeto Padre { get; private set; }
        public IEnumerable<SCNObjeto> Hijos { get { return _Hijos.ToList(); } }

        /// <summary>Every object below this one (a copy, so that they can be removed while walking it).</summary>
        public IEnumerable<SCNObjeto> Descendientes
        {
            get { return _Hijos.SelectMany(h => new[] { h }.Concat(h.Descendientes)).ToList(); }
        }

        public void AñadirHijo(SCNObjeto hijo)
        {
            hijo.Padre = this;
            _Hijos.Add(hijo);
        }

        public void Eliminar()
        {
            if (Padre != null)
                Padre._Hijos.Remove(this);
            Padre = null;
        }

        public virtual void Pintar(Graphics g, RectangleF area)
        {
            g.DrawRectangle(Pens.Gray, area.X, area.Y, area.Width, area.Height);
        }
    }

    public class SCNObjeto_Zona : SCNObjeto
    {
        public bool Parpadeando { get; private set; }

        public void Parpadear(bool parpadear)
        {
            Parpadeando = parpadear;
        }

        public override void Pintar(Graphics g, RectangleF area)
        {
            if (Parpadeando && DateTime.Now.Millisecond < 500)
                g.FillRectangle(Brushes.Khaki, area);
            g.DrawRectangle(Pens.Black, area.X, area.Y, area.Width, area.Height);
            g.DrawString(Convert.ToString(TituloToolTip ?? Tag), SystemFonts.DefaultFont, Brushes.Black, area.X + 2, area.Y + 2);
        }
    }

    public class SCNObjeto_Imagen : SCNObjeto
    {
        public SCNObjeto_Imagen() { }
        public SCNObjeto_Imagen(Image imagen) { Imagen = imagen; }

        public Image Imagen { get; set; }

        public override void Pintar(Graphics g, RectangleF area)
        {
            if (Imagen != null)
                g.DrawImage(Imagen, area);
            g.DrawRectangle(Pens.SteelBlue, area.X, area.Y, area.Width, area.Height);
        }
    }

    public class SCNObjeto_Parpadeo : SCNObjeto_Imagen
    {
        public Color Color { get; set; }
        public bool Parpadeando { get; private set; }

        public void IniciarParpadeo()
        {
            Parpadeando = true;
        }

        public override void Pintar(Graphics g, RectangleF area)
        {
            if (!Parpadeando || DateTime.Now.Millisecond < 500)
                base.Pintar(g, area);
            using (var lapiz = new Pen(Color, 2))
                g.DrawRectangle(lapiz, area.X, area.Y, area.Width, area.Height);
        }
    }

    public class SCNEscena
    {
        public enum TipoModoSeleccionObjetos { PuntoAPunto }

        public SCNObjeto ObjetoRaiz { get; set; }
        public TipoModoSeleccionObjetos ModoSeleccion { get; set; }

        public IEnumerable<SCNObjeto> Objetos
        {
            get { return ObjetoRaiz == null ? new List<SCNObjeto>() : ObjetoRaiz.Descendientes; }
        }

        public void EliminarObjeto(SCNObjeto objeto)
        {
            objeto.Eliminar();
        }
    }

    /// <summary>Draws the scene's shown objects, each child inside its parent's area, with their tooltips.</summary>
    public class SCNControlEscena : Control
    {
        private readonly ToolTip _Ayuda = new ToolTip();
        private SCNObjeto _ConAyuda;
        private bool _Suspendido;

        public SCNControlEscena()
        {
            DoubleBuffered = true;
            Escena = new SCNEscena();
        }

        public SCNEscena Escena { get; set; }
        /// <summary>Decides which of the root's children are shown.</summary>
        public Func<SCNObjeto, bool> Mostrar { get; set; }

        public void SuspenderRepintado() { _Suspendido = true; }
        public void ContinuarRepintado() { _Suspendido = false; Invalidate(); }

        /// <summary>Every shown object with its area on the control, parents before their children.</summary>
        public IEnumerable<KeyValuePair<SCNObjeto, RectangleF>> Mostrados()
        {
            if (Escena.ObjetoRaiz == null)
                return new KeyValuePair<SCNObjeto, RectangleF>[0];
            return Escena.ObjetoRaiz.Hijos.Where(o => o.Visible && (Mostrar == null || Mostrar(o))).SelectMany(o => ConAreas(o, PointF.Empty)).ToList();
        }

        private static IEnumerable<KeyValuePair<SCNObjeto, RectangleF>> ConAreas(SCNObjeto objeto, PointF origen)
        {
            var area = new RectangleF(origen.X + objeto.Area.X, origen.Y + objeto.Area.Y, objeto.Area.Width, objeto.Area.Height);
            yield return new KeyValuePair<SCNObjeto, RectangleF>(objeto, area);
            foreach (var hijo in objeto.Hijos.Where(h => h.Visible))
                foreach (var par in ConAreas(hijo, area.Location))
                    yield return par;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!_Suspendido)
                foreach (var par in Mostrados())
                    par.Key.Pintar(e.Graphics, par.Value);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var objeto = Mostrados().LastOrDefault(p => p.Value.Contains(e.Location) && p.Key.TextoToolTip != null).Key;
            if (objeto != _ConAyuda)
                _Ayuda.SetToolTip(this, objeto == null ? null : objeto.TituloToolTip + Environment.NewLine + objeto.TextoToolTip);
            _ConAyuda = objeto;
        }

        /// <summary>The shown child of the root whose area holds the point.</summary>
        public SCNObjeto ObjetoEn(Point punto)
        {
            return Mostrados().LastOrDefault(p => p.Key.Padre == Escena.ObjetoRaiz && p.Value.Contains(punto)).Key;
        }
    }
}
