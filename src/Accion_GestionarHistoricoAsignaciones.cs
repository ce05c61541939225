/*
 * Lets a user edit a client's plaza assignment history in a modal dialog and saves the edits.
 * EjecutarAccion loads the client and hands the history control the entity's data context and the
 * client's assignments, newest first. Only when the dialog is accepted does it submit the pending
 * changes. If any changes existed, it then sends a PGEvento_CambioPlaza to the server, and
 * failures are shown in a warning.
 */
using BD;
using Modulo_GestionClientes;
using PAComun.GestionPlazas;
using PGNucleo;
using PGNucleo.Clases.Areas.PGConfigInforme;
using System;
using System.Data.Linq;
using System.Linq;

namespace Modulo_GestionPlazas
{
    public class Accion_GestionarHistoricoAsignaciones : PGAccionApartado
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
            get { return Properties.Resources.ModuloPlazas_AccionTituloGrupoAsignacion; }
        }

        public override string Nombre
        {
            get { return Properties.Resources.ModuloPlazas_AccionGestionarAsignaciones; }
        }

        public override string Descripcion
        {
            get { return Properties.Resources.ModuloPlazas_AccionGestionarAsignaciones_Desc; }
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
            /* 1. Cargar la entidad del cliente */
            using (Entidad_Cliente ent = new Entidad_Cliente())
            {
                ent.Cargar(idEntidad.Value);

                /* 2. Mostrar el control para gestionar el histórico de asignaciones */
                FGestionarHistoricoPlazas cfg = new FGestionarHistoricoPlazas { DC = ent.DC, ListaAsignaciones = ent.ClienteActual.PLA_AsignacionPlazas.OrderByDescending(x => x.FechaInicio).ToList() };
                PGDialogoModal dct = new PGDialogoModal();
                // When Mostrar returns false, nothing is submitted and no event is sent.
                if (dct.Mostrar(Properties.Resources.ApartadoServicio_GestionHistoricoAsignaciones, "", cfg))
                {
                    try
                    {
                        /* 2.1. Aplicamos los cambios necesarios a la BD */
                        bool hayCambios = ent.DC.GetChangeSet().Deletes.Count > 0 || 
                                          ent.DC.GetChangeSet().Inserts.Count > 0 ||
                                          ent.DC.GetChangeSet().Updates.Count > 0;

                        // The change set is read before this call because a submitted context has
                        // no pending changes left. Checking afterwards would always report none.
                        // Example: one deleted assignment gives Deletes.Count 1, so hayCambios is
                        // true and the event is sent after the submit.
                        ent.DC.SubmitChanges();

                        /* 2.1 Enviamos el evento de cambio de Plaza al servidor */
                        if(hayCambios)ContenedorCliente.EnviarEventoAlServidor(new PGEvento_CambioPlaza());
                    }
                    catch (Exception ex)
                    {
                        // A failed submit lands here, so the change event is not sent.
                        PGMessageBox.Avisar(string.Format(Properties.Resources.ModuloPlazas_ErrorAplicandoCambios, ex.Message), global::Modulo_GestionPlazas.Properties.Resources.ApartadoConfigPlaza_ApartadoNombre);
                    }
                }
                // Reached on both the accepted and the cancelled path.
                dct.Dispose();
            }
        }

        public override bool ModificaDatos
        {
            get { return true; }
        }


    }
}
