/*
 * Runs the module's place actions end to end. Each test writes services, places, clients and
 * assignments straight into the database and runs an action through a new host container. Handlers
 * queued with UI.Responder answer the action's dialogs, and the test then checks the rows left in
 * PLA_AsignacionPlaza. A handler fills its step, queues the next handler and defers the button
 * press with BeginInvoke, so every press runs after that handler has returned. Filas reduces rows
 * to "place:from-to" strings counted from today, and the assertions compare those strings.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PGNucleo;
using PGNucleo.PGFContenedorCliente;
using Xunit;

namespace Modulo_GestionPlazas.Tests
{
    /// <summary>The place actions, run from the host's container on rows made here.</summary>
    public class AccionesTests
    {
        static readonly DateTime Hoy = DateTime.Today;

        /// <summary>
        /// xUnit builds a new instance for each test, so BaseDatos.Preparar runs before every test.
        /// </summary>
        public AccionesTests() { BaseDatos.Preparar(); }

        /// <summary>A service by days with one place type and n places; returns the places' IDs.</summary>
        static int[] Servicio(string nombre, int n, out int id, bool bloqueable = true)
        {
            // Only the blockable flag varies between calls; the result of Insertar is used as the
            // new row's ID.
            id = BaseDatos.Insertar("INSERT INTO PLA_ServicioPlaza (Nombre, IDTipoAsistencia, Ocupable, Reservable, Bloqueable) VALUES (@p0, -2, 1, 1, @p1)", nombre, bloqueable);
            int tipo = BaseDatos.Insertar("INSERT INTO PLA_TipoPlaza (IDServicioPlaza, Nombre) VALUES (@p0, 'Habitación')", id);
            // With n of 0 the service gets a place type but no places, which is the case
            // BloquearPlaza refuses. Places are named after the service plus 1 to n.
            return Enumerable.Range(1, n).Select(i => BaseDatos.Insertar("INSERT INTO PLA_Plaza (IDTipoPlaza, Nombre) VALUES (@p0, @p1)", tipo, nombre + i)).ToArray();
        }

        static int Cliente(string nombre)
        {
            int id = BaseDatos.Insertar("INSERT INTO PAC_Persona (Nombre) VALUES (@p0)", nombre);
            // The client row takes the person's ID, so the one returned ID serves as both.
            BaseDatos.Sql("INSERT INTO CLI_Cliente (ID) VALUES (@p0)", id);
            return id;
        }

        /// <summary>An assignment of every weekday, from and to the given days after today.</summary>
        static int Asignacion(int plaza, int? cliente, int estado, int desde, int? hasta)
        {
            // A null hasta leaves FechaFin null. Example: desde 5, hasta 20 gives a row that Filas
            // reports as "5-20".
            return BaseDatos.Insertar("INSERT INTO PLA_AsignacionPlaza (IDPlaza, IDCliente, IDTipoEstadoPlaza, FechaInicio, FechaFin, Lunes, Martes, Miercoles, Jueves, Viernes, Sabado, Domingo) "
                + "VALUES (@p0, @p1, @p2, @p3, @p4, 1, 1, 1, 1, 1, 1, 1)", plaza, cliente, estado, Hoy.AddDays(desde), hasta == null ? (DateTime?)null : Hoy.AddDays(hasta.Value));
        }

        /// <summary>The assignments of those places (that fit the condition) as "place:from-to", place as its index and days
        /// counted from today, in order.</summary>
        static string Filas(int[] plazas, string donde = "1=1", params object[] valores)
        {
            var t = new DataTable();
            using (var cn = new MySqlConnector.MySqlConnection(BD.BDDataContext.CadenaConexion))
            using (var cmd = new MySqlConnector.MySqlCommand("SELECT IDPlaza, DATEDIFF(FechaInicio, CURDATE()) AS D, DATEDIFF(FechaFin, CURDATE()) AS H FROM PLA_AsignacionPlaza WHERE IDPlaza IN ("
                + string.Join(",", plazas.Select((p, i) => "@q" + i)) + ") AND " + donde, cn))
            {
                // @q0..@qn list the places, and the caller's condition refers to its own values as
                // @p0, @p1 and so on.
                for (int i = 0; i < plazas.Length; i++) cmd.Parameters.AddWithValue("@q" + i, plazas[i]);
                for (int i = 0; i < valores.Length; i++) cmd.Parameters.AddWithValue("@p" + i, valores[i]);
                cn.Open();
                t.Load(cmd.ExecuteReader());
            }
            // Each row becomes index:D-H, so negative days read like "0:-10--5". The ordinal sort
            // puts "1:10-12" before "1:5-6" because '1' sorts before '5', and the expected strings
            // follow that order.
            return string.Join(" ", t.Rows.Cast<DataRow>().Select(r => Array.IndexOf(plazas, Convert.ToInt32(r["IDPlaza"])) + ":" + r["D"] + "-" + r["H"]).OrderBy(s => s, StringComparer.Ordinal));
        }

        /// <summary>Runs the action from a new container of the module, on that entity.</summary>
        static void Ejecutar<T>(int id) where T : PGAccionApartado
        {
            // The first action of type T in the module's list runs on entity id, and the container
            // is disposed once it returns.
            var modulo = new Modulo_GestionPlazas();
            using (var contenedor = new PGFContenedorCliente(modulo))
                contenedor.EjecutarAccion(modulo.Acciones.OfType<T>().First(), id);
        }

        /// <summary>Presses the button once the answering handler has returned (a dialog it opens is then answered too).</summary>
        static void Pulsar(Form f, string boton) { Luego(f, () => UI.Pulsar(f, boton)); }
        /// <summary>
        /// BeginInvoke posts the action to the form's message loop, so it runs after the current
        /// handler has returned.
        /// </summary>
        static void Luego(Form f, Action accion) { f.BeginInvoke(accion); }

        /// <summary>
        /// With no name, any GestorClase matches.
        /// </summary>
        static GestorClase Gestor(Control f, string nombre = null) { return UI.Buscar<GestorClase>(f, g => nombre == null || g.Name == nombre); }

        /// <summary>Wizard step of validity: sets the dates and presses Next.</summary>
        static Action<Form> Vigencia(int desde, int hasta, Action<Form> siguiente)
        {
            return f =>
            {
                Gestor(f)["RangoFecha"].Valor = new PGRangoFecha(Hoy.AddDays(desde), Hoy.AddDays(hasta));
                // The next step's handler is queued before the deferred press that leads to that
                // step.
                UI.Responder(siguiente);
                Pulsar(f, "BotonSiguiente");
            };
        }

        /// <summary>Wizard step of places: ticks exactly those places and presses Next.</summary>
        static Action<Form> Plazas(int[] elegidas, Action<Form> siguiente)
        {
            return f =>
            {
                // Each row's Tag holds its PLA_Plaza. Rows whose ID is not in elegidas are set to
                // false, so earlier ticks do not remain.
                foreach (DataGridViewRow fila in UI.Buscar<DataGridView>(f).Rows)
                    fila.Cells["Seleccionada"].Value = elegidas.Contains(((BD.PLA_Plaza)fila.Tag).ID);
                UI.Responder(siguiente);
                Pulsar(f, "BotonSiguiente");
            };
        }

        /// <summary>Last wizard step: Finish, and the message that follows.</summary>
        static Action<Form> Finalizar(string mensaje)
        {
            return f =>
            {
                // The closing message is registered before Finish, which in Finalizar mode is
                // BotonSiguiente.
                UI.Mensaje(mensaje);
                Pulsar(f, "BotonSiguiente");
            };
        }

        [Fact]
        public void AsignarPlaza_UnaFilaPorPlaza_NiegaPeriodoSolapadoDelCliente()
        {
            var plazas = Servicio("Asignar", 3, out int servicio);
            // By hours and not occupiable: the only state offered is the reservation.
            BaseDatos.Sql("UPDATE PLA_ServicioPlaza SET IDTipoAsistencia = -3, Ocupable = 0 WHERE ID = @p0", servicio);
            int cliente = Cliente("Ana");
            // This assignment of Ana, days 20 to 30, is the period a first range of 0 to 25
            // overlaps. Its place is not among those picked later.
            Asignacion(plazas[2], cliente, 2, 20, 30);
            UI.Ejecutar(() =>
            {
                UI.Responder(f =>
                {
                    // The first window asks for the service. Its Next press comes from the
                    // deferred call at the end of this handler, after the next handler has been
                    // queued.
                    Gestor(f)["ServicioPlaza"].Valor = servicio;
                    UI.Responder(g =>
                    {
                        Gestor(g)["RangoFecha"].Valor = new PGRangoFecha(Hoy, Hoy.AddDays(25));
                        // The hour range runs from 20:00 to midnight of the same day, so the saved
                        // rows carry MinutoInicio 1200 (20 × 60) and MinutoFin 1440.
                        Gestor(g)["RangoHorario"].Valor = new PGRangoFecha(Hoy.AddHours(20), Hoy);
                        UI.Mensaje("mismas fechas");
                        Luego(g, () =>
                        {
                            // This press shows the expected refusal. The dates are then narrowed
                            // to 0-10, clear of Ana's days 20-30.
                            UI.Pulsar(g, "BotonSiguiente");
                            Vigencia(0, 10, Plazas(new[] { plazas[0], plazas[1] }, h =>
                            {
                                // Another station takes the second place meanwhile: the save fails; once it is freed, Finish saves one row a place.
                                int otra = Asignacion(plazas[1], null, 3, 5, 5);
                                // The days 5-5 row on the second place overlaps the chosen days
                                // 0-10, so the first Finish reports this error.
                                UI.Mensaje("Error asignando");
                                Luego(h, () =>
                                {
                                    UI.Pulsar(h, "BotonSiguiente");
                                    // This row is removed between the two presses, so the second
                                    // Finish meets no clash.
                                    BaseDatos.Sql("DELETE FROM PLA_AsignacionPlaza WHERE ID = @p0", otra);
                                    Finalizar("creado correctamente")(h);
                                });
                            }))(g);
                        });
                    });
                    Pulsar(f, "BotonSiguiente");
                });
                Ejecutar<Accion_AsignarPlaza>(cliente);
            });
            // Two rows, one per ticked place, each with days 0-10 and the minutes of the hour
            // range. The condition leaves out Ana's state 2 row of days 20-30.
            Assert.Equal("0:0-10 1:0-10", Filas(plazas, "IDCliente=@p0 AND IDTipoEstadoPlaza=1 AND MinutoInicio=1200 AND MinutoFin=1440", cliente));
        }

        [Fact]
        public void BloquearPlaza_NiegaNoBloqueableYSinPlazas_BloqueaEnTresPasos()
        {
            // The first two runs expect only a message each. The wizard handler is queued only for
            // the third run.
            Servicio("NoBloqueable", 1, out int noBloqueable, false);
            Servicio("SinPlazas", 0, out int sinPlazas);
            var plazas = Servicio("Bloquear", 2, out int servicio);
            UI.Ejecutar(() =>
            {
                UI.Mensaje("no permite bloquear");
                Ejecutar<Accion_BloquearPlaza>(noBloqueable);
                UI.Mensaje("no tiene plazas");
                Ejecutar<Accion_BloquearPlaza>(sinPlazas);
                UI.Responder(f =>
                {
                    Assert.StartsWith("Paso 1 de 3", f.Text);
                    // Blocks days 1-3 on the second place only, so one row with no client and
                    // state 3 is expected.
                    Vigencia(1, 3, Plazas(new[] { plazas[1] }, Finalizar("bloqueo se ha creado")))(f);
                });
                Ejecutar<Accion_BloquearPlaza>(servicio);
            });
            Assert.Equal("1:1-3", Filas(plazas, "IDCliente IS NULL AND IDTipoEstadoPlaza=3"));
        }

        [Fact]
        public void GestionarBloqueos_EditaEnElAsistenteYElimina_GuardaAlAceptar()
        {
            var plazas = Servicio("Bloqueos", 2, out int servicio);
            // Two blocks and one client's assignment. The final string shows the client row
            // survives both the edit and the delete.
            Asignacion(plazas[0], null, 3, 1, 2);
            Asignacion(plazas[1], null, 3, 5, 6);
            Asignacion(plazas[1], Cliente("Bea"), 1, 10, 12);
            string antes = null;
            UI.Ejecutar(() =>
            {
                UI.Responder(f =>
                {
                    var rejilla = UI.Buscar<DataGridView>(f);
                    // By the results, row 0 is the days 1-2 block on the first place, and it is
                    // edited into days 3-4 on the second place.
                    rejilla.CurrentCell = rejilla[0, 0];
                    // No place ticked is refused; back to the dates and on again, the places show anew.
                    UI.Responder(Vigencia(3, 4, g => Plazas(new int[0], m =>
                    {
                        // Ticking no place brings up this message window m, and pressing its
                        // Aceptar closes it.
                        Assert.Contains("al menos una plaza", UI.Textos(m));
                        UI.Pulsar(m, "Aceptar");
                        // Queued before Atrás, this handler sets the same dates again on the dates
                        // step, then ticks the second place and finishes the edit.
                        UI.Responder(Vigencia(3, 4, Plazas(new[] { plazas[1] }, Finalizar("bloqueo se ha modificado"))));
                        // Atrás is deferred on the wizard g, so it runs after m has closed.
                        Pulsar(g, "BotonAtras");
                    })(g)));
                    Luego(f, () =>
                    {
                        UI.Pulsar(f, "BotonEditar");
                        rejilla.CurrentCell = rejilla[0, 1];
                        UI.Mensaje("eliminar", "Si");
                        UI.Pulsar(f, "BotonEliminar");
                        // Taken before Aceptar. The grid shows one row while the database still
                        // holds all three, so neither the edit nor the delete has been written
                        // yet.
                        antes = rejilla.RowCount + " " + Filas(plazas);
                        UI.Pulsar(f, "BotonAceptar");
                    });
                });
                Ejecutar<Accion_GestionarBloqueos>(servicio);
            });
            Assert.Equal("1 0:1-2 1:10-12 1:5-6", antes);
            // After Aceptar, the days 1-2 block has become days 3-4 on the second place and the
            // days 5-6 block is gone. The client's days 10-12 row is kept.
            Assert.Equal("1:10-12 1:3-4", Filas(plazas));
        }

        [Fact]
        public void GestionarHistoricoAsignaciones_EditaEnElAsistenteYElimina_GuardaAlAceptar()
        {
            var plazas = Servicio("Historico", 2, out _);
            int cliente = Cliente("Carmen");
            // Carmen has a past assignment and a current one. The block on the first place has no
            // client.
            Asignacion(plazas[0], cliente, 2, -10, -5);
            Asignacion(plazas[1], cliente, 1, 0, 20);
            Asignacion(plazas[0], null, 3, 0, 1);
            string antes = null;
            UI.Ejecutar(() =>
            {
                UI.Responder(f =>
                {
                    var rejilla = UI.Buscar<DataGridView>(f);
                    rejilla.CurrentCell = rejilla[0, 0];
                    UI.Responder(Vigencia(2, 8, Plazas(new[] { plazas[1] }, g =>
                    {
                        // The state is set as a byte, and the saved row is then checked for state
                        // 2.
                        Gestor(g)["IDTipoEstadoPlaza"].Valor = (byte)2;
                        Finalizar("asignación se ha modificado")(g);
                    })));
                    Luego(f, () =>
                    {
                        UI.Pulsar(f, "BotonEditar");
                        rejilla.CurrentCell = rejilla[0, 1];
                        UI.Mensaje("eliminar", "Si");
                        UI.Pulsar(f, "BotonEliminar");
                        // Filtered to Carmen: before Aceptar, both her rows are still stored
                        // although the grid shows one.
                        antes = rejilla.RowCount + " " + Filas(plazas, "IDCliente=@p0", cliente);
                        UI.Pulsar(f, "BotonAceptar");
                    });
                });
                Ejecutar<Accion_GestionarHistoricoAsignaciones>(cliente);
            });
            Assert.Equal("1 0:-10--5 1:0-20", antes);
            Assert.Equal("1:2-8", Filas(plazas, "IDCliente=@p0 AND IDTipoEstadoPlaza=2", cliente));
            // The grid held only Carmen's two rows, so the days 0-1 block is still there.
            Assert.Equal("0:0-1 1:2-8", Filas(plazas));
        }

        /// <summary>Picks the row of that ID in a search window and accepts it.</summary>
        static void Elegir(Form f, string campo, int id)
        {
            var rejilla = UI.Buscar<DataGridView>(f, g => g.Name == "_Grid");
            // Rows are bound to DataRowView items. The row whose campo column equals id becomes
            // current before _BAceptar is pressed.
            rejilla.CurrentCell = rejilla.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt32(((DataRowView)r.DataBoundItem)[campo]) == id).Cells[0];
            UI.Pulsar(f, "_BAceptar");
        }

        /// <summary>Swaps from day 5 the client's assignment to the place, through the action's search and dialog; before
        /// that, with refusals, tries a date before the assignment and no destination; with antes, picks that place first.
        /// alAvisar runs when the closing message shows.</summary>
        static void Intercambiar(int cliente, int asignacion, int plaza, string mensaje, bool negativas = false, int? antes = null, Action alAvisar = null)
        {
            // The first window is the search of the client's assignments, answered by picking the
            // one to swap.
            UI.Responder(f => Elegir(f, "IDAsignacionPlaza", asignacion));
            UI.Responder(f => Luego(f, () =>
            {
                // The swap date is a field of the GestorClase named _GCFecha.
                var fecha = Gestor(f, "_GCFecha")["Fecha"];
                if (negativas)
                {
                    // Day -1 is before the assignment's start at day 0, so Aceptar is refused with
                    // a message.
                    fecha.Valor = Hoy.AddDays(-1);
                    UI.Mensaje("dentro de la asignación");
                    UI.Pulsar(f, "BotonAceptar");
                }
                fecha.Valor = Hoy.AddDays(5);
                if (negativas)
                {
                    // At day 5, with no destination picked yet, Aceptar is refused again.
                    UI.Mensaje("ninguna plaza");
                    UI.Pulsar(f, "BotonAceptar");
                }
                // OfType<int> drops a null antes. When antes is given, that place is picked first
                // and plaza must then replace it.
                foreach (int p in new[] { antes, plaza }.OfType<int>())
                {
                    UI.Responder(g => Elegir(g, "IDPlaza", p));
                    ((GestorClase.CampoBoton)Gestor(f, "_GCPlazaDestino")["BuscarPlazas"]).Pulsar();
                }
                // alMostrarse runs while the message is showing, so a caller can read the database
                // at that moment.
                UI.Mensaje(mensaje, alMostrarse: alAvisar);
                UI.Pulsar(f, "BotonAceptar");
            }));
            Ejecutar<Accion_IntercambiarPlazas>(cliente);
        }

        [Theory]
        [InlineData(0, null, "0:0-4 1:5-20", "")]                   // no destination, origin split
        [InlineData(5, null, "1:5-20", "")]                         // no destination, origin moved
        [InlineData(0, 0, "0:0-4 1:5-20", "0:5-30 1:0-4")]          // both split
        [InlineData(0, 5, "0:0-4 1:5-20", "0:5-30")]                // origin split, destination moved
        [InlineData(5, 0, "1:5-20", "0:5-30 1:0-4")]                // origin moved, destination split
        [InlineData(5, 5, "1:5-20", "0:5-30")]                      // both moved (through a temporary place)
        public void IntercambiarPlazas_CasosDelIntercambio(int origen, int? destino, string filasA, string filasB)
        {
            var plazas = Servicio("Intercambio", 3, out _);
            int a = Cliente("Dora"), b = Cliente("Elena"), c = Cliente("Flor");
            // A's row runs from origen to day 20 and B's from destino to day 30, and the swap is
            // from day 5. Example: origen 0 keeps days 0-4 on A's place and moves days 5-20 to B's
            // place, giving "0:0-4 1:5-20". Origen 5 moves the whole row, giving "1:5-20". B's
            // side mirrors this, ending at day 30.
            int asignacion = Asignacion(plazas[0], a, 2, origen, 20);
            if (destino != null) Asignacion(plazas[1], b, 2, destino.Value, 30);
            // The place of the third client is picked first and then left for the free or B's place.
            Asignacion(plazas[2], c, 2, 0, 40);
            string alAvisar = null;
            UI.Ejecutar(() => Intercambiar(a, asignacion, plazas[1], "correctamente", antes: plazas[2], alAvisar: () => alAvisar = Filas(plazas, "IDCliente=@p0", a)));
            // The success is told once the swap is saved.
            Assert.Equal(filasA, alAvisar);
            Assert.Equal(filasA, Filas(plazas, "IDCliente=@p0", a));
            Assert.Equal(filasB, Filas(plazas, "IDCliente=@p0", b));
            // The third client's place is only passed through in the search, so its row stays as
            // it was.
            Assert.Equal("2:0-40", Filas(plazas, "IDCliente=@p0", c));
        }

        [Fact]
        public void IntercambiarPlazas_NiegaFechaFueraYSinDestino_YSiFallaNoGuardaNada()
        {
            var plazas = Servicio("IntercambioFallido", 2, out _);
            int a = Cliente("Fina"), b = Cliente("Gema");
            int asignacion = Asignacion(plazas[0], a, 2, 0, 20);
            Asignacion(plazas[1], b, 2, 0, 30);
            // B's part from day 5 cannot go to A's place: another client has it from day 25.
            Asignacion(plazas[0], Cliente("Hilda"), 1, 25, 28);
            // Snapshot of all rows. The failed swap, after the two refusals, must leave them
            // identical.
            string antes = Filas(plazas);
            UI.Ejecutar(() => Intercambiar(a, asignacion, plazas[1], "No se ha podido", true));
            Assert.Equal(antes, Filas(plazas));
        }
    }
}
