using BD;
using Modulo_GestionClientes;
using Modulo_GestionPlazas.Clases;
using PAComun;
using PAComun.GestionPlazas;
using PGNucleo;
using PGNucleo.Clases.Areas.PGBuscador;
using System;
using System.Data.Linq;
using System.Linq;
using System.Transactions;

namespace Modulo_GestionPlazas
{
    /// <summary>
    /// Action that moves a client's assignment to another place from a given date, swapping with
    /// the assignment already there if there is one.
    /// </summary>
    public class Accion_IntercambiarPlazas : PGAccionApartado
    {
        public override int IDApartado
        {
            get { return (int)BD.TiposApartado.PLA_Servicio; }
        }

        public override int Posicion
        {
            get { return 3; }
        }

        public override string Grupo
        {
            get { return Properties.Resources.ModuloPlazas_AccionTituloGrupoAsignacion; }
        }

        public override string Nombre
        {
            get { return Properties.Resources.ModuloPlazas_AccionIntercambioPlazas; }
        }

        public override string Descripcion
        {
            get { return Properties.Resources.ModuloPlazas_AccionIntercambioPlazas_Desc; }
        }

        public override System.Drawing.Image Imagen
        {
            get { return this.ContenedorCliente.CrearIconoCompuesto(global::PAComun.Properties.Resources.Plaza, global::PGNucleo.PGTipoIcono.Enlace, this.TamañoImagenPorDefecto); }
        }

        public override bool RequiereIDEntidad
        {
            get { return true; }
        }

        public override bool ModificaDatos
        {
            get { return true; }
        }

