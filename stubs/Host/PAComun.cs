// Stand-in for the shared PAComun parts the module calls: the place-change event sent to the server and the
// search of patients of the external patients integration, here a search of the persons of the database.
using PGNucleo.Clases.Areas.PGBuscador;

namespace PAComun.GestionPlazas
{
    /// <summary>
    /// Evento que avisa a los demás puestos de que han cambiado asignaciones de plazas.
    /// </summary>
    public class PGEvento_CambioPlaza
    {
    }
}

namespace PAComun
{
    public static class Buscadores
    {
        public static PGConfigBuscador DePacientesBrimevex()
        {
            return Modulo_GestionClientes.Entidad_Cliente.Buscador("SELECT p.ID, p.NombreCompleto AS Nombre FROM PAC_Persona p", "Pacientes");
        }
    }
}
