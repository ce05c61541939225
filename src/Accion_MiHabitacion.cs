/*
 * Shows which plaza a client holds, in a read-only report viewer with the search panel shown and
 * the report locked. EjecutarAccion loads the client and builds the shared assignment search with
 * flags false, true, false, true, keeping all its search fields. It then loads the search, runs it
 * and shows the viewer.
 */
using Modulo_GestionClientes;
using Modulo_GestionPlazas.Clases;
using PGNucleo;

namespace Modulo_GestionPlazas
{
    public class Accion_MiHabitacion : PGAccionApartado
    {
        public override int IDApartado
        {
            get { return (int)BD.TiposApartado.PLA_Servicio; }
        }

        public override int Posicion
        {
            get { return 4; }
        }

        public override string Grupo
        {
            get { return Properties.Resources.ModuloPlazas_AccionTituloGrupoAsignacion; }
        }

        public override string Nombre
        {
            get { return Properties.Resources.Acciones_Apartado_MiHabitacion; }
        }

        public override string Descripcion
        {
            get { return Properties.Resources.Acciones_Apartado_DevuelveLaInformacionDeLaPlazaQueElClienteTien_Etc; }
        }

        public override System.Drawing.Image Imagen
        {
            // Uses Zona_Cama with PGTipoIcono.Ninguno, unlike the listing and assignment actions,
            // which lay an overlay icon on Plaza.
            get { return this.ContenedorCliente.CrearIconoCompuesto(global::PAComun.Properties.Resources.Zona_Cama, global::PGNucleo.PGTipoIcono.Ninguno, this.TamañoImagenPorDefecto); }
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
                // Throws InvalidOperationException if idEntidad is null.
                ent.Cargar(idEntidad.Value);

                /* Ejecutar el buscador personalizado estableciendo el cliente como contexto 
                 * para mostrar los parámetros de configuración */
                using (PGVisorInformes BS = new PGVisorInformes())
                {
                    // The third and fourth flags are swapped compared with
                    // Accion_AsignacionesActuales, which passes false, true, true, false. The
                    // title is formatted with the client's full name.
                    PGNucleo.Clases.Areas.PGBuscador.PGConfigBuscador cfgBusc = Clases.BuscadoresPlazas.BuscadorAsignaciones(
                    string.Format(Properties.Resources.Acciones_Apartado_PlazaAsociadaAlCliente0,
                       ent.ClienteActual.PAC_Persona.NombreCompleto),
                       Properties.Resources.Acciones_Apartado_MuestraLaInformacionDeLaPlazaQueEstaAsignadaAc_Etc, false, true, false, true, ent.ClienteActual
                    );

                    BS.MostrarBuscador = true;
                    BS.PermitirCambiarDeInforme = false;
                    BS.Titulo = cfgBusc.Titulo;
                    BS.Descripcion = cfgBusc.Descripcion;
                    BS.CargarInforme(cfgBusc);
                    BS.EjecutarBusqueda();
                    // Opens only after the search has run once. The using blocks then dispose the
                    // viewer first and the client entity second.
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
