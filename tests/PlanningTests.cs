/*
 * Drives the planning screen end to end. Each test writes its own service, places, clients and
 * assignments with raw SQL through BaseDatos, opens screen 7004 in a new host container through
 * Planning, searches, and then checks grid cells, the results header and database rows after menu,
 * toolbar and dialog actions. Grid rows are the places P1 and P2 and columns are time slots; a
 * cell with a Tag shows an assignment, which is what Ocupadas reports. Dialogs are answered by a
 * handler registered with Dialogo before the action that opens them, and expected messages are
 * given to UI.Mensaje before the step that shows them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using PGNucleo;
using PGNucleo.PGFContenedorCliente;
using Xunit;

namespace Modulo_GestionPlazas.Tests
{
    /// <summary>The planning screen (apartado 7004) opened from the host's container, on rows made here.</summary>
    public class PlanningTests
    {
        /// <summary>
        /// Base date of the tests; in day mode the columns are the days of its month, so a day
        /// offset from it is the column index used below, e.g. AddDays(2) lands in column 2.
        /// </summary>
        static readonly DateTime Marzo = new DateTime(2026, 3, 1);
        /// <summary>
        /// Needed to reach the grid's protected event methods and the form's private menu fields.
        /// </summary>
        const BindingFlags Privado = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// xUnit creates one instance per test method, so the database is prepared before every
        /// test.
        /// </summary>
        public PlanningTests() { BaseDatos.Preparar(); }

        /// <summary>A service of that attendance type with places P1 and P2.</summary>
        static int Servicio(int tipo, bool ocupable = true, int? calendario = null)
        {
            // A random suffix keeps each call's service name apart from the others in the same
            // database; the service is occupable as asked and always reservable and blockable, and
            // calendario null leaves it without an assignment calendar.
            int s = BaseDatos.Insertar("INSERT INTO PLA_ServicioPlaza (Nombre, Codigo, IDTipoAsistencia, IDCalendarioAsignacion, Ocupable, Reservable, Bloqueable) VALUES (@p0, 'S', @p1, @p2, @p3, 1, 1)",
                "Planning " + Guid.NewGuid().ToString("N").Substring(0, 8), tipo, calendario, ocupable);
            int t = BaseDatos.Insertar("INSERT INTO PLA_TipoPlaza (IDServicioPlaza, Nombre) VALUES (@p0, 'Cama')", s);
            // Both places hang from one type and are inserted in one statement; the searches show
            // them as rows P1 then P2.
            BaseDatos.Insertar("INSERT INTO PLA_Plaza (IDTipoPlaza, Nombre) VALUES (@p0, 'P1'), (@p0, 'P2')", t);
            return s;
        }

        /// <summary>
        /// Finds a place by its service and name, which is how the tests refer to places; Servicio
        /// gives each service exactly one P1 and one P2.
        /// </summary>
        static int Plaza(int servicio, string nombre)
        {
            return Convert.ToInt32(BaseDatos.Sql("SELECT p.ID FROM PLA_Plaza p JOIN PLA_TipoPlaza t ON t.ID = p.IDTipoPlaza WHERE t.IDServicioPlaza = @p0 AND p.Nombre = @p1", servicio, nombre));
        }

        /// <summary>
        /// A client is a person row plus a CLI_Cliente row keyed by the person's generated ID.
        /// </summary>
        static int Cliente(string nombre)
        {
            int id = BaseDatos.Insertar("INSERT INTO PAC_Persona (Nombre) VALUES (@p0)", nombre);
            BaseDatos.Sql("INSERT INTO CLI_Cliente (ID) VALUES (@p0)", id);
            return id;
        }

        /// <summary>An assignment of every weekday on place P1 or P2 of the service.</summary>
        static int Asignacion(int servicio, string plaza, int? cliente, int estado, DateTime desde, DateTime hasta, int? minInicio = null, int? minFin = null)
        {
            // All seven weekday flags are set, so the assignment covers every day from desde to
            // hasta inclusive; minInicio and minFin stay null unless given, which the hour-based
            // modes of the column test use.
            return BaseDatos.Insertar("INSERT INTO PLA_AsignacionPlaza (IDPlaza, IDCliente, IDTipoEstadoPlaza, FechaInicio, FechaFin, MinutoInicio, MinutoFin, Lunes, Martes, Miercoles, Jueves, Viernes, Sabado, Domingo) "
                + "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, 1, 1, 1, 1, 1, 1, 1)", Plaza(servicio, plaza), cliente, estado, desde, hasta, minInicio, minFin);
        }

        /// <summary>Opens the planning in a new container, chooses the service and the date and searches.</summary>
        static void Planning(int servicio, DateTime fecha, Action<PGFContenedorCliente, Form> cuerpo)
        {
            // The container lives until cuerpo returns, so the test body can keep clicking and
            // checking the open screen.
            UI.Ejecutar(() =>
            {
                using (var c = new PGFContenedorCliente(new Modulo_GestionPlazas()))
                {
                    c.Show();
                    Form f = c.AbrirApartado(7004);
                    // Field 0 of the screen takes the service ID and field 1 the date; the search
                    // button then fills the grid from them.
                    var campos = UI.Buscar<GestorClase>(f, g => g.Name == "_GestorClase");
                    campos[0].Valor = servicio;
                    campos[1].Valor = fecha;
                    UI.Pulsar(f, "_BBuscar");
                    cuerpo(c, f);
                }
            });
        }

        static KryptonDataGridView Rejilla(Form f) { return UI.Buscar<KryptonDataGridView>(f); }

        /// <summary>The columns of the row that show an assignment.</summary>
        static string Ocupadas(Form f, int fila)
        {
            // Joins the column indexes of the row's cells that carry a Tag; a row with no
            // assignment gives an empty string. Example: a reservation on days 2 to 4 and a block
            // on days 19 to 20 in row 0 give "2,3,4,19,20".
            return string.Join(",", Rejilla(f).Rows[fila].Cells.Cast<DataGridViewCell>().Where(c => c.Tag != null).Select(c => c.ColumnIndex));
        }

        /// <summary>Selects the cell and right-clicks it: the module builds its menu; the item starting with that text is clicked.</summary>
        static void Menu(Form f, int fila, int col, string opcion)
        {
            var g = Rejilla(f);
            // The current cell is set first so the menu is built for that cell.
            g.CurrentCell = g[col, fila];
            // Raises the protected OnCellMouseClick with the right button at 5,5 inside the cell,
            // so the screen's click handler builds its context menu without a real mouse.
            typeof(DataGridView).GetMethod("OnCellMouseClick", Privado).Invoke(g, new object[] { new DataGridViewCellMouseEventArgs(col, fila, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)) });
            // The form keeps its menu object in a private _Menu field, which in turn holds the
            // ContextMenuStrip in a private field of the same name.
            object menu = f.GetType().GetField("_Menu", Privado).GetValue(f);
            var lista = (ContextMenuStrip)menu.GetType().GetField("_Menu", Privado).GetValue(menu);
            // First throws when no item starts with opcion, which fails the test.
            lista.Items.OfType<ToolStripMenuItem>().First(i => i.Text.StartsWith(opcion)).PerformClick();
        }

        /// <summary>Answers the next dialog once it is shown (so that the dialogs it opens can be answered too).</summary>
        static void Dialogo(Action<Form> respuesta)
        {
            // The answer is posted with BeginInvoke so it runs once the dialog is shown and
            // pumping messages, which lets it open and answer further dialogs; an exception is
            // recorded in UI.Inesperados and the dialog closed, so a failed assertion does not
            // leave a modal dialog waiting.
            UI.Responder(d => d.BeginInvoke((Action)(() =>
            {
                try { respuesta(d); }
                catch (Exception ex) { UI.Inesperados.Add(ex.ToString()); d.Close(); }
            })));
        }

        /// <summary>In the assignment dialog: picks the client through the host's client search.</summary>
        static void ElegirCliente(Form d, string nombre)
        {
            // Registered before the click that opens the client search: it types the name,
            // searches, selects the first row and accepts.
            UI.Responder(b =>
            {
                UI.Buscar<GestorClase>(b)["Nombre"].Valor = nombre;
                UI.Pulsar(b, "_BBuscar");
                var g = UI.Buscar<DataGridView>(b);
                g.CurrentCell = g[0, 0];
                UI.Pulsar(b, "_BAceptar");
            });
            // The button whose text contains Seleccione opens the host's client search answered
            // above.
            UI.Buscar<Button>(d, b => b.Text.Contains("Seleccione")).PerformClick();
        }

        /// <summary>
        /// Clicks a host toolbar item by name; it acts on what the active screen has selected.
        /// </summary>
        static void Barra(PGFContenedorCliente c, string boton) { UI.Buscar<ToolStrip>(c).Items[boton].PerformClick(); }

        static string Cabecera(Form f)
        {
            // Heading and description are joined so one Contains check finds either the month name
            // or the result count.
            var v = UI.Buscar<KryptonHeaderGroup>(f, h => h.Name == "_HGResultados").ValuesPrimary;
            return v.Heading + v.Description;
        }

        [Fact]
        public void BuscarPintaEstadosYSinServicioAvisa()
        {
            // Mode -2 without a calendar shows one column per day of the month, 31 here.
            int s = Servicio(-2), cli = Cliente("Ana Pintada");
            Asignacion(s, "P1", cli, 1, Marzo.AddDays(2), Marzo.AddDays(4));
            Asignacion(s, "P2", cli, 2, Marzo.AddDays(9), Marzo.AddDays(11));
            // No client and state 3: a block, drawn with the text Bloqueada.
            Asignacion(s, "P1", null, 3, Marzo.AddDays(19), Marzo.AddDays(20));
            // Searching from day 14 still shows the whole month, columns 0 to 30.
            Planning(s, Marzo.AddDays(14), (c, f) =>
            {
                var g = Rejilla(f);
                Assert.Equal(new[] { "P1", "P2" }, g.Rows.Cast<DataGridViewRow>().Select(r => r.HeaderCell.Value));
                Assert.Equal(31, g.ColumnCount);
                // Row 0 holds the reservation on days 2 to 4 and the block on 19 to 20; row 1
                // holds the occupation on days 9 to 11.
                Assert.Equal("2,3,4,19,20", Ocupadas(f, 0));
                Assert.Equal("9,10,11", Ocupadas(f, 1));
                // The first assignment is selected: drawn in the marked colour of reservations.
                Assert.Equal(Color.FromArgb(60, 60, 180), g[2, 0].Style.BackColor);
                Assert.Contains("Ana Pintada", g[2, 0].Value.ToString());
                Assert.Contains("Plaza reservada", g[2, 0].ToolTipText);
                // Unselected occupation (state 2) and block colours.
                Assert.Equal(Color.FromArgb(200, 255, 200), g[9, 1].Style.BackColor);
                Assert.Equal(Color.FromArgb(200, 200, 200), g[19, 0].Style.BackColor);
                Assert.Contains("Bloqueada", g[19, 0].Value.ToString());
                Assert.Contains("marzo", Cabecera(f));
                Assert.Contains("resultados: 3", Cabecera(f));

                // Clearing the service makes the next search refuse with a message instead of
                // searching.
                UI.Buscar<GestorClase>(f, x => x.Name == "_GestorClase")[0].Valor = null;
                UI.Mensaje("debe seleccionar un servicio");
                UI.Pulsar(f, "_BBuscar");
            });
        }

        [Fact]
        public void SinNingunServicioAbreYPideUnServicio()
        {
            // The connection string is static: it is pointed at a new empty database and put back
            // in finally so later tests reach the shared one again.
            string cadena = BD.BDDataContext.CadenaConexion;
            BD.BDDataContext.CadenaConexion = BaseDatos.Nueva();
            try
            {
                UI.Ejecutar(() =>
                {
                    using (var c = new PGFContenedorCliente(new Modulo_GestionPlazas()))
                    {
                        c.Show();
                        // The screen opens even with no service rows at all, and searching then
                        // asks for one.
                        Form f = c.AbrirApartado(7004);
                        UI.Mensaje("debe seleccionar un servicio");
                        UI.Pulsar(f, "_BBuscar");
                    }
                });
            }
            finally { BD.BDDataContext.CadenaConexion = cadena; }
        }

        /// <summary>
        /// Each row gives the mode, whether a calendar limits the days, the column count, text of
        /// the first header, the assignment's minutes and the occupied columns of P1. Worked
        /// values: -3 with 540 to 660 (9:00 to 11:00) fills hour columns 9 and 10; -4 starts at 540
        /// / 30 = 18; -5 at 540 / 15 = 36; -1 puts the first-of-month assignment in month column 2
        /// after ene.
        /// </summary>
        [Theory]
        [InlineData(-1, false, 12, "ene", null, null, "2")]           // a year of months
        [InlineData(-2, true, 2, "01-mar", null, null, "0")]          // only the calendar's days (1 and 15 March)
        [InlineData(-3, false, 24, "0h", 540, 660, "9,10")]           // a day of hours
        [InlineData(-4, false, 48, "0:00", 540, 570, "18")]           // of half hours
        [InlineData(-5, false, 96, "0:00", 540, 555, "36")]           // of quarter hours
        [InlineData(-6, false, 62, "Mañana", 930, 1320, "1")]         // a month of shifts; the assignment starts at no shift's start
        public void LasColumnasSonLasDelModoDeAsistencia(int tipo, bool calendario, int columnas, string primera, int? minInicio, int? minFin, string ocupadas)
        {
            int? idCalendario = null;
            if (calendario)
            {
                idCalendario = BaseDatos.Insertar("INSERT INTO PAC_Calendario (Nombre) VALUES ('Planning')");
                // The calendar's only days are the first and fifteenth of the month, the two
                // columns of mode -2 with that calendar; the assignment lands in column 0.
                BaseDatos.Sql("INSERT INTO PAC_DiaCalendario (IDCalendario, Fecha) VALUES (@p0, @p1), (@p0, @p2)", idCalendario, Marzo, Marzo.AddDays(14));
            }
            int s = Servicio(tipo, true, idCalendario);
            // Shifts 8:00 to 15:00 and 15:00 to 22:00 give two columns a day, 62 for a 31-day
            // month; minutes 930 to 1320 (15:30 to 22:00) start inside the afternoon shift, so
            // they show in column 1, the first day's Tarde.
            if (tipo == -6) BaseDatos.Sql("INSERT INTO PLA_TurnoServicioPlaza (IDServicioPlaza, Nombre, HoraInicio, MinutoInicio, HoraFin, MinutoFin) VALUES (@p0, 'Mañana', 8, 0, 15, 0), (@p0, 'Tarde', 15, 0, 22, 0)", s);
            // One occupation of one day, the first of the month, on P1.
            Asignacion(s, "P1", Cliente("Eva Modo"), 2, Marzo, Marzo, minInicio, minFin);
            Planning(s, Marzo, (c, f) =>
            {
                Assert.Equal(columnas, Rejilla(f).ColumnCount);
                Assert.Contains(primera, Rejilla(f).Columns[0].HeaderText);
                Assert.Equal(ocupadas, Ocupadas(f, 0));
            });
        }

        [Fact]
        public void AnteriorYSiguienteCambianDeMes()
        {
            int s = Servicio(-2);
            // Occupation on day 4 of the following month, counted from its first day, so it shows
            // only after stepping forward.
            Asignacion(s, "P2", Cliente("Ivo Siguiente"), 2, Marzo.AddMonths(1).AddDays(4), Marzo.AddMonths(1).AddDays(4));
            Planning(s, Marzo, (c, f) =>
            {
                Assert.Equal("", Ocupadas(f, 1));
                UI.Pulsar(f, ">");
                Assert.Contains("abril", Cabecera(f));
                // The following month has 30 days, so 30 columns in day mode.
                Assert.Equal(30, Rejilla(f).ColumnCount);
                Assert.Equal("4", Ocupadas(f, 1));
                UI.Pulsar(f, "<");
                Assert.Contains("marzo", Cabecera(f));
                Assert.Equal("", Ocupadas(f, 1));
                // With the service cleared the step searches, and the search asks for a service.
                UI.Buscar<GestorClase>(f, x => x.Name == "_GestorClase")[0].Valor = null;
                UI.Mensaje("debe seleccionar un servicio");
                UI.Pulsar(f, ">");
            });
        }

        [Fact]
        public void LaVistaRejillaMuestraLosMismosResultados()
        {
            int s = Servicio(-2);
            Asignacion(s, "P1", Cliente("Rosa Rejilla"), 1, Marzo, Marzo.AddDays(3));
            Asignacion(s, "P2", Cliente("Juan Rejilla"), 2, Marzo.AddDays(5), Marzo.AddDays(6));
            Planning(s, Marzo, (c, f) =>
            {
                // Column 5 of row 1 falls in the second assignment (days 5 to 6 on P2), making it
                // the chosen one when the view switches.
                Rejilla(f).CurrentCell = Rejilla(f)[5, 1];
                UI.Buscar<RadioButton>(f, r => r.Text == "Rejilla").PerformClick();
                // The list view is the plain DataGridView, told apart from the planning grid by
                // its type.
                var g = UI.Buscar<DataGridView>(f, x => !(x is KryptonDataGridView));
                Assert.True(g.Visible && !Rejilla(f).Visible);
                Assert.Equal(new[] { "Rosa Rejilla", "Juan Rejilla" }, g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Cliente"].Value));
                // The assignment chosen in the planning is the one selected in the grid.
                Assert.Equal("Juan Rejilla", g.CurrentRow.Cells["Cliente"].Value);
            });
        }

        [Fact]
        public void AsignarPlazaDesdeElMenu()
        {
            // Mode -3 shows one column per hour of the day.
            int s = Servicio(-3), cli = Cliente("Luis Asignado");
            // A reason of this service, chosen in the dialog and checked on the saved row.
            int motivo = BaseDatos.Insertar("INSERT INTO PLA_TipoMotivoAsignacion (IDServicioPlaza, Nombre) VALUES (@p0, 'Ingreso')", s);
            Planning(s, Marzo, (c, f) =>
            {
                Dialogo(d =>
                {
                    // The client is obligatory: without it the dialog stays open with the field marked.
                    UI.Pulsar(d, "BotonAceptar");
                    Assert.True(d.Visible && UI.Buscar<GestorClase>(d)["IDCliente"].Error != null);
                    ElegirCliente(d, "Luis Asignado");
                    var g = UI.Buscar<GestorClase>(d);
                    // A range starting at 9:30 (570 minutes) is refused with a message about whole
                    // hours, and the dialog stays open for the next attempt.
                    g["RangoHorario"].Valor = new PGRangoFecha(DateTime.Today.AddMinutes(570), DateTime.Today.AddHours(10));
                    UI.Mensaje("horas completas");
                    UI.Pulsar(d, "BotonAceptar");
                    g["RangoHorario"].Valor = new PGRangoFecha(DateTime.Today.AddHours(9), DateTime.Today.AddHours(11));
                    g["RangoFecha"].Valor = new PGRangoFecha(Marzo, Marzo.AddDays(2));
                    g["IDTipoEstadoPlaza"].Valor = (byte)2;
                    // Weekdays given as numbers 1 to 5 and 7; the saved row has Domingo set and
                    // Sabado not, so 7 is Sunday and 6 Saturday.
                    g["DiasSemana"].Valor = new object[] { 1, 2, 3, 4, 5, 7 };
                    g["IDTipoMotivoAsignacion"].Valor = motivo;
                    g["Observaciones"].Valor = "Por la mañana";
                    UI.Pulsar(d, "BotonAceptar");
                });
                // Row 1, column 9 is P2 at 9:00 in hour mode.
                Menu(f, 1, 9, "Asignar plaza");
                // @p4 is the last argument, the end date; minutes 540 and 660 come from the 9:00
                // to 11:00 range.
                Assert.Equal(1L, BaseDatos.Contar("PLA_AsignacionPlaza WHERE IDPlaza = @p0 AND IDCliente = @p1 AND IDTipoEstadoPlaza = 2 AND FechaInicio = @p2 AND FechaFin = @p4 "
                    + "AND MinutoInicio = 540 AND MinutoFin = 660 AND Domingo AND NOT Sabado AND IDTipoMotivoAsignacion = @p3 AND Observaciones = 'Por la mañana'", Plaza(s, "P2"), cli, Marzo, motivo, Marzo.AddDays(2)));
                Assert.Equal("9,10", Ocupadas(f, 1));
                // Column 10 of P2 shows the new occupation in the occupation colour.
                Assert.Equal(Color.FromArgb(60, 180, 60), Rejilla(f)[10, 1].Style.BackColor);
            });
        }

        [Fact]
        public void BloquearPlazaDesdeElMenu()
        {
            int s = Servicio(-2);
            Planning(s, Marzo, (c, f) =>
            {
                Dialogo(d =>
                {
                    // A block takes no client, so the dialog has no Seleccione button and Buscar
                    // finds none.
                    Assert.Null(UI.Buscar<Button>(d, b => b.Text.Contains("Seleccione")));
                    UI.Pulsar(d, "BotonAceptar");
                });
                // Column 6 of P1 is day 6; the saved block has no client, state 3 and starts that
                // day.
                Menu(f, 0, 6, "Bloquear plaza");
                Assert.Equal(1L, BaseDatos.Contar("PLA_AsignacionPlaza WHERE IDPlaza = @p0 AND IDCliente IS NULL AND IDTipoEstadoPlaza = 3 AND FechaInicio = @p1", Plaza(s, "P1"), Marzo.AddDays(6)));
                Assert.Contains("Bloqueada", Rejilla(f)[6, 0].Value.ToString());

                // The service cleared but not searched: the block still takes the searched service's mode; the refresh then asks for a service.
                UI.Buscar<GestorClase>(f, x => x.Name == "_GestorClase")[0].Valor = null;
                Dialogo(d => UI.Pulsar(d, "BotonAceptar"));
                UI.Mensaje("debe seleccionar un servicio");
                Menu(f, 1, 8, "Bloquear plaza");
                // The block on P2, day 8, was saved even though the refresh after it asked for a
                // service.
                Assert.Equal(1L, BaseDatos.Contar("PLA_AsignacionPlaza WHERE IDPlaza = @p0 AND IDTipoEstadoPlaza = 3 AND FechaInicio = @p1", Plaza(s, "P2"), Marzo.AddDays(8)));
            });
        }

        [Fact]
        public void AbrirYEditarConSuNegativa()
        {
            // The service takes no occupations: an occupation stored on it is not opened.
            int s = Servicio(-2, ocupable: false), cli = Cliente("Olga Editada");
            // The reservation on P1 opens by double click; the occupation on P2 is the one the
            // service refuses to open.
            int reserva = Asignacion(s, "P1", cli, 1, Marzo, Marzo.AddDays(2));
            Asignacion(s, "P2", cli, 2, Marzo, Marzo.AddDays(2));
            Planning(s, Marzo, (c, f) =>
            {
                Dialogo(d =>
                {
                    Assert.Contains("Propiedades", d.Text);
                    UI.Buscar<GestorClase>(d)["Observaciones"].Valor = "Editada";
                    UI.Pulsar(d, "BotonAceptar");
                });
                var g = Rejilla(f);
                g.CurrentCell = g[1, 0];
                // The protected OnCellDoubleClick is raised on day 1 of P1, inside the
                // reservation, which opens its Propiedades dialog.
                typeof(DataGridView).GetMethod("OnCellDoubleClick", Privado).Invoke(g, new object[] { new DataGridViewCellEventArgs(1, 0) });
                Assert.Equal("Editada", BaseDatos.Sql("SELECT Observaciones FROM PLA_AsignacionPlaza WHERE ID = @p0", reserva));

                // Opening the occupation shows a refusal message instead of a dialog.
                UI.Mensaje("no permite establecer ocupaciones");
                Menu(f, 1, 1, "Ver / editar");
            });
        }

        [Fact]
        public void EliminarTrasConfirmarDesdeMenuYBarra()
        {
            int s = Servicio(-2), cli = Cliente("Pepe Borrado");
            int a1 = Asignacion(s, "P1", cli, 1, Marzo, Marzo.AddDays(1));
            int a2 = Asignacion(s, "P2", cli, 2, Marzo.AddDays(3), Marzo.AddDays(4));
            Planning(s, Marzo, (c, f) =>
            {
                // Confirmation answered No: the assignment is kept.
                UI.Mensaje("permanente", "No");
                Menu(f, 0, 0, "Eliminar");
                Assert.Equal(1L, BaseDatos.Contar("PLA_AsignacionPlaza WHERE ID = @p0", a1));
                // Answered Si: the row is deleted and row 0 shows no assignment after the refresh.
                UI.Mensaje("permanente", "Si");
                Menu(f, 0, 0, "Eliminar");
                Assert.Equal(0L, BaseDatos.Contar("PLA_AsignacionPlaza WHERE ID = @p0", a1));
                Assert.Equal("", Ocupadas(f, 0));

                // Column 3 of P2 is inside the second assignment, which the toolbar's Eliminar
                // deletes after the same confirmation.
                Rejilla(f).CurrentCell = Rejilla(f)[3, 1];
                UI.Mensaje("permanente", "Si");
                Barra(c, "Eliminar");
                Assert.Equal(0L, BaseDatos.Contar("PLA_AsignacionPlaza WHERE ID = @p0", a2));
                Assert.Equal("", Ocupadas(f, 1));
            });
        }

        [Fact]
        public void OcuparReservaLaPasaAOcupada()
        {
            int s = Servicio(-2);
            int a = Asignacion(s, "P1", Cliente("Rita Ocupa"), 1, Marzo, Marzo.AddDays(1));
            Planning(s, Marzo, (c, f) =>
            {
                // After Si the reservation's state goes from 1 to 2 and its cell takes the
                // occupation colour.
                UI.Mensaje("pasará a ser ocupación", "Si");
                Menu(f, 0, 1, "Ocupar reserva");
                Assert.Equal(2, Convert.ToInt32(BaseDatos.Sql("SELECT IDTipoEstadoPlaza FROM PLA_AsignacionPlaza WHERE ID = @p0", a)));
                Assert.Equal(Color.FromArgb(60, 180, 60), Rejilla(f)[1, 0].Style.BackColor);
            });
        }

        [Fact]
        public void AbrirClienteLoAbreEnElHost()
        {
            int s = Servicio(-2);
            Asignacion(s, "P2", Cliente("Tomás Abierto"), 2, Marzo, Marzo);
            Planning(s, Marzo, (c, f) =>
            {
                // Opens the client of the assignment on day 0 of P2 as the host's new active
                // window, whose Entidad label names the client.
                Menu(f, 1, 0, "Abrir cliente");
                Assert.Equal("Cliente: Tomás Abierto", UI.Buscar<Label>(c.VentanaActiva, l => l.Name == "Entidad").Text);
            });
        }

        [Fact]
        public void BarraNuevoAsignaYActualizarBusca()
        {
            int s = Servicio(-2), cli = Cliente("Nora Nueva");
            Planning(s, Marzo, (c, f) =>
            {
                // Day 7 of P1 selected, so Nuevo assigns that place starting that day.
                Rejilla(f).CurrentCell = Rejilla(f)[7, 0];
                Dialogo(d =>
                {
                    ElegirCliente(d, "Nora Nueva");
                    UI.Pulsar(d, "BotonAceptar");
                });
                Barra(c, "Nuevo");
                Assert.Equal(1L, BaseDatos.Contar("PLA_AsignacionPlaza WHERE IDPlaza = @p0 AND IDCliente = @p1 AND FechaInicio = @p2", Plaza(s, "P1"), cli, Marzo.AddDays(7)));
                Assert.Equal("7", Ocupadas(f, 0));

                // Written straight to the database, so only the new search of Actualizar brings it
                // to the grid.
                Asignacion(s, "P2", cli, 2, Marzo.AddDays(20), Marzo.AddDays(20));
                Barra(c, "Actualizar");
                Assert.Equal("20", Ocupadas(f, 1));
                // In the grid view no place is selected: New warns instead of assigning.
                UI.Buscar<RadioButton>(f, r => r.Text == "Rejilla").PerformClick();
                UI.Mensaje("no tiene plazas");
                Barra(c, "Nuevo");
            });
        }
    }
}
