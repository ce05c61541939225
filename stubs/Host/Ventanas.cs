// Stand-in for the host's screen windows: PGVentana (with PGCategoriaVentana), PGVentanaCliente (a screen shown in
// the container) and PGVentanaEntidad (a screen over one PGEntidadBD, joined to the container's toolbar).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using PGNucleo.Clases.Areas.PGBuscador;

namespace PGNucleo
{
    public class PGVentana : Form
    {
        /// <summary>
        /// False when the container builds a window only to ask it something (its ClaseEntidad): the window then
        /// builds no controls.
        /// </summary>
        public static bool InicializarComponentes = true;

        /// <summary>
        /// Una categoría de la ventana: su panel se muestra en una pestaña con su título.
        /// </summary>
        public class PGCategoriaVentana
        {
            private bool _SoloLectura;
            public string Titulo { get; set; }
            public string Descripcion { get; set; }
            public bool IncluirTituloEnDescripcion { get; set; }
            public int NumPanel { get; set; }
            public Control Panel { get; set; }
            public bool SoloLectura
            {
                get { return _SoloLectura; }
                set
                {
                    _SoloLectura = value;
                    if (Panel != null) Panel.Enabled = !value;
                }
            }
        }
    }

    /// <summary>
    /// Ayuda emergente de los controles: título y texto (la imagen no se muestra).
    /// </summary>
    public class PGToolTipVentana : ToolTip
    {
        public void SetTitulo(Control control, string titulo) { SetToolTip(control, (titulo + "\n" + GetToolTip(control)).Trim()); }
        public void SetTexto(Control control, string texto) { SetToolTip(control, (GetToolTip(control) + "\n" + texto).Trim()); }
        public void SetImagen(Control control, Image imagen) { }
    }

    public class PGVentanaCliente : PGVentana
    {
        protected KryptonPanel _PanelFondo = new KryptonPanel { Dock = DockStyle.Fill };
        protected KryptonPanel PanelCategoria1 = new KryptonPanel(), PanelCategoria2 = new KryptonPanel(), PanelCategoria3 = new KryptonPanel(),
            PanelCategoria4 = new KryptonPanel(), PanelCategoria5 = new KryptonPanel(), PanelCategoria6 = new KryptonPanel(),
            PanelCategoria7 = new KryptonPanel(), PanelCategoria8 = new KryptonPanel(), PanelCategoria9 = new KryptonPanel(),
            PanelCategoria10 = new KryptonPanel(), PanelCategoria11 = new KryptonPanel(), PanelCategoria12 = new KryptonPanel(),
            PanelCategoria13 = new KryptonPanel(), PanelCategoria14 = new KryptonPanel(), PanelCategoria15 = new KryptonPanel(),
            PanelCategoria16 = new KryptonPanel(), PanelCategoria17 = new KryptonPanel(), PanelCategoria18 = new KryptonPanel(),
            PanelCategoria19 = new KryptonPanel(), PanelCategoria20 = new KryptonPanel();
        protected PGToolTipVentana ToolTipVentana = new PGToolTipVentana();

        public List<PGCategoriaVentana> Categorias { get; } = new List<PGCategoriaVentana>();
        public bool HabilitarCategorias { get; set; } = true;
        public bool SoloLectura { get; set; }
        public PGFContenedorCliente.PGFContenedorCliente ContenedorCliente { get { return PGFContenedorCliente.PGFContenedorCliente.IContenedorCliente; } }

