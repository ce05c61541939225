// Stands in for the host's view modes of search results (base class and grid) and its search control.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PGNucleo.Clases.Areas.PGBuscador;

namespace PGNucleo.Clases.Areas.PGBuscador
{
    /// <summary>
    /// Modo de visualización de los resultados de una búsqueda.
    /// </summary>
    public abstract class PGModoVisualizacionBuscador
    {
        public delegate void Delegate_GPModoVisualizacionBuscador(object sender);
        public event Delegate_GPModoVisualizacionBuscador Evento_OnSeleccionModificada;
        public event Delegate_GPModoVisualizacionBuscador Evento_OnSeleccionMenu;
        public event Delegate_GPModoVisualizacionBuscador Evento_OnSeleccionAbierta;

        public Control Control { get; private set; }

        public abstract string Nombre { get; }
        public abstract string Descripcion { get; }
        public abstract Image Imagen { get; }
        public abstract bool PermiteAbrir { get; }
        public abstract bool PermiteImprimir { get; }
        public abstract bool ModoInforme { get; set; }

        public Control CrearControl(PGConfigBuscador config)
        {
            Control = CrearControlInterno(config);
            return Control;
        }

        protected abstract Control CrearControlInterno(PGConfigBuscador config);
        public abstract void ActualizarControl(DataTable tabla, PGConfigBuscador config);
        public abstract List<int> LeerSeleccion(PGConfigBuscador config);
        public abstract List<int> LeerIDResultadoBusqueda(PGConfigBuscador config);
        public abstract List<DataRow> LeerResultadosBusqueda();
        public abstract List<DataRow> LeerDataRowsSeleccionados(DataTable tabla);
        public abstract void SeleccionarDataRows(List<DataRow> rows);
        public abstract void Imprimir();

        /// <summary>
        /// Selecciona la fila dada; null deja la selección vacía.
        /// </summary>
        public void SeleccionarDataRow(DataRow fila)
        {
            SeleccionarDataRows(fila == null ? new List<DataRow>() : new List<DataRow> { fila });
        }

        protected void OnSeleccionModificada() { Evento_OnSeleccionModificada?.Invoke(this); }
        protected void OnSeleccionMenu() { Evento_OnSeleccionMenu?.Invoke(this); }
        protected void OnSeleccionAbierta() { Evento_OnSeleccionAbierta?.Invoke(this); }
    }

    /// <summary>
    /// Rejilla con las columnas visibles del resultado.
    /// </summary>
    public class PGModoVisualizacionBuscador_Grid : PGModoVisualizacionBuscador
    {
        private bool _Actualizando;     // TRUE mientras la selección cambia desde el código

        private DataGridView Grid { get { return (DataGridView)Control; } }

        public override string Nombre { get { return "Rejilla"; } }
        public override string Descripcion { get { return "Muestra los resultados en una rejilla"; } }
        public override Image Imagen { get { return null; } }
        public override bool PermiteAbrir { get { return true; } }
        public override bool PermiteImprimir { get { return false; } }
        public override bool ModoInforme { get; set; }
        public override void Imprimir() { }

        protected override Control CrearControlInterno(PGConfigBuscador config)
        {
            DataGridView grid = new DataGridView
            {
                Name = "_Grid",
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                RowHeadersVisible = false,
                BackgroundColor = SystemColors.Window
            };
            grid.SelectionChanged += (s, e) => { if (!_Actualizando) OnSeleccionModificada(); };
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) OnSeleccionAbierta(); };
            grid.CellMouseClick += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.Button != MouseButtons.Right) return;
                grid.CurrentCell = grid[e.ColumnIndex, e.RowIndex];
                OnSeleccionMenu();
            };
            // Values a column cannot show (such as bytes that are no image) are left blank; Mono's image cells need
            // an empty image given for a null.
            grid.DataError += (s, e) => { };
            grid.CellFormatting += (s, e) =>
            {
                if (e.Value == DBNull.Value && grid.Columns[e.ColumnIndex] is DataGridViewImageColumn)
                {
                    e.Value = null;
                    e.FormattingApplied = true;
                }
            };
            return grid;
        }

        public override void ActualizarControl(DataTable tabla, PGConfigBuscador config)
        {
            _Actualizando = true;
            Grid.DataSource = null;
            Grid.Columns.Clear();
            foreach (PGCampoResultado campo in config.CamposResultado.Where(c => c.Visible && tabla.Columns.Contains(c.Campo)))
            {
                Type tipo = tabla.Columns[campo.Campo].DataType;
                DataGridViewColumn col = tipo == typeof(byte[]) ? new DataGridViewImageColumn()
                    : tipo == typeof(bool) ? new DataGridViewCheckBoxColumn()
                    : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                col.Name = campo.Campo;
                col.DataPropertyName = campo.Campo;
                col.HeaderText = campo.Titulo;
                Grid.Columns.Add(col);
            }
            Grid.DataSource = tabla;
            Grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            _Actualizando = false;
        }

        public override List<DataRow> LeerDataRowsSeleccionados(DataTable tabla)
        {
            return Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => ((DataRowView)r.DataBoundItem).Row).ToList();
        }

        public override List<int> LeerSeleccion(PGConfigBuscador config)
        {
            return LeerDataRowsSeleccionados(null).Select(r => Convert.ToInt32(r[config.CampoID])).ToList();
        }

        public override List<DataRow> LeerResultadosBusqueda()
        {
            return Grid.Rows.Cast<DataGridViewRow>().Select(r => ((DataRowView)r.DataBoundItem).Row).ToList();
        }

        public override List<int> LeerIDResultadoBusqueda(PGConfigBuscador config)
        {
            return LeerResultadosBusqueda().Select(r => Convert.ToInt32(r[config.CampoID])).ToList();
        }

        public override void SeleccionarDataRows(List<DataRow> rows)
        {
            _Actualizando = true;
            DataGridViewRow fila = Grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => rows.Contains(((DataRowView)r.DataBoundItem).Row));
            if (fila != null && Grid.ColumnCount > 0) Grid.CurrentCell = fila.Cells[0];
            else Grid.ClearSelection();
            _Actualizando = false;
        }
    }
}

