// Stand-in for the host's image resources (PGNucleo.Properties.Resources, PAComun.Properties.Resources): each image
// the module names is a blank placeholder bitmap made in code.
using System.Drawing;

namespace PGNucleo.Properties
{
    public static class Resources
    {
        internal static Bitmap ImagenEnBlanco()
        {
            Bitmap b = new Bitmap(32, 32);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.Gainsboro);
                g.DrawRectangle(Pens.Gray, 0, 0, 31, 31);
            }
            return b;
        }

        public static Bitmap AsignarPlazaCliente { get { return ImagenEnBlanco(); } }
        public static Bitmap Cancelar { get { return ImagenEnBlanco(); } }
        public static Bitmap Editar { get { return ImagenEnBlanco(); } }
        public static Bitmap Historico { get { return ImagenEnBlanco(); } }
        public static Bitmap Lupa { get { return ImagenEnBlanco(); } }
    }
}

namespace PAComun.Properties
{
    public static class Resources
    {
        public static Bitmap Apartado_Cliente { get { return PGNucleo.Properties.Resources.ImagenEnBlanco(); } }
        public static Bitmap Apartado_PlanningPlazas { get { return PGNucleo.Properties.Resources.ImagenEnBlanco(); } }
        public static Bitmap ModoVisualizacion_Planning { get { return PGNucleo.Properties.Resources.ImagenEnBlanco(); } }
        public static Bitmap Plaza { get { return PGNucleo.Properties.Resources.ImagenEnBlanco(); } }
        public static Bitmap ServicioPlazas { get { return PGNucleo.Properties.Resources.ImagenEnBlanco(); } }
        public static Bitmap Zona_Cama { get { return PGNucleo.Properties.Resources.ImagenEnBlanco(); } }
    }
}