        public PGVentanaCliente()
        {
            Controls.Add(_PanelFondo);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!HabilitarCategorias || Categorias.Count == 0) return;
            TabControl pestanas = new TabControl { Name = "Categorias", Dock = DockStyle.Fill };
            foreach (PGCategoriaVentana categoria in Categorias.OrderBy(c => c.NumPanel))
            {
                TabPage pestana = new TabPage(categoria.Titulo) { ToolTipText = categoria.Descripcion };
                categoria.Panel.Dock = DockStyle.Fill;
                pestana.Controls.Add(categoria.Panel);
                pestanas.TabPages.Add(pestana);
            }
            _PanelFondo.Controls.Add(pestanas);
        }
    }

    /// <summary>
    /// Ventana de una entidad: Nuevo, Buscar, Guardar, Eliminar y Actualizar de la barra van por la entidad y por los
    /// métodos PGIFormularioEntidad del formulario.
    /// </summary>
    public class PGVentanaEntidad : PGVentanaCliente, PGIFormulario
    {
        private Label _EtiquetaEspecial = new Label { Dock = DockStyle.Top, AutoSize = true, ForeColor = Color.DarkBlue, Visible = false };
        private Label _EtiquetaError = new Label { Name = "ErrorGeneral", Dock = DockStyle.Top, AutoSize = true, ForeColor = Color.Red, Visible = false };

        private bool _Cargada;
        public PGEntidadBD Entidad { get; private set; }

        public PGVentanaEntidad()
        {
            Controls.Add(_EtiquetaError);
            Controls.Add(_EtiquetaEspecial);
            _PanelFondo.BringToFront();
        }

        PGIFormularioEntidad Formulario { get { return (PGIFormularioEntidad)this; } }

        public string TextoEspecial
        {
            get { return _EtiquetaEspecial.Text; }
            set
            {
                _EtiquetaEspecial.Text = value;
                _EtiquetaEspecial.Visible = !string.IsNullOrEmpty(value);
            }
        }

        public void MostrarErrorGeneral(string mensaje)
        {
            _EtiquetaError.Text = _EtiquetaError.Visible ? _EtiquetaError.Text + "\n" + mensaje : mensaje;
            _EtiquetaError.Visible = true;
        }

        /// <summary>
        /// Carga en la ventana la entidad con ese id, o una nueva si id es null.
        /// </summary>
        public void AbrirEntidad(int? id)
        {
            PGEntidadBD entidad = (PGEntidadBD)Activator.CreateInstance(Formulario.ClaseEntidad);
            if (id == null) entidad.Nuevo(); else entidad.Cargar(id.Value);
            if (Entidad != null) Entidad.Dispose();
            Entidad = entidad;
            _EtiquetaError.Visible = false;
            if (_Cargada) Formulario.EscribirDatosEnControles();
            ContenedorCliente?.ActualizarBarraHerramientas();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (Entidad == null) AbrirEntidad(null);
            base.OnLoad(e);
            _Cargada = true;
            Formulario.EscribirDatosEnControles();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Entidad != null) Entidad.Dispose();
            base.Dispose(disposing);
        }

        public virtual bool PermitirMultiplesInstancias { get { return true; } }
        public virtual bool BotonNuevoActivo { get { return !SoloLectura; } }
        public virtual bool BotonBuscarActivo { get { return true; } }
        public virtual bool BotonGuardarActivo { get { return !SoloLectura; } }
        public virtual bool BotonEliminarActivo { get { return !SoloLectura && Entidad != null && Entidad.ID != 0; } }
        public virtual bool BotonActualizarActivo { get { return true; } }
        public virtual bool BotonImprimirActivo { get { return false; } }
        public virtual bool BotonDeshacerActivo { get { return false; } }

        public virtual void OnBotonNuevo() { AbrirEntidad(null); }

        public virtual void OnBotonBuscar()
        {
            int? id = PGBuscador.BuscarElementoModal(Entidad.ConfiguracionBuscador);
            if (id != null) AbrirEntidad(id);
        }

        public virtual void OnBotonGuardar()
        {
            _EtiquetaError.Visible = false;
            if (!Formulario.ValidarControles()) return;
            Formulario.LeerDatosDeControles();
            try
            {
                Entidad.Guardar();
            }
            catch (Exception ex)
            {
                PGMessageBox.Error(ex.Message, Entidad.NombreTipo);
                return;
            }
            Formulario.EscribirDatosEnControles();
            ContenedorCliente?.ActualizarBarraHerramientas();
        }

        public virtual void OnBotonEliminar()
        {
            try
            {
                if (Entidad.Eliminar(Entidad.ID ?? 0)) AbrirEntidad(null);
            }
            catch (PGExcepcion_EliminarElemento ex)
            {
                PGMessageBox.Avisar(ex.Message, Entidad.NombreTipo);
            }
        }

        public virtual void OnBotonActualizar() { AbrirEntidad(Entidad.ID == 0 ? null : Entidad.ID); }
        public virtual void OnBotonImprimir() { }
        public virtual void OnBotonDeshacer() { }
    }
}
