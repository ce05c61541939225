/*
 * A WinForms dialog for moving an assignment from an origin PLA_Plaza to a destination one on a
 * chosen date. The caller must set DC and AsignacionOrigen before the form loads. The Load handler
 * fills the read-only origin panel and proposes a date. The search button picks a destination and
 * looks up any assignment already on it. Changing the date clears the destination panel. Validar
 * then checks the date and the choice, and on success stores FechaIntercambio for the caller to
 * read with PlazaDestino and AsignacionDestino.
 */
using BD;
using PAComun;
using PGNucleo;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static Modulo_GestionPlazas.Clases.BuscadoresPlazas;
using Krypton = ComponentFactory.Krypton.Toolkit;
using ModuloPlazas = Modulo_GestionPlazas.Properties.Resources;

namespace Modulo_GestionPlazas
{
    public class FIntercambioPlazas : Krypton.KryptonForm
    {
        /// <summary>
        /// Data context used only by the search-button handler to call PLA_PlazaAsignada; it must
        /// be set before the user searches.
        /// </summary>
        private BDDataContext _DC;
        public BDDataContext DC
        {
            get { return _DC; }
            set { _DC = value; }
        }

        /// <summary>
        /// Must be set before Load, which walks its PLA_Plaza, PLA_TipoPlaza and PLA_ServicioPlaza
        /// chain without null checks.
        /// </summary>
        private BD.PLA_AsignacionPlaza _AsignacionOrigen;
        public BD.PLA_AsignacionPlaza AsignacionOrigen
        {
            get { return _AsignacionOrigen; }
            set { _AsignacionOrigen = value; }
        }

        /// <summary>
        /// The destination plaza's assignment found for the chosen date and minute range, or null
        /// when PLA_PlazaAsignada returned 0.
        /// </summary>
        private BD.PLA_AsignacionPlaza _AsignacionDestino;
        public BD.PLA_AsignacionPlaza AsignacionDestino
        {
            get { return _AsignacionDestino; }
            set { _AsignacionDestino = value; }
        }

        private BD.PLA_Plaza _PlazaDestino;
        public BD.PLA_Plaza PlazaDestino
        {
            get { return _PlazaDestino; }
            set { _PlazaDestino = value; }
        }

        /// <summary>
        /// Written only by Validar when both checks pass, so it holds the default DateTime until
        /// then.
        /// </summary>
        private DateTime _FechaIntercambio;
        public DateTime FechaIntercambio
        {
            get { return _FechaIntercambio; }
            set { _FechaIntercambio = value; }
        }

        private System.ComponentModel.IContainer components;
        private Krypton.KryptonPanel kryptonPanel1;
        private PGFlowLayoutPanel pgFlowLayoutPanel1;
        private GestorClase _GCPlazaOrigen;
        private GestorClase _GCPlazaDestino;
        private GestorClase _GCFecha;

        #region Constructor

        public FIntercambioPlazas()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Returns false after a warning when the date is outside the origin assignment or no
        /// destination is shown. Because &amp;&amp; binds tighter than ||, a null FechaFin checks
        /// only the lower bound. Example: assignment 1 Mar to 31 Mar with date 5 Apr fails; with
        /// FechaFin null, any date from 1 Mar on passes.
        /// </summary>
        public Boolean Validar()
        {
            // Validar fecha de intercambio

            DateTime vFecha = (DateTime)_GCFecha["Fecha"].Valor;
            if (vFecha < _AsignacionOrigen.FechaInicio ||
                _AsignacionOrigen.FechaFin != null && _AsignacionOrigen.FechaFin < vFecha)
            {
                PGMessageBox.Avisar(String.Format(ModuloPlazas.ModuloPlazas_FechaFueraDeRangoAsignacion,
                    _AsignacionOrigen.FechaInicio.ToShortDateString(),
                    _AsignacionOrigen.FechaFin != null ? _AsignacionOrigen.FechaFin.Value.ToShortDateString() : ""),
                    ModuloPlazas.ModuloPlazas_AccionIntercambioPlazas);
                return false;
            }

            // Validar plaza destino

            if (_GCPlazaDestino["Nombre"].Valor == null)
            {
                PGMessageBox.Avisar(ModuloPlazas.ModuloPlazas_NoPlazaSeleccionada, ModuloPlazas.ModuloPlazas_AccionIntercambioPlazas);
                return false;
            }

            // Stored only after both checks pass, so a failed validation leaves the previous
            // value.
            _FechaIntercambio = vFecha;

            return true;
        }

