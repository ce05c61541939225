using System;
using System.Collections.Generic;
using System.Globalization;
using BD;
using Modulo_GestionPlazas.Clases;
using PGNucleo;
using Xunit;
using R = Modulo_GestionPlazas.Properties.Resources;
using T = BD.PLA_TipoAsistencia.EnumTipoSistema;

namespace Modulo_GestionPlazas.Tests
{
    /// <summary>Rules of the attendance modes: the planning's columns and pages, and the ranges an assignment may take.</summary>
    public class ReglasModoAsistenciaTests
    {
        static DateTime F(string s) { return DateTime.Parse(s, CultureInfo.InvariantCulture); }
        static ModoAsistencia Modo(T tipo) { return ModoAsistencia.DeTipoAsistencia((int)tipo, 0); }

        [Fact]
        public void CadaTipoDeAsistenciaDaSuModo()
        {
            Assert.IsType<ModoAsistencia_Mes>(Modo(T.Mes));
            Assert.IsType<ModoAsistencia_Dia>(Modo(T.Dia));
            Assert.IsType<ModoAsistencia_Hora>(Modo(T.Hora));
            Assert.IsType<ModoAsistencia_30Min>(Modo(T.MediaHora));
            Assert.IsType<ModoAsistencia_15Min>(Modo(T.CuartoHora));
            Assert.Throws<ArgumentException>(() => ModoAsistencia.DeTipoAsistencia(0, 0));
        }

        /// <summary>A step snaps to the start of the column that holds the date and moves 'avance' columns;
        /// a page (IntervaloPorDefecto / AvanzarIntervalo) is a year of months, a month of days or a day of hours.</summary>
        [Theory]
        [InlineData(T.Mes, "2024-01-31 10:00", 1, "2024-02-01", "2024-01-01", "2025-01-01")]
        [InlineData(T.Dia, "2024-02-28 13:45", 2, "2024-03-01", "2024-02-01", "2024-04-01")]
        [InlineData(T.Hora, "2024-03-10 23:59", 1, "2024-03-11 00:00", "2024-03-10", "2024-03-11")]
        [InlineData(T.MediaHora, "2024-03-10 10:47", 1, "2024-03-10 11:00", "2024-03-10", "2024-03-11")]
        [InlineData(T.MediaHora, "2024-03-10 00:12", -1, "2024-03-09 23:30", "2024-03-10", "2024-03-09")]
        [InlineData(T.CuartoHora, "2024-03-10 10:52", -1, "2024-03-10 10:30", "2024-03-10", "2024-03-09")]
        [InlineData(T.CuartoHora, "2024-03-10 10:31", 0, "2024-03-10 10:30", "2024-03-10", "2024-03-10")]
        [InlineData(T.CuartoHora, "2024-03-10 10:16", 1, "2024-03-10 10:30", "2024-03-10", "2024-03-11")]
        [InlineData(T.CuartoHora, "2024-03-10 10:05", 2, "2024-03-10 10:30", "2024-03-10", "2024-03-12")]
        public void LosPasosYLasPaginasSiguenAlModo(T tipo, string fecha, int avance, string paso, string pagina, string paginaAvanzada)
        {
            var modo = Modo(tipo);
            Assert.Equal(F(paso), modo.AvanzarFecha(F(fecha), avance));
            Assert.Equal(F(pagina), modo.IntervaloPorDefecto(F(fecha)));
            Assert.Equal(F(paginaAvanzada), modo.AvanzarIntervalo(F(fecha), avance));
            Assert.Equal(modo.IntervaloPorDefecto(DateTime.Today), modo.IntervaloPorDefecto(null));
        }

        /// <summary>An end date goes to the last day of its period: the month's last day in month mode, the same day otherwise.</summary>
        [Theory]
        [InlineData(T.Mes, "2024-02-10", "2024-02-29")]
        [InlineData(T.Dia, "2024-02-10", "2024-02-10")]
        [InlineData(T.Hora, "2024-02-10", "2024-02-10")]
        public void LaFechaFinVaAlUltimoDiaDeSuPeriodo(T tipo, string fecha, string esperada)
        {
            Assert.Equal(F(esperada), Modo(tipo).CorregirFechaFin(F(fecha)));
        }

