/*
 * Checks what the host container sees of the module: the screens, report views and actions it
 * lists, that nothing opens while the licence is refused, and which manual file name it gives for
 * each culture. The first test builds forms, so it runs inside UI.Ejecutar with the container
 * disposed at the end. The second only switches the thread culture and always restores it in
 * finally, so later tests keep their own.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PGNucleo;
using PGNucleo.PGFContenedorCliente;
using Xunit;

namespace Modulo_GestionPlazas.Tests
{
    /// <summary>The module in the host.</summary>
    public class ModuloTests
    {
        [Fact]
        public void ElHostListaElModuloSinLicenciaYNoLoAbre()
        {
            UI.Ejecutar(() =>
            {
                var modulo = new Modulo_GestionPlazas();
                using (var contenedor = new PGFContenedorCliente(modulo))
                {
                    Assert.Equal(new[] { 7004, 7003 }, modulo.Apartados.Select(a => a.ID));
                    Assert.Equal(new[] { 7001, 7002, 7003 }, modulo.VistasInforme.Select(v => v.ID));
                    Assert.Equal(10, modulo.Acciones.Count);
                    // The ten actions split between the two screens, four on one and six on the
                    // other; the counts are sorted so the order of the groups does not matter.
                    Assert.Equal(new[] { 4, 6 }, modulo.Acciones.GroupBy(a => a.IDApartado).Select(g => g.Count()).OrderBy(n => n));
                    var arbol = UI.Buscar<TreeView>(contenedor);
                    Assert.Contains("sin licencia", arbol.Nodes[0].Text);

                    // The licence stand-in refuses: nothing opens from the list.
                    Assert.False(contenedor.ModuloDisponible(modulo));
                    // The open request below is expected to show a message about the licence, and
                    // no window becomes active.
                    UI.Mensaje("licencia");
                    contenedor.AbrirDesdeLista(modulo, modulo.Apartados[0]);
                    Assert.Null(contenedor.VentanaActiva);
                }
            });
        }

        [Fact]
        public void ElManualSigueLaCultura()
        {
            // Kept so finally can restore it; NombreFicheroManual is read after each switch, so
            // the name follows the culture at the time it is read, not when the module was built.
            var cultura = Thread.CurrentThread.CurrentCulture;
            try
            {
                var modulo = new Modulo_GestionPlazas();
                Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                Assert.Equal("Chapitre.Gestion.Places.pdf", modulo.NombreFicheroManual);
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
                Assert.Equal("Chapter.Beds.Management.pdf", modulo.NombreFicheroManual);
                Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
                Assert.Equal("Capitulo.Gestion.de.Plazas.pdf", modulo.NombreFicheroManual);
            }
            finally { Thread.CurrentThread.CurrentCulture = cultura; }
        }
    }
}
