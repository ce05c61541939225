/*
 * These tests check the module's client and service reports and its report views. Each test seeds
 * its own rows and runs the action or view through the PGFContenedorCliente host inside
 * UI.Ejecutar. It then reads the rows bound to the viewer's grid. Informe and Vista register a
 * UI.Responder callback before the call that shows the viewer. That callback fills the grid
 * (through `antes` or a search), copies the DataRows out and closes the form, and the rows are
 * returned once UI.Ejecutar is done. Clients and services get random names and new IDs, so each
 * test's filters select only the rows it created.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PGNucleo;
using PGNucleo.Controles;
using PGNucleo.PGFContenedorCliente;
using Xunit;

namespace Modulo_GestionPlazas.Tests
{
    /// <summary>The reports of the actions and the report views, in the host's report viewer.</summary>
    public class InformesTests
    {
        /// <summary>
        /// These values are written into IDTipoEstadoPlaza. Inside Datos, this Ocupada is hidden by
        /// the field of the same name and is reached as InformesTests.Ocupada.
        /// </summary>
        const int Reservada = 1, Ocupada = 2, Bloqueada = 3;

        /// <summary>
        /// xUnit builds a new instance for each test, so BaseDatos.Preparar runs before every test.
        /// </summary>
        public InformesTests() { BaseDatos.Preparar(); }

        static int Cliente(string nombre)
        {
            // The person row comes first, and its generated ID is reused as the client's key.
            int id = BaseDatos.Insertar("INSERT INTO PAC_Persona (Nombre) VALUES (@p0)", nombre);
            BaseDatos.Sql("INSERT INTO CLI_Cliente (ID) VALUES (@p0)", id);
            return id;
        }

        static int Servicio()
        {
            // Six hex characters of a new Guid make the name, so each call gives a separate
            // service.
            return BaseDatos.Insertar("INSERT INTO PLA_ServicioPlaza (Nombre, IDTipoAsistencia, Ocupable, Reservable, Bloqueable) VALUES (@p0, -2, 1, 1, 1)",
                "Inf " + Guid.NewGuid().ToString("N").Substring(0, 6));
        }

        static int Plaza(int servicio, string nombre)
        {
            // Every place gets a new type of its own, and the place belongs to the service through
            // that type.
            int tipo = BaseDatos.Insertar("INSERT INTO PLA_TipoPlaza (IDServicioPlaza, Nombre) VALUES (@p0, 'Tipo')", servicio);
            return BaseDatos.Insertar("INSERT INTO PLA_Plaza (IDTipoPlaza, Nombre) VALUES (@p0, @p1)", tipo, nombre);
        }

        /// <summary>An all-week assignment from today + desde to today + hasta (null: no end).</summary>
        static int Asignacion(int plaza, int? cliente, int estado, int desde, int? hasta)
        {
            // Offsets count from today. For example, desde -5 with hasta null starts five days ago
            // and has no end date.
            return Asignacion(plaza, cliente, estado, DateTime.Today.AddDays(desde), hasta == null ? (DateTime?)null : DateTime.Today.AddDays(hasta.Value));
        }

        static int Asignacion(int plaza, int? cliente, int estado, DateTime desde, DateTime? hasta)
        {
            // A null client or end is sent as DBNull.Value so the column is NULL. All seven
            // weekday flags are set.
            return BaseDatos.Insertar("INSERT INTO PLA_AsignacionPlaza (IDPlaza, IDCliente, IDTipoEstadoPlaza, FechaInicio, FechaFin, Lunes, Martes, Miercoles, Jueves, Viernes, Sabado, Domingo) "
                + "VALUES (@p0, @p1, @p2, @p3, @p4, 1, 1, 1, 1, 1, 1, 1)", plaza, (object)cliente ?? DBNull.Value, estado, desde, (object)hasta ?? DBNull.Value);
        }

        /// <summary>The rows of the viewer's grid.</summary>
        static List<DataRow> Filas(Form visor)
        {
            var grid = UI.Buscar<DataGridView>(visor, g => g.Name == "_Grid");
            // Every grid row must be bound to a DataRowView, or the cast throws. The rows keep
            // grid order, which VistaPlazas depends on.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => ((DataRowView)r.DataBoundItem).Row).ToList();
        }

        static List<int> IDs(List<DataRow> filas, string campo)
        {
            // The IDs are sorted ascending, so the report's own row order does not affect these
            // comparisons.
            return filas.Select(r => Convert.ToInt32(r[campo])).OrderBy(i => i).ToList();
        }

        /// <summary>Sets the search fields of the viewer and presses its search button.</summary>
        static void Buscar(Form visor, params object[] camposValores)
        {
            var gestor = UI.Buscar<PGControlBusqueda>(visor).GestorClase;
            // The arguments go in pairs of field name and value, so an odd count throws on i + 1.
            for (int i = 0; i < camposValores.Length; i += 2) gestor[(string)camposValores[i]].Valor = camposValores[i + 1];
            UI.Pulsar(visor, "_BBuscar");
        }

        /// <summary>Runs the action on the entity through the host and returns the viewer's rows, after 'antes' if given.</summary>
        static List<DataRow> Informe<T>(int id, Action<Form> antes = null) where T : PGAccionApartado
        {
            List<DataRow> filas = null;
            UI.Ejecutar(() =>
            {
                var modulo = new Modulo_GestionPlazas();
                using (var contenedor = new PGFContenedorCliente(modulo))
                {
                    // The callback is set before the action runs so that it handles the viewer the
                    // action opens. `antes` sees the form first, then the rows are copied and the
                    // form is closed.
                    UI.Responder(f => { antes?.Invoke(f); filas = Filas(f); f.Close(); });
                    // The first action of type T is run on entity id.
                    contenedor.EjecutarAccion(modulo.Acciones.OfType<T>().First(), id);
                }
            });
            return filas;
        }

        /// <summary>Shows the report view of that ID through the host, searches with the given values and returns its rows.</summary>
        static List<DataRow> Vista(int id, params object[] camposValores)
        {
            List<DataRow> filas = null;
            UI.Ejecutar(() =>
            {
                var modulo = new Modulo_GestionPlazas();
                using (var contenedor = new PGFContenedorCliente(modulo))
                {
                    UI.Responder(f => { Buscar(f, camposValores); filas = Filas(f); f.Close(); });
                    // First throws if the module has no report view with that ID.
                    contenedor.MostrarVistaInforme(modulo.VistasInforme.First(v => v.ID == id));
                }
            });
            return filas;
        }

        /// <summary>A client's reserved and occupied places in one service, with another client's and a block beside them.</summary>
        class Datos
        {
            public int Servicio, PlazaA, PlazaB, PlazaC, Cliente, Otro;
            public string Nombre = "Cli " + Guid.NewGuid().ToString("N").Substring(0, 8), NombreOtro = "Otro " + Guid.NewGuid().ToString("N").Substring(0, 8);
            public int Terminada, Ocupada, Reserva, Futura, DelOtro, Bloqueo;

            public Datos()
            {
                Servicio = InformesTests.Servicio();
                PlazaA = Plaza(Servicio, "A");
                PlazaB = Plaza(Servicio, "B");
                PlazaC = Plaza(Servicio, "C");
                Cliente = InformesTests.Cliente(Nombre);
                Otro = InformesTests.Cliente(NombreOtro);
                // Relative to today, Terminada ended ten days ago, Ocupada is open-ended, Reserva
                // covers today, and Futura starts in ten days. DelOtro belongs to the other
                // client, and Bloqueo is a block with no client on A that ended 35 days ago.
                Terminada = Asignacion(PlazaA, Cliente, InformesTests.Ocupada, -30, -10);
                Ocupada = Asignacion(PlazaA, Cliente, InformesTests.Ocupada, -5, null);
                Reserva = Asignacion(PlazaB, Cliente, Reservada, -2, 3);
                Futura = Asignacion(PlazaB, Cliente, InformesTests.Ocupada, 10, 20);
                DelOtro = Asignacion(PlazaC, Otro, InformesTests.Ocupada, -1, 1);
                Bloqueo = Asignacion(PlazaA, null, Bloqueada, -40, -35);
            }
        }

        /// <summary>The client's reserved/occupied rows not ended (future ones too), no start-date field.</summary>
        [Fact]
        public void AsignacionesActualesSinFechaInicio()
        {
            var d = new Datos();
            List<string> campos = null;
            // The field names are read inside `antes`, while the form is still open.
            var filas = Informe<Accion_AsignacionesActuales>(d.Cliente, f => campos = UI.Buscar<PGControlBusqueda>(f).GestorClase.Configuracion.Select(c => c.Nombre).ToList());
            Assert.Contains("FechaFin", campos);
            Assert.DoesNotContain("FechaInicio", campos);
            // Terminada is left out because it has ended, DelOtro because it belongs to another
            // client, and Bloqueo because it has no client.
            Assert.Equal(new[] { d.Ocupada, d.Reserva, d.Futura }, IDs(filas, "IDAsignacionPlaza"));
        }

        /// <summary>All the client's reserved/occupied rows, ended ones too.</summary>
        [Fact]
        public void HistoricoAsignaciones()
        {
            var d = new Datos();
            var filas = Informe<Accion_HistoricoAsignaciones>(d.Cliente);
            Assert.Equal(new[] { d.Terminada, d.Ocupada, d.Reserva, d.Futura }, IDs(filas, "IDAsignacionPlaza"));
        }

        /// <summary>Only the occupation in force today.</summary>
        [Fact]
        public void MiHabitacion()
        {
            var d = new Datos();
            var filas = Informe<Accion_MiHabitacion>(d.Cliente);
            // Reserva covers today too, but it is only reserved, and Futura has not started yet.
            Assert.Equal(new[] { d.Ocupada }, IDs(filas, "IDAsignacionPlaza"));
            Assert.Equal("A", filas[0]["Plaza"]);
        }

        /// <summary>The service's blocks not ended (future ones too).</summary>
        [Fact]
        public void BloqueosActuales()
        {
            var d = new Datos();
            // The current block sits on a new place D and the future one on A. The block in
            // another service and Datos' ended Bloqueo must not appear.
            int actual = Asignacion(Plaza(d.Servicio, "D"), null, Bloqueada, -3, 2), futuro = Asignacion(d.PlazaA, null, Bloqueada, 5, null);
            Asignacion(Plaza(Servicio(), "X"), null, Bloqueada, -3, 2);
            var filas = Informe<Accion_ListaBloqueosActuales>(d.Servicio);
            Assert.Equal(new[] { actual, futuro }, IDs(filas, "IDAsignacionPlaza"));
        }

        /// <summary>The service's ended blocks.</summary>
        [Fact]
        public void HistoricoBloqueos()
        {
            var d = new Datos();
            Asignacion(Plaza(d.Servicio, "D"), null, Bloqueada, -3, 2);
            // D's block has not ended and X's belongs to another service, so only Bloqueo is left.
            Asignacion(Plaza(Servicio(), "X"), null, Bloqueada, -30, -20);
            var filas = Informe<Accion_HistoricoBloqueos>(d.Servicio);
            Assert.Equal(new[] { d.Bloqueo }, IDs(filas, "IDAsignacionPlaza"));
        }

        /// <summary>Every reserved/occupied row of the client searched for.</summary>
        [Fact]
        public void VistaAsignaciones()
        {
            var d = new Datos();
            // The client name is random, so the search on it returns only this client's rows.
            var filas = Vista(7001, "Cliente", d.Nombre);
            Assert.Equal(new[] { d.Terminada, d.Ocupada, d.Reserva, d.Futura }, IDs(filas, "IDAsignacionPlaza"));
        }

        /// <summary>The chosen service's places, with who holds them today and whether occupied.</summary>
        [Fact]
        public void VistaPlazas()
        {
            var d = new Datos();
            Plaza(d.Servicio, "D");
            Plaza(Servicio(), "Y");
            // The service filter takes its value as a list.
            var filas = Vista(7002, "IDServicioPlaza", new List<object> { d.Servicio });
            // A has Ocupada today, so it shows the client and Sí. B has only Reserva today, so it
            // shows the client and No. C has the other client's occupation and shows Sí. D has no
            // assignment, and Y's service is not the one chosen.
            Assert.Equal(new[] { "A|" + d.Nombre + "|Sí", "B|" + d.Nombre + "|No", "C|" + d.NombreOtro + "|Sí", "D||No" },
                filas.Select(r => r["Plaza"] + "|" + r["Cliente"] + "|" + r["Ocupada"]));
        }

        /// <summary>Per place, assignable days (blocked ones out), days taken and the percentage, in the dates given.</summary>
        [Fact]
        public void VistaOcupacionPlazas()
        {
            int servicio = Servicio(), cliente = Cliente("Ocu");
            var desde = new DateTime(2030, 3, 1);
            Asignacion(Plaza(servicio, "A"), cliente, Ocupada, desde.AddDays(-3), desde.AddDays(4));
            Asignacion(Plaza(servicio, "B"), null, Bloqueada, desde.AddDays(2), desde.AddDays(6));
            Asignacion(Plaza(servicio, "C"), cliente, Reservada, desde.AddDays(8), desde.AddDays(20));
            Asignacion(Plaza(Servicio(), "Z"), cliente, Ocupada, desde, null);
            // The range runs from desde to desde + 9, which is 10 days. A is occupied from desde −
            // 3 to desde + 4, which covers days 0 to 4 of the range: 5 of 10, or 50. B is blocked
            // from day 2 to day 6, so 10 − 5 = 5 days are assignable and none are taken. C is
            // reserved from day 8 and counts days 8 and 9: 2 of 10, or 20. Z is in another
            // service.
            var filas = Vista(7003, "FechaInicio", desde, "FechaFin", desde.AddDays(9), "IDServicioPlaza", new List<object> { servicio });
            Assert.Equal(new[] { "A|10|5|50", "B|5|0|0", "C|10|2|20" },
                filas.Select(r => r["Plaza"] + "|" + r["PeriodosAsignables"] + "|" + r["PeriodosOcupados"] + "|" + Convert.ToInt32(r["Ocupacion"])));
        }
    }
}