        static readonly Dictionary<string, string> Motivos = new Dictionary<string, string>
        {
            { "vacia", R.Plazas_IntervaloNoValidoLaFechaDeInicioNoPuedeDejarseVacia },
            { "fin", R.Plazas_IntervaloNoValidoLaFechaDeFinDebeSerMayorQueLaFechaDeInicio },
            { "modo", R.Plazas_ElRangoHorarioOIntervaloDeFechasSeleccionadosNoEsCompatibleConElTipoDeAsistenciaDelServicioSeleccionado },
            { "60", R.Plazas_ElRangoHorarioOIntervaloDeFechasSeleccionadosNoEsCompatibleConElTipoDeAsistenciaDelServicioSeleccionadoElRangoHorarioDebeSeleccionarsePorHorasCompletas },
            { "30", R.Plazas_ElRangoHorarioOIntervaloDeFechasSeleccionadosNoEsCompatibleConElTipoDeAsistenciaDelServicioSeleccionadoElRangoHorarioDebeSeleccionarseEnMultiplosDeMediaHora },
            { "15", R.Plazas_ElRangoHorarioOIntervaloDeFechasSeleccionadosNoEsCompatibleConElTipoDeAsistenciaDelServicioSeleccionadoElRangoHorarioDebeSeleccionarseEnMultiplosDeQuinceMinutos },
        };

        /// <summary>A range needs a start, an end not before it (same day at an earlier hour is fine), and the mode's own grain.</summary>
        [Theory]
        [InlineData(T.Dia, null, null, 0, 1440, "vacia")]
        [InlineData(T.Dia, "2024-03-05", "2024-03-04", 0, 1440, "fin")]
        [InlineData(T.Dia, "2024-03-05 10:00", "2024-03-05 09:00", 0, 1440, null)]
        [InlineData(T.Dia, "2024-03-05", null, 0, 1000, "modo")]
        [InlineData(T.Mes, "2024-03-02", null, 0, 1440, "modo")]
        [InlineData(T.Mes, "2024-03-01", "2024-05-31", 0, 1440, null)]
        [InlineData(T.Hora, "2024-03-05", null, 540, 570, "60")]
        [InlineData(T.Hora, "2024-03-05", null, 540, 600, null)]
        [InlineData(T.MediaHora, "2024-03-05", null, 540, 570, null)]
        [InlineData(T.MediaHora, "2024-03-05", null, 545, 570, "30")]
        [InlineData(T.CuartoHora, "2024-03-05", null, 555, 570, null)]
        [InlineData(T.CuartoHora, "2024-03-05", null, 540, 550, "15")]
        public void ElRangoSeValidaSegunElModo(T tipo, string desde, string hasta, int minutoInicio, int minutoFin, string motivo)
        {
            var rango = new PGRangoFecha(desde == null ? (DateTime?)null : F(desde), hasta == null ? (DateTime?)null : F(hasta));
            var error = Record.Exception(() => Modo(tipo).ValidarRango(rango, minutoInicio, minutoFin));
            Assert.Equal(motivo == null ? null : Motivos[motivo], error?.Message);
        }

        /// <summary>An assignment shows in a time column when its minutes overlap the column's slot; touching is not
        /// overlapping, no minutes is the whole day, and a range past midnight also fills the first slots of the day.</summary>
        [Theory]
        [InlineData(T.Hora, 540, 600, "09:00", true)]
        [InlineData(T.Hora, 540, 600, "10:00", false)]
        [InlineData(T.Hora, 540, 600, "08:00", false)]
        [InlineData(T.Hora, null, null, "23:00", true)]
        [InlineData(T.Hora, 1320, 120, "01:00", true)]
        [InlineData(T.Hora, 1320, 120, "02:00", false)]
        [InlineData(T.CuartoHora, 555, 600, "09:00", false)]
        public void ElRangoHorarioSolapaConLaFranjaDeLaColumna(T tipo, int? minutoInicio, int? minutoFin, string hora, bool solapa)
        {
            Assert.Equal(solapa, Modo(tipo).RangoHorarioSolapado(minutoInicio, minutoFin, F("2024-03-05 " + hora)));
        }

