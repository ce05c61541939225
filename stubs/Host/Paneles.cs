// Stands in for the host's panels (PGNucleo): PGControlPanelGestion, PGDataGridEnPanel, PGDataGridViewColumn_Extra, PGFlowLayoutPanel, PGImportarImagen.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace PGNucleo
{
    /// <summary>
    /// Panel con título, descripción y botones Nuevo / Editar / Eliminar sobre el control que contiene
    /// (una rejilla, que ocupa el resto). Editar y Eliminar se activan cuando la rejilla tiene fila actual.
    /// </summary>
    public class PGControlPanelGestion : UserControl
    {
        public delegate void Delegate_BotonPulsado(object sender);
        public event Delegate_BotonPulsado BotonNuevoPulsado, BotonEditarPulsado, BotonEliminarPulsado;

        public readonly Button BotonNuevo, BotonEditar, BotonEliminar;
        readonly Label _Titulo = new Label { Location = new Point(4, 4), AutoSize = true, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        readonly Label _Descripcion = new Label { Location = new Point(4, 24), AutoSize = true };
        readonly bool _Iniciado;
        bool _NuevoEnabled = true, _EditarEnabled = true, _EliminarEnabled = true, _SoloLectura;

        public PGControlPanelGestion()
        {
            Padding = new Padding(0, 76, 0, 0);
            Controls.Add(_Titulo);
            Controls.Add(_Descripcion);
            BotonNuevo = CrearBoton("BotonNuevo", "Nuevo", 4, () => BotonNuevoPulsado?.Invoke(this));
            BotonEditar = CrearBoton("BotonEditar", "Editar", 88, () => BotonEditarPulsado?.Invoke(this));
            BotonEliminar = CrearBoton("BotonEliminar", "Eliminar", 172, () => BotonEliminarPulsado?.Invoke(this));
            _Iniciado = true;
        }

        Button CrearBoton(string nombre, string texto, int x, Action pulsado)
        {
            var b = new Button { Name = nombre, Text = texto, Location = new Point(x, 46), Width = 80 };
            b.Click += (s, e) => pulsado();
            Controls.Add(b);
            return b;
        }

        public string Titulo { get { return _Titulo.Text; } set { _Titulo.Text = value; } }
        public string Descripcion { get { return _Descripcion.Text; } set { _Descripcion.Text = value; } }
        public Image Imagen { get; set; }

        public bool BotonNuevoVisible { get { return BotonNuevo.Visible; } set { BotonNuevo.Visible = value; } }
        public bool BotonEditarVisible { get { return BotonEditar.Visible; } set { BotonEditar.Visible = value; } }
        public bool BotonEliminarVisible { get { return BotonEliminar.Visible; } set { BotonEliminar.Visible = value; } }
        public bool BotonNuevoEnabled { get { return _NuevoEnabled; } set { _NuevoEnabled = value; Actualizar(); } }
        public bool BotonEditarEnabled { get { return _EditarEnabled; } set { _EditarEnabled = value; Actualizar(); } }
        public bool BotonEliminarEnabled { get { return _EliminarEnabled; } set { _EliminarEnabled = value; Actualizar(); } }
        /// <summary>Sólo lectura: Nuevo, Editar y Eliminar desactivados.</summary>
        public bool SoloLectura { get { return _SoloLectura; } set { _SoloLectura = value; Actualizar(); } }

        // Botones que los formularios del módulo dejan ocultos: sólo guardan su valor.
        public bool BotonSubirVisible { get; set; }
        public bool BotonSubirEnabled { get; set; }
        public bool BotonBajarVisible { get; set; }
        public bool BotonBajarEnabled { get; set; }
        public bool BotonExtra1Visible { get; set; }
        public bool BotonExtra1Enabled { get; set; }
        public Image BotonExtra1Imagen { get; set; }
        public bool BotonExtra2Visible { get; set; }
        public bool BotonExtra2Enabled { get; set; }
        public Image BotonExtra2Imagen { get; set; }

        void Actualizar()
        {
            BotonNuevo.Enabled = _NuevoEnabled && !_SoloLectura;
            BotonEditar.Enabled = _EditarEnabled && !_SoloLectura;
            BotonEliminar.Enabled = _EliminarEnabled && !_SoloLectura;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (!_Iniciado) return;
            e.Control.Dock = DockStyle.Fill;
            var rejilla = e.Control as DataGridView;
            if (rejilla == null) return;
            rejilla.SelectionChanged += (s, a) => BotonEditarEnabled = BotonEliminarEnabled = rejilla.CurrentRow != null;
            rejilla.CellDoubleClick += (s, a) => { if (a.RowIndex >= 0 && BotonEditar.Visible && BotonEditar.Enabled) BotonEditarPulsado?.Invoke(this); };
        }
    }

    /// <summary>Columna que muestra en varias líneas el texto de un PGTextoCompuesto (o de cualquier valor).</summary>
    public class PGDataGridViewColumn_Extra : DataGridViewColumn
    {
        public PGDataGridViewColumn_Extra() : base(new Celda())
        {
            DefaultCellStyle.WrapMode = DataGridViewTriState.True;
        }

        public class Celda : DataGridViewTextBoxCell
        {
            protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
                TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
            {
                return value == null ? "" : value.ToString();
            }

            protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
            {
                var tamano = TextRenderer.MeasureText(Convert.ToString(GetValue(rowIndex)), cellStyle.Font);
                return new Size(tamano.Width + 8, tamano.Height + 8);
            }
        }
    }

    public class PGFlowLayoutPanel : FlowLayoutPanel { }
}

namespace PGNucleo.Controles
{
    /// <summary>Rejilla para meter en un PGControlPanelGestion; ajusta el alto de la fila cuyo valor cambia.</summary>
    public class PGDataGridEnPanel : KryptonDataGridView
    {
        public bool SuspenderRepintado { get; set; }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            if (AutoSizeRowsMode != DataGridViewAutoSizeRowsMode.None && e.RowIndex >= 0) AutoResizeRow(e.RowIndex);
        }
    }

    /// <summary>Muestra una imagen y deja elegir otra de un fichero.</summary>
    public class PGImportarImagen : UserControl
    {
        public delegate void Delegate_ImagenModificada(object sender);
        /// <summary>Cuando el usuario ha elegido una imagen nueva.</summary>
        public event Delegate_ImagenModificada ImagenModificada;

        readonly PictureBox _Caja = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
        readonly Button _Boton = new Button { Name = "BotonSeleccionar", Text = "Seleccionar...", Dock = DockStyle.Bottom };
        Image _Imagen, _ImagenSinSeleccion;

        public PGImportarImagen()
        {
            Controls.Add(_Caja);
            Controls.Add(_Boton);
            _Boton.Click += (s, e) =>
            {
                using (var dialogo = new OpenFileDialog { Filter = "Imágenes|*.png;*.jpg;*.jpeg;*.bmp;*.gif" })
                    if (dialogo.ShowDialog() == DialogResult.OK) CargarImagen(dialogo.FileName);
            };
        }

        public Image Imagen { get { return _Imagen; } set { _Imagen = value; _Caja.Image = value ?? _ImagenSinSeleccion; } }
        public Image ImagenSinSeleccion { get { return _ImagenSinSeleccion; } set { _ImagenSinSeleccion = value; Imagen = _Imagen; } }
        public bool ConvertirAJpeg { get; set; }
        public bool SoloLectura { get { return !_Boton.Enabled; } set { _Boton.Enabled = !value; } }
        /// <summary>Una imagen mayor se reduce hasta caber en este tamaño.</summary>
        public Size TamañoMax { get; set; } = new Size(600, 600);

        /// <summary>Carga la imagen del fichero (reducida a TamañoMax) y lanza ImagenModificada.</summary>
        public void CargarImagen(string fichero)
        {
            using (var original = Image.FromFile(fichero))
            {
                double k = Math.Min(1.0, Math.Min((double)TamañoMax.Width / original.Width, (double)TamañoMax.Height / original.Height));
                Imagen = new Bitmap(original, Math.Max(1, (int)(original.Width * k)), Math.Max(1, (int)(original.Height * k)));
            }
            ImagenModificada?.Invoke(this);
        }
    }
}