        private void FIntercambioPlazas_Load(object sender, EventArgs e)
        {
            #region Plaza origen

            // The SuspenderRepintado true/false pair brackets each block of label changes so the
            // panel repaints once.
            _GCPlazaOrigen.SuspenderRepintado = true;

            _GCPlazaOrigen.TextoCabecera = ModuloPlazas.ModuloPlazas_PlazaOrigen;
            _GCPlazaOrigen["Nombre"].Etiqueta = ModuloPlazas.ModuloPlazas_NombrePlaza + ":";
            _GCPlazaOrigen["Nombre"].TextoAyuda = ModuloPlazas.ModuloPlazas_NombrePlaza_Desc;
            _GCPlazaOrigen["Descripcion"].Etiqueta = ModuloPlazas.ModuloPlazas_DescripcionPlaza + ":";
            _GCPlazaOrigen["Descripcion"].TextoAyuda = ModuloPlazas.ModuloPlazas_DescripcionPlaza_Desc;
            _GCPlazaOrigen["TipoPlaza"].Etiqueta = ModuloPlazas.ApartadoServicio_TipoPlaza + ":";
            _GCPlazaOrigen["TipoPlaza"].TextoAyuda = ModuloPlazas.ModuloPlazas_TipoPlaza_Desc;
            _GCPlazaOrigen["Servicio"].Etiqueta = ModuloPlazas.ApartadoServicio_ServicioPlaza + ":";
            _GCPlazaOrigen["Servicio"].TextoAyuda = ModuloPlazas.ModuloPlazas_ServicioPlaza_Desc;
            // The whole origin panel is read-only. The destination panel below locks field by
            // field instead, so its search button stays usable.
            _GCPlazaOrigen.SoloLectura = true;

            _GCPlazaOrigen.SuspenderRepintado = false;

            #endregion

            #region Fecha intercambio
            _GCFecha.SuspenderRepintado = true;

            _GCFecha.TextoCabecera = ModuloPlazas.ModuloPlazas_FechaIntercambio;
            _GCFecha["Fecha"].Etiqueta = ModuloPlazas.ModuloPlazas_FechaIntercambio + ":";
            _GCFecha["Fecha"].TextoAyuda = ModuloPlazas.ModuloPlazas_FechaIntercambio_Desc;

            _GCFecha.SuspenderRepintado = false;
            #endregion

            #region Plaza destino

            _GCPlazaDestino.SuspenderRepintado = true;

            _GCPlazaDestino.TextoCabecera = ModuloPlazas.ModuloPlazas_PlazaDestino;
            _GCPlazaDestino["BuscarPlazas"].Etiqueta = ModuloPlazas.ApartadoServicio_BuscarPlazas + ":";
            _GCPlazaDestino["BuscarPlazas"].TextoAyuda = ModuloPlazas.ApartadoServicio_BuscarPlazas_Desc;
            (_GCPlazaDestino["BuscarPlazas"] as GestorClase.CampoBoton).TextoBoton =ModuloPlazas.ApartadoServicio_BuscarPlazas_Boton;
            _GCPlazaDestino["Nombre"].Etiqueta = ModuloPlazas.ModuloPlazas_NombrePlaza + ":";
            _GCPlazaDestino["Nombre"].TextoAyuda = ModuloPlazas.ModuloPlazas_NombrePlaza_Desc;
            _GCPlazaDestino["Descripcion"].Etiqueta = ModuloPlazas.ModuloPlazas_DescripcionPlaza + ":";
            _GCPlazaDestino["Descripcion"].TextoAyuda = ModuloPlazas.ModuloPlazas_DescripcionPlaza_Desc;
            _GCPlazaDestino["TipoPlaza"].Etiqueta = ModuloPlazas.ApartadoServicio_TipoPlaza + ":";
            _GCPlazaDestino["TipoPlaza"].TextoAyuda = ModuloPlazas.ModuloPlazas_TipoPlaza_Desc;
            _GCPlazaDestino["Asociado"].Etiqueta = ModuloPlazas.ModuloPlazas_Asociada + ":";

            _GCPlazaDestino["Nombre"].SoloLectura = true;
            _GCPlazaDestino["Descripcion"].SoloLectura = true;
            _GCPlazaDestino["TipoPlaza"].SoloLectura = true;
            _GCPlazaDestino["Asociado"].SoloLectura = true;

            _GCPlazaDestino.SuspenderRepintado = false;

            #endregion

            // EscribirDatosEnControles fills only the fields marked EnOrigenDatos (ID, Nombre,
            // Descripcion). TipoPlaza and Servicio are therefore written by hand right after.
            _GCPlazaOrigen.OrigenDatos = new GestorClase.OrigenDatos_Objeto(typeof(PLA_Plaza), _AsignacionOrigen.PLA_Plaza);
            _GCPlazaOrigen.EscribirDatosEnControles();
            _GCPlazaOrigen["TipoPlaza"].Valor = _AsignacionOrigen.PLA_Plaza.PLA_TipoPlaza.Nombre;
            _GCPlazaOrigen["Servicio"].Valor = _AsignacionOrigen.PLA_Plaza.PLA_TipoPlaza.PLA_ServicioPlaza.Nombre;

            var vServicio = _AsignacionOrigen.PLA_Plaza.PLA_TipoPlaza.PLA_ServicioPlaza;
            // The proposed date is the current time adjusted by the attendance mode of the origin
            // plaza's service.
            var vModo = Clases.ModoAsistencia.DeTipoAsistencia((BD.PLA_TipoAsistencia.EnumTipoSistema)vServicio.IDTipoAsistencia, vServicio.ID);
            _GCFecha["Fecha"].Valor = vModo.AjustarFecha(DateTime.Now);
        }

