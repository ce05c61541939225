/*
 * Starts a new plaza assignment for a client. EjecutarAccion loads the client by ID and passes it
 * to GestionarAsignacion.NuevaAsignacion, along with no service, a false flag and the entity's
 * data context.
 */
using BD;
using Modulo_GestionClientes;
using PAComun;
using PAComun.GestionPlazas;
using PGNucleo;
using System.Data.Linq;
using System.Transactions;
using System.Windows.Forms;

namespace Modulo_GestionPlazas
{
    public class Accion_AsignarPlaza : PGAccionApartado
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
            get { return Properties.Resources.ModuloPlazas_AccionTituloGrupoAsignacion; }
        }

        public override string Nombre
        {
            get { return Properties.Resources.ModuloPlazas_AccionAsignarPlaza; }
        }

        public override string Descripcion
        {
            get { return Properties.Resources.ModuloPlazas_AccionAsignarPlaza_Desc; }
        }

        public override System.Drawing.Image Imagen
        {
            get { return this.ContenedorCliente.CrearIconoCompuesto(global::PAComun.Properties.Resources.Plaza, global::PGNucleo.PGTipoIcono.Mas, this.TamañoImagenPorDefecto); }
        }

        public override bool RequiereIDEntidad
        {
            get { return true; }
        }

        public override void EjecutarAccion(int? idEntidad, PGVentanaCliente ventana)
        {
            /* 1. Cargar la entidad del cliente */
            using (Entidad_Cliente ent = new Entidad_Cliente())
            {
                // Throws InvalidOperationException if idEntidad is null.
                ent.Cargar(idEntidad.Value);

                /* 2. Mostrar los dialogos apropiados para la gestión de la asignacion */
                GestionarAsignacion ga = new GestionarAsignacion();
                // Accion_BloquearPlaza calls the same method the other way round: no client, a
                // service and true. The context passed is the entity's own, and the entity is
                // disposed as soon as this call returns, so all work on that context has to finish
                // inside the call.
                ga.NuevaAsignacion(ent.ClienteActual, null, false, ent.DC);
            }
        }

        public override bool ModificaDatos
        {
            get { return true; }
        }
    }
}
