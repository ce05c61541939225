// Stands in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): KryptonHeaderGroup, a panel under a header with heading, description, image and header buttons (ButtonSpecHeaderGroup).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// The header style, palette, collapse-arrow and secondary-header settings below are only
    /// stored. The stub always draws one header in a fixed colour and never shows a secondary
    /// header. In Krypton these settings change how the group is drawn, and HeaderVisibleSecondary
    /// shows a second header.
    /// </summary>
    public class KryptonHeaderGroup : Panel, ISupportInitialize
    {
        private readonly Panel _Cabecera;
        private readonly ToolTip _Ayuda = new ToolTip();

        public KryptonHeaderGroup()
        {
            ValuesPrimary = new ValoresCabecera(() => _Cabecera.Invalidate());
            ButtonSpecs = new ButtonSpecsHeaderGroup(this);
            Panel = new KryptonPanel { Dock = DockStyle.Fill };
            _Cabecera = new Panel { Dock = DockStyle.Top, Height = 28, BackColor = Color.FromArgb(205, 222, 242) };
            _Cabecera.Paint += PintarCabecera;
            // The fill panel goes first so the top header is docked before it.
            Controls.Add(Panel);
            Controls.Add(_Cabecera);
        }

        /// <summary>Panel que recoge el contenido del grupo.</summary>
        public KryptonPanel Panel { get; }
        public ValoresCabecera ValuesPrimary { get; }
        public ButtonSpecsHeaderGroup ButtonSpecs { get; }
        public PaletteEstado StateCommon { get; } = new PaletteEstado();
        public bool AllowButtonSpecToolTips { get; set; }
        public bool AutoCollapseArrow { get; set; }
        public bool HeaderVisibleSecondary { get; set; }
        public HeaderStyle HeaderStylePrimary { get; set; }
        public PaletteBackStyle GroupBackStyle { get; set; }
        public PaletteBorderStyle GroupBorderStyle { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        internal void AñadirBoton(ButtonSpecHeaderGroup boton)
        {
            boton.Grupo = this;
            _Cabecera.Controls.Add(boton.Boton);
            // Docked right in reverse order: the first button ends at the far right.
            boton.Boton.BringToFront();
            boton.Actualizar();
        }

        internal void PonerAyuda(ButtonSpecHeaderGroup boton)
        {
            // The flag is read only when a button's text, image or tooltip changes. Turning it on
            // later gives no tooltips to buttons that are already set up, unlike Krypton, which
            // checks it whenever a button tooltip would show.
            if (!AllowButtonSpecToolTips) return;
            string texto = (boton.ToolTipTitle + "\n" + boton.ToolTipBody).Trim();
            _Ayuda.SetToolTip(boton.Boton, texto);
        }

        private void PintarCabecera(object sender, PaintEventArgs e)
        {
            int x = 6;
            if (ValuesPrimary.Image != null)
            {
                int lado = _Cabecera.Height - 8;
                e.Graphics.DrawImage(ValuesPrimary.Image, x, 4, lado, lado);
                x += lado + 4;
            }
            const TextFormatFlags formato = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix;
            using (Font negrita = new Font(Font, FontStyle.Bold))
            {
                string titulo = ValuesPrimary.Heading ?? "";
                TextRenderer.DrawText(e.Graphics, titulo, negrita, new Rectangle(x, 0, _Cabecera.Width - x, _Cabecera.Height), ForeColor, formato);
                x += TextRenderer.MeasureText(titulo, negrita).Width;
            }
            TextRenderer.DrawText(e.Graphics, ValuesPrimary.Description ?? "", Font, new Rectangle(x, 0, Math.Max(0, _Cabecera.Width - x), _Cabecera.Height), ForeColor, formato);
        }
    }

    /// <summary>Título, descripción e imagen de la cabecera (ValuesPrimary).</summary>
    public class ValoresCabecera
    {
        private readonly Action _Cambiado;
        private string _Heading, _Description;
        private Image _Image;

        internal ValoresCabecera(Action cambiado) { _Cambiado = cambiado; }

        public string Heading
        {
            get { return _Heading; }
            set { _Heading = value; _Cambiado(); }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; _Cambiado(); }
        }
        public Image Image
        {
            get { return _Image; }
            set { _Image = value; _Cambiado(); }
        }
    }

    public class ButtonSpecsHeaderGroup : Collection<ButtonSpecHeaderGroup>
    {
        private readonly KryptonHeaderGroup _Grupo;
        internal ButtonSpecsHeaderGroup(KryptonHeaderGroup grupo) { _Grupo = grupo; }

        public void AddRange(ButtonSpecHeaderGroup[] botones)
        {
            foreach (ButtonSpecHeaderGroup b in botones) Add(b);
        }

        /// <summary>
        /// Only insertion is handled. A button removed from the collection stays in the header
        /// here, while Krypton takes it off the header.
        /// </summary>
        protected override void InsertItem(int index, ButtonSpecHeaderGroup item)
        {
            base.InsertItem(index, item);
            _Grupo.AñadirBoton(item);
        }
    }

    /// <summary>Botón de la cabecera de un KryptonHeaderGroup. Texto, imagen y ayuda se pueden poner después de añadirlo (ApplyResources).</summary>
    public class ButtonSpecHeaderGroup : Component
    {
        private string _Text, _ToolTipTitle, _ToolTipBody;
        private Image _Image;
        internal readonly Button Boton;
        internal KryptonHeaderGroup Grupo;

        public ButtonSpecHeaderGroup()
        {
            Boton = new Button { Dock = DockStyle.Right, FlatStyle = FlatStyle.Flat, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, TextImageRelation = TextImageRelation.ImageBeforeText };
            Boton.FlatAppearance.BorderSize = 0;
            Boton.Click += (s, e) => Click?.Invoke(this, e);
        }

        public event EventHandler Click;

        public string Text
        {
            get { return _Text; }
            set { _Text = value; Actualizar(); }
        }
        public Image Image
        {
            get { return _Image; }
            set { _Image = value; Actualizar(); }
        }
        public string ToolTipTitle
        {
            get { return _ToolTipTitle; }
            set { _ToolTipTitle = value; Actualizar(); }
        }
        public string ToolTipBody
        {
            get { return _ToolTipBody; }
            set { _ToolTipBody = value; Actualizar(); }
        }
        public string UniqueName { get; set; }
        public LabelStyle ToolTipStyle { get; set; }

        internal void Actualizar()
        {
            Boton.Text = _Text;
            Boton.Image = _Image;
            Grupo?.PonerAyuda(this);
        }
    }
}