        public override void EjecutarAccion(int? idEntidad, PGVentanaCliente ventana)
        {
            /* 1. Cargar la entidad del cliente */
            using (Entidad_Cliente ent = new Entidad_Cliente())
            {
                ent.Cargar(idEntidad.Value);

                /* 2. Mostrar un buscador para seleccionar la asignación origen del intercambio. */
                PGConfigBuscador cfgBusc = BuscadoresPlazas.BuscadorAsignaciones(string.Format(Properties.Resources.ModuloPlazas_BuscadorAsignacionesActuales, ent.ClienteActual.PAC_Persona.NombreCompleto), Properties.Resources.ModuloPlazas_BuscadorAsignacionesActuales_Desc, false, true, true, false, ent.ClienteActual);
                int? idAsign = PGBuscador.BuscarElementoModal(cfgBusc);
                // The user closed the search without choosing an assignment, so nothing is
                // changed.
                if (!idAsign.HasValue) return;

                /* 3. Obtenemos la asignación origen. */
                BD.PLA_AsignacionPlaza ASIG;
                try
                {
                    ASIG = ent.ClienteActual.PLA_AsignacionPlazas.FirstOrDefault(x => x.ID == idAsign.Value);
                }
                catch (Exception ex)
                {
                    PGLog.LogError("Error leyendo la asignación de la BD", ex);
                    return;
                }

                /* 4. Mostrar el diálogo de intercambio. */
                FIntercambioPlazas cfgIntPlzs = new FIntercambioPlazas { AsignacionOrigen = ASIG, DC = ent.DC };
                PGDialogoModal dct = new PGDialogoModal();
                // The handler runs the form's validation so the dialog only closes on valid data.
                dct.OnAceptar += new PGDialogoModal.Delegate_General(GestionAsignacion_OnAceptar);
                if (dct.Mostrar(Properties.Resources.ModuloPlazas_AccionIntercambioPlazas, Properties.Resources.ModuloPlazas_AccionIntercambioPlazas_Desc, cfgIntPlzs))
                {
                    try
                    {

                        /* Obtener la fecha de la ultima plaza real del domingo en el servicio 
                         * actual a la fecha de cambio de la plaza, para volver a poner a la
                         * plaza que se libera en otro servicio. No se copia el estado de la
                         * asignación anterior, sino que se pone en estado pendiente de confirmar*/
                        PLA_ServicioPlaza ServicioPlaza = ASIG.PLA_Plaza.PLA_TipoPlaza.PLA_ServicioPlaza;
                        ModoAsistencia modo = ModoAsistencia.DeTipoAsistencia(ServicioPlaza.IDTipoAsistencia, ServicioPlaza.ID);
                        // The origin assignment ends one step before the swap date as set by the
                        // service's attendance mode, so the old and new ranges do not overlap.
                        DateTime fechaFinPlazaReal = modo.AvanzarFecha(cfgIntPlzs.FechaIntercambio, -1);

                        // All the intermediate SubmitChanges calls run inside this scope; if
                        // Complete is not reached, every one of them is rolled back.
                        using (TransactionScope trans = new TransactionScope())
                        {
                            if (cfgIntPlzs.AsignacionDestino == null) // SIN ASIGNACION DESTINO
                            {
                                /* Caso de que no haya asignación en la plaza destino. Solo se  
                                 * mueve la asignación, se le pone la fecha de finalización 
                                 * a la otra asignación, y se crea una asignación copia de la 
                                 * que se mueve, pero con la plaza de destino */
                                if (ASIG.FechaInicio < cfgIntPlzs.FechaIntercambio) // DIVIDIR ASIGNACION ORIGEN
                                {
                                    DateTime? fechaFinAsig = ASIG.FechaFin;
                                    ASIG.FechaFin = fechaFinPlazaReal;

                                    /* guardamos y comenzamos el intercambio */
                                    ent.DC.SubmitChanges();
                                    ent.ClienteActual.PLA_AsignacionPlazas.Add(CopiarAsignacion(ASIG, cfgIntPlzs.PlazaDestino, cfgIntPlzs.FechaIntercambio, fechaFinAsig));
                                }
                                else // CAMBIAR PLAZA
                                {
                                    /* En este caso se mueve directamente la asignación,
                                     * cambiando la plaza asignada */
                                    ASIG.PLA_Plaza = cfgIntPlzs.PlazaDestino;
                                }

                            }
                            else /* tiene asignación en el tipo de plaza destino */
                            {
                                /* Caso de que haya asignación en la plaza destino. Se actualizan 
                                 * las asignaciones para que queden cada una en su sitio */
                                if (ASIG.FechaInicio < cfgIntPlzs.FechaIntercambio) // DIVIDIR ASIGNACION ORIGEN
                                {
                                    /* Si la asignación origen tiene que ser dividida, 
                                     * podemos dividirla sin importar que la otra asignación
                                     * este dividida también. */
                                    DateTime? fechaFinAsig = ASIG.FechaFin;
                                    ASIG.FechaFin = fechaFinPlazaReal;

                                    // The destination is split only if it started before the swap
                                    // date and is open-ended or still running after it.
                                    if (cfgIntPlzs.AsignacionDestino.FechaInicio < cfgIntPlzs.FechaIntercambio && 
                                       (cfgIntPlzs.AsignacionDestino.FechaFin == null || cfgIntPlzs.AsignacionDestino.FechaFin > cfgIntPlzs.FechaIntercambio))
                                    {
                                        /* Si la otra asignación tiene que ser tambien dividida, 
                                         * dividimos la otra asignación de una manera, y la asignación 
                                         * origen con la plaza destino, ya que en este punto nos aseguramos
                                         * que no va a aparecer ningun solape */
                                        DateTime? fechaFinAsignDest = cfgIntPlzs.AsignacionDestino.FechaFin;
                                        cfgIntPlzs.AsignacionDestino.FechaFin = fechaFinPlazaReal;

                                        ent.DC.SubmitChanges();
                                        // From the swap date the destination client takes the
                                        // origin place, with the destination's original end date.
                                        cfgIntPlzs.AsignacionDestino.CLI_Cliente.PLA_AsignacionPlazas.Add(CopiarAsignacion(cfgIntPlzs.AsignacionDestino, ASIG.PLA_Plaza, cfgIntPlzs.FechaIntercambio, fechaFinAsignDest));
                                    }
                                    else
                                    {
                                        /* Si no se divide la asignación, hay que cambiar la plaza a las dos 
                                         * asignaciones. Antes de nada, guardar cambios y después actualizar la de origen */
                                        ent.DC.SubmitChanges();
                                        cfgIntPlzs.AsignacionDestino.PLA_Plaza = ASIG.PLA_Plaza;
                                    }

                                    ent.DC.SubmitChanges();
                                    ent.ClienteActual.PLA_AsignacionPlazas.Add(CopiarAsignacion(ASIG, cfgIntPlzs.PlazaDestino, cfgIntPlzs.FechaIntercambio, fechaFinAsig));
                                }
                                else
                                {
                                    if (cfgIntPlzs.AsignacionDestino.FechaInicio < cfgIntPlzs.FechaIntercambio && 
                                     (cfgIntPlzs.AsignacionDestino.FechaFin == null || cfgIntPlzs.AsignacionDestino.FechaFin > cfgIntPlzs.FechaIntercambio))
                                    {
                                        /* En caso de que no se divida la plaza origen, si hay que dividir la plaza destino
                                         * no podemos hacerlo sin más, porque al dividir la plaza destino, se quedaria un
                                         * solape con la plaza origen, ya que al dividir la de destino, hay que dejarla apuntando
                                         * a la plaza origen a partir de la fecha de intercambio */
                                        DateTime? fechaFinAsigDest = cfgIntPlzs.AsignacionDestino.FechaFin;
                                        // The origin is not split, so it changes place outright,
                                        // and only the destination needs a copy from the swap
                                        // date.
                                        cfgIntPlzs.AsignacionDestino.FechaFin = fechaFinPlazaReal;

                                        /* cambiamos las plazas */
                                        PLA_Plaza plazaotrapersona = ASIG.PLA_Plaza;
                                        ASIG.PLA_Plaza = cfgIntPlzs.PlazaDestino;

                                        /* Guardamos cambios, y creamos nueva asignación del cliente que no ha movido de plaza */
                                        ent.DC.SubmitChanges();
                                        cfgIntPlzs.AsignacionDestino.CLI_Cliente.PLA_AsignacionPlazas.Add(CopiarAsignacion(cfgIntPlzs.AsignacionDestino, plazaotrapersona, cfgIntPlzs.FechaIntercambio, fechaFinAsigDest));
                                    }
                                    else
                                    {
                                        //NO TIENE QUE DIVIDIR ASIGNACIONES
                                        /*Crearemos una plaza true ficticia, a la que le pondremos todos los datos de la cama que queremos mover */
                                        PLA_Plaza PlazaTrue_Virginal = new PLA_Plaza();
                                        PlazaTrue_Virginal.PLA_TipoPlaza = cfgIntPlzs.AsignacionDestino.PLA_Plaza.PLA_TipoPlaza;
                                        PlazaTrue_Virginal.Nombre = "";

                                        PLA_Plaza PlazaDestino = cfgIntPlzs.PlazaDestino;
                                        PLA_Plaza PlazaOrigen = ASIG.PLA_Plaza;

                                        cfgIntPlzs.AsignacionDestino.PLA_Plaza = PlazaTrue_Virginal;
                                        ent.DC.SubmitChanges();

                                        ASIG.PLA_Plaza = PlazaDestino;
                                        cfgIntPlzs.AsignacionDestino.PLA_Plaza = PlazaOrigen;

                                        PlazaTrue_Virginal.EliminarDeBD(ent.DC);

                                    }



                                }
                            }

                            // Final save of all remaining changes before the transaction is
                            // committed.
                            ent.DC.SubmitChanges();
                            trans.Complete();
                        }

                        // The success is told once the scope is disposed, that is, committed.
                        PGMessageBox.Informar(Properties.Resources.Acciones_Apartado_ElIntercambioDePlazasSeHaRealizadoCorrectamente, Properties.Resources.ModuloPlazas_AccionIntercambioPlazas);

                        /* Enviamos el evento de cambio de Plaza al servidor */
                        ContenedorCliente.EnviarEventoAlServidor(new PGEvento_CambioPlaza());
                    }
                    catch (Exception)
                    {
                        PGMessageBox.Avisar(Properties.Resources.Acciones_Apartado_ErrorIntercambioPlazas, Properties.Resources.ModuloPlazas_AccionIntercambioPlazas);
                    }
                }
                dct.Dispose();
            }
        }

