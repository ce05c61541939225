// Example start: does the host application's part -- sets the culture and opens the host stand-in's
// main window with this module. Needs MariaDB with BD/Esquema.sql loaded (see README.md).
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Ejemplo
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-ES");
            Application.EnableVisualStyles();
            Application.Run(new PGNucleo.PGFContenedorCliente.PGFContenedorCliente(new Modulo_GestionPlazas.Modulo_GestionPlazas()));
        }
    }
}
