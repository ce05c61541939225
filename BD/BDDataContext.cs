using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.Linq.SqlClient;
using System.Linq;
using SqlServerMariaDB;

namespace BD
{
    /// <summary>
    /// Apartados de la aplicación que usa el módulo de plazas.
    /// </summary>
    public enum TiposApartado
    {
        /// <summary>Ficha de clientes: sus acciones de plazas.</summary>
        PLA_Servicio = 1001,
        /// <summary>Servicios de plazas.</summary>
        PLA_TipoServicio = 7003
    }

    /// <summary>
    /// Contexto LINQ to SQL de la base de datos, sobre la conexión de sustitución de SQL Server.
    /// </summary>
    [Provider(typeof(Sql2008Provider))]
    public partial class BDDataContext : DataContext
    {
        static readonly MappingSource _Mapeo = new AttributeMappingSource();

        /// <summary>
        /// Cadena de conexión (MySqlConnector); por defecto la variable de entorno PLAZAS_BD.
        /// </summary>
        public static string CadenaConexion { get; set; } = Environment.GetEnvironmentVariable("PLAZAS_BD") ?? "Server=localhost;Database=gestionplazas;User ID=plazas;Password=plazas";

        /// <summary>
        /// Conexión nueva, cerrada, sobre CadenaConexion.
        /// </summary>
        public static DbConnection CrearConexion()
        {
            return new ConexionSqlServer(CadenaConexion);
        }

        public BDDataContext() : base(CrearConexion(), _Mapeo) { }

        public Table<PLA_ServicioPlaza> PLA_ServicioPlazas { get { return GetTable<PLA_ServicioPlaza>(); } }
        public Table<PLA_TipoPlaza> PLA_TipoPlazas { get { return GetTable<PLA_TipoPlaza>(); } }
        public Table<PLA_Plaza> PLA_Plazas { get { return GetTable<PLA_Plaza>(); } }
        public Table<PLA_AsignacionPlaza> PLA_AsignacionPlazas { get { return GetTable<PLA_AsignacionPlaza>(); } }
        public Table<PLA_TipoEstadoPlaza> PLA_TipoEstadoPlazas { get { return GetTable<PLA_TipoEstadoPlaza>(); } }
        public Table<PLA_TipoMotivoAsignacion> PLA_TipoMotivoAsignacions { get { return GetTable<PLA_TipoMotivoAsignacion>(); } }
        public Table<PLA_TurnoServicioPlaza> PLA_TurnoServicioPlazas { get { return GetTable<PLA_TurnoServicioPlaza>(); } }
        public Table<PLA_TipoAsistencia> PLA_TipoAsistencias { get { return GetTable<PLA_TipoAsistencia>(); } }
        public Table<PAC_Calendario> PAC_Calendarios { get { return GetTable<PAC_Calendario>(); } }
        public Table<PAC_DiaCalendario> PAC_DiaCalendarios { get { return GetTable<PAC_DiaCalendario>(); } }
        public Table<PAC_Persona> PAC_Personas { get { return GetTable<PAC_Persona>(); } }
        public Table<PAC_Imagen> PAC_Imagens { get { return GetTable<PAC_Imagen>(); } }
        public Table<CLI_Cliente> CLI_Clientes { get { return GetTable<CLI_Cliente>(); } }

        /// <summary>
        /// Plazas del servicio libres en el periodo: ninguna asignación suya (salvo idAsignacion) coincide
        /// en fechas, minutos y algún día de la semana.
        /// </summary>
        public List<PLA_Plaza> PLA_BuscarPlazasCompatible(int idServicioPlaza, int? idAsignacion, DateTime fechaInicio, DateTime? fechaFin, int? minutoInicio, int? minutoFin,
            bool lunes, bool martes, bool miercoles, bool jueves, bool viernes, bool sabado, bool domingo)
        {
            var consulta = PLA_AsignacionPlazas.Where(a => a.PLA_Plaza.PLA_TipoPlaza.IDServicioPlaza == idServicioPlaza);
            if (idAsignacion.HasValue) consulta = consulta.Where(a => a.ID != idAsignacion.Value);
            var ocupadas = Solapadas(consulta, fechaInicio, fechaFin, minutoInicio, minutoFin, new[] { lunes, martes, miercoles, jueves, viernes, sabado, domingo }).Select(a => a.IDPlaza).ToList();
            return PLA_Plazas.Where(p => p.PLA_TipoPlaza.IDServicioPlaza == idServicioPlaza).OrderBy(p => p.Nombre).ToList().Where(p => !ocupadas.Contains(p.ID)).ToList();
        }

