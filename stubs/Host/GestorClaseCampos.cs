// Stands in for the host's GestorClase field kinds (PGNucleo.GestorClase.Campo*): each field owns a label and a real control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace PGNucleo
{
    public partial class GestorClase
    {
        public abstract class Campo
        {
            internal GestorClase Gestor;
            internal readonly Label Etiq = new Label { AutoEllipsis = true };
            string _Etiqueta, _TextoAyuda, _Error;
            bool _Visible = true, _SoloLectura, _Obligatorio;
            object _ValorInicial;

            /// <summary>Control que muestra y edita el valor; null en los rótulos.</summary>
            public Control ControlValor { get; protected set; }
            public string Nombre { get; set; }
            public bool EnOrigenDatos { get; set; }
            public int SeparacionVertical { get; set; } = 3;
            public object Tag { get; set; }
            /// <summary>Alto del control (textos de varias líneas y etiquetas); 0 deja el suyo.</summary>
            public int Altura { get; set; }
            public abstract object Valor { get; set; }

            public string Etiqueta { get { return _Etiqueta; } set { _Etiqueta = value; Etiq.Text = value; Gestor?.Reorganizar(); } }
            public string TextoAyuda { get { return _TextoAyuda; } set { _TextoAyuda = value; Gestor?.PonerAyuda(this); } }
            public bool Visible { get { return _Visible; } set { _Visible = value; Gestor?.Reorganizar(); } }
            public bool SoloLectura { get { return _SoloLectura; } set { _SoloLectura = value; AplicarSoloLectura(); } }
            public object ValorInicial { get { return _ValorInicial; } set { _ValorInicial = value; Valor = value; } }

            /// <summary>Los obligatorios llevan la etiqueta en negrita.</summary>
            public bool Obligatorio
            {
                get { return _Obligatorio; }
                set { _Obligatorio = value; Etiq.Font = new Font(Control.DefaultFont, value ? FontStyle.Bold : FontStyle.Regular); }
            }

            /// <summary>Texto de error: etiqueta en rojo y el icono de error junto al control.</summary>
            public string Error
            {
                get { return _Error; }
                set
                {
                    _Error = value;
                    Etiq.ForeColor = string.IsNullOrEmpty(value) ? SystemColors.ControlText : Color.Red;
                    Gestor?.Errores.SetError(ControlValor ?? Etiq, value ?? "");
                }
            }

            internal virtual bool EstaVacio { get { return Valor == null; } }
            internal virtual int AlturaControl { get { return Altura > 0 ? Altura : ControlValor.Height; } }

            internal void AplicarSoloLectura()
            {
                if (ControlValor != null) AplicarSoloLectura(_SoloLectura || (Gestor?.SoloLectura ?? false));
            }

            protected virtual void AplicarSoloLectura(bool si) { ControlValor.Enabled = !si; }
            protected void Cambiado() { Gestor?.AlCambiarValor(this); }
        }

        public class CampoTexto : Campo
        {
            readonly TextBox _Caja = new TextBox();

            public CampoTexto()
            {
                ControlValor = _Caja;
                _Caja.TextChanged += (s, e) => Cambiado();
            }

            public bool MultiLinea
            {
                get { return _Caja.Multiline; }
                set { _Caja.Multiline = value; _Caja.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None; Gestor?.Reorganizar(); }
            }
            public int Tamano { get { return _Caja.MaxLength; } set { _Caja.MaxLength = value; } }
            public char SeparadorMAC { get; set; } = ':';

            /// <summary>El texto; null si está vacío.</summary>
            public override object Valor
            {
                get { return _Caja.Text.Length == 0 ? null : _Caja.Text; }
                set { _Caja.Text = value?.ToString() ?? ""; }
            }

            internal override int AlturaControl { get { return MultiLinea && Altura > 0 ? Altura : _Caja.PreferredHeight; } }
            protected override void AplicarSoloLectura(bool si) { _Caja.ReadOnly = si; }
        }

        public class CampoNumero : Campo
        {
            readonly TextBox _Caja = new TextBox { TextAlign = HorizontalAlignment.Right };

            public CampoNumero()
            {
                ControlValor = _Caja;
                _Caja.TextChanged += (s, e) => Cambiado();
                _Caja.KeyPress += (s, e) =>
                {
                    char k = e.KeyChar;
                    if (!char.IsControl(k) && !char.IsDigit(k) && !(PermitirNegativos && k == '-') && !(PermitirDecimales && (k == ',' || k == '.')))
                        e.Handled = true;
                };
            }

            public bool PermitirDecimales { get; set; } = true;
            public bool PermitirNegativos { get; set; } = true;
            public decimal? Maximo { get; set; }
            public decimal? Minimo { get; set; }
            public char SeparadorMAC { get; set; } = ':';
            public int Tamano { get { return _Caja.MaxLength; } set { _Caja.MaxLength = value; } }

            /// <summary>El número escrito como decimal; null si está vacío o no es un número.</summary>
            public override object Valor
            {
                get
                {
                    string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    decimal d;
                    return decimal.TryParse(_Caja.Text.Replace(",", sep).Replace(".", sep), NumberStyles.Number & ~NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d) ? (object)d : null;
                }
                set { _Caja.Text = Convert.ToString(value, CultureInfo.CurrentCulture); }
            }

            internal override int AlturaControl { get { return _Caja.PreferredHeight; } }
            protected override void AplicarSoloLectura(bool si) { _Caja.ReadOnly = si; }
        }

        public class CampoCheck : Campo
        {
            readonly CheckBox _Check = new CheckBox();

            public CampoCheck()
            {
                ControlValor = _Check;
                _Check.CheckedChanged += (s, e) => Cambiado();
            }

            public override object Valor
            {
                get { return _Check.Checked; }
                set { _Check.Checked = value is bool && (bool)value; }
            }
        }

        /// <summary>Elemento de un origen de datos de combo, con el texto de su DisplayMember.</summary>
        class Elemento
        {
            public object Objeto;
            public string Texto;
            public override string ToString() { return Texto; }
        }

        /// <summary>El miembro de un elemento de combo; sin miembro, el propio elemento.</summary>
        static object LeerMiembro(object elemento, string miembro)
        {
            if (string.IsNullOrEmpty(miembro) || elemento == null) return elemento;
            if (elemento is DataRowView) return ((DataRowView)elemento)[miembro];
            return elemento.GetType().GetProperty(miembro).GetValue(elemento, null);
        }

        static IEnumerable<Elemento> Elementos(IEnumerable lista, string displayMember)
        {
            return lista == null ? Enumerable.Empty<Elemento>() : lista.Cast<object>().Select(o => new Elemento { Objeto = o, Texto = Convert.ToString(LeerMiembro(o, displayMember)) }).ToList();
        }

        /// <summary>Campo que elige entre los elementos de un origen de datos: el combo y la lista de marcas.</summary>
        public abstract class CampoLista : Campo
        {
            protected void Iniciar(string etiqueta, string nombre, string textoAyuda, IEnumerable lista, string displayMember, string valueMember, bool enOrigenDatos)
            {
                Etiqueta = etiqueta;
                Nombre = nombre;
                TextoAyuda = textoAyuda;
                EnOrigenDatos = enOrigenDatos;
                SetDataSource(lista, displayMember, valueMember);
            }

            public string DisplayMember { get; set; }
            /// <summary>Propiedad de cada elemento que da el valor; vacía, el valor es el elemento.</summary>
            public string ValueMember { get; set; }

            public void SetDataSource(IEnumerable lista, string displayMember, string valueMember)
            {
                DisplayMember = displayMember;
                ValueMember = valueMember;
                Rellenar(Elementos(lista, displayMember).ToArray());
            }

            /// <summary>Pone los elementos en el control.</summary>
            protected abstract void Rellenar(object[] elementos);
        }

        public class CampoCombo : CampoLista
        {
            readonly ComboBox _Combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

            public CampoCombo()
            {
                ControlValor = _Combo;
                _Combo.SelectedIndexChanged += (s, e) => Cambiado();
            }

            public CampoCombo(string etiqueta, string nombre, string textoAyuda, IEnumerable lista, string displayMember, string valueMember, bool enOrigenDatos) : this()
            {
                Iniciar(etiqueta, nombre, textoAyuda, lista, displayMember, valueMember, enOrigenDatos);
            }

            protected override void Rellenar(object[] elementos)
            {
                _Combo.Items.Clear();
                _Combo.Items.AddRange(elementos);
            }

            /// <summary>El valor del elemento elegido; null sin elección. Al escribir se elige el primer elemento de ese valor.</summary>
            public override object Valor
            {
                get { var e = _Combo.SelectedItem as Elemento; return e == null ? null : LeerMiembro(e.Objeto, ValueMember); }
                set
                {
                    _Combo.SelectedIndex = value == null ? -1
                        : _Combo.Items.Cast<Elemento>().ToList().FindIndex(e => Iguales(LeerMiembro(e.Objeto, ValueMember), value));
                }
            }
        }

        public class CampoComboCheck : CampoLista
        {
            readonly CheckedListBox _Lista = new CheckedListBox { CheckOnClick = true, IntegralHeight = false };

            public CampoComboCheck()
            {
                ControlValor = _Lista;
                // ItemCheck llega antes del cambio: se avisa después.
                _Lista.ItemCheck += (s, e) => { if (_Lista.IsHandleCreated) _Lista.BeginInvoke((Action)Cambiado); };
            }

            public CampoComboCheck(string etiqueta, string nombre, string textoAyuda, IEnumerable lista, string displayMember, string valueMember, bool enOrigenDatos) : this()
            {
                Iniciar(etiqueta, nombre, textoAyuda, lista, displayMember, valueMember, enOrigenDatos);
            }

            protected override void Rellenar(object[] elementos)
            {
                _Lista.Items.Clear();
                _Lista.Items.AddRange(elementos);
                Gestor?.Reorganizar();
            }

            /// <summary>Los valores de los elementos marcados; al escribir se marcan los de esos valores.</summary>
            public List<object> Valores
            {
                get { return _Lista.CheckedItems.Cast<Elemento>().Select(e => LeerMiembro(e.Objeto, ValueMember)).ToList(); }
                set
                {
                    for (int i = 0; i < _Lista.Items.Count; i++)
                    {
                        object v = LeerMiembro(((Elemento)_Lista.Items[i]).Objeto, ValueMember);
                        _Lista.SetItemChecked(i, value != null && value.Any(x => Iguales(x, v)));
                    }
                }
            }

            public override object Valor
            {
                get { return Valores; }
                set { Valores = (value as IEnumerable)?.Cast<object>().ToList(); }
            }

            internal override bool EstaVacio { get { return Valores.Count == 0; } }
            internal override int AlturaControl { get { return Math.Max(1, _Lista.Items.Count) * _Lista.ItemHeight + 6; } }
        }

        static void Formatear(DateTimePicker fecha, PGFormatoFecha formato)
        {
            fecha.Format = DateTimePickerFormat.Custom;
            fecha.CustomFormat = CadenaFormato(formato);
            fecha.ShowUpDown = CadenaFormato(formato) == "HH:mm";
        }

        static DateTime? LeerFecha(DateTimePicker fecha)
        {
            return fecha.ShowCheckBox && !fecha.Checked ? (DateTime?)null : fecha.Value;
        }

        /// <summary>Una fecha nula desmarca la casilla del control (si la muestra, vale null; si no, se queda la fecha que tenía).</summary>
        static void PonerFecha(DateTimePicker fecha, DateTime? valor)
        {
            if (valor == null) { if (fecha.ShowCheckBox) fecha.Checked = false; return; }
            fecha.Value = valor.Value < DateTimePicker.MinimumDateTime ? DateTime.Today : valor.Value;
            fecha.Checked = true;
        }

        public class CampoFecha : Campo
        {
            readonly DateTimePicker _Fecha = new DateTimePicker();
            PGFormatoFecha _Formato;

            public CampoFecha()
            {
                ControlValor = _Fecha;
                FormatoDateTime = PGFormatoFecha.FechaCorta;
                _Fecha.ValueChanged += (s, e) => Cambiado();
            }

            public PGFormatoFecha FormatoDateTime { get { return _Formato; } set { _Formato = value; Formatear(_Fecha, value); } }

            /// <summary>La fecha (DateTime) del control.</summary>
            public override object Valor
            {
                get { return LeerFecha(_Fecha); }
                set { PonerFecha(_Fecha, value as DateTime?); }
            }
        }

        public class CampoRangoFecha : Campo
        {
            readonly DateTimePicker _Desde = new DateTimePicker(), _Hasta = new DateTimePicker();
            readonly Panel _Panel = new Panel();
            PGFormatoFecha _Formato;
            bool _EnColumna = true;

            public CampoRangoFecha()
            {
                ControlValor = _Panel;
                _Panel.Controls.Add(_Desde);
                _Panel.Controls.Add(_Hasta);
                _Panel.Resize += (s, e) => Colocar();
                FormatoDateTime = PGFormatoFecha.FechaCorta;
                _Desde.ValueChanged += (s, e) => Cambiado();
                _Hasta.ValueChanged += (s, e) => Cambiado();
            }

            public CampoRangoFecha(string etiqueta, string nombre, string textoAyuda, bool enOrigenDatos) : this()
            {
                Etiqueta = etiqueta;
                Nombre = nombre;
                TextoAyuda = textoAyuda;
                EnOrigenDatos = enOrigenDatos;
            }

            public PGFormatoFecha FormatoDateTime
            {
                get { return _Formato; }
                set { _Formato = value; Formatear(_Desde, value); Formatear(_Hasta, value); }
            }
            /// <summary>Casilla en el extremo inicial: desmarcada, el rango no tiene inicio.</summary>
            public bool MostrarCheckDesde { get { return _Desde.ShowCheckBox; } set { _Desde.ShowCheckBox = value; } }
            /// <summary>Casilla en el extremo final: desmarcada, el rango queda abierto.</summary>
            public bool MostrarCheckHasta { get { return _Hasta.ShowCheckBox; } set { _Hasta.ShowCheckBox = value; } }
            public bool MostrarCheck { get { return MostrarCheckDesde || MostrarCheckHasta; } set { MostrarCheckDesde = MostrarCheckHasta = value; } }
            /// <summary>Cierto: desde y hasta uno debajo del otro; falso: uno al lado del otro.</summary>
            public bool EnColumna { get { return _EnColumna; } set { _EnColumna = value; Colocar(); Gestor?.Reorganizar(); } }

            /// <summary>Un PGRangoFecha con las dos fechas (null en un extremo desmarcado).</summary>
            public override object Valor
            {
                get { return new PGRangoFecha(LeerFecha(_Desde), LeerFecha(_Hasta)); }
                set
                {
                    var rango = value as PGRangoFecha;
                    PonerFecha(_Desde, rango?.Desde);
                    PonerFecha(_Hasta, rango?.Hasta);
                }
            }

            internal override bool EstaVacio { get { return LeerFecha(_Desde) == null && LeerFecha(_Hasta) == null; } }
            internal override int AlturaControl { get { return EnColumna ? _Desde.Height * 2 + 3 : _Desde.Height; } }

            void Colocar()
            {
                int w = _Panel.Width, h = _Desde.Height;
                if (EnColumna)
                {
                    _Desde.SetBounds(0, 0, w, h);
                    _Hasta.SetBounds(0, h + 3, w, h);
                }
                else
                {
                    _Desde.SetBounds(0, 0, (w - 4) / 2, h);
                    _Hasta.SetBounds((w - 4) / 2 + 4, 0, w - (w - 4) / 2 - 4, h);
                }
            }
        }

        public class CampoBoton : Campo
        {
            public delegate void BotonPulsado_Delegate(object sender, CampoBoton campo, EventArgs e);
            /// <summary>Al pulsar el botón (también salta BotonClick del gestor).</summary>
            public event BotonPulsado_Delegate Click;

            readonly Button _Boton = new Button();
            object _Valor;

            public CampoBoton()
            {
                ControlValor = _Boton;
                _Boton.Click += (s, e) => Pulsar();
            }

            public CampoBoton(string etiqueta) : this() { Etiqueta = etiqueta; }

            public string TextoBoton { get { return _Boton.Text; } set { _Boton.Text = value; } }

            /// <summary>Valor que lleva el campo (no se muestra; lo pone quien atiende el clic).</summary>
            public override object Valor { get { return _Valor; } set { _Valor = value; Cambiado(); } }

            public void Pulsar()
            {
                Click?.Invoke(Gestor, this, EventArgs.Empty);
                Gestor?.AlPulsarBoton(this);
            }
        }

        /// <summary>Título de sección que ocupa todo el ancho; no tiene valor.</summary>
        public class CampoRotulo : Campo
        {
            public CampoRotulo() { Etiq.Font = new Font(Control.DefaultFont, FontStyle.Bold | FontStyle.Underline); }
            public CampoRotulo(string titulo) : this() { Etiqueta = titulo; }

            public override object Valor { get { return null; } set { } }
        }

        /// <summary>Etiqueta con el valor como texto, sin edición.</summary>
        public class CampoEtiqueta : Campo
        {
            readonly Label _Texto = new Label { AutoEllipsis = true };
            object _Valor;
            bool _MostrarCampoValor = true;

            public CampoEtiqueta() { ControlValor = _Texto; _Texto.Height = 18; }

            public bool MostrarCampoValor { get { return _MostrarCampoValor; } set { _MostrarCampoValor = value; Valor = _Valor; } }

            public override object Valor
            {
                get { return _Valor; }
                set { _Valor = value; _Texto.Text = MostrarCampoValor ? Convert.ToString(value) : ""; Cambiado(); }
            }

            protected override void AplicarSoloLectura(bool si) { }
        }
    }
}