        private void _GCPlazaDestino_BotonClick(object sender, GestorClase.CampoBoton campo, EventArgs e)
        {
            if (campo.Nombre != "BuscarPlazas") return;

            // A null result means the search was closed without a choice, and nothing changes.
            Int32? vIDPlaza = PGBuscador.BuscarElementoModal(BuscadorPlazasDisponiblesIntercambio(_AsignacionOrigen));

            if (vIDPlaza == null) return;

            // Checks the destination for an assignment overlapping the chosen date up to the
            // origin's FechaFin and within the origin's minute range.
            var idAsignacion = DC.PLA_PlazaAsignada(vIDPlaza,
                (DateTime)_GCFecha["Fecha"].Valor, _AsignacionOrigen.FechaFin,
                _AsignacionOrigen.MinutoInicio, _AsignacionOrigen.MinutoFin);

            var vPlaza = _AsignacionOrigen.PLA_Plaza.PLA_TipoPlaza.PLA_ServicioPlaza.BuscarPlaza(vIDPlaza.Value);
            // If the id is not found in the origin's service, the handler returns and keeps any
            // previously chosen destination.
            if (vPlaza == null) return;
            _PlazaDestino = vPlaza;

            // PLA_PlazaAsignada yields 0 when the destination space has no overlapping assignment;
            // AsignacionDestino is then cleared, so it always belongs to the space now chosen.
            _AsignacionDestino = null;
            if (idAsignacion != 0)
            {
                // Yields null if the returned id is not among the assignments loaded on the
                // destination plaza.
                _AsignacionDestino = _PlazaDestino.PLA_AsignacionPlazas.FirstOrDefault(x => x.ID == idAsignacion.Value);
            }

            _GCPlazaDestino.OrigenDatos = new GestorClase.OrigenDatos_Objeto(typeof(PLA_Plaza), _PlazaDestino);
            _GCPlazaDestino.EscribirDatosEnControles();
            // TipoPlaza is not an EnOrigenDatos field, so it is set by hand as in the origin
            // panel.
            _GCPlazaDestino["TipoPlaza"].Valor = _PlazaDestino.PLA_TipoPlaza.Nombre;
        }

