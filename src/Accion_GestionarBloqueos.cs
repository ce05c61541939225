/*
 * Opens an editing dialog for the blocked seat assignments of one service and saves what the
 * dialog changed. EjecutarAccion loads the service into Entidad_ServicioPlazas, gives its data
 * context and a filtered list of assignments to FGestionarHistoricoPlazas, and calls SubmitChanges
 * on that same context only when the modal dialog returns true. The other members supply the
 * action's section, group, position, texts and icon.
 */
using BD;
using PGNucleo;
using System;
using Modulo_GestionPlazas.Properties;
using System.Linq;

namespace Modulo_GestionPlazas
{
    /// <summary>
    /// Shares IDApartado and Grupo with the two blocking report actions, which use Posicion 3 and
    /// 4.
    /// </summary>
    public class Accion_GestionarBloqueos : PGNucleo.PGAccionApartado
    {
        public override int IDApartado
        {
            get { return (int)BD.TiposApartado.PLA_TipoServicio; }
        }

        public override int Posicion
        {
            get
            {
                return 2;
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
                return Properties.Resources.ModuloPlazas_AccionGestionarBloqueos;
            }
        }

        public override string Descripcion
        {
            get
            {
                return Properties.Resources.ModuloPlazas_AccionGestionarBloqueos_Desc;
            }
        }

        public override System.Drawing.Image Imagen
        {
            get
            {
                // The icon is the Historico image with an Add overlay.
                return ContenedorCliente.CrearIconoCompuesto(PGNucleo.Properties.Resources.Historico, PGTipoIcono.Add, TamañoImagenPorDefecto);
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
        /// RequiereIDEntidad is true for this action.
        /// </summary>
        public override void EjecutarAccion(int? idEntidad, PGVentanaCliente ventana)
        {
            // The using block keeps the service, and with it servicio.DC, alive until after
            // SubmitChanges.
            using (Entidad_ServicioPlazas servicio = new Entidad_ServicioPlazas())
            {
                servicio.Cargar(idEntidad.Value);

                FGestionarHistoricoPlazas Ventana = new FGestionarHistoricoPlazas();
                // The form edits objects tracked by this same context, so SubmitChanges below can
                // persist its edits; objects from another context would not be saved here.
                Ventana.DC = servicio.DC;
                Ventana.Bloqueos = true;

                // Only blocked assignments across every seat type and seat of the current
                // service are listed, earliest FechaInicio first. The list is materialised before
                // the dialog opens, so it does not change while editing.
                Ventana.ListaAsignaciones = (from x in servicio.ServicioActual.PLA_TipoPlazas from y in x.PLA_Plazas from z in y.PLA_AsignacionPlazas where z.IDTipoEstadoPlaza == (byte)PLA_TipoEstadoPlaza.EnumTipoSistema.Bloqueada orderby z.FechaInicio select z).ToList();

                PGDialogoModal Dialogo = new PGDialogoModal();

                // When Mostrar returns false, SubmitChanges is never called and any edits left in
                // the context are discarded when the service is disposed.
                if (Dialogo.Mostrar(Resources.ApartadoServicio_GestionBloqueos, "", Ventana))
                {
                    try
                    {
                        // On failure the error text is formatted with ex.Message and shown under
                        // the ApartadoConfigPlaza_ApartadoNombre caption, the exception is not
                        // rethrown, and the method still returns normally.
                        servicio.DC.SubmitChanges();
                    }
                    catch (Exception ex)
                    {
                        PGNucleo.PGMessageBox.Avisar(string.Format(Properties.Resources.ModuloPlazas_ErrorAplicandoCambios, ex.Message), Properties.Resources.ApartadoConfigPlaza_ApartadoNombre);
                    }
                }

                Dialogo.Dispose();
            }
        }

        /// <summary>
        /// True here because the dialog can write changes, whereas both report actions return
        /// false.
        /// </summary>
        public override bool ModificaDatos
        {
            get
            {
                return true;
            }
        }
    }
}
