/*
 * Manages one service record and its related lookup data through the data context DC. CargarBD and
 * NuevoBD both refill the attendance-type and calendar lists, then either load an existing service
 * or create and queue a new one with default flags and a default image. GuardarBD submits all
 * pending changes. Eliminar deletes the loaded service after checking whether it may be removed
 * and whether it is in use. ConfiguracionBuscador describes the SQL search that lists services
 * with their icons.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using PGNucleo;
using PGNucleo.Clases.Areas.PGBuscador;
using BD;
using PAComun;

namespace Modulo_GestionPlazas
{
    public class Entidad_ServicioPlazas : PGEntidadBD
    {
        /// <summary>
        /// The record being edited. It stays null until CargarBD or NuevoBD runs, and ID,
        /// NombreElemento, GuardarBD and Eliminar read it without a null check.
        /// </summary>
        private PLA_ServicioPlaza _ServicioActual;
        public PLA_ServicioPlaza ServicioActual
        {
            get { return _ServicioActual; }
            set { _ServicioActual = value; }
        }

        private List<PLA_TipoAsistencia> _ListaTipoAsistencia;
        public List<PLA_TipoAsistencia> ListaTipoAsistencia
        {
            get { return _ListaTipoAsistencia; }
        }

        private List<PAC_Calendario> _ListaCalendarios;
        public List<PAC_Calendario> ListaCalendarios
        {
            get { return _ListaCalendarios; }
        }

        /// <summary>
        /// Fills both lists with every row of their tables, so each load or new replaces them. They
        /// stay null until one of those calls.
        /// </summary>
        private void InicializarBD(){
            _ListaTipoAsistencia = DC.PLA_TipoAsistencias.ToList();
            _ListaCalendarios = DC.PAC_Calendarios.ToList();
        }

        public override void CargarBD(int id){
            InicializarBD();
            // FirstOrDefault returns null for an unknown id, and that null is turned into the
            // not-found exception here rather than failing on a later dereference.
            _ServicioActual = DC.PLA_ServicioPlazas.FirstOrDefault(x => x.ID == id);
            if (_ServicioActual == null)
                throw new PGExcepcion_ElementoNoEncontrado();
        }

        public override int? ID
        {
            get { return _ServicioActual.ID; }
        }

        public override PGConfigBuscador ConfiguracionBuscador
        {
            get
            {
                 // Joins each service to its image row by IDImagen, so a service whose IDImagen
                 // matches no image row does not appear in the results.
                 PGConfigBuscadorSQL config = new PGConfigBuscadorSQL(@"SELECT p.id, I.Icono32 as Imagen, p.Nombre, p.Descripcion FROM PLA_ServicioPlaza p, PAC_Imagen I WHERE p.IDImagen = I.ID ");
                config.Titulo = Properties.Resources.ApartadoServicio_BuscadorTitulo;
                config.Descripcion = Properties.Resources.ApartadoServicio_BuscadorDescripcion;
                config.CamposBusqueda.Add(PGCampoBusqueda.InsertarDescripcion(new PGCampoBusqueda_Cadena("Nombre", Properties.Resources.ModuloPlazas_Nombre), Properties.Resources.Entidad_ServicioPlazas_IntroduzcaElNombreCompletoOParteDelServicio));
                config.CamposBusqueda.Add(PGCampoBusqueda.InsertarDescripcion(new PGCampoBusqueda_Cadena("Descripcion", Properties.Resources.ModuloPlazas_Descripcion), Properties.Resources.Entidad_ServicioPlazas_IntroduzcaLaDescripcionDelServicio));
                // The ID column is returned hidden (third argument false) and serves as the key of
                // the selected row. Results are sorted by name.
                config.CampoID = "ID";
                config.CamposResultado.Add(new PGCampoResultado("ID", "ID", false));
                config.CamposResultado.Add(new PGCampoResultado("Imagen",Properties.Resources.Entidad_ServicioPlazas_Imagen));
                config.CamposResultado.Add(new PGCampoResultado("Nombre", Properties.Resources.ModuloPlazas_Nombre));
                config.CamposResultado.Add(new PGCampoResultado("Descripcion", Properties.Resources.ModuloPlazas_Descripcion));
                config.CampoOrden = "Nombre";
                return config;

            }
        }

        public override void NuevoBD()
        {
            InicializarBD();
            _ServicioActual = new PLA_ServicioPlaza();
            // The new object is queued for insertion immediately, so the next SubmitChanges writes
            // it along with any field changes made afterwards.
            DC.PLA_ServicioPlazas.InsertOnSubmit(_ServicioActual);
            //Valores por defecto
            _ServicioActual.Modificable = true;
            _ServicioActual.Eliminable = true;
            // Each new service gets its own image row, filled with the shared default service
            // picture. GuardarBD later names that image after the service.
            _ServicioActual.PAC_Imagen = new PAC_Imagen();
            _ServicioActual.PLA_TipoAsistencia = null;
            this._ServicioActual.PAC_Imagen.EscribirImagen(PAComun.Properties.Resources.ServicioPlazas, Properties.Resources.ApartadoServicio_ServicioPlaza);
        }

        public override void GuardarBD()
        {
            // The image name follows the service name on every save, so renaming the service also
            // renames its image.
            _ServicioActual.PAC_Imagen.Nombre = _ServicioActual.Nombre;
            DC.SubmitChanges();
        }

        public override bool Eliminar(int id)
        {
            try
            {
                // An ID of 0 is treated as a record not yet stored: nothing is deleted and false
                // is returned.
                if (_ServicioActual.ID != 0)
                {
                    if (!_ServicioActual.Eliminable)
                        throw new PGExcepcion_EliminarElemento(Properties.Resources.ApartadoServicio_EliminarServicioNoEliminable);
                    // A service that is in use is deleted only after the user confirms. Declining
                    // returns false and changes nothing.
                    if (ServicioActual.EstaEnUso() && !PGMessageBox.Preguntar(Properties.Resources.Entidad_ServicioPlazas_ElServicioTieneActividadAsociadaDeseaEliminarE_Etc, Properties.Resources.ApartadoServicio_ServicioPlaza))
                        return false;
                    _ServicioActual.EliminarDeBD(DC);
                    DC.SubmitChanges();
                    return true;
                }
            }
            catch(Exception err){
                // Any failure, including the not-deletable exception thrown above and errors from
                // SubmitChanges, is rethrown as a deletion exception that carries only the
                // original message.
                throw new PGExcepcion_EliminarElemento(err.Message);
            }
            return false;
        }

        public override void Validar()
        {
            
        }

        public override string NombreTipo
        {
            get { return Properties.Resources.ApartadoServicio_ApartadoNombre; }
        }

        public override string NombreElemento
        {
            get { return _ServicioActual.Nombre; }
        }
    }
}
