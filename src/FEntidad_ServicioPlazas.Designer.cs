namespace Modulo_GestionPlazas
{
    partial class FEntidad_ServicioPlazas
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            PGNucleo.GestorClase.CampoNumero campoNumero1 = new PGNucleo.GestorClase.CampoNumero();
            PGNucleo.GestorClase.CampoRotulo campoRotulo1 = new PGNucleo.GestorClase.CampoRotulo();
            PGNucleo.GestorClase.CampoTexto campoTexto1 = new PGNucleo.GestorClase.CampoTexto();
            PGNucleo.GestorClase.CampoTexto campoTexto2 = new PGNucleo.GestorClase.CampoTexto();
            PGNucleo.GestorClase.CampoNumero campoNumero2 = new PGNucleo.GestorClase.CampoNumero();
            PGNucleo.GestorClase.CampoRotulo campoRotulo2 = new PGNucleo.GestorClase.CampoRotulo();
            PGNucleo.GestorClase.CampoCombo campoCombo1 = new PGNucleo.GestorClase.CampoCombo();
            PGNucleo.GestorClase.CampoCheck campoCheck1 = new PGNucleo.GestorClase.CampoCheck();
            PGNucleo.GestorClase.CampoCheck campoCheck2 = new PGNucleo.GestorClase.CampoCheck();
            PGNucleo.GestorClase.CampoCheck campoCheck3 = new PGNucleo.GestorClase.CampoCheck();
            PGNucleo.GestorClase.CampoCheck campoCheck4 = new PGNucleo.GestorClase.CampoCheck();
            PGNucleo.GestorClase.CampoCheck campoCheck5 = new PGNucleo.GestorClase.CampoCheck();
            PGNucleo.GestorClase.CampoComboCheck campoComboCheck1 = new PGNucleo.GestorClase.CampoComboCheck();
            PGNucleo.GestorClase.CampoCombo campoCombo2 = new PGNucleo.GestorClase.CampoCombo();
            PGNucleo.GestorClase.CampoCheck campoCheck6 = new PGNucleo.GestorClase.CampoCheck();
            PGNucleo.GestorClase.CampoTexto campoTexto3 = new PGNucleo.GestorClase.CampoTexto();
            PGNucleo.GestorClase.CampoEtiqueta campoEtiqueta1 = new PGNucleo.GestorClase.CampoEtiqueta();
            PGNucleo.GestorClase.OrigenDatos_Objeto origenDatos_Objeto1 = new PGNucleo.GestorClase.OrigenDatos_Objeto();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FEntidad_ServicioPlazas));
            PGNucleo.PGVentana.PGCategoriaVentana pgCategoriaVentana1 = new PGNucleo.PGVentana.PGCategoriaVentana();
            PGNucleo.PGVentana.PGCategoriaVentana pgCategoriaVentana2 = new PGNucleo.PGVentana.PGCategoriaVentana();
            PGNucleo.PGVentana.PGCategoriaVentana pgCategoriaVentana3 = new PGNucleo.PGVentana.PGCategoriaVentana();
            PGNucleo.PGVentana.PGCategoriaVentana pgCategoriaVentana4 = new PGNucleo.PGVentana.PGCategoriaVentana();
            this._GCInfoBasica = new PGNucleo.GestorClase();
            this._HeaderInfoBasica = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.buttonSpecHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup();
            this._ImagenServicioPlazas = new PGNucleo.Controles.PGImportarImagen();
            this._PanelMotivosAsignacion = new PGNucleo.PGControlPanelGestion();
            this._DGVMotivosAsignacion = new PGNucleo.Controles.PGDataGridEnPanel();
            this.Col_InfoMotivo = new PGNucleo.PGDataGridViewColumn_Extra();
            this._PanelTiposPlaza = new PGNucleo.PGControlPanelGestion();
            this._DGVTiposPlaza = new PGNucleo.Controles.PGDataGridEnPanel();
            this.Col_InfoTipo = new PGNucleo.PGDataGridViewColumn_Extra();
            this._PanelPlazas = new PGNucleo.PGControlPanelGestion();
            this._DGVPlazas = new PGNucleo.Controles.PGDataGridEnPanel();
            this.Col_PlazaTipo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col_InfoPlaza = new PGNucleo.PGDataGridViewColumn_Extra();
            this.pgFlowLayoutPanel1 = new PGNucleo.PGFlowLayoutPanel();
            this._PanelTurnos = new PGNucleo.PGControlPanelGestion();
            this._DGVTurnos = new PGNucleo.Controles.PGDataGridEnPanel();
            this.Info = new PGNucleo.PGDataGridViewColumn_Extra();
            this.HoraInicio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HoraFin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria1)).BeginInit();
            this.PanelCategoria1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria2)).BeginInit();
            this.PanelCategoria2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria3)).BeginInit();
            this.PanelCategoria3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria4)).BeginInit();
            this.PanelCategoria4.SuspendLayout();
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
            ((System.ComponentModel.ISupportInitialize)(this._GCInfoBasica)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._HeaderInfoBasica)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._HeaderInfoBasica.Panel)).BeginInit();
            this._HeaderInfoBasica.Panel.SuspendLayout();
            this._HeaderInfoBasica.SuspendLayout();
            this._PanelMotivosAsignacion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DGVMotivosAsignacion)).BeginInit();
            this._PanelTiposPlaza.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DGVTiposPlaza)).BeginInit();
            this._PanelPlazas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DGVPlazas)).BeginInit();
            this.pgFlowLayoutPanel1.SuspendLayout();
            this._PanelTurnos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DGVTurnos)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelCategoria1
            // 
            this.PanelCategoria1.Controls.Add(this.pgFlowLayoutPanel1);
            // 
            // PanelCategoria2
            // 
            this.PanelCategoria2.Controls.Add(this._PanelTiposPlaza);
            // 
            // PanelCategoria3
            // 
            this.PanelCategoria3.Controls.Add(this._PanelPlazas);
            // 
            // PanelCategoria4
            // 
            this.PanelCategoria4.Controls.Add(this._PanelMotivosAsignacion);
            // 
            // _GCInfoBasica
            // 
            resources.ApplyResources(this._GCInfoBasica, "_GCInfoBasica");
            this._GCInfoBasica.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this._GCInfoBasica.BackColor = System.Drawing.Color.Transparent;
            campoNumero1.EnOrigenDatos = true;
            resources.ApplyResources(campoNumero1, "campoNumero1");
            campoNumero1.Maximo = null;
            campoNumero1.Minimo = null;
            campoNumero1.Nombre = "ID";
            campoNumero1.SeparacionVertical = 3;
            campoNumero1.SeparadorMAC = ':';
            campoNumero1.Tag = null;
            campoNumero1.ValorInicial = null;
            campoNumero1.Visible = false;
            resources.ApplyResources(campoRotulo1, "campoRotulo1");
            campoRotulo1.Nombre = "Informacion";
            campoRotulo1.SeparacionVertical = 3;
            campoRotulo1.Tag = null;
            campoTexto1.EnOrigenDatos = true;
            resources.ApplyResources(campoTexto1, "campoTexto1");
            campoTexto1.Nombre = "Nombre";
            campoTexto1.Obligatorio = true;
            campoTexto1.SeparacionVertical = 3;
            campoTexto1.SeparadorMAC = ':';
            campoTexto1.Tag = null;
            campoTexto1.Tamano = 50;
            campoTexto1.ValorInicial = null;
            campoTexto2.Altura = 70;
            campoTexto2.EnOrigenDatos = true;
            resources.ApplyResources(campoTexto2, "campoTexto2");
            campoTexto2.MultiLinea = true;
            campoTexto2.Nombre = "Descripcion";
            campoTexto2.SeparacionVertical = 3;
            campoTexto2.SeparadorMAC = ':';
            campoTexto2.Tag = null;
            campoTexto2.ValorInicial = null;
            campoNumero2.EnOrigenDatos = true;
            resources.ApplyResources(campoNumero2, "campoNumero2");
            campoNumero2.Maximo = null;
            campoNumero2.Minimo = null;
            campoNumero2.Nombre = "IDImagen";
            campoNumero2.SeparacionVertical = 3;
            campoNumero2.SeparadorMAC = ':';
            campoNumero2.Tag = null;
            campoNumero2.ValorInicial = null;
            campoNumero2.Visible = false;
            resources.ApplyResources(campoRotulo2, "campoRotulo2");
            campoRotulo2.Nombre = "InforAsignación";
            campoRotulo2.SeparacionVertical = 3;
            campoRotulo2.Tag = null;
            campoCombo1.DisplayMember = "";
            campoCombo1.EnOrigenDatos = true;
            resources.ApplyResources(campoCombo1, "campoCombo1");
            campoCombo1.Nombre = "IDTipoAsistencia";
            campoCombo1.Obligatorio = true;
            campoCombo1.SeparacionVertical = 3;
            campoCombo1.Tag = null;
            campoCombo1.ValueMember = "";
            campoCheck1.EnOrigenDatos = true;
            resources.ApplyResources(campoCheck1, "campoCheck1");
            campoCheck1.Nombre = "Ocupable";
            campoCheck1.SeparacionVertical = 3;
            campoCheck1.Tag = null;
            campoCheck1.ValorInicial = false;
            campoCheck1.Visible = false;
            campoCheck2.EnOrigenDatos = true;
            resources.ApplyResources(campoCheck2, "campoCheck2");
            campoCheck2.Nombre = "Reservable";
            campoCheck2.SeparacionVertical = 3;
            campoCheck2.Tag = null;
            campoCheck2.ValorInicial = false;
            campoCheck2.Visible = false;
            campoCheck3.EnOrigenDatos = true;
            resources.ApplyResources(campoCheck3, "campoCheck3");
            campoCheck3.Nombre = "Bloqueable";
            campoCheck3.SeparacionVertical = 3;
            campoCheck3.Tag = null;
            campoCheck3.ValorInicial = false;
            campoCheck3.Visible = false;
            campoCheck4.EnOrigenDatos = true;
            resources.ApplyResources(campoCheck4, "campoCheck4");
            campoCheck4.Nombre = "Modificable";
            campoCheck4.SeparacionVertical = 3;
            campoCheck4.Tag = null;
            campoCheck4.ValorInicial = false;
            campoCheck4.Visible = false;
            campoCheck5.EnOrigenDatos = true;
            resources.ApplyResources(campoCheck5, "campoCheck5");
            campoCheck5.Nombre = "Eliminable";
            campoCheck5.SeparacionVertical = 3;
            campoCheck5.Tag = null;
            campoCheck5.ValorInicial = false;
            campoCheck5.Visible = false;
            campoComboCheck1.DisplayMember = "";
            resources.ApplyResources(campoComboCheck1, "campoComboCheck1");
            campoComboCheck1.Nombre = "Propiedades";
            campoComboCheck1.SeparacionVertical = 3;
            campoComboCheck1.Tag = null;
            campoComboCheck1.ValueMember = "";
            campoCombo2.DisplayMember = "";
            resources.ApplyResources(campoCombo2, "campoCombo2");
            campoCombo2.Nombre = "IDCalendarioAsignacion";
            campoCombo2.SeparacionVertical = 3;
            campoCombo2.Tag = null;
            campoCombo2.ValueMember = "";
            campoCheck6.EnOrigenDatos = true;
            resources.ApplyResources(campoCheck6, "campoCheck6");
            campoCheck6.Nombre = "PermitirVariasPlazasPorCliente";
            campoCheck6.SeparacionVertical = 3;
            campoCheck6.Tag = null;
            campoCheck6.ValorInicial = false;
            campoTexto3.EnOrigenDatos = true;
            resources.ApplyResources(campoTexto3, "campoTexto3");
            campoTexto3.Nombre = "Codigo";
            campoTexto3.SeparacionVertical = 3;
            campoTexto3.SeparadorMAC = ':';
            campoTexto3.SoloLectura = true;
            campoTexto3.Tag = null;
            campoTexto3.Tamano = 8000;
            campoTexto3.ValorInicial = null;
            campoTexto3.Visible = false;
            campoEtiqueta1.EnOrigenDatos = true;
            resources.ApplyResources(campoEtiqueta1, "campoEtiqueta1");
            campoEtiqueta1.MostrarCampoValor = true;
            campoEtiqueta1.Nombre = "Codigo";
            campoEtiqueta1.SeparacionVertical = 3;
            campoEtiqueta1.Tag = null;
            campoEtiqueta1.ValorInicial = null;
            this._GCInfoBasica.Configuracion.Add(campoNumero1);
            this._GCInfoBasica.Configuracion.Add(campoRotulo1);
            this._GCInfoBasica.Configuracion.Add(campoTexto1);
            this._GCInfoBasica.Configuracion.Add(campoTexto2);
            this._GCInfoBasica.Configuracion.Add(campoNumero2);
            this._GCInfoBasica.Configuracion.Add(campoRotulo2);
            this._GCInfoBasica.Configuracion.Add(campoCombo1);
            this._GCInfoBasica.Configuracion.Add(campoCheck1);
            this._GCInfoBasica.Configuracion.Add(campoCheck2);
            this._GCInfoBasica.Configuracion.Add(campoCheck3);
            this._GCInfoBasica.Configuracion.Add(campoCheck4);
            this._GCInfoBasica.Configuracion.Add(campoCheck5);
            this._GCInfoBasica.Configuracion.Add(campoComboCheck1);
            this._GCInfoBasica.Configuracion.Add(campoCombo2);
            this._GCInfoBasica.Configuracion.Add(campoCheck6);
            this._GCInfoBasica.Configuracion.Add(campoTexto3);
            this._GCInfoBasica.Configuracion.Add(campoEtiqueta1);
            this._GCInfoBasica.ImagenCabecera = null;
            this._GCInfoBasica.MostrarCabecera = false;
            this._GCInfoBasica.MostrarColumnaChecks = false;
            this._GCInfoBasica.Name = "_GCInfoBasica";
            origenDatos_Objeto1.ClaseOrigenString = "BD.PLA_ServicioPlaza,BD";
            origenDatos_Objeto1.Objeto = null;
            this._GCInfoBasica.OrigenDatos = origenDatos_Objeto1;
            this._GCInfoBasica.SeparacionCabecera = 13;
            this._GCInfoBasica.SeparacionVertical = 3;
            this._GCInfoBasica.SoloLectura = false;
            this._GCInfoBasica.ValorCambiado += new PGNucleo.GestorClase.Delegate_ValorCambiado(this._GCInfoBasica_ValorCambiado);
            // 
            // _HeaderInfoBasica
            // 
            this._HeaderInfoBasica.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this._HeaderInfoBasica.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup[] {
            this.buttonSpecHeaderGroup1});
            this._HeaderInfoBasica.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlAlternate;
            this._HeaderInfoBasica.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.GridHeaderColumnCustom1;
            this._HeaderInfoBasica.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Custom2;
            this._HeaderInfoBasica.HeaderVisibleSecondary = false;
            resources.ApplyResources(this._HeaderInfoBasica, "_HeaderInfoBasica");
            this._HeaderInfoBasica.Name = "_HeaderInfoBasica";
            // 
            // _HeaderInfoBasica.Panel
            // 
            this._HeaderInfoBasica.Panel.Controls.Add(this._ImagenServicioPlazas);
            this._HeaderInfoBasica.Panel.Controls.Add(this._GCInfoBasica);
            this._HeaderInfoBasica.ValuesPrimary.Heading = resources.GetString("_HeaderInfoBasica.ValuesPrimary.Heading");
            this._HeaderInfoBasica.ValuesPrimary.Image = ((System.Drawing.Image)(resources.GetObject("_HeaderInfoBasica.ValuesPrimary.Image")));
            // 
            // buttonSpecHeaderGroup1
            // 
            resources.ApplyResources(this.buttonSpecHeaderGroup1, "buttonSpecHeaderGroup1");
            this.buttonSpecHeaderGroup1.UniqueName = "2FE235925AA245BC2FE235925AA245BC";
            // 
            // _ImagenServicioPlazas
            // 
            resources.ApplyResources(this._ImagenServicioPlazas, "_ImagenServicioPlazas");
            this._ImagenServicioPlazas.BackColor = System.Drawing.Color.Transparent;
            this._ImagenServicioPlazas.ConvertirAJpeg = false;
            this._ImagenServicioPlazas.Imagen = null;
            this._ImagenServicioPlazas.ImagenSinSeleccion = null;
            this._ImagenServicioPlazas.Name = "_ImagenServicioPlazas";
            this._ImagenServicioPlazas.SoloLectura = false;
            this._ImagenServicioPlazas.TamañoMax = new System.Drawing.Size(600, 600);
            this._ImagenServicioPlazas.ImagenModificada += new PGNucleo.Controles.PGImportarImagen.Delegate_ImagenModificada(this._ImagenServicioPlazas_ImagenModificada);
            // 
            // _PanelMotivosAsignacion
            // 
            resources.ApplyResources(this._PanelMotivosAsignacion, "_PanelMotivosAsignacion");
            this._PanelMotivosAsignacion.BackColor = System.Drawing.Color.Transparent;
            this._PanelMotivosAsignacion.BotonBajarEnabled = false;
            this._PanelMotivosAsignacion.BotonBajarVisible = false;
            this._PanelMotivosAsignacion.BotonEditarEnabled = false;
            this._PanelMotivosAsignacion.BotonEditarVisible = true;
            this._PanelMotivosAsignacion.BotonEliminarEnabled = false;
            this._PanelMotivosAsignacion.BotonEliminarVisible = true;
            this._PanelMotivosAsignacion.BotonExtra1Enabled = true;
            this._PanelMotivosAsignacion.BotonExtra1Imagen = ((System.Drawing.Image)(resources.GetObject("_PanelMotivosAsignacion.BotonExtra1Imagen")));
            this._PanelMotivosAsignacion.BotonExtra1Visible = false;
            this._PanelMotivosAsignacion.BotonExtra2Enabled = true;
            this._PanelMotivosAsignacion.BotonExtra2Imagen = ((System.Drawing.Image)(resources.GetObject("_PanelMotivosAsignacion.BotonExtra2Imagen")));
            this._PanelMotivosAsignacion.BotonExtra2Visible = false;
            this._PanelMotivosAsignacion.BotonNuevoEnabled = true;
            this._PanelMotivosAsignacion.BotonNuevoVisible = true;
            this._PanelMotivosAsignacion.BotonSubirEnabled = false;
            this._PanelMotivosAsignacion.BotonSubirVisible = false;
            this._PanelMotivosAsignacion.Controls.Add(this._DGVMotivosAsignacion);
            this._PanelMotivosAsignacion.Imagen = null;
            this._PanelMotivosAsignacion.Name = "_PanelMotivosAsignacion";
            this._PanelMotivosAsignacion.SoloLectura = false;
            this.ToolTipVentana.SetTitulo(this._PanelMotivosAsignacion, resources.GetString("_PanelMotivosAsignacion.Titulo"));
            this._PanelMotivosAsignacion.BotonNuevoPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PanelMotivosAsignacion_BotonNuevoPulsado);
            this._PanelMotivosAsignacion.BotonEliminarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PanelMotivosAsignacion_BotonEliminarPulsado);
            this._PanelMotivosAsignacion.BotonEditarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PanelMotivosAsignacion_BotonEditarPulsado);
            // 
            // _DGVMotivosAsignacion
            // 
            this._DGVMotivosAsignacion.AllowUserToAddRows = false;
            this._DGVMotivosAsignacion.AllowUserToDeleteRows = false;
            this._DGVMotivosAsignacion.AllowUserToResizeRows = false;
            this._DGVMotivosAsignacion.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._DGVMotivosAsignacion.ColumnHeadersVisible = false;
            this._DGVMotivosAsignacion.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_InfoMotivo});
            resources.ApplyResources(this._DGVMotivosAsignacion, "_DGVMotivosAsignacion");
            this._DGVMotivosAsignacion.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
            this._DGVMotivosAsignacion.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this._DGVMotivosAsignacion.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVMotivosAsignacion.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVMotivosAsignacion.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVMotivosAsignacion.MultiSelect = false;
            this._DGVMotivosAsignacion.Name = "_DGVMotivosAsignacion";
            this._DGVMotivosAsignacion.ReadOnly = true;
            this._DGVMotivosAsignacion.RowHeadersVisible = false;
            this._DGVMotivosAsignacion.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._DGVMotivosAsignacion.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DGVMotivosAsignacion.SuspenderRepintado = false;
            // 
            // Col_InfoMotivo
            // 
            this.Col_InfoMotivo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Col_InfoMotivo, "Col_InfoMotivo");
            this.Col_InfoMotivo.Name = "Col_InfoMotivo";
            this.Col_InfoMotivo.ReadOnly = true;
            // 
            // _PanelTiposPlaza
            // 
            resources.ApplyResources(this._PanelTiposPlaza, "_PanelTiposPlaza");
            this._PanelTiposPlaza.BackColor = System.Drawing.Color.Transparent;
            this._PanelTiposPlaza.BotonBajarEnabled = false;
            this._PanelTiposPlaza.BotonBajarVisible = false;
            this._PanelTiposPlaza.BotonEditarEnabled = false;
            this._PanelTiposPlaza.BotonEditarVisible = true;
            this._PanelTiposPlaza.BotonEliminarEnabled = false;
            this._PanelTiposPlaza.BotonEliminarVisible = true;
            this._PanelTiposPlaza.BotonExtra1Enabled = true;
            this._PanelTiposPlaza.BotonExtra1Imagen = ((System.Drawing.Image)(resources.GetObject("_PanelTiposPlaza.BotonExtra1Imagen")));
            this._PanelTiposPlaza.BotonExtra1Visible = false;
            this._PanelTiposPlaza.BotonExtra2Enabled = true;
            this._PanelTiposPlaza.BotonExtra2Imagen = ((System.Drawing.Image)(resources.GetObject("_PanelTiposPlaza.BotonExtra2Imagen")));
            this._PanelTiposPlaza.BotonExtra2Visible = false;
            this._PanelTiposPlaza.BotonNuevoEnabled = true;
            this._PanelTiposPlaza.BotonNuevoVisible = true;
            this._PanelTiposPlaza.BotonSubirEnabled = false;
            this._PanelTiposPlaza.BotonSubirVisible = false;
            this._PanelTiposPlaza.Controls.Add(this._DGVTiposPlaza);
            this._PanelTiposPlaza.Imagen = null;
            this._PanelTiposPlaza.Name = "_PanelTiposPlaza";
            this._PanelTiposPlaza.SoloLectura = false;
            this.ToolTipVentana.SetTitulo(this._PanelTiposPlaza, resources.GetString("_PanelTiposPlaza.Titulo"));
            this._PanelTiposPlaza.BotonNuevoPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PanelTiposPlaza_BotonNuevoPulsado);
            this._PanelTiposPlaza.BotonEliminarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PanelTiposPlaza_BotonEliminarPulsado);
            this._PanelTiposPlaza.BotonEditarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PanelTiposPlaza_BotonEditarPulsado);
            // 
            // _DGVTiposPlaza
            // 
            this._DGVTiposPlaza.AllowUserToAddRows = false;
            this._DGVTiposPlaza.AllowUserToDeleteRows = false;
            this._DGVTiposPlaza.AllowUserToResizeRows = false;
            this._DGVTiposPlaza.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._DGVTiposPlaza.ColumnHeadersVisible = false;
            this._DGVTiposPlaza.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_InfoTipo});
            resources.ApplyResources(this._DGVTiposPlaza, "_DGVTiposPlaza");
            this._DGVTiposPlaza.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
            this._DGVTiposPlaza.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this._DGVTiposPlaza.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVTiposPlaza.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVTiposPlaza.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVTiposPlaza.MultiSelect = false;
            this._DGVTiposPlaza.Name = "_DGVTiposPlaza";
            this._DGVTiposPlaza.ReadOnly = true;
            this._DGVTiposPlaza.RowHeadersVisible = false;
            this._DGVTiposPlaza.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._DGVTiposPlaza.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DGVTiposPlaza.SuspenderRepintado = false;
            // 
            // Col_InfoTipo
            // 
            this.Col_InfoTipo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Col_InfoTipo, "Col_InfoTipo");
            this.Col_InfoTipo.Name = "Col_InfoTipo";
            this.Col_InfoTipo.ReadOnly = true;
            // 
            // _PanelPlazas
            // 
            resources.ApplyResources(this._PanelPlazas, "_PanelPlazas");
            this._PanelPlazas.BackColor = System.Drawing.Color.Transparent;
            this._PanelPlazas.BotonBajarEnabled = false;
            this._PanelPlazas.BotonBajarVisible = false;
            this._PanelPlazas.BotonEditarEnabled = false;
            this._PanelPlazas.BotonEditarVisible = true;
            this._PanelPlazas.BotonEliminarEnabled = false;
            this._PanelPlazas.BotonEliminarVisible = true;
            this._PanelPlazas.BotonExtra1Enabled = true;
            this._PanelPlazas.BotonExtra1Imagen = ((System.Drawing.Image)(resources.GetObject("_PanelPlazas.BotonExtra1Imagen")));
            this._PanelPlazas.BotonExtra1Visible = false;
            this._PanelPlazas.BotonExtra2Enabled = true;
            this._PanelPlazas.BotonExtra2Imagen = ((System.Drawing.Image)(resources.GetObject("_PanelPlazas.BotonExtra2Imagen")));
            this._PanelPlazas.BotonExtra2Visible = false;
            this._PanelPlazas.BotonNuevoEnabled = true;
            this._PanelPlazas.BotonNuevoVisible = true;
            this._PanelPlazas.BotonSubirEnabled = false;
            this._PanelPlazas.BotonSubirVisible = false;
            this._PanelPlazas.Controls.Add(this._DGVPlazas);
            this._PanelPlazas.Imagen = null;
            this._PanelPlazas.Name = "_PanelPlazas";
            this._PanelPlazas.SoloLectura = false;
            this.ToolTipVentana.SetTitulo(this._PanelPlazas, resources.GetString("_PanelPlazas.Titulo"));
            this._PanelPlazas.BotonNuevoPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PanelPlazas_BotonNuevoPulsado);
            this._PanelPlazas.BotonEliminarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PanelPlazas_BotonEliminarPulsado);
            this._PanelPlazas.BotonEditarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PanelPlazas_BotonEditarPulsado);
            // 
            // _DGVPlazas
            // 
            this._DGVPlazas.AllowUserToAddRows = false;
            this._DGVPlazas.AllowUserToDeleteRows = false;
            this._DGVPlazas.AllowUserToResizeRows = false;
            this._DGVPlazas.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._DGVPlazas.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_PlazaTipo,
            this.Col_InfoPlaza});
            resources.ApplyResources(this._DGVPlazas, "_DGVPlazas");
            this._DGVPlazas.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
            this._DGVPlazas.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this._DGVPlazas.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVPlazas.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVPlazas.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVPlazas.MultiSelect = false;
            this._DGVPlazas.Name = "_DGVPlazas";
            this._DGVPlazas.ReadOnly = true;
            this._DGVPlazas.RowHeadersVisible = false;
            this._DGVPlazas.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._DGVPlazas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DGVPlazas.SuspenderRepintado = false;
            // 
            // Col_PlazaTipo
            // 
            resources.ApplyResources(this.Col_PlazaTipo, "Col_PlazaTipo");
            this.Col_PlazaTipo.Name = "Col_PlazaTipo";
            this.Col_PlazaTipo.ReadOnly = true;
            // 
            // Col_InfoPlaza
            // 
            this.Col_InfoPlaza.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Col_InfoPlaza, "Col_InfoPlaza");
            this.Col_InfoPlaza.Name = "Col_InfoPlaza";
            this.Col_InfoPlaza.ReadOnly = true;
            // 
            // pgFlowLayoutPanel1
            // 
            resources.ApplyResources(this.pgFlowLayoutPanel1, "pgFlowLayoutPanel1");
            this.pgFlowLayoutPanel1.Controls.Add(this._HeaderInfoBasica);
            this.pgFlowLayoutPanel1.Controls.Add(this._PanelTurnos);
            this.pgFlowLayoutPanel1.Name = "pgFlowLayoutPanel1";
            // 
            // _PanelTurnos
            // 
            resources.ApplyResources(this._PanelTurnos, "_PanelTurnos");
            this._PanelTurnos.BackColor = System.Drawing.Color.Transparent;
            this._PanelTurnos.BotonBajarEnabled = false;
            this._PanelTurnos.BotonBajarVisible = false;
            this._PanelTurnos.BotonEditarEnabled = false;
            this._PanelTurnos.BotonEditarVisible = true;
            this._PanelTurnos.BotonEliminarEnabled = false;
            this._PanelTurnos.BotonEliminarVisible = true;
            this._PanelTurnos.BotonExtra1Enabled = true;
            this._PanelTurnos.BotonExtra1Imagen = ((System.Drawing.Image)(resources.GetObject("_PanelTurnos.BotonExtra1Imagen")));
            this._PanelTurnos.BotonExtra1Visible = false;
            this._PanelTurnos.BotonExtra2Enabled = true;
            this._PanelTurnos.BotonExtra2Imagen = ((System.Drawing.Image)(resources.GetObject("_PanelTurnos.BotonExtra2Imagen")));
            this._PanelTurnos.BotonExtra2Visible = false;
            this._PanelTurnos.BotonNuevoEnabled = true;
            this._PanelTurnos.BotonNuevoVisible = true;
            this._PanelTurnos.BotonSubirEnabled = false;
            this._PanelTurnos.BotonSubirVisible = false;
            this._PanelTurnos.Controls.Add(this._DGVTurnos);
            this._PanelTurnos.Imagen = null;
            this._PanelTurnos.Name = "_PanelTurnos";
            this._PanelTurnos.SoloLectura = false;
            this.ToolTipVentana.SetTitulo(this._PanelTurnos, resources.GetString("_PanelTurnos.Titulo"));
            this._PanelTurnos.BotonNuevoPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PanelTurnos_BotonNuevoPulsado);
            this._PanelTurnos.BotonEliminarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PanelTurnos_BotonEliminarPulsado);
            this._PanelTurnos.BotonEditarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PanelTurnos_BotonEditarPulsado);
            this._PanelTurnos.Load += new System.EventHandler(this._PanelTurnos_Load);
            // 
            // _DGVTurnos
            // 
            this._DGVTurnos.AllowUserToAddRows = false;
            this._DGVTurnos.AllowUserToDeleteRows = false;
            this._DGVTurnos.AllowUserToResizeRows = false;
            this._DGVTurnos.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._DGVTurnos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Info,
            this.HoraInicio,
            this.HoraFin});
            resources.ApplyResources(this._DGVTurnos, "_DGVTurnos");
            this._DGVTurnos.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
            this._DGVTurnos.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient;
            this._DGVTurnos.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVTurnos.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVTurnos.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVTurnos.MultiSelect = false;
            this._DGVTurnos.Name = "_DGVTurnos";
            this._DGVTurnos.ReadOnly = true;
            this._DGVTurnos.RowHeadersVisible = false;
            this._DGVTurnos.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._DGVTurnos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DGVTurnos.SuspenderRepintado = false;
            // 
            // Info
            // 
            this.Info.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Info, "Info");
            this.Info.Name = "Info";
            this.Info.ReadOnly = true;
            // 
            // HoraInicio
            // 
            resources.ApplyResources(this.HoraInicio, "HoraInicio");
            this.HoraInicio.Name = "HoraInicio";
            this.HoraInicio.ReadOnly = true;
            // 
            // HoraFin
            // 
            resources.ApplyResources(this.HoraFin, "HoraFin");
            this.HoraFin.Name = "HoraFin";
            this.HoraFin.ReadOnly = true;
            // 
            // FEntidad_ServicioPlazas
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            resources.ApplyResources(pgCategoriaVentana1, "pgCategoriaVentana1");
            pgCategoriaVentana1.IncluirTituloEnDescripcion = true;
            pgCategoriaVentana1.NumPanel = 0;
            pgCategoriaVentana1.Panel = this.PanelCategoria1;
            pgCategoriaVentana1.SoloLectura = false;
            resources.ApplyResources(pgCategoriaVentana2, "pgCategoriaVentana2");
            pgCategoriaVentana2.IncluirTituloEnDescripcion = true;
            pgCategoriaVentana2.NumPanel = 1;
            pgCategoriaVentana2.Panel = this.PanelCategoria2;
            pgCategoriaVentana2.SoloLectura = false;
            resources.ApplyResources(pgCategoriaVentana3, "pgCategoriaVentana3");
            pgCategoriaVentana3.IncluirTituloEnDescripcion = true;
            pgCategoriaVentana3.NumPanel = 2;
            pgCategoriaVentana3.Panel = this.PanelCategoria3;
            pgCategoriaVentana3.SoloLectura = false;
            resources.ApplyResources(pgCategoriaVentana4, "pgCategoriaVentana4");
            pgCategoriaVentana4.IncluirTituloEnDescripcion = true;
            pgCategoriaVentana4.NumPanel = 3;
            pgCategoriaVentana4.Panel = this.PanelCategoria4;
            pgCategoriaVentana4.SoloLectura = false;
            this.Categorias.Add(pgCategoriaVentana1);
            this.Categorias.Add(pgCategoriaVentana2);
            this.Categorias.Add(pgCategoriaVentana3);
            this.Categorias.Add(pgCategoriaVentana4);
            this.Name = "FEntidad_ServicioPlazas";
            this.Load += new System.EventHandler(this.FEntidad_ServicioPlazas_Load);
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria1)).EndInit();
            this.PanelCategoria1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria2)).EndInit();
            this.PanelCategoria2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria3)).EndInit();
            this.PanelCategoria3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PanelCategoria4)).EndInit();
            this.PanelCategoria4.ResumeLayout(false);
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
            ((System.ComponentModel.ISupportInitialize)(this._GCInfoBasica)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._HeaderInfoBasica.Panel)).EndInit();
            this._HeaderInfoBasica.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._HeaderInfoBasica)).EndInit();
            this._HeaderInfoBasica.ResumeLayout(false);
            this._PanelMotivosAsignacion.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DGVMotivosAsignacion)).EndInit();
            this._PanelTiposPlaza.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DGVTiposPlaza)).EndInit();
            this._PanelPlazas.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DGVPlazas)).EndInit();
            this.pgFlowLayoutPanel1.ResumeLayout(false);
            this._PanelTurnos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DGVTurnos)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup _HeaderInfoBasica;
        private PGNucleo.Controles.PGImportarImagen _ImagenServicioPlazas;
        private PGNucleo.GestorClase _GCInfoBasica;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecHeaderGroup buttonSpecHeaderGroup1;
        private PGNucleo.PGControlPanelGestion _PanelMotivosAsignacion;
        private PGNucleo.Controles.PGDataGridEnPanel _DGVMotivosAsignacion;
        private PGNucleo.PGControlPanelGestion _PanelTiposPlaza;
        private PGNucleo.Controles.PGDataGridEnPanel _DGVTiposPlaza;
        private PGNucleo.PGControlPanelGestion _PanelPlazas;
        private PGNucleo.Controles.PGDataGridEnPanel _DGVPlazas;
        private PGNucleo.PGFlowLayoutPanel pgFlowLayoutPanel1;
        private PGNucleo.PGControlPanelGestion _PanelTurnos;
        private PGNucleo.Controles.PGDataGridEnPanel _DGVTurnos;
        private PGNucleo.PGDataGridViewColumn_Extra Col_InfoTipo;
        private PGNucleo.PGDataGridViewColumn_Extra Col_InfoMotivo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Col_PlazaTipo;
        private PGNucleo.PGDataGridViewColumn_Extra Col_InfoPlaza;
        private PGNucleo.PGDataGridViewColumn_Extra Info;
        private System.Windows.Forms.DataGridViewTextBoxColumn HoraInicio;
        private System.Windows.Forms.DataGridViewTextBoxColumn HoraFin;
    }
}
