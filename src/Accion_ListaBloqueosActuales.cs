/*
 * Opens a read-only report viewer listing the blocks of one service, built the same way as
 * Accion_HistoricoBloqueos except for the flag. EjecutarAccion asks
 * BuscadoresPlazas.BuscadorBloqueos for a configuration with true as its second argument and
 * copies its title and description into a PGVisorInformes. It then loads the configuration, runs
 * the search and shows the viewer modally.
 */
using BD;
using PGNucleo.Clases.Areas.PGConfigInforme;
using Modulo_GestionPlazas.Clases;

namespace Modulo_GestionPlazas
{
    public class Accion_ListaBloqueosActuales : PGNucleo.PGAccionApartado
    {
        public override int IDApartado
        {
            get { return (int)BD.TiposApartado.PLA_TipoServicio; }
        }

        public override int Posicion
        {
            get
            {
                return 3;
            }
        }

        public override string Grupo
        {
            get
            {
                return Properties.Resources.ModuloPlazas_AccionTituloGrupoBloqueos;
            }
        }

        public override string Nombre
        {
            get
            {
                return Properties.Resources.ModuloPlazas_AccionListadoBloqueosActuales;
            }
        }

        public override string Descripcion
        {
            get
            {
                return Properties.Resources.ModuloPlazas_AccionListadoBloqueosActuales_Desc;
            }
        }

        public override System.Drawing.Image Imagen
        {
            get
            {
                // Unlike the other two blocking actions, the icon uses the Plaza image from
                // PAComun, with an InformacionAmpliada overlay.
                return ContenedorCliente.CrearIconoCompuesto(PAComun.Properties.Resources.Plaza, PGNucleo.PGTipoIcono.InformacionAmpliada, TamañoImagenPorDefecto);
            }
        }

        public override bool RequiereIDEntidad
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// idEntidad.Value throws InvalidOperationException when idEntidad is null;
        /// RequiereIDEntidad is true.
        /// </summary>
        public override void EjecutarAccion(int? idEntidad, PGNucleo.PGVentanaCliente ventana)
        {
            using (PGNucleo.PGVisorInformes ventanaInforme = new PGNucleo.PGVisorInformes())
            {
                // Passing true rather than false is what sets this listing apart from
                // Accion_HistoricoBloqueos.
                PGNucleo.Clases.Areas.PGBuscador.PGConfigBuscador configuracion = BuscadoresPlazas.BuscadorBloqueos(idEntidad.Value, true);
                ventanaInforme.MostrarBuscador = true;
                // The viewer cannot switch away from this report.
                ventanaInforme.PermitirCambiarDeInforme = false;
                ventanaInforme.Titulo = configuracion.Titulo;
                ventanaInforme.Descripcion = configuracion.Descripcion;
                // The configuration is loaded before the search runs, and ShowDialog blocks until
                // the viewer is closed; the using block then disposes it.
                ventanaInforme.CargarInforme(configuracion, null);
                ventanaInforme.EjecutarBusqueda();
                ventanaInforme.ShowDialog();
            }
        }

        /// <summary>
        /// Only displays data, so false.
        /// </summary>
        public override bool ModificaDatos
        {
            get
            {
                return false;
            }
        }
    }
}
