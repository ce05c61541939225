namespace Modulo_GestionPlazas
{
    partial class FEditarTurno
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private PGNucleo.GestorClase _GCTurnos;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario, false continua.</param>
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
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            PGNucleo.GestorClase.CampoNumero campoNumero1 = new PGNucleo.GestorClase.CampoNumero();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FEditarTurno));
            PGNucleo.GestorClase.CampoNumero campoNumero2 = new PGNucleo.GestorClase.CampoNumero();
            PGNucleo.GestorClase.CampoTexto campoTexto1 = new PGNucleo.GestorClase.CampoTexto();
            PGNucleo.GestorClase.CampoTexto campoTexto2 = new PGNucleo.GestorClase.CampoTexto();
            PGNucleo.GestorClase.CampoNumero campoNumero3 = new PGNucleo.GestorClase.CampoNumero();
            PGNucleo.GestorClase.CampoNumero campoNumero4 = new PGNucleo.GestorClase.CampoNumero();
            PGNucleo.GestorClase.CampoNumero campoNumero5 = new PGNucleo.GestorClase.CampoNumero();
            PGNucleo.GestorClase.CampoNumero campoNumero6 = new PGNucleo.GestorClase.CampoNumero();
            PGNucleo.GestorClase.CampoFecha campoFecha1 = new PGNucleo.GestorClase.CampoFecha();
            PGNucleo.GestorClase.CampoFecha campoFecha2 = new PGNucleo.GestorClase.CampoFecha();
            PGNucleo.GestorClase.OrigenDatos_Objeto origenDatos_Objeto1 = new PGNucleo.GestorClase.OrigenDatos_Objeto();
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this._GCTurnos = new PGNucleo.GestorClase();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._GCTurnos)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this._GCTurnos);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.StateCommon.Color1 = System.Drawing.Color.White;
            // 
            // _GCTurnos
            // 
            this._GCTurnos.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this._GCTurnos.BackColor = System.Drawing.Color.Transparent;
            campoNumero1.EnOrigenDatos = true;
            resources.ApplyResources(campoNumero1, "campoNumero1");
            campoNumero1.Nombre = "ID";
            campoNumero1.SeparacionVertical = 3;
            campoNumero1.Tag = null;
            campoNumero1.ValorInicial = null;
            campoNumero1.Visible = false;
            campoNumero2.EnOrigenDatos = true;
            resources.ApplyResources(campoNumero2, "campoNumero2");
            campoNumero2.Nombre = "IDServicioPlaza";
            campoNumero2.SeparacionVertical = 3;
            campoNumero2.Tag = null;
            campoNumero2.ValorInicial = null;
            campoNumero2.Visible = false;
            campoTexto1.EnOrigenDatos = true;
            resources.ApplyResources(campoTexto1, "campoTexto1");
            campoTexto1.Nombre = "Nombre";
            campoTexto1.SeparacionVertical = 3;
            campoTexto1.Tag = null;
            campoTexto1.Tamano = 50;
            campoTexto1.ValorInicial = null;
            campoTexto2.Altura = 50;
            campoTexto2.EnOrigenDatos = true;
            resources.ApplyResources(campoTexto2, "campoTexto2");
            campoTexto2.MultiLinea = true;
            campoTexto2.Nombre = "Descripcion";
            campoTexto2.SeparacionVertical = 3;
            campoTexto2.Tag = null;
            campoTexto2.ValorInicial = null;
            campoNumero3.EnOrigenDatos = true;
            resources.ApplyResources(campoNumero3, "campoNumero3");
            campoNumero3.Nombre = "HoraInicio";
            campoNumero3.SeparacionVertical = 3;
            campoNumero3.Tag = null;
            campoNumero3.ValorInicial = null;
            campoNumero3.Visible = false;
            campoNumero4.EnOrigenDatos = true;
            resources.ApplyResources(campoNumero4, "campoNumero4");
            campoNumero4.Nombre = "MinutoInicio";
            campoNumero4.SeparacionVertical = 3;
            campoNumero4.Tag = null;
            campoNumero4.ValorInicial = null;
            campoNumero4.Visible = false;
            campoNumero5.EnOrigenDatos = true;
            resources.ApplyResources(campoNumero5, "campoNumero5");
            campoNumero5.Nombre = "HoraFin";
            campoNumero5.SeparacionVertical = 3;
            campoNumero5.Tag = null;
            campoNumero5.ValorInicial = null;
            campoNumero5.Visible = false;
            campoNumero6.EnOrigenDatos = true;
            resources.ApplyResources(campoNumero6, "campoNumero6");
            campoNumero6.Nombre = "MinutoFin";
            campoNumero6.SeparacionVertical = 3;
            campoNumero6.Tag = null;
            campoNumero6.ValorInicial = null;
            campoNumero6.Visible = false;
            resources.ApplyResources(campoFecha1, "campoFecha1");
            campoFecha1.FormatoDateTime = PGNucleo.PGFormatoFecha.HoraMinutos;
            campoFecha1.Nombre = "Inicio";
            campoFecha1.Obligatorio = true;
            campoFecha1.SeparacionVertical = 3;
            campoFecha1.Tag = null;
            campoFecha1.ValorInicial = new System.DateTime(1900, 1, 1, 11, 57, 0, 0);
            resources.ApplyResources(campoFecha2, "campoFecha2");
            campoFecha2.FormatoDateTime = PGNucleo.PGFormatoFecha.HoraMinutos;
            campoFecha2.Nombre = "Fin";
            campoFecha2.Obligatorio = true;
            campoFecha2.SeparacionVertical = 3;
            campoFecha2.Tag = null;
            campoFecha2.ValorInicial = new System.DateTime(1900, 1, 1, 11, 57, 0, 0);
            this._GCTurnos.Configuracion.Add(campoNumero1);
            this._GCTurnos.Configuracion.Add(campoNumero2);
            this._GCTurnos.Configuracion.Add(campoTexto1);
            this._GCTurnos.Configuracion.Add(campoTexto2);
            this._GCTurnos.Configuracion.Add(campoNumero3);
            this._GCTurnos.Configuracion.Add(campoNumero4);
            this._GCTurnos.Configuracion.Add(campoNumero5);
            this._GCTurnos.Configuracion.Add(campoNumero6);
            this._GCTurnos.Configuracion.Add(campoFecha1);
            this._GCTurnos.Configuracion.Add(campoFecha2);
            this._GCTurnos.ImagenCabecera = null;
            resources.ApplyResources(this._GCTurnos, "_GCTurnos");
            this._GCTurnos.MostrarCabecera = false;
            this._GCTurnos.MostrarColumnaChecks = false;
            this._GCTurnos.Name = "_GCTurnos";
            origenDatos_Objeto1.ClaseOrigenString = "BD.PLA_TurnoServicioPlaza,BD";
            origenDatos_Objeto1.Objeto = null;
            this._GCTurnos.OrigenDatos = origenDatos_Objeto1;
            this._GCTurnos.SeparacionCabecera = 13;
            this._GCTurnos.SeparacionVertical = 3;
            this._GCTurnos.SoloLectura = false;
            // 
            // FEditarTurno
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "FEditarTurno";
            this.Load += new System.EventHandler(this.FEditarTurno_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._GCTurnos)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
