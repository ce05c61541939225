/*
 * Starts the blocking of a plaza in a service. Unlike the client actions, it is registered for the
 * PLA_TipoServicio section and loads an Entidad_ServicioPlazas. EjecutarAccion checks two
 * conditions in order and stops with a warning at the first that fails. If both pass, it opens the
 * assignment flow with no client, the service and a true flag.
 */
using BD;
using Modulo_GestionClientes;
using Modulo_GestionPlazas.Clases;
using PAComun;
using PAComun.GestionPlazas;
using PGNucleo;
using PGNucleo.Clases.Areas.PGBuscador;
using System;
using System.Linq;
using System.Transactions;

namespace Modulo_GestionPlazas
{
    /// <summary>
    /// Interface que implementa la acción personalizada para bloquear una plaza de un servicio.
    /// </summary>
    public class Accion_BloquearPlaza : PGAccionApartado
    {
        public override int IDApartado
        {
            get { return (int)BD.TiposApartado.PLA_TipoServicio; }
        }

        public override int Posicion
        {
            get { return 1; }
        }

        public override string Grupo
        {
            get { return Properties.Resources.ModuloPlazas_AccionTituloGrupoBloqueos; }
        }

        public override string Nombre
        {
            get { return Properties.Resources.ModuloPlazas_AccionBloquearPlaza; }
        }

        public override string Descripcion
        {
            get { return Properties.Resources.ModuloPlazas_AccionBloquearPlaza_Desc; }
        }

        public override System.Drawing.Image Imagen
        {
            get { return this.ContenedorCliente.CrearIconoCompuesto(global::PAComun.Properties.Resources.Plaza, global::PGNucleo.PGTipoIcono.Sync, this.TamañoImagenPorDefecto); }
        }

        public override bool RequiereIDEntidad
        {
            get { return true; }
        }

        public override void EjecutarAccion(int? idEntidad, PGVentanaCliente ventana)
        {
            using (Entidad_ServicioPlazas ent = new Entidad_ServicioPlazas())
            {
                // Throws InvalidOperationException if idEntidad is null.
                ent.Cargar(idEntidad.Value);
                // A service whose Bloqueable flag is false is refused before any dialog opens.
                if (!ent.ServicioActual.Bloqueable)
                {
                    PGMessageBox.Avisar(Properties.Resources.ModuloPlazas_ErrorServicioNoBloqueable, Properties.Resources.ApartadoServicio_ApartadoNombre);
                    return;
                }
                // Counts the plaza types that hold at least one plaza, so a count of zero means
                // the service has no plazas at all. Example: types with 0 and 3 plazas give a
                // count of 1 and the action continues; two empty types give 0 and the warning.
                if (ent.ServicioActual.PLA_TipoPlazas.Count(x => x.PLA_Plazas.Count > 0) == 0)
                {
                    PGMessageBox.Avisar(Properties.Resources.ModuloPlazas_ErrorNoPlazas, Properties.Resources.ApartadoServicio_ApartadoNombre);
                    return;
                }

                /* Mostrar la ventana de gestión de asignación sin cliente. */
                GestionarAsignacion ga = new GestionarAsignacion();
                // Uses the entity's data context, which is disposed when the using block ends.
                ga.NuevaAsignacion(null, ent.ServicioActual, true, ent.DC);
            }
        }




        public override bool ModificaDatos
        {
            get { return true; }
        }
    }
}
