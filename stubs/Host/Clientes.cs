// Stand-in for the client entity of the clients module (Modulo_GestionClientes.Entidad_Cliente): loads a client
// by id in its DC and searches clients by name.
using System.Linq;
using BD;
using PGNucleo;
using PGNucleo.Clases.Areas.PGBuscador;

namespace Modulo_GestionClientes
{
    public class Entidad_Cliente : PGEntidadBD
    {
        public CLI_Cliente ClienteActual { get; private set; }

        public override void CargarBD(int id)
        {
            ClienteActual = DC.CLI_Clientes.FirstOrDefault(c => c.ID == id);
            if (ClienteActual == null)
                throw new PGExcepcion_ElementoNoEncontrado();
        }

        public override int? ID { get { return ClienteActual.ID; } }

        public override string NombreTipo { get { return "Cliente"; } }

        public override string NombreElemento { get { return ClienteActual.PAC_Persona.NombreCompleto; } }

        public override PGConfigBuscador ConfiguracionBuscador
        {
            get { return Buscador("SELECT c.ID, p.NombreCompleto AS Nombre FROM CLI_Cliente c, PAC_Persona p WHERE c.ID = p.ID", "Clientes"); }
        }

        /// <summary>
        /// Búsqueda por nombre sobre una consulta de columnas ID y Nombre.
        /// </summary>
        internal static PGConfigBuscador Buscador(string sql, string titulo)
        {
            PGConfigBuscadorSQL config = new PGConfigBuscadorSQL(sql);
            config.Titulo = titulo;
            config.Descripcion = "Búsqueda por nombre";
            config.CamposBusqueda.Add(PGCampoBusqueda.InsertarDescripcion(new PGCampoBusqueda_Cadena("Nombre", "Nombre"), "Nombre completo o parte de él"));
            config.CampoID = "ID";
            config.CamposResultado.Add(new PGCampoResultado("ID", "ID", false));
            config.CamposResultado.Add(new PGCampoResultado("Nombre", "Nombre"));
            config.CampoOrden = "Nombre";
            return config;
        }
    }
}
