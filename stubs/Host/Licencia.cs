// Stand-in for the host's licence (PGLicencia): there is no licence here, so no paid module is licensed and
// the SISINEN integration is off.
namespace PGNucleo
{
    public class PGLicencia
    {
        public bool IntegracionSISINEN { get { return false; } }

        /// <summary>
        /// La licencia guardada en la base de datos; en este sustituto no hay ninguna.
        /// </summary>
        public static PGLicencia DeBD(bool recargar, bool avisar)
        {
            return new PGLicencia();
        }

        /// <summary>
        /// Sin licencia ningún módulo está licenciado.
        /// </summary>
        public bool ModuloLicenciado(PGModulo modulo)
        {
            return false;
        }
    }
}