        /// <summary>
        /// The destination search depends on the date, so a date change empties the destination
        /// fields. Validar then fails on the empty Nombre until the user searches again.
        /// _PlazaDestino and _AsignacionDestino are not reset here.
        /// </summary>
        private void _GCFecha_ValorCambiado(object sender, GestorClase.Campo campo, EventArgs e)
        {
            if (campo.Nombre != "Fecha") return;

            _GCPlazaDestino.VaciarCampos();
        }

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Diseño

        /// <summary>
        /// Designer layout: three GestorClase panels in a flow panel, plus the ValorCambiado,
        /// BotonClick and Load handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            GestorClase.CampoNumero campoNumero1 = new GestorClase.CampoNumero();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FIntercambioPlazas));
            GestorClase.CampoEtiqueta campoEtiqueta1 = new GestorClase.CampoEtiqueta();
            GestorClase.CampoEtiqueta campoEtiqueta2 = new GestorClase.CampoEtiqueta();
            GestorClase.CampoEtiqueta campoEtiqueta3 = new GestorClase.CampoEtiqueta();
            GestorClase.CampoEtiqueta campoEtiqueta4 = new GestorClase.CampoEtiqueta();
            GestorClase.OrigenDatos_Objeto origenDatos_Objeto1 = new GestorClase.OrigenDatos_Objeto();
            GestorClase.CampoFecha campoFecha1 = new GestorClase.CampoFecha();
            GestorClase.CampoBoton campoBoton1 = new GestorClase.CampoBoton();
            GestorClase.CampoRotulo campoRotulo1 = new GestorClase.CampoRotulo();
            GestorClase.CampoNumero campoNumero2 = new GestorClase.CampoNumero();
            GestorClase.CampoEtiqueta campoEtiqueta5 = new GestorClase.CampoEtiqueta();
            GestorClase.CampoEtiqueta campoEtiqueta6 = new GestorClase.CampoEtiqueta();
            GestorClase.CampoTexto campoTexto1 = new GestorClase.CampoTexto();
            GestorClase.CampoEtiqueta campoEtiqueta7 = new GestorClase.CampoEtiqueta();
            GestorClase.OrigenDatos_Objeto origenDatos_Objeto2 = new GestorClase.OrigenDatos_Objeto();
            this.kryptonPanel1 = new Krypton.KryptonPanel();
            this.pgFlowLayoutPanel1 = new PGFlowLayoutPanel();
            this._GCPlazaOrigen = new GestorClase();
            this._GCFecha = new GestorClase();
            this._GCPlazaDestino = new GestorClase();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.pgFlowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._GCPlazaOrigen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._GCFecha)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._GCPlazaDestino)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.pgFlowLayoutPanel1);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.StateCommon.Color1 = Color.White;
            // 
            // pgFlowLayoutPanel1
            // 
            this.pgFlowLayoutPanel1.BackColor = Color.Transparent;
            this.pgFlowLayoutPanel1.Controls.Add(this._GCPlazaOrigen);
            this.pgFlowLayoutPanel1.Controls.Add(this._GCFecha);
            this.pgFlowLayoutPanel1.Controls.Add(this._GCPlazaDestino);
            resources.ApplyResources(this.pgFlowLayoutPanel1, "pgFlowLayoutPanel1");
            this.pgFlowLayoutPanel1.Name = "pgFlowLayoutPanel1";
            // 
            // _GCPlazaOrigen
            // 
            this._GCPlazaOrigen.AutoValidate = AutoValidate.Disable;
            this._GCPlazaOrigen.BackColor = Color.Transparent;
            campoNumero1.EnOrigenDatos = true;
            resources.ApplyResources(campoNumero1, "campoNumero1");
            campoNumero1.Nombre = "ID";
            campoNumero1.SeparacionVertical = 3;
            campoNumero1.Tag = null;
            campoNumero1.ValorInicial = null;
            campoNumero1.Visible = false;
            campoEtiqueta1.EnOrigenDatos = true;
            resources.ApplyResources(campoEtiqueta1, "campoEtiqueta1");
            campoEtiqueta1.MostrarCampoValor = true;
            campoEtiqueta1.Nombre = "Nombre";
            campoEtiqueta1.SeparacionVertical = 3;
            campoEtiqueta1.Tag = null;
            campoEtiqueta1.ValorInicial = null;
            resources.ApplyResources(campoEtiqueta2, "campoEtiqueta2");
            campoEtiqueta2.MostrarCampoValor = true;
            campoEtiqueta2.Nombre = "TipoPlaza";
            campoEtiqueta2.SeparacionVertical = 3;
            campoEtiqueta2.Tag = null;
            campoEtiqueta2.ValorInicial = null;
            resources.ApplyResources(campoEtiqueta3, "campoEtiqueta3");
            campoEtiqueta3.MostrarCampoValor = true;
            campoEtiqueta3.Nombre = "Servicio";
            campoEtiqueta3.SeparacionVertical = 3;
            campoEtiqueta3.Tag = null;
            campoEtiqueta3.ValorInicial = null;
            campoEtiqueta4.Altura = 70;
            campoEtiqueta4.EnOrigenDatos = true;
            resources.ApplyResources(campoEtiqueta4, "campoEtiqueta4");
            campoEtiqueta4.MostrarCampoValor = true;
            campoEtiqueta4.Nombre = "Descripcion";
            campoEtiqueta4.SeparacionVertical = 3;
            campoEtiqueta4.Tag = null;
            campoEtiqueta4.ValorInicial = null;
            this._GCPlazaOrigen.Configuracion.Add(campoNumero1);
            this._GCPlazaOrigen.Configuracion.Add(campoEtiqueta1);
            this._GCPlazaOrigen.Configuracion.Add(campoEtiqueta2);
            this._GCPlazaOrigen.Configuracion.Add(campoEtiqueta3);
            this._GCPlazaOrigen.Configuracion.Add(campoEtiqueta4);
            this._GCPlazaOrigen.ImagenCabecera = null;
            resources.ApplyResources(this._GCPlazaOrigen, "_GCPlazaOrigen");
            this._GCPlazaOrigen.MostrarCabecera = true;
            this._GCPlazaOrigen.MostrarColumnaChecks = false;
            this._GCPlazaOrigen.Name = "_GCPlazaOrigen";
            origenDatos_Objeto1.ClaseOrigenString = "BD.PLA_Plaza,BD";
            origenDatos_Objeto1.Objeto = null;
            this._GCPlazaOrigen.OrigenDatos = origenDatos_Objeto1;
            this._GCPlazaOrigen.SeparacionCabecera = 13;
            this._GCPlazaOrigen.SeparacionVertical = 3;
            this._GCPlazaOrigen.SoloLectura = false;
            // 
            // _GCFecha
            // 
            this._GCFecha.AutoValidate = AutoValidate.Disable;
            this._GCFecha.BackColor = Color.Transparent;
            resources.ApplyResources(campoFecha1, "campoFecha1");
            campoFecha1.FormatoDateTime = PGFormatoFecha.FechaCorta;
            campoFecha1.Nombre = "Fecha";
            campoFecha1.Obligatorio = true;
            campoFecha1.SeparacionVertical = 3;
            campoFecha1.Tag = null;
            campoFecha1.ValorInicial = new DateTime(2010, 4, 20, 0, 0, 0, 0);
            this._GCFecha.Configuracion.Add(campoFecha1);
            this._GCFecha.ImagenCabecera = null;
            resources.ApplyResources(this._GCFecha, "_GCFecha");
            this._GCFecha.MostrarCabecera = true;
            this._GCFecha.MostrarColumnaChecks = false;
            this._GCFecha.Name = "_GCFecha";
            this._GCFecha.OrigenDatos = null;
            this._GCFecha.SeparacionCabecera = 13;
            this._GCFecha.SeparacionVertical = 3;
            this._GCFecha.SoloLectura = false;
            this._GCFecha.ValorCambiado += new GestorClase.Delegate_ValorCambiado(this._GCFecha_ValorCambiado);
            // 
            // _GCPlazaDestino
            // 
            this._GCPlazaDestino.AutoValidate = AutoValidate.Disable;
            this._GCPlazaDestino.BackColor = Color.Transparent;
            resources.ApplyResources(campoBoton1, "campoBoton1");
            campoBoton1.Nombre = "BuscarPlazas";
            campoBoton1.SeparacionVertical = 3;
            campoBoton1.Tag = null;
            resources.ApplyResources(campoRotulo1, "campoRotulo1");
            campoRotulo1.Nombre = null;
            campoRotulo1.SeparacionVertical = 3;
            campoRotulo1.Tag = null;
            campoNumero2.EnOrigenDatos = true;
            resources.ApplyResources(campoNumero2, "campoNumero2");
            campoNumero2.Nombre = "ID";
            campoNumero2.SeparacionVertical = 3;
            campoNumero2.Tag = null;
            campoNumero2.ValorInicial = null;
            campoNumero2.Visible = false;
            campoEtiqueta5.EnOrigenDatos = true;
            resources.ApplyResources(campoEtiqueta5, "campoEtiqueta5");
            campoEtiqueta5.MostrarCampoValor = true;
            campoEtiqueta5.Nombre = "Nombre";
            campoEtiqueta5.SeparacionVertical = 3;
            campoEtiqueta5.Tag = null;
            campoEtiqueta5.ValorInicial = null;
            resources.ApplyResources(campoEtiqueta6, "campoEtiqueta6");
            campoEtiqueta6.MostrarCampoValor = true;
            campoEtiqueta6.Nombre = "TipoPlaza";
            campoEtiqueta6.SeparacionVertical = 3;
            campoEtiqueta6.Tag = null;
            campoEtiqueta6.ValorInicial = null;
            resources.ApplyResources(campoTexto1, "campoTexto1");
            campoTexto1.Nombre = "Asociado";
            campoTexto1.SeparacionVertical = 3;
            campoTexto1.Tag = null;
            campoTexto1.ValorInicial = null;
            campoTexto1.Visible = false;
            campoEtiqueta7.Altura = 70;
            campoEtiqueta7.EnOrigenDatos = true;
            resources.ApplyResources(campoEtiqueta7, "campoEtiqueta7");
            campoEtiqueta7.MostrarCampoValor = true;
            campoEtiqueta7.Nombre = "Descripcion";
            campoEtiqueta7.SeparacionVertical = 3;
            campoEtiqueta7.Tag = null;
            campoEtiqueta7.ValorInicial = null;
            this._GCPlazaDestino.Configuracion.Add(campoBoton1);
            this._GCPlazaDestino.Configuracion.Add(campoRotulo1);
            this._GCPlazaDestino.Configuracion.Add(campoNumero2);
            this._GCPlazaDestino.Configuracion.Add(campoEtiqueta5);
            this._GCPlazaDestino.Configuracion.Add(campoEtiqueta6);
            this._GCPlazaDestino.Configuracion.Add(campoTexto1);
            this._GCPlazaDestino.Configuracion.Add(campoEtiqueta7);
            this._GCPlazaDestino.ImagenCabecera = null;
            resources.ApplyResources(this._GCPlazaDestino, "_GCPlazaDestino");
            this._GCPlazaDestino.MostrarCabecera = true;
            this._GCPlazaDestino.MostrarColumnaChecks = false;
            this._GCPlazaDestino.Name = "_GCPlazaDestino";
            origenDatos_Objeto2.ClaseOrigenString = "BD.PLA_Plaza,BD";
            origenDatos_Objeto2.Objeto = null;
            this._GCPlazaDestino.OrigenDatos = origenDatos_Objeto2;
            this._GCPlazaDestino.SeparacionCabecera = 13;
            this._GCPlazaDestino.SeparacionVertical = 3;
            this._GCPlazaDestino.SoloLectura = false;
            this._GCPlazaDestino.BotonClick += new GestorClase.Delegate_BotonClick(this._GCPlazaDestino_BotonClick);
            // 
            // FIntercambioPlazas
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoValidate = AutoValidate.Disable;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "FIntercambioPlazas";
            this.Load += new EventHandler(this.FIntercambioPlazas_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.pgFlowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._GCPlazaOrigen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._GCFecha)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._GCPlazaDestino)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
