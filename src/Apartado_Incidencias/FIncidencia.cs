/*
 * Dialog for an incident's comment and processed flag. The caller sets Comentario and Procesado,
 * the Load handler copies them into the controls, and Guardar copies them back, sets Aceptado and
 * closes. Closing the form any other way leaves Aceptado unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Modulo_ControlRondas.Apartado_Incidencias {
    public class FIncidencia : KryptonForm {
        private IContainer components;
        private CheckBox ProcesadoCB;
        private TextBox ComentarioTB;
        private Label label1;
        private KryptonButton guardar;

        public bool Aceptado {
            get;
            set;
        }

        public string Comentario {
            get;
            set;
        }

        public bool Procesado {
            get;
            set;
        }

        public FIncidencia() {
            InitializeComponent();
        }

        /// <summary>
        /// Aceptado tells the caller the values were confirmed rather than the window simply being
        /// closed.
        /// </summary>
        void Guardar_Click(object sender, EventArgs e) {
            Aceptado = true;
            Comentario = ComentarioTB.Text;
            Procesado = ProcesadoCB.Checked;
            Close();
        }

        void FIncidencia_Load(object sender, EventArgs e) {
            ComentarioTB.Text = Comentario;
            ProcesadoCB.Checked = Procesado;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(FIncidencia));
            this.ProcesadoCB = new CheckBox();
            this.ComentarioTB = new TextBox();
            this.label1 = new Label();
            this.guardar = new KryptonButton();
            this.SuspendLayout();
            resources.ApplyResources(this.ProcesadoCB, "ProcesadoCB");
            this.ProcesadoCB.Name = "ProcesadoCB";
            this.ProcesadoCB.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.ComentarioTB, "ComentarioTB");
            this.ComentarioTB.Name = "ComentarioTB";
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.guardar, "guardar");
            this.guardar.Name = "guardar";
            this.guardar.Values.Text = resources.GetString("guardar.Values.Text");
            this.guardar.Click += new EventHandler(this.Guardar_Click);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.guardar);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ComentarioTB);
            this.Controls.Add(this.ProcesadoCB);
            this.Name = "FIncidencia";
            this.ShowIcon = false;
            this.Load += new EventHandler(this.FIncidencia_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
