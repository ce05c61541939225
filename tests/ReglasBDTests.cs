/*
 * Exercises the data layer's rules directly. Each test inserts rows with raw SQL through
 * BaseDatos, then calls the BDDataContext functions, entity methods or SubmitChanges under test,
 * and asserts on their result or on rows counted afterwards. F, FN and D turn short strings into
 * dates, open-ended dates and the seven weekday flags, and Servicio, Tipo, Plaza, Cliente and
 * Asignacion build the service, type, place, client and assignment chain each test needs. Queries
 * are narrowed to the IDs each test creates, so rows left by other tests do not disturb them.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Transactions;
using BD;
using Xunit;

namespace Modulo_GestionPlazas.Tests
{
    /// <summary>Domain rules of the data layer (BD) and the SQL Server replacement under it, against the test database.</summary>
    public class ReglasBDTests
    {
        /// <summary>
        /// xUnit creates one instance per test, so the database is prepared before every test.
        /// </summary>
        public ReglasBDTests() { BaseDatos.Preparar(); }

        /// <summary>
        /// Parsed in the invariant culture so the text format does not depend on the machine; FN
        /// turns null into an open end.
        /// </summary>
        static DateTime F(string s) { return DateTime.Parse(s, CultureInfo.InvariantCulture); }
        static DateTime? FN(string s) { return s == null ? (DateTime?)null : F(s); }
        /// <summary>Weekdays from Monday as '1'/'0'.</summary>
        static bool[] D(string dias) { return dias.Select(c => c == '1').ToArray(); }

        /// <summary>
        /// Every service here uses mode -2; code, several places per client and image default to
        /// none, false and none, so only the tests that need them pass them.
        /// </summary>
        static int Servicio(string codigo = null, bool varias = false, int? imagen = null)
        {
            return BaseDatos.Insertar("INSERT INTO PLA_ServicioPlaza (Nombre, Codigo, IDTipoAsistencia, PermitirVariasPlazasPorCliente, IDImagen) VALUES ('S', @p0, -2, @p1, @p2)", codigo, varias, imagen);
        }
        static int Tipo(int servicio) { return BaseDatos.Insertar("INSERT INTO PLA_TipoPlaza (IDServicioPlaza, Nombre) VALUES (@p0, 'T')", servicio); }
        /// <summary>
        /// Places default to the name P, so names repeat unless one is given.
        /// </summary>
        static int Plaza(int tipo, string nombre = "P") { return BaseDatos.Insertar("INSERT INTO PLA_Plaza (IDTipoPlaza, Nombre) VALUES (@p0, @p1)", tipo, nombre); }
        static int Cliente()
        {
            int id = BaseDatos.Insertar("INSERT INTO PAC_Persona (Nombre) VALUES ('C')");
            BaseDatos.Sql("INSERT INTO CLI_Cliente (ID) VALUES (@p0)", id);
            return id;
        }
        /// <summary>
        /// estado defaults to 1; dias sets the flags from Monday, e.g. "1111100" for Monday to
        /// Friday; a null fin leaves the end open and null minutes mean the whole day.
        /// </summary>
        static int Asignacion(int plaza, int? cliente, string inicio, string fin, int? minutoInicio, int? minutoFin, string dias = "1111111", byte estado = 1)
        {
            var d = D(dias);
            return BaseDatos.Insertar("INSERT INTO PLA_AsignacionPlaza (IDPlaza, IDCliente, IDTipoEstadoPlaza, FechaInicio, FechaFin, MinutoInicio, MinutoFin, Lunes, Martes, Miercoles, Jueves, Viernes, Sabado, Domingo) "
                + "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13)",
                plaza, cliente, estado, F(inicio), FN(fin), minutoInicio, minutoFin, d[0], d[1], d[2], d[3], d[4], d[5], d[6]);
        }

        /// <summary>A client's assignments in a service clash when dates (end inclusive, empty end open), minutes (touching
        /// does not count, none is the whole day) and some weekday meet; the assignment itself, other services, blocks
        /// (no client) and services that allow several places do not count.</summary>
        [Fact]
        public void ElClienteNoTieneDosAsignacionesCoincidentesEnElServicio()
        {
            // Client c holds in s a Monday-to-Friday 9:00 to 10:00 assignment over one month (a),
            // the same times in a service allowing several places, and an open whole-day one in
            // another service; c2 holds an open whole-day one in s.
            int s = Servicio(), varias = Servicio(varias: true), c = Cliente(), c2 = Cliente();
            int a = Asignacion(Plaza(Tipo(s)), c, "2024-03-01", "2024-03-31", 540, 600, "1111100");
            Asignacion(Plaza(Tipo(varias)), c, "2024-03-01", "2024-03-31", 540, 600);
            Asignacion(Plaza(Tipo(Servicio())), c, "2024-01-01", null, null, null);
            Asignacion(Plaza(Tipo(s)), c2, "2024-01-01", null, null, null);
            using (var dc = new BDDataContext())
            {
                // existe gives the candidate's ID (0 for a new one), dates, minutes and weekdays
                // to ExistenAsignacionesClienteEnFecha of the chosen service, looking the client
                // up by ID.
                Func<int, int, int, string, string, int?, int?, string, bool> existe = (servicio, cliente, id, inicio, fin, mi, mf, dias) =>
                {
                    var d = D(dias);
                    return dc.PLA_ServicioPlazas.Single(x => x.ID == servicio).ExistenAsignacionesClienteEnFecha(dc, id, dc.CLI_Clientes.SingleOrDefault(x => x.ID == cliente),
                        F(inicio), FN(fin), mi, mf, d[0], d[1], d[2], d[3], d[4], d[5], d[6]);
                };
                // A Monday mid-month at the same minutes meets a.
                Assert.True(existe(s, c, 0, "2024-03-15", "2024-03-20", 540, 600, "1000000"));
                // Minutes 0 to 1440 are the whole day, and an open end from the month before
                // reaches a.
                Assert.True(existe(s, c, 0, "2024-02-01", null, 0, 1440, "1111111"));
                // Starting on a's last day counts, as its end is inclusive; null minutes are the
                // whole day.
                Assert.True(existe(s, c, 0, "2024-03-31", "2024-04-30", null, null, "1111111"));
                // c2's open-ended whole-day assignment reaches any later day.
                Assert.True(existe(s, c2, 0, "2030-01-01", "2030-01-02", 0, 60, "1111111"));
                // Starting the day after a ends: no clash, so c's open assignment in the other
                // service is not counted.
                Assert.False(existe(s, c, 0, "2024-04-01", null, 540, 600, "1111111"));
                Assert.False(existe(s, c, 0, "2024-02-01", "2024-02-29", 540, 600, "1111111"));
                // 600 to 660 only touches a's 540 to 600 at 600, which does not count.
                Assert.False(existe(s, c, 0, "2024-03-15", "2024-03-20", 600, 660, "1111111"));
                // Saturday and Sunday only, days a does not cover.
                Assert.False(existe(s, c, 0, "2024-03-15", "2024-03-20", 540, 600, "0000011"));
                // Passing a's own ID leaves it out, as when a is edited.
                Assert.False(existe(s, c, a, "2024-03-15", "2024-03-20", 540, 600, "1111111"));
                Assert.False(existe(s, c, 0, "2030-01-01", null, null, null, "1111111"));
                Assert.False(existe(varias, c, 0, "2024-03-15", "2024-03-20", 540, 600, "1111111"));
                // No client has ID 0, so SingleOrDefault passes null and nothing clashes.
                Assert.False(existe(s, 0, 0, "2024-03-15", "2024-03-20", 540, 600, "1111111"));
            }
        }

        /// <summary>The free places of a service in a period, by name: a place is taken when one of its assignments (not the
        /// one being edited) meets the period in dates, minutes and a weekday.</summary>
        [Fact]
        public void LasPlazasCompatiblesSonLasLibresDelServicio()
        {
            // B and C share type t and A has its own type in the same service; place 0 belongs to
            // another service and never appears.
            int s = Servicio(), t = Tipo(s);
            int b = Plaza(t, "B"), a = Plaza(Tipo(s), "A"), c = Plaza(t, "C");
            Plaza(Tipo(Servicio()), "0");
            // From the first of the month with an open end, B is blocked every day 9:00 to 10:00,
            // A only at weekends at that time, and C every day 10:00 to 11:00.
            int bloqueo = Asignacion(b, null, "2024-03-01", null, 540, 600, "1111111", 3);
            Asignacion(a, null, "2024-03-01", null, 540, 600, "0000011");
            Asignacion(c, null, "2024-03-01", null, 600, 660);
            using (var dc = new BDDataContext())
            {
                // libres asks for 540 to 600 on Monday to Friday, optionally ignoring one
                // assignment ID.
                Func<int?, string, string, string[]> libres = (id, inicio, fin) => dc.PLA_BuscarPlazasCompatible(s, id, F(inicio), FN(fin), 540, 600,
                    true, true, true, true, true, false, false).Select(p => p.Nombre).ToArray();
                // A is blocked only at weekends and C only touches the period at 600, so both are
                // free; B is taken; names come back in order.
                Assert.Equal(new[] { "A", "C" }, libres(null, "2024-03-04", "2024-03-08"));
                Assert.Equal(new[] { "A", "C" }, libres(null, "2024-01-01", null));
                // Ignoring B's own block frees B.
                Assert.Equal(new[] { "A", "B", "C" }, libres(bloqueo, "2024-03-04", "2024-03-08"));
                // A period ending before the blocks start leaves all three free.
                Assert.Equal(new[] { "A", "B", "C" }, libres(null, "2024-01-01", "2024-02-29"));
            }
        }

        /// <summary>The assignment holding a place in a period (for the swap): dates and minutes count, weekdays do not,
        /// the earliest first; 0 when none.</summary>
        [Fact]
        public void LaPlazaAsignadaEsLaPrimeraAsignacionQueCoincide()
        {
            int p = Plaza(Tipo(Servicio()));
            // lunes covers Mondays 9:00 to 10:00 over the month; martes covers Tuesdays, whole
            // days, from the month before to day 10.
            int lunes = Asignacion(p, null, "2024-03-01", "2024-03-31", 540, 600, "1000000");
            int martes = Asignacion(p, null, "2024-02-01", "2024-03-10", null, null, "0100000");
            using (var dc = new BDDataContext())
            {
                // Day 5 with an open end meets both in dates and minutes; martes starts earlier,
                // so it is returned.
                Assert.Equal(martes, dc.PLA_PlazaAsignada(p, F("2024-03-05"), null, 540, 600));
                // Days 11 to 12 are after martes ends, so lunes is returned even though neither
                // day is a Monday.
                Assert.Equal(lunes, dc.PLA_PlazaAsignada(p, F("2024-03-11"), F("2024-03-12"), null, null));
                // 600 to 660 only touches lunes at 600, so nothing holds the place.
                Assert.Equal(0, dc.PLA_PlazaAsignada(p, F("2024-03-11"), F("2024-03-12"), 600, 660));
                Assert.Equal(0, dc.PLA_PlazaAsignada(p, F("2024-04-01"), null, null, null));
            }
        }

        /// <summary>A place's assignments may not meet on saving (insert or update), with a text for the user; another weekday saves.</summary>
        [Fact]
        public void AlGuardarSeNiegaLaAsignacionQueCoincideEnSuPlaza()
        {
            int p = Plaza(Tipo(Servicio()));
            // Existing block Monday to Friday 9:00 to 10:00 from the first of the month, open end.
            Asignacion(p, null, "2024-03-01", null, 540, 600, "1111100");
            using (var dc = new BDDataContext())
            {
                // A Friday 9:30 to 10:30 open-ended row overlaps it, so SubmitChanges throws;
                // TextoError turns the exception message into the text for the user.
                var nueva = new PLA_AsignacionPlaza { IDPlaza = p, IDTipoEstadoPlaza = 3, FechaInicio = F("2024-06-01"), MinutoInicio = 570, MinutoFin = 630, Viernes = true };
                dc.PLA_AsignacionPlazas.InsertOnSubmit(nueva);
                var error = Assert.ThrowsAny<Exception>(() => dc.SubmitChanges());
                Assert.StartsWith("La plaza ya tiene otra asignación", PLA_AsignacionPlaza.TextoError(error.Message));
                // On Saturday only it meets none of the existing weekdays, so the same context
                // saves it and it gets its ID.
                nueva.Viernes = false;
                nueva.Sabado = true;
                dc.SubmitChanges();
                Assert.Equal(1, BaseDatos.Contar("PLA_AsignacionPlaza WHERE ID = @p0 AND Sabado", nueva.ID));
                // Adding Monday makes the update meet again, and the update is refused like the
                // insert.
                nueva.Lunes = true;
                Assert.ThrowsAny<Exception>(() => dc.SubmitChanges());
            }
        }

        [Fact]
        public void ElDiaDeCalendarioEsDeEseCalendarioSinMirarLaHora()
        {
            int cal = BaseDatos.Insertar("INSERT INTO PAC_Calendario (Nombre) VALUES ('C')"), otro = BaseDatos.Insertar("INSERT INTO PAC_Calendario (Nombre) VALUES ('O')");
            BaseDatos.Insertar("INSERT INTO PAC_DiaCalendario (IDCalendario, Fecha) VALUES (@p0, @p1)", cal, F("2024-03-05"));
            BaseDatos.Insertar("INSERT INTO PAC_DiaCalendario (IDCalendario, Fecha) VALUES (@p0, @p1)", otro, F("2024-03-06"));
            using (var dc = new BDDataContext())
            {
                // A time of 15:30 on a day of cal still matches; a day of the other calendar does
                // not count for cal.
                Assert.True(dc.PAC_EsDiaDeCalendario(cal, F("2024-03-05 15:30")));
                Assert.False(dc.PAC_EsDiaDeCalendario(cal, F("2024-03-06")));
            }
        }

        /// <summary>A place name is taken when another place of the service (any type, also unsaved) has it, in any case.</summary>
        [Fact]
        public void ElNombreDePlazaEsUnicoEnElServicio()
        {
            int s = Servicio();
            int p1 = Plaza(Tipo(s), "Hab 1");
            Plaza(Tipo(s), "Hab 2");
            Plaza(Tipo(Servicio()), "Hab 9");
            using (var dc = new BDDataContext())
            {
                var servicio = dc.PLA_ServicioPlazas.Single(x => x.ID == s);
                var plaza1 = servicio.BuscarPlaza(p1);
                // The match ignores case; the place's own name is no clash, a name from another
                // service is free, and a place added to the type but not yet saved is seen.
                Assert.True(servicio.ExisteNombrePlaza(plaza1, "HAB 2"));
                Assert.False(servicio.ExisteNombrePlaza(plaza1, "Hab 1"));
                Assert.False(servicio.ExisteNombrePlaza(null, "Hab 9"));
                plaza1.PLA_TipoPlaza.PLA_Plazas.Add(new PLA_Plaza { Nombre = "Hab 3" });
                Assert.True(servicio.ExisteNombrePlaza(plaza1, "hab 3"));
            }
        }

        /// <summary>A service (or type) is in use when a place has assignments. Deleting a reason keeps its assignments without
        /// it; deleting the service takes its types, places, assignments, shifts, reasons and image; an unsaved type is just dropped.</summary>
        [Fact]
        public void EliminarUnServicioBorraTodoLoSuyo()
        {
            int img = BaseDatos.Insertar("INSERT INTO PAC_Imagen (Nombre) VALUES ('i')");
            int s = Servicio(imagen: img), t = Tipo(s), libre = Tipo(s);
            Plaza(libre);
            int a = Asignacion(Plaza(t), Cliente(), "2024-03-01", null, null, null);
            int m = BaseDatos.Insertar("INSERT INTO PLA_TipoMotivoAsignacion (IDServicioPlaza, Nombre) VALUES (@p0, 'M')", s);
            BaseDatos.Sql("UPDATE PLA_AsignacionPlaza SET IDTipoMotivoAsignacion = @p0 WHERE ID = @p1", m, a);
            BaseDatos.Insertar("INSERT INTO PLA_TurnoServicioPlaza (IDServicioPlaza, Nombre, HoraInicio, MinutoInicio, HoraFin, MinutoFin) VALUES (@p0, 'T', 8, 0, 9, 0)", s);
            using (var dc = new BDDataContext())
            {
                var servicio = dc.PLA_ServicioPlazas.Single(x => x.ID == s);
                // The service is in use through the assignment on t's place; libre has a place but
                // no assignments.
                Assert.True(servicio.EstaEnUso());
                Assert.False(servicio.PLA_TipoPlazas.Single(x => x.ID == libre).EstaEnUso());
                // Deleting the reason clears IDTipoMotivoAsignacion on its assignment instead of
                // deleting the assignment, as the DBNull check shows.
                servicio.PLA_TipoMotivoAsignacions.Single().EliminarDeBD(dc);
                dc.SubmitChanges();
                Assert.Equal(DBNull.Value, BaseDatos.Sql("SELECT IDTipoMotivoAsignacion FROM PLA_AsignacionPlaza WHERE ID = @p0", a));

                // A type and place added only in memory and then deleted never reach the database;
                // the name check at the end confirms it.
                var nuevo = new PLA_TipoPlaza { Nombre = "Nuevo" + s };
                nuevo.PLA_Plazas.Add(new PLA_Plaza { Nombre = "N" });
                servicio.PLA_TipoPlazas.Add(nuevo);
                nuevo.EliminarDeBD(dc);
                servicio.EliminarDeBD(dc);
                dc.SubmitChanges();
            }
            Assert.Equal(0, BaseDatos.Contar("PLA_ServicioPlaza WHERE ID = @p0", s));
            Assert.Equal(0, BaseDatos.Contar("PLA_TipoPlaza WHERE IDServicioPlaza = @p0 OR Nombre = @p1", s, "Nuevo" + s));
            Assert.Equal(0, BaseDatos.Contar("PLA_Plaza WHERE IDTipoPlaza IN (@p0, @p1)", t, libre));
            Assert.Equal(0, BaseDatos.Contar("PLA_AsignacionPlaza WHERE ID = @p0", a));
            Assert.Equal(0, BaseDatos.Contar("PLA_TurnoServicioPlaza WHERE IDServicioPlaza = @p0", s));
            Assert.Equal(0, BaseDatos.Contar("PAC_Imagen WHERE ID = @p0", img));
        }

        /// <summary>The code shown for an assignment is the one the view gives (service code and dash if any, six-digit ID);
        /// its weekdays read from Monday in the current culture.</summary>
        [Fact]
        public void ElCodigoYLosDiasDeLaAsignacion()
        {
            // With a service code the view gives RES, a dash and the ID padded to six digits;
            // without one, just the padded ID, e.g. ID 42 gives 000042. The entity's Codigo must
            // equal the view's.
            int a = Asignacion(Plaza(Tipo(Servicio("RES"))), null, "2024-03-01", null, null, null);
            int b = Asignacion(Plaza(Tipo(Servicio())), null, "2024-03-01", null, null, null);
            using (var dc = new BDDataContext())
                foreach (int id in new[] { a, b })
                    Assert.Equal(BaseDatos.Sql("SELECT Codigo FROM VPLA_AsignacionPlaza WHERE IDAsignacionPlaza = @p0", id), dc.PLA_AsignacionPlazas.Single(x => x.ID == id).Codigo);
            Assert.Equal("RES-" + a.ToString("D6"), BaseDatos.Sql("SELECT Codigo FROM VPLA_AsignacionPlaza WHERE IDAsignacionPlaza = @p0", a));
            Assert.Equal(b.ToString("D6"), BaseDatos.Sql("SELECT Codigo FROM VPLA_AsignacionPlaza WHERE IDAsignacionPlaza = @p0", b));

            var cultura = Thread.CurrentThread.CurrentCulture;
            // The invariant culture gives English abbreviated day names, Monday first, joined by
            // comma and space.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try { Assert.Equal("Mon, Wed, Sun", new PLA_AsignacionPlaza { Lunes = true, Miercoles = true, Domingo = true }.ObtenerCadenaDiasOcupacion()); }
            finally { Thread.CurrentThread.CurrentCulture = cultura; }
        }

        /// <summary>The service screen's image change: the old image is deleted, the new one written (PNG and a 32x32 icon) and read back.</summary>
        [Fact]
        public void LaImagenDelServicioSeCambiaYSeLeeIgual()
        {
            int vieja = BaseDatos.Insertar("INSERT INTO PAC_Imagen (Nombre) VALUES ('vieja')");
            int s = Servicio(imagen: vieja);
            using (var bmp = new Bitmap(64, 48))
            using (var dc = new BDDataContext())
            {
                // One red pixel at 5,7 shows the stored image reads back pixel for pixel, as PNG
                // keeps exact colours.
                bmp.SetPixel(5, 7, Color.Red);
                var servicio = dc.PLA_ServicioPlazas.Single(x => x.ID == s);
                // The old image row is deleted and the reference cleared before a new PAC_Imagen
                // is attached, so the submit removes one row and inserts the other.
                servicio.PAC_Imagen.EliminarDeBD(dc);
                servicio.PAC_Imagen = null;
                servicio.PAC_Imagen = new PAC_Imagen();
                servicio.PAC_Imagen.EscribirImagen(bmp, "Nueva");
                dc.SubmitChanges();
            }
            Assert.Equal(0, BaseDatos.Contar("PAC_Imagen WHERE ID = @p0", vieja));
            using (var dc = new BDDataContext())
            {
                var imagen = dc.PLA_ServicioPlazas.Single(x => x.ID == s).PAC_Imagen;
                var leida = (Bitmap)imagen.LeerImagen();
                Assert.Equal(new Size(64, 48), leida.Size);
                Assert.Equal(Color.Red.ToArgb(), leida.GetPixel(5, 7).ToArgb());
                // Icono32 holds the bytes of a 32 by 32 image, whatever the source size.
                Assert.Equal(new Size(32, 32), Image.FromStream(new MemoryStream(imagen.Icono32)).Size);
                Assert.Equal("Nueva", imagen.Nombre);
            }
        }

        /// <summary>SubmitChanges calls inside a TransactionScope (as the swap does) are committed by Complete and rolled back without it.</summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LaTransaccionConfirmaODeshaceLosGuardados(bool completar)
        {
            // A unique name so the count sees only this run's rows; both SubmitChanges calls join
            // the scope, so disposing it without Complete undoes both.
            string nombre = "Tx" + Guid.NewGuid().ToString("N");
            using (var dc = new BDDataContext())
            using (var trans = new TransactionScope())
            {
                dc.PAC_Personas.InsertOnSubmit(new PAC_Persona { Nombre = nombre });
                dc.SubmitChanges();
                dc.PAC_Personas.InsertOnSubmit(new PAC_Persona { Nombre = nombre });
                dc.SubmitChanges();
                if (completar) trans.Complete();
            }
            Assert.Equal(completar ? 2 : 0, BaseDatos.Contar("PAC_Persona WHERE Nombre = @p0", nombre));
        }

        /// <summary>LINQ to SQL's TOP (Take, First) works on MariaDB.</summary>
        [Fact]
        public void TakeYFirstLimitanLaConsulta()
        {
            string nombre = "Top" + Guid.NewGuid().ToString("N");
            // Inserted in the order 2, 3, 1 so the results depend on the ordering, not on insert
            // order.
            foreach (var apellido in new[] { "2", "3", "1" }) BaseDatos.Insertar("INSERT INTO PAC_Persona (Nombre, Apellido1) VALUES (@p0, @p1)", nombre, apellido);
            using (var dc = new BDDataContext())
            {
                var personas = dc.PAC_Personas.Where(p => p.Nombre == nombre);
                Assert.Equal(new[] { "1", "2" }, personas.OrderBy(p => p.Apellido1).Take(2).Select(p => p.Apellido1).ToArray());
                Assert.Equal("3", personas.OrderByDescending(p => p.Apellido1).First().Apellido1);
            }
        }
    }
}
