using System;
using BD;
using PGNucleo;

namespace Modulo_GestionPlazas.Clases
{
    /// <summary>
    /// Modo de asistencia de un servicio: el paso de tiempo de sus columnas y asignaciones (mes, día,
    /// hora, media hora, cuarto de hora o turno) y las reglas de sus intervalos.
    /// </summary>
    public abstract class ModoAsistencia
    {
        /// <summary>
        /// Modo del tipo de asistencia de un servicio (el de turnos carga los turnos del servicio).
        /// </summary>
        public static ModoAsistencia DeTipoAsistencia(PLA_TipoAsistencia.EnumTipoSistema tipo, int idServicioPlaza)
        {
            switch (tipo)
            {
                case PLA_TipoAsistencia.EnumTipoSistema.Mes: return new ModoAsistencia_Mes();
                case PLA_TipoAsistencia.EnumTipoSistema.Dia: return new ModoAsistencia_Dia();
                case PLA_TipoAsistencia.EnumTipoSistema.Hora: return new ModoAsistencia_Hora();
                case PLA_TipoAsistencia.EnumTipoSistema.MediaHora: return new ModoAsistencia_30Min();
                case PLA_TipoAsistencia.EnumTipoSistema.CuartoHora: return new ModoAsistencia_15Min();
                case PLA_TipoAsistencia.EnumTipoSistema.Turnos: return new ModoAsistencia_Turnos(idServicioPlaza);
            }
            throw new ArgumentException("Tipo de asistencia desconocido: " + (int)tipo);
        }

        public static ModoAsistencia DeTipoAsistencia(int idTipoAsistencia, int idServicioPlaza)
        {
            return DeTipoAsistencia((PLA_TipoAsistencia.EnumTipoSistema)idTipoAsistencia, idServicioPlaza);
        }

        /// <summary>Formato del campo de fecha del buscador del planning.</summary>
        public abstract PGFormatoFecha FormatoFechaBusqueda { get; }
        /// <summary>Inicio de la página (intervalo) del planning que contiene la fecha.</summary>
        public abstract DateTime IntervaloPorDefecto(DateTime? fechaActual);
        /// <summary>Inicio de la página avanzada (o retrocedida) en 'avance' páginas.</summary>
        public abstract DateTime AvanzarIntervalo(DateTime fechaActual, int avance);
        /// <summary>Cabecera de la columna de una fecha.</summary>
        public abstract string TextoFechaColumna(DateTime fecha);
        /// <summary>Inicio del paso que contiene la fecha, avanzado 'avance' pasos.</summary>
        public abstract DateTime AvanzarFecha(DateTime fechaActual, int avance);
        /// <summary>Título de la página que empieza en la fecha.</summary>
        public abstract string TextoFecha(DateTime fecha);
        /// <summary>Formato de la vigencia de una asignación.</summary>
        public abstract PGFormatoFecha FormatoFechaAsignacion { get; }
        /// <summary>Lanza una excepción si el intervalo no cuadra con el modo.</summary>
        protected abstract void ValidarIntervalo(DateTime fecha, int minutoInicial, int minutoFinal);
        /// <summary>True si las asignaciones llevan rango horario (minutos de inicio y fin).</summary>
        public abstract bool PermiteRangoHorario { get; }

        /// <summary>
        /// Inicio del paso del modo que contiene la fecha (el mes, el día, la hora, el turno...).
        /// </summary>
        public DateTime AjustarFecha(DateTime fecha)
        {
            return AvanzarFecha(fecha, 0);
        }

        /// <summary>
        /// Lleva una fecha de fin al último día de su periodo: con pasos de un día o más, el día anterior
        /// al inicio del paso siguiente (en meses, el último día del mes); con pasos menores, el mismo día.
        /// </summary>
        public DateTime CorregirFechaFin(DateTime fecha)
        {
            DateTime siguiente = AvanzarFecha(AjustarFecha(fecha), 1).Date;
            return siguiente > fecha.Date ? siguiente.AddDays(-1) : fecha.Date;
        }

        /// <summary>
        /// Rango de horas (de hoy) de unos minutos desde las 0:00; sin minutos, el día completo.
        /// </summary>
        public PGRangoFecha CrearRangoHorario(int? minutoInicio, int? minutoFin)
        {
            return new PGRangoFecha(DateTime.Today.AddMinutes(minutoInicio ?? 0), DateTime.Today.AddMinutes(minutoFin ?? 24 * 60));
        }

        /// <summary>
        /// Valida la vigencia y el rango horario de una asignación; lanza una excepción con el motivo.
        /// </summary>
        public void ValidarRango(PGRangoFecha rango, int minutoInicio, int minutoFin)
        {
            if (rango.Desde == null)
                throw new Exception(Properties.Resources.Plazas_IntervaloNoValidoLaFechaDeInicioNoPuedeDejarseVacia);
            if (rango.Hasta != null && rango.Hasta.Value.Date < rango.Desde.Value.Date)
                throw new Exception(Properties.Resources.Plazas_IntervaloNoValidoLaFechaDeFinDebeSerMayorQueLaFechaDeInicio);
            ValidarIntervalo(rango.Desde.Value, minutoInicio, minutoFin);
        }

        /// <summary>
        /// True si los minutos de una asignación se solapan con la franja de la columna (de su hora al
        /// paso siguiente). Un rango que pasa de medianoche (fin antes que inicio) sigue al día siguiente,
        /// y su parte de después de las 0:00 también ocupa las primeras franjas del día.
        /// </summary>
        public bool RangoHorarioSolapado(int? minutoInicio, int? minutoFin, DateTime columna)
        {
            int inicio = minutoInicio ?? 0;
            int fin = minutoFin ?? 24 * 60;
            if (fin <= inicio) fin += 24 * 60;

            int inicioColumna = columna.Hour * 60 + columna.Minute;
            DateTime siguiente = AvanzarFecha(columna, 1);
            int finColumna = (int)(siguiente - columna.Date).TotalMinutes;

            return (inicio < finColumna && inicioColumna < fin)
                || (inicio - 24 * 60 < finColumna && inicioColumna < fin - 24 * 60);
        }
    }
}
