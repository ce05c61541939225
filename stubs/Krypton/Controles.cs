// Stands in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): its form, panel, button, split container and grid as thin WinForms subclasses.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public class KryptonForm : Form
    {
    }

    public class KryptonPanel : Panel, ISupportInitialize
    {
        public PaletteEstado StateCommon { get; } = new PaletteEstado();

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            Values = new ValoresBoton(this);
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        public ValoresBoton Values { get; }
    }

    /// <summary>Texto e imagen de un KryptonButton; se muestran en el botón.</summary>
    public class ValoresBoton
    {
        private readonly Button _Boton;
        internal ValoresBoton(Button boton) { _Boton = boton; }

        public string Text
        {
            get { return _Boton.Text; }
            set { _Boton.Text = value; }
        }
        public Image Image
        {
            get { return _Boton.Image; }
            set { _Boton.Image = value; }
        }
    }

    public class KryptonSplitContainer : SplitContainer
    {
        // The designer casts each panel to ISupportInitialize, which SplitterPanel is not, so
        // each side holds a KryptonPanel filling it; the content goes into that panel.
        public KryptonSplitContainer()
        {
            Panel1 = new KryptonPanel { Dock = DockStyle.Fill };
            Panel2 = new KryptonPanel { Dock = DockStyle.Fill };
            base.Panel1.Controls.Add(Panel1);
            base.Panel2.Controls.Add(Panel2);
        }

        public new KryptonPanel Panel1 { get; }
        public new KryptonPanel Panel2 { get; }
    }

    public class KryptonDataGridView : DataGridView
    {
        public DataGridViewStyles GridStyles { get; } = new DataGridViewStyles();
        public PaletteEstado StateCommon { get; } = new PaletteEstado();
        public PaletteEstado StateSelected { get; } = new PaletteEstado();
        public PaletteMode PaletteMode { get; set; }
        public bool HideOuterBorders { get; set; }

        // As in the .NET grid, emptying the rows (also by clearing the columns) raises SelectionChanged; Mono's does not.
        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
        {
            base.OnRowsRemoved(e);
            if (Rows.Count == 0 && e.RowCount > 0) OnSelectionChanged(System.EventArgs.Empty);
        }
    }
}
