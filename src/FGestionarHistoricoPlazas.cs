/*
 * Shows a list of plaza assignments in a read-only grid, one row per assignment, with start and
 * end dates and a composite information cell. The caller sets ListaAsignaciones, DC and Bloqueos
 * before the form loads, because the Load handler reads them to pick the header texts and fill the
 * grid. Each row's Tag keeps the assignment it shows, and the edit and delete buttons read it back
 * from the current row. Editing hands that assignment and DC to GestionarAsignacion, while
 * deleting asks for confirmation, removes the record through DC and drops the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using PGNucleo;
using PGNucleo.Enumerados;

using BD;
using PAComun;

using Modulo_GestionPlazas.Properties;


namespace Modulo_GestionPlazas
{
    public partial class FGestionarHistoricoPlazas : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
		private List<PLA_AsignacionPlaza> _ListaAsignaciones;
		public List<PLA_AsignacionPlaza> ListaAsignaciones
		{
			// ToList hands out a new list each time, so adding or removing items in it leaves the
			// stored list untouched, though the assignment objects are shared.
			get { return _ListaAsignaciones.ToList(); }
			set { _ListaAsignaciones = value; }
		}

		private BDDataContext _DC;
		public BDDataContext DC
		{
			get { return _DC; }
			set { _DC = value; }
		}

		private Boolean _Bloqueos;
		public Boolean Bloqueos
		{
			get { return _Bloqueos; }
			set { _Bloqueos = value; }
		}

        public FGestionarHistoricoPlazas()
        {
            InitializeComponent();
        }

        private void FGestionarHistoricoPlazas_Load(object sender, EventArgs e)
        {
            //DGV
			_DGVHistoricoPlazas.Columns[this.FechaInicio.Name].HeaderText = Resources.ModuloPlazas_FechaInicio;
			_DGVHistoricoPlazas.Columns[this.FechaFin.Name].HeaderText = Resources.ModuloPlazas_FechaFin;
			// Bloqueos changes only the panel title and the Info column header; rows are written
			// the same way in both modes.
			if(_Bloqueos) //Es para los bloqueos (LO QUE NO SON HISTORICOS)
			{
				_PanelGestionPlazas.Titulo = Resources.ApartadoServicio_GestionBloqueos;
				_DGVHistoricoPlazas.Columns[this.Info.Name].HeaderText = Resources.ApartadoServicio_InformacionBloqueo;
			}
			else //Es para los historicos
			{
				_PanelGestionPlazas.Titulo = Resources.ApartadoServicio_GestionHistoricoAsignaciones;
				_DGVHistoricoPlazas.Columns[this.Info.Name].HeaderText = Resources.ApartadoServicio_InformacionAsignacion;
			}

            //Escribimos
			EscribirDatosEnControles();

        }

        private void EscribirDatosEnControles()
        {
            // Clearing first means a repeated call rebuilds the grid instead of appending
            // duplicate rows.
            _DGVHistoricoPlazas.Rows.Clear();

			foreach (PLA_AsignacionPlaza asign in ListaAsignaciones)
			{
				// Rows.Add(1) appends one empty row and returns its index, which
				// InsertarFilaAsignaciones then fills.
				InsertarFilaAsignaciones(_DGVHistoricoPlazas.Rows.Add(1),asign);
			}
        }

		private void InsertarFilaAsignaciones(Int32 fila,PLA_AsignacionPlaza asign)
		{
			DataGridViewRow drow = _DGVHistoricoPlazas.Rows[fila];
			// The Tag is how edit and delete find the entity behind the selected row.
			drow.Tag = asign;

			drow.Cells[FechaInicio.Name].Value = asign.FechaInicio;
			drow.Cells[FechaFin.Name].Value = asign.FechaFin;

			PLA_ServicioPlaza servicio = asign.PLA_Plaza.PLA_TipoPlaza.PLA_ServicioPlaza;

			PGTextoCompuesto info = new PGTextoCompuesto();
			info.Titulo = Resources.ModuloPlazas_Plaza + ": " + asign.PLA_Plaza.Nombre;
			info.Descripcion = asign.PLA_Plaza.Descripcion == null ? "" : asign.PLA_Plaza.Descripcion;

			info.AñadirApartado("",Resources.ApartadoServicio_ServicioPlaza,servicio.Nombre);
			info.AñadirApartado("",Resources.ModuloPlazas_Codigo,asign.Codigo);
			info.AñadirApartado("",Resources.ModuloPlazas_TipoAsignacion,asign.PLA_TipoEstadoPlaza.Nombre);
			info.AñadirApartado("",Resources.ApartadoServicio_DiasOcupacion,asign.ObtenerCadenaDiasOcupacion());

			// The attendance type of the service decides the time line; any value not listed adds
			// no time line at all.
			switch(servicio.IDTipoAsistencia)
			{
				case (int)TiposAsistencia.TurnosPar:

					// A shift matches when its start, in minutes from midnight, equals the
					// assignment's start, e.g. HoraInicio 8 and MinutoInicio 30 give 510; with
					// MinutoFin 840 the text reads "Name (08:30 - 14:00)".
					PLA_TurnoServicioPlaza turno = servicio.PLA_TurnoServicioPlazas.Where(x => ((x.HoraInicio * 60) + x.MinutoInicio) == asign.MinutoInicio).FirstOrDefault();
					if (turno != null)
					{
						info.AñadirApartado("",Resources.ApartadoServicio_Turno,
							string.Format("{0} ({1:D2}:{2:D2} - {3:D2}:{4:D2})", turno.Nombre,
							(asign.MinutoInicio / 60), (asign.MinutoInicio % 60), (asign.MinutoFin / 60), (asign.MinutoFin % 60)));
					}
					else
					{
						info.AñadirApartado("",Resources.ApartadoServicio_RangoHoras,
							string.Format("{0:D2}:{1:D2} - {2:D2}:{3:D2}", (asign.MinutoInicio / 60), (asign.MinutoInicio % 60), (asign.MinutoFin / 60), (asign.MinutoFin % 60)));
					}
					break;
				case (int)TiposAsistencia.PersonalizadoPar:
				case (int)TiposAsistencia.Personalzado:
				case (int)TiposAsistencia.DOtorgados:
					info.AñadirApartado("",Resources.ApartadoServicio_RangoHoras,
							string.Format("{0:D2}:{1:D2} - {2:D2}:{3:D2}", (asign.MinutoInicio / 60), (asign.MinutoInicio % 60), (asign.MinutoFin / 60), (asign.MinutoFin % 60)));
					break;
			}
			info.AñadirApartado("",Resources.ModuloPlazas_MotivoAsignacion,asign.PLA_TipoMotivoAsignacion == null ? "" : asign.PLA_TipoMotivoAsignacion.Nombre);
			info.AñadirApartado("",Resources.ApartadoServicio_Observaciones,asign.Observaciones);

			drow.Cells[Info.Name].Value = info;
		}

        private void EditarHistoricoPlazas()
		{
			if (_DGVHistoricoPlazas.CurrentRow == null) { return; }

			PLA_AsignacionPlaza asignacion = _DGVHistoricoPlazas.CurrentRow.Tag as PLA_AsignacionPlaza;
			
			GestionarAsignacion gAsignacion = new GestionarAsignacion();
			PLA_AsignacionPlaza nuevaAsign = gAsignacion.EditarAsignacion(asignacion, this.DC);
			if(nuevaAsign != null)
			{
				// The edited assignment overwrites the current row in place, Tag included;
				// _ListaAsignaciones itself is not changed.
				InsertarFilaAsignaciones(_DGVHistoricoPlazas.CurrentRow.Index,nuevaAsign);
			}
		}

		private void _PanelGestionPlazas_BotonEditarPulsado(object sender)
		{
			EditarHistoricoPlazas();
		}

        private void _PanelGestionPlazas_BotonEliminarPulsado(object sender)
        {
            if (_DGVHistoricoPlazas.CurrentRow == null) { return; }

            PLA_AsignacionPlaza historico = _DGVHistoricoPlazas.CurrentRow.Tag as PLA_AsignacionPlaza;

            if (PGMessageBox.Preguntar(Resources.ApartadoServicio_PreguntarEliminarHistorico, Resources.ModuloPlazas_ModuloNombre))
			{
                // The record is removed from the database before the row, and only after the user
                // confirms.
                historico.EliminarDeBD(this.DC);

                _DGVHistoricoPlazas.Rows.Remove(_DGVHistoricoPlazas.CurrentRow);
			}
        }
    }
}
