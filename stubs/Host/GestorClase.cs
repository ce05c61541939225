// Stands in for the host's GestorClase (PGNucleo): a panel with a label and a control for each field of its Configuracion.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace PGNucleo
{
    public partial class GestorClase : UserControl, ISupportInitialize
    {
        public delegate void Delegate_ValorCambiado(object sender, Campo campo, EventArgs e);
        public delegate void Delegate_ValidarCampo(object sender, Campo campo, CancelEventArgs e);
        public delegate void Delegate_BotonClick(object sender, CampoBoton campo, EventArgs e);

        /// <summary>Salta cada vez que cambia el valor del control de un campo.</summary>
        public event Delegate_ValorCambiado ValorCambiado;
        /// <summary>Salta en ValidarCampos por cada campo visible (no rótulo) que ha pasado la comprobación de obligatorio.</summary>
        public event Delegate_ValidarCampo ValidarCampo;
        public event Delegate_BotonClick BotonClick;

        readonly Label _Cabecera = new Label { AutoEllipsis = true, Font = new Font(Control.DefaultFont.FontFamily, 10f, FontStyle.Bold), Visible = false };
        internal readonly ToolTip Ayuda = new ToolTip();
        internal readonly ErrorProvider Errores = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        bool _Suspendido, _MostrarCabecera, _SoloLectura;
        string _TextoCabecera;

        public GestorClase()
        {
            Configuracion = new ListaCampos(this);
            AutoScroll = true;
            Size = new Size(400, 300);
            Controls.Add(_Cabecera);
        }

        /// <summary>Los campos, en el orden en que se muestran.</summary>
        public ListaCampos Configuracion { get; }
        public OrigenDatos_Objeto OrigenDatos { get; set; }
        public Image ImagenCabecera { get; set; }
        public bool MostrarColumnaChecks { get; set; }
        public int SeparacionCabecera { get; set; } = 13;
        public int SeparacionVertical { get; set; } = 3;
        /// <summary>Alto que ocupan la cabecera y los campos visibles.</summary>
        internal int AlturaContenido { get; private set; }

        public bool MostrarCabecera { get { return _MostrarCabecera; } set { _MostrarCabecera = value; Reorganizar(); } }
        public string TextoCabecera { get { return _TextoCabecera; } set { _TextoCabecera = value; _Cabecera.Text = value; } }

        public bool SoloLectura
        {
            get { return _SoloLectura; }
            set { _SoloLectura = value; foreach (var c in Configuracion) c.AplicarSoloLectura(); }
        }

        /// <summary>Mientras es cierto no se recolocan los campos.</summary>
        public bool SuspenderRepintado
        {
            get { return _Suspendido; }
            set { _Suspendido = value; Reorganizar(); }
        }

        public Campo this[string nombre] { get { return Configuracion.FirstOrDefault(c => c.Nombre == nombre); } }
        public Campo this[int indice] { get { return Configuracion[indice]; } }

        public void BeginInit() { _Suspendido = true; }
        public void EndInit() { SuspenderRepintado = false; }

        /// <summary>
        /// Marca el error de cada campo visible obligatorio y vacío, y lanza ValidarCampo por los demás.
        /// </summary>
        public bool ValidarCampos()
        {
            bool correcto = true;
            foreach (var c in Configuracion) c.Error = null;
            foreach (var c in Configuracion.Where(x => x.Visible && x.ControlValor != null).ToList())
            {
                if (c.Obligatorio && c.EstaVacio)
                {
                    c.Error = "Este campo es obligatorio.";
                    correcto = false;
                    continue;
                }
                var e = new CancelEventArgs();
                ValidarCampo?.Invoke(this, c, e);
                if (e.Cancel) correcto = false;
            }
            return correcto;
        }

        /// <summary>Copia las propiedades del objeto origen a los campos EnOrigenDatos del mismo nombre.</summary>
        public void EscribirDatosEnControles()
        {
            object objeto = OrigenDatos?.Objeto;
            if (objeto == null) return;
            foreach (var c in Configuracion.Where(x => x.EnOrigenDatos && x.Nombre != null).ToList())
            {
                var p = objeto.GetType().GetProperty(c.Nombre);
                if (p != null && p.CanRead) c.Valor = p.GetValue(objeto, null);
            }
        }

        /// <summary>Copia los campos EnOrigenDatos a las propiedades del objeto origen, convirtiendo los números.</summary>
        public void LeerDatosDeControles()
        {
            object objeto = OrigenDatos?.Objeto;
            if (objeto == null) return;
            foreach (var c in Configuracion.Where(x => x.EnOrigenDatos && x.Nombre != null).ToList())
            {
                var p = objeto.GetType().GetProperty(c.Nombre);
                if (p == null || !p.CanWrite) continue;
                object valor = Convertir(c.Valor, p.PropertyType);
                // Un campo vacío no cabe en una propiedad que no admite nulos: se deja como está.
                if (valor == null && p.PropertyType.IsValueType && Nullable.GetUnderlyingType(p.PropertyType) == null) continue;
                if (Equals(p.GetValue(objeto, null), valor)) continue;
                // Una clave ajena cuya entidad ya está puesta no se cambia por su ID: la entidad la pone el formulario.
                try { p.SetValue(objeto, valor, null); }
                catch (TargetInvocationException ex) when (ex.InnerException is System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException) { }
            }
        }

        /// <summary>Crea un campo EnOrigenDatos por cada propiedad pública escribible de texto, número, lógica o fecha de la clase origen.</summary>
        public void RegenerarConfiguracionDefecto()
        {
            Type clase = OrigenDatos?.ClaseOrigen ?? OrigenDatos?.Objeto?.GetType();
            if (clase == null) return;
            Configuracion.Clear();
            foreach (var p in clase.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanWrite || p.GetIndexParameters().Length > 0) continue;
                Type tipo = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                Campo c = tipo == typeof(string) ? new CampoTexto()
                    : tipo == typeof(bool) ? new CampoCheck()
                    : tipo == typeof(DateTime) ? new CampoFecha()
                    : EsNumero(tipo) ? (Campo)new CampoNumero() : null;
                if (c == null) continue;
                c.Nombre = p.Name;
                c.Etiqueta = p.Name;
                c.EnOrigenDatos = true;
                Configuracion.Add(c);
            }
        }

        public void VaciarCampos()
        {
            foreach (var c in Configuracion) c.Valor = null;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Reorganizar();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { Ayuda.Dispose(); Errores.Dispose(); }
            base.Dispose(disposing);
        }

        internal void Enganchar(Campo c)
        {
            c.Gestor = this;
            Controls.Add(c.Etiq);
            if (c.ControlValor != null) Controls.Add(c.ControlValor);
            PonerAyuda(c);
            c.AplicarSoloLectura();
            Reorganizar();
        }

        internal void Desenganchar(Campo c)
        {
            Controls.Remove(c.Etiq);
            if (c.ControlValor != null) Controls.Remove(c.ControlValor);
            c.Gestor = null;
            Reorganizar();
        }

        internal void PonerAyuda(Campo c)
        {
            Ayuda.SetToolTip(c.Etiq, c.TextoAyuda);
            if (c.ControlValor != null) Ayuda.SetToolTip(c.ControlValor, c.TextoAyuda);
        }

        internal void AlCambiarValor(Campo c) { ValorCambiado?.Invoke(this, c, EventArgs.Empty); }
        internal void AlPulsarBoton(CampoBoton c) { BotonClick?.Invoke(this, c, EventArgs.Empty); }

        /// <summary>
        /// Coloca de arriba abajo la cabecera y los campos visibles: etiqueta a la izquierda, control a la derecha.
        /// </summary>
        internal void Reorganizar()
        {
            if (_Suspendido) return;
            SuspendLayout();
            int x = 6, y = 6 + AutoScrollPosition.Y, ancho = ClientSize.Width - 12;
            _Cabecera.Visible = MostrarCabecera;
            if (MostrarCabecera)
            {
                _Cabecera.SetBounds(x, y, ancho, 22);
                y += 22 + SeparacionCabecera;
            }
            int anchoEtiqueta = Math.Min(ancho * 45 / 100, Configuracion.Where(c => c.Visible && c.ControlValor != null)
                .Select(c => TextRenderer.MeasureText(c.Etiqueta ?? "", c.Etiq.Font).Width + 8).DefaultIfEmpty(80).Max());
            foreach (var c in Configuracion)
            {
                c.Etiq.Visible = c.Visible;
                if (c.ControlValor != null) c.ControlValor.Visible = c.Visible;
                if (!c.Visible) continue;
                if (c.ControlValor == null)
                {
                    c.Etiq.SetBounds(x, y + 4, ancho, 20);
                    y += 24 + c.SeparacionVertical + SeparacionVertical;
                    continue;
                }
                int alto = c.AlturaControl;
                c.Etiq.SetBounds(x, y + 3, anchoEtiqueta, 18);
                // A la derecha queda sitio para el icono de error.
                c.ControlValor.SetBounds(x + anchoEtiqueta + 4, y, ancho - anchoEtiqueta - 24, alto);
                y += Math.Max(alto, 20) + c.SeparacionVertical + SeparacionVertical;
            }
            AlturaContenido = y - AutoScrollPosition.Y + 6;
            ResumeLayout();
        }

        static bool EsNumero(Type tipo)
        {
            var codigo = Type.GetTypeCode(tipo);
            return !tipo.IsEnum && codigo >= TypeCode.SByte && codigo <= TypeCode.Decimal;
        }

        static object Convertir(object valor, Type tipo)
        {
            if (valor == null) return null;
            tipo = Nullable.GetUnderlyingType(tipo) ?? tipo;
            if (tipo.IsInstanceOfType(valor)) return valor;
            return Convert.ChangeType(valor, tipo, CultureInfo.CurrentCulture);
        }

        /// <summary>Igualdad de valores de campo: los números se comparan por su valor aunque sean de distinto tipo.</summary>
        internal static bool Iguales(object a, object b)
        {
            if (Equals(a, b)) return true;
            return a != null && b != null && EsNumero(a.GetType()) && EsNumero(b.GetType()) && Convert.ToDecimal(a) == Convert.ToDecimal(b);
        }

        /// <summary>Cadena de formato de fecha de cada PGFormatoFecha.</summary>
        internal static string CadenaFormato(PGFormatoFecha formato)
        {
            switch (formato)
            {
                case PGFormatoFecha.FechaLarga: return "ddd dd/MM/yyyy";
                case PGFormatoFecha.FechaLargaHora: return "dd/MM/yyyy HH'h'";
                case PGFormatoFecha.FechaLargaHoraMinuto: return "dd/MM/yy HH:mm";
                case PGFormatoFecha.Hora:
                case PGFormatoFecha.HoraMinutos:
                case PGFormatoFecha.dtpHora: return "HH:mm";
                case PGFormatoFecha.Mes:
                case PGFormatoFecha.AnoMes: return "MMMM yyyy";
                default: return "dd/MM/yyyy";
            }
        }

        public class ListaCampos : Collection<Campo>
        {
            readonly GestorClase _Gestor;
            internal ListaCampos(GestorClase gestor) { _Gestor = gestor; }

            protected override void InsertItem(int index, Campo item)
            {
                base.InsertItem(index, item);
                _Gestor.Enganchar(item);
            }

            protected override void RemoveItem(int index)
            {
                var c = this[index];
                base.RemoveItem(index);
                _Gestor.Desenganchar(c);
            }

            protected override void ClearItems()
            {
                var campos = this.ToList();
                base.ClearItems();
                foreach (var c in campos) _Gestor.Desenganchar(c);
            }
        }

        /// <summary>Objeto cuyas propiedades leen y escriben los campos EnOrigenDatos.</summary>
        public class OrigenDatos_Objeto
        {
            public OrigenDatos_Objeto() { }
            public OrigenDatos_Objeto(object objeto) { Objeto = objeto; ClaseOrigen = objeto?.GetType(); }
            public OrigenDatos_Objeto(Type claseOrigen, object objeto) { ClaseOrigen = claseOrigen; Objeto = objeto; }

            public Type ClaseOrigen { get; set; }
            public object Objeto { get; set; }

            /// <summary>Nombre de la clase con su ensamblado, p. ej. "BD.PLA_Plaza,BD".</summary>
            public string ClaseOrigenString
            {
                get { return ClaseOrigen?.AssemblyQualifiedName; }
                set { ClaseOrigen = value == null ? null : Type.GetType(value); }
            }
        }
    }
}
