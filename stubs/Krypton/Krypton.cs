// Stand-in for the ComponentFactory Krypton Toolkit (third-party WinForms controls, not served here):
// thin subclasses of the WinForms controls with the members that the module calls. Styles and
// palettes are accepted and ignored.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Each Krypton control here is its WinForms base control, and the style and state properties
    /// the module sets are kept in plain holder objects. Values and ValuesPrimary pass text and
    /// image straight to an inner WinForms Button or Label, and a null button text becomes an empty
    /// one. Header groups, groups and split containers each make their Panel a KryptonPanel docked
    /// to fill. The header group adds a 24-pixel bold title label after that panel, so the label
    /// docks on top first and the panel fills the space below it.
    /// </summary>
    public enum DataGridViewStyle { Custom1 }
    public enum PaletteBackStyle { ControlClient, TabSelected, GridBackgroundCustom1, PanelRibbonTab }
    public enum GridStyle { Custom1 }
    public enum HeaderStyle { Custom1 }
    [System.Flags]
    public enum PaletteDrawBorders { Top = 1, Bottom = 2, Left = 4, Right = 8 }

    public class KryptonForm : Form
    {
    }

    public class KryptonPanel : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonButton : Button
    {
        public class ValoresBoton
        {
            private readonly Button _Boton;
            internal ValoresBoton(Button boton) { _Boton = boton; }
            public string Text { get { return _Boton.Text; } set { _Boton.Text = value ?? ""; } }
        }

        public KryptonButton() { Values = new ValoresBoton(this); }
        public ValoresBoton Values { get; private set; }
    }

    public class KryptonDataGridView : DataGridView
    {
        public class EstilosGrid
        {
            public DataGridViewStyle Style { get; set; }
            public PaletteBackStyle StyleBackground { get; set; }
            public GridStyle StyleColumn { get; set; }
            public GridStyle StyleDataCells { get; set; }
            public GridStyle StyleRow { get; set; }
        }

        public KryptonDataGridView() { GridStyles = new EstilosGrid(); }
        public EstilosGrid GridStyles { get; private set; }

        // Two places where Mono's DataGridView differs from .NET's: selecting a row does not
        // deselect the others when MultiSelect is off, and a grid without data source clears its
        // selection when its binding context changes (when its window is created).
        protected override void SetSelectedRowCore(int rowIndex, bool selected)
        {
            if (selected && !MultiSelect)
                foreach (DataGridViewRow fila in SelectedRows)
                    if (fila.Index != rowIndex)
                        base.SetSelectedRowCore(fila.Index, false);
            base.SetSelectedRowCore(rowIndex, selected);
        }

        protected override void OnBindingContextChanged(System.EventArgs e)
        {
            if (DataSource != null)
                base.OnBindingContextChanged(e);
        }
    }

    public class KryptonDataGridViewTextBoxColumn : DataGridViewTextBoxColumn
    {
    }

    public class EstadoComun
    {
        public class Contenido { public Padding Padding { get; set; } }
        public class Cabecera { public Contenido Content { get; } = new Contenido(); }
        public class Borde
        {
            public PaletteDrawBorders DrawBorders { get; set; }
            public int Rounding { get; set; }
        }
        public Cabecera HeaderPrimary { get; } = new Cabecera();
        public Borde Border { get; } = new Borde();
    }

    /// <summary>Panel with a heading line above its inner Panel.</summary>
    public class KryptonHeaderGroup : KryptonPanel
    {
        public class ValoresCabecera
        {
            private readonly Label _Titulo;
            internal ValoresCabecera(Label titulo) { _Titulo = titulo; }
            public string Heading { get { return _Titulo.Text; } set { _Titulo.Text = value; } }
            public Image Image { get { return _Titulo.Image; } set { _Titulo.Image = value; } }
        }

        public KryptonHeaderGroup()
        {
            Panel = new KryptonPanel { Dock = DockStyle.Fill };
            var titulo = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(Font, FontStyle.Bold), ImageAlign = ContentAlignment.MiddleLeft, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(Panel);
            Controls.Add(titulo);
            ValuesPrimary = new ValoresCabecera(titulo);
        }

        public KryptonPanel Panel { get; private set; }
        public ValoresCabecera ValuesPrimary { get; private set; }
        public EstadoComun StateCommon { get; } = new EstadoComun();
        public HeaderStyle HeaderStylePrimary { get; set; }
        public HeaderStyle HeaderStyleSecondary { get; set; }
        public bool HeaderVisibleSecondary { get; set; }
        public PaletteBackStyle GroupBackStyle { get; set; }
    }

    public class KryptonGroup : KryptonPanel
    {
        public KryptonGroup()
        {
            Panel = new KryptonPanel { Dock = DockStyle.Fill };
            Controls.Add(Panel);
            // The border is the WinForms single line on every side, whatever StateCommon.Border
            // holds. Krypton instead draws only the sides named in DrawBorders, with the corner
            // rounding taken from Rounding.
            BorderStyle = BorderStyle.FixedSingle;
        }

        public KryptonPanel Panel { get; private set; }
        public EstadoComun StateCommon { get; } = new EstadoComun();
        public PaletteBackStyle GroupBackStyle { get; set; }
    }

    /// <summary>Two panels with a splitter between them.</summary>
    public class KryptonSplitContainer : SplitContainer
    {
        public KryptonSplitContainer()
        {
            Panel1 = new KryptonPanel { Dock = DockStyle.Fill };
            Panel2 = new KryptonPanel { Dock = DockStyle.Fill };
            base.Panel1.Controls.Add(Panel1);
            base.Panel2.Controls.Add(Panel2);
        }

        public new KryptonPanel Panel1 { get; private set; }
        public new KryptonPanel Panel2 { get; private set; }
    }

    public class KryptonComboBox : ComboBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
