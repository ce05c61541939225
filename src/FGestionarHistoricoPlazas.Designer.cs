using System.ComponentModel;


using PAComun;
using PGNucleo;
using PGNucleo.Enumerados;


namespace Modulo_GestionPlazas
{
    partial class FGestionarHistoricoPlazas
    {
        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FGestionarHistoricoPlazas));
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this._PanelGestionPlazas = new PGNucleo.PGControlPanelGestion();
            this._DGVHistoricoPlazas = new PGNucleo.Controles.PGDataGridEnPanel();
            this.FechaInicio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FechaFin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Info = new PGNucleo.PGDataGridViewColumn_Extra();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this._PanelGestionPlazas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DGVHistoricoPlazas)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this._PanelGestionPlazas);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.StateCommon.Color1 = System.Drawing.Color.White;
            // 
            // _PanelGestionPlazas
            // 
            this._PanelGestionPlazas.BackColor = System.Drawing.Color.Transparent;
            this._PanelGestionPlazas.BotonBajarEnabled = true;
            resources.ApplyResources(this._PanelGestionPlazas, "_PanelGestionPlazas");
            this._PanelGestionPlazas.BotonBajarVisible = false;
            this._PanelGestionPlazas.BotonEditarEnabled = true;
            this._PanelGestionPlazas.BotonEditarVisible = true;
            this._PanelGestionPlazas.BotonEliminarEnabled = true;
            this._PanelGestionPlazas.BotonEliminarVisible = true;
            this._PanelGestionPlazas.BotonExtra1Enabled = true;
            this._PanelGestionPlazas.BotonExtra1Imagen = ((System.Drawing.Image)(resources.GetObject("_PanelGestionPlazas.BotonExtra1Imagen")));
            this._PanelGestionPlazas.BotonExtra1Visible = false;
            this._PanelGestionPlazas.BotonExtra2Enabled = true;
            this._PanelGestionPlazas.BotonExtra2Imagen = ((System.Drawing.Image)(resources.GetObject("_PanelGestionPlazas.BotonExtra2Imagen")));
            this._PanelGestionPlazas.BotonExtra2Visible = false;
            this._PanelGestionPlazas.BotonNuevoEnabled = true;
            this._PanelGestionPlazas.BotonNuevoVisible = false;
            this._PanelGestionPlazas.BotonSubirEnabled = true;
            this._PanelGestionPlazas.BotonSubirVisible = false;
            this._PanelGestionPlazas.Controls.Add(this._DGVHistoricoPlazas);
            this._PanelGestionPlazas.Imagen = null;
            this._PanelGestionPlazas.Name = "_PanelGestionPlazas";
            this._PanelGestionPlazas.SoloLectura = false;
            this._PanelGestionPlazas.BotonEliminarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PanelGestionPlazas_BotonEliminarPulsado);
            this._PanelGestionPlazas.BotonEditarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this._PanelGestionPlazas_BotonEditarPulsado);
            // 
            // _DGVHistoricoPlazas
            // 
            this._DGVHistoricoPlazas.AllowUserToAddRows = false;
            this._DGVHistoricoPlazas.AllowUserToDeleteRows = false;
            this._DGVHistoricoPlazas.AllowUserToResizeRows = false;
            this._DGVHistoricoPlazas.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._DGVHistoricoPlazas.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FechaInicio,
            this.FechaFin,
            this.Info});
            resources.ApplyResources(this._DGVHistoricoPlazas, "_DGVHistoricoPlazas");
            this._DGVHistoricoPlazas.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
            this._DGVHistoricoPlazas.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this._DGVHistoricoPlazas.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVHistoricoPlazas.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVHistoricoPlazas.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVHistoricoPlazas.MultiSelect = false;
            this._DGVHistoricoPlazas.Name = "_DGVHistoricoPlazas";
            this._DGVHistoricoPlazas.ReadOnly = true;
            this._DGVHistoricoPlazas.RowHeadersVisible = false;
            this._DGVHistoricoPlazas.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._DGVHistoricoPlazas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // FechaInicio
            // 
            resources.ApplyResources(this.FechaInicio, "FechaInicio");
            this.FechaInicio.Name = "FechaInicio";
            this.FechaInicio.ReadOnly = true;
            // 
            // FechaFin
            // 
            resources.ApplyResources(this.FechaFin, "FechaFin");
            this.FechaFin.Name = "FechaFin";
            this.FechaFin.ReadOnly = true;
            // 
            // Info
            // 
            this.Info.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Info, "Info");
            this.Info.Name = "Info";
            this.Info.ReadOnly = true;
            // 
            // FGestionarHistoricoPlazas
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "FGestionarHistoricoPlazas";
            this.Load += new System.EventHandler(this.FGestionarHistoricoPlazas_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this._PanelGestionPlazas.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DGVHistoricoPlazas)).EndInit();
            this.ResumeLayout(false);

        }

        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private PGControlPanelGestion _PanelGestionPlazas;
        private PGNucleo.Controles.PGDataGridEnPanel _DGVHistoricoPlazas;
        private System.Windows.Forms.DataGridViewTextBoxColumn FechaInicio;
        private System.Windows.Forms.DataGridViewTextBoxColumn FechaFin;
        private PGDataGridViewColumn_Extra Info;
    }
}
