/*
 * Shows search results of place assignments as a planning grid. Each place of the chosen place
 * service gets one row, and each date step in one interval, as computed by ModoAsistencia from the
 * FechaInicio search field, gets one column. ActualizarControl rebuilds the grid on every refresh:
 * each row's Tag is its PLA_Plaza, each column's Tag its DateTime, and each painted cell's Tag the
 * source DataRow. _AsignacionSeleccionada holds the chosen assignment. ActualizarSeleccion, run on
 * every grid selection change, unmarks the old assignment's cells and marks all cells of the new
 * one through MarcarCelda. SeleccionarAsignacion selects a cell from code and then ends in
 * ActualizarSeleccion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PAComun;
using PGNucleo;
using BD;
using ComponentFactory.Krypton.Toolkit;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using PGNucleo.Clases.Areas.PGBuscador;
using System.Data.Linq.SqlClient;
using Modulo_GestionPlazas.Clases;
using static BD.PLA_TipoEstadoPlaza;

namespace Modulo_GestionPlazas.Apartado_PlanningPlazas
{
    class ModoVisualizacion_Planning : PGModoVisualizacionBuscador
    {
        /// <summary>
        /// Pale backgrounds for unmarked cells, one per state; the three darker colours below are
        /// used for the cells of the selected assignment, with white text.
        /// </summary>
        private Color _ColorBloqueada = Color.FromArgb(200, 200, 200);
        private Color _ColorReservada = Color.FromArgb(200, 200, 255);
        private Color _ColorOcupada = Color.FromArgb(200, 255, 200);
        private Color _ColorBloqueadaMarcada = Color.FromArgb(60, 60, 60);
        private Color _ColorReservadaMarcada = Color.FromArgb(60, 60, 180);
        private Color _ColorOcupadaMarcada = Color.FromArgb(60, 180, 60);
        /// <summary>
        /// Holds a single heading item, which CrearControlInterno clears and re-adds.
        /// </summary>
        private KryptonContextMenu _Menu = new KryptonContextMenu();
        /// <summary>
        /// The selected assignment row. It is the same instance stored in cell.Tag, so cells are
        /// matched to it by reference. It survives ActualizarControl so that the selection can be
        /// re-applied after a refresh.
        /// </summary>
        private DataRow _AsignacionSeleccionada;

        /// <summary>
        /// Null when the control is not a KryptonDataGridView.
        /// </summary>
        private KryptonDataGridView Grid
        {
            get { return Control as KryptonDataGridView; }
        }
        /// <summary>
        /// Takes the place from the row Tag of the first selected cell. It returns null when
        /// nothing is selected or when reading it throws.
        /// </summary>
        public PLA_Plaza PlazaSeleccionada
        {
            get
            {
                try
                {
                    if (Grid.SelectedCells.Count == 0) return null;

                    return (PLA_Plaza)Grid.Rows[Grid.SelectedCells[0].RowIndex].Tag;
                }
                catch
                {
                    return null;
                }
            }
        }        
        /// <summary>
        /// Every column built by ActualizarControl carries its date in Tag, and this cast depends
        /// on that.
        /// </summary>
        public DateTime? FechaSeleccionada
        {
            get
            {
                if (Grid.SelectedCells.Count == 0) return null;

                return (DateTime)Grid.Columns[Grid.SelectedCells[0].ColumnIndex].Tag;

            }
        }
        /// <summary>
        /// No columns means no date in the interval passed the calendar check, and in that case no
        /// rows are added either.
        /// </summary>
        public bool GridVacio
        {
            get
            {
                return Grid.ColumnCount == 0;
            }
        }

        #region - ModoVisualizacionBuscador

        public override string Nombre
        {
            get { return "Planning"; }
        }
        public override string Descripcion
        {
            get { return Properties.Resources.FPlanningPlazas_MuestraLosResultadosComoUnPlanning; }
        }
        public override Image Imagen
        {
            get { return PAComun.Properties.Resources.ModoVisualizacion_Planning; }
        }

        /// <summary>
        /// Builds a read-only grid that selects one cell at a time. Users cannot resize it or add
        /// rows, so the fixed 70-pixel column width and 46-pixel row height set in
        /// ActualizarControl stay as set. The four grid events are wired here, and these drive
        /// selection, the menu and the open action.
        /// </summary>
        protected override Control CrearControlInterno(PGConfigBuscador config)
        {
            KryptonDataGridView grid = new KryptonDataGridView();
            grid.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.List;
            grid.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridSheet;
            grid.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.List;
            grid.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
            grid.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.List;
            grid.Name = "_Grid";
            grid.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            grid.StateCommon.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridSheet;
            grid.StateCommon.DataCell.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.TabLowProfile;
            grid.StateCommon.DataCell.Content.MultiLine = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            grid.StateCommon.DataCell.Content.MultiLineH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            grid.StateCommon.DataCell.Content.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            grid.StateCommon.DataCell.Content.TextV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            grid.StateCommon.DataCell.Content.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            grid.StateCommon.HeaderColumn.Content.MultiLine = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            grid.StateCommon.HeaderColumn.Content.MultiLineH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            grid.StateCommon.HeaderColumn.Content.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            grid.StateCommon.HeaderColumn.Content.TextV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            grid.StateCommon.HeaderColumn.Content.Padding = new System.Windows.Forms.Padding(1);
            grid.StateCommon.HeaderRow.Content.MultiLine = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            grid.StateCommon.HeaderRow.Content.MultiLineH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            grid.StateCommon.HeaderRow.Content.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            grid.StateCommon.HeaderRow.Content.TextV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            grid.StateCommon.HeaderRow.Content.Padding = new System.Windows.Forms.Padding(1);
            grid.StateSelected.DataCell.Back.Color1 = System.Drawing.Color.Gold;
            grid.StateSelected.DataCell.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.TabHighProfile;
            grid.TabIndex = 0;
            grid.ReadOnly = true;
            // Automatic sizing is off, so the widths and heights assigned per column and row are
            // kept.
            grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.None;
            grid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.None;
            grid.RowsDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToOrderColumns = false;
            grid.AllowUserToResizeColumns = false;
            grid.AllowUserToResizeRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            grid.MultiSelect = false;
            grid.CellClick += new DataGridViewCellEventHandler(_Grid_CellClick);
            grid.SelectionChanged += new EventHandler(_Grid_SelectionChanged);
            grid.CellMouseClick += new DataGridViewCellMouseEventHandler(_Grid_CellMouseClick);
            grid.CellDoubleClick += new DataGridViewCellEventHandler(_Grid_CellDoubleClick);
            grid.GridStyles.Style = DataGridViewStyle.Sheet;
            grid.HideOuterBorders = true;
            // Clearing first keeps exactly one heading even if the control is created more than
            // once.
            _Menu.Items.Clear();
            KryptonContextMenuHeading _OpcionMenu = new KryptonContextMenuHeading(Properties.Resources.FPlanningPlazas_Menu);
            _Menu.Items.Add(_OpcionMenu);
            return grid;
        }
        /// <summary>
        /// Rebuilds everything from scratch. It creates the date columns, then one row per place,
        /// and fills the cells each assignment in the table covers. It then sizes the headers and
        /// restores or forces a selection.
        /// </summary>
        public override void ActualizarControl(DataTable tabla, PGConfigBuscador config)
        {
            KryptonDataGridView grid = (KryptonDataGridView)Control;
            grid.Columns.Clear();            

            // The search config must contain an IDServicioPlaza field holding an int; otherwise
            // this line throws.
            int idServicioPlaza = (int)config.CamposBusqueda.FirstOrDefault(c => c.Campo == "IDServicioPlaza").Valor;

            using (BDDataContext bd = new BDDataContext())
            {                
                // Recibimos el servicio de plaza actual
                PLA_ServicioPlaza sp = bd.PLA_ServicioPlazas.FirstOrDefault(s => s.ID == idServicioPlaza);

                // Recibimos las plazas del servicio actual
                List<PLA_Plaza> plazas = bd.PLA_Plazas.Where(p => p.PLA_TipoPlaza.IDServicioPlaza == idServicioPlaza).OrderBy(p => p.Nombre).ToList();                

                //Calculamos las columnas a mostrar                
                ModoAsistencia modoAsistencia = ModoAsistencia.DeTipoAsistencia(sp.IDTipoAsistencia, sp.ID);                
                // The FechaInicio search field must hold a DateTime. It only picks which interval
                // is shown.
                DateTime fechaPorDefecto = (DateTime)config.CamposBusqueda.FirstOrDefault(c => c.Campo == "FechaInicio").Valor;

                // The columns cover inicioRango up to, but not including, finRango, which is one
                // interval further on as ModoAsistencia defines it.
                DateTime inicioRango = modoAsistencia.IntervaloPorDefecto(fechaPorDefecto);
                DateTime finRango = modoAsistencia.AvanzarIntervalo(inicioRango, 1);

                // The first column date is aligned by ModoAsistencia, so it may differ from
                // inicioRango.
                DateTime fechaMostrada = modoAsistencia.AjustarFecha(inicioRango);

                // Both branches advance fechaMostrada by one step, so skipped dates still move the
                // loop forward.
                while (fechaMostrada < finRango)
                {
                    if (sp.IDCalendarioAsignacion.HasValue)
                    {
                        // Dates rejected by the service's assignment calendar get no column. A
                        // service without a calendar shows every step.
                        if (!bd.PAC_EsDiaDeCalendario(sp.IDCalendarioAsignacion, fechaMostrada).Value)
                        {
                            fechaMostrada = modoAsistencia.AvanzarFecha(fechaMostrada, 1);
                            continue; //Si no coincide con el horario del calendario continuamos
                        }
                    }

                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                    col.HeaderText = modoAsistencia.TextoFechaColumna(fechaMostrada);
                    // The column's date is read back by FechaSeleccionada and by the cell-filling
                    // loop below.
                    col.Tag = fechaMostrada;
                    col.Width = 70;
                    col.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    grid.Columns.Add(col);

                    fechaMostrada = modoAsistencia.AvanzarFecha(fechaMostrada, 1);
                }

                // Leaves the grid without rows and clears the selection, so LeerSeleccion and
                // LeerDataRowsSeleccionados return empty lists.
                if (GridVacio)
                {
                    _AsignacionSeleccionada = null;
                    return; //Si no hay columnas dejamos de pintar
                }
                
                //Pintamos el contenido
                foreach (PLA_Plaza plaza in plazas)
                {
                    // Every place of the service gets a row in name order, even one with no
                    // assignments. The row Tag is what PlazaSeleccionada and ActualizarSeleccion
                    // use to find places.
                    int i = grid.Rows.Add();
                    DataGridViewRow row = grid.Rows[i];
                    row.HeaderCell = new DataGridViewRowHeaderCell();
                    row.HeaderCell.Style.WrapMode = DataGridViewTriState.True;
                    row.HeaderCell.Value = plaza.Nombre;
                    row.Tag = plaza;
                    row.Height = 46;
                    row.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;

                    // Assignments are painted in start-date order. When two cover the same column,
                    // the later-starting one overwrites that cell's text and Tag.
                    foreach (DataRow r in tabla.AsEnumerable().Where(r => (int)r["IDPlaza"] == plaza.ID).OrderBy(r=> r["FechaInicio"]))
                    {
                        DateTime fechaInicio = (DateTime)r["FechaInicio"];
                        DateTime? fechaFin = null;
                        // A DBNull end date becomes a null Hasta, and the tooltip then shows it as
                        // indefinite.
                        if (r["FechaFin"] != DBNull.Value) fechaFin = (DateTime?)r["FechaFin"];
                        PGRangoFecha rango = new PGRangoFecha(fechaInicio, fechaFin);

                        for (int icol = 0; icol < grid.Columns.Count; icol++)
                        {
                            DateTime col = (DateTime)grid.Columns[icol].Tag;
                            // Only the date part of the column is tested against the assignment's
                            // range.
                            if (rango.IntersectaCon(col.Date))
                            {
                                // The column's weekday must have its flag set. For example, an
                                // assignment with only Lunes and Miercoles true paints the Monday
                                // and Wednesday columns inside its range and leaves the Tuesday
                                // column empty.
                                if ((col.DayOfWeek == DayOfWeek.Monday && (bool)r["Lunes"])
                                    || (col.DayOfWeek == DayOfWeek.Tuesday && (bool)r["Martes"])
                                    || (col.DayOfWeek == DayOfWeek.Wednesday && (bool)r["Miercoles"])
                                    || (col.DayOfWeek == DayOfWeek.Thursday && (bool)r["Jueves"])
                                    || (col.DayOfWeek == DayOfWeek.Friday && (bool)r["Viernes"])
                                    || (col.DayOfWeek == DayOfWeek.Saturday && (bool)r["Sabado"])
                                    || (col.DayOfWeek == DayOfWeek.Sunday && (bool)r["Domingo"]))
                                {
                                    // In modes with time ranges, the assignment's start and end
                                    // minutes must overlap the column's time slot as well as its
                                    // date.
                                    if (modoAsistencia.PermiteRangoHorario && !modoAsistencia.RangoHorarioSolapado((int?)r["MinutoInicio"], (int?)r["MinutoFin"], col))
                                    {
                                        continue;//Si en esta columna no solapa con el intervalo horario ignoramos la asignacion actual
                                    }

                                    DataGridViewCell cell = row.Cells[icol];
                                    // The state byte is mapped to EnumTipoSistema, and it chooses
                                    // the cell text, the tooltip's first line and, through
                                    // MarcarCelda, the colour.
                                    EnumTipoSistema tipoEstado = (EnumTipoSistema)(byte)r["IDTipoEstadoPlaza"];
                                    if (tipoEstado == EnumTipoSistema.Bloqueada)
                                    {
                                        // Blocked cells have no client, so the code is shown with
                                        // fixed place and blocked labels instead.
                                        cell.Value = r["Codigo"].ToString() + "\n" + Properties.Resources.ModuloPlazas_Plaza + "\n" + Properties.Resources.FPlanningPlazas_Bloqueada;
                                    }
                                    else
                                    {
                                        cell.Value = r["Codigo"].ToString() + "\n" + r["Cliente"].ToString();
                                    }
                                    cell.Tag = r; //La fila en cuestion es el valor de la celda
                                    // New cells always start unmarked; only ActualizarSeleccion
                                    // paints the dark marked variant.
                                    MarcarCelda(cell, false);
                                    cell.Style.WrapMode = DataGridViewTriState.True;
                                    cell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                    cell.Style.Padding = new System.Windows.Forms.Padding(2, 1, 2, 1);


                                    //Montamos el texto del ToolTip
                                    // ToolTip 1a Linea: Estado: Estado
                                    if (tipoEstado == EnumTipoSistema.Bloqueada)
                                    {
                                        // The tooltip is built by appending in a fixed order:
                                        // state (plus client unless blocked), code, dates, shift
                                        // or timetable, motive, then observations.
                                        cell.ToolTipText = Properties.Resources.FPlanningPlazas_PlazaBloqueada;
                                    }
                                    else
                                    {
                                        if (tipoEstado == EnumTipoSistema.Ocupada) cell.ToolTipText = Properties.Resources.FPlanningPlazas_PlazaOcupada;
                                        else if (tipoEstado == EnumTipoSistema.Reservada) cell.ToolTipText = Properties.Resources.FPlanningPlazas_PlazaReservada;

                                        cell.ToolTipText += "\n - " + Properties.Resources.FPlanningPlazas_Cliente + ": " + r["Cliente"].ToString();
                                    }

                                    //---------------------------------------------------------
                                    cell.ToolTipText += "\n - " + Properties.Resources.ApartadoServicio_Codigo + ": " + r["Codigo"].ToString();
                                    // Dates are shown as day-month-year, with the time part
                                    // dropped.
                                    cell.ToolTipText += "\n - " + Properties.Resources.FPlanningPlazas_Desde + ": " + rango.Desde.Value.Date.ToString("dd-MM-yyyy");
                                    cell.ToolTipText += " " + Properties.Resources.FPlanningPlazas_Hasta + ": ";
                                    if (rango.Hasta.HasValue)
                                        cell.ToolTipText += rango.Hasta.Value.Date.ToString("dd-MM-yyyy");
                                    else
                                        cell.ToolTipText += Properties.Resources.FPlanningPlazas_Indefinido;

                                    // Shift mode is checked first, so shift services show the
                                    // shift name with the range text rather than the plain
                                    // timetable line.
                                    if (modoAsistencia is ModoAsistencia_Turnos)
                                    {
                                        cell.ToolTipText += "\n- " + Properties.Resources.ApartadoServicio_Turno + ": ";
                                        // In shift mode, the shift name is looked up from the
                                        // assignment's start minute, so MinutoInicio must hold a
                                        // value here. A minute that is no shift's start gives no name.
                                        cell.ToolTipText += (modoAsistencia as ModoAsistencia_Turnos).TurnoDeMinuto((int)r["MinutoInicio"])?.Nombre + " (" + r["TextoRangoHorario"] + ")";
                                    }
                                    else if (modoAsistencia.PermiteRangoHorario)
                                    {
                                        cell.ToolTipText += "\n- " + Properties.Resources.FPlanningPlazas_Horario + ": ";
                                        cell.ToolTipText += r["TextoRangoHorario"];
                                    }
                                    cell.ToolTipText += "\n - " + Properties.Resources.BuscadoresPlazas_Motivo + ": ";
                                    if (r["TipoMotivoAsignacion"] != null)
                                        cell.ToolTipText += r["TipoMotivoAsignacion"].ToString();
                                    cell.ToolTipText += "\n - " + Properties.Resources.ApartadoServicio_Observaciones + ": ";
                                    if (r["Observaciones"] != null)
                                        cell.ToolTipText += r["Observaciones"].ToString();
                                }
                            }
                        }
                    }
                }

                // Header sizes are fitted only after every row and column text exists.
                grid.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
                grid.AutoResizeColumnHeadersHeight();
                grid.ColumnHeadersHeight += 5; //Añadimos unos pixeles de margen
                
                // When a selection existed before the refresh, it is re-applied by row reference.
                // If the table was replaced, no cell matches and SeleccionarAsignacion falls back
                // to the first cell.
                if (_AsignacionSeleccionada != null)
                {
                    //Si se especifica una asignacion como seleccionada, la seleccionamos
                    SeleccionarAsignacion(_AsignacionSeleccionada);
                } else
                {
                    //En otro caso forzamos la seleccion de la primera celda para que se active el primer elemento
                    //el objetivo de esto es que el filtro del resto de formularios utilice la fecha.
                    if (tabla.Rows.Count > 0)
                    {
                        // This is the table's first row, which is not necessarily the first cell
                        // in the grid. If none of its columns were painted, the fallback to cell
                        // [0,0] applies.
                        SeleccionarAsignacion(tabla.Rows[0]);
                    } else
                    {
                        // Passing null selects the first cell whose Tag is null, that is, the
                        // first empty cell. If every cell is filled, it falls back to cell [0,0].
                        SeleccionarAsignacion(null);//que empiece a filtrar
                    }
                }
            }
        }

        /// <summary>
        /// At most one id is returned, taken from the IDAsignacionPlaza column of the selected row.
        /// </summary>
        public override List<int> LeerSeleccion(PGConfigBuscador config)
        {
            List<int> ids = new List<int>();
            if (_AsignacionSeleccionada != null) ids.Add((int)_AsignacionSeleccionada["IDAsignacionPlaza"]);
            return ids;
        }
        public override List<int> LeerIDResultadoBusqueda(PGConfigBuscador config)
        {
            return null;
        }
        public override List<DataRow> LeerResultadosBusqueda()
        {
            return null;
        }
        /// <summary>
        /// Neither opening nor printing is offered from this view.
        /// </summary>
        public override bool PermiteAbrir
        {
            get { return false; }
        }
        
        public override bool PermiteImprimir
        {
            get { return false; }
        }

        /// <summary>
        /// Always reports false, and values set are discarded.
        /// </summary>
        public override bool ModoInforme { get => false; 
            set {} }

        public override void Imprimir()
        {
            // Ahora mismo no disponemos de un listado que mostrar por pantalla
        }
        //======================================================================
        public override List<DataRow> LeerDataRowsSeleccionados(DataTable tabla)
        {
            // Ignores the tabla argument and returns only the stored selected row, or an empty
            // list.
            List<DataRow> rows = new List<DataRow>();
            if (_AsignacionSeleccionada == null) return rows;
            rows.Add(_AsignacionSeleccionada);
            return rows;            
        }

        /// <summary>
        /// Keeps _AsignacionSeleccionada and the marking in step with the grid's current cell. An
        /// assignment usually spans several columns, so all of its cells are repainted together,
        /// not just the clicked one.
        /// </summary>
        private void ActualizarSeleccion()
        {
            KryptonDataGridView grid = (KryptonDataGridView)Control;
            DataGridViewCell cell = null;
            // MultiSelect is off, so the first selected cell is the only one.
            if (grid.SelectedCells.Count > 0) cell = grid.SelectedCells[0];

            if (cell != null)
            {
                // Same row instance as before, so there is nothing to repaint. This also keeps
                // repeated SelectionChanged calls cheap.
                if (cell.Tag == _AsignacionSeleccionada) return; //No hay cambios
            }
            if (_AsignacionSeleccionada != null)
            {
                // Unmarks the previous assignment. Only the row for its place is searched, and the
                // loop stops there because each place has exactly one row.
                int idPlaza = (int)_AsignacionSeleccionada["IDPlaza"];
                foreach (DataGridViewRow r in grid.Rows)
                {
                    if ((r.Tag as PLA_Plaza).ID == idPlaza)
                    {
                        foreach (DataGridViewCell c in r.Cells)
                        {
                            if (c.Tag == _AsignacionSeleccionada)
                            {
                                MarcarCelda(c, false);
                            }
                        }
                        break;
                    }
                }
            }
            // Nothing selected clears the stored assignment; its old cells were already unmarked
            // above.
            if (cell == null)
            {
                _AsignacionSeleccionada = null;
                return;
            }
            // An empty cell has a null Tag, so the selection becomes null and nothing is marked.
            _AsignacionSeleccionada = cell.Tag as DataRow;
            if (_AsignacionSeleccionada == null) return;
            {
                // Marks every cell of the new assignment in its place's row using the dark
                // colours.
                int idPlaza = (int)_AsignacionSeleccionada["IDPlaza"];
                foreach (DataGridViewRow r in grid.Rows)
                {
                    if ((r.Tag as PLA_Plaza).ID == idPlaza)
                    {
                        foreach (DataGridViewCell c in r.Cells)
                        {
                            if (c.Tag == _AsignacionSeleccionada)
                            {
                                MarcarCelda(c, true);
                            }
                        }
                        break;
                    }
                }
            }
        }        
        /// <summary>
        /// Cells without a DataRow Tag, meaning empty cells, are left untouched. A state other than
        /// the three handled here keeps its current background. Selection colours are copied from
        /// the normal colours so the grid's gold selection highlight does not hide the state
        /// colour.
        /// </summary>
        private void MarcarCelda(DataGridViewCell cell, bool marcar)
        {
            if (cell.Tag == null) return;
            if (!(cell.Tag is DataRow)) return;

            EnumTipoSistema estado = (EnumTipoSistema)(byte)(cell.Tag as DataRow)["IDTipoEstadoPlaza"];
            if (estado == EnumTipoSistema.Bloqueada)
            {
                if (marcar)
                {
                    cell.Style.BackColor = _ColorBloqueadaMarcada;
                }
                else
                {
                    cell.Style.BackColor = _ColorBloqueada;
                }
            }
            if (estado == EnumTipoSistema.Reservada)
            {
                if (marcar)
                {
                    cell.Style.BackColor = _ColorReservadaMarcada;
                }
                else
                {
                    cell.Style.BackColor = _ColorReservada;
                }
            }
            if (estado == EnumTipoSistema.Ocupada)
            {
                if (marcar)
                {
                    cell.Style.BackColor = _ColorOcupadaMarcada;
                }
                else
                {
                    cell.Style.BackColor = _ColorOcupada;
                }
            }

            if (marcar) cell.Style.ForeColor = Color.White;
            else cell.Style.ForeColor = Color.Black;

            cell.Style.SelectionBackColor = cell.Style.BackColor;
            cell.Style.SelectionForeColor = cell.Style.ForeColor;

            if (marcar)
            {
                KryptonDataGridView grid = (KryptonDataGridView)Control;
                DataGridViewAdvancedBorderStyle advancedBorder = new DataGridViewAdvancedBorderStyle();
                advancedBorder.All = DataGridViewAdvancedCellBorderStyle.OutsetDouble;
                cell.AdjustCellBorderStyle(advancedBorder, advancedBorder, true, true, true, true);
            }
        }

        /// <summary>
        /// The stored selection is updated before base listeners are notified, so whatever they
        /// read through LeerSeleccion is already current.
        /// </summary>
        private void _Grid_SelectionChanged(object sender, EventArgs e)
        {
            ActualizarSeleccion();
            base.OnSeleccionModificada();
        }
        private void _Grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {

        }
        /// <summary>
        /// Clicks on the column header row are ignored. A right-click on a data cell first makes it
        /// current, which selects it and fires SelectionChanged, and then raises the menu event. A
        /// right-click on a row header raises the menu without moving the selection.
        /// </summary>
        private void _Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0) return;
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {                
                if (e.ColumnIndex >= 0)  Grid.CurrentCell = Grid[e.ColumnIndex, e.RowIndex];
                base.OnSeleccionMenu();
            }
        }
        /// <summary>
        /// Raises the base open event for any double-click, without checking which cell was hit.
        /// </summary>
        private void _Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            base.OnSeleccionAbierta();
        }
        #endregion

        /// <summary>
        /// Only the first row is used, and an empty list leaves the selection unchanged.
        /// </summary>
        public override void SeleccionarDataRows(List<DataRow> rows)
        {
            if (rows.Count > 0)
                SeleccionarAsignacion(rows[0]);
        }
        /// <summary>
        /// Clears every cell's selection and selects only the first cell, in row-by-row scan order,
        /// whose Tag is this exact row instance. For example, an assignment covering three columns
        /// gets its leftmost cell selected, and ActualizarSeleccion then marks all three.
        /// </summary>
        public void SeleccionarAsignacion(DataRow rAsignacion)
        {
            bool seleccionado = false;
            foreach (DataGridViewRow row in Grid.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    //Si es el primer resultado lo seleccionamos
                    if (cell.Tag == rAsignacion && !seleccionado)
                    {
                        cell.Selected = true;
                        seleccionado = true;
                    }
                    else
                    {
                        cell.Selected = false;
                    }
                }
            }
            // With no match, cell [0,0] becomes current. Rows only exist when columns do, so that
            // cell is present whenever a row is.
            if (!seleccionado && Grid.Rows.Count > 0)
            {
                Grid.CurrentCell = Grid.Rows[0].Cells[0];
            }
            // Syncs the marking with whatever ended up selected; the early return in
            // ActualizarSeleccion makes repeat calls cheap.
            ActualizarSeleccion();
        }

    }
}
