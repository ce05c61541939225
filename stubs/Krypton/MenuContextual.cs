// Stands in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): KryptonContextMenu and its items, shown as a WinForms ContextMenuStrip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public abstract class KryptonContextMenuItemBase : Component
    {
        /// <summary>Añade al menú desplegable lo que muestra este elemento.</summary>
        internal abstract void Añadir(ToolStripItemCollection destino);
    }

    public class KryptonContextMenu : Component
    {
        private ContextMenuStrip _Menu;

        public List<KryptonContextMenuItemBase> Items { get; } = new List<KryptonContextMenuItemBase>();

        /// <summary>Abre el menú en la posición del ratón.</summary>
        public void Show(object caller)
        {
            _Menu?.Dispose();
            _Menu = new ContextMenuStrip { ImageScalingSize = new Size(32, 32) };
            foreach (KryptonContextMenuItemBase item in Items) item.Añadir(_Menu.Items);
            _Menu.Show(Control.MousePosition);
        }
    }

    /// <summary>Grupo de elementos.</summary>
    public class KryptonContextMenuItems : KryptonContextMenuItemBase
    {
        public List<KryptonContextMenuItemBase> Items { get; } = new List<KryptonContextMenuItemBase>();

        internal override void Añadir(ToolStripItemCollection destino)
        {
            foreach (KryptonContextMenuItemBase item in Items) item.Añadir(destino);
        }
    }

    public class KryptonContextMenuHeading : KryptonContextMenuItemBase
    {
        public KryptonContextMenuHeading(string text) { Text = text; }

        public string Text { get; set; }

        internal override void Añadir(ToolStripItemCollection destino)
        {
            ToolStripLabel titulo = new ToolStripLabel(Text) { BackColor = Color.FromArgb(205, 222, 242), TextAlign = ContentAlignment.MiddleLeft };
            titulo.Font = new Font(titulo.Font, FontStyle.Bold);
            destino.Add(titulo);
        }
    }

    public class KryptonContextMenuSeparator : KryptonContextMenuItemBase
    {
        internal override void Añadir(ToolStripItemCollection destino)
        {
            destino.Add(new ToolStripSeparator());
        }
    }

    public class KryptonContextMenuItem : KryptonContextMenuItemBase
    {
        public KryptonContextMenuItem(string text) { Text = text; }

        public event EventHandler Click;

        public string Text { get; set; }
        public string ExtraText { get; set; }
        public Image Image { get; set; }
        /// <summary>
        /// ImageTransparentColor and the palette states are only stored, and Añadir never applies
        /// them. Krypton draws the item image with that colour made transparent.
        /// </summary>
        public Color ImageTransparentColor { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
        public PaletteEstado StateNormal { get; } = new PaletteEstado();
        public PaletteEstado StateDisabled { get; } = new PaletteEstado();

        internal override void Añadir(ToolStripItemCollection destino)
        {
            string texto = string.IsNullOrEmpty(ExtraText) ? Text : Text + "\n" + ExtraText;
            ToolStripMenuItem item = new ToolStripMenuItem(texto, Image) { Enabled = Enabled, TextAlign = ContentAlignment.MiddleLeft };
            item.Click += (s, e) => Click?.Invoke(this, e);
            destino.Add(item);
        }
    }
}
