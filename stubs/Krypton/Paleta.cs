// Stands in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): palette enums and the State*/GridStyles values, plain settable values with no effect.
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public enum PaletteMode { Global }
    public enum PaletteBackStyle { ControlClient, ControlAlternate, PanelClient, GridSheet }
    public enum PaletteBorderStyle { GridHeaderColumnCustom1 }
    public enum PaletteColorStyle { Solid, OneColor, TabLowProfile, TabHighProfile }
    public enum PaletteRelativeAlign { Inherit, Near, Center, Far }
    public enum InheritBool { Inherit, True, False }
    public enum HeaderStyle { Form, Custom2 }
    public enum LabelStyle { ToolTip }
    public enum DataGridViewStyle { List, Sheet, Custom1 }
    public enum GridStyle { List, Sheet, Custom1 }

    /// <summary>Fondo de un estado (Back).</summary>
    public class PaletteFondo
    {
        public Color Color1 { get; set; }
        public PaletteColorStyle ColorStyle { get; set; }
    }

    /// <summary>Texto de un contenido (LongText, ShortText).</summary>
    public class PaletteTexto
    {
        public Font Font { get; set; }
        public PaletteRelativeAlign TextH { get; set; }
        public PaletteRelativeAlign TextV { get; set; }
    }

    /// <summary>Contenido de un estado (Content, ItemTextStandard).</summary>
    public class PaletteContenido
    {
        public InheritBool MultiLine { get; set; }
        public PaletteRelativeAlign MultiLineH { get; set; }
        public PaletteRelativeAlign TextH { get; set; }
        public PaletteRelativeAlign TextV { get; set; }
        public Padding Padding { get; set; }
        public PaletteTexto LongText { get; } = new PaletteTexto();
        public PaletteTexto ShortText { get; } = new PaletteTexto();
    }

    /// <summary>Parte de un estado con fondo y contenido (DataCell, HeaderColumn, HeaderRow, HeaderPrimary).</summary>
    public class PaletteParte
    {
        public PaletteFondo Back { get; } = new PaletteFondo();
        public PaletteContenido Content { get; } = new PaletteContenido();
    }

    /// <summary>Estado de un control (StateCommon, StateSelected, StateNormal, StateDisabled): la unión de lo que se usa.</summary>
    public class PaletteEstado
    {
        public Color Color1 { get; set; }
        public PaletteBackStyle BackStyle { get; set; }
        public PaletteParte DataCell { get; } = new PaletteParte();
        public PaletteParte HeaderColumn { get; } = new PaletteParte();
        public PaletteParte HeaderRow { get; } = new PaletteParte();
        public PaletteParte HeaderPrimary { get; } = new PaletteParte();
        public PaletteContenido ItemTextStandard { get; } = new PaletteContenido();
    }

    /// <summary>Estilos de una rejilla (GridStyles).</summary>
    public class DataGridViewStyles
    {
        public DataGridViewStyle Style { get; set; }
        public PaletteBackStyle StyleBackground { get; set; }
        public GridStyle StyleColumn { get; set; }
        public GridStyle StyleDataCells { get; set; }
        public GridStyle StyleRow { get; set; }
    }
}
