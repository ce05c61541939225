// Stands in for the host's PGDialogoModal (PGNucleo): a modal window with a title, a subtitle, any control and the buttons of its mode.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PGNucleo
{
    public class PGDialogoModal : Form
    {
        /// <summary>AceptarCancelar: Aceptar y Cancelar; Siguiente: Siguiente y Cancelar; Todos: Atrás, Siguiente y Cancelar; Finalizar: Atrás, Finalizar y Cancelar.</summary>
        public enum TModo { AceptarCancelar, Siguiente, Todos, Finalizar }
        /// <summary>Finalizar es el botón Siguiente del modo Finalizar.</summary>
        public enum TBoton { Atras, Siguiente, Aceptar, Cancelar }
        public delegate bool Delegate_General(object sender);

        /// <summary>Al pulsar Aceptar; si algún manejador devuelve false el diálogo sigue abierto.</summary>
        public event Delegate_General OnAceptar;
        /// <summary>Al pulsar Siguiente o Finalizar; si algún manejador devuelve false el diálogo sigue abierto.</summary>
        public event Delegate_General OnSiguiente;

        public readonly Button BotonAtras, BotonSiguiente, BotonAceptar, BotonCancelar;
        readonly Label _Titulo, _Subtitulo;
        readonly Panel _Contenido = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };

        public TModo Modo { get; set; }
        /// <summary>El botón que cerró el diálogo (Cancelar si se cerró la ventana).</summary>
        public TBoton BotonPulsado { get; private set; } = TBoton.Cancelar;
        public Control Control { get; private set; }

        public PGDialogoModal()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;

            var cabecera = new Panel { Dock = DockStyle.Top, Height = 58, BackColor = Color.White };
            _Titulo = new Label { Name = "Titulo", Location = new Point(12, 8), AutoSize = true, Font = new Font(Control.DefaultFont.FontFamily, 11f, FontStyle.Bold) };
            _Subtitulo = new Label { Name = "Subtitulo", Location = new Point(24, 32), AutoEllipsis = true, Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };
            cabecera.Controls.Add(_Titulo);
            cabecera.Controls.Add(_Subtitulo);

            var pie = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            BotonCancelar = CrearBoton(pie, "BotonCancelar", "Cancelar", TBoton.Cancelar);
            BotonAceptar = CrearBoton(pie, "BotonAceptar", "Aceptar", TBoton.Aceptar);
            BotonSiguiente = CrearBoton(pie, "BotonSiguiente", "Siguiente >", TBoton.Siguiente);
            BotonAtras = CrearBoton(pie, "BotonAtras", "< Atrás", TBoton.Atras);
            CancelButton = BotonCancelar;

            Controls.Add(_Contenido);
            Controls.Add(pie);
            Controls.Add(cabecera);
        }

        Button CrearBoton(Control pie, string nombre, string texto, TBoton boton)
        {
            var b = new Button { Name = nombre, Text = texto, Width = 90 };
            b.Click += (s, e) => PulsarBoton(boton);
            pie.Controls.Add(b);
            return b;
        }

        public bool Mostrar(string titulo, string subtitulo, Control control, TModo modo)
        {
            Modo = modo;
            return Mostrar(titulo, subtitulo, control);
        }

        /// <summary>
        /// Muestra el control (un formulario también) con los botones de Modo y espera a que se cierre.
        /// Devuelve cierto si se cerró con Aceptar, Siguiente o Finalizar.
        /// </summary>
        public bool Mostrar(string titulo, string subtitulo, Control control)
        {
            Control = control;
            Text = _Titulo.Text = titulo;
            _Subtitulo.Text = subtitulo;
            BotonAtras.Visible = Modo == TModo.Todos || Modo == TModo.Finalizar;
            BotonSiguiente.Visible = Modo != TModo.AceptarCancelar;
            BotonSiguiente.Text = Modo == TModo.Finalizar ? "Finalizar" : "Siguiente >";
            BotonAceptar.Visible = Modo == TModo.AceptarCancelar;

            int alto = control is GestorClase ? Math.Max(control.Height, ((GestorClase)control).AlturaContenido) : control.Height;
            ClientSize = new Size(Math.Max(control.Width + 16, 420), Math.Min(alto, 640) + 16 + 58 + 40);
            _Subtitulo.Width = ClientSize.Width - 36;
            if (control is Form)
            {
                ((Form)control).TopLevel = false;
                ((Form)control).FormBorderStyle = FormBorderStyle.None;
            }
            control.Dock = DockStyle.Fill;
            _Contenido.Controls.Add(control);
            control.Visible = true;

            BotonPulsado = TBoton.Cancelar;
            ShowDialog();
            // El control sigue siendo de quien lo creó: no se libera con el diálogo.
            _Contenido.Controls.Remove(control);
            return BotonPulsado == TBoton.Aceptar || BotonPulsado == TBoton.Siguiente;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Un formulario mostrado dentro queda entre los que la ventana modal desactiva al abrirse.
            Control.Enabled = true;
        }

        /// <summary>Hace lo que el botón: Aceptar y Siguiente preguntan antes a OnAceptar / OnSiguiente.</summary>
        public void PulsarBoton(TBoton boton)
        {
            if (boton == TBoton.Aceptar && !Lanzar(OnAceptar)) return;
            if (boton == TBoton.Siguiente && !Lanzar(OnSiguiente)) return;
            BotonPulsado = boton;
            DialogResult = boton == TBoton.Cancelar ? DialogResult.Cancel : DialogResult.OK;
        }

        bool Lanzar(Delegate_General evento)
        {
            return evento == null || evento.GetInvocationList().Cast<Delegate_General>().All(d => d(this));
        }
    }
}
