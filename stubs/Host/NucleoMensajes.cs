// Stand-in for the host's PGMessageBox: a small modal form of its own (name "PGMessageBox", buttons "Aceptar" or
// "Si"/"No"), so that a test can find the open box and press its button.
using System.Drawing;
using System.Windows.Forms;

namespace PGNucleo
{
    public static class PGMessageBox
    {
        public static void Avisar(string mensaje, string titulo = "") { Mostrar(mensaje, titulo, SystemIcons.Warning, false); }
        public static void Informar(string mensaje, string titulo) { Mostrar(mensaje, titulo, SystemIcons.Information, false); }
        public static void Error(string mensaje, string titulo) { Mostrar(mensaje, titulo, SystemIcons.Error, false); }
        public static bool Preguntar(string mensaje, string titulo) { return Mostrar(mensaje, titulo, SystemIcons.Question, true); }

        static bool Mostrar(string mensaje, string titulo, Icon icono, bool pregunta)
        {
            using (Form f = new Form())
            {
                f.Name = "PGMessageBox";
                f.Text = titulo;
                f.FormBorderStyle = FormBorderStyle.FixedDialog;
                f.StartPosition = FormStartPosition.CenterScreen;
                f.MinimizeBox = f.MaximizeBox = f.ShowInTaskbar = false;
                f.ClientSize = new Size(420, 150);

                FlowLayoutPanel botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
                if (pregunta)
                {
                    botones.Controls.Add(new Button { Name = "No", Text = "No", DialogResult = DialogResult.No });
                    botones.Controls.Add(new Button { Name = "Si", Text = "Sí", DialogResult = DialogResult.Yes });
                }
                else
                    botones.Controls.Add(new Button { Name = "Aceptar", Text = "Aceptar", DialogResult = DialogResult.OK });
                f.AcceptButton = (Button)botones.Controls[botones.Controls.Count - 1];
                f.CancelButton = (Button)botones.Controls[0];

                Label texto = new Label { Name = "Mensaje", Text = mensaje, Dock = DockStyle.Fill, Padding = new Padding(10), AutoEllipsis = true };
                PictureBox imagen = new PictureBox { Image = icono.ToBitmap(), Dock = DockStyle.Left, Width = 52, SizeMode = PictureBoxSizeMode.CenterImage };
                f.Controls.Add(texto);
                f.Controls.Add(imagen);
                f.Controls.Add(botones);
                return f.ShowDialog() == DialogResult.Yes;
            }
        }
    }
}
