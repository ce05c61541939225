/*
 * Builds the search configurations that the plaza module opens. Each public method picks a base
 * SQL query or a computed search, then lets the private helpers Asignaciones or Plazas set the
 * result columns and the ID and order fields. After that it appends its own search fields through
 * Descrita, Lista and Fecha. Assignment and block searches read the view VPLA_AsignacionPlaza, and
 * plaza searches share SqlPlazas, while the occupancy view runs its own Buscar through the nested
 * BuscadorOcupacion. The validity fragments NoFinalizada and VigenteHoy are text appended to WHERE
 * clauses, so each starts with AND and any query they join must already have a WHERE.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BD;
using PGNucleo;
using PGNucleo.Clases.Areas.PGBuscador;
using Recursos = Modulo_GestionPlazas.Properties.Resources;

namespace Modulo_GestionPlazas.Clases
{
    /// <summary>
    /// Configuraciones de búsqueda de asignaciones, bloqueos y plazas de las acciones, las vistas de informe y el
    /// intercambio de plazas.
    /// </summary>
    public static class BuscadoresPlazas
    {
        // Condiciones de vigencia sobre FechaInicio / FechaFin (la fecha de fin es el último día incluido).
        const string NoFinalizada = " AND (FechaFin IS NULL OR FechaFin >= CAST(CURRENT_TIMESTAMP AS DATE))";
        /// <summary>
        /// FechaInicio is compared with the current time but FechaFin with today's date, so an
        /// assignment whose last day is today still counts as current for the whole day.
        /// </summary>
        const string VigenteHoy = " AND FechaInicio <= CURRENT_TIMESTAMP" + NoFinalizada;

        // Plazas con su tipo, su servicio, el cliente que la tiene asignada hoy y si está ocupada hoy.
        const string SqlPlazas = "SELECT p.ID AS IDPlaza, p.Nombre AS Plaza, p.Descripcion, t.ID AS IDTipoPlaza, t.Nombre AS TipoPlaza, "
            + "s.ID AS IDServicioPlaza, s.Nombre AS ServicioPlaza, "
            + "(SELECT MIN(v.Cliente) FROM VPLA_AsignacionPlaza v WHERE v.IDPlaza = p.ID AND v.IDTipoEstadoPlaza IN (1, 2)" + VigenteHoy + ") AS Cliente, "
            + "CASE WHEN EXISTS (SELECT * FROM VPLA_AsignacionPlaza v WHERE v.IDPlaza = p.ID AND v.IDTipoEstadoPlaza = 2" + VigenteHoy + ") THEN 'Sí' ELSE 'No' END AS Ocupada "
            + "FROM PLA_Plaza p JOIN PLA_TipoPlaza t ON t.ID = p.IDTipoPlaza JOIN PLA_ServicioPlaza s ON s.ID = t.IDServicioPlaza";

        /// <summary>
        /// Asignaciones (de un cliente, o de todos con cliente null).
        /// </summary>
        /// <param name="incluirFinalizadas">También las que terminaron antes de hoy.</param>
        /// <param name="incluirOcupaciones">Las de estado ocupada.</param>
        /// <param name="incluirReservas">Las de estado reservada.</param>
        /// <param name="soloVigentesHoy">Sólo las que están en vigor hoy.</param>
        public static PGConfigBuscadorSQL BuscadorAsignaciones(string titulo, string descripcion, bool incluirFinalizadas, bool incluirOcupaciones,
            bool incluirReservas, bool soloVigentesHoy, CLI_Cliente cliente)
        {
            List<int> estados = new List<int>();
            if (incluirReservas) estados.Add((int)PLA_TipoEstadoPlaza.EnumTipoSistema.Reservada);
            if (incluirOcupaciones) estados.Add((int)PLA_TipoEstadoPlaza.EnumTipoSistema.Ocupada);
            string sql = "SELECT * FROM VPLA_AsignacionPlaza WHERE IDTipoEstadoPlaza IN (" + string.Join(", ", estados) + ")";
            // Without incluirFinalizadas, assignments whose last day is before today are dropped;
            // one with a null FechaFin is never dropped by this filter.
            if (!incluirFinalizadas) sql += NoFinalizada;
            // VigenteHoy already contains NoFinalizada, so with soloVigentesHoy finished
            // assignments are excluded whatever incluirFinalizadas says, and so are those that
            // have not started yet.
            if (soloVigentesHoy) sql += VigenteHoy;
            // Un entero no admite inyección; el motor sólo añade como filtros los campos de búsqueda visibles.
            if (cliente != null) sql += " AND IDCliente = " + cliente.ID;

            // The Cliente result column and the Cliente search field only appear when the search
            // spans all clients, so both depend on cliente being null.
            PGConfigBuscadorSQL config = Asignaciones(sql, titulo, descripcion, cliente == null);
            config.CamposBusqueda.Add(Descrita(new PGCampoBusqueda_Cadena("Codigo", Recursos.ApartadoServicio_Codigo), Recursos.Entidad_ServicioPlazas_IntroduzcaElCodigoAsignadoALaAsignacion));
            if (cliente == null)
                config.CamposBusqueda.Add(Descrita(new PGCampoBusqueda_Cadena("Cliente", Recursos.FPlanningPlazas_Cliente), Recursos.Entidad_ServicioPlazas_IntroduzcaElNombreCompletoOUnaParteDelCliente));
            config.CamposBusqueda.Add(Lista("IDServicioPlaza", Recursos.FPlanningPlazas_Servicio, typeof(PLA_ServicioPlaza), Recursos.Entidad_ServicioPlazas_SeleccioneLosServiciosDePlazaCuyasAsignacionesDeseeMostrar));
            config.CamposBusqueda.Add(Descrita(new PGCampoBusqueda_Cadena("Plaza", Recursos.ModuloPlazas_Plaza), Recursos.Entidad_ServicioPlazas_IntroduzcaElNombreDeLaPlaza));
            config.CamposBusqueda.Add(Lista("IDTipoEstadoPlaza", Recursos.ModuloPlazas_TipoAsignacion, typeof(PLA_TipoEstadoPlaza), Recursos.Entidad_ServicioPlazas_SeleccioneElTipoDeAsignacion));
            config.CamposBusqueda.Add(Fecha("FechaInicio", Recursos.ModuloPlazas_FechaInicio, Recursos.Entidad_ServicioPlazas_IntroduzcaElRangoDeFechaInicio));
            config.CamposBusqueda.Add(Fecha("FechaFin", Recursos.ModuloPlazas_FechaFin, Recursos.Entidad_ServicioPlazas_IntroduzcaElRangoDeFechasFin));
            return config;
        }

        /// <summary>
        /// Bloqueos (estado 3) de un servicio: los actuales (sin terminar) o los pasados.
        /// </summary>
        public static PGConfigBuscadorSQL BuscadorBloqueos(int idServicio, bool actuales)
        {
            // The service name is only needed for the title; First throws
            // InvalidOperationException when no service has that ID, so no search is built for an
            // unknown idServicio.
            string nombre;
            using (BDDataContext bd = new BDDataContext())
                nombre = bd.PLA_ServicioPlazas.First(s => s.ID == idServicio).Nombre;

            // Current blocks are those not finished before today, including ones that start later.
            // Past blocks are only those whose FechaFin is before today, so an open-ended block
            // never appears among the past ones.
            string sql = "SELECT * FROM VPLA_AsignacionPlaza WHERE IDTipoEstadoPlaza = " + (int)PLA_TipoEstadoPlaza.EnumTipoSistema.Bloqueada
                + " AND IDServicioPlaza = " + idServicio
                + (actuales ? NoFinalizada : " AND FechaFin < CAST(CURRENT_TIMESTAMP AS DATE)");
            // Both branches hide the Cliente column; only the title and description resources
            // differ, and the title takes the service name as its format argument.
            PGConfigBuscadorSQL config = actuales
                ? Asignaciones(sql, string.Format(Recursos.ModuloPlazas_BuscadorBloqueosActuales, nombre), Recursos.ModuloPlazas_BuscadorBloqueosActuales_Desc, false)
                : Asignaciones(sql, string.Format(Recursos.ModuloPlazas_BuscadorBloqueos, nombre), Recursos.ModuloPlazas_BuscadorBloqueos_Desc, false);
            config.CamposBusqueda.Add(Descrita(new PGCampoBusqueda_Cadena("Codigo", Recursos.ApartadoServicio_Codigo), Recursos.Entidad_ServicioPlazas_IntroduzcaElCodigoAsignadoAlBloqueo));
            config.CamposBusqueda.Add(Descrita(new PGCampoBusqueda_Cadena("Plaza", Recursos.ModuloPlazas_Plaza), Recursos.Entidad_ServicioPlazas_IntroduzcaElNombreDeLaPlazaQueHaSidoBloqueada));
            config.CamposBusqueda.Add(Fecha("FechaInicio", Recursos.ModuloPlazas_FechaInicio, Recursos.Entidad_ServicioPlazas_IntroduzcaElRangoDeFechasQueContieneALaFechaDeInicioDelBloqueo));
            config.CamposBusqueda.Add(Fecha("FechaFin", Recursos.ModuloPlazas_FechaFin, Recursos.Entidad_ServicioPlazas_IntroduzcaElRangoDeFechasQueContieneALaFechaDeFinDelBloqueo));
            return config;
        }

        /// <summary>
        /// Vista de las plazas de los servicios, con quién las tiene asignadas hoy.
        /// </summary>
        public static PGConfigBuscadorSQL BuscadorPlazasVista(string titulo, string descripcion)
        {
            // Lists every plaza of every service, and the only filters come from the search fields
            // below. Their Campo names must match the SqlPlazas aliases IDServicioPlaza,
            // IDTipoPlaza, Plaza and Cliente.
            PGConfigBuscadorSQL config = Plazas(SqlPlazas, titulo, descripcion);
            config.CamposBusqueda.Add(Lista("IDServicioPlaza", Recursos.FPlanningPlazas_Servicio, typeof(PLA_ServicioPlaza), Recursos.ModuloPlazas_ServicioPlaza_Desc));
            config.CamposBusqueda.Add(Lista("IDTipoPlaza", Recursos.ApartadoServicio_TipoPlaza, typeof(PLA_TipoPlaza), Recursos.Entidad_ServicioPlazas_SeleccioneLosTiposDePlazaQueDeseaMostrar));
            config.CamposBusqueda.Add(Descrita(new PGCampoBusqueda_Cadena("Plaza", Recursos.ModuloPlazas_Plaza), Recursos.Entidad_ServicioPlazas_IntroduzcaElNombreDeLaPlaza));
            config.CamposBusqueda.Add(Descrita(new PGCampoBusqueda_Cadena("Cliente", Recursos.ModuloPlazas_AsignadaActualmente), Recursos.Entidad_ServicioPlazas_IntroduzcaElNombreDelClienteQueTieneAsignadaLaPlaza));
            return config;
        }

        /// <summary>
        /// Plazas que el intercambio puede elegir como destino: las del servicio de la asignación origen, menos la suya.
        /// </summary>
        public static PGConfigBuscadorSQL BuscadorPlazasDisponiblesIntercambio(PLA_AsignacionPlaza origen)
        {
            // The service is taken from the origin's plaza rather than passed in, so the
            // destinations always belong to the same service as the origin.
            PLA_ServicioPlaza servicio = origen.PLA_Plaza.PLA_TipoPlaza.PLA_ServicioPlaza;
            // SqlPlazas ends without a WHERE, so one is started here. The Cliente and Ocupada
            // subqueries keep their own filters and still describe today; with MIN, several
            // current assignments yield the single lowest client name.
            string sql = SqlPlazas + " WHERE s.ID = " + servicio.ID + " AND p.ID <> " + origen.IDPlaza;
            PGConfigBuscadorSQL config = Plazas(sql, string.Format(Recursos.ModuloPlazas_BuscadorPlazasDisponibles, servicio.Nombre), Recursos.ModuloPlazas_BuscadorPlazasDisponiblesIntercambio_Desc);
            config.CamposBusqueda.Add(Descrita(new PGCampoBusqueda_Cadena("Plaza", Recursos.ModuloPlazas_Plaza), Recursos.Entidad_ServicioPlazas_IntroduzcaElNombreDeLaPlaza));
            config.CamposBusqueda.Add(Descrita(new PGCampoBusqueda_Cadena("TipoPlaza", Recursos.ApartadoServicio_TipoPlaza), Recursos.ModuloPlazas_TipoPlaza_Desc));
            return config;
        }

        /// <summary>
        /// Vista de ocupación: por plaza, en un intervalo de fechas, sus periodos asignables (los del modo de asistencia
        /// del servicio, en días de su calendario si tiene, sin los bloqueados), los ocupados (con reserva u ocupación)
        /// y el porcentaje de ocupación.
        /// </summary>
        public static PGConfigBuscador BuscadorVistaOcupaciónPlazas(string titulo, string descripcion)
        {
            // The default interval is the current calendar month: mes is its first day, and
            // FechaFin defaults to mes.AddMonths(1).AddDays(-1), its last day, e.g. day 1 to day
            // 30 in a 30-day month.
            DateTime mes = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // A plain PGConfigBuscador is used because the rows are computed in
            // BuscadorOcupacion.Buscar, and CampoID IDPlaza must match the column that Buscar
            // creates.
            BuscadorOcupacion config = new BuscadorOcupacion { Titulo = titulo, Descripcion = descripcion, CampoID = "IDPlaza", BusquedaPorCamposActiva = true };
            config.CamposResultado.Add(new PGCampoResultado("IDPlaza", "IDPlaza", false));
            config.CamposResultado.Add(new PGCampoResultado("ServicioPlaza", Recursos.FPlanningPlazas_Servicio));
            config.CamposResultado.Add(new PGCampoResultado("TipoPlaza", Recursos.ApartadoServicio_TipoPlaza));
            config.CamposResultado.Add(new PGCampoResultado("Plaza", Recursos.ModuloPlazas_Plaza));
            config.CamposResultado.Add(new PGCampoResultado("PeriodosAsignables", Recursos.BuscadoresPlazas_PeriodosAsignables));
            config.CamposResultado.Add(new PGCampoResultado("PeriodosOcupados", Recursos.BuscadoresPlazas_PeriodosOcupados));
            config.CamposResultado.Add(new PGCampoResultado("Ocupacion", Recursos.BuscadoresPlazas_Ocupacion));
            // Buscar reads both date values with a direct cast to DateTime, so they must hold a
            // date when it runs; this is why both are marked Obligatorio.
            config.CamposBusqueda.Add(new PGCampoBusqueda_Fecha { Campo = "FechaInicio", Titulo = Recursos.ModuloPlazas_FechaInicio, TextoAyuda = Recursos.BuscadoresPlazas_IntroduzcaLaFechaDeInicioDelIntervaloDeFechasParaRealizarLaBusqueda, Valor = mes, Obligatorio = true });
            config.CamposBusqueda.Add(new PGCampoBusqueda_Fecha { Campo = "FechaFin", Titulo = Recursos.ModuloPlazas_FechaFin, TextoAyuda = Recursos.BuscadoresPlazas_IntroduzcaLaFechaDeFinDelIntervalo, Valor = mes.AddMonths(1).AddDays(-1), Obligatorio = true });
            // These Campo names are the ones Buscar looks up through Elegidos with First, so
            // renaming one side alone makes the search throw.
            config.CamposBusqueda.Add(Lista("IDServicioPlaza", Recursos.FPlanningPlazas_Servicio, typeof(PLA_ServicioPlaza), Recursos.ModuloPlazas_ServicioPlaza_Desc));
            config.CamposBusqueda.Add(Lista("IDTipoPlaza", Recursos.ApartadoServicio_TipoPlaza, typeof(PLA_TipoPlaza), Recursos.Entidad_ServicioPlazas_SeleccioneLosTiposDePlazaQueDeseaMostrar));
            return config;
        }

        /// <summary>
        /// Calcula la vista de ocupación con las mismas reglas que pintan las celdas del planning.
        /// </summary>
        class BuscadorOcupacion : PGConfigBuscador
        {
            public override DataTable Buscar()
            {
                // Only the dates are used; any time part of the chosen values is dropped.
                DateTime desde = ((DateTime)CamposBusqueda.First(c => c.Campo == "FechaInicio").Valor).Date;
                // hasta is the day after FechaFin and serves as an exclusive bound, so the whole
                // last day is inside the interval, e.g. FechaFin on day 30 gives hasta at midnight
                // starting day 31.
                DateTime hasta = ((DateTime)CamposBusqueda.First(c => c.Campo == "FechaFin").Valor).Date.AddDays(1);
                // An empty list means the field filters nothing, which is what Elegidos returns
                // for a null value.
                List<int> servicios = Elegidos("IDServicioPlaza"), tipos = Elegidos("IDTipoPlaza");

                // The columns match the CampoResultado names set in BuscadorVistaOcupaciónPlazas,
                // and their order is the order of the values in Rows.Add below.
                DataTable tabla = new DataTable();
                tabla.Columns.Add("IDPlaza", typeof(int));
                tabla.Columns.Add("ServicioPlaza", typeof(string));
                tabla.Columns.Add("TipoPlaza", typeof(string));
                tabla.Columns.Add("Plaza", typeof(string));
                tabla.Columns.Add("PeriodosAsignables", typeof(int));
                tabla.Columns.Add("PeriodosOcupados", typeof(int));
                tabla.Columns.Add("Ocupacion", typeof(decimal));

                using (BDDataContext bd = new BDDataContext())
                {
                    // Services are ordered by the database and then filtered in memory; with no
                    // service chosen, every service is included.
                    foreach (PLA_ServicioPlaza s in bd.PLA_ServicioPlazas.OrderBy(s => s.Nombre).ToList().Where(s => servicios.Count == 0 || servicios.Contains(s.ID)))
                    {
                        // Los periodos son las columnas que mostraría el planning desde el que contiene 'desde'.
                        ModoAsistencia modo = ModoAsistencia.DeTipoAsistencia(s.IDTipoAsistencia, s.ID);
                        // Without a calendar every period counts. With one, only periods whose
                        // date is one of its days are kept, which is why the set holds dates and
                        // the check uses f.Date.
                        HashSet<DateTime> calendario = s.IDCalendarioAsignacion == null ? null
                            : new HashSet<DateTime>(bd.PAC_DiaCalendarios.Where(d => d.IDCalendario == s.IDCalendarioAsignacion).Select(d => d.Fecha));
                        // The first period is the one modo assigns to desde, which may begin
                        // before desde. Periods then advance one step at a time while they start
                        // before hasta.
                        DateTime primero = modo.AjustarFecha(desde);
                        List<DateTime> periodos = new List<DateTime>();
                        for (DateTime f = primero; f < hasta; f = modo.AvanzarFecha(f, 1))
                            if (calendario == null || calendario.Contains(f.Date)) periodos.Add(f);

                        int idServicio = s.ID;
                        // All assignments of the service that overlap the span from primero to
                        // hasta are loaded once, whatever their state, and then filtered per plaza
                        // and period in memory. FechaFin is the last included day, hence the >=
                        // comparison with primero.Date.
                        List<PLA_AsignacionPlaza> asignaciones = bd.PLA_AsignacionPlazas.Where(a => a.PLA_Plaza.PLA_TipoPlaza.IDServicioPlaza == idServicio
                            && a.FechaInicio < hasta && (a.FechaFin == null || a.FechaFin >= primero.Date)).ToList();
                        // The type filter also runs in memory after ToList; with no type chosen,
                        // every plaza of the service is kept.
                        foreach (PLA_Plaza p in bd.PLA_Plazas.Where(p => p.PLA_TipoPlaza.IDServicioPlaza == idServicio).OrderBy(p => p.Nombre).ToList()
                            .Where(p => tipos.Count == 0 || tipos.Contains(p.IDTipoPlaza)))
                        {
                            int asignables = 0, ocupados = 0;
                            foreach (DateTime f in periodos)
                            {
                                List<PLA_AsignacionPlaza> cubren = asignaciones.Where(a => a.IDPlaza == p.ID && Cubre(modo, a, f)).ToList();
                                // A period covered by any blocked assignment is neither assignable
                                // nor occupied. Otherwise it is assignable, and it is occupied
                                // when at least one other assignment covers it, whatever that
                                // assignment's state; it counts once even if several do.
                                if (cubren.Any(a => a.IDTipoEstadoPlaza == (byte)PLA_TipoEstadoPlaza.EnumTipoSistema.Bloqueada)) continue;
                                asignables++;
                                if (cubren.Count > 0) ocupados++;
                            }
                            // The percentage is 0 when nothing is assignable, which avoids a
                            // division by zero. Otherwise Math.Round keeps one decimal with
                            // banker's rounding, e.g. 7 of 21 gives 33.3, and 1 of 16 gives 6.25,
                            // which becomes 6.2.
                            tabla.Rows.Add(p.ID, s.Nombre, p.PLA_TipoPlaza.Nombre, p.Nombre, asignables, ocupados,
                                asignables == 0 ? 0m : Math.Round(100m * ocupados / asignables, 1));
                        }
                    }
                }
                return tabla;
            }

            /// <summary>
            /// Si la asignación ocupa el periodo: su vigencia contiene el día, aplica a ese día de la semana y, si el
            /// modo tiene rango horario, sus minutos se solapan con la franja.
            /// </summary>
            static bool Cubre(ModoAsistencia modo, PLA_AsignacionPlaza a, DateTime f)
            {
                // The array starts on Sunday because DayOfWeek numbers Sunday 0 through Saturday
                // 6, so dias[(int)f.DayOfWeek] picks the flag for the period's weekday, e.g. a
                // Monday reads a.Lunes.
                bool[] dias = { a.Domingo, a.Lunes, a.Martes, a.Miercoles, a.Jueves, a.Viernes, a.Sabado };
                // When the mode has no time range the overlap check is skipped, so the date and
                // the weekday decide on their own.
                return new PGRangoFecha(a.FechaInicio, a.FechaFin).IntersectaCon(f.Date) && dias[(int)f.DayOfWeek]
                    && (!modo.PermiteRangoHorario || modo.RangoHorarioSolapado(a.MinutoInicio, a.MinutoFin, f));
            }

            /// <summary>
            /// Valores elegidos en una lista de búsqueda (vacía: todos).
            /// </summary>
            List<int> Elegidos(string campo)
            {
                // First throws if the search has no field with that name; both names that Buscar
                // uses are added in BuscadorVistaOcupaciónPlazas.
                object valor = CamposBusqueda.First(c => c.Campo == campo).Valor;
                if (valor == null) return new List<int>();
                // A multi-value list yields an enumerable of IDs, and each element goes through
                // Convert.ToInt32, so boxed numbers of any integer type are accepted.
                if (valor is IEnumerable valores) return valores.Cast<object>().Select(Convert.ToInt32).ToList();
                // A single chosen value becomes a one-element list.
                return new List<int> { Convert.ToInt32(valor) };
            }
        }

        /// <summary>
        /// Búsqueda de asignaciones sobre la vista VPLA_AsignacionPlaza, con la asignación como CampoID.
        /// </summary>
        static PGConfigBuscadorSQL Asignaciones(string sql, string titulo, string descripcion, bool conCliente)
        {
            // Rows are identified by IDAsignacionPlaza and ordered by FechaInicio. Every result
            // column names a column of VPLA_AsignacionPlaza, which all callers select with SELECT
            // *.
            PGConfigBuscadorSQL config = new PGConfigBuscadorSQL(sql) { Titulo = titulo, Descripcion = descripcion, CampoID = "IDAsignacionPlaza", CampoOrden = "FechaInicio", BusquedaPorCamposActiva = true };
            config.CamposResultado.Add(new PGCampoResultado("IDAsignacionPlaza", "IDAsignacionPlaza", false));
            config.CamposResultado.Add(new PGCampoResultado("Codigo", Recursos.ApartadoServicio_Codigo));
            // conCliente is false for a single client's assignments and for blocks, where the
            // client column is left out.
            if (conCliente) config.CamposResultado.Add(new PGCampoResultado("Cliente", Recursos.FPlanningPlazas_Cliente));
            config.CamposResultado.Add(new PGCampoResultado("ServicioPlaza", Recursos.FPlanningPlazas_Servicio));
            config.CamposResultado.Add(new PGCampoResultado("TipoPlaza", Recursos.ApartadoServicio_TipoPlaza));
            config.CamposResultado.Add(new PGCampoResultado("Plaza", Recursos.ModuloPlazas_Plaza));
            config.CamposResultado.Add(new PGCampoResultado("TipoEstadoPlaza", Recursos.FPlanningPlazas_Estado));
            config.CamposResultado.Add(new PGCampoResultado("TipoMotivoAsignacion", Recursos.BuscadoresPlazas_Motivo));
            config.CamposResultado.Add(new PGCampoResultado("FechaInicio", Recursos.ModuloPlazas_FechaInicio));
            config.CamposResultado.Add(new PGCampoResultado("FechaFin", Recursos.ModuloPlazas_FechaFin));
            config.CamposResultado.Add(new PGCampoResultado("TextoRangoHorario", Recursos.FPlanningPlazas_Horario));
            config.CamposResultado.Add(new PGCampoResultado("Observaciones", Recursos.ApartadoServicio_Observaciones));
            return config;
        }

        /// <summary>
        /// Búsqueda de plazas (SqlPlazas), con la plaza como CampoID.
        /// </summary>
        static PGConfigBuscadorSQL Plazas(string sql, string titulo, string descripcion)
        {
            // Rows are identified by IDPlaza and ordered by plaza name, and every result column
            // name is an alias of SqlPlazas.
            PGConfigBuscadorSQL config = new PGConfigBuscadorSQL(sql) { Titulo = titulo, Descripcion = descripcion, CampoID = "IDPlaza", CampoOrden = "Plaza", BusquedaPorCamposActiva = true };
            config.CamposResultado.Add(new PGCampoResultado("IDPlaza", "IDPlaza", false));
            config.CamposResultado.Add(new PGCampoResultado("ServicioPlaza", Recursos.FPlanningPlazas_Servicio));
            config.CamposResultado.Add(new PGCampoResultado("TipoPlaza", Recursos.ApartadoServicio_TipoPlaza));
            config.CamposResultado.Add(new PGCampoResultado("Plaza", Recursos.ModuloPlazas_Plaza));
            config.CamposResultado.Add(new PGCampoResultado("Descripcion", Recursos.ModuloPlazas_Descripcion));
            config.CamposResultado.Add(new PGCampoResultado("Ocupada", Recursos.Entidad_ServicioPlazas_ActualmenteOcupada));
            config.CamposResultado.Add(new PGCampoResultado("Cliente", Recursos.ModuloPlazas_AsignadaActualmente));
            return config;
        }

        static PGCampoBusqueda Descrita(PGCampoBusqueda campo, string descripcion)
        {
            // Callers add the field that InsertarDescripcion returns, not necessarily the one they
            // passed in.
            return PGCampoBusqueda.InsertarDescripcion(campo, descripcion);
        }

        /// <summary>Lista de varios valores de una tabla (ID, Nombre); sin elegir ninguno no filtra.</summary>
        static PGCampoBusqueda Lista(string campo, string titulo, Type tabla, string descripcion)
        {
            // PermitirMultiplesValores lets several rows be chosen, which is why Elegidos accepts
            // an enumerable value. The list shows Nombre and filters on ID.
            return Descrita(new PGCampoBusqueda_ComboBox(campo, titulo, -1, PGCampoBusqueda.TipoOperadorCampoBusqueda.Igual, tabla, "ID", "Nombre") { PermitirMultiplesValores = true }, descripcion);
        }

        /// <summary>Fecha opcional: filas cuya fecha cae en el mes elegido.</summary>
        static PGCampoBusqueda Fecha(string campo, string titulo, string descripcion)
        {
            // Unlike Lista and the text fields, this does not go through Descrita; the help text
            // is set directly as TextoAyuda.
            return new PGCampoBusqueda_Fecha { Campo = campo, Titulo = titulo, TextoAyuda = descripcion, Formato = PGFormatoFecha.Mes };
        }
    }
}