        /// <summary>The shift mode steps through the service's shifts in start order (not insertion order, not another
        /// service's), wrapping to the next or previous day, snaps a time to the nearest shift start, accepts any minutes,
        /// and refuses a service with no shifts.</summary>
        [Fact]
        public void ElModoTurnosRecorreLosTurnosDelServicioYPasaDeDia()
        {
            BaseDatos.Preparar();
            int id = BaseDatos.Insertar("INSERT INTO PLA_ServicioPlaza (Nombre, IDTipoAsistencia) VALUES ('Turnos', -6)");
            int otro = BaseDatos.Insertar("INSERT INTO PLA_ServicioPlaza (Nombre, IDTipoAsistencia) VALUES ('Otro', -6)");
            const string turno = "INSERT INTO PLA_TurnoServicioPlaza (IDServicioPlaza, Nombre, HoraInicio, MinutoInicio, HoraFin, MinutoFin) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)";
            BaseDatos.Insertar(turno, id, "Tarde", 15, 0, 23, 0);
            BaseDatos.Insertar(turno, id, "Noche", 23, 0, 23, 59);
            BaseDatos.Insertar(turno, id, "Mañana", 7, 0, 15, 0);
            BaseDatos.Insertar(turno, otro, "Mediodía", 12, 0, 13, 0);

            var modo = ModoAsistencia.DeTipoAsistencia((int)T.Turnos, id);
            Assert.IsType<ModoAsistencia_Turnos>(modo);
            Assert.Equal(F("2024-03-05 07:00"), modo.AjustarFecha(F("2024-03-05 10:00")));
            Assert.Equal(F("2024-03-05 15:00"), modo.AjustarFecha(F("2024-03-05 12:00")));
            Assert.Equal(F("2024-03-06 07:00"), modo.AvanzarFecha(F("2024-03-05 23:00"), 1));
            Assert.Equal(F("2024-03-04 23:00"), modo.AvanzarFecha(F("2024-03-05 07:00"), -1));
            Assert.Equal(F("2024-03-06 15:00"), modo.AvanzarFecha(F("2024-03-05 07:00"), 4));
            Assert.Equal(F("2024-03-01"), modo.AvanzarIntervalo(F("2024-02-17"), 1));
            Assert.Equal(F("2024-03-05"), modo.CorregirFechaFin(F("2024-03-05")));
            Assert.EndsWith("Tarde", modo.TextoFechaColumna(F("2024-03-05 14:00")));
            Assert.Equal("Tarde", ((ModoAsistencia_Turnos)modo).TurnoDeMinuto(900).Nombre);
            Assert.Null(((ModoAsistencia_Turnos)modo).TurnoDeMinuto(901));
            Assert.True(modo.RangoHorarioSolapado(15 * 60, 23 * 60, F("2024-03-05 15:00")));
            Assert.False(modo.RangoHorarioSolapado(7 * 60, 15 * 60, F("2024-03-05 15:00")));
            modo.ValidarRango(new PGRangoFecha(F("2024-03-05"), null), 1, 2);

            int sinTurnos = BaseDatos.Insertar("INSERT INTO PLA_ServicioPlaza (Nombre, IDTipoAsistencia) VALUES ('Sin turnos', -6)");
            var error = Assert.ThrowsAny<Exception>(() => ModoAsistencia.DeTipoAsistencia((int)T.Turnos, sinTurnos));
            Assert.Equal(R.Plazas_NoSePuedeGestionarElServicioPorqueEstaConfiguradoSuTipoDeAsistenciaATurnosYNoHanSidoDefinidos, error.Message);
        }
    }
}
