/*
 * Opens a read-only report viewer with a client's assignment history, with the search panel shown
 * and the report locked. EjecutarAccion follows the same steps as Accion_AsignacionesActuales,
 * with its own title and description resources. It passes true as the first flag to
 * BuscadoresPlazas.BuscadorAsignaciones and keeps the FechaInicio search field.
 */
using BD;
using Modulo_GestionClientes;
using Modulo_GestionPlazas.Clases;
using PAComun;
using PGNucleo;
using PGNucleo.Clases.Areas.PGBuscador;

namespace Modulo_GestionPlazas
{
    /// <summary>
    /// Interface que implementa la acción personalizada de histórico de asignaciones de un cliente.
    /// </summary>
    public class Accion_HistoricoAsignaciones : PGAccionApartado
    {
        public override int IDApartado
        {
            get { return (int)BD.TiposApartado.PLA_Servicio; }
        }

        public override int Posicion
        {
            get { return 2; }
        }

        public override string Grupo
        {
            get { return Properties.Resources.ModuloPlazas_AccionTituloGrupoListados; }
        }

        public override string Nombre
        {
            get { return Properties.Resources.ModuloPlazas_AccionHistoricoAsignaciones; }
        }

        public override string Descripcion
        {
            get { return Properties.Resources.ModuloPlazas_AccionHistoricoAsignaciones_Desc; }
        }

        public override System.Drawing.Image Imagen
        {
            get { return ContenedorCliente.CrearIconoCompuesto(PAComun.Properties.Resources.Plaza, PGTipoIcono.Informe, TamañoImagenPorDefecto); }
        }

        public override bool RequiereIDEntidad
        {
            get { return true; }
        }

        public override void EjecutarAccion(int? idEntidad, PGVentanaCliente ventana)
        {
            /* Cargar la entidad del cliente */
            using (Entidad_Cliente ent = new Entidad_Cliente())
            {
                // Throws InvalidOperationException if idEntidad is null. The loaded client
                // supplies both the name in the title and the context record of the search.
                ent.Cargar(idEntidad.Value);

                /* Ejecutar el buscador personalizado estableciendo el cliente como contexto 
                 * para mostrar los parámetros de configuración */
                using (PGVisorInformes BS = new PGVisorInformes())
                {
                    // The flags here are true, true, true, false. Accion_AsignacionesActuales
                    // passes false, true, true, false, so the two calls differ only in the first
                    // flag.
                    PGConfigBuscador cfgBusc = BuscadoresPlazas.BuscadorAsignaciones(
                       string.Format(Properties.Resources.ModuloPlazas_BuscadorHistoricoAsignaciones,
                       ent.ClienteActual.PAC_Persona.NombreCompleto),
                       Properties.Resources.ModuloPlazas_BuscadorHistoricoAsignaciones_Desc, 
                       true, 
                       true, 
                       true,
                       false, 
                       ent.ClienteActual
                    );

                    BS.MostrarBuscador = true;
                    BS.PermitirCambiarDeInforme = false;
                    BS.Titulo = cfgBusc.Titulo;
                    BS.Descripcion = cfgBusc.Descripcion;
                    // Titulo and Descripcion are copied from the built configuration before it is
                    // loaded. The search runs once before the modal viewer opens, and the viewer
                    // is nested in the client's using block, so the client stays loaded while the
                    // viewer is shown.
                    BS.CargarInforme(cfgBusc);
                    BS.EjecutarBusqueda();
                    BS.ShowDialog();
                }
            }
        }

        public override bool ModificaDatos
        {
            get { return false; }
        }
    }
}
