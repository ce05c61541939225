/*
 * Edits one place service (a PLA_ServicioPlaza record) inside an entity window. The general data
 * goes through the _GCInfoBasica field manager; shifts, place types, places and assignment reasons
 * each have their own grid. EscribirDatosEnControles copies ServicioActual into the controls,
 * ValidarControles checks them and LeerDatosDeControles copies them back. Each grid row keeps its
 * entity in Tag, so the edit, delete and save code works on the objects rather than on cell text.
 * New items join the service's collections as soon as their PGDialogoModal is accepted, while
 * deletions go to the database at once through ServicioPlazas.DC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PGNucleo.Controles;
using PGNucleo;
using PAComun;
using System.ComponentModel;
using BD;

namespace Modulo_GestionPlazas
{
    public partial class FEntidad_ServicioPlazas : PGVentanaEntidad, PGIFormularioEntidad
    {
        /// <summary>
        /// Set by the picture control's ImagenModificada event and cleared after each load; while
        /// it is false, LeerDatosDeControles leaves the stored PAC_Imagen untouched.
        /// </summary>
        bool _ImagenModificada;
        /// <summary>
        /// Entidad de la plaza.
        /// </summary>
        Entidad_ServicioPlazas ServicioPlazas
        {
            // Entidad comes from the PGVentanaEntidad base; this gives null both when it is unset
            // and when it holds another type.
            get
            {
                if (Entidad == null)
                    return null;
                return Entidad as Entidad_ServicioPlazas;
            }
        }
        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public FEntidad_ServicioPlazas()
        {
            // When PGVentana.InicializarComponentes is false, the controls are never created and
            // every designer field stays null, so no member that touches a control can run on such
            // an instance.
            if (!PGVentana.InicializarComponentes)
                return;
            InitializeComponent();
        }

        /// <summary>
        /// Clase de la entidad que gestiona este formulario.
        /// </summary>
        public Type ClaseEntidad
        {
            // Returned through PGIFormularioEntidad to say which entity class this form edits.
            get { return typeof(Entidad_ServicioPlazas); }
        }
        /// <summary>
        /// Esta función se llama cuando el formulario debe mostrar en pantalla lo
        /// que mantiene en memoria el sistema.
        /// </summary>
        public void EscribirDatosEnControles()
        {
            // Every access here goes through ServicioActual, so the entity and its current service
            // must be set before this runs.
            if (!ServicioPlazas.ServicioActual.Modificable)
                TextoEspecial = Properties.Resources.ApartadoServicio_SoloLectura;
            else
                TextoEspecial = "";
            // Only categories 0 to 2 follow the service's Modificable flag: general data with
            // shifts, place types and places. Category 3, the assignment reasons, keeps its
            // designer setting of editable.
            Categorias[0].SoloLectura = !ServicioPlazas.ServicioActual.Modificable;
            Categorias[1].SoloLectura = !ServicioPlazas.ServicioActual.Modificable;
            Categorias[2].SoloLectura = !ServicioPlazas.ServicioActual.Modificable;

            // Datos para este formulario
            (_GCInfoBasica["IDTipoAsistencia"] as GestorClase.CampoCombo).SetDataSource(ServicioPlazas.ListaTipoAsistencia, "Nombre", "ID");

            // The combo's list is filled above before the record is bound and written, so the list
            // already exists when the stored IDTipoAsistencia is put into it.
            _GCInfoBasica.OrigenDatos = new GestorClase.OrigenDatos_Objeto(typeof(PLA_ServicioPlaza), ServicioPlazas.ServicioActual);
            // This writes only the fields marked EnOrigenDatos in the designer. Propiedades and
            // IDCalendarioAsignacion lack that mark, so they are filled by hand below.
            _GCInfoBasica.EscribirDatosEnControles();

            // The three boolean flags become the codes the Load handler gave the multi-select:
            // Ocupable 1, Reservable 2, Bloqueable 3. For example, a service that is Ocupable and
            // Bloqueable shows as [1, 3].
            List<object> lProp = new List<object>();
            if (ServicioPlazas.ServicioActual.Ocupable)
                lProp.Add(1);
            if (ServicioPlazas.ServicioActual.Reservable)
                lProp.Add(2);
            if (ServicioPlazas.ServicioActual.Bloqueable)
                lProp.Add(3);
            (_GCInfoBasica["Propiedades"] as GestorClase.CampoComboCheck).Valor = lProp;

            // The field is assigned directly because the designer does not bind it to the record;
            // LeerDatosDeControles turns the chosen ID back into a PAC_Calendario.
            _GCInfoBasica["IDCalendarioAsignacion"].Valor = ServicioPlazas.ServicioActual.IDCalendarioAsignacion;

            // A service with no image record clears the picture, and ValidarControles will then
            // ask for one before saving.
            if (ServicioPlazas.ServicioActual.PAC_Imagen != null)
                _ImagenServicioPlazas.Imagen = ServicioPlazas.ServicioActual.PAC_Imagen.LeerImagen();
            else
                _ImagenServicioPlazas.Imagen = null;
            // Reset after the picture is assigned, so only changes made after loading count as a
            // new image.
            _ImagenModificada = false;

            // Leo los turnos
            _DGVTurnos.Rows.Clear();
            // Sorted by start hour only, so two shifts in the same hour keep their stored order,
            // because LINQ OrderBy is stable. Rows.Add(1) returns the new row's index, which the
            // helper fills.
            foreach (PLA_TurnoServicioPlaza turno in ServicioPlazas.ServicioActual.PLA_TurnoServicioPlazas.OrderBy(x => x.HoraInicio).ToList())
                InsertarFilaTurno(_DGVTurnos.Rows.Add(1), turno);

            // Leo los tipos de plaza
            _DGVTiposPlaza.Rows.Clear();
            // Place types are listed in collection order, with no sorting.
            foreach (PLA_TipoPlaza tipo in ServicioPlazas.ServicioActual.PLA_TipoPlazas)
                InsertarFilaTiposPlaza(_DGVTiposPlaza.Rows.Add(1), tipo);

            // Leo las plazas
            _DGVPlazas.Rows.Clear();
            // Places come from ListaPlazasAsociadas on the service rather than from the place
            // types directly.
            foreach (PLA_Plaza plaza in ServicioPlazas.ServicioActual.ListaPlazasAsociadas)
                InsertarFilaPlaza(_DGVPlazas.Rows.Add(1), plaza);

            // Leo los motivos de asignación.
            _DGVMotivosAsignacion.Rows.Clear();
            // Assignment reasons are listed in collection order, one row per reason, each tagged
            // with its entity.
            foreach (PLA_TipoMotivoAsignacion motivo in ServicioPlazas.ServicioActual.PLA_TipoMotivoAsignacions)
                InsertarFilaMotivoAsignacion(_DGVMotivosAsignacion.Rows.Add(1), motivo);
        }

        /// <summary>
        /// Esta función lleva al sistema los datos que se han ido completando
        /// sobre los controles del formulario.
        /// </summary>
        public void LeerDatosDeControles()
        {
            // Writes the bound fields into ServicioActual first; the unbound fields and the grids
            // are applied afterwards.
            _GCInfoBasica.LeerDatosDeControles();
            // Codes 1, 2 and 3 map back to the flags, so any code not ticked sets its flag to
            // false. The same field is fetched again on each of the next lines.
            ServicioPlazas.ServicioActual.Ocupable = ((_GCInfoBasica["Propiedades"] as GestorClase.CampoComboCheck).Valores as List<object>).Contains(1);
            ServicioPlazas.ServicioActual.Reservable = ((_GCInfoBasica["Propiedades"] as GestorClase.CampoComboCheck).Valores as List<object>).Contains(2);
            ServicioPlazas.ServicioActual.Bloqueable = ((_GCInfoBasica["Propiedades"] as GestorClase.CampoComboCheck).Valores as List<object>).Contains(3);
            // An empty combo clears the calendar. An ID missing from ListaCalendarios also ends up
            // as null, through FirstOrDefault.
            if (_GCInfoBasica["IDCalendarioAsignacion"].Valor != null)
                ServicioPlazas.ServicioActual.PAC_Calendario = ServicioPlazas.ListaCalendarios.FirstOrDefault(x => x.ID == (int)_GCInfoBasica["IDCalendarioAsignacion"].Valor);
            else
                ServicioPlazas.ServicioActual.PAC_Calendario = null;
            // El tipo de asistencia.
            ServicioPlazas.ServicioActual.PLA_TipoAsistencia = ServicioPlazas.ListaTipoAsistencia.FirstOrDefault(x => x.ID == (int)_GCInfoBasica["IDTipoAsistencia"].Valor);
            // Si se ha modificado la imagen, se actualiza.
            if (_ImagenModificada)
            {
                // Eliminamos la imagen existente.
                if (ServicioPlazas.ServicioActual.PAC_Imagen != null)
                    ServicioPlazas.ServicioActual.PAC_Imagen.EliminarDeBD(ServicioPlazas.DC);
                // The old image record is deleted from the database through DC above. A new
                // PAC_Imagen is then built from the control's picture and stored under the service
                // name.
                ServicioPlazas.ServicioActual.PAC_Imagen = null;
                ServicioPlazas.ServicioActual.PAC_Imagen = new PAC_Imagen();
                ServicioPlazas.ServicioActual.PAC_Imagen.EscribirImagen(_ImagenServicioPlazas.Imagen, ServicioPlazas.ServicioActual.Nombre);
            }
            // Si el servicio es de tipo 'Por turnos', cargo los turnos.
            ServicioPlazas.ServicioActual.PLA_TurnoServicioPlazas.Clear();
            // Shifts are kept only for the shift attendance type. For any other type the
            // collection stays empty after the Clear above, so turns listed in the grid are
            // dropped from the entity.
            if ((int)_GCInfoBasica["IDTipoAsistencia"].Valor == (int)PLA_TipoAsistencia.EnumTipoSistema.Turnos)
                foreach (DataGridViewRow fila in _DGVTurnos.Rows)
                    ServicioPlazas.ServicioActual.PLA_TurnoServicioPlazas.Add(fila.Tag as PLA_TurnoServicioPlaza);
        }

        /// <summary>
        /// Esta función comprueba la validez de los datos introducidos en los
        /// controles del formulario.
        /// </summary>
        public bool ValidarControles()
        {
            // Once the field manager passes, the later checks do not stop at the first failure, so
            // every error message is shown in a single pass.
            bool Correcto = true;
            // A failure in the generic field checks returns at once, so the checks below never see
            // an empty IDTipoAsistencia when they cast it to int.
            if (!_GCInfoBasica.ValidarCampos())
                return false;
            // El servicio no puede ser por turnos si no tiene turnos.
            if ((int)_GCInfoBasica["IDTipoAsistencia"].Valor == (int)PLA_TipoAsistencia.EnumTipoSistema.Turnos && _DGVTurnos.Rows.Count == 0)
            {
                // The shift check counts grid rows, because those rows are what
                // LeerDatosDeControles will store.
                MostrarErrorGeneral(Properties.Resources.ApartadoServicio_ServicioPorTurnosSinTurnos);
                Correcto = false;
            }
            // El servicio debe tener obligatoriamente una imagen asociada
            if (_ImagenServicioPlazas.Imagen == null)
            {
                // The picture control's current image is checked, not the saved record, so an
                // image chosen in this session satisfies the rule.
                MostrarErrorGeneral(Properties.Resources.FEntidad_ServicioPlazas_EsObligatorioQueElServicioDePlazasTengaUnaImagenAsociada);
                Correcto = false;
            }
            // Debe tener al menos una propiedad
            if (((_GCInfoBasica["Propiedades"] as GestorClase.CampoComboCheck).Valores as List<object>).Count == 0)
            {
                // An empty Propiedades selection is reported on the field itself rather than as a
                // general message, because all three flags would otherwise be saved as false.
                _GCInfoBasica["Propiedades"].Error = Properties.Resources.FEntidad_ServicioPlazas_ErrorNoPropiedadesDelServicio;
                Correcto = false;
            }
            // This is false if any one of the three checks failed.
            return Correcto;
        }
        /// <summary>
        /// El botón eliminar sólo está activo si el servicio es eliminable.
        /// </summary>
        public override bool BotonEliminarActivo
        {
            // Overrides the base window's delete button state using the service's own Eliminable
            // flag.
            get { return ServicioPlazas.ServicioActual.Eliminable; }
        }

        /// <summary>
        /// Runs on the form's Load event and only sets up texts and combo lists. The record's
        /// values are written later by EscribirDatosEnControles.
        /// </summary>
        private void FEntidad_ServicioPlazas_Load(object sender, EventArgs e)
        {
            // Category 3 takes its title and description from resources at run time, unlike the
            // other categories, which take them from the designer resources.
            Categorias[3].Titulo = Properties.Resources.ApartadoServicio_MotivoAsignacion;
            Categorias[3].Descripcion = Properties.Resources.ApartadoServicio_MotivoAsignacion_Desc;

            // Repainting is paused while several fields change label and help text, then switched
            // back on once the lists are set.
            _GCInfoBasica.SuspenderRepintado = true;
            _GCInfoBasica["IDTipoAsistencia"].Etiqueta = Properties.Resources.ApartadoServicio_TipoAsistencia;            
            _GCInfoBasica["IDTipoAsistencia"].TextoAyuda = Properties.Resources.ApartadoServicio_TipoAsistencia_Desc;            
            _GCInfoBasica["Propiedades"].Etiqueta = Properties.Resources.ApartadoServicio_Propiedades;
            _GCInfoBasica["Propiedades"].TextoAyuda = Properties.Resources.ApartadoServicio_Propiedades_Desc;
            _GCInfoBasica["IDCalendarioAsignacion"].Etiqueta = Properties.Resources.ApartadoServicio_CalendarioAsignacion;            
            _GCInfoBasica["IDCalendarioAsignacion"].TextoAyuda = Properties.Resources.ApartadoServicio_CalendarioAsignacion_Desc;
            _GCInfoBasica["Codigo"].Etiqueta = Properties.Resources.ApartadoServicio_Codigo;
            _GCInfoBasica["Codigo"].TextoAyuda = Properties.Resources.ApartadoServicio_Codigo_Desc;
            _GCInfoBasica["PermitirVariasPlazasPorCliente"].Etiqueta = Properties.Resources.ApartadoServicio_PermitirVariasPlazasPorCliente;
            _GCInfoBasica["PermitirVariasPlazasPorCliente"].TextoAyuda= Properties.Resources.ApartadoServicio_PermitirVariasPlazasPorCliente_Desc;

            // The display texts come from resources, while the values 1, 2 and 3 are the codes
            // that EscribirDatosEnControles and LeerDatosDeControles use for the three flags.
            List<ParCombo> lProp = new List<ParCombo>();
            lProp.Add(new ParCombo(Properties.Resources.ApartadoServicio_Ocupable, 1));
            lProp.Add(new ParCombo(Properties.Resources.ApartadoServicio_Reservable, 2));
            lProp.Add(new ParCombo(Properties.Resources.ApartadoServicio_Bloqueable, 3));
            (_GCInfoBasica["Propiedades"] as GestorClase.CampoComboCheck).SetDataSource(lProp, "Texto", "Valor");

            (_GCInfoBasica["IDCalendarioAsignacion"] as GestorClase.CampoCombo).SetDataSource(ServicioPlazas.ListaCalendarios, "Nombre", "ID");
            // The calendar combo is filled here, once, from ListaCalendarios. The tipo de
            // asistencia combo is filled later, in EscribirDatosEnControles.
            _GCInfoBasica.SuspenderRepintado = false;
            
            // The description is set to an empty string, so only the title identifies the shifts
            // panel.
            _PanelTurnos.Titulo = Properties.Resources.ApartadoServicio_GestionTurnos;
            _PanelTurnos.Descripcion = "";
            // The column is looked up by its designer name, "Info".
            _DGVTurnos.Columns["Info"].HeaderText = Properties.Resources.ApartadoServicio_PropiedadesTurno;

            // Headers are looked up through the columns' Name values, so renaming a column in the
            // designer keeps these lookups working.
            _DGVPlazas.Columns[Col_PlazaTipo.Name].HeaderText = Properties.Resources.ApartadoServicio_TipoPlaza;
            _DGVPlazas.Columns[Col_InfoPlaza.Name].HeaderText = Properties.Resources.ModuloPlazas_Plaza;

            // Motivos de asignación.
            _PanelMotivosAsignacion.Titulo = Properties.Resources.ApartadoServicio_MotivoAsignacion;

        }

        /// <summary>
        /// Raised by the picture control; it only sets the flag, and the image is stored later,
        /// when LeerDatosDeControles runs.
        /// </summary>
        private void _ImagenServicioPlazas_ImagenModificada(object sender)
        {
            _ImagenModificada = true;
        }

        /// <summary>
        /// Shared change handler for the general fields; only IDTipoAsistencia is acted on, and
        /// other fields pass through.
        /// </summary>
        private void _GCInfoBasica_ValorCambiado(object sender, GestorClase.Campo campo, EventArgs e)
        {
            // Matched by the field's Nombre string, the same key the designer gave campoCombo1.
            if (campo.Nombre == "IDTipoAsistencia")
            {
                // The sender is the field manager that raised the event, so the value is read from
                // it.
                var config = sender as GestorClase;
                // A cleared combo leaves the shifts panel as it was, with neither shown nor hidden
                // forced.
                if (config["IDTipoAsistencia"].Valor == null)
                    return;
                // The shifts panel is visible only for the shift attendance type, the same value
                // that saving and validation test.
                if ((int)config["IDTipoAsistencia"].Valor == (int)PLA_TipoAsistencia.EnumTipoSistema.Turnos)
                    _PanelTurnos.Visible = true;
                else
                    _PanelTurnos.Visible = false;
            }
        }

        #region DGV Turnos
        /// <summary>
        /// Inserta una fila en el DGV para un turno solicitado.
        /// </summary>
        /// <param name="fila"></param>
        /// <param name="turno"></param>
        void InsertarFilaTurno(int fila, PLA_TurnoServicioPlaza turno)
        {
            // Used both for a new row, where the index comes from Rows.Add, and to refresh an
            // existing row after an edit, where the index is CurrentRow.Index.
            DataGridViewRow filaDGV = _DGVTurnos.Rows[fila];
            // The Tag is the only link from the row back to its PLA_TurnoServicioPlaza; editing,
            // deleting and saving all read it.
            filaDGV.Tag = turno;
            // D2 pads each part to two digits, so hour 9 and minute 5 show as "09:05".
            filaDGV.Cells["HoraInicio"].Value = string.Format("{0:D2}:{1:D2}", turno.HoraInicio, turno.MinutoInicio);
            filaDGV.Cells["HoraFin"].Value = string.Format("{0:D2}:{1:D2}", turno.HoraFin, turno.MinutoFin);
            // Name and description share one cell as a PGTextoCompuesto.
            filaDGV.Cells["Info"].Value = new PGTextoCompuesto(turno.Nombre, turno.Descripcion);
        }
        /// <summary>
        /// Evento que salta cuando se pulsa el botón para eliminar un turno.
        /// </summary>
        /// <param name="sender"></param>
        private void _PanelTurnos_BotonEliminarPulsado(object sender)
        {
            // Nothing happens when no row is selected.
            if (_DGVTurnos.CurrentRow == null)
                return;
            // After confirmation the shift is removed from the database through DC at once, before
            // the form is saved. The entity collection is rebuilt from the remaining rows in
            // LeerDatosDeControles.
            if (PGMessageBox.Preguntar(Properties.Resources.ApartadoServicio_EliminarTurnoPreguntar, Properties.Resources.ApartadoServicio_ApartadoNombre))
            {
                (_DGVTurnos.CurrentRow.Tag as PLA_TurnoServicioPlaza).EliminarDeBD(ServicioPlazas.DC);
                // The row is removed after EliminarDeBD, so if that call throws, the row stays in
                // the grid.
                _DGVTurnos.Rows.Remove(_DGVTurnos.CurrentRow);
            }
        }

        /// <summary>
        /// A new, empty shift is filled in by the dialog and kept only if the dialog is accepted.
        /// </summary>
        private void _PanelTurnos_BotonNuevoPulsado(object sender)
        {
            // If the dialog is cancelled, this object is dropped and never reaches the collection
            // or the grid.
            PLA_TurnoServicioPlaza turno = new PLA_TurnoServicioPlaza();
            // The shift is added to the collection only after the dialog closes, so the list given
            // to the editor does not include it.
            if (MostrarVentanaEdicionTurno(Properties.Resources.ApartadoServicio_NuevoTurno, turno))
            {
                // The shift joins ServicioActual right away and is also appended to the grid, so
                // it sits after the sorted rows until the next load.
                ServicioPlazas.ServicioActual.PLA_TurnoServicioPlazas.Add(turno);
                InsertarFilaTurno(_DGVTurnos.Rows.Add(1), turno);
            }

        }

        /// <summary>
        /// Handler for the shifts panel's edit button; it passes straight to EditarTurno.
        /// </summary>
        private void _PanelTurnos_BotonEditarPulsado(object sender)
        {
            // EditarTurno reads the selected row, so edit works only with a row selected.
            EditarTurno();
        }
        /// <summary>
        /// Función que edita el turno que está en el datagrid de turnos.
        /// </summary>
        void EditarTurno()
        {
            // Edit needs a selected row; without one it returns without opening a dialog.
            if (_DGVTurnos.CurrentRow == null)
                return;
            // The dialog edits this object in place, so the same instance stays in the collection
            // and in the row Tag.
            PLA_TurnoServicioPlaza turno = _DGVTurnos.CurrentRow.Tag as PLA_TurnoServicioPlaza;
            // The row is redrawn only when the dialog is accepted. Rejected input never reaches
            // the object, because dialogo_OnAceptar copies the values only after validation
            // passes.
            if (MostrarVentanaEdicionTurno(Properties.Resources.ApartadoServicio_EditandoTurno, turno))
                InsertarFilaTurno(_DGVTurnos.CurrentRow.Index, turno);
        }

        /// <summary>
        /// Shared by new and edit; the title is the only part that differs between the two cases.
        /// </summary>
        bool MostrarVentanaEdicionTurno(string titulo, PLA_TurnoServicioPlaza turno)
        {
            // A fresh editor is made for each call and is given the shift to fill in.
            FEditarTurno control = new FEditarTurno();
            // A new list holding the current shifts, presumably for comparison inside
            // FEditarTurno. When editing, it includes the shift being edited; for a new shift it
            // does not.
            control.ListaTurnos = ServicioPlazas.ServicioActual.PLA_TurnoServicioPlazas.ToList();
            control.Turno = turno;
            // One dialog per call; its accept event is wired to dialogo_OnAceptar.
            PGDialogoModal dialogo = new PGDialogoModal();
            // Accept is routed to dialogo_OnAceptar, which validates the editor and copies its
            // values into the shift.
            dialogo.OnAceptar += new PGDialogoModal.Delegate_General(dialogo_OnAceptar);
            // Mostrar returns whether the dialog was accepted, and the dialog is disposed before
            // that result is returned.
            bool res = dialogo.Mostrar(titulo, "", control);
            dialogo.Dispose();
            return res;
        }
        /// <summary>
        /// Evento salta cuando el dialogo modal que se mostró en pantalla se cierra 
        /// mediante el botón de aceptar.
        /// </summary>
        /// <param name="sender"></param>
        /// <returns>True si está todo correcto.</returns>
        bool dialogo_OnAceptar(object sender)
        {
            // The dialog's hosted control is the FEditarTurno created in
            // MostrarVentanaEdicionTurno.
            FEditarTurno control = (sender as PGDialogoModal).Control as FEditarTurno;
            // When validation fails, nothing is read, so the shift keeps its previous values and
            // false is returned.
            if (control.Validar())
            {
                // Copies the editor's values into the shift object that was passed to it as Turno.
                control.LeerDatosDeControles();
                // Returns true only after the values have been copied into the shift.
                return true;
            }
            // False is returned without reading the controls.
            return false;
        }
        #endregion
        #region DGV Motivos Asignación

        /// <summary>
        /// Inserta una fila en el DGV para un motivo solicitado.
        /// </summary>
        /// <param name="fila"></param>
        /// <param name="motivo"></param>
        void InsertarFilaMotivoAsignacion(int fila, PLA_TipoMotivoAsignacion motivo)
        {
            // The same helper fills new rows and refreshes edited ones, and it stores the reason
            // in Tag.
            DataGridViewRow filaDGV = _DGVMotivosAsignacion.Rows[fila];
            // The Tag is what the edit and delete handlers read to find the reason behind the row.
            filaDGV.Tag = motivo;
            // The cell is addressed through Col_InfoMotivo.Name rather than a literal string.
            filaDGV.Cells[Col_InfoMotivo.Name].Value = new PGTextoCompuesto(motivo.Nombre, motivo.Descripcion);
        }
        /// <summary>
        /// Handler for the reasons panel's edit button; it passes straight to
        /// EditarMotivoAsignacion.
        /// </summary>
        private void _PanelMotivosAsignacion_BotonEditarPulsado(object sender)
        {
            // EditarMotivoAsignacion returns at once when no row is selected.
            EditarMotivoAsignacion();
        }

        /// <summary>
        /// Removes the selected reason from the database at once after confirmation.
        /// </summary>
        private void _PanelMotivosAsignacion_BotonEliminarPulsado(object sender)
        {
            // Nothing happens when no row is selected.
            if (_DGVMotivosAsignacion.CurrentRow == null)
                return;
            // The reason is deleted through DC before its row is removed, so if the delete throws,
            // the row remains.
            if (PGMessageBox.Preguntar(Properties.Resources.FEntidad_ServicioPlazas_PreguntarEliminarMotivo, Properties.Resources.ModuloPlazas_ModuloNombre))
            {
                (_DGVMotivosAsignacion.CurrentRow.Tag as PLA_TipoMotivoAsignacion).EliminarDeBD(ServicioPlazas.DC);
                // Removes only the grid row; the database delete above has already run.
                _DGVMotivosAsignacion.Rows.Remove(_DGVMotivosAsignacion.CurrentRow);
            }
        }

        /// <summary>
        /// Creates a reason and, if the dialog is accepted, adds it to ServicioActual and to the
        /// grid.
        /// </summary>
        private void _PanelMotivosAsignacion_BotonNuevoPulsado(object sender)
        {
            // If the dialog is cancelled, this object is dropped and never added anywhere.
            PLA_TipoMotivoAsignacion motivo = new PLA_TipoMotivoAsignacion();
            // The reason joins the collection only after the dialog is accepted.
            if (MostrarVentanaEditarMotivoAsignacion(Properties.Resources.ApartadoServicio_MotivoAsignacionNuevo, motivo))
            {
                // The reason is added to PLA_TipoMotivoAsignacions right away, not when the form
                // is saved.
                ServicioPlazas.ServicioActual.PLA_TipoMotivoAsignacions.Add(motivo);
                // The new row is appended to the end of the grid and tagged with the reason.
                InsertarFilaMotivoAsignacion(_DGVMotivosAsignacion.Rows.Add(1), motivo);
            }
        }
        /// <summary>
        /// Edita el motivo de asignación que tenga selecionado.
        /// </summary>
        void EditarMotivoAsignacion()
        {
            // Edit needs a selected row; without one it returns without opening a dialog.
            if (_DGVMotivosAsignacion.CurrentRow == null)
                return;
            // The same instance is edited in place, so the row Tag and the collection need no
            // update.
            PLA_TipoMotivoAsignacion motivo = _DGVMotivosAsignacion.CurrentRow.Tag as PLA_TipoMotivoAsignacion;
            // The row text is refreshed only on accept, and the object is changed only after
            // validation passes in Dialogo_OnAceptar.
            if (MostrarVentanaEditarMotivoAsignacion(Properties.Resources.ApartadoServicio_MotivoAsignacionEditar, motivo))
                InsertarFilaMotivoAsignacion(_DGVMotivosAsignacion.CurrentRow.Index, motivo);
        }

        /// <summary>
        /// Builds a generic field manager over the reason object and shows it in a modal dialog.
        /// </summary>
        bool MostrarVentanaEditarMotivoAsignacion(string titulo, PLA_TipoMotivoAsignacion motivo)
        {
            GestorClase control = new GestorClase();
            // Binding to the live reason means that LeerDatosDeControles in Dialogo_OnAceptar
            // writes straight into it.
            GestorClase.OrigenDatos_Objeto origen = new GestorClase.OrigenDatos_Objeto(typeof(PLA_TipoMotivoAsignacion), motivo);
            control.OrigenDatos = origen;
            // Rebuilds the field list from the bound type. The indexer lookups below depend on it
            // producing the fields ID, IDServicioPlaza, Nombre and Descripcion.
            control.RegenerarConfiguracionDefecto();

            // Repainting is paused while the generated fields are hidden and relabelled.
            control.SuspenderRepintado = true;
            control.MostrarCabecera = false;
            // The key and the parent link are hidden, so only the name and description can be
            // edited.
            control["ID"].Visible = false;
            control["IDServicioPlaza"].Visible = false;
            control["Nombre"].Etiqueta = Properties.Resources.ModuloPlazas_Nombre;
            control["Nombre"].TextoAyuda = Properties.Resources.ApartadoServicio_NombreMotivo_Desc;
            // Name is required, so the empty-name check falls to ValidarCampos in
            // Dialogo_OnAceptar.
            control["Nombre"].Obligatorio = true;
            control["Descripcion"].Etiqueta = Properties.Resources.ModuloPlazas_Descripcion;
            control["Descripcion"].TextoAyuda = Properties.Resources.ApartadoServicio_DescripcionMotivo_Desc;
            control["Descripcion"].Obligatorio = false;
            control.SuspenderRepintado = false;

            // Writes the reason's current values after the configuration is final, so the hidden
            // fields still get their values.
            control.EscribirDatosEnControles();

            // The dialog is disposed after Mostrar returns, whatever the result.
            PGDialogoModal dialogo = new PGDialogoModal();
            // Dialogo_OnAceptar is the accept handler shared by every dialog built on a
            // GestorClase.
            dialogo.OnAceptar += Dialogo_OnAceptar;
            // True means accepted, and by then the reason has already been updated.
            bool res = dialogo.Mostrar(titulo, "", control);
            dialogo.Dispose();
            return res;
        }
        /// <summary>
        /// Evento salta cuando el dialogo modal que se mostró en pantalla se cierra 
        /// mediante el botón de aceptar.
        /// </summary>
        /// <param name="sender"></param>
        /// <returns>True si está todo correcto.</returns>
        bool Dialogo_OnAceptar(object sender)
        {
            // Works for any dialog that hosts a GestorClase: reasons, place types, new places and
            // edited places.
            PGDialogoModal dialogo = sender as PGDialogoModal;
            // The hosted field manager is the one each caller built and bound before showing the
            // dialog.
            GestorClase control = dialogo.Control as GestorClase;
            // ValidarCampos also runs any ValidarCampo handler the caller attached, such as the
            // ones for place names and counts.
            if (control.ValidarCampos())
            {
                // Writes the field values into the bound object, or only keeps them in the fields
                // when there is none, as in the new-place dialog.
                control.LeerDatosDeControles();
                // True reports that the values were read.
                return true;
            }
            // False is returned without reading anything, so the bound object stays as it was.
            return false;
        }



        #endregion

        #region DGV T. Plaza

        /// <summary>
        /// Inserta una fila en el DGV para un tipo de plaza solicitado.
        /// </summary>
        /// <param name="fila"></param>
        /// <param name="tipo"></param>
        void InsertarFilaTiposPlaza(int fila, PLA_TipoPlaza tipo)
        {
            // Used for both new and refreshed rows; the place type itself goes into Tag.
            DataGridViewRow filaDGV = _DGVTiposPlaza.Rows[fila];
            // The Tag links the row back to its PLA_TipoPlaza for the edit and delete handlers.
            filaDGV.Tag = tipo;
			// The cell is addressed through Col_InfoTipo.Name rather than a literal string.
			filaDGV.Cells[Col_InfoTipo.Name].Value = new PGTextoCompuesto(tipo.Nombre, tipo.Descripcion);
        }

        /// <summary>
        /// Handler for the place types panel's edit button; it passes straight to EditarTipoPlaza.
        /// </summary>
        private void _PanelTiposPlaza_BotonEditarPulsado(object sender)
        {
            // EditarTipoPlaza returns at once when no row is selected.
            EditarTipoPlaza();
        }

        /// <summary>
        /// Asks for confirmation and deletes the selected place type from the database straight
        /// away.
        /// </summary>
        private void _PanelTiposPlaza_BotonEliminarPulsado(object sender)
        {
            // Nothing happens when no row is selected.
            if (_DGVTiposPlaza.CurrentRow == null)
                return;
            // The Tag holds the place type that EstaEnUso and EliminarDeBD work on.
            PLA_TipoPlaza tipo = _DGVTiposPlaza.CurrentRow.Tag as PLA_TipoPlaza;
            // EstaEnUso only decides which confirmation text appears; a type in use can still be
            // deleted once the user agrees.
            if (tipo.EstaEnUso())
            {
                // A type in use gets the stronger warning, and declining it cancels the delete.
                if (!PGMessageBox.Preguntar(Properties.Resources.FEntidad_ServicioPlazas_PreguntarEliminarTipoPlazaConInformacionAsociada, Properties.Resources.ApartadoServicio_TiposPlaza))
                    return;
            }
            else
            {
                // A type not in use gets the plain confirmation, and declining it also cancels.
                if (!PGMessageBox.Preguntar(Properties.Resources.FEntidad_ServicioPlazas_PreguntarEliminarTipoPlaza, Properties.Resources.ApartadoServicio_TiposPlaza))
                    return;
            }
            // A failed delete shows the exception's message; since the row is removed after
            // EliminarDeBD, it stays in the grid.
            try
            {
                // Deleted through ServicioPlazas.DC, so the change goes to the database before the
                // form is saved.
                tipo.EliminarDeBD(ServicioPlazas.DC);
                // This line is reached only when the delete above did not throw.
                _DGVTiposPlaza.Rows.Remove(_DGVTiposPlaza.CurrentRow);
            }
            catch (Exception E)
            {
                // The exception message is shown as it is, with no extra text.
                PGMessageBox.Avisar(E.Message, Properties.Resources.ApartadoServicio_TiposPlaza);
            }
        }

        /// <summary>
        /// Creates a place type and, if the dialog is accepted, adds it to ServicioActual and to
        /// the grid.
        /// </summary>
        private void _PanelTiposPlaza_BotonNuevoPulsado(object sender)
        {
            // If the dialog is cancelled, this object is dropped and never added anywhere.
            PLA_TipoPlaza tipo = new PLA_TipoPlaza();
            // The type joins PLA_TipoPlazas only after accept. From then on it is also offered in
            // the place dialogs, which read that collection.
            if (MostrarVentanaEditarTipoPlaza(Properties.Resources.ApartadoServicio_TiposPlazaNuevo, tipo))
            {
                // The type is added to PLA_TipoPlazas right away, not when the form is saved.
                ServicioPlazas.ServicioActual.PLA_TipoPlazas.Add(tipo);
                // The new row is appended to the end of the grid and tagged with the type.
                InsertarFilaTiposPlaza(_DGVTiposPlaza.Rows.Add(1), tipo);
            }
        }
        /// <summary>
        /// Edita el tipo de plaza que tenga selecionado.
        /// </summary>
        void EditarTipoPlaza()
        {
            // Edit needs a selected row; without one it returns without opening a dialog.
            if (_DGVTiposPlaza.CurrentRow == null)
                return;
            // The same instance is edited in place, so the row Tag and the collection need no
            // update.
            PLA_TipoPlaza tipo = _DGVTiposPlaza.CurrentRow.Tag as PLA_TipoPlaza;
            // The row text is refreshed only on accept, and the object is changed only after
            // validation passes in Dialogo_OnAceptar.
            if (MostrarVentanaEditarTipoPlaza(Properties.Resources.ApartadoServicio_TiposPlazaEditar, tipo))
                InsertarFilaTiposPlaza(_DGVTiposPlaza.CurrentRow.Index, tipo);
        }

        /// <summary>
        /// The same steps as the reason dialog, but with a PLA_TipoPlaza and its own help texts.
        /// </summary>
        bool MostrarVentanaEditarTipoPlaza(string titulo, PLA_TipoPlaza tipoPlaza)
        {

            // A new field manager is built for each call.
            GestorClase control = new GestorClase();
            // Bound to the live place type, so on accept the dialog writes straight into it.
            GestorClase.OrigenDatos_Objeto origen = new GestorClase.OrigenDatos_Objeto(typeof(PLA_TipoPlaza), tipoPlaza);
            control.OrigenDatos = origen;
            // The indexer lookups below depend on the generated fields ID, IDServicioPlaza, Nombre
            // and Descripcion.
            control.RegenerarConfiguracionDefecto();

			// Repainting is paused while the generated fields are hidden and relabelled.
			control.SuspenderRepintado = true;
			control.MostrarCabecera = false;
			// The key and the parent link are hidden, leaving name and description.
			control["ID"].Visible = false;
			control["IDServicioPlaza"].Visible = false;
			control["Nombre"].Etiqueta = Properties.Resources.ModuloPlazas_Nombre;
			control["Nombre"].TextoAyuda = Properties.Resources.ApartadoServicio_NombreTipoPlaza_Desc;
			// Name is required, so ValidarCampos in the accept handler rejects an empty one.
			control["Nombre"].Obligatorio = true;
			control["Descripcion"].Etiqueta = Properties.Resources.ModuloPlazas_Descripcion;
			control["Descripcion"].TextoAyuda = Properties.Resources.ApartadoServicio_DescripcionTipoPlaza_Desc;
			control["Descripcion"].Obligatorio = false;
			control.SuspenderRepintado = false;

			// Writes the type's current values after the configuration is final.
			control.EscribirDatosEnControles();

            // The dialog is disposed after Mostrar returns.
            PGDialogoModal dialogo = new PGDialogoModal();
            // Accept goes through the shared Dialogo_OnAceptar.
            dialogo.OnAceptar += Dialogo_OnAceptar;
            // True means accepted, and by then the place type has already been updated.
            bool res = dialogo.Mostrar(titulo, "", control);
            dialogo.Dispose();
            return res;
        }

        #endregion

        #region DGV Plazas

        /// <summary>
        /// Inserta una fila en el DGV para una plaza solicitada.
        /// </summary>
        /// <param name="fila"></param>
        /// <param name="plaza"></param>
        void InsertarFilaPlaza(int fila, PLA_Plaza plaza)
        {
            // Used for new and edited rows alike, and stores the place in Tag.
            DataGridViewRow filaDGV = _DGVPlazas.Rows[fila];
            // The Tag is what the edit and delete handlers read to find the place.
            filaDGV.Tag = plaza;
			// Reads the name through PLA_TipoPlaza, so every place shown here needs a type.
			filaDGV.Cells[Col_PlazaTipo.Name].Value = plaza.PLA_TipoPlaza.Nombre;
            // The place's name and description share one cell.
            filaDGV.Cells[Col_InfoPlaza.Name].Value = new PGTextoCompuesto(plaza.Nombre, plaza.Descripcion);
        }

        /// <summary>
        /// Handler for the places panel's edit button; it passes straight to EditarPlaza.
        /// </summary>
        private void _PanelPlazas_BotonEditarPulsado(object sender)
        {
            // EditarPlaza returns at once when no row is selected.
            EditarPlaza();
        }

        /// <summary>
        /// The same confirm-then-delete flow as for place types, with place-specific texts.
        /// </summary>
        private void _PanelPlazas_BotonEliminarPulsado(object sender)
        {
            // Nothing happens when no row is selected.
            if (_DGVPlazas.CurrentRow == null)
                return;
            // The Tag holds the place that EstaEnUso and EliminarDeBD work on.
            PLA_Plaza plaza = _DGVPlazas.CurrentRow.Tag as PLA_Plaza;
            // EstaEnUso only changes the warning text; the place can still be deleted once the
            // user agrees.
            if (plaza.EstaEnUso())
            {
                // A place in use gets the stronger warning, and declining it cancels the delete.
                if (!PGMessageBox.Preguntar(Properties.Resources.FEntidad_ServicioPlazas_PreguntarEliminarPlazaConInformacionAsociada, Properties.Resources.ModuloPlazas_ModuloNombre))
                    return;
            }
            else
            {
                // A place not in use gets the plain confirmation, and declining it also cancels.
                if (!PGMessageBox.Preguntar(Properties.Resources.FEntidad_ServicioPlazas_PreguntarEliminarPlaza, Properties.Resources.ModuloPlazas_ModuloNombre))
                    return;
            }
            // The row is removed only when the database delete succeeds.
            try
            {
                // Deleted through ServicioPlazas.DC, so the change goes to the database before the
                // form is saved.
                plaza.EliminarDeBD(ServicioPlazas.DC);
                // This line is reached only when the delete above did not throw.
                _DGVPlazas.Rows.Remove(_DGVPlazas.CurrentRow);
            }
            catch (Exception E)
            {
                // The resource text is prefixed to the exception message; the row stays in the
                // grid.
                PGMessageBox.Avisar(Properties.Resources.FEntidad_ServicioPlazas_ErrorEliminandoLaPlaza + E.Message, Properties.Resources.ModuloPlazas_ModuloNombre);
            }

        }

        /// <summary>
        /// Creates one or more places in a batch from a name, a count and a type.
        /// </summary>
        private void _PanelPlazas_BotonNuevoPulsado(object sender)
        {
            // Every place needs a type, so the dialog is not offered until the service has at
            // least one.
            if (ServicioPlazas.ServicioActual.PLA_TipoPlazas.Count == 0)
            {
                // Warns the user and returns before any dialog is built.
                PGMessageBox.Avisar(Properties.Resources.ApartadoServicio_ErrorNoTiposPlaza, Properties.Resources.ModuloPlazas_ModuloNombre);
                return;
            }

            // Built by hand with no data source, so Dialogo_OnAceptar only validates the fields,
            // and the values are read from them below.
            PGNucleo.GestorClase control = new PGNucleo.GestorClase();
            control.MostrarCabecera = false;
            // Campo - Nombre
            PGNucleo.GestorClase.Campo campo = new PGNucleo.GestorClase.CampoTexto();
            // The field is keyed by the string "Nombre", which the code after the dialog reads
            // back.
            campo.Nombre = "Nombre";
            campo.Etiqueta = Properties.Resources.ModuloPlazas_Nombre;
            campo.TextoAyuda = Properties.Resources.ApartadoServicio_NombrePlaza_Desc;
            // Required, so the later ToString call always has a value.
            campo.Obligatorio = true;
            // Fields are added in display order: name, description, count and type.
            control.Configuracion.Add(campo);
            // Campo - Descripcion
            campo = new PGNucleo.GestorClase.CampoTexto();
            // Optional, so a null value becomes an empty string after the dialog.
            campo.Nombre = "Descripcion";
            campo.Etiqueta = Properties.Resources.ModuloPlazas_Descripcion;
            campo.TextoAyuda = Properties.Resources.ApartadoServicio_DescripcionPlaza_Desc;
            campo.Obligatorio = false;
            // The description field is added to the configuration.
            control.Configuracion.Add(campo);
            // Campo - NumeroPlazas
            campo = new PGNucleo.GestorClase.CampoNumero();
            // The count is limited to three digits, with no decimals and no negatives, so at most
            // 999 places are made at once.
            campo.Nombre = "NumeroPlazas";
            campo.Etiqueta = Properties.Resources.ApartadoServicio_NumeroPlazas;
            // The help text comes from resources like the other fields.
            campo.TextoAyuda = Properties.Resources.ApartadoServicio_NumeroPlazas_Desc;
            (campo as GestorClase.CampoNumero).PermitirDecimales = false;
            (campo as GestorClase.CampoNumero).PermitirNegativos = false;
            (campo as GestorClase.CampoNumero).Tamano = 3;
            // Required, so int.Parse after accept has text to parse.
            campo.Obligatorio = true;
            // The count field is added to the configuration.
            control.Configuracion.Add(campo);
			// Campo - TipoPlaza
			campo = new PGNucleo.GestorClase.CampoCombo();
            // No value member is given; the code after the dialog reads the field's Valor as the
            // PLA_TipoPlaza object itself.
            campo.Nombre = "TipoPlaza";
			campo.Etiqueta = Properties.Resources.ApartadoServicio_TipoPlaza;
            // The help text comes from resources like the other fields.
            campo.TextoAyuda = Properties.Resources.ApartadoServicio_NuevoTipoPlaza_Desc;
            // Required, so a type is chosen before accept.
            campo.Obligatorio = true;
			(campo as GestorClase.CampoCombo).SetDataSource(ServicioPlazas.ServicioActual.PLA_TipoPlazas, "Nombre", null);
			// The type field is added last.
			control.Configuracion.Add(campo);

			// gcNuevaPlaza_ValidarCampo adds the count check to the field checks made in
			// Dialogo_OnAceptar.
			control.ValidarCampo += new GestorClase.Delegate_ValidarCampo(gcNuevaPlaza_ValidarCampo);
            // The dialog is disposed at the end of the method, whether or not it was accepted.
            PGDialogoModal dialogo = new PGDialogoModal();
            // Accept goes through the shared Dialogo_OnAceptar.
            dialogo.OnAceptar += Dialogo_OnAceptar;
            // Places are created only when the dialog is accepted.
            if (dialogo.Mostrar(Properties.Resources.ApartadoServicio_PlazaNueva, "", control))
            {
                // Name is required, so Valor is non-null here.
                string Nombre = control["Nombre"].Valor.ToString();
                // The count goes through its string form, and a count of 0 creates nothing.
                int NumeroPlazas = int.Parse(control["NumeroPlazas"].Valor.ToString());
                // An empty description is stored as "".
                string Descripcion = control["Descripcion"].Valor == null ? "" : control["Descripcion"].Valor.ToString();
				// Matches by reference against the service's own types, so the new places are
				// linked to an instance from PLA_TipoPlazas.
				PLA_TipoPlaza tipoPlaza = ServicioPlazas.ServicioActual.PLA_TipoPlazas.ToList().Find(x => x == (PLA_TipoPlaza)control["TipoPlaza"].Valor);
                // i counts the places created, and j is the number suffix tried next.
                int i = 0, j = 1;
				// Names are "Nombre j", skipping any name the service already has. For example,
				// "Mesa" with count 3, when "Mesa 2" exists, gives Mesa 1, Mesa 3 and Mesa 4.
				while (i < NumeroPlazas)
				{
					// Each pass creates one place with the chosen type and description.
					PLA_Plaza plaza = new PLA_Plaza();
					plaza.PLA_TipoPlaza = tipoPlaza;
					plaza.Descripcion = Descripcion;
					// The candidate name uses the current suffix j.
					plaza.Nombre = string.Format("{0} {1}", Nombre, j);
					// j grows until ExisteNombrePlaza returns false for the candidate, so a taken
					// suffix is passed over.
					while (ServicioPlazas.ServicioActual.ExisteNombrePlaza(plaza, plaza.Nombre))
					{
						// Moves to the next suffix and rebuilds the name.
						j++;
						plaza.Nombre = string.Format("{0} {1}", Nombre, j);
					}


					// The row is added before the place joins the type's PLA_Plazas collection.
					InsertarFilaPlaza(_DGVPlazas.Rows.Add(1), plaza);
					// The place is attached to the service only through its type's PLA_Plazas.
					tipoPlaza.PLA_Plazas.Add(plaza);

					// j moves on with i, so places in the same batch never share a suffix, even
					// before they become visible to ExisteNombrePlaza.
					i++;
                    j++;
				}
            }
            // Disposed once the values have been read, or straight away on cancel.
            dialogo.Dispose();
        }

        /// <summary>
        /// Runs for each field checked in the new-place dialog; only NumeroPlazas is tested.
        /// </summary>
        private void gcNuevaPlaza_ValidarCampo(object sender, GestorClase.Campo campo, System.ComponentModel.CancelEventArgs e)
        {
            // Only values below zero are rejected, so 0 passes and creates no places.
            if (campo.Nombre == "NumeroPlazas" && int.Parse(campo.Valor.ToString()) < 0)
            {
                // The error is shown on the count field itself.
                campo.Error = Properties.Resources.ApartadoServicio_ErrorNumeroPlazas;
                // Setting Cancel marks the field as failed, so the dialog is not accepted.
                e.Cancel = true;
            }
        }


        /// <summary>
        /// Edita la plaza que tenga selecionado.
        /// </summary>
        void EditarPlaza()
        {
            // Edit needs a selected row; without one it returns without opening a dialog.
            if (_DGVPlazas.CurrentRow == null)
                return;
            // The place from the row Tag is bound below and edited in place.
            PLA_Plaza plaza = _DGVPlazas.CurrentRow.Tag as PLA_Plaza;

            // A new field manager is built for each edit.
            PGNucleo.GestorClase control = new PGNucleo.GestorClase();
            // Binding to the live place means that an accepted dialog writes straight into it.
            PGNucleo.GestorClase.OrigenDatos_Objeto origen = new PGNucleo.GestorClase.OrigenDatos_Objeto(typeof(PLA_Plaza), plaza);
            control.OrigenDatos = origen;
            // The indexer lookups below depend on the generated fields ID, Nombre, Descripcion and
            // IDTipoPlaza.
            control.RegenerarConfiguracionDefecto();
            // Repainting is paused while fields are hidden, relabelled and replaced.
            control.SuspenderRepintado = true;
            control.MostrarCabecera = false;
            // The key is hidden from the user.
            control["ID"].Visible = false;
            control["Nombre"].Etiqueta = Properties.Resources.ModuloPlazas_Nombre;
            control["Nombre"].TextoAyuda = Properties.Resources.FEntidad_ServicioPlazas_NombreQueIdentificaALaPlaza;
            // Name is required, and gcEditarPlaza_ValidarCampo also checks that it is unique.
            control["Nombre"].Obligatorio = true;
            control["Descripcion"].Etiqueta = Properties.Resources.ModuloPlazas_Descripcion;
            control["Descripcion"].TextoAyuda = Properties.Resources.ModuloPlazas_DescripcionPlaza;
            // Description stays optional.
            control["Descripcion"].Obligatorio = false;

            // Primero elimino el campo generado por defecto.
            // The generated IDTipoPlaza field is replaced by a read-only combo over this service's
            // types, so the type shows by name and cannot be changed here.
            control.Configuracion.Remove(control["IDTipoPlaza"]);

            // Creo un campo nuevo del tipo requerido.
            GestorClase.CampoCombo campoTipo = new GestorClase.CampoCombo() {
                Nombre = "IDTipoPlaza",
                Etiqueta = Properties.Resources.ApartadoServicio_TipoPlaza,
                TextoAyuda = Properties.Resources.FEntidad_ServicioPlazas_TipoDeLaPlaza,
                SoloLectura = true,
                Obligatorio = true,
                EnOrigenDatos = true
            };
            // Lists the service's types by name with ID as the value, so the place's stored
            // IDTipoPlaza picks the matching entry.
            campoTipo.SetDataSource(ServicioPlazas.ServicioActual.PLA_TipoPlazas.ToList(), "Nombre", "ID");
            // The replacement field is added at the end of the configuration, taking the removed
            // field's place.
            control.Configuracion.Add(campoTipo);
            // Repainting resumes once the configuration is final.
            control.SuspenderRepintado = false;
            
            // The name uniqueness check is attached before the dialog is shown.
            control.ValidarCampo += new GestorClase.Delegate_ValidarCampo(gcEditarPlaza_ValidarCampo);
            // Writes the place's current values, including IDTipoPlaza, into the final set of
            // fields.
            control.EscribirDatosEnControles();

            // The dialog is disposed after Mostrar returns.
            PGDialogoModal dialogo = new PGDialogoModal();
            // Accept goes through the shared Dialogo_OnAceptar.
            dialogo.OnAceptar += Dialogo_OnAceptar;
            // On accept the place has already been updated, and only its row text is refreshed.
            if (dialogo.Mostrar(Properties.Resources.ApartadoServicio_PlazaEditar, "", control))
                InsertarFilaPlaza(_DGVPlazas.CurrentRow.Index, plaza);
            // The dialog is disposed whatever the result.
            dialogo.Dispose();

        }

        /// <summary>
        /// Runs during field validation in the edit-place dialog; only Nombre is tested.
        /// </summary>
        private void gcEditarPlaza_ValidarCampo(object sender, GestorClase.Campo campo, System.ComponentModel.CancelEventArgs e)
        {
            // Other fields are left to the generic checks.
            if (campo.Nombre == "Nombre")
            {
                // The sender is the edit dialog's field manager.
                GestorClase gc = sender as GestorClase;
                // The place comes from the field manager's bound object, so the handler needs no
                // other state.
                PLA_Plaza plaza = (gc.OrigenDatos as GestorClase.OrigenDatos_Objeto).Objeto as PLA_Plaza;
                // The candidate name is read from the field before LeerDatosDeControles, so the
                // place object still has its old name. The place itself is passed along with the
                // candidate name.
                if (ServicioPlazas.ServicioActual.ExisteNombrePlaza(plaza, gc["Nombre"].Valor.ToString()))
                {
                    // The error is shown on the name field.
                    campo.Error = Properties.Resources.ApartadoServicio_NombrePlazaRepetido;
                    // Setting Cancel marks the field as failed, so the dialog is not accepted.
                    e.Cancel = true;
                }
            }
        }



        #endregion

        private void _PanelTurnos_Load(object sender, EventArgs e)
        {

        }
    }
}
