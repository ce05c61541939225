/*
 * Opens a read-only report viewer that lists one client's plaza assignments, with the search panel
 * shown and the report locked. EjecutarAccion loads the client by ID and builds the shared
 * assignment search for that client. It then drops that search's FechaInicio field and loads, runs
 * and shows the viewer. ModificaDatos returns false because nothing is saved.
 */
using BD;
using Modulo_GestionClientes;
using Modulo_GestionPlazas.Clases;
using PAComun.GestionPlazas;
using PGNucleo;
using PGNucleo.Clases.Areas.PGBuscador;

namespace Modulo_GestionPlazas
{
    public class Accion_AsignacionesActuales : PGAccionApartado
    {
        public override int IDApartado
        {
            get { return (int)BD.TiposApartado.PLA_Servicio; }
        }

        public override int Posicion
        {
            get { return 1; }
        }

        public override string Grupo
        {
            get { return Properties.Resources.ModuloPlazas_AccionTituloGrupoListados; }
        }

        public override string Nombre
        {
            get { return Properties.Resources.ModuloPlazas_AccionAsignacionesActuales; }
        }

        public override string Descripcion
        {
            get { return Properties.Resources.ModuloPlazas_AccionAsignacionesActuales_Desc; }
        }

        public override System.Drawing.Image Imagen
        {
            get { return this.ContenedorCliente.CrearIconoCompuesto(global::PAComun.Properties.Resources.Plaza, global::PGNucleo.PGTipoIcono.Informe, this.TamañoImagenPorDefecto); }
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
                // idEntidad.Value throws InvalidOperationException when no ID is passed. The
                // client's full name and record both feed the search configuration below, so the
                // client must be loaded first.
                ent.Cargar(idEntidad.Value);

                /* Ejecutar el buscador personalizado estableciendo el cliente como contexto 
                 * para mostrar los parámetros de configuración */
                using (PGVisorInformes BS = new PGVisorInformes())
                {
                    PGNucleo.Clases.Areas.PGBuscador.PGConfigBuscador cfgBusc = Clases.BuscadoresPlazas.BuscadorAsignaciones(
                    string.Format(Properties.Resources.ModuloPlazas_BuscadorAsignacionesActuales,
                       ent.ClienteActual.PAC_Persona.NombreCompleto),
                       Properties.Resources.ModuloPlazas_BuscadorAsignacionesActuales_Desc, false, true, true, false, ent.ClienteActual
                    );
                    // Removes every search field whose Campo is "FechaInicio"; if none matches,
                    // nothing changes. This happens before CargarInforme, so the viewer is loaded
                    // from the trimmed configuration.
                    cfgBusc.CamposBusqueda.RemoveAll(x => x.Campo == "FechaInicio");


                    BS.MostrarBuscador = true;
                    BS.PermitirCambiarDeInforme = false;
                    BS.Titulo = cfgBusc.Titulo;
                    BS.Descripcion = cfgBusc.Descripcion;
                    // The viewer sits inside the client's using block, so the client record passed
                    // to the configuration stays loaded until the modal viewer closes. The search
                    // runs once before the viewer opens.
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
