// Stands in for the host's report viewer and its modal search (PGVisorInformes, PGBuscador.BuscarElementoModal).
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PGNucleo.Clases.Areas.PGBuscador;
using PGNucleo.Controles;

namespace PGNucleo.Clases.Areas.PGConfigInforme
{
    /// <summary>
    /// Diseño de impresión de un informe. El sustituto muestra todo informe como rejilla, así que no lleva nada.
    /// </summary>
    public class PGConfigInforme
    {
    }
}

namespace PGNucleo
{
    /// <summary>
    /// Ventana modal con los campos de búsqueda de un informe, el botón de buscar y la rejilla de resultados.
    /// </summary>
    public class PGVisorInformes : Form
    {
        private PGConfigBuscador _Config;
        private PGModoVisualizacionBuscador_Grid _Modo = new PGModoVisualizacionBuscador_Grid();
        private PGControlBusqueda _ControlBusqueda = new PGControlBusqueda { Dock = DockStyle.Fill, Name = "_ControlBusqueda" };
        private Panel _PanelBuscador = new Panel { Dock = DockStyle.Left, Width = 320, Name = "_PanelBuscador" };
        private Label _LTitulo = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(SystemFonts.DefaultFont.FontFamily, 11, FontStyle.Bold) };
        private Label _LDescripcion = new Label { Dock = DockStyle.Fill };
        private Label _LResultados = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Name = "_LResultados" };
        private Button _BBuscar = new Button { Dock = DockStyle.Bottom, Height = 30, Text = "Buscar", Name = "_BBuscar" };
        private Button _BAceptar = new Button { Dock = DockStyle.Right, Width = 100, Text = "Aceptar", Name = "_BAceptar", Visible = false };
        private Button _BCerrar = new Button { Dock = DockStyle.Right, Width = 100, Text = "Cerrar", Name = "_BCerrar", DialogResult = DialogResult.Cancel };
        private bool _MostrarBuscador = true;

        public bool PermitirCambiarDeInforme { get; set; }      // Solo hay un informe cargado
        public DataTable Resultados { get; private set; }       // Resultado de la última búsqueda

        public bool MostrarBuscador
        {
            get { return _MostrarBuscador; }
            set { _MostrarBuscador = value; _PanelBuscador.Visible = value; }
        }
        public string Titulo
        {
            get { return _LTitulo.Text; }
            set { _LTitulo.Text = Text = value; }
        }
        public string Descripcion
        {
            get { return _LDescripcion.Text; }
            set { _LDescripcion.Text = value; }
        }

        /// <summary>
        /// Id (CampoID) de la fila elegida, o null.
        /// </summary>
        internal int? IDSeleccionado
        {
            get { return _Modo.LeerSeleccion(_Config).Select(id => (int?)id).FirstOrDefault(); }
        }

        public PGVisorInformes() : this(false) { }

        /// <param name="seleccion">TRUE para elegir una fila: botón Aceptar y doble clic aceptan.</param>
        internal PGVisorInformes(bool seleccion)
        {
            Size = new Size(1000, 650);
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = _BCerrar;

            Control grid = _Modo.CrearControl(null);
            grid.Dock = DockStyle.Fill;
            _BBuscar.Click += (s, e) => EjecutarBusqueda();
            if (seleccion)
            {
                _BAceptar.Visible = true;
                _BCerrar.Text = "Cancelar";
                _BAceptar.Click += (s, e) => Aceptar();
                _Modo.Evento_OnSeleccionAbierta += s => Aceptar();
            }

            Panel cabecera = new Panel { Dock = DockStyle.Top, Height = 50, Padding = new Padding(6) };
            cabecera.Controls.Add(_LDescripcion);
            cabecera.Controls.Add(_LTitulo);
            Panel pie = new Panel { Dock = DockStyle.Bottom, Height = 36, Padding = new Padding(4) };
            pie.Controls.Add(_LResultados);
            pie.Controls.Add(_BAceptar);
            pie.Controls.Add(_BCerrar);
            _PanelBuscador.Controls.Add(_ControlBusqueda);
            _PanelBuscador.Controls.Add(_BBuscar);

            Controls.Add(grid);
            Controls.Add(_PanelBuscador);
            Controls.Add(pie);
            Controls.Add(cabecera);
        }

        /// <summary>
        /// Carga la configuración del informe: sus campos de búsqueda y las columnas de la rejilla.
        /// </summary>
        public void CargarInforme(PGConfigBuscador config, Clases.Areas.PGConfigInforme.PGConfigInforme informe = null)
        {
            _Config = config;
            _ControlBusqueda.EscribirConfiguracion(config);
        }

        /// <summary>
        /// Busca con los valores de los campos; no hace nada si falta un campo obligatorio.
        /// </summary>
        public void EjecutarBusqueda()
        {
            _ControlBusqueda.LeerConfiguracion(_Config);
            if (!_ControlBusqueda.GestorClase.ValidarCampos()) return;
            Resultados = _Config.Buscar();
            _Modo.ActualizarControl(Resultados, _Config);
            _LResultados.Text = "Nº de resultados: " + Resultados.Rows.Count;
        }

        private void Aceptar()
        {
            if (IDSeleccionado == null) return;
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// Búsqueda modal de un elemento.
    /// </summary>
    public static class PGBuscador
    {
        /// <summary>
        /// Muestra la búsqueda y devuelve el CampoID de la fila elegida, o null si se cancela.
        /// </summary>
        public static int? BuscarElementoModal(PGConfigBuscador config)
        {
            using (PGVisorInformes visor = new PGVisorInformes(true) { Titulo = config.Titulo, Descripcion = config.Descripcion })
            {
                visor.CargarInforme(config);
                visor.EjecutarBusqueda();
                return visor.ShowDialog() == DialogResult.OK ? visor.IDSeleccionado : null;
            }
        }
    }
}
