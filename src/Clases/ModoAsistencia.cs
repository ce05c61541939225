/*
 * Defines the date-stepping rules for several attendance grids. Each class pairs a coarse
 * navigation interval with a finer column step: years of monthly columns, months of daily columns,
 * days of hourly, half-hour or quarter-hour columns, and months of shift columns.
 * IntervaloPorDefecto gives the start of the interval that contains a date, AvanzarIntervalo moves
 * between intervals, and AvanzarFecha snaps a date to its column and moves by whole columns.
 * TextoFechaColumna and TextoFecha build multi-line column headers and interval titles, and in
 * most classes ValidarIntervalo throws for date or minute ranges the step cannot represent. The
 * shift variant loads its shift list once in its constructor and reuses it in every later call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BD;
using PGNucleo;

namespace Modulo_GestionPlazas.Clases
{
    /// <summary>
    /// Intervalos de un mes.
    /// </summary>
    class ModoAsistencia_Mes : ModoAsistencia
    {
        public override PGFormatoFecha FormatoFechaBusqueda { get { return PGFormatoFecha.AnoMes; } }
        /// <summary>
        /// The navigation interval here is a whole year: any date maps to 1 January of its year,
        /// and a null date uses the current year.
        /// </summary>
        public override DateTime IntervaloPorDefecto(DateTime? fechaActual)
        {
            if (fechaActual == null)
                return new DateTime(DateTime.Today.Year, 1, 1);
            else
                return new DateTime(fechaActual.Value.Year, 1, 1);
        }
        public override DateTime AvanzarIntervalo(DateTime fechaActual, int avance)
        {
            // Steps by whole years, e.g. 2023-08-14 with avance -1 gives 2022-01-01.
            return new DateTime(fechaActual.Year, 1, 1).AddYears(avance);
        }
        public override string TextoFechaColumna(DateTime fecha)
        {
            // The \n splits the header into two lines, with the year above the abbreviated month
            // name.
            return fecha.ToString("yyyy\nMMM");
        }
        public override DateTime AvanzarFecha(DateTime fechaActual, int avance)
        {
            // Columns are months. Normalising to day 1 first drops the day and the time, so every
            // result is a month start, e.g. 2024-01-31 with avance 1 gives 2024-02-01.
            return new DateTime(fechaActual.Year, fechaActual.Month, 1).AddMonths(avance);
        }
        public override String TextoFecha(DateTime fecha)
        {
            // The title shows only the year, prefixed by a localized resource text.
            return Properties.Resources.Plazas_Ano + " " + fecha.ToString("yyyy");
        }
        public override PGFormatoFecha FormatoFechaAsignacion { get { return PGFormatoFecha.FechaLarga; } }

        protected override void ValidarIntervalo(DateTime fecha, int minutoInicial, int minutoFinal)
        {
            // Month columns only accept a range that starts on the first of a month and covers the
            // whole day, from minute 0 to minute 1440.
            if (fecha.Day != 1 || minutoInicial != 0 || minutoFinal != 60 * 24)
                throw new Exception(Properties.Resources.Plazas_ElRangoHorarioOIntervaloDeFechasSeleccionadosNoEsCompatibleConElTipoDeAsistenciaDelServicioSeleccionado);
        }
        public override bool PermiteRangoHorario { get { return false; } }
    }


    /// <summary>
    /// Intervalos de dias de 0:00 a 24:00
    /// </summary>
    class ModoAsistencia_Dia : ModoAsistencia
    {

        public override PGFormatoFecha FormatoFechaBusqueda { get { return PGFormatoFecha.FechaLarga; } }

        /// <summary>
        /// The interval is a calendar month: the result is day 1 of the given month, or of the
        /// current month when no date is passed.
        /// </summary>
        public override DateTime IntervaloPorDefecto(DateTime? fechaActual)
        {
            if (fechaActual == null)
                return new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            else
                return new DateTime(fechaActual.Value.Year, fechaActual.Value.Month, 1);
        }

        public override DateTime AvanzarIntervalo(DateTime fechaActual, int avance)
        {
            // Moves by whole months from day 1, so 2024-03-31 with avance -1 yields 2024-02-01
            // rather than a day that does not exist.
            return new DateTime(fechaActual.Year, fechaActual.Month, 1).AddMonths(avance);
        }
        public override string TextoFechaColumna(DateTime fecha)
        {
            // Three-line header: the year, then the day with the abbreviated month, then the full
            // weekday name.
            return fecha.ToString("yyyy\ndd-MMM\ndddd");
        }

        public override DateTime AvanzarFecha(DateTime fechaActual, int avance)
        {
            // Rebuilding from year, month and day discards the time, so each column is midnight of
            // its day before avance days are added.
            return new DateTime(fechaActual.Year, fechaActual.Month, fechaActual.Day).AddDays(avance);
        }

        public override PGFormatoFecha FormatoFechaAsignacion { get { return PGFormatoFecha.FechaLargaHora; } }

        public override String TextoFecha(DateTime fecha)
        {
            return fecha.ToString("MMMM ") + " - " + fecha.ToString("yyyy");
        }

        protected override void ValidarIntervalo(DateTime fecha, int minutoInicial, int minutoFinal)
        {
            // Any day is allowed, but only the full-day span from 0 to 1440 minutes.
            if (minutoInicial != 0 || minutoFinal != 60 * 24)
                throw new Exception(Properties.Resources.Plazas_ElRangoHorarioOIntervaloDeFechasSeleccionadosNoEsCompatibleConElTipoDeAsistenciaDelServicioSeleccionado);
        }

        public override bool PermiteRangoHorario { get { return false; } }

    }


    /// <summary>
    /// Intervalos de una hora. Rango completo de un dia
    /// </summary>
    class ModoAsistencia_Hora : ModoAsistencia
    {
        public override PGFormatoFecha FormatoFechaBusqueda { get { return PGFormatoFecha.FechaLargaHora; } }
        /// <summary>
        /// The interval is one day starting at midnight. The half-hour and quarter-hour classes
        /// inherit this.
        /// </summary>
        public override DateTime IntervaloPorDefecto(DateTime? fechaActual)
        {
            if (fechaActual == null)
                return new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0);
            else
                return new DateTime(fechaActual.Value.Year, fechaActual.Value.Month, fechaActual.Value.Day, 0, 0, 0);
        }
        public override DateTime AvanzarIntervalo(DateTime fechaActual, int avance)
        {
            // Moves whole days from midnight, so any time within the day is dropped.
            return new DateTime(fechaActual.Year, fechaActual.Month, fechaActual.Day).AddDays(avance);
        }

        public override string TextoFechaColumna(DateTime fecha)
        {
            // The hour is appended without padding or minutes, e.g. a 09:00 column ends in "9h".
            return fecha.ToString("yyyy\ndd-ddd-MMM\n") + fecha.Hour.ToString() + "h";
        }

        public override DateTime AvanzarFecha(DateTime fechaActual, int avance)
        {
            // Truncates to the start of the hour, then adds avance hours, e.g. 10:47 with avance
            // -2 gives 08:00.
            return new DateTime(fechaActual.Year, fechaActual.Month, fechaActual.Day, fechaActual.Hour, 0, 0).AddHours(avance);
        }

        public override String TextoFecha(DateTime fecha)
        {
            return fecha.ToString("dddd, dd ") + " - " + fecha.ToString("MMMM ") + " - " + fecha.ToString("yyyy");
        }

        public override PGFormatoFecha FormatoFechaAsignacion { get { return PGFormatoFecha.FechaLargaHoraMinuto; } }

        protected override void ValidarIntervalo(DateTime fecha, int minutoInicial, int minutoFinal)
        {
            // Both limits must fall on whole hours: 540 to 600 passes, while 540 to 570 throws.
            if (minutoInicial % 60 != 0 || minutoFinal % 60 != 0)
                throw new Exception(Properties.Resources.Plazas_ElRangoHorarioOIntervaloDeFechasSeleccionadosNoEsCompatibleConElTipoDeAsistenciaDelServicioSeleccionadoElRangoHorarioDebeSeleccionarsePorHorasCompletas);
        }

        public override bool PermiteRangoHorario { get { return true; } }

    }


    /// <summary>
    /// Keeps the one-day interval, the default and the titles of the hourly mode, and narrows only
    /// the column step, the header and the validation to half hours.
    /// </summary>
    class ModoAsistencia_30Min : ModoAsistencia_Hora
    {
        public override String TextoFechaColumna(DateTime fecha)
        {
            return fecha.ToString("yyyy\ndd-MMM\nH:mm");
        }

        public override DateTime AvanzarFecha(DateTime fechaActual, int avance)
        {
            // Snaps down to :00 or :30, then moves in 30-minute steps, e.g. 10:47 with avance 2
            // becomes 10:30 and then 11:30.
            if (fechaActual.Minute >= 30)
                return new DateTime(fechaActual.Year, fechaActual.Month, fechaActual.Day, fechaActual.Hour, 30, 0).AddMinutes(avance * 30);
            else
                return new DateTime(fechaActual.Year, fechaActual.Month, fechaActual.Day, fechaActual.Hour, 0, 0).AddMinutes(avance * 30);
        }

        protected override void ValidarIntervalo(DateTime fecha, int minutoInicial, int minutoFinal)
        {
            if (minutoInicial % 30 != 0 || minutoFinal % 30 != 0)
                throw new Exception(Properties.Resources.Plazas_ElRangoHorarioOIntervaloDeFechasSeleccionadosNoEsCompatibleConElTipoDeAsistenciaDelServicioSeleccionadoElRangoHorarioDebeSeleccionarseEnMultiplosDeMediaHora);
        }
    }


    /// <summary>
    /// Same as the half-hour mode, but with quarter-hour columns.
    /// </summary>
    class ModoAsistencia_15Min : ModoAsistencia_Hora
    {
        public override String TextoFechaColumna(DateTime fecha)
        {
            return fecha.ToString("yyyy\ndd-MMM\nH:mm");
        }

        public override DateTime AvanzarFecha(DateTime fechaActual, int avance)
        {
            // The cascading checks floor the minute to 45, 30, 15 or 0, e.g. 10:47 with avance -1
            // snaps to 10:45 and returns 10:30.
            if (fechaActual.Minute >= 45)
                return new DateTime(fechaActual.Year, fechaActual.Month, fechaActual.Day, fechaActual.Hour, 45, 0).AddMinutes(avance * 15);
            else if (fechaActual.Minute >= 30)
                return new DateTime(fechaActual.Year, fechaActual.Month, fechaActual.Day, fechaActual.Hour, 30, 0).AddMinutes(avance * 15);
            else if (fechaActual.Minute >= 15)
                return new DateTime(fechaActual.Year, fechaActual.Month, fechaActual.Day, fechaActual.Hour, 15, 0).AddMinutes(avance * 15);
            else
                return new DateTime(fechaActual.Year, fechaActual.Month, fechaActual.Day, fechaActual.Hour, 0, 0).AddMinutes(avance * 15);
        }

        protected override void ValidarIntervalo(DateTime fecha, int minutoInicial, int minutoFinal)
        {
            if (minutoInicial % 15 != 0 || minutoFinal % 15 != 0)
                throw new Exception(Properties.Resources.Plazas_ElRangoHorarioOIntervaloDeFechasSeleccionadosNoEsCompatibleConElTipoDeAsistenciaDelServicioSeleccionadoElRangoHorarioDebeSeleccionarseEnMultiplosDeQuinceMinutos);
        }
    }
    /// <summary>
    /// Columns are the configured shifts of one service, repeated day after day, inside monthly
    /// navigation intervals.
    /// </summary>
    class ModoAsistencia_Turnos : ModoAsistencia
    {
        /// <summary>
        /// Holds the shifts of one service, sorted by start time. A shift's index in the list is
        /// its position within a day, and AvanzarFecha relies on that order.
        /// </summary>
        List<PLA_TurnoServicioPlaza> _Turnos;

        public PLA_TurnoServicioPlaza TurnoDeMinuto(int minuto)
        {
            // Matches only a shift that starts exactly at the given minute of the day, e.g. 870
            // means 14:30. Any other minute gives null.
            return (_Turnos.FirstOrDefault(t => t.HoraInicio == (minuto / 60) && t.MinutoInicio == (minuto % 60)));
        }

        /// <summary>
        /// Loads the shift list for idServicioPlaza from the database once. Every other member
        /// works on that in-memory list.
        /// </summary>
        public ModoAsistencia_Turnos(int idServicioPlaza)
        {
            BDDataContext data = new BDDataContext();
            
            // Sorting by HoraInicio*100+MinutoInicio orders shifts by start time, because minutes
            // stay below 100, e.g. 14:30 becomes 1430.
            _Turnos = (from t in data.PLA_TurnoServicioPlazas where t.IDServicioPlaza == idServicioPlaza orderby t.HoraInicio * 100 + t.MinutoInicio select t).ToList();
            // An empty shift list throws here, so every other member can assume there is at least
            // one shift.
            if (_Turnos.Count() == 0)
                throw new Exception(Properties.Resources.Plazas_NoSePuedeGestionarElServicioPorqueEstaConfiguradoSuTipoDeAsistenciaATurnosYNoHanSidoDefinidos);
        }

        public override PGFormatoFecha FormatoFechaBusqueda { get { return PGFormatoFecha.FechaLarga; } }

        /// <summary>
        /// As in the daily mode, the navigation interval is a calendar month.
        /// </summary>
        public override DateTime IntervaloPorDefecto(DateTime? fechaActual)
        {
            if (fechaActual == null)
                return new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            else
                return new DateTime(fechaActual.Value.Year, fechaActual.Value.Month, 1);
        }

        public override DateTime AvanzarIntervalo(DateTime fechaActual, int avance)
        {
            return new DateTime(fechaActual.Year, fechaActual.Month, 1).AddMonths(avance);
        }
        public override string TextoFechaColumna(DateTime fecha)
        {
            // AjustarFecha runs before the lookup, so the shift name is taken from the adjusted
            // time.
            fecha = AjustarFecha(fecha);
            // The shift is looked up by minute of the day, e.g. 22:00 gives 1320.
            return fecha.ToString("yyyy\ndd-ddd-MMM\n") + TurnoDeMinuto(fecha.Hour * 60 + fecha.Minute).Nombre;
        }

        public override DateTime AvanzarFecha(DateTime fechaActual, int avance)
        {
            //Primero encontramos el turno que coincide con la fecha (aunque sólo dentro de la  propia fecha, pues si es un nochero puede cambiar de dia)
            int minD = _Turnos.Min(t => Math.Abs((t.HoraInicio * 60 + t.MinutoInicio) - (fechaActual.Hour * 60 + fechaActual.Minute)));
            // The nearest start wins, by absolute minute difference without wrapping past
            // midnight, and ties go to the earliest shift in the list. With shifts at 6:00, 14:00
            // and 22:00, 13:00 picks 14:00 and 23:59 picks 22:00.
            PLA_TurnoServicioPlaza turnoActual = _Turnos.FirstOrDefault(t => minD == Math.Abs((t.HoraInicio * 60 + t.MinutoInicio) - (fechaActual.Hour * 60 + fechaActual.Minute)));
            fechaActual = new DateTime(fechaActual.Year, fechaActual.Month, fechaActual.Day, turnoActual.HoraInicio, turnoActual.MinutoInicio, 0);
            // With avance 0 the date is only snapped to its nearest shift start.
            if (avance == 0)
                return fechaActual;
            
            int indiceActual = _Turnos.IndexOf(turnoActual);
            int nTurnos = _Turnos.Count();
            int indiceDestino = indiceActual + avance;
            // The double modulo keeps the index within 0..nTurnos-1 even for negative targets,
            // because the C# % operator keeps the sign of the dividend.
            int indiceTurno = ((indiceDestino % nTurnos) + nTurnos) % nTurnos;
            // This division is exact and acts as a floor, giving the day offset. With three
            // shifts, index 2 and avance 2 give target 4, which maps to index 1 one day later;
            // index 0 and avance -4 give target -4, which maps to index 2 with dias -2.
            int dias = (indiceDestino - indiceTurno) / nTurnos;
            // Builds the target shift's start on the snapped day, then moves by whole days.
            return new DateTime(fechaActual.Year, fechaActual.Month, fechaActual.Day, _Turnos[indiceTurno].HoraInicio, _Turnos[indiceTurno].MinutoInicio, 0).AddDays(dias);
        }

        public override String TextoFecha(DateTime fecha)
        {
            return fecha.ToString("MMMM ") + " - " + fecha.ToString("yyyy");
        }
        public override PGFormatoFecha FormatoFechaAsignacion { get { return PGFormatoFecha.FechaLargaHora; } }

        protected override void ValidarIntervalo(DateTime fecha, int minutoInicial, int minutoFinal)
        {
        }
        public override bool PermiteRangoHorario { get { return true; } }
    }



}
