// Stand-in for the product's generic tree (PGNucleo.ArbolGenerico): a TreeView filled from objects
// through the property names it is given (ID, parent object, text, description, position).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PGNucleo.ArbolGenerico
{
    /// <summary>
    /// SetNodos keeps the objects without duplicates, and EscribirDatosEnControl then rebuilds
    /// every node. It reads the properties named by CampoTexto, CampoDescripcion, CampoPosicion and
    /// CampoObjetoPadre through reflection, where an unset or missing name reads as null. Nodes are
    /// ordered by position, with 0 used when the position is not an int. Each node goes under its
    /// parent's node when the parent object is listed, and otherwise at the top.
    /// BuscarObjetoEnArbol walks every node depth first, matching first by reference and then by
    /// the same type with an equal CampoID value. The selection events are passed on with this
    /// control as sender.
    /// </summary>
    public class PGArbolGenerico : UserControl
    {
        public delegate void Delegate_AntesSeleccionNodo(object sender, TreeViewCancelEventArgs e);
        public delegate void Delegate_DespuesSeleccionNodo(object sender, TreeViewEventArgs e);

        public event Delegate_AntesSeleccionNodo AntesSeleccionNodo;
        public event Delegate_DespuesSeleccionNodo DespuesSeleccionNodo;

        private readonly TreeView _Arbol = new TreeView { Name = "Arbol", Dock = DockStyle.Fill, HideSelection = false };
        private List<object> _Objetos = new List<object>();

        public PGArbolGenerico()
        {
            _Arbol.BeforeSelect += (s, e) => { if (AntesSeleccionNodo != null) AntesSeleccionNodo(this, e); };
            _Arbol.AfterSelect += (s, e) => { if (DespuesSeleccionNodo != null) DespuesSeleccionNodo(this, e); };
            Controls.Add(_Arbol);
        }

        public string CampoID { get; set; }
        public string CampoObjetoPadre { get; set; }
        public string CampoTexto { get; set; }
        public string CampoDescripcion { get; set; }
        public string CampoPosicion { get; set; }
        public Type TipoNodo { get; set; }
        public List<object> ListaNodos { get; set; }
        public List<object> ListaNodosDragDropProhibido { get; set; }
        public ImageList ListaImagenes { get; set; }
        public Dictionary<object, int> AsignacionImagenes { get; set; }
        public bool NodoRaizMultiple { get; set; }
        public bool PermitirDragNDrop { get; set; }
        public bool SoloLectura { get; set; }
        public bool SuspenderRepintado { get; set; }

        public TreeNode NodoSeleccionado
        {
            get { return _Arbol.SelectedNode; }
            set { _Arbol.SelectedNode = value; }
        }

        public TreeNode NodoRaiz
        {
            get { return _Arbol.Nodes.Count > 0 ? _Arbol.Nodes[0] : null; }
        }

        public void SetNodos(Type tipo, List<object> objetos, ImageList imagenes, Dictionary<object, int> asignacionImagenes)
        {
            TipoNodo = tipo;
            _Objetos = objetos.Distinct().ToList();
            ListaImagenes = imagenes;
            AsignacionImagenes = asignacionImagenes;
        }

        private object Leer(object objeto, string campo)
        {
            var propiedad = campo == null ? null : objeto.GetType().GetProperty(campo);
            return propiedad == null ? null : propiedad.GetValue(objeto);
        }

        /// <summary>One node per object, under its parent's node when the parent is listed too, ordered by position.</summary>
        public void EscribirDatosEnControl()
        {
            _Arbol.BeginUpdate();
            _Arbol.Nodes.Clear();
            _Arbol.ImageList = ListaImagenes;
            var nodos = new Dictionary<object, TreeNode>();
            foreach (var objeto in _Objetos)
            {
                nodos[objeto] = new TreeNode { Tag = objeto };
                ActualizarObjetoEnArbol(objeto, nodos[objeto]);
            }
            foreach (var objeto in _Objetos.OrderBy(o => Leer(o, CampoPosicion) as int? ?? 0))
            {
                var padre = Leer(objeto, CampoObjetoPadre);
                (padre != null && nodos.ContainsKey(padre) ? nodos[padre].Nodes : _Arbol.Nodes).Add(nodos[objeto]);
            }
            _Arbol.EndUpdate();
        }

        private void ActualizarObjetoEnArbol(object objeto, TreeNode nodo)
        {
            nodo.Text = Convert.ToString(Leer(objeto, CampoTexto));
            nodo.ToolTipText = Convert.ToString(Leer(objeto, CampoDescripcion));
            int imagen;
            if (AsignacionImagenes != null && AsignacionImagenes.TryGetValue(objeto, out imagen))
                nodo.ImageIndex = nodo.SelectedImageIndex = imagen;
        }

        public void ActualizarObjetoEnArbol(object objeto)
        {
            var nodo = BuscarObjetoEnArbol(objeto);
            if (nodo != null)
                ActualizarObjetoEnArbol(objeto, nodo);
        }

        public void ActualizarImagenObjecto(object objeto, string claveImagen)
        {
            var nodo = BuscarObjetoEnArbol(objeto);
            if (nodo != null)
                nodo.ImageKey = nodo.SelectedImageKey = claveImagen;
        }

        /// <summary>The node of the object, or of the object of the same type with the same ID (read again since).</summary>
        public TreeNode BuscarObjetoEnArbol(object objeto)
        {
            return Todos(_Arbol.Nodes).FirstOrDefault(n => n.Tag == objeto) ?? Todos(_Arbol.Nodes).FirstOrDefault(n =>
                objeto != null && n.Tag.GetType() == objeto.GetType() && Leer(objeto, CampoID) != null && Leer(objeto, CampoID).Equals(Leer(n.Tag, CampoID)));
        }

        private static IEnumerable<TreeNode> Todos(TreeNodeCollection nodos)
        {
            foreach (TreeNode nodo in nodos)
            {
                yield return nodo;
                foreach (var hijo in Todos(nodo.Nodes))
                    yield return hijo;
            }
        }

        public void ComprimirArbol()
        {
            _Arbol.CollapseAll();
        }
    }
}
