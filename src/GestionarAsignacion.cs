/*
 * Runs a modal, step-by-step wizard that creates or edits place assignments (PLA_AsignacionPlaza)
 * for a client, or blocks of places. NuevaAsignacion and EditarAsignacion both enter
 * MostrarVentanaGestionAsignacion, which stores its inputs in instance fields and loops over up to
 * four dialogs: service choice (new non-block assignments only), validity dates and hours, place
 * selection, and state, reason and notes. The loop moves between them by the button each dialog
 * reports. Each dialog's OnSiguiente handler validates its step and writes the values into the
 * shared assignment and fields, so going back and forward keeps earlier input. On the last step a
 * new assignment is cloned once per selected place and all are submitted together, while an edit
 * only takes the single chosen place and is not submitted here.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ComponentFactory.Krypton.Toolkit;

using BD;

using PGNucleo;
using PGNucleo.PGFContenedorCliente;
using PAComun.GestionPlazas;
using Modulo_GestionPlazas.Clases;
using Modulo_GestionPlazas.Properties;
using static BD.PLA_TipoEstadoPlaza;

#endregion

namespace Modulo_GestionPlazas
{
    /// <summary>
    /// Keeps the running wizard's state in instance fields that each call to
    /// MostrarVentanaGestionAsignacion overwrites, except _ListaAsignaciones and
    /// _ServicioValoresPorDefecto, which carry over between runs on the same instance.
    /// </summary>
    public class GestionarAsignacion
    {
        /// <summary>
        /// Service the assignment belongs to. The service step's handler replaces it, and every
        /// later step uses it for the assistance mode, shifts, reasons and compatible places.
        /// </summary>
        PLA_ServicioPlaza _Servicio;
        /// <summary>
        /// Assignment being built or edited. Every step writes into this same object, and on a new
        /// assignment it becomes the row for the first selected place.
        /// </summary>
        PLA_AsignacionPlaza _Asignacion;
        BDDataContext _DC;
        /// <summary>
        /// True for blocks: it fixes the state to blocked, skips the service step and the client
        /// overlap check, and picks the block success messages.
        /// </summary>
        bool _EsBloqueo;
        /// <summary>
        /// Places chosen in the grid. It is seeded with the assignment's current place and rebuilt
        /// whenever the place step is confirmed, so checkboxes survive going back.
        /// </summary>
        List<PLA_Plaza> _PlazasSeleccionadas;
        /// <summary>
        /// False when editing. The wizard then starts at the dates step, allows only one place and
        /// does not submit to the database.
        /// </summary>
        bool _EsNuevo;
        /// <summary>
        /// Service whose defaults were last written into _Asignacion. It is compared by reference
        /// to decide whether defaults must be written again, and it is not reset at the start of a
        /// run.
        /// </summary>
        PLA_ServicioPlaza _ServicioValoresPorDefecto;

        /// <summary>
        /// Starts the wizard for a new assignment of the given client and reports only whether it
        /// finished; the saved rows themselves are not returned.
        /// </summary>
        public bool NuevaAsignacion(CLI_Cliente cliente, PLA_ServicioPlaza servicio, bool esBloqueo, BDDataContext DC)
        {
            var asign = new PLA_AsignacionPlaza();
            asign.CLI_Cliente = cliente;

            // A non-null list means the last step accepted Finish, and by then new assignments
            // have been submitted.
            if (MostrarVentanaGestionAsignacion(true, asign, esBloqueo, servicio, DC) != null)
            {             
                return true;
            }

            // Reached on cancel: the client link made above is removed again, so the unsaved
            // object no longer refers to the client.
            asign.CLI_Cliente = null;
            return false;
        }

        /// <summary>
        /// Runs the wizard in edit mode on an existing assignment, taking the service from its
        /// place's place type. It returns the same edited object, or null on cancel. Nothing is
        /// saved by this path.
        /// </summary>
        public PLA_AsignacionPlaza EditarAsignacion(PLA_AsignacionPlaza asignacion, BDDataContext DC)
        {
            // The blocked state is the one this class treats as a block throughout: it is the only
            // state offered for blocks and the one excluded for ordinary assignments.
            bool esBloqueo = asignacion.PLA_TipoEstadoPlaza.ID == (byte)EnumTipoSistema.Bloqueada;

            var asig = MostrarVentanaGestionAsignacion(false, asignacion, esBloqueo, asignacion.PLA_Plaza.PLA_TipoPlaza.PLA_ServicioPlaza, DC);
            if (asig == null) return null;
            
            // The edit path puts only the edited assignment into the list, so First is that
            // object.
            return asig.First();            
        }

        /// <summary>
        /// Result of the last finished run. It is returned by reference, so a later run on the same
        /// instance clears and refills a list a caller got before.
        /// </summary>
        List<PLA_AsignacionPlaza> _ListaAsignaciones = new List<PLA_AsignacionPlaza>();
        
        /// <summary>
        /// Steps of the wizard in display order; the loop below moves between them by the button
        /// each dialog reports.
        /// </summary>
        enum Ventana { SeleccionServicio, ParametrosAsignacion, SeleccionPlaza, OtraInformacion }
        /// <summary>
        /// Drives the wizard as a loop over the steps. Each step shows a modal dialog, Back and
        /// Next move to the neighbouring step, and any other button ends the run with null. Only
        /// Next on the last step leaves with _ListaAsignaciones.
        /// </summary>
        List<PLA_AsignacionPlaza> MostrarVentanaGestionAsignacion(bool esNuevo, PLA_AsignacionPlaza asign, bool esBloqueo, PLA_ServicioPlaza servicio, BDDataContext DC)
        {
            // Without a service an empty one is used, so the later steps read a service object
            // that is never null.
            if (servicio==null)
                _Servicio = new PLA_ServicioPlaza();
            else
                _Servicio = servicio;

            _Asignacion = asign;
            _DC = DC;
            _EsBloqueo = esBloqueo;
            _EsNuevo = esNuevo;

            // Seeding with the current place makes it appear checked in the place grid on edits.
            _PlazasSeleccionadas = new List<PLA_Plaza>();
            if (_Asignacion.PLA_Plaza != null)
                _PlazasSeleccionadas.Add(_Asignacion.PLA_Plaza);

            Ventana ventana;

            // Blocks and edits have their service fixed already, so they start at the dates step
            // and count three steps instead of four.
            if (_EsBloqueo || !_EsNuevo)
                ventana = Ventana.ParametrosAsignacion;
            else
                ventana = Ventana.SeleccionServicio;

            do
            {
                PGDialogoModal.TBoton boton;

                switch (ventana)
                {
                    case Ventana.SeleccionServicio:
                        boton = MostrarVentanaSeleccionServicio();
                        switch (boton)
                        {
                            case PGDialogoModal.TBoton.Siguiente: ventana = Ventana.ParametrosAsignacion; break;
                            // Cancel or closing the service dialog abandons the whole wizard.
                            default: return null;
                        }
                        break;

                    case Ventana.ParametrosAsignacion:

                        boton = MostrarVentanaParametrosAsignacion();
                        switch (boton)
                        {                            
                            case PGDialogoModal.TBoton.Atras: ventana = Ventana.SeleccionServicio; break;
                            case PGDialogoModal.TBoton.Siguiente: ventana = Ventana.SeleccionPlaza; break;
                            default: return null;
                        }
                        break;

                    case Ventana.SeleccionPlaza:

                        boton = MostrarVentanaSeleccionPlaza();
                        switch (boton)
                        {                            
                            case PGDialogoModal.TBoton.Atras: ventana = Ventana.ParametrosAsignacion; break;
                            case PGDialogoModal.TBoton.Siguiente: ventana = Ventana.OtraInformacion; break;
                            default: return null;
                        }
                        break;

                    case Ventana.OtraInformacion:

                        boton = MostrarVentanaInformacion();
                        switch (boton)
                        {                            
                            case PGDialogoModal.TBoton.Atras: ventana = Ventana.SeleccionPlaza; break;
                            // _ListaAsignaciones is filled by dialogoInformacion_OnSiguiente, the
                            // handler attached to this dialog's Next.
                            case PGDialogoModal.TBoton.Siguiente: return _ListaAsignaciones;
                            default: return null;
                        }

                        break;


                }
            }
            while (true);            
        }




        #region Seleccionar Servicio

        /// <summary>
        /// Shows step 1 of 4: a combo of the services that can be occupied or reserved, sorted by
        /// name, with the current service preselected by ID. The Next handler applies the
        /// selection.
        /// </summary>
        PGDialogoModal.TBoton MostrarVentanaSeleccionServicio()
        {
            var gestor = new GestorClase();
            gestor.MostrarCabecera = true;
            gestor.TextoCabecera = Resources.ApartadoServicio_SeleccioneServicioPlaza;
            gestor.Size = new System.Drawing.Size(440, 350);

            var cmbServicios = new GestorClase.CampoCombo();
            cmbServicios.Nombre = "ServicioPlaza";
            cmbServicios.Etiqueta = Resources.ApartadoServicio_ServicioPlaza;
            cmbServicios.TextoAyuda = Resources.ApartadoServicio_ServicioPlaza_Desc;
            cmbServicios.SetDataSource(_DC.PLA_ServicioPlazas.Where(x => x.Ocupable || x.Reservable).OrderBy(x => x.Nombre).ToList(), "Nombre", "ID");
            
            if (_Servicio != null)
                cmbServicios.Valor = _Servicio.ID;

            gestor.Configuracion.Add(cmbServicios);

            string titulo = string.Format(Resources.ModuloPlazas_Paso, 1, 4) + Resources.ApartadoServicio_SeleccioneServicioPlaza;
            string subtitulo = Resources.ApartadoServicio_ServicioPlaza_Desc;

            var dialogo = new PGDialogoModal();
            // Validation and the change of service happen in the handler attached here, not after
            // Mostrar returns.
            dialogo.OnSiguiente += dialogoSeleccionServicio_OnSiguiente;
            dialogo.Mostrar(titulo, subtitulo, gestor, PGDialogoModal.TModo.Siguiente);
            var resultado = dialogo.BotonPulsado;
            // Only the pressed button is kept; the dialog is disposed before the loop decides
            // where to go.
            dialogo.Dispose();

            return resultado;
        }

        /// <summary>
        /// Rejects Next when no service is chosen, marking the combo with an error. Otherwise it
        /// loads the chosen service by ID. When that differs from the service whose defaults were
        /// written, the dates step writes fresh defaults.
        /// </summary>
        bool dialogoSeleccionServicio_OnSiguiente(object sender)
        {
            GestorClase gc = (sender as PGDialogoModal).Control as GestorClase;

            if (gc["ServicioPlaza"].Valor==null)
            {
                gc["ServicioPlaza"].Error = Resources.ApartadoServicio_ErrorServicioVacio;
                return false;
            }

            _Servicio = _DC.PLA_ServicioPlazas.FirstOrDefault(x => x.ID == (int)gc["ServicioPlaza"].Valor);
            return true;
        }
        #endregion

        #region Vigencia

        /// <summary>
        /// Shows the dates step: a date range with an optional end, then either an hour range when
        /// the mode allows one or a required shift combo in shift mode, and checkboxes for the days
        /// of the week. The mode object, built from the service's assistance type, decides date
        /// format, default times and the allowed ranges.
        /// </summary>
        PGDialogoModal.TBoton MostrarVentanaParametrosAsignacion()
        {
            // Calcular modo
            var modo = ModoAsistencia.DeTipoAsistencia((PLA_TipoAsistencia.EnumTipoSistema)_Servicio.IDTipoAsistencia, _Servicio.ID);

            // Defaults are written only for new assignments, on the first visit to this step and
            // after the service changes; coming back keeps what was entered, and on an edit the
            // stored values are shown.
            if (_EsNuevo && _ServicioValoresPorDefecto != _Servicio)
            {
                _ServicioValoresPorDefecto = _Servicio;
                // The start date is today as adjusted by the mode, and the end starts equal to it.
                _Asignacion.FechaInicio = modo.AjustarFecha(DateTime.Now.Date);
                _Asignacion.FechaFin = _Asignacion.FechaInicio;

                _Asignacion.MinutoInicio = null;
                _Asignacion.MinutoFin = null;

                if (modo.PermiteRangoHorario)
                {
                    // Default hours come from advancing now by one mode step, and the end by one
                    // more. Each result is kept as minutes from midnight, so a start at 11:20 is
                    // stored as 680.
                    var inicioHorario = modo.AvanzarFecha(DateTime.Now, 1);
                    _Asignacion.MinutoInicio = inicioHorario.Hour * 60 + inicioHorario.Minute;
                    var finHorario = modo.AvanzarFecha(inicioHorario, 1);
                    _Asignacion.MinutoFin = finHorario.Hour * 60 + finHorario.Minute;
                }

                // Blocks default to the blocked state, everything else to reserved. The last step
                // lets the user change it within the allowed states.
                if (_EsBloqueo)
                    _Asignacion.IDTipoEstadoPlaza = (byte)EnumTipoSistema.Bloqueada;
                else
                    _Asignacion.IDTipoEstadoPlaza = (byte)EnumTipoSistema.Reservada;

                // New assignments apply on every day of the week until the user unticks some.
                _Asignacion.Lunes = true;
                _Asignacion.Martes = true;
                _Asignacion.Miercoles = true;
                _Asignacion.Jueves = true;
                _Asignacion.Viernes = true;
                _Asignacion.Sabado = true;
                _Asignacion.Domingo = true;
            }
            

            // Crear gestor
            var gestor = new GestorClase();
            gestor.MostrarCabecera = true;
            gestor.TextoCabecera = Resources.ApartadoServicio_Vigencia;
            gestor.Size = new System.Drawing.Size(440, 350);

            // The date range has no from checkbox but an until checkbox, so the end date can be
            // left out; the handler then keeps FechaFin null.
            var rangoFecha = new GestorClase.CampoRangoFecha(Resources.ApartadoServicio_RangoFechas, "RangoFecha", Resources.ApartadoServicio_RangoFechas_Desc, false);
            rangoFecha.FormatoDateTime = modo.FormatoFechaAsignacion;
            rangoFecha.MostrarCheckHasta = true;
            rangoFecha.MostrarCheckDesde = false;
            rangoFecha.EnColumna = false;

            gestor.Configuracion.Add(rangoFecha);
            rangoFecha.Valor = new PGRangoFecha(_Asignacion.FechaInicio, _Asignacion.FechaFin);

            var rangoHorario = new GestorClase.CampoRangoFecha(Resources.ApartadoServicio_RangoHoras, "RangoHorario", Resources.ApartadoServicio_RangoHoras_Desc, false);
            rangoHorario.FormatoDateTime = PGFormatoFecha.dtpHora;
            rangoHorario.MostrarCheck = false;  // Desdoblar horario no está implementado todavía
            rangoHorario.EnColumna = false;

            rangoHorario.Visible = modo.PermiteRangoHorario;
            gestor.Configuracion.Add(rangoHorario);
            // Null minutes, as set for modes without an hour range, are handed to
            // CrearRangoHorario as they are.
            rangoHorario.Valor = modo.CrearRangoHorario(_Asignacion.MinutoInicio, _Asignacion.MinutoFin);

            // The shift combo is always added but only shown in shift mode below.
            var cmbTurnos = new GestorClase.CampoCombo(Resources.ApartadoServicio_Turno, "IDTurno", Resources.ApartadoServicio_Turno_Desc, _Servicio.PLA_TurnoServicioPlazas.ToList(), "Nombre", "ID", false);
            gestor.Configuracion.Add(cmbTurnos);
            cmbTurnos.Visible = false;

            // In shift mode the hour range gives way to the shift combo, preselecting the shift
            // that TurnoDeMinuto returns for the stored start minute. With no match or no start
            // yet it stays empty, and the required flag makes the user choose.
            if (modo is ModoAsistencia_Turnos)
            {
                rangoHorario.Visible = false;

                cmbTurnos.Visible = true;

                if (_Servicio.PLA_TurnoServicioPlazas.Count > 0)
                {
                    cmbTurnos.Valor = null;
                    if (_Asignacion.MinutoInicio != null)
                    {
                        var tur = (modo as ModoAsistencia_Turnos).TurnoDeMinuto(_Asignacion.MinutoInicio.Value);
                        if (tur!=null) cmbTurnos.Valor = tur.ID;
                    }
                        
                }
                cmbTurnos.Obligatorio = true;
            }              
            
            // Days are numbered 1 for Monday to 7 for Sunday and labelled in the current UI
            // culture. The handler reads the same numbers back, so both lists must stay in step.
            var checksDiasSemana = new List<PGNucleo.ParCombo>();
            checksDiasSemana.Add(new PGNucleo.ParCombo(System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.GetDayName(DayOfWeek.Monday), 1));
            checksDiasSemana.Add(new PGNucleo.ParCombo(System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.GetDayName(DayOfWeek.Tuesday), 2));
            checksDiasSemana.Add(new PGNucleo.ParCombo(System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.GetDayName(DayOfWeek.Wednesday), 3));
            checksDiasSemana.Add(new PGNucleo.ParCombo(System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.GetDayName(DayOfWeek.Thursday), 4));
            checksDiasSemana.Add(new PGNucleo.ParCombo(System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.GetDayName(DayOfWeek.Friday), 5));
            checksDiasSemana.Add(new PGNucleo.ParCombo(System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.GetDayName(DayOfWeek.Saturday), 6));
            checksDiasSemana.Add(new PGNucleo.ParCombo(System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.GetDayName(DayOfWeek.Sunday), 7));

            var chxDias = new GestorClase.CampoComboCheck(Resources.ApartadoServicio_DiasAplica, "DiasSemana", Resources.ApartadoServicio_DiasAplica_Desc, checksDiasSemana, "Texto", "Valor", false);
            gestor.Configuracion.Add(chxDias);

            // The boxed ints here match the ones the handler looks for with Contains, which
            // compares boxed ints by value.
            var diasMarcados = new List<object>();
            if (_Asignacion.Lunes) diasMarcados.Add(1);
            if (_Asignacion.Martes) diasMarcados.Add(2);
            if (_Asignacion.Miercoles) diasMarcados.Add(3);
            if (_Asignacion.Jueves) diasMarcados.Add(4);
            if (_Asignacion.Viernes) diasMarcados.Add(5);
            if (_Asignacion.Sabado) diasMarcados.Add(6);
            if (_Asignacion.Domingo) diasMarcados.Add(7);

            chxDias.Valores = diasMarcados;
            // Crear dialogo            
            var dialogo = new PGDialogoModal();

            string titulo;
            string subtitulo;

            // Blocks and edits get only a Next button and number this step 1 of 3. New assignments
            // can go back to the service step and number it 2 of 4.
            if (_EsBloqueo || !_EsNuevo)
            {
                dialogo.Modo = PGDialogoModal.TModo.Siguiente;
                titulo = string.Format(Resources.ModuloPlazas_Paso, 1, 3);
            }
            else
            {
                dialogo.Modo = PGDialogoModal.TModo.Todos;
                titulo = string.Format(Resources.ModuloPlazas_Paso, 2, 4);
            }
            titulo += Resources.ApartadoServicio_Vigencia;

            subtitulo = Resources.ModuloPlazas_Vigencia_Desc;


            dialogo.OnSiguiente += dialogoVigencia_OnSiguiente;
            dialogo.Mostrar(titulo, subtitulo, gestor);
            var resultado = dialogo.BotonPulsado;
            dialogo.Dispose();

            return resultado;
        }

        /// <summary>
        /// Validates the dates step and writes it into _Asignacion. Dates and minutes are written
        /// before the checks run, so a rejected Next still leaves the entered values on the
        /// assignment.
        /// </summary>
        bool dialogoVigencia_OnSiguiente(object sender)
        {
            GestorClase gc = (sender as PGDialogoModal).Control as GestorClase;

            var modo = ModoAsistencia.DeTipoAsistencia((PLA_TipoAsistencia.EnumTipoSistema)_Servicio.IDTipoAsistencia, _Servicio.ID);

            var rangoFecha = (PGRangoFecha)gc["RangoFecha"].Valor;
            // Only the date part is kept. An empty end date stays null; otherwise the mode may
            // correct it through CorregirFechaFin.
            _Asignacion.FechaInicio = rangoFecha.Desde.Value.Date;
            _Asignacion.FechaFin = rangoFecha.Hasta;
            if (_Asignacion.FechaFin != null)
                _Asignacion.FechaFin = modo.CorregirFechaFin(_Asignacion.FechaFin.Value.Date);

            // Modes without hours or shifts cover the whole day, 0 to 1440 minutes.
            _Asignacion.MinutoInicio = 0;
            _Asignacion.MinutoFin = 1440;

            if (modo is ModoAsistencia_Turnos)
            {
                // In shift mode a shift is required, and the error is shown on its combo.
                if (gc["IDTurno"].Valor == null)
                {
                    gc["IDTurno"].Error = Resources.ApartadoServicio_ErrorNoTurno;                    
                    return false;
                }

                // Shift hours and minutes become minutes from midnight. For example, a shift from
                // 08:30 to 14:00 gives 510 and 840.
                var turno = _DC.PLA_TurnoServicioPlazas.FirstOrDefault(t => t.ID == (int)gc["IDTurno"].Valor);
                _Asignacion.MinutoInicio = turno.HoraInicio * 60 + turno.MinutoInicio;
                _Asignacion.MinutoFin = turno.HoraFin * 60 + turno.MinutoFin;
            }
            else if (modo.PermiteRangoHorario == true)
            {
                // Both ends of the hour range are stored as minutes from midnight. For example,
                // 09:15 becomes 555. As in the planning, an end of 00:00 is stored as 1440.
                _Asignacion.MinutoInicio = ((PGRangoFecha)gc["RangoHorario"].Valor).Desde.Value.Hour * 60 + ((PGRangoFecha)gc["RangoHorario"].Valor).Desde.Value.Minute;
                _Asignacion.MinutoFin = ((PGRangoFecha)gc["RangoHorario"].Valor).Hasta.Value.Hour * 60 + ((PGRangoFecha)gc["RangoHorario"].Valor).Hasta.Value.Minute;
                if (_Asignacion.MinutoFin == 0) _Asignacion.MinutoFin = 24 * 60;
            }

            try
            {
                
                // Errors from the mode's range check are shown with their message and reject Next.
                modo.ValidarRango(rangoFecha, _Asignacion.MinutoInicio.Value, _Asignacion.MinutoFin.Value);
            }
            catch (Exception ex)
            {
                PGMessageBox.Avisar(ex.Message, Resources.Acciones_Apartado_ErrorComprobandoLaVigencia);
                return false;
            }

            // Each day is on when its number from the checkbox list is among the checked values.
            _Asignacion.Lunes = ((gc["DiasSemana"] as GestorClase.CampoComboCheck).Valores as List<object>).Contains(1);
            _Asignacion.Martes = ((gc["DiasSemana"] as GestorClase.CampoComboCheck).Valores as List<object>).Contains(2);
            _Asignacion.Miercoles = ((gc["DiasSemana"] as GestorClase.CampoComboCheck).Valores as List<object>).Contains(3);
            _Asignacion.Jueves = ((gc["DiasSemana"] as GestorClase.CampoComboCheck).Valores as List<object>).Contains(4);
            _Asignacion.Viernes = ((gc["DiasSemana"] as GestorClase.CampoComboCheck).Valores as List<object>).Contains(5);
            _Asignacion.Sabado = ((gc["DiasSemana"] as GestorClase.CampoComboCheck).Valores as List<object>).Contains(6);
            _Asignacion.Domingo = ((gc["DiasSemana"] as GestorClase.CampoComboCheck).Valores as List<object>).Contains(7);

            // Comprobar que no hay asignaciones en el intervalo escogido            
            if (!_EsBloqueo)
            {
                // Blocks have no client to clash with. For other assignments, the service checks
                // the client's assignments against these dates, minutes and days, and is also
                // given this assignment's ID.
                if (_Servicio.ExistenAsignacionesClienteEnFecha(_DC,_Asignacion.ID,_Asignacion.CLI_Cliente, _Asignacion.FechaInicio, _Asignacion.FechaFin,_Asignacion.MinutoInicio, _Asignacion.MinutoFin, _Asignacion.Lunes, _Asignacion.Martes, _Asignacion.Miercoles, _Asignacion.Jueves, _Asignacion.Viernes, _Asignacion.Sabado, _Asignacion.Domingo))
                {
                    PGMessageBox.Avisar(Resources.Acciones_Apartado_ErrorClienteConPlazaEnLaMismaFecha, Resources.ModuloPlazas_AccionTituloGrupoAsignacion);
                    return false;
                }                
            }

            return true;
        }
        #endregion

        #region Seleccion plaza



        /// <summary>
        /// Shows a grid of places that fit the chosen service, dates, minutes and days, with a
        /// checkbox column for selection and read-only name and place type. Checkboxes start from
        /// _PlazasSeleccionadas, so earlier choices survive Back.
        /// </summary>
        PGDialogoModal.TBoton MostrarVentanaSeleccionPlaza()
        {

            // Crear panel principal
            var panel = new KryptonPanel();
            panel.StateCommon.Color1 = Color.White;
            panel.Size = new System.Drawing.Size(440, 350);

            // Crear datagridview de plazas
            var dgvPlazas = new KryptonDataGridView();
            dgvPlazas.AllowUserToAddRows = false;
            dgvPlazas.AllowUserToDeleteRows = false;
            dgvPlazas.AllowUserToResizeRows = false;
            dgvPlazas.GridStyles.Style = DataGridViewStyle.Custom1;
            dgvPlazas.MultiSelect = false;
            dgvPlazas.ReadOnly = false;
            dgvPlazas.RowHeadersVisible = false;
            dgvPlazas.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            panel.Controls.Add(dgvPlazas);
            dgvPlazas.Dock = DockStyle.Fill;

            var columnaSeleccionada = new DataGridViewCheckBoxColumn();
            columnaSeleccionada.Name = "Seleccionada";
            columnaSeleccionada.HeaderText = Resources.Acciones_Apartado_Seleccionada;
            columnaSeleccionada.Width = 100;
            columnaSeleccionada.ReadOnly = false;
            dgvPlazas.Columns.Add(columnaSeleccionada);

            var columnaPlaza = new DataGridViewTextBoxColumn();
            columnaPlaza.Name = "Plaza";
            columnaPlaza.HeaderText = Resources.ModuloPlazas_Plaza;
            columnaPlaza.Width = 150;
            columnaPlaza.ReadOnly = true;
            dgvPlazas.Columns.Add(columnaPlaza);

            var columnaTipoPlaza = new DataGridViewTextBoxColumn();
            columnaTipoPlaza.Name = "TipoPlaza";
            columnaTipoPlaza.HeaderText = Resources.ApartadoServicio_TipoPlaza;
            columnaTipoPlaza.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            columnaTipoPlaza.ReadOnly = true;
            dgvPlazas.Columns.Add(columnaTipoPlaza);

            // Buscar plazas compatibles
            var plazas = _DC.PLA_BuscarPlazasCompatible(_Servicio.ID,null,_Asignacion.FechaInicio, _Asignacion.FechaFin, _Asignacion.MinutoInicio, _Asignacion.MinutoFin, _Asignacion.Lunes, _Asignacion.Martes, _Asignacion.Miercoles, _Asignacion.Jueves, _Asignacion.Viernes, _Asignacion.Sabado, _Asignacion.Domingo).Select(x=>x.ID).ToList();            

            // When editing, the current place can be missing from the compatible list, so it is
            // added as the first row to stay selectable.
            if (!_EsNuevo)
                if (!plazas.Contains(_Asignacion.PLA_Plaza.ID)) 
                    InsertarFilaPlaza(dgvPlazas, _Asignacion.PLA_Plaza, _PlazasSeleccionadas.Contains(_Asignacion.PLA_Plaza));

            foreach (var idPlaza in plazas)
            {
                // Each compatible ID is loaded as an entity, and IDs with no place are skipped.
                var plaza = _DC.PLA_Plazas.FirstOrDefault(x => x.ID == idPlaza);
                if (plaza != null)
                    InsertarFilaPlaza(dgvPlazas, plaza, _PlazasSeleccionadas.Contains(plaza));
            }

            // Crear dialogo
            var dialogo = new PGDialogoModal();
            string titulo;
            string subtitulo;

            // The step number follows the same three- or four-step count as the other dialogs.
            if (_EsBloqueo || !_EsNuevo)
                titulo = string.Format(Resources.ModuloPlazas_Paso, 2, 3);
            else
                titulo = string.Format(Resources.ModuloPlazas_Paso, 3, 4);
            titulo += Resources.ModuloPlazas_SeleccionPlazas;

            // New assignments may pick several places, edits only one, hence the different
            // subtitles.
            if (_EsNuevo)
                subtitulo = Resources.ModuloPlazas_SeleccionPlazas_Desc;
            else
                subtitulo = Resources.ModuloPlazas_SeleccionPlaza_Desc;


            dialogo.OnSiguiente += dialogoPlazas_OnSiguiente;
            dialogo.Mostrar(titulo, subtitulo, panel, PGDialogoModal.TModo.Todos);
            var resultado = dialogo.BotonPulsado;
            dialogo.Dispose();

            return resultado;
        }

        /// <summary>
        /// Reads the checked rows and rejects Next with a warning when none is checked, or when an
        /// edit has more than one, since an edit keeps a single assignment on a single place.
        /// </summary>
        bool dialogoPlazas_OnSiguiente(object sender)
        {
            // Relies on the grid being the first control of the panel built in
            // MostrarVentanaSeleccionPlaza.
            var dgv = (((sender as PGDialogoModal).Control as KryptonPanel).Controls[0] as KryptonDataGridView); 
            LeerPlazasSeleccionadas(dgv);

            if (_PlazasSeleccionadas.Count == 0)
            {
                PGMessageBox.Avisar(Resources.ApartadoServicio_ErrorNoPlazas, Resources.ModuloPlazas_AccionAsignarPlaza);
                return false;
            }

            if (!_EsNuevo && _PlazasSeleccionadas.Count > 1)
            {
                PGMessageBox.Avisar(Resources.ApartadoServicio_ErrorDemasiadasPlazas, Resources.ModuloPlazas_AccionAsignarPlaza);
                return false;
            }
            
            return true;
        }
        /// <summary>
        /// Rebuilds the selection from scratch in grid row order, taking each checked row's place
        /// from its Tag. Every row's checkbox value is set when the row is inserted, so the cast
        /// sees a bool.
        /// </summary>
        void LeerPlazasSeleccionadas(KryptonDataGridView dgv)
        {
            _PlazasSeleccionadas = new List<PLA_Plaza>();

            foreach (DataGridViewRow fila in dgv.Rows)
                if ((Boolean)fila.Cells["Seleccionada"].Value)
                    _PlazasSeleccionadas.Add(fila.Tag as PLA_Plaza);

             
        }
        /// <summary>
        /// Adds one row for a place and keeps the entity in Tag for LeerPlazasSeleccionadas; a null
        /// place adds nothing.
        /// </summary>
        void InsertarFilaPlaza(KryptonDataGridView dgv, PLA_Plaza plaza, bool seleccionada)
        {
            if (plaza == null) return;
            var indice = dgv.Rows.Add(1);

            var fila = dgv.Rows[indice];
            fila.Tag = plaza;
            fila.Cells["Seleccionada"].Value = seleccionada;
            fila.Cells["Plaza"].Value = plaza.Nombre;
            fila.Cells["TipoPlaza"].Value = plaza.PLA_TipoPlaza.Nombre;
        }

        #endregion

        #region Información adicional

        /// <summary>
        /// Shows the last step, bound to _Asignacion: a state combo, the service's reason combo,
        /// and a notes box that reads and writes Observaciones through the data source.
        /// </summary>
        PGDialogoModal.TBoton MostrarVentanaInformacion()
        {
            var gestor = new GestorClase();
            gestor.MostrarCabecera = true;
            gestor.TextoCabecera = Resources.ApartadoServicio_InformacionAsignacion;
            gestor.Size = new System.Drawing.Size(440, 350);
            gestor.OrigenDatos = new GestorClase.OrigenDatos_Objeto(typeof(PLA_AsignacionPlaza), _Asignacion);

            var cmbEstados = new GestorClase.CampoCombo();
            cmbEstados.Nombre = "IDTipoEstadoPlaza";
            cmbEstados.Etiqueta = Resources.ModuloPlazas_TipoAsignacion;
            cmbEstados.TextoAyuda = Resources.ModuloPlazas_TipoAsignacion_Desc;


            List<PLA_TipoEstadoPlaza> estados;

            // A block can only take the blocked state. An ordinary assignment can take any other
            // state, limited further by the service: occupied is kept only if the service can be
            // occupied, and reserved only if it can be reserved.
            if (_EsBloqueo)
                estados = _DC.PLA_TipoEstadoPlazas.Where(x => x.ID == (byte)EnumTipoSistema.Bloqueada).ToList();
            else
            {
                estados = _DC.PLA_TipoEstadoPlazas.Where(x => x.ID != (byte)EnumTipoSistema.Bloqueada).ToList();

                if (!_Servicio.Ocupable)
                    estados.RemoveAll(x => x.ID == (byte)EnumTipoSistema.Ocupada);
                if (!_Servicio.Reservable)
                    estados.RemoveAll(x => x.ID == (byte)EnumTipoSistema.Reservada);
            }

            // States are bound by ID, which the handler casts back to byte.
            cmbEstados.SetDataSource(estados, "Nombre", "ID");
            gestor.Configuracion.Add(cmbEstados);


            var cmbMotivos = new GestorClase.CampoCombo();
            cmbMotivos.Nombre = "IDTipoMotivoAsignacion";
            cmbMotivos.Etiqueta = Resources.ModuloPlazas_MotivoAsignacion;
            cmbMotivos.TextoAyuda = Resources.ModuloPlazas_MotivoAsignacion_Desc;
            // Only the reasons linked to the current service are offered; leaving the combo empty
            // stores no reason.
            cmbMotivos.SetDataSource(_Servicio.PLA_TipoMotivoAsignacions.ToList(), "Nombre", "ID");
            gestor.Configuracion.Add(cmbMotivos);


            var txtObservaciones = new GestorClase.CampoTexto();
            txtObservaciones.Nombre = "Observaciones";
            txtObservaciones.Etiqueta = Resources.ApartadoServicio_Observaciones;
            txtObservaciones.TextoAyuda = Resources.ApartadoServicio_Observaciones_Desc;
            txtObservaciones.MultiLinea = true;
            txtObservaciones.Altura = 60;
            txtObservaciones.EnOrigenDatos = true;

            gestor.Configuracion.Add(txtObservaciones);

            // Notes are filled from the assignment by the data source, and the two combos get
            // their values set directly afterwards.
            gestor.EscribirDatosEnControles();
            cmbEstados.Valor = _Asignacion.IDTipoEstadoPlaza;
            cmbMotivos.Valor = _Asignacion.IDTipoMotivoAsignacion;
             
            // Crear dialogo
            var dialogo = new PGDialogoModal();

            string titulo;
            string subtitulo;

            // The step number follows the same three- or four-step count as the other dialogs.
            if (_EsBloqueo || !_EsNuevo)
                titulo = string.Format(Resources.ModuloPlazas_Paso, 3, 3);
            else
                titulo = string.Format(Resources.ModuloPlazas_Paso, 4, 4);
            titulo += Resources.ApartadoServicio_InformacionAsignacion;

            subtitulo = Resources.ApartadoServicio_InformacionAsignacion_Desc;


            dialogo.OnSiguiente += dialogoInformacion_OnSiguiente;
            // Finalizar mode marks this as the last dialog. Its Next handler both stores the
            // choices and, for new assignments, saves them.
            dialogo.Mostrar(titulo, subtitulo, gestor, PGDialogoModal.TModo.Finalizar);
            var resultado = dialogo.BotonPulsado;
            dialogo.Dispose();

            return resultado;
        }





        /// <summary>
        /// Final handler: it requires a state, copies the bound notes back, and resolves the chosen
        /// state and optional reason to entities. It then saves new assignments or finishes an edit
        /// and shows a success message. Any exception in that part is shown and rejects the step,
        /// so Finish can be tried again.
        /// </summary>
        bool dialogoInformacion_OnSiguiente(object sender)
        {
            GestorClase gc = (sender as PGDialogoModal).Control as GestorClase;

            if (gc["IDTipoEstadoPlaza"].Valor == null)
            {
                gc["IDTipoEstadoPlaza"].Error = Resources.ApartadoServicio_ErrorNoTipoAsignacion;
                return false;
            }

            // Writes bound fields such as Observaciones from the controls into _Asignacion before
            // it is copied for other places.
            gc.LeerDatosDeControles();

            _Asignacion.PLA_TipoEstadoPlaza = _DC.PLA_TipoEstadoPlazas.FirstOrDefault(x => x.ID == (byte)gc["IDTipoEstadoPlaza"].Valor);

            if (gc["IDTipoMotivoAsignacion"].Valor == null)
                _Asignacion.PLA_TipoMotivoAsignacion = null;
            else
                _Asignacion.PLA_TipoMotivoAsignacion = _DC.PLA_TipoMotivoAsignacions.FirstOrDefault(x => x.ID == (int)gc["IDTipoMotivoAsignacion"].Valor);
            
            
            try
            {
                if (_EsNuevo)
                {  
                    // Copies queued by an earlier Finish whose save failed are taken back, so each
                    // place gets one row.
                    foreach (var asig in _ListaAsignaciones.Where(x => x != _Asignacion)) _DC.PLA_AsignacionPlazas.DeleteOnSubmit(asig);
                    _ListaAsignaciones.Clear();
                    // The first selected place reuses _Asignacion itself and every further place
                    // gets a copy. For example, three selected places give _Asignacion plus two
                    // new rows, all inserted and submitted in one SubmitChanges.
                    var primero = true;
                    foreach (var plaza in _PlazasSeleccionadas)
                    {
                        PLA_AsignacionPlaza asig;
                        if (primero==false)                        
                            asig = CopiarAsignacion(_Asignacion);                        
                        else
                        {
                            asig = _Asignacion;
                            primero = false;
                        }

                        asig.PLA_Plaza = plaza;
                        _DC.PLA_AsignacionPlazas.InsertOnSubmit(asig);
                        _ListaAsignaciones.Add(asig);
                    }   

                    // After a successful save, the server is told that places changed.
                    _DC.SubmitChanges();
                    PGFContenedorCliente.IContenedorCliente.EnviarEventoAlServidor(new PGEvento_CambioPlaza());                    
                }
                else
                {
                    // The place step allows exactly one place on edits, so First takes it; nothing
                    // is submitted on this path.
                    _Asignacion.PLA_Plaza = _PlazasSeleccionadas.First();
                    // The list is a field that lives as long as this object, so it is cleared
                    // before the edited assignment is added, as in the new-assignment branch.
                    _ListaAsignaciones.Clear();
                    _ListaAsignaciones.Add(_Asignacion);
                }
            }
            catch (Exception ex)
            {
                PGMessageBox.Avisar(Resources.ModuloPlazas_ErrorAsignandoPlaza + ex.Message, Resources.ModuloPlazas_AccionAsignarPlaza);
                return false; 
            }

            // Four messages: created or modified, each for a block or for an ordinary assignment.
            if (_EsNuevo) 
                if (_EsBloqueo)
                    PGMessageBox.Informar(Resources.ModuloPlazas_BloqueoCreadoOK, Resources.ModuloPlazas_AccionTituloGrupoBloqueos);
                else
                    PGMessageBox.Informar(Resources.ModuloPlazas_AsignacionCreadaOK, Resources.ModuloPlazas_AccionTituloGrupoAsignacion);
            else
                if (_EsBloqueo)
                    PGMessageBox.Informar(Resources.ModuloPlazas_BloqueoModificadoOK, Resources.ModuloPlazas_AccionTituloGrupoBloqueos);
                else
                    PGMessageBox.Informar(Resources.ModuloPlazas_AsignacionModificadaOK, Resources.ModuloPlazas_AccionTituloGrupoAsignacion);

            return true;
        }

        /// <summary>
        /// Copies every field it sets, all but the ID, into a new assignment that is not yet
        /// inserted; the caller replaces the place right after.
        /// </summary>
        PLA_AsignacionPlaza CopiarAsignacion(PLA_AsignacionPlaza asignacion)
        {
            var asign = new PLA_AsignacionPlaza();
            asign.CLI_Cliente = asignacion.CLI_Cliente;
            asign.PLA_Plaza = asignacion.PLA_Plaza;
            asign.PLA_TipoEstadoPlaza = asignacion.PLA_TipoEstadoPlaza;
            asign.PLA_TipoMotivoAsignacion = asignacion.PLA_TipoMotivoAsignacion;
            asign.FechaFin = asignacion.FechaFin;
            asign.FechaInicio = asignacion.FechaInicio;
            asign.MinutoFin = asignacion.MinutoFin;
            asign.MinutoInicio = asignacion.MinutoInicio;                        
            asign.Observaciones = asignacion.Observaciones;
            asign.Lunes = asignacion.Lunes;
            asign.Martes = asignacion.Martes;
            asign.Miercoles = asignacion.Miercoles;
            asign.Jueves = asignacion.Jueves;
            asign.Viernes = asignacion.Viernes;
            asign.Sabado = asignacion.Sabado;
            asign.Domingo = asignacion.Domingo;

            return asign;
        }

        #endregion
    }
}
