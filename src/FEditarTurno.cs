/*
 * Dialog that edits one shift of a service. It shows the start and end as hour-minute pickers,
 * while the shift stores hours and minutes as four separate integers. Callers set Turno and
 * ListaTurnos before the form loads. On Load the shift is bound to the field manager and the two
 * time pickers are filled. Validar checks the required fields, that the start comes before the
 * end, and that no other shift overlaps. LeerDatosDeControles then copies the pickers back into
 * the shift.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using PGNucleo;
using BD;

namespace Modulo_GestionPlazas
{
    public partial class FEditarTurno : KryptonForm
    {
        private PLA_TurnoServicioPlaza _Turno;
        public PLA_TurnoServicioPlaza Turno
        {
            get { return _Turno; }
            set { _Turno = value; }
        }

        /// <summary>
        /// Sibling shifts checked for overlap in Validar. The list must be non-null there, and it
        /// may contain Turno itself, which is skipped by reference.
        /// </summary>
        private List<PLA_TurnoServicioPlaza> _ListaTurnos;
        public List<PLA_TurnoServicioPlaza> ListaTurnos
        {
            get { return _ListaTurnos; }
            set { _ListaTurnos = value; }
        }

        public FEditarTurno()
        {
            InitializeComponent();
        }

        public void LeerDatosDeControles()
        {
            _GCTurnos.LeerDatosDeControles();
            // Only the hour and minute of each picker are kept; the date part is discarded.
            _Turno.HoraInicio = ((DateTime)_GCTurnos["Inicio"].Valor).Hour;
            _Turno.MinutoInicio = ((DateTime)_GCTurnos["Inicio"].Valor).Minute;
            _Turno.HoraFin = ((DateTime)_GCTurnos["Fin"].Valor).Hour;
            _Turno.MinutoFin = ((DateTime)_GCTurnos["Fin"].Valor).Minute;
        }

        public bool Validar()
        {
            if (!_GCTurnos.ValidarCampos()) return false;            

            int ti_hi = ((DateTime)_GCTurnos["Inicio"].Valor).Hour;
            int ti_mi = ((DateTime)_GCTurnos["Inicio"].Valor).Minute;
            int ti_hf = ((DateTime)_GCTurnos["Fin"].Valor).Hour;
            int ti_mf = ((DateTime)_GCTurnos["Fin"].Valor).Minute;

            // The start must be strictly before the end in minutes since midnight. A shift
            // crossing midnight, such as 22:00–02:00 (1320 ≥ 120), or one of zero length is
            // rejected.
            if ((ti_hi * 60 + ti_mi) >= (ti_hf * 60 + ti_mf))
            {
                PGMessageBox.Avisar(Properties.Resources.ApartadoServicio_TurnoIncorrecto, Properties.Resources.ApartadoServicio_ApartadoNombre);
                return false;
            }
            foreach (PLA_TurnoServicioPlaza turno in _ListaTurnos)
            {
                // The reference comparison skips the shift being edited when it is already in the
                // list, so it is not reported as overlapping itself.
                if (this.Turno == turno) continue;
                if (TurnosSolapados(ti_hi, ti_mi, ti_hf, ti_mf, turno.HoraInicio, turno.MinutoInicio, turno.HoraFin, turno.MinutoFin))
                {
                    PGMessageBox.Avisar(Properties.Resources.ApartadoServicio_TurnoSolapado, Properties.Resources.ApartadoServicio_ApartadoNombre);
                    return false;
                }
            }
            return true;
        }

        private void EscribirDatosEnControles()
        {
            _GCTurnos.OrigenDatos = new PGNucleo.GestorClase.OrigenDatos_Objeto(typeof(BD.PLA_TurnoServicioPlaza), Turno);
            _GCTurnos.EscribirDatosEnControles();
            // A fixed date is used because only the hour and minute are shown and stored.
            _GCTurnos["Inicio"].Valor = new DateTime(2009, 1, 1, Turno.HoraInicio, Turno.MinutoInicio, 0);
            _GCTurnos["Fin"].Valor = new DateTime(2009, 1, 1, Turno.HoraFin, Turno.MinutoFin, 0);
        }

        private void FEditarTurno_Load(object sender, EventArgs e)
        {
            EscribirDatosEnControles();
        }

        private bool TurnosSolapados(int t1_horaIni, int t1_minIni, int t1_horaFin, int t1_minFin,
                                      int t2_horaIni, int t2_minIni, int t2_horaFin, int t2_minFin)
        {
            int t1_inicio = t1_horaIni * 60 + t1_minIni;
            int t1_fin = t1_horaFin * 60 + t1_minFin;

            int t2_ini = t2_horaIni * 60 + t2_minIni;
            int t2_fin = t2_horaFin * 60 + t2_minFin;

            // Intervals that only touch at an end are not overlaps. For example, 09:00–10:00
            // (540–600) against 10:00–11:00 (600–660) fails every strict test. By contrast,
            // 09:00–10:00 against 09:00–11:00 is caught by the second block, since 540 < 600 and
            // 660 > 600.
            if ((t1_inicio < t2_ini && t1_fin > t2_ini) || // Hay solape por la izq
               (t1_inicio < t2_fin && t1_fin > t2_fin)) // Hay solape por la derecha
                return true;
            if ((t2_ini < t1_inicio && t2_fin > t1_inicio) || // Hay solape por la izq
               (t2_ini < t1_fin && t2_fin > t1_fin)) // Hay solape por la derecha
                return true;
            // Identical intervals pass none of the strict comparisons above, so they need this
            // explicit check.
            if (t1_inicio == t2_ini && t1_fin == t2_fin) // Mismo turno
                return true;
            return false;
        }
    }
}
