using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PGNucleo;
using BD;
using System.Data;
using System.Data.SqlClient;
using PGNucleo.Clases;
using System.Globalization;
using PGNucleo.Controles;
using static PGNucleo.GestorClase;
using PGNucleo.Clases.Areas.PGBuscador;
using PAComun.GestionPlazas;
using PAComun;
using System.Drawing;
using ComponentFactory.Krypton.Toolkit;
using Modulo_GestionPlazas.Clases;
using static BD.PLA_TipoEstadoPlaza;

namespace Modulo_GestionPlazas.Apartado_PlanningPlazas
{
    using Modulo_GestionPlazas = global::Modulo_GestionPlazas;
    /// <summary>
    /// Planning window for place assignments. The Boton*Activo and OnBoton* members drive the
    /// shared toolbar: New creates an assignment with Asignar(false), Delete calls Eliminar and
    /// Refresh calls Buscar. Delete is enabled only while a mode reports a selection.
    /// </summary>
    public class FPlanningPlazas : PGVentanaCliente, PGIFormulario
    {
        //-------------------------------------------
        //  VARIABLES
        //-------------------------------------------
        #region Variables
        private PGConfigBuscadorSQL _ConfigBusqueda;            // Configuracion del buscador actual
        /// <summary>
        /// Set by modo_Evento_OnSeleccionModificada from the size of the selection, and read by
        /// BotonEliminarActivo when the toolbar is refreshed.
        /// </summary>
        private bool _HayElementosSeleccionados;                // TRUE si hay elementos seleccionados
        /// <summary>
        /// Stays null until the first Buscar and is replaced by every later search.
        /// RowAsignacionSeleccionada and SeleccionarAsignacion look up rows in this table.
        /// </summary>
        private DataTable _Resultados;                          // Tabla con la información de la consulta actual

        /// <summary>
        /// The grid mode shows the same _Resultados table as the planning mode. The two are kept in
        /// step by modo_Evento_OnSeleccionModificada.
        /// </summary>
        private PGModoVisualizacionBuscador_Grid _ModoGrid;                 // Modo de visualizacion de la consulta
        /// <summary>
        /// Kept as a field so the context menu can tell by reference whether the planning view is
        /// the current mode.
        /// </summary>
        private ModoVisualizacion_Planning _ModoPlanning;               // Modo de visualizacion de la consulta
        /// <summary>
        /// Read once in Load and not reloaded by Buscar. Every lookup of a service by ID, from the
        /// combo or from the search, goes through this list.
        /// </summary>
        private List<PLA_ServicioPlaza> _PLA_ServicioPlaza;         // Lista de servicios

        /// <summary>
        /// Written only at the end of Buscar, from the combo value used for that search. If the
        /// user changes the combo without searching, this still holds the previous service.
        /// Asignar, Abrir, GestionarAsignacion, the accept check and the context menu all rely on
        /// it.
        /// </summary>
        private PLA_ServicioPlaza _ServicioActual;                  // Servicio seleccionado

        /// <summary>
        /// Position of the IDServicioPlaza field in CamposBusqueda, found in Load. It is also used
        /// as an index into GestorClase and into its Configuracion.
        /// </summary>
        private int nCampoServicio;
        /// <summary>
        /// Position of the FechaInicio date field in CamposBusqueda. Buscar,
        /// ActualizarRangoFechasBusqueda and the GestorClase lookup all index by it.
        /// </summary>
        private int nCampoFecha;
      
        /// <summary>
        /// The same menu instance is used for every right-click. Its items are cleared and rebuilt
        /// each time it opens.
        /// </summary>
        private KryptonContextMenu _Menu = new KryptonContextMenu();
        private System.ComponentModel.IContainer components;
        private KryptonSplitContainer kryptonSplitContainer1;
        private KryptonHeaderGroup _HGBusqueda;
        private KryptonPanel _PanelBusqueda;
        private PGControlBusqueda _ControlBusqueda;
        private TableLayoutPanel _TLCajas;
        private KryptonHeaderGroup _HGResultados;
        private KryptonDataGridView _Grid;
        private ButtonSpecHeaderGroup _BMesAnterior;
        private ButtonSpecHeaderGroup _BMesSiguiente;
        private KryptonContextMenu kryptonContextMenu1;
        private KryptonButton _BBuscar;
        #endregion

        //-------------------------------------------
        //  PROPIEDADES
        //-------------------------------------------
        #region Propiedades
        private DataRow RowAsignacionSeleccionada
        {
            // Returns the first row selected in the current mode. It returns null when there is no
            // mode, no search has run yet, or nothing is selected. When several rows are selected,
            // Eliminar, Ocupar, Abrir and the menu work only on this first one.
            get
            {
                PGModoVisualizacionBuscador modo = _ControlBusqueda.ModoVisualizacionActual;
                if (modo == null || _Resultados == null) return null;

                List<DataRow> listaRow = modo.LeerDataRowsSeleccionados(_Resultados);
                if (listaRow.Count == 0) return null;

                return listaRow[0];
            }
        }

        //-------------------------------------------
        //  Modo de asistencia actual, null si no se puede interpretar
        //-------------------------------------------
        private ModoAsistencia ModoAsistenciaActual
        {
            // Built from the value the service combo holds right now, not from _ServicioActual.
            // Any failure returns null, so callers must check for null. For example, unboxing a
            // null combo value to int throws and ends up here.
            get
            {
                try
                {
                    // The list is filled in Load, so an earlier call has nothing to match against.
                    if (_PLA_ServicioPlaza == null) return null;
                    // Reads the value from the live control field, not from _ConfigBusqueda, so an
                    // edit not yet searched is already taken into account.
                    PGNucleo.GestorClase.Campo cServicio = _ControlBusqueda.GestorClase[nCampoServicio];
                    // A combo value with no matching service, such as the -1 initial value if it
                    // remains, gives null.
                    PLA_ServicioPlaza bdServicio = _PLA_ServicioPlaza.FirstOrDefault(s => s.ID == (int)cServicio.Valor);
                    if (bdServicio == null) return null;
                    return ModoAsistencia.DeTipoAsistencia(bdServicio.IDTipoAsistencia, bdServicio.ID);
                }
                catch { return null; }
            }
        }

        /// <summary>
        /// Service of the last search. It is not tied to the combo's current value.
        /// </summary>
        private PLA_ServicioPlaza ServicioActual { get { return _ServicioActual; } }       // Servicio actual
        /// <summary>
        /// The place selected in the planning view, or null in any other mode. Asignar uses null
        /// here to refuse creating an assignment.
        /// </summary>
        private PLA_Plaza PlazaActual               // Plaza actual
        {
            get {
                // The grid mode has no place concept, so only the planning mode can give a place.
                if (!(_ControlBusqueda.ModoVisualizacionActual is ModoVisualizacion_Planning)) return null;
                return (_ControlBusqueda.ModoVisualizacionActual as ModoVisualizacion_Planning).PlazaSeleccionada;
            }
        }

        /// <summary>
        /// False: solo se permite una ventana de planning de plazas
        /// </summary>
        public bool PermitirMultiplesInstancias { get { return false; } }
        /// <summary>
        /// New is always enabled. The missing place check happens inside Asignar, which shows a
        /// warning instead.
        /// </summary>
        public bool BotonNuevoActivo { get { return  true; } }
        /// <summary>
        /// Toolbar search stays disabled. Searching is done with _BBuscar, the previous and next
        /// buttons and the Refresh action.
        /// </summary>
        public bool BotonBuscarActivo { get { return false; } }
        public bool BotonGuardarActivo { get { return false; } }
        /// <summary>
        /// Tracks the selection flag, so Delete turns on and off as rows are selected or cleared.
        /// </summary>
        public bool BotonEliminarActivo { get { return _HayElementosSeleccionados; } }
        public bool BotonActualizarActivo { get { return true; } }
        public bool BotonImprimirActivo { get { return true; } }
        public bool BotonDeshacerActivo { get { return false; } }
        /// <summary>
        /// The new keyword hides a base member with the same signature. Calls made through the base
        /// type do not reach this method.
        /// </summary>
        public new void OnBotonNuevo() {Asignar(false);}
        public void OnBotonBuscar() {}
        public void OnBotonGuardar() { }
        public void OnBotonEliminar() { Eliminar(); }
        /// <summary>
        /// Refresh repeats the search with the values currently in the search controls.
        /// </summary>
        public void OnBotonActualizar() { Buscar(); }
        /// <summary>
        /// Print is reported as enabled, but this handler does nothing.
        /// </summary>
        public new void OnBotonImprimir() { }
        public void OnBotonDeshacer() { }

        #endregion

        //-------------------------------------------
        //  FUNCIONES
        //-------------------------------------------
        #region Funciones
        /// <summary>
        /// Constructor
        /// </summary>
        public FPlanningPlazas()
        {
            // The designer layout is built only when the inherited InicializarComponentes flag is
            // true. Otherwise, the controls used in Load are never created.
            if (InicializarComponentes) InitializeComponent();
            
        }