        /// <summary>
        /// Copies the schedule, state and reason of an assignment onto a new place and date range;
        /// the client is set by adding the copy to a client's collection.
        /// </summary>
        private static PLA_AsignacionPlaza CopiarAsignacion(PLA_AsignacionPlaza asig, PLA_Plaza plaza, DateTime fechaInicio, DateTime? fechaFin)
        {
            if (asig == null) return null;
            return new PLA_AsignacionPlaza
            {
                FechaInicio = fechaInicio,
                FechaFin = fechaFin,
                MinutoInicio = asig.MinutoInicio,
                MinutoFin = asig.MinutoFin,
                PLA_Plaza = plaza,
                PLA_TipoEstadoPlaza = asig.PLA_TipoEstadoPlaza,
                PLA_TipoMotivoAsignacion = asig.PLA_TipoMotivoAsignacion,
                Lunes = asig.Lunes,
                Martes = asig.Martes,
                Miercoles = asig.Miercoles,
                Jueves = asig.Jueves,
                Viernes = asig.Viernes,
                Sabado = asig.Sabado,
                Domingo = asig.Domingo
            };
        }

        private bool GestionAsignacion_OnAceptar(object sender)
        {
            return ((sender as PGDialogoModal).Control as FIntercambioPlazas).Validar();
        }
    }
}
