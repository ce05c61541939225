/*
 * Models services that offer places, their place types, places and assignments of a place to a
 * client or as a block, plus the catalogues of shifts, assignment reasons, states and attendance
 * types. Each parent's constructor builds its EntitySets with callbacks that set or clear the
 * child's back reference. Every reference setter hands over to Enlace.Poner and copies the new
 * parent's ID into the key field only when that call returns true. Deletion runs downward through
 * EliminarDeBD: service, types, places, assignments, each one marked with Enlace.Borrar and then
 * detached from its parent. A client's overlapping assignments are found through DC.Solapadas, and
 * TextoError turns the database's overlap error into a message.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Globalization;
using System.Linq;

namespace BD
{
    /// <summary>
    /// Servicio que ofrece plazas.
    /// </summary>
    [Table(Name = "PLA_ServicioPlaza")]
    public partial class PLA_ServicioPlaza
    {
        int _ID, _IDTipoAsistencia;
        /// <summary>
        /// Optional keys: a service may have no image and no assignment calendar, and clearing
        /// those references stores null rather than 0.
        /// </summary>
        int? _IDImagen, _IDCalendarioAsignacion;
        string _Nombre, _Descripcion, _Codigo;
        /// <summary>
        /// PermitirVariasPlazasPorCliente, when true, makes ExistenAsignacionesClienteEnFecha
        /// return false without querying.
        /// </summary>
        bool _Ocupable, _Reservable, _Bloqueable, _Modificable, _Eliminable, _PermitirVariasPlazasPorCliente;
        EntityRef<PAC_Imagen> _PAC_Imagen;
        EntityRef<PLA_TipoAsistencia> _PLA_TipoAsistencia;
        EntityRef<PAC_Calendario> _PAC_Calendario;
        readonly EntitySet<PLA_TipoPlaza> _PLA_TipoPlazas;
        readonly EntitySet<PLA_TurnoServicioPlaza> _PLA_TurnoServicioPlazas;
        readonly EntitySet<PLA_TipoMotivoAsignacion> _PLA_TipoMotivoAsignacions;

        public PLA_ServicioPlaza()
        {
            // Each callback keeps the child's PLA_ServicioPlaza in step with membership: adding a
            // type, shift or reason points it at this service, and removing it clears the
            // reference.
            _PLA_TipoPlazas = new EntitySet<PLA_TipoPlaza>(x => x.PLA_ServicioPlaza = this, x => x.PLA_ServicioPlaza = null);
            _PLA_TurnoServicioPlazas = new EntitySet<PLA_TurnoServicioPlaza>(x => x.PLA_ServicioPlaza = this, x => x.PLA_ServicioPlaza = null);
            _PLA_TipoMotivoAsignacions = new EntitySet<PLA_TipoMotivoAsignacion>(x => x.PLA_ServicioPlaza = this, x => x.PLA_ServicioPlaza = null);
        }

        [Column(Storage = "_ID", DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int ID { get { return _ID; } set { _ID = value; } }

        [Column(Storage = "_Nombre", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Nombre { get { return _Nombre; } set { _Nombre = value; } }

        [Column(Storage = "_Descripcion", DbType = "NVarChar(255)")]
        public string Descripcion { get { return _Descripcion; } set { _Descripcion = value; } }

        [Column(Storage = "_Codigo", DbType = "NVarChar(20)")]
        public string Codigo { get { return _Codigo; } set { _Codigo = value; } }

        [Column(Storage = "_IDImagen", DbType = "Int")]
        public int? IDImagen { get { return _IDImagen; } set { Enlace.Clave(ref _IDImagen, value, _PAC_Imagen.HasLoadedOrAssignedValue); } }

        [Column(Storage = "_IDTipoAsistencia", DbType = "Int NOT NULL")]
        public int IDTipoAsistencia { get { return _IDTipoAsistencia; } set { Enlace.Clave(ref _IDTipoAsistencia, value, _PLA_TipoAsistencia.HasLoadedOrAssignedValue); } }

        [Column(Storage = "_IDCalendarioAsignacion", DbType = "Int")]
        public int? IDCalendarioAsignacion { get { return _IDCalendarioAsignacion; } set { Enlace.Clave(ref _IDCalendarioAsignacion, value, _PAC_Calendario.HasLoadedOrAssignedValue); } }

        [Column(Storage = "_Ocupable", DbType = "Bit NOT NULL")]
        public bool Ocupable { get { return _Ocupable; } set { _Ocupable = value; } }

        [Column(Storage = "_Reservable", DbType = "Bit NOT NULL")]
        public bool Reservable { get { return _Reservable; } set { _Reservable = value; } }

        [Column(Storage = "_Bloqueable", DbType = "Bit NOT NULL")]
        public bool Bloqueable { get { return _Bloqueable; } set { _Bloqueable = value; } }

        [Column(Storage = "_Modificable", DbType = "Bit NOT NULL")]
        public bool Modificable { get { return _Modificable; } set { _Modificable = value; } }

        [Column(Storage = "_Eliminable", DbType = "Bit NOT NULL")]
        public bool Eliminable { get { return _Eliminable; } set { _Eliminable = value; } }

        [Column(Storage = "_PermitirVariasPlazasPorCliente", DbType = "Bit NOT NULL")]
        public bool PermitirVariasPlazasPorCliente { get { return _PermitirVariasPlazasPorCliente; } set { _PermitirVariasPlazasPorCliente = value; } }

        [Association(Storage = "_PAC_Imagen", ThisKey = "IDImagen", OtherKey = "ID", IsForeignKey = true)]
        public PAC_Imagen PAC_Imagen
        {
            get { return _PAC_Imagen.Entity; }
            // The image's ID is copied when it is linked, and unlinking stores null.
            set { if (Enlace.Poner(this, ref _PAC_Imagen, value, null)) _IDImagen = value == null ? (int?)null : value.ID; }
        }

        [Association(Storage = "_PLA_TipoAsistencia", ThisKey = "IDTipoAsistencia", OtherKey = "ID", IsForeignKey = true)]
        public PLA_TipoAsistencia PLA_TipoAsistencia
        {
            get { return _PLA_TipoAsistencia.Entity; }
            // A required key falls back to 0 when its reference is cleared, unlike the nullable
            // image and calendar keys.
            set { if (Enlace.Poner(this, ref _PLA_TipoAsistencia, value, null)) _IDTipoAsistencia = value == null ? 0 : value.ID; }
        }

        [Association(Storage = "_PAC_Calendario", ThisKey = "IDCalendarioAsignacion", OtherKey = "ID", IsForeignKey = true)]
        public PAC_Calendario PAC_Calendario
        {
            get { return _PAC_Calendario.Entity; }
            set { if (Enlace.Poner(this, ref _PAC_Calendario, value, null)) _IDCalendarioAsignacion = value == null ? (int?)null : value.ID; }
        }

        [Association(Storage = "_PLA_TipoPlazas", ThisKey = "ID", OtherKey = "IDServicioPlaza")]
        public EntitySet<PLA_TipoPlaza> PLA_TipoPlazas { get { return _PLA_TipoPlazas; } set { _PLA_TipoPlazas.Assign(value); } }

        [Association(Storage = "_PLA_TurnoServicioPlazas", ThisKey = "ID", OtherKey = "IDServicioPlaza")]
        public EntitySet<PLA_TurnoServicioPlaza> PLA_TurnoServicioPlazas { get { return _PLA_TurnoServicioPlazas; } set { _PLA_TurnoServicioPlazas.Assign(value); } }

        [Association(Storage = "_PLA_TipoMotivoAsignacions", ThisKey = "ID", OtherKey = "IDServicioPlaza")]
        public EntitySet<PLA_TipoMotivoAsignacion> PLA_TipoMotivoAsignacions { get { return _PLA_TipoMotivoAsignacions; } set { _PLA_TipoMotivoAsignacions.Assign(value); } }

        /// <summary>
        /// Todas las plazas de sus tipos de plaza, también las aún sin guardar.
        /// </summary>
        public List<PLA_Plaza> ListaPlazasAsociadas
        {
            // Walks every type's EntitySet, which loads stored places on first access and also
            // holds places added in memory. The result is a new list, so changing it leaves the
            // sets untouched.
            get { return PLA_TipoPlazas.SelectMany(t => t.PLA_Plazas).ToList(); }
        }

        public PLA_Plaza BuscarPlaza(int idPlaza)
        {
            // A place not yet inserted still has ID 0, so asking for 0 returns the first such
            // place in list order. An ID that matches nothing gives null.
            return ListaPlazasAsociadas.FirstOrDefault(p => p.ID == idPlaza);
        }

        /// <summary>
        /// Si otra plaza del servicio (no la dada) tiene ya ese nombre, sin distinguir mayúsculas.
        /// </summary>
        public bool ExisteNombrePlaza(PLA_Plaza plaza, string nombre)
        {
            // Places are compared by reference, so passing the place being renamed excludes only
            // that object, and a null plaza lets every place count. Two null names compare as
            // equal.
            return ListaPlazasAsociadas.Any(p => p != plaza && string.Equals(p.Nombre, nombre, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// En uso si alguna de sus plazas tiene asignaciones.
        /// </summary>
        public bool EstaEnUso()
        {
            // Goes through each type's places and their assignments via the EntitySets, stopping
            // at the first place in use.
            return PLA_TipoPlazas.Any(t => t.EstaEnUso());
        }

        /// <summary>
        /// Marca para borrar el servicio con sus tipos de plaza (y sus plazas y asignaciones), turnos,
        /// motivos e imagen.
        /// </summary>
        public void EliminarDeBD(BDDataContext DC)
        {
            // Each collection is copied with ToList first because every child's EliminarDeBD sets
            // its parent to null, which can change the set while it is being walked.
            foreach (var tipo in PLA_TipoPlazas.ToList()) tipo.EliminarDeBD(DC);
            foreach (var turno in PLA_TurnoServicioPlazas.ToList()) turno.EliminarDeBD(DC);
            foreach (var motivo in PLA_TipoMotivoAsignacions.ToList()) motivo.EliminarDeBD(DC);
            // Only an image linked to this service is deleted, and a service without one skips
            // this step.
            if (PAC_Imagen != null) PAC_Imagen.EliminarDeBD(DC);
            Enlace.Borrar(DC, this);
        }

        /// <summary>
        /// Si el cliente tiene en este servicio otra asignación (no idAsignacion) que coincida en fechas,
        /// minutos y algún día de la semana. Nunca, si el servicio permite varias plazas por cliente.
        /// </summary>
        public bool ExistenAsignacionesClienteEnFecha(BDDataContext DC, int idAsignacion, CLI_Cliente cliente, DateTime fechaInicio, DateTime? fechaFin, int? minutoInicio, int? minutoFin,
            bool lunes, bool martes, bool miercoles, bool jueves, bool viernes, bool sabado, bool domingo)
        {
            // With no client, or when several places per client are allowed, the result is false
            // without touching the database.
            if (cliente == null || PermitirVariasPlazasPorCliente) return false;
            // The IDs are copied into locals so the query compares against plain int values fixed
            // at this call.
            int idCliente = cliente.ID, idServicio = ID;
            // An assignment being edited passes its own ID as idAsignacion so it is not compared
            // with itself. The plaza, type and service path limits the search to this service. The
            // seven day flags are passed Monday first, the same order as Dias.
            return DC.Solapadas(DC.PLA_AsignacionPlazas.Where(a => a.IDCliente == idCliente && a.ID != idAsignacion && a.PLA_Plaza.PLA_TipoPlaza.IDServicioPlaza == idServicio),
                fechaInicio, fechaFin, minutoInicio, minutoFin, new[] { lunes, martes, miercoles, jueves, viernes, sabado, domingo }).Count > 0;
        }
    }

    /// <summary>
    /// Tipo de plaza de un servicio.
    /// </summary>
    [Table(Name = "PLA_TipoPlaza")]
    public partial class PLA_TipoPlaza
    {
        int _ID, _IDServicioPlaza;
        string _Nombre, _Descripcion;
        EntityRef<PLA_ServicioPlaza> _PLA_ServicioPlaza;
        readonly EntitySet<PLA_Plaza> _PLA_Plazas;

        public PLA_TipoPlaza()
        {
            // Adding a place to this set points its PLA_TipoPlaza at this type, and removing it
            // clears that reference.
            _PLA_Plazas = new EntitySet<PLA_Plaza>(x => x.PLA_TipoPlaza = this, x => x.PLA_TipoPlaza = null);
        }

        [Column(Storage = "_ID", DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int ID { get { return _ID; } set { _ID = value; } }

        [Column(Storage = "_IDServicioPlaza", DbType = "Int NOT NULL")]
        public int IDServicioPlaza { get { return _IDServicioPlaza; } set { Enlace.Clave(ref _IDServicioPlaza, value, _PLA_ServicioPlaza.HasLoadedOrAssignedValue); } }

        [Column(Storage = "_Nombre", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Nombre { get { return _Nombre; } set { _Nombre = value; } }

        [Column(Storage = "_Descripcion", DbType = "NVarChar(255)")]
        public string Descripcion { get { return _Descripcion; } set { _Descripcion = value; } }

        [Association(Storage = "_PLA_ServicioPlaza", ThisKey = "IDServicioPlaza", OtherKey = "ID", IsForeignKey = true)]
        public PLA_ServicioPlaza PLA_ServicioPlaza
        {
            get { return _PLA_ServicioPlaza.Entity; }
            // The service's PLA_TipoPlazas is handed to Enlace.Poner as the collection on the
            // other side of this link. A cleared service leaves the required key at 0.
            set { if (Enlace.Poner(this, ref _PLA_ServicioPlaza, value, s => s.PLA_TipoPlazas)) _IDServicioPlaza = value == null ? 0 : value.ID; }
        }

        [Association(Storage = "_PLA_Plazas", ThisKey = "ID", OtherKey = "IDTipoPlaza")]
        public EntitySet<PLA_Plaza> PLA_Plazas { get { return _PLA_Plazas; } set { _PLA_Plazas.Assign(value); } }

        /// <summary>
        /// En uso si alguna de sus plazas tiene asignaciones.
        /// </summary>
        public bool EstaEnUso()
        {
            // A type with no places is never in use.
            return PLA_Plazas.Any(p => p.EstaEnUso());
        }

        /// <summary>
        /// Marca para borrar el tipo con sus plazas y las asignaciones de estas, y lo saca del servicio.
        /// </summary>
        public void EliminarDeBD(BDDataContext DC)
        {
            // The snapshot is needed because each place's EliminarDeBD sets its PLA_TipoPlaza to
            // null while the set is being walked.
            foreach (var plaza in PLA_Plazas.ToList()) plaza.EliminarDeBD(DC);
            Enlace.Borrar(DC, this);
            PLA_ServicioPlaza = null;
        }
    }

    /// <summary>
    /// Plaza de un tipo de plaza.
    /// </summary>
    [Table(Name = "PLA_Plaza")]
    public partial class PLA_Plaza
    {
        int _ID, _IDTipoPlaza;
        string _Nombre, _Descripcion;
        EntityRef<PLA_TipoPlaza> _PLA_TipoPlaza;
        readonly EntitySet<PLA_AsignacionPlaza> _PLA_AsignacionPlazas;

        public PLA_Plaza()
        {
            _PLA_AsignacionPlazas = new EntitySet<PLA_AsignacionPlaza>(x => x.PLA_Plaza = this, x => x.PLA_Plaza = null);
        }

        [Column(Storage = "_ID", DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int ID { get { return _ID; } set { _ID = value; } }

        [Column(Storage = "_IDTipoPlaza", DbType = "Int NOT NULL")]
        public int IDTipoPlaza { get { return _IDTipoPlaza; } set { Enlace.Clave(ref _IDTipoPlaza, value, _PLA_TipoPlaza.HasLoadedOrAssignedValue); } }

        [Column(Storage = "_Nombre", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Nombre { get { return _Nombre; } set { _Nombre = value; } }

        [Column(Storage = "_Descripcion", DbType = "NVarChar(255)")]
        public string Descripcion { get { return _Descripcion; } set { _Descripcion = value; } }

        [Association(Storage = "_PLA_TipoPlaza", ThisKey = "IDTipoPlaza", OtherKey = "ID", IsForeignKey = true)]
        public PLA_TipoPlaza PLA_TipoPlaza
        {
            get { return _PLA_TipoPlaza.Entity; }
            // The type's PLA_Plazas is passed as the collection on the other side of the link, and
            // clearing the type leaves IDTipoPlaza at 0.
            set { if (Enlace.Poner(this, ref _PLA_TipoPlaza, value, t => t.PLA_Plazas)) _IDTipoPlaza = value == null ? 0 : value.ID; }
        }

        [Association(Storage = "_PLA_AsignacionPlazas", ThisKey = "ID", OtherKey = "IDPlaza")]
        public EntitySet<PLA_AsignacionPlaza> PLA_AsignacionPlazas { get { return _PLA_AsignacionPlazas; } set { _PLA_AsignacionPlazas.Assign(value); } }

        /// <summary>
        /// En uso si tiene asignaciones.
        /// </summary>
        public bool EstaEnUso()
        {
            // Reading Count on the EntitySet loads the place's assignments if they are not loaded
            // yet.
            return PLA_AsignacionPlazas.Count > 0;
        }

        /// <summary>
        /// Marca para borrar la plaza con sus asignaciones y la saca de su tipo.
        /// </summary>
        public void EliminarDeBD(BDDataContext DC)
        {
            // Assignments are marked first, then the place itself, and only then is the place
            // detached from its type.
            foreach (var asignacion in PLA_AsignacionPlazas.ToList()) asignacion.EliminarDeBD(DC);
            Enlace.Borrar(DC, this);
            PLA_TipoPlaza = null;
        }
    }

    /// <summary>
    /// Asignación de una plaza a un cliente (o bloqueo, sin cliente) en un periodo.
    /// </summary>
    [Table(Name = "PLA_AsignacionPlaza")]
    public partial class PLA_AsignacionPlaza
    {
        int _ID, _IDPlaza;
        /// <summary>
        /// Nullable so an assignment can have no client, no reason and no minute bounds.
        /// </summary>
        int? _IDCliente, _IDTipoMotivoAsignacion, _MinutoInicio, _MinutoFin;
        /// <summary>
        /// A byte, matching the TinyInt key of PLA_TipoEstadoPlaza and the byte base of its
        /// EnumTipoSistema.
        /// </summary>
        byte _IDTipoEstadoPlaza;
        DateTime _FechaInicio;
        DateTime? _FechaFin;
        bool _Lunes, _Martes, _Miercoles, _Jueves, _Viernes, _Sabado, _Domingo;
        string _Observaciones;
        EntityRef<PLA_Plaza> _PLA_Plaza;
        EntityRef<CLI_Cliente> _CLI_Cliente;
        EntityRef<PLA_TipoEstadoPlaza> _PLA_TipoEstadoPlaza;
        EntityRef<PLA_TipoMotivoAsignacion> _PLA_TipoMotivoAsignacion;

        [Column(Storage = "_ID", DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int ID { get { return _ID; } set { _ID = value; } }

        [Column(Storage = "_IDPlaza", DbType = "Int NOT NULL")]
        public int IDPlaza { get { return _IDPlaza; } set { Enlace.Clave(ref _IDPlaza, value, _PLA_Plaza.HasLoadedOrAssignedValue); } }

        [Column(Storage = "_IDCliente", DbType = "Int")]
        public int? IDCliente { get { return _IDCliente; } set { Enlace.Clave(ref _IDCliente, value, _CLI_Cliente.HasLoadedOrAssignedValue); } }

        [Column(Storage = "_IDTipoEstadoPlaza", DbType = "TinyInt NOT NULL")]
        public byte IDTipoEstadoPlaza { get { return _IDTipoEstadoPlaza; } set { Enlace.Clave(ref _IDTipoEstadoPlaza, value, _PLA_TipoEstadoPlaza.HasLoadedOrAssignedValue); } }

        [Column(Storage = "_IDTipoMotivoAsignacion", DbType = "Int")]
        public int? IDTipoMotivoAsignacion { get { return _IDTipoMotivoAsignacion; } set { Enlace.Clave(ref _IDTipoMotivoAsignacion, value, _PLA_TipoMotivoAsignacion.HasLoadedOrAssignedValue); } }

        [Column(Storage = "_FechaInicio", DbType = "DateTime NOT NULL")]
        public DateTime FechaInicio { get { return _FechaInicio; } set { _FechaInicio = value; } }

        [Column(Storage = "_FechaFin", DbType = "DateTime")]
        public DateTime? FechaFin { get { return _FechaFin; } set { _FechaFin = value; } }

        [Column(Storage = "_MinutoInicio", DbType = "Int")]
        public int? MinutoInicio { get { return _MinutoInicio; } set { _MinutoInicio = value; } }

        [Column(Storage = "_MinutoFin", DbType = "Int")]
        public int? MinutoFin { get { return _MinutoFin; } set { _MinutoFin = value; } }

        [Column(Storage = "_Lunes", DbType = "Bit NOT NULL")]
        public bool Lunes { get { return _Lunes; } set { _Lunes = value; } }

        [Column(Storage = "_Martes", DbType = "Bit NOT NULL")]
        public bool Martes { get { return _Martes; } set { _Martes = value; } }

        [Column(Storage = "_Miercoles", DbType = "Bit NOT NULL")]
        public bool Miercoles { get { return _Miercoles; } set { _Miercoles = value; } }

        [Column(Storage = "_Jueves", DbType = "Bit NOT NULL")]
        public bool Jueves { get { return _Jueves; } set { _Jueves = value; } }

        [Column(Storage = "_Viernes", DbType = "Bit NOT NULL")]
        public bool Viernes { get { return _Viernes; } set { _Viernes = value; } }

        [Column(Storage = "_Sabado", DbType = "Bit NOT NULL")]
        public bool Sabado { get { return _Sabado; } set { _Sabado = value; } }

        [Column(Storage = "_Domingo", DbType = "Bit NOT NULL")]
        public bool Domingo { get { return _Domingo; } set { _Domingo = value; } }

        /// <summary>
        /// SQL Server cannot compare NText values for equality, so UpdateCheck.Never keeps this
        /// column out of the update's concurrency check.
        /// </summary>
        [Column(Storage = "_Observaciones", DbType = "NText", UpdateCheck = UpdateCheck.Never)]
        public string Observaciones { get { return _Observaciones; } set { _Observaciones = value; } }

        [Association(Storage = "_PLA_Plaza", ThisKey = "IDPlaza", OtherKey = "ID", IsForeignKey = true)]
        public PLA_Plaza PLA_Plaza
        {
            get { return _PLA_Plaza.Entity; }
            set { if (Enlace.Poner(this, ref _PLA_Plaza, value, p => p.PLA_AsignacionPlazas)) _IDPlaza = value == null ? 0 : value.ID; }
        }

        [Association(Storage = "_CLI_Cliente", ThisKey = "IDCliente", OtherKey = "ID", IsForeignKey = true)]
        public CLI_Cliente CLI_Cliente
        {
            get { return _CLI_Cliente.Entity; }
            // Clearing the client stores null, not 0, so IDCliente becomes null.
            set { if (Enlace.Poner(this, ref _CLI_Cliente, value, c => c.PLA_AsignacionPlazas)) _IDCliente = value == null ? (int?)null : value.ID; }
        }

        [Association(Storage = "_PLA_TipoEstadoPlaza", ThisKey = "IDTipoEstadoPlaza", OtherKey = "ID", IsForeignKey = true)]
        public PLA_TipoEstadoPlaza PLA_TipoEstadoPlaza
        {
            get { return _PLA_TipoEstadoPlaza.Entity; }
            // The cast keeps both branches byte, so a cleared state sets the key to 0.
            set { if (Enlace.Poner(this, ref _PLA_TipoEstadoPlaza, value, null)) _IDTipoEstadoPlaza = value == null ? (byte)0 : value.ID; }
        }

        [Association(Storage = "_PLA_TipoMotivoAsignacion", ThisKey = "IDTipoMotivoAsignacion", OtherKey = "ID", IsForeignKey = true)]
        public PLA_TipoMotivoAsignacion PLA_TipoMotivoAsignacion
        {
            get { return _PLA_TipoMotivoAsignacion.Entity; }
            set { if (Enlace.Poner(this, ref _PLA_TipoMotivoAsignacion, value, null)) _IDTipoMotivoAsignacion = value == null ? (int?)null : value.ID; }
        }

        /// <summary>
        /// Los días de la semana que aplica, de lunes a domingo.
        /// </summary>
        internal bool[] Dias { get { return new[] { Lunes, Martes, Miercoles, Jueves, Viernes, Sabado, Domingo }; } }

        /// <summary>
        /// Código que se muestra: el del servicio y un guion, si lo tiene, y el ID en seis cifras (como en VPLA_AsignacionPlaza).
        /// </summary>
        public string Codigo
        {
            get
            {
                // A missing plaza, type or service anywhere on the path yields null, so no prefix
                // is added.
                string servicio = PLA_Plaza?.PLA_TipoPlaza?.PLA_ServicioPlaza?.Codigo;
                // D6 pads to at least six digits. Service code "FIS" with ID 42 gives
                // "FIS-000042", and no code gives "000042". An ID of 1234567 keeps all seven
                // digits, and an unsaved assignment shows "000000".
                return (string.IsNullOrEmpty(servicio) ? "" : servicio + "-") + ID.ToString("D6");
            }
        }

        /// <summary>
        /// Los días que aplica, abreviados según la cultura actual y separados por comas.
        /// </summary>
        public string ObtenerCadenaDiasOcupacion()
        {
            var nombres = CultureInfo.CurrentCulture.DateTimeFormat;
            // The array starts on Monday to line up with Dias by index. DayOfWeek numbers Sunday
            // as 0, so its values cannot index Dias directly.
            var semana = new[] { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday };
            // Dias builds a new array on every call inside the filter. With Lunes and Miercoles
            // set, en-US gives "Mon, Wed", and with no days set the result is an empty string.
            return string.Join(", ", semana.Where((d, i) => Dias[i]).Select(d => nombres.GetAbbreviatedDayName(d)));
        }

        /// <summary>
        /// Texto para el usuario de un error al guardar: el de solape de la base de datos, o el mensaje tal cual.
        /// </summary>
        public static string TextoError(string mensaje)
        {
            // The substring is matched anywhere in the message. A null message is returned as
            // null.
            if (mensaje != null && mensaje.Contains("PLA_ASIGNACION_SOLAPADA"))
                return "La plaza ya tiene otra asignación que coincide en fechas, días de la semana y horario.";
            return mensaje;
        }

        /// <summary>
        /// Marca la asignación para borrar y la saca de su plaza y de su cliente.
        /// </summary>
        public void EliminarDeBD(BDDataContext DC)
        {
            // The assignment is marked first, then detached from its plaza and its client.
            Enlace.Borrar(DC, this);
            PLA_Plaza = null;
            CLI_Cliente = null;
        }
    }

    /// <summary>
    /// Estado de una asignación.
    /// </summary>
    [Table(Name = "PLA_TipoEstadoPlaza")]
    public partial class PLA_TipoEstadoPlaza
    {
        /// <summary>
        /// Estados del sistema (su ID).
        /// </summary>
        public enum EnumTipoSistema : byte { Reservada = 1, Ocupada = 2, Bloqueada = 3 }

        byte _ID;
        string _Nombre;

        /// <summary>
        /// Not generated: each state's TinyInt key is set explicitly, and the system states use
        /// EnumTipoSistema's 1 to 3.
        /// </summary>
        [Column(Storage = "_ID", DbType = "TinyInt NOT NULL", IsPrimaryKey = true)]
        public byte ID { get { return _ID; } set { _ID = value; } }

        [Column(Storage = "_Nombre", DbType = "NVarChar(50) NOT NULL", CanBeNull = false)]
        public string Nombre { get { return _Nombre; } set { _Nombre = value; } }
    }

    /// <summary>
    /// Motivo de asignación de un servicio.
    /// </summary>
    [Table(Name = "PLA_TipoMotivoAsignacion")]
    public partial class PLA_TipoMotivoAsignacion
    {
        int _ID, _IDServicioPlaza;
        string _Nombre, _Descripcion;
        EntityRef<PLA_ServicioPlaza> _PLA_ServicioPlaza;

        [Column(Storage = "_ID", DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int ID { get { return _ID; } set { _ID = value; } }

        [Column(Storage = "_IDServicioPlaza", DbType = "Int NOT NULL")]
        public int IDServicioPlaza { get { return _IDServicioPlaza; } set { Enlace.Clave(ref _IDServicioPlaza, value, _PLA_ServicioPlaza.HasLoadedOrAssignedValue); } }

        [Column(Storage = "_Nombre", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Nombre { get { return _Nombre; } set { _Nombre = value; } }

        [Column(Storage = "_Descripcion", DbType = "NVarChar(255)")]
        public string Descripcion { get { return _Descripcion; } set { _Descripcion = value; } }

        [Association(Storage = "_PLA_ServicioPlaza", ThisKey = "IDServicioPlaza", OtherKey = "ID", IsForeignKey = true)]
        public PLA_ServicioPlaza PLA_ServicioPlaza
        {
            get { return _PLA_ServicioPlaza.Entity; }
            set { if (Enlace.Poner(this, ref _PLA_ServicioPlaza, value, s => s.PLA_TipoMotivoAsignacions)) _IDServicioPlaza = value == null ? 0 : value.ID; }
        }

        /// <summary>
        /// Marca el motivo para borrar, lo quita de las asignaciones que lo tienen y lo saca del servicio.
        /// </summary>
        public void EliminarDeBD(BDDataContext DC)
        {
            // An unsaved reason still has ID 0 and skips the query. Otherwise the stored
            // assignments that use it are loaded and their reason cleared, leaving
            // IDTipoMotivoAsignacion null.
            if (ID != 0)
                foreach (var asignacion in DC.PLA_AsignacionPlazas.Where(a => a.IDTipoMotivoAsignacion == ID).ToList())
                    asignacion.PLA_TipoMotivoAsignacion = null;
            Enlace.Borrar(DC, this);
            // Detaching after marking mirrors the other EliminarDeBD methods: the reason is
            // marked, then its link to the service is cleared.
            PLA_ServicioPlaza = null;
        }
    }

    /// <summary>
    /// Turno de un servicio. Sacado de la colección del servicio, se borra (DeleteOnNull).
    /// </summary>
    [Table(Name = "PLA_TurnoServicioPlaza")]
    public partial class PLA_TurnoServicioPlaza
    {
        int _ID, _IDServicioPlaza, _HoraInicio, _MinutoInicio, _HoraFin, _MinutoFin;
        string _Nombre, _Descripcion;
        EntityRef<PLA_ServicioPlaza> _PLA_ServicioPlaza;

        [Column(Storage = "_ID", DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int ID { get { return _ID; } set { _ID = value; } }

        [Column(Storage = "_IDServicioPlaza", DbType = "Int NOT NULL")]
        public int IDServicioPlaza { get { return _IDServicioPlaza; } set { Enlace.Clave(ref _IDServicioPlaza, value, _PLA_ServicioPlaza.HasLoadedOrAssignedValue); } }

        [Column(Storage = "_Nombre", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Nombre { get { return _Nombre; } set { _Nombre = value; } }

        [Column(Storage = "_Descripcion", DbType = "NVarChar(255)")]
        public string Descripcion { get { return _Descripcion; } set { _Descripcion = value; } }

        [Column(Storage = "_HoraInicio", DbType = "Int NOT NULL")]
        public int HoraInicio { get { return _HoraInicio; } set { _HoraInicio = value; } }

        [Column(Storage = "_MinutoInicio", DbType = "Int NOT NULL")]
        public int MinutoInicio { get { return _MinutoInicio; } set { _MinutoInicio = value; } }

        [Column(Storage = "_HoraFin", DbType = "Int NOT NULL")]
        public int HoraFin { get { return _HoraFin; } set { _HoraFin = value; } }

        [Column(Storage = "_MinutoFin", DbType = "Int NOT NULL")]
        public int MinutoFin { get { return _MinutoFin; } set { _MinutoFin = value; } }

        /// <summary>
        /// With DeleteOnNull, LINQ to SQL deletes the shift on submit once its PLA_ServicioPlaza is
        /// set to null, so taking it out of the service's collection removes it.
        /// </summary>
        [Association(Storage = "_PLA_ServicioPlaza", ThisKey = "IDServicioPlaza", OtherKey = "ID", IsForeignKey = true, DeleteOnNull = true)]
        public PLA_ServicioPlaza PLA_ServicioPlaza
        {
            get { return _PLA_ServicioPlaza.Entity; }
            // The service's PLA_TurnoServicioPlazas is passed as the collection on the other side,
            // and a cleared service leaves the key at 0.
            set { if (Enlace.Poner(this, ref _PLA_ServicioPlaza, value, s => s.PLA_TurnoServicioPlazas)) _IDServicioPlaza = value == null ? 0 : value.ID; }
        }

        /// <summary>
        /// Marca el turno para borrar y lo saca del servicio.
        /// </summary>
        public void EliminarDeBD(BDDataContext DC)
        {
            // The shift is marked explicitly before its service reference is cleared.
            Enlace.Borrar(DC, this);
            PLA_ServicioPlaza = null;
        }
    }

    /// <summary>
    /// Tipo de asistencia de un servicio.
    /// </summary>
    [Table(Name = "PLA_TipoAsistencia")]
    public partial class PLA_TipoAsistencia
    {
        /// <summary>
        /// Tipos del sistema (su ID), uno por modo de asistencia.
        /// </summary>
        public enum EnumTipoSistema { Mes = -1, Dia = -2, Hora = -3, MediaHora = -4, CuartoHora = -5, Turnos = -6 }

        int _ID;
        string _Nombre;

        /// <summary>
        /// Not generated: the ID is set by code, which lets rows carry the negative EnumTipoSistema
        /// values as keys.
        /// </summary>
        [Column(Storage = "_ID", DbType = "Int NOT NULL", IsPrimaryKey = true)]
        public int ID { get { return _ID; } set { _ID = value; } }

        [Column(Storage = "_Nombre", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Nombre { get { return _Nombre; } set { _Nombre = value; } }
    }
}