        /// <summary>
        /// función de carga del formulario
        /// </summary>
        private void FPlanningPlazas_Load(object sender, EventArgs e)
        {
            // The search button image is replaced at load time with the shared magnifier, scaled
            // to 16×16.
            this._BBuscar.Values.Image = PGUtilidades.GenerarBitmapDeImagen(PGNucleo.Properties.Resources.Lupa, new Size(16, 16));

            // This context is disposed when Load ends, so only plain data is kept from it (the
            // service list). Later database work opens its own contexts.
            using (BD.BDDataContext bd = new BD.BDDataContext())
            {
                // Every service is loaded, with no filter. Both the search combo and the lookups
                // by ID rely on this list.
                _PLA_ServicioPlaza = bd.PLA_ServicioPlazas.ToList();

                // Crear la configuración del buscador.
                _ConfigBusqueda = new PGConfigBuscadorSQL("VPLA_AsignacionPlaza");
                // CampoID names the key column the modes use to report selections.
                // IDAsignacionPlaza is also read by name throughout this window.
                _ConfigBusqueda.CampoID = "IDAsignacionPlaza";
                _ConfigBusqueda.CampoOrden = "FechaInicio";
                _ConfigBusqueda.BusquedaGlobalVisible = false;
                _ConfigBusqueda.BusquedaPorCamposActiva = true;

                // Crear los campos de la búsqueda
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("IDAsignacionPlaza", "IDAsignacionPlaza", false));
                // Result columns appear in this order. The ones read by name elsewhere are
                // IDAsignacionPlaza, Codigo, Plaza, IDCliente and IDTipoEstadoPlaza, so renaming
                // them breaks the selection, menu and delete code.
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("Codigo", Modulo_GestionPlazas.Properties.Resources.ApartadoServicio_Codigo, true));

                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("IDServicioPlaza", "IDServicioPlaza", false));
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("ServicioPlaza", Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Servicio, false));

                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("IDTipoPlaza", "IDTipoPlaza", false));
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("TipoPlaza", Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Tipo, true));

                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("IDPlaza", "IDPlaza", false));
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("Plaza", Properties.Resources.ModuloPlazas_Plaza, true));

                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("IDTipoEstadoPlaza", "IDTipoEstadoPlaza", false));
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("TipoEstadoPlaza", Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Estado, true));

                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("IDTipoMotivoAsignacion", "IDTipoMotivoAsignacion", false));
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("TipoMotivoAsignacion", Modulo_GestionPlazas.Properties.Resources.BuscadoresPlazas_Motivo, true));

                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("IDCliente", "IDCliente", false));
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("Cliente", Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Cliente, true));

                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("FechaInicio", Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Inicio, true));
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("FechaFin", Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Fin, true));

                // The minute columns hold minutes since midnight, as written by Asignar and
                // GestionarAsignacion. TextoRangoHorario is the readable form.
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("MinutoInicio", "MinutoInicio", false));
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("MinutoFin", "MinutoFin", false));
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("TextoRangoHorario", Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Horario , true));

                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("Lunes", Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Lunes, true));
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("Martes", Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Martes, true));
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("Miercoles", Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Miercoles, true));
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("Jueves", Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Jueves, true));
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("Viernes", Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Viernes, true));
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("Sabado", Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Sabado, true));
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("Domingo", Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Domingo, true));
                _ConfigBusqueda.CamposResultado.Add(new PGCampoResultado("Observaciones", Modulo_GestionPlazas.Properties.Resources.ApartadoServicio_Observaciones, true));

                // Añadir campos de busqueda
                DateTime hoy = DateTime.Today;
                // Required single-choice service combo. It starts at -1 and is filled from the
                // PLA_ServicioPlaza table with ID as value and Nombre as text. Buscar's validation
                // fails until a service is chosen.
                _ConfigBusqueda.CamposBusqueda.Add(new PGCampoBusqueda_ComboBox("IDServicioPlaza", Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Servicio, -1, PGCampoBusqueda.TipoOperadorCampoBusqueda.Igual, typeof(PLA_ServicioPlaza), "ID", "Nombre") { Obligatorio = true, PermitirMultiplesValores = false });
                // The index is looked up by field name after adding, so adding a field before this
                // one is still handled here.
                nCampoServicio = _ConfigBusqueda.CamposBusqueda.IndexOf(_ConfigBusqueda.CamposBusqueda.First(c => c.Campo == "IDServicioPlaza"));

                // Required date field matched on FechaInicio with CampoFechaFin FechaFin. Its help
                // text describes this as finding assignments that fall in the selected period.
                _ConfigBusqueda.CamposBusqueda.Add(new PGCampoBusqueda_Fecha()
                {
                    Titulo = Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Fecha,
                    TextoAyuda = Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_CualquierAsignacionIncluidaEnElMesSeleccionado,
                    Campo = "FechaInicio",
                    CampoFechaFin = "FechaFin",
                    Formato = PGFormatoFecha.Mes,
                    Valor = new DateTime(hoy.Year,hoy.Month,1),
                    Obligatorio = true

                });
                // Same lookup by name as for the service field. The index must match the field's
                // position inside _ControlBusqueda.GestorClase.
                nCampoFecha = _ConfigBusqueda.CamposBusqueda.IndexOf(_ConfigBusqueda.CamposBusqueda.First(c => c.Campo == "FechaInicio"));

                // Crear los modos de visualización.
                this._HGResultados.Panel.Controls.Clear();

                // Añadir el modo planning
                _ModoPlanning = new ModoVisualizacion_Planning();
                // The results panel was cleared just above, which removes the designer _Grid. Each
                // mode then adds its own control docked to fill the panel. Only one is visible at
                // a time, switched by _ControlBusqueda_ModoVisualizacionCambiado.
                _ConfigBusqueda.ModosVisualizacion.Add(_ModoPlanning);
                Control control = _ModoPlanning.CrearControl(_ConfigBusqueda);
                this._HGResultados.Panel.Controls.Add(control);
                control.Dock = DockStyle.Fill;

                // Modo rejilla
                _ModoGrid = new PGModoVisualizacionBuscador_Grid();
                _ConfigBusqueda.ModosVisualizacion.Add(_ModoGrid);
                control = _ModoGrid.CrearControl(_ConfigBusqueda);
                this._HGResultados.Panel.Controls.Add(control);
                control.Dock = DockStyle.Fill;

                // Both modes share the same three handlers. The handlers find out which mode
                // raised the event through sender or ModoVisualizacionActual.
                foreach (PGModoVisualizacionBuscador modo in _ConfigBusqueda.ModosVisualizacion)
                {
                    modo.Evento_OnSeleccionAbierta += new PGModoVisualizacionBuscador.Delegate_GPModoVisualizacionBuscador(modo_Evento_OnSeleccionAbierta);
                    modo.Evento_OnSeleccionMenu += new PGModoVisualizacionBuscador.Delegate_GPModoVisualizacionBuscador(modo_Evento_OnSeleccionMenu);
                    modo.Evento_OnSeleccionModificada += new PGModoVisualizacionBuscador.Delegate_GPModoVisualizacionBuscador(modo_Evento_OnSeleccionModificada);
                }

                // Pushes the configuration into the search control, which fills its GestorClase
                // fields. The GestorClase events below are hooked on that control afterwards.
                _ControlBusqueda.EscribirConfiguracion(_ConfigBusqueda);

                // Obtener eventos
                _ControlBusqueda.GestorClase.ValorCambiado += new GestorClase.Delegate_ValorCambiado(GestorClase_ValorCambiado);
                _ControlBusqueda.ModoVisualizacionCambiado += new PGControlBusqueda.Delegate_ModoVisualizacionCambiado(_ControlBusqueda_ModoVisualizacionCambiado);

                // Applies the date settings once for whatever the combo holds at start-up. If it
                // holds no valid service, ModoAsistenciaActual is null and the field keeps its
                // monthly format.
                ActualizarRangoFechasBusqueda();
            }
        }

        /// <summary>
        /// Función que se ejecuta cuando se pulsa en el botón abrir el cliente asociado a la asignación seleccionada.
        /// </summary>
        private void mAbrirCliente_Click(object sender, EventArgs e)
        {
            // Returns quietly when nothing is selected or the assignment has no client, such as a
            // block. The menu item is only added when IDCliente is set.
            if (RowAsignacionSeleccionada == null) return;
            if (RowAsignacionSeleccionada["IDCliente"] == DBNull.Value) return;
            // Opens the client's own window using the generic entity opener and the client's ID.
            ContenedorCliente.AbrirVentanaEntidad(ContenedorCliente.ClaseDeEntidad("Entidad_Cliente"), (int)RowAsignacionSeleccionada["IDCliente"]);
        }
        /// <summary>
        /// Función que se ejecuta cuando se pulsa en el menú para bloquear una plaza seleccionada.
        /// </summary>
        private void mBloquearPlaza_Click(object sender, EventArgs e)
        {
            // Blocking is an assignment created with the Bloqueada state. Asignar(true) picks that
            // state and the dialog then hides the client and type fields.
            Asignar(true);
        }
        /// <summary>
        /// Función que se ejecuta cuando se pulsa en el menú para asignar una plaza seleccionada.
        /// </summary>
        private void mAsignarPlaza_Click(object sender, EventArgs e)
        {
            Asignar(false);
        }

        /// <summary>
        /// Función que se ejecuta cuando se pulsa en el menú para ocupar una plaza seleccionada.
        /// </summary>
        private void mOcupar_Click(object sender, EventArgs e)
        {
            // Ocupar asks for confirmation itself before changing anything.
            Ocupar();
        }
        /// <summary>
        /// Función que se ejecuta cuando se pulsa en el menú para eliminar una plaza seleccionada.
        /// </summary>
        private void mEliminar_Click(object sender, EventArgs e)
        {
            Eliminar();
        }
        /// <summary>
        /// Función que se ejecuta cuando se pulsa en el menú para abrir una plaza seleccionada.
        /// </summary>
        private void mAbrir_Click(object sender, EventArgs e)
        {
            Abrir();
        }

        /// <summary>
        /// Crea menu context item
        /// </summary>
        private KryptonContextMenuItem CrearMenuItem(string titulo, string descripcion, Image imagen, object tag)
        {
            // Builds a context menu item with a bold title and a regular long description under
            // it. The image is rescaled to 32×32.
            KryptonContextMenuItem item = new KryptonContextMenuItem(titulo);
            item.Tag = tag;
            item.Image = PGUtilidades.GenerarBitmapDeImagen(imagen, new Size(32, 32));
            item.ImageTransparentColor = Color.Empty;
            // The normal and disabled states get the same fonts and alignment, so a disabled item
            // keeps the layout of an enabled one.
            item.StateNormal.ItemTextStandard.LongText.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            item.StateNormal.ItemTextStandard.LongText.TextH = PaletteRelativeAlign.Near;
            item.StateNormal.ItemTextStandard.ShortText.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            item.StateNormal.ItemTextStandard.ShortText.TextV = PaletteRelativeAlign.Near;
            item.StateDisabled.ItemTextStandard.LongText.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            item.StateDisabled.ItemTextStandard.LongText.TextH = PaletteRelativeAlign.Near;
            item.StateDisabled.ItemTextStandard.ShortText.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            item.StateDisabled.ItemTextStandard.ShortText.TextV = PaletteRelativeAlign.Near;
            // The description is broken into lines by CrearParrafo using 40 as its width argument.
            item.ExtraText = PGUtilidades.CrearParrafo(descripcion, 40);
            return item;
        }
        /// <summary>
        /// Función que retorna la información de la asignación seleccionada con fines informativo.
        /// </summary>
        private string InformacionAsignacionActual
        {
            get
            {
                // Returns an empty string when nothing is selected, so the confirmation texts in
                // Eliminar and Ocupar still build.
                if (RowAsignacionSeleccionada == null) return "";
                // Shows the assignment code and place name from the selected row, for the
                // confirmation dialogs.
                return Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_CodigoDeAsignacion + ": " + RowAsignacionSeleccionada["Codigo"].ToString() + " - " + Properties.Resources.ModuloPlazas_Plaza + ": " + RowAsignacionSeleccionada["Plaza"].ToString();
            }
        }

        /// <summary>
        /// Función que realiza la búsqueda definida por el buscador.
        /// </summary>
        private void Buscar()
        {
            //Validar buscador
            if (!_ControlBusqueda.GestorClase.ValidarCampos())
            {
                // Every failed check is reported as a missing service, because the service combo
                // and the date field are the only required search fields.
                PGMessageBox.Error(Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_LaConfiguracionDeBusquedaNoEsValidaDebeSeleccionarUnServicio, Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_ConfiguracionDeBusquedaNoValida);
                return;
            }

            // Leer la configuración del buscador
            _ControlBusqueda.LeerConfiguracion(_ConfigBusqueda);

            // Ejecutar la consulta
            _Resultados = _ConfigBusqueda.Buscar();

            // Actualizar el control de los modos de visualización
            foreach (PGModoVisualizacionBuscador modo in _ConfigBusqueda.ModosVisualizacion)
            {
                // Both modes are refreshed, including the hidden one, so switching views shows the
                // same result without a new search.
                modo.ActualizarControl(_Resultados, _ConfigBusqueda);
            }

            // The heading shows the searched date formatted by the combo service's mode.
            _HGResultados.ValuesPrimary.Heading = ModoAsistenciaActual.TextoFecha((DateTime)_ConfigBusqueda.CamposBusqueda[nCampoFecha].Valor);
            // The description shows the number of rows returned, for example " ( …: 12)" for
            // twelve assignments.
            _HGResultados.ValuesPrimary.Description = " ( " + Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_NDeResultados + ": " + _Resultados.Rows.Count.ToString() + ")";

            // _ServicioActual is set last, from the value the search just used. Everything that
            // reads it afterwards sees the searched service.
            _ServicioActual = _PLA_ServicioPlaza.FirstOrDefault(s => s.ID == (int)_ConfigBusqueda.CamposBusqueda[nCampoServicio].Valor);
        }

        /// <summary>
        /// Función que realiza la eliminación de las plazas seleccionadas.
        /// </summary>
        private void Eliminar()
        {
            // Only the first selected row is deleted, after the user confirms that the deletion is
            // permanent.
            if (RowAsignacionSeleccionada == null) return;

            if (!PGMessageBox.Preguntar(
                 Modulo_GestionPlazas.Properties.Resources.ModuloPlazas_PlazaSelecionada + ": " + InformacionAsignacionActual + ". " + Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_LaEliminacionSeraPermanente + ",\n" + Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_EstaSeguroQueDeseaContinuar, 
                 Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_EliminacionDeAsignacionDePlaza)) return;

            using (BDDataContext bd = new BDDataContext())
            {
                // The entity is fetched again by ID in a new context, because the row from the
                // view cannot be deleted directly.
                PLA_AsignacionPlaza asignacion = bd.PLA_AsignacionPlazas.FirstOrDefault(a => a.ID == (int)RowAsignacionSeleccionada["IDAsignacionPlaza"]);

                bd.PLA_AsignacionPlazas.DeleteOnSubmit(asignacion);
                // The delete is saved before the server notice and the refresh, so both see the
                // record as already gone.
                bd.SubmitChanges();

                // Enviar evento al servidor
                ContenedorCliente.EnviarEventoAlServidor(new PGEvento_CambioPlaza());

                // Refrescar
                Buscar();
            }
        }
       
        /// <summary>
        /// Turns the selected reservation into an occupation after confirmation. It changes only
        /// the state, saves, refreshes, and then re-selects the same assignment so the user keeps
        /// the focus on it.
        /// </summary>
        private void Ocupar()
        {
            if (RowAsignacionSeleccionada == null) return;

            if (!PGMessageBox.Preguntar(
                            Modulo_GestionPlazas.Properties.Resources.ModuloPlazas_PlazaSelecionada + ": " + InformacionAsignacionActual + ". \n " + Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_LaReservaPasaraASerOcupacion + ",\n" + Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_DeseaContinuar,
                            Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_OcupacionDeLaPlaza)) return;

            using (BDDataContext bd = new BDDataContext())
            {
                // Loaded by ID from the selected row, in a new context whose changes are saved
                // below.
                PLA_AsignacionPlaza asignacion = bd.PLA_AsignacionPlazas.FirstOrDefault(a => a.ID == (int)RowAsignacionSeleccionada["IDAsignacionPlaza"]);

                // Only reservations of a reservable service are offered this action.
                asignacion.IDTipoEstadoPlaza = (byte)EnumTipoSistema.Ocupada;
                // Only IDTipoEstadoPlaza changed, so only that state change is written.
                bd.SubmitChanges();

                // Refrescar
                Buscar();
                // The ID read from the saved entity is used to find the row again in the fresh
                // _Resultados.
                SeleccionarAsignacion(asignacion.ID);
            }
        }

        /// <summary>
        /// Avanza o retrocede la fecha del mes actual
        /// </summary>
        private void AvanzarIntervalo(int avance)
        {
            // The current control values are read first, so the step starts from the date on
            // screen. The new date is written back before searching. With no service chosen the
            // date stays, and the search asks for a service.
            _ControlBusqueda.LeerConfiguracion(_ConfigBusqueda);
            // The mode comes from the combo's current service, so the step size matches the date
            // format that field shows.
            ModoAsistencia modoAsistencia = ModoAsistenciaActual;
            // Taken from _ConfigBusqueda, which LeerConfiguracion filled just above with the date
            // shown on screen.
            PGCampoBusqueda cBusqueda = _ConfigBusqueda.CamposBusqueda.First(c => c.Campo == "FechaInicio");
            if (modoAsistencia != null)
                cBusqueda.Valor = modoAsistencia.AvanzarIntervalo((DateTime)cBusqueda.Valor, avance);

            // Writes the changed date into the controls. Buscar reads the controls again, so
            // without this step the old date would be searched.
            _ControlBusqueda.EscribirValoresBusqueda(_ConfigBusqueda);
            Buscar();
        }

        /// <summary>
        /// Función que Abre de forma modal la plaza seleccionada.
        /// </summary>
        private void Abrir()
        {
            // Works only on the first selected row, and does nothing in read-only mode.
            if (RowAsignacionSeleccionada == null) return;
            // no se permite modificar en solo lectura
            if (SoloLectura) return; 

            // This context stays alive through the dialog, because GestionarAsignacion saves the
            // tracked entity with it.
            BDDataContext contexto = new BDDataContext();
            PLA_AsignacionPlaza bdAsignacion = contexto.PLA_AsignacionPlazas.FirstOrDefault(a => a.ID == (int)RowAsignacionSeleccionada["IDAsignacionPlaza"]);

            // Si está ocupado y es un servicio sin plazas ocupables, lo cancelamos.
            if (bdAsignacion.IDTipoEstadoPlaza == (byte)EnumTipoSistema.Ocupada && ServicioActual.Ocupable == false)
            {
                PGMessageBox.Avisar(Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_NoSePuedeAbrirLaAsignacionPorqueEstaGuardadaComoOcupacionYElServicioNoPermiteEstablecerOcupaciones, Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_EditarAsignacion);
                return;
            }
            // Si es una reserva y el servicio no es reservable, lo cancelamos.
            if (bdAsignacion.IDTipoEstadoPlaza == (byte)EnumTipoSistema.Reservada && ServicioActual.Reservable == false)
            {
                PGMessageBox.Avisar(Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_NoSePuedeAbrirLaAsignacionPorqueEstaGuardadaComoReservaYElServicioNoPermiteEstablecerReservas, Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_EditarAsignacion);
                return;
            }

            // Abrir asignación de la plaza.
            if (GestionarAsignacion(contexto, bdAsignacion, false) == false) return;

            // Refrescar
            Buscar();
        }
        /// <summary>
        /// Funcion que abre un formulario de asignacion a la plaza seleccionada.
        /// </summary>
        private void Asignar(bool bloquear)
        {
            // The context and the new entity are passed on to GestionarAsignacion, which inserts
            // the entity only when the user accepts.
            BDDataContext contexto = new BDDataContext();
            PLA_AsignacionPlaza bdAsignacion = new PLA_AsignacionPlaza();
            // Asignar only makes sense from the planning view: PlazaActual is null in the grid
            // view. The new assignment needs a selected place and a selected cell date.
            PLA_Plaza bdPlaza = PlazaActual;
            // Reached in grid mode, or in planning mode with no place selected.
            if (bdPlaza == null)
            {
                PGMessageBox.Avisar(Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_ElServicioSeleccionadoNoTienePlazasAsignadas);
                return;
            }

            // A selected place is assumed to come with a selected cell date, so Value is read
            // without checking for null.
            DateTime fechaCelda = (_ControlBusqueda.ModoVisualizacionActual as ModoVisualizacion_Planning).FechaSeleccionada.Value;

            // The mode is the searched service's, whose places the planning shows, not the combo's.
            ModoAsistencia modoAsistencia = ModoAsistencia.DeTipoAsistencia(_ServicioActual.IDTipoAsistencia, _ServicioActual.ID);

            // Only the place's ID is set. GestionarAsignacion loads the place itself again from
            // the same context.
            bdAsignacion.IDPlaza = bdPlaza.ID;

            // La fecha de inicio es el principio del periodo de asistencia
            bdAsignacion.FechaInicio = modoAsistencia.AjustarFecha(fechaCelda.Date);
            // Starts as a single-period assignment. The dialog lets the user widen the range, or
            // clear its end to leave it open.
            bdAsignacion.FechaFin = bdAsignacion.FechaInicio;

            // Si gestiona rangos horarios, el rango es el de la celda seleccionada
            bdAsignacion.MinutoInicio = null;
            bdAsignacion.MinutoFin = null;
            // For services with time ranges, the cell's time is stored as minutes since midnight.
            // For example, a cell at 09:30 gives 570. If AvanzarFecha moves one 30-minute slot,
            // the end is 10:00, which gives 600.
            if (modoAsistencia.PermiteRangoHorario)
            {
                bdAsignacion.MinutoInicio = fechaCelda.Hour * 60 + fechaCelda.Minute;
                DateTime fechaFinCelda = modoAsistencia.AvanzarFecha(fechaCelda, 1);
                bdAsignacion.MinutoFin = fechaFinCelda.Hour * 60 + fechaFinCelda.Minute;
            }

            // A block always gets Bloqueada. Otherwise, reservable services start as Reservada and
            // the rest as Ocupada. The user can change this in the dialog, except for blocks.
            if (bloquear)
                bdAsignacion.IDTipoEstadoPlaza = (byte)EnumTipoSistema.Bloqueada;
            else if (_ServicioActual.Reservable)
                bdAsignacion.IDTipoEstadoPlaza = (byte)EnumTipoSistema.Reservada;
            else
                bdAsignacion.IDTipoEstadoPlaza = (byte)EnumTipoSistema.Ocupada;

            // Gestionar el día de la semana
            bdAsignacion.Lunes = true;
            // All seven weekdays start selected. The dialog's day list shows them ticked and the
            // user clears the days that do not apply.
            bdAsignacion.Martes = true;
            bdAsignacion.Miercoles = true;
            bdAsignacion.Jueves = true;
            bdAsignacion.Viernes = true;
            bdAsignacion.Sabado = true;
            bdAsignacion.Domingo = true;

            // False means the user cancelled the dialog, so nothing was inserted and no refresh is
            // needed.
            if (GestionarAsignacion(contexto, bdAsignacion, true) == false) return;

            // Refrescar
            Buscar();
            // By now the dialog has saved the entity, so its ID can be used to select the new row.
            SeleccionarAsignacion(bdAsignacion.ID);
        }
        /// <summary>
        /// Función que selecciona en el modo de visualización actual el ID pasado por el IDAsignacion_Plaza.
        /// </summary>
        private void SeleccionarAsignacion(int idAsignacion)
        {
            // The row is null when the saved assignment falls outside the current search, for
            // example a date range outside the searched month. That null is passed to the modes as
            // it is.
            DataRow fila = _Resultados.AsEnumerable().FirstOrDefault(r => (int)r["IDAsignacionPlaza"] == idAsignacion);

            foreach (PGModoVisualizacionBuscador modo in _ConfigBusqueda.ModosVisualizacion)
            {
                // Both modes select the row, so the grid and the planning view agree.
                modo.SeleccionarDataRow(fila);
            }
        }

        /// <summary>
        /// Función que realiza la gestión de una plaza en particular.
        /// </summary>
        /// <param name="bdAsignacion">Asignación.</param>
        /// <returns>Falso si se cancela la operación.</returns>
        private bool GestionarAsignacion(BDDataContext bd, PLA_AsignacionPlaza bdAsignacion, bool esNuevo)
        {
            // Obtener la plaza.
            PLA_Plaza bdPlaza = bd.PLA_Plazas.FirstOrDefault(p => p.ID == bdAsignacion.IDPlaza);
            // The mode used for the dates and times comes from the place's own service, through
            // its place type. The turns, motives and allowed states below are filtered by
            // ServicioActual instead.
            PLA_ServicioPlaza bdServicioPlaza = bdPlaza.PLA_TipoPlaza.PLA_ServicioPlaza;
            ModoAsistencia modoAsistencia = ModoAsistencia.DeTipoAsistencia(bdServicioPlaza.IDTipoAsistencia, bdServicioPlaza.ID);
            // A block has no client and no assignment type, so those fields are left out of the
            // dialog.
            bool esBloqueado = bdAsignacion.IDTipoEstadoPlaza == (byte)EnumTipoSistema.Bloqueada;

            // Crear el gestor de propiedades.
            PGNucleo.GestorClase GestorPropiedades = new PGNucleo.GestorClase();
            // Widens the property panel by 50 pixels from its default width.
            GestorPropiedades.Width += 50;
            // The property manager is bound to bdAsignacion itself. The client and observations
            // fields are tied to entity properties by Nombre, while the dates, times, turn and
            // weekdays are copied back by hand in the loop below.
            GestorPropiedades.OrigenDatos = new PGNucleo.GestorClase.OrigenDatos_Objeto(bdAsignacion);
            GestorPropiedades.MostrarCabecera = true;
            GestorPropiedades.TextoCabecera = Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Informacion;

            //Creamos el panel del cliente.

            if (!esBloqueado)
            {
                // For every state except a block, the client is a required button field. Its value
                // is set only when the stored IDCliente matches a person.
                GestorPropiedades.Configuracion.Add(new CampoRotulo(Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Cliente));
                CampoBoton cCliente = new PGNucleo.GestorClase.CampoBoton(Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Cliente);

                cCliente.EnOrigenDatos = true;
                cCliente.Nombre = "IDCliente";
                cCliente.TextoAyuda = Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_ClienteAlQueSeLeAsignaraLaPlazaSeleccionada;
                cCliente.Click += new GestorClase.CampoBoton.BotonPulsado_Delegate(cCliente_Click);
                cCliente.Obligatorio = true;
                GestorPropiedades.Configuracion.Add(cCliente);

                // A new assignment has no client, so no person matches and the field starts empty.
                PAC_Persona bdPaciente = bd.PAC_Personas.FirstOrDefault(p => p.ID == bdAsignacion.IDCliente);
                if (bdPaciente != null)
                {
                    cCliente.TextoBoton = bdPaciente.NombreCompleto;
                    cCliente.Valor = bdAsignacion.IDCliente;
                }
                else
                {
                    // A null value together with Obligatorio makes validation fail until a client
                    // is picked with cCliente_Click.
                    cCliente.TextoBoton = "(" + Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_SeleccioneUnCliente + ")";
                    cCliente.Valor = null;
                }

            }
            GestorPropiedades.Configuracion.Add(new CampoRotulo(Modulo_GestionPlazas.Properties.Resources.ApartadoServicio_Vigencia));

            // Crear el gestor de propiedades. ----- Vigencia de la plaza.
            CampoRangoFecha cVigencia = new PGNucleo.GestorClase.CampoRangoFecha(Modulo_GestionPlazas.Properties.Resources.ApartadoServicio_RangoFechas, "RangoFecha", Modulo_GestionPlazas.Properties.Resources.ApartadoServicio_RangoFechas_Desc, false);
            // The date format depends on the service's mode, so the range is entered at the
            // granularity that mode uses.
            cVigencia.FormatoDateTime = modoAsistencia.FormatoFechaAsignacion;
            // Only the end date can be left unchecked. An open end becomes a null FechaFin, while
            // the start date is always read with .Value.
            cVigencia.MostrarCheckHasta = true;
            cVigencia.MostrarCheckDesde = false;
            cVigencia.EnColumna = false;
            GestorPropiedades.Configuracion.Add(cVigencia);
            // Filled from the entity, so a new assignment shows the single period set up by
            // Asignar.
            cVigencia.Valor = new PGRangoFecha(bdAsignacion.FechaInicio, bdAsignacion.FechaFin);

            //Creamos el panel del rango horario
            CampoRangoFecha cRangoHorario = new PGNucleo.GestorClase.CampoRangoFecha(Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_RangoDeHoras, "RangoHorario", Modulo_GestionPlazas.Properties.Resources.ApartadoServicio_RangoHoras_Desc, false);
            cRangoHorario.FormatoDateTime = PGFormatoFecha.Hora;

            // El rango horario solo se muestra si el servicio usa rangos horarios.
            cRangoHorario.MostrarCheck = false;
            cRangoHorario.EnColumna = false;
            // Shown only for modes with time ranges. The turn block below hides it again for
            // turn-based services, which pick a turn instead.
            cRangoHorario.Visible = modoAsistencia.PermiteRangoHorario;
            GestorPropiedades.Configuracion.Add(cRangoHorario);
            // The mode turns the stored minutes, which may be null, into the range the control
            // shows.
            cRangoHorario.Valor = modoAsistencia.CrearRangoHorario(bdAsignacion.MinutoInicio, bdAsignacion.MinutoFin);

            // Cargar los turnos disponibles
            List<PLA_TurnoServicioPlaza> listaTurnos = bd.PLA_TurnoServicioPlazas.Where(t => t.IDServicioPlaza == ServicioActual.ID).ToList();

            // combo de selección de turno
            CampoCombo cTurno = new PGNucleo.GestorClase.CampoCombo(Modulo_GestionPlazas.Properties.Resources.ApartadoServicio_Turno, "IDTurno", Modulo_GestionPlazas.Properties.Resources.ApartadoServicio_Turno_Desc, listaTurnos, "Nombre", "ID", false);
            GestorPropiedades.Configuracion.Add(cTurno);
            // Hidden and not required unless the mode is turn-based, so other services never ask
            // for a turn.
            cTurno.Visible = false;

            // Si usa soporte para turnos, cargamos el turno por defecto
            if (modoAsistencia is ModoAsistencia_Turnos)
            {
                cRangoHorario.Visible = false;
                cTurno.Visible = true;

                // With no turns defined the combo stays empty. It is still required, so the dialog
                // cannot be accepted until turns exist.
                if (listaTurnos.Count > 0)
                {
                    cTurno.Valor = null;
                    // Seleccionar por defecto el turno sugerido
                    if (bdAsignacion.MinutoInicio != null)
                    {
                        // A start minute, for example 480 from an 08:00 cell, picks the turn the
                        // mode maps that minute to. If no turn matches, the combo stays empty.
                        PLA_TurnoServicioPlaza bdTurnoDefecto = (modoAsistencia as ModoAsistencia_Turnos).TurnoDeMinuto(bdAsignacion.MinutoInicio.Value);
                        if (bdTurnoDefecto != null)
                            cTurno.Valor = bdTurnoDefecto.ID;
                    }
                }
                cTurno.Obligatorio = true;
            }

            // Gestionar días de la semana aplicables.
            List<PGNucleo.ParCombo> listaItems = new List<ParCombo>();
            // Values 1 to 7 always mean Monday to Sunday, whatever the culture's first day of the
            // week. Only the displayed names follow the current culture.
            listaItems.Add(new PGNucleo.ParCombo(DateTimeFormatInfo.CurrentInfo.GetDayName(DayOfWeek.Monday), 1));
            listaItems.Add(new PGNucleo.ParCombo(DateTimeFormatInfo.CurrentInfo.GetDayName(DayOfWeek.Tuesday), 2));
            listaItems.Add(new PGNucleo.ParCombo(DateTimeFormatInfo.CurrentInfo.GetDayName(DayOfWeek.Wednesday), 3));
            listaItems.Add(new PGNucleo.ParCombo(DateTimeFormatInfo.CurrentInfo.GetDayName(DayOfWeek.Thursday), 4));
            listaItems.Add(new PGNucleo.ParCombo(DateTimeFormatInfo.CurrentInfo.GetDayName(DayOfWeek.Friday), 5));
            listaItems.Add(new PGNucleo.ParCombo(DateTimeFormatInfo.CurrentInfo.GetDayName(DayOfWeek.Saturday), 6));
            listaItems.Add(new PGNucleo.ParCombo(DateTimeFormatInfo.CurrentInfo.GetDayName(DayOfWeek.Sunday), 7));

            CampoComboCheck cDiasPlaza = new PGNucleo.GestorClase.CampoComboCheck(Modulo_GestionPlazas.Properties.Resources.ApartadoServicio_DiasAplica, "DiasSemana", Modulo_GestionPlazas.Properties.Resources.ApartadoServicio_DiasAplica_Desc, listaItems, "Texto", "Valor", false);
            GestorPropiedades.Configuracion.Add(cDiasPlaza);

            // Each weekday flag on the entity becomes a ticked value. The loop reverses this by
            // checking which values the list contains.
            List<Object> listaValores = new List<object>();
            if (bdAsignacion.Lunes) listaValores.Add(1);
            if (bdAsignacion.Martes) listaValores.Add(2);
            if (bdAsignacion.Miercoles) listaValores.Add(3);
            if (bdAsignacion.Jueves) listaValores.Add(4);
            if (bdAsignacion.Viernes) listaValores.Add(5);
            if (bdAsignacion.Sabado) listaValores.Add(6);
            if (bdAsignacion.Domingo) listaValores.Add(7);
            cDiasPlaza.Valores = listaValores;

            //Crear información del tipo de asignación
            if (!esBloqueado)
            {
                GestorPropiedades.Configuracion.Add(new CampoRotulo(Properties.Resources.ModuloPlazas_TipoAsignacion));

                // The allowed states never include Bloqueada. Reservada appears only if the
                // service is reservable, and Ocupada only if it is ocupable. For example, a
                // reservable but not ocupable service offers Reservada and any other non-system
                // states.
                CampoCombo cTipoEstado = new PGNucleo.GestorClase.CampoCombo(
                    Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Tipo, "IDTipoEstadoPlaza",
                    Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_SeleccioneUnTipoDeAsignacionDeEntreLosPosibles,
                    bd.PLA_TipoEstadoPlazas.Where(t => t.ID != (byte)EnumTipoSistema.Bloqueada && (_ServicioActual.Reservable || t.ID != (byte)EnumTipoSistema.Reservada) && (_ServicioActual.Ocupable || t.ID != (byte)EnumTipoSistema.Ocupada)).ToList(),
                    "Nombre", "ID", true);

                cTipoEstado.Obligatorio = true;
                // A state of 0 means none is set, which leaves the combo empty so the required
                // check applies.
                if (bdAsignacion.IDTipoEstadoPlaza != 0) cTipoEstado.Valor = bdAsignacion.IDTipoEstadoPlaza;
                GestorPropiedades.Configuracion.Add(cTipoEstado);

            }

            GestorPropiedades.Configuracion.Add(new CampoRotulo(Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_MotivoYObservaciones));

            // Crear el gestor de propiedades. ----- Tipo de Asignación
            CampoCombo cTipoMot = new PGNucleo.GestorClase.CampoCombo(Modulo_GestionPlazas.Properties.Resources.BuscadoresPlazas_Motivo, "IDTipoMotivoAsignacion", Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_SeleccioneUnMotivoDeAsignacionDeEntreLosPosibles, bd.PLA_TipoMotivoAsignacions.Where(t => t.IDServicioPlaza == ServicioActual.ID).ToList() , "Nombre", "ID", true);
            GestorPropiedades.Configuracion.Add(cTipoMot);
            cTipoMot.Valor = bdAsignacion.IDTipoMotivoAsignacion;


            // Gestión de las observaciones.
            CampoTexto cObservaciones = new CampoTexto();
            cObservaciones.Etiqueta = Modulo_GestionPlazas.Properties.Resources.ApartadoServicio_Observaciones;
            cObservaciones.TextoAyuda = Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_TextoOpcionalConInformacionRelativaALaAsignacion;
            cObservaciones.EnOrigenDatos = true;
            cObservaciones.Nombre = "Observaciones";
            cObservaciones.Altura = 70;
            cObservaciones.MultiLinea = true;
            GestorPropiedades.Configuracion.Add(cObservaciones);
            cObservaciones.Valor = bdAsignacion.Observaciones;

            // Mostrar la ventana de propiedades.
            PGDialogoModal ventana = new PGDialogoModal();
            // Runs the range checks in DAsignacion_OnAceptar when Accept is pressed, before the
            // values are copied to the entity below.
            ventana.OnAceptar += new PGDialogoModal.Delegate_General(DAsignacion_OnAceptar);
            // Set after the first successful save, so the change notice goes to the server only
            // once.
            bool refrescadoContenedor = false;
            // Shows the dialog, copies the values to the entity and saves. On a database error it
            // shows the error and opens the dialog again with the values already entered. Only a
            // successful save or a cancel leaves the loop.
            while (true)
            {
                string titulo = "";
                string descripcion = "";
                // The title and description depend on whether this is a block or an assignment,
                // and on whether it is new. Existing records also show their Codigo.
                if (esBloqueado)
                {
                    titulo = Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_BloqueoDePlaza;
                    if (esNuevo)
                    {
                        titulo = Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_NuevoBloqueoDeLaPlaza + " '" + bdPlaza.Nombre + "'";
                        descripcion = Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_IntroduzcaLaInformacionRelativaDelNuevoBloqueoDeLaPlazaSeleccionada;
                    }
                    else
                    {
                        titulo = Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_PropiedadesBloqueoDeLaPlaza + " '" + bdPlaza.Nombre + "', " + Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Codigo + ": " + bdAsignacion.Codigo;
                        descripcion = Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_PuedeVerYModificarLaInformacionRelativaDelBloqueoDePlazaSeleccionado;
                    }
                }
                else
                {
                    titulo = Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_AsignacionDePlaza;
                    if (esNuevo)
                    {
                        titulo = Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_NuevaAsignacionDeLaPlaza + " '" + bdPlaza.Nombre + "'";
                        descripcion = Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_IntroduzcaLaInformacionRelativaDeLaNuevaAsignacionDeLaPlazaSeleccionada;
                    }
                    else
                    {
                        titulo = Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_PropiedadesDeLaAsignacionDeLaPlaza + " '" + bdPlaza.Nombre + "', " + Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Codigo + ": " + bdAsignacion.Codigo;
                        descripcion = Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_PuedeVerYModificarLaInformacionRelativaALaAsignacionDePlazaSeleccionado;
                    }
                }

                // Mostrar ventana
                if (ventana.Mostrar(titulo, descripcion, GestorPropiedades) == false)
                {
                    ventana.Dispose();
                    return false;
                }

                // Pulls the edited values out of the controls before they are read.
                GestorPropiedades.LeerDatosDeControles();

                // Info. de la plaza generica.
                PGRangoFecha rango = (PGRangoFecha)cVigencia.Valor;
                // The start is reduced to its date part. The end stays null for an open range,
                // otherwise the mode corrects it.
                bdAsignacion.FechaInicio = rango.Desde.Value.Date;
                bdAsignacion.FechaFin = rango.Hasta;
                if (bdAsignacion.FechaFin.HasValue) bdAsignacion.FechaFin = modoAsistencia.CorregirFechaFin(bdAsignacion.FechaFin.Value.Date);

                // Turn-based services take their minutes from the chosen turn. For example, a turn
                // from 8:00 to 15:00 gives 480 and 900.
                if (modoAsistencia is ModoAsistencia_Turnos)
                {
                    // Cargar la información del turno seleccionado
                    int idTurno = (int)cTurno.Valor;
                    PLA_TurnoServicioPlaza bdTurno = listaTurnos.FirstOrDefault(t => t.ID == idTurno);
                    bdAsignacion.MinutoInicio = bdTurno.HoraInicio * 60 + bdTurno.MinutoInicio;
                    bdAsignacion.MinutoFin = bdTurno.HoraFin * 60 + bdTurno.MinutoFin;
                }
                // Cargar la información del rango horario
                else if (modoAsistencia.PermiteRangoHorario)
                {
                    bdAsignacion.MinutoInicio = ((PGRangoFecha)cRangoHorario.Valor).Desde.Value.Hour * 60 + ((PGRangoFecha)cRangoHorario.Valor).Desde.Value.Minute;
                    if (((PGRangoFecha)cRangoHorario.Valor).Hasta.Value.Hour == 0 && ((PGRangoFecha)cRangoHorario.Valor).Hasta.Value.Minute == 0)
                        bdAsignacion.MinutoFin = 24 * 60;
                    else
                        bdAsignacion.MinutoFin = ((PGRangoFecha)cRangoHorario.Valor).Hasta.Value.Hour * 60 + ((PGRangoFecha)cRangoHorario.Valor).Hasta.Value.Minute;
                }
                else
                {
                    // Services with neither turns nor time ranges store no times.
                    bdAsignacion.MinutoInicio = null;
                    bdAsignacion.MinutoFin = null;
                }

                // Each weekday flag is true only if its number is among the ticked values. For
                // example, ticking Monday and Friday leaves only Lunes and Viernes true.
                bdAsignacion.Lunes = ((List<Object>)cDiasPlaza.Valores).Contains(1);
                bdAsignacion.Martes = ((List<Object>)cDiasPlaza.Valores).Contains(2);
                bdAsignacion.Miercoles = ((List<Object>)cDiasPlaza.Valores).Contains(3);
                bdAsignacion.Jueves = ((List<Object>)cDiasPlaza.Valores).Contains(4);
                bdAsignacion.Viernes = ((List<Object>)cDiasPlaza.Valores).Contains(5);
                bdAsignacion.Sabado = ((List<Object>)cDiasPlaza.Valores).Contains(6);
                bdAsignacion.Domingo = ((List<Object>)cDiasPlaza.Valores).Contains(7);


                try
                {
                    // Insertar o guardar la asignación de la plaza a la BD.
                    if (esNuevo) bd.PLA_AsignacionPlazas.InsertOnSubmit(bdAsignacion);
                    bd.SubmitChanges();

                    // Refrescar el cliente.
                    if (!refrescadoContenedor)
                    {
                        // Enviar notificación al servidor de que ha cambiado una plaza
                        ContenedorCliente.EnviarEventoAlServidor(new PGEvento_CambioPlaza());
                        refrescadoContenedor = true;
                    }
                }
                catch (Exception ex)
                {
                    // The database message goes through PLA_AsignacionPlaza.TextoError before it
                    // is shown. The loop then continues and reopens the dialog.
                    PGMessageBox.Error(Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_ErrorEnLaAsignacionDePlaza + ":\n" + PLA_AsignacionPlaza.TextoError(ex.Message), Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_AsignacionIncompatible);
                    continue;
                }
                break;
            }

            // Reached only after a successful save. It releases the dialog and reports success.
            ventana.Dispose();
            return true;
        }

        /// <summary>
        /// Ajusta el formato y el intervalo por defecto del campo de fecha según el modo de asistencia actual
        /// </summary>
        private void ActualizarRangoFechasBusqueda()
        {
            // Works from the combo's current service, so it can run before any search.
            ModoAsistencia modoAsistencia = ModoAsistenciaActual;
            // With no service at all (none in the database) the field keeps its month format.
            if (modoAsistencia == null) return;
            // Uses the same index as CamposBusqueda to reach the date control inside GestorClase.
            CampoFecha c = _ControlBusqueda.GestorClase[nCampoFecha] as PGNucleo.GestorClase.CampoFecha;
            c.FormatoDateTime = modoAsistencia.FormatoFechaBusqueda;
            // The mode may move the current value to the start of its default interval, and the
            // format changes to match.
            c.Valor = modoAsistencia.IntervaloPorDefecto((DateTime)c.Valor);
            (_ConfigBusqueda.CamposBusqueda[nCampoFecha] as PGCampoBusqueda_Fecha).Formato = modoAsistencia.FormatoFechaBusqueda;
        }


        /// <summary>
        /// Función que se ejecuta cuando se ha pulsado Aceptar en el dialogo de propiedades.
        /// </summary>
        private bool DAsignacion_OnAceptar(Object sender)
        {
            // Rejects the dialog while a required field such as client, state or turn is empty.
            // Otherwise it reads the controls so the ranges below hold the latest input.
            PGNucleo.GestorClase GestorPropiedades = ((PGNucleo.PGDialogoModal)sender).Control as PGNucleo.GestorClase;
            if (!GestorPropiedades.ValidarCampos()) return false;
            GestorPropiedades.LeerDatosDeControles();

            // Comprobar si el rango elegido es válido
            PGRangoFecha rangoFecha = (PGRangoFecha)GestorPropiedades["RangoFecha"].Valor;
            PGRangoFecha rangoHora = (PGRangoFecha)GestorPropiedades["RangoHorario"].Valor;

            // These defaults cover the whole day (0–1440). They are used when the mode has no time
            // ranges, or when either end of the time range is empty. The range is checked with the
            // mode of the searched service, whose place the dialog edits.
            ModoAsistencia modoAsistencia = ModoAsistencia.DeTipoAsistencia(_ServicioActual.IDTipoAsistencia, _ServicioActual.ID);
            // The whole day is the default range.
            int minutoInicio = 0;
            int minutoFin = 24 * 60;
            if (modoAsistencia.PermiteRangoHorario)
            {
                // Minutes since midnight. For example, 09:15 gives 555, and an end of 00:00 counts
                // as 1440, as in GestionarAsignacion.
                if (rangoHora.Desde != null) minutoInicio = rangoHora.Desde.Value.Hour * 60 + rangoHora.Desde.Value.Minute;
                if (rangoHora.Hasta != null)
                {
                    if (rangoHora.Hasta.Value.Hour == 0 && rangoHora.Hasta.Value.Minute == 0)
                        minutoFin = 24 * 60;
                    else
                        minutoFin = rangoHora.Hasta.Value.Hour * 60 + rangoHora.Hasta.Value.Minute;
                }
            }

            try
            {
                // The mode throws when the range is invalid. Its message is shown and the Accept
                // is rejected.
                modoAsistencia.ValidarRango(rangoFecha, minutoInicio, minutoFin);
            }
            catch (Exception ex)
            {
                PGMessageBox.Error(ex.Message, Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_ErrorDeValidacionDelIntervaloConfigurado);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Función que se ejecuta cuando se pulsa en el botón de selección de cliente.
        /// </summary>
        private void cCliente_Click(Object sender, PGNucleo.GestorClase.CampoBoton campo, EventArgs e)
        {
            // The licence's IntegracionSISINEN flag chooses the search: the client entity search
            // without it, the patient search from PAComun.Buscadores with it. A null result means
            // the user cancelled, and the field is left unchanged.
            int? idCliente;
            // Integración
            if (PGLicencia.DeBD(false , false).IntegracionSISINEN == false)             
            {
                idCliente = ContenedorCliente.BuscarEntidadModal(ContenedorCliente.ClaseDeEntidad("Entidad_Cliente"));
            }
            else
            {
                idCliente = ContenedorCliente.BuscarElementoModal(PAComun.Buscadores.DePacientesBrimevex());
            }

            if (idCliente == null) return;
            // Actualizar la información del botón.
            using (BDDataContext bd = new BDDataContext())
            {
                // The chosen person's full name becomes the button text and the ID becomes the
                // field value, which the required check then accepts.
                campo.TextoBoton = bd.PAC_Personas.FirstOrDefault(p => p.ID == idCliente).NombreCompleto;
                campo.Valor = idCliente;
            }
        }

        /// <summary>
        /// Rutina que se ejecuta cuando se ha cambiado el valor de algún campo del panel.
        /// </summary>
        private void GestorClase_ValorCambiado(Object sender, Campo campo, EventArgs e)
        {
            (sender as PGNucleo.GestorClase).LeerDatosDeControles();

            // Only the service combo, compared by reference at the shared index, changes the date
            // settings. Clearing it leaves the date field as it was.
            if (campo == (sender as PGNucleo.GestorClase).Configuracion[nCampoServicio])
            {
                if (campo.Valor == null) return;
                ActualizarRangoFechasBusqueda();
            }
        }

        /// <summary>
        /// Se ejecuta cuando se pulsa el botón de buscar
        /// </summary>
        private void _BBuscar_Click(object sender, EventArgs e)
        {
            Buscar();
        }

        /// <summary>
        /// Se ejecuta cuando se pulsa el botón de mes anterior
        /// </summary>
        private void _BMesAnterior_Click(object sender, EventArgs e)
        {
            // Moves back one interval of the combo service's mode and searches. The step is one
            // month only for a monthly mode.
            AvanzarIntervalo(-1);
        }

        /// <summary>
        /// Se ejecuta cuando se pulsa el botón de mes siguiente
        /// </summary>
        private void _BMesSiguiente_Click(object sender, EventArgs e)
        {
            // Same as the previous button but forward, with +1 passed to the mode.
            AvanzarIntervalo(+1);
        }

        //=====================================
        // Control de eventos del modo de visualizacion en curso
        //=====================================
        private void modo_Evento_OnSeleccionAbierta(object sender)
        {
            // Opening a selection, such as by double-click, leads to the same edit path as the
            // menu's edit item.
            Abrir();
        }

        /// <summary>
        /// Selección modificada en un visualizador
        /// </summary>
        private void modo_Evento_OnSeleccionModificada(object sender)
        {
            // Keeps the toolbar and the other modes in step with the mode that raised the event.
            PGModoVisualizacionBuscador modo = sender as PGModoVisualizacionBuscador;

            // Obtener elementos seleccionados
            List<int> SeleccionID = modo.LeerSeleccion(_ConfigBusqueda);
            // The same DataRow objects from _Resultados are passed to the other modes, so the
            // selection matches row by row.
            List<DataRow> SeleccionDataRow = modo.LeerDataRowsSeleccionados(_Resultados);

            // Sincronización entre modos y botones de acción
            _HayElementosSeleccionados = SeleccionID.Count > 0;
            ContenedorCliente.ActualizarBarraHerramientas();

            // The sending mode is skipped, so a mode does not reselect its own rows.
            foreach (PGModoVisualizacionBuscador modoBuscador in _ConfigBusqueda.ModosVisualizacion.Where(mo => mo != modo))
            {
                modoBuscador.SeleccionarDataRows(SeleccionDataRow);
            }
        }

        /// <summary>
        /// Se ejecuta cuando se ha solicitado que se muestre el menú contextual
        /// </summary>
        private void modo_Evento_OnSeleccionMenu(object sender)
        {

            // Apartado ID whose permissions in the session decide which menu items are enabled.
            int idApartadoPlanning = 7004;

            // The menu opens only in planning mode with a place selected, because every action
            // here needs a place or a cell.
            if (_ControlBusqueda.ModoVisualizacionActual is ModoVisualizacion_Planning)
            {
                if ((_ControlBusqueda.ModoVisualizacionActual as ModoVisualizacion_Planning).PlazaSeleccionada == null) return;
            }
            else return;

            // Obtener el apartado de planning
            PGApartado bdApartado = ContenedorCliente.Sesion.Apartados.FirstOrDefault(a => a.ID == idApartadoPlanning);

            // Removes the items of the previous right-click before new ones are added.
            _Menu.Items.Clear();

            KryptonContextMenuItems grupoMenus = new KryptonContextMenuItems();
            _Menu.Items.Add(grupoMenus);

            // The place section comes first, with a heading that names the selected place.
            if (_ControlBusqueda.ModoVisualizacionActual == _ModoPlanning)
            {
                using (KryptonContextMenuHeading titulo1 = new KryptonContextMenuHeading(Properties.Resources.ModuloPlazas_Plaza + " " + (_ControlBusqueda.ModoVisualizacionActual as ModoVisualizacion_Planning).PlazaSeleccionada.Nombre)) grupoMenus.Items.Add(titulo1);
                // Assigning is offered when the service allows reservations or occupations, and is
                // enabled only with the Modificar permission.
                if (_ServicioActual.Ocupable || _ServicioActual.Reservable)
                {
                    KryptonContextMenuItem mAsignarPlaza = CrearMenuItem(Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_AsignarPlaza, Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_CreaUnaNuevaAsignacionParaLaPlazaSeleccionada, PGNucleo.Properties.Resources.AsignarPlazaCliente, null);

                    mAsignarPlaza.Click += new EventHandler(mAsignarPlaza_Click);
                    mAsignarPlaza.Enabled = ContenedorCliente.Sesion.PermisoApartado[bdApartado].Modificar;
                    grupoMenus.Items.Add(mAsignarPlaza);
                }
                // Blocking is offered only for services that allow it, with the same permission
                // rule as assigning.
                if (_ServicioActual.Bloqueable)
                {
                    KryptonContextMenuItem mBloquearPlaza = CrearMenuItem(Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_BloquearPlaza, Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_BloqueaLaPlazaSeleccionada, ContenedorCliente.CrearIconoCompuesto(PAComun.Properties.Resources.Plaza, PGTipoIcono.AñadirInferiorDerecha, new Size(32, 32)), null);
                    mBloquearPlaza.Click += new EventHandler(mBloquearPlaza_Click);
                    mBloquearPlaza.Enabled = ContenedorCliente.Sesion.PermisoApartado[bdApartado].Modificar;
                    grupoMenus.Items.Add(mBloquearPlaza);
                }
            }


            // The assignment section is added only when a row is selected: edit and delete, then
            // occupy and open client when they apply.
            if (RowAsignacionSeleccionada != null)
            {
                using (KryptonContextMenuHeading titulo2 = new KryptonContextMenuHeading(Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_Asignacion + " " + RowAsignacionSeleccionada["Codigo"].ToString())) grupoMenus.Items.Add(titulo2);

                KryptonContextMenuItem mAbrir = CrearMenuItem(Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_VerEditarAsignacion, Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_AbreUnaVentanaConElLaInformacionRelativaAEstaAsignacion, PGNucleo.Properties.Resources.Editar, null);
                mAbrir.Click += new EventHandler(mAbrir_Click);
                mAbrir.Enabled = ContenedorCliente.Sesion.PermisoApartado[bdApartado].Modificar;
                grupoMenus.Items.Add(mAbrir);

                KryptonContextMenuItem mEliminar = CrearMenuItem(Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_EliminarAsignacion, Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_EliminaLaAsignacionDePlazaSeleccionada, PGNucleo.Properties.Resources.Cancelar, null);
                mEliminar.Click += new EventHandler(mEliminar_Click);
                // Delete uses the Eliminar permission, while every other action checks Modificar.
                mEliminar.Enabled = ContenedorCliente.Sesion.PermisoApartado[bdApartado].Eliminar;
                grupoMenus.Items.Add(mEliminar);

                if ((byte)RowAsignacionSeleccionada["IDTipoEstadoPlaza"] == (byte)EnumTipoSistema.Reservada && _ServicioActual.Reservable)
                {
                    using (KryptonContextMenuSeparator grupo3 = new KryptonContextMenuSeparator()) grupoMenus.Items.Add(grupo3);

                    KryptonContextMenuItem mCompletarPlaza = CrearMenuItem(Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_OcuparReserva, Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_MarcaLaReservaDePlazaSeleccionadaComoOcupada, null, null);
                    mCompletarPlaza.Enabled = ContenedorCliente.Sesion.PermisoApartado[bdApartado].Modificar;
                    mCompletarPlaza.Click += new EventHandler(mOcupar_Click);
                    grupoMenus.Items.Add(mCompletarPlaza);
                }
                // Open client is offered only for assignments that have a client, which matches
                // the check in mAbrirCliente_Click.
                if (RowAsignacionSeleccionada["IDCliente"] != DBNull.Value)
                {
                    using (KryptonContextMenuSeparator grupo4 = new KryptonContextMenuSeparator()) grupoMenus.Items.Add(grupo4);

                    KryptonContextMenuItem mAbrirCliente = CrearMenuItem(Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_AbrirCliente, Modulo_GestionPlazas.Properties.Resources.FPlanningPlazas_AbreLaFichaDelClienteAsociadoALaAsignacionDePlazaSeleccionada, ContenedorCliente.CrearIconoCompuesto(PAComun.Properties.Resources.Apartado_Cliente, PGTipoIcono.AbrirInferiorDerecha, new Size(32, 32)), null);
                    mAbrirCliente.Click += new EventHandler(mAbrirCliente_Click);
                    grupoMenus.Items.Add(mAbrirCliente);
                }
            }

            // The menu is shown with this window as its owner.
            _Menu.Show(this);
        }

        /// <summary>
        /// Hides the controls of every mode, then shows the one just chosen. Both controls fill the
        /// same panel, so only one can be visible at a time.
        /// </summary>
        private void _ControlBusqueda_ModoVisualizacionCambiado(object sender, PGModoVisualizacionBuscador modo)
        {
            foreach (PGModoVisualizacionBuscador m in _ConfigBusqueda.ModosVisualizacion)
            {
                m.Control.Visible = false;
            }
            modo.Control.Visible = true;
        }
        #endregion

        //-------------------------------------------
        //  DISEÑO VENTANA
        //-------------------------------------------
        #region Diseño de la ventana
        /// <summary>
        /// Libera los recursos del formulario
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components, then lets the base window dispose its own
            // resources.
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Esta función inicializa los controles de la ventana
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FPlanningPlazas));
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this._HGBusqueda = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this._PanelBusqueda = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this._ControlBusqueda = new PGNucleo.Controles.PGControlBusqueda();
            this._TLCajas = new System.Windows.Forms.TableLayoutPanel();
            this._BBuscar = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._HGResultados = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this._BMesSiguiente = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this._BMesAnterior = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this._Grid = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.kryptonContextMenu1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._PanelFondo)).BeginInit();
            this._PanelFondo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
            this.kryptonSplitContainer1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
            this.kryptonSplitContainer1.Panel2.SuspendLayout();
            this.kryptonSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._HGBusqueda)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._HGBusqueda.Panel)).BeginInit();
            this._HGBusqueda.Panel.SuspendLayout();
            this._HGBusqueda.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PanelBusqueda)).BeginInit();
            this._PanelBusqueda.SuspendLayout();
            this._TLCajas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._HGResultados)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._HGResultados.Panel)).BeginInit();
            this._HGResultados.Panel.SuspendLayout();
            this._HGResultados.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // _PanelFondo
            // 
            this._PanelFondo.Controls.Add(this.kryptonSplitContainer1);
            this._PanelFondo.Controls.SetChildIndex(this.kryptonSplitContainer1, 0);
            // 
            // kryptonSplitContainer1
            // 
            this.kryptonSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.kryptonSplitContainer1, "kryptonSplitContainer1");
            this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
            // 
            // kryptonSplitContainer1.Panel1
            // 
            this.kryptonSplitContainer1.Panel1.Controls.Add(this._HGBusqueda);
            // 
            // kryptonSplitContainer1.Panel2
            // 
            this.kryptonSplitContainer1.Panel2.Controls.Add(this._HGResultados);
            // 
            // _HGBusqueda
            // 
            resources.ApplyResources(this._HGBusqueda, "_HGBusqueda");
            this._HGBusqueda.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Form;
            this._HGBusqueda.HeaderVisibleSecondary = false;
            this._HGBusqueda.Name = "_HGBusqueda";
            // 
            // _HGBusqueda.Panel
            // 
            this._HGBusqueda.Panel.Controls.Add(this._PanelBusqueda);
            this._HGBusqueda.StateCommon.HeaderPrimary.Content.LongText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this._HGBusqueda.StateCommon.HeaderPrimary.Content.Padding = new System.Windows.Forms.Padding(7, 7, 7, 7);
            this._HGBusqueda.ValuesPrimary.Heading = resources.GetString("_HGBusqueda.ValuesPrimary.Heading");
            this._HGBusqueda.ValuesPrimary.Image = null;
            // 
            // _PanelBusqueda
            // 
            resources.ApplyResources(this._PanelBusqueda, "_PanelBusqueda");
            this._PanelBusqueda.Controls.Add(this._ControlBusqueda);
            this._PanelBusqueda.Controls.Add(this._TLCajas);
            this._PanelBusqueda.Name = "_PanelBusqueda";
            // 
            // _ControlBusqueda
            // 
            this._ControlBusqueda.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._ControlBusqueda, "_ControlBusqueda");
            this._ControlBusqueda.ModoVisualizacionActual = null;
            this._ControlBusqueda.Name = "_ControlBusqueda";
            // 
            // _TLCajas
            // 
            resources.ApplyResources(this._TLCajas, "_TLCajas");
            this._TLCajas.BackColor = System.Drawing.Color.Transparent;
            this._TLCajas.Controls.Add(this._BBuscar, 0, 0);
            this._TLCajas.Name = "_TLCajas";
            // 
            // _BBuscar
            // 
            resources.ApplyResources(this._BBuscar, "_BBuscar");
            ToolTipVentana.SetImagen(this._BBuscar, ((System.Drawing.Image)(resources.GetObject("_BBuscar.Imagen"))));
            this._BBuscar.Name = "_BBuscar";
            this._BBuscar.TabStop = false;
            ToolTipVentana.SetTexto(this._BBuscar, resources.GetString("_BBuscar.Texto"));
            ToolTipVentana.SetTitulo(this._BBuscar, resources.GetString("_BBuscar.Titulo"));
            this._BBuscar.Values.Text = resources.GetString("_BBuscar.Values.Text");
            this._BBuscar.Click += new System.EventHandler(this._BBuscar_Click);
            // 
            // _HGResultados
            // 
            this._HGResultados.AllowButtonSpecToolTips = true;
            this._HGResultados.AutoCollapseArrow = false;
            this._HGResultados.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this._BMesSiguiente,
            this._BMesAnterior});
            resources.ApplyResources(this._HGResultados, "_HGResultados");
            this._HGResultados.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Form;
            this._HGResultados.HeaderVisibleSecondary = false;
            this._HGResultados.Name = "_HGResultados";
            // 
            // _HGResultados.Panel
            // 
            this._HGResultados.Panel.Controls.Add(this._Grid);
            this._HGResultados.StateCommon.HeaderPrimary.Content.LongText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this._HGResultados.StateCommon.HeaderPrimary.Content.Padding = new System.Windows.Forms.Padding(7, 7, 7, 7);
            this._HGResultados.ValuesPrimary.Heading = resources.GetString("_HGResultados.ValuesPrimary.Heading");
            this._HGResultados.ValuesPrimary.Image = null;
            // 
            // _BMesSiguiente
            // 
            resources.ApplyResources(this._BMesSiguiente, "_BMesSiguiente");
            this._BMesSiguiente.ToolTipStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ToolTip;
            this._BMesSiguiente.UniqueName = "62ED8B5D791B42F262ED8B5D791B42F2";
            this._BMesSiguiente.Click += new System.EventHandler(this._BMesSiguiente_Click);
            // 
            // _BMesAnterior
            // 
            resources.ApplyResources(this._BMesAnterior, "_BMesAnterior");
            this._BMesAnterior.ToolTipStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ToolTip;
            this._BMesAnterior.UniqueName = "AA32510066E24D8FAA32510066E24D8F";
            this._BMesAnterior.Click += new System.EventHandler(this._BMesAnterior_Click);
            // 
            // _Grid
            // 
            resources.ApplyResources(this._Grid, "_Grid");
            this._Grid.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
            this._Grid.Name = "_Grid";
            this._Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._Grid.StateCommon.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this._Grid.StateCommon.DataCell.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.OneColor;
            this._Grid.StateSelected.DataCell.Back.Color1 = System.Drawing.Color.Gold;
            this._Grid.StateSelected.DataCell.Back.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.Solid;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.HabilitarCategorias = false;
            this.Name = "FPlanningPlazas";
            this.Load += new System.EventHandler(this.FPlanningPlazas_Load);
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._PanelFondo)).EndInit();
            this._PanelFondo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
            this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
            this.kryptonSplitContainer1.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
            this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
            this.kryptonSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._HGBusqueda.Panel)).EndInit();
            this._HGBusqueda.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._HGBusqueda)).EndInit();
            this._HGBusqueda.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._PanelBusqueda)).EndInit();
            this._PanelBusqueda.ResumeLayout(false);
            this._PanelBusqueda.PerformLayout();
            this._TLCajas.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._HGResultados.Panel)).EndInit();
            this._HGResultados.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._HGResultados)).EndInit();
            this._HGResultados.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