        /// <summary>
        /// ID de la asignación de la plaza que coincide con el periodo en fechas y minutos, o 0.
        /// </summary>
        public int? PLA_PlazaAsignada(int? idPlaza, DateTime fechaInicio, DateTime? fechaFin, int? minutoInicio, int? minutoFin)
        {
            return Solapadas(PLA_AsignacionPlazas.Where(a => a.IDPlaza == idPlaza), fechaInicio, fechaFin, minutoInicio, minutoFin, null)
                .OrderBy(a => a.FechaInicio).Select(a => a.ID).FirstOrDefault();
        }

        /// <summary>
        /// Si la fecha es un día del calendario.
        /// </summary>
        public bool? PAC_EsDiaDeCalendario(int? idCalendario, DateTime? fecha)
        {
            DateTime dia = fecha.Value.Date;
            return PAC_DiaCalendarios.Any(d => d.IDCalendario == idCalendario && d.Fecha == dia);
        }

        // LINQ to SQL llama a estos dos al guardar una asignación: se niega la que coincide con otra de su
        // plaza (TextoError da el texto para el usuario). Las demás se miran como quedan en memoria.
        void InsertPLA_AsignacionPlaza(PLA_AsignacionPlaza asignacion) { ComprobarSolape(asignacion); ExecuteDynamicInsert(asignacion); }
        void UpdatePLA_AsignacionPlaza(PLA_AsignacionPlaza asignacion) { ComprobarSolape(asignacion); ExecuteDynamicUpdate(asignacion); }

        void ComprobarSolape(PLA_AsignacionPlaza asignacion)
        {
            int idPlaza = asignacion.IDPlaza, id = asignacion.ID;
            if (Solapadas(PLA_AsignacionPlazas.Where(a => a.IDPlaza == idPlaza && a.ID != id), asignacion.FechaInicio, asignacion.FechaFin,
                    asignacion.MinutoInicio, asignacion.MinutoFin, asignacion.Dias).Any(a => a.IDPlaza == idPlaza))
                throw new InvalidOperationException("PLA_ASIGNACION_SOLAPADA: la plaza " + idPlaza + " ya tiene otra asignación en ese periodo.");
        }

        /// <summary>
        /// Asignaciones de la consulta que coinciden con el periodo: fechas (fin vacío = abierto), minutos
        /// (vacíos = todo el día; los rangos que solo se tocan no coinciden) y, si se dan, algún día de la semana.
        /// Se comparan los valores en memoria, con los cambios de este contexto aún sin guardar.
        /// </summary>
        internal List<PLA_AsignacionPlaza> Solapadas(IQueryable<PLA_AsignacionPlaza> consulta, DateTime fechaInicio, DateTime? fechaFin, int? minutoInicio, int? minutoFin, bool[] dias)
        {
            int ini = minutoInicio ?? 0, fin = minutoFin ?? 24 * 60;
            return consulta.ToList().Where(a => (fechaFin == null || a.FechaInicio <= fechaFin) && (a.FechaFin == null || a.FechaFin >= fechaInicio)
                && (a.MinutoInicio ?? 0) < fin && ini < (a.MinutoFin ?? 24 * 60)
                && (dias == null || Enumerable.Range(0, 7).Any(d => dias[d] && a.Dias[d]))).ToList();
        }
    }
}
