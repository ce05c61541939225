/*
 * Opens a read-only report viewer listing the blocks of one service. EjecutarAccion asks
 * BuscadoresPlazas.BuscadorBloqueos for a search configuration with false as its second argument
 * and copies that configuration's title and description into a PGVisorInformes. It then loads the
 * configuration, runs the search and shows the viewer modally. Accion_ListaBloqueosActuales takes
 * the same steps but passes true.
 */
using BD;
using PGNucleo.Clases.Areas.PGConfigInforme;
using Modulo_GestionPlazas.Clases;

namespace Modulo_GestionPlazas
{
    public class Accion_HistoricoBloqueos : PGNucleo.PGAccionApartado
    {
        public override int IDApartado
        {
            get { return (int)BD.TiposApartado.PLA_TipoServicio; }
        }

        public override int Posicion
        {
            get
            {
                return 4;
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
                return Properties.Resources.ModuloPlazas_AccionListadoBloqueos;
            }
        }

        public override string Descripcion
        {
            get
            {
                return Properties.Resources.ModuloPlazas_AccionListadoBloqueos_Desc;
            }
        }

        public override System.Drawing.Image Imagen
        {
            get
            {
                // The icon is the Historico image with an InformacionAmpliada overlay.
                return ContenedorCliente.CrearIconoCompuesto(PGNucleo.Properties.Resources.Historico, PGNucleo.PGTipoIcono.InformacionAmpliada, TamañoImagenPorDefecto);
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
                // The false flag is the only difference in the query from the current-blocks
                // listing, which passes true.
                PGNucleo.Clases.Areas.PGBuscador.PGConfigBuscador configuracion = BuscadoresPlazas.BuscadorBloqueos(idEntidad.Value, false);
                ventanaInforme.MostrarBuscador = true;
                // The viewer stays on this one report.
                ventanaInforme.PermitirCambiarDeInforme = false;
                ventanaInforme.Titulo = configuracion.Titulo;
                ventanaInforme.Descripcion = configuracion.Descripcion;
                // The configuration is loaded first, then the search runs, so the viewer opens
                // already filled; the using block disposes it once ShowDialog returns.
                ventanaInforme.CargarInforme(configuracion, null);
                ventanaInforme.EjecutarBusqueda();
                ventanaInforme.ShowDialog();
            }
        }

        /// <summary>
        /// Only shows data, so false.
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