namespace PGNucleo.Controles
{
    /// <summary>
    /// Muestra los campos de búsqueda en su GestorClase y permite elegir el modo de visualización.
    /// </summary>
    public class PGControlBusqueda : UserControl
    {
        public delegate void Delegate_ModoVisualizacionCambiado(object sender, PGModoVisualizacionBuscador modo);
        public event Delegate_ModoVisualizacionCambiado ModoVisualizacionCambiado;

        private FlowLayoutPanel _PanelModos = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Name = "_PanelModos" };
        private PGModoVisualizacionBuscador _ModoVisualizacionActual;

        public GestorClase GestorClase { get; } = new GestorClase { Dock = DockStyle.Fill, Name = "_GestorClase" };

        public PGModoVisualizacionBuscador ModoVisualizacionActual
        {
            get { return _ModoVisualizacionActual; }
            set
            {
                if (value == _ModoVisualizacionActual) return;
                _ModoVisualizacionActual = value;
                foreach (RadioButton r in _PanelModos.Controls) r.Checked = r.Tag == value;
                ModoVisualizacionCambiado?.Invoke(this, value);
            }
        }

        public PGControlBusqueda()
        {
            Controls.Add(GestorClase);
            Controls.Add(_PanelModos);
        }

        /// <summary>
        /// Crea un campo del GestorClase por cada campo de búsqueda, en el mismo orden, y las opciones de los modos.
        /// </summary>
        public void EscribirConfiguracion(PGConfigBuscador config)
        {
            GestorClase.SuspenderRepintado = true;
            GestorClase.Configuracion.Clear();
            foreach (PGCampoBusqueda campo in config.CamposBusqueda) GestorClase.Configuracion.Add(campo.CrearCampo());
            GestorClase.SuspenderRepintado = false;
            EscribirValoresBusqueda(config);

            _PanelModos.Controls.Clear();
            if (config.ModosVisualizacion.Count > 1)
            {
                foreach (PGModoVisualizacionBuscador modo in config.ModosVisualizacion)
                {
                    RadioButton r = new RadioButton { Text = modo.Nombre, Tag = modo, AutoSize = true };
                    r.Click += (s, e) => ModoVisualizacionActual = (PGModoVisualizacionBuscador)((Control)s).Tag;
                    _PanelModos.Controls.Add(r);
                }
            }
            _ModoVisualizacionActual = null;
            ModoVisualizacionActual = config.ModosVisualizacion.FirstOrDefault();
        }

        /// <summary>
        /// Pasa los valores de los campos de búsqueda a los controles.
        /// </summary>
        public void EscribirValoresBusqueda(PGConfigBuscador config)
        {
            for (int i = 0; i < config.CamposBusqueda.Count; i++) GestorClase.Configuracion[i].Valor = config.CamposBusqueda[i].Valor;
        }

        /// <summary>
        /// Lee los valores de los controles en los campos de búsqueda.
        /// </summary>
        public void LeerConfiguracion(PGConfigBuscador config)
        {
            GestorClase.LeerDatosDeControles();
            for (int i = 0; i < config.CamposBusqueda.Count; i++) config.CamposBusqueda[i].Valor = GestorClase.Configuracion[i].Valor;
        }
    }
}
