/*
 * Checks the host pieces the module builds on, without opening any module screen. The first test
 * covers GestorClase field validation. The second covers copying values between fields and an
 * object data source, and how combos resolve their values. The third seeds assignments through
 * BaseDatos and runs PGConfigBuscadorSQL queries against the VPLA_AsignacionPlaza view, changing
 * one search field at a time. Each assertion reads the state left by the steps before it, so the
 * steps inside a test must stay in order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using BD;
using PGNucleo;
using PGNucleo.Clases.Areas.PGBuscador;
using Xunit;

namespace Modulo_GestionPlazas.Tests
{
    /// <summary>Rules of the host's field panel (GestorClase) and search builder that the module's forms and searches rest on.</summary>
    public class ReglasHostTests
    {
        /// <summary>
        /// Parses with the invariant culture so the date literals below mean the same on any
        /// machine.
        /// </summary>
        static DateTime F(string s) { return DateTime.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>An obligatory visible field that is empty is marked and fails; hidden ones are not checked; the others go
        /// through ValidarCampo, whose refusal fails too; marks are cleared on the next pass.</summary>
        [Fact]
        public void ValidarCamposMiraLosObligatoriosVisibles()
        {
            UI.Ejecutar(() =>
            {
                var gc = new GestorClase();
                var nombre = new GestorClase.CampoTexto { Nombre = "Nombre", Obligatorio = true };
                var oculto = new GestorClase.CampoTexto { Nombre = "Oculto", Obligatorio = true, Visible = false };
                // A multi-value combo with two items; being obligatory, it counts as empty until
                // some value is checked in Valores.
                var dias = new GestorClase.CampoComboCheck("D", "Dias", null, new[] { new ParCombo("L", 1), new ParCombo("M", 2) }, "Texto", "Valor", false) { Obligatorio = true };
                var libre = new GestorClase.CampoTexto { Nombre = "Libre" };
                foreach (var c in new GestorClase.Campo[] { nombre, oculto, dias, libre }) gc.Configuracion.Add(c);
                var validados = new List<string>();
                // Records every field that reaches the event and refuses the one whose value is
                // the text "no"; the list is never cleared, so only the first pass is checked
                // against it.
                gc.ValidarCampo += (s, c, e) => { validados.Add(c.Nombre); e.Cancel = c.Valor as string == "no"; };

                // Nombre and Dias are obligatory, visible and empty, so they get marked and the
                // pass fails.
                Assert.False(gc.ValidarCampos());
                Assert.NotNull(nombre.Error);
                Assert.NotNull(dias.Error);
                Assert.Null(oculto.Error);
                // Only Libre got here: obligatory fields that failed, and the hidden Oculto, never
                // reach ValidarCampo.
                Assert.Equal(new[] { "Libre" }, validados);

                nombre.Valor = "x";
                dias.Valores = new List<object> { 2 };
                // With both obligatory fields filled, the pass succeeds and clears the marks the
                // previous pass left.
                Assert.True(gc.ValidarCampos());
                Assert.Null(nombre.Error);
                libre.Valor = "no";
                // A field that passes the obligatory rule can still fail the whole pass if the
                // ValidarCampo handler sets Cancel.
                Assert.False(gc.ValidarCampos());
            });
        }

        /// <summary>The fields in the data source take the object's properties and give them back, numbers converted to the
        /// property's type; an empty field leaves a non-nullable property alone and empties a nullable one. A combo's value
        /// is its value member, or the item itself without one; a number of another type selects the same item.</summary>
        [Fact]
        public void ElOrigenDeDatosYLosCombosCopianLosValores()
        {
            UI.Ejecutar(() =>
            {
                var tipos = new List<PLA_TipoAsistencia> { new PLA_TipoAsistencia { ID = -2, Nombre = "Días" }, new PLA_TipoAsistencia { ID = -6, Nombre = "Turnos" } };
                var servicio = new PLA_ServicioPlaza { ID = 5, Nombre = "S", IDTipoAsistencia = -2, IDImagen = 4, Ocupable = true };
                // The fields flagged EnOrigenDatos are bound by name to properties of this service
                // object; Descripcion is not flagged, so it never takes part.
                var gc = new GestorClase { OrigenDatos = new GestorClase.OrigenDatos_Objeto(typeof(PLA_ServicioPlaza), servicio) };
                var nombre = new GestorClase.CampoTexto { Nombre = "Nombre", EnOrigenDatos = true };
                var id = new GestorClase.CampoNumero { Nombre = "ID", EnOrigenDatos = true };
                var imagen = new GestorClase.CampoNumero { Nombre = "IDImagen", EnOrigenDatos = true };
                var ocupable = new GestorClase.CampoCheck { Nombre = "Ocupable", EnOrigenDatos = true };
                var tipo = new GestorClase.CampoCombo("T", "IDTipoAsistencia", null, tipos, "Nombre", "ID", true);
                var fuera = new GestorClase.CampoTexto { Nombre = "Descripcion" };
                foreach (var c in new GestorClase.Campo[] { nombre, id, imagen, ocupable, tipo, fuera }) gc.Configuracion.Add(c);

                // Numbers come out as decimal: IDImagen 4 reads back as 4m. The combo shows "Días"
                // because IDTipoAsistencia -2 matches that item's ID.
                gc.EscribirDatosEnControles();
                Assert.Equal("S", nombre.Valor);
                Assert.Equal(4m, imagen.Valor);
                Assert.Equal(true, ocupable.Valor);
                Assert.Equal("Días", tipo.ControlValor.Text);

                nombre.Valor = "Nuevo";
                // Clearing ID and IDImagen tests both cases of an empty field: ID is a
                // non-nullable int and keeps 5, while the nullable IDImagen becomes null.
                id.Valor = null;
                imagen.Valor = null;
                ocupable.Valor = false;
                // The decimal -6m still selects the item whose ID is the int -6, and reading the
                // data back stores -6 into IDTipoAsistencia.
                tipo.Valor = -6m;
                fuera.Valor = "x";
                gc.LeerDatosDeControles();
                Assert.Equal("Nuevo", servicio.Nombre);
                Assert.Equal(5, servicio.ID);
                Assert.Null(servicio.IDImagen);
                Assert.False(servicio.Ocupable);
                Assert.Equal(-6, servicio.IDTipoAsistencia);
                Assert.Null(servicio.Descripcion);

                // An int, not a decimal, also converts to the property's type.
                imagen.Valor = 7;
                gc.LeerDatosDeControles();
                Assert.Equal(7, servicio.IDImagen);

                // This combo has no value member, so its value is the item object itself, and
                // setting that item selects it by reference.
                var sinValor = new GestorClase.CampoCombo("T", "Tipo", null, tipos, "Nombre", null, false);
                sinValor.Valor = tipos[1];
                Assert.Same(tipos[1], sinValor.Valor);
                Assert.Equal("Turnos", sinValor.ControlValor.Text);
                // No item has the value 99, so nothing is selected and Valor reads back as null.
                tipo.Valor = 99;
                Assert.Null(tipo.Valor);
            });
        }

        /// <summary>The search builder: text contains, list equal or IN, a date period per format that a [start, end] range
        /// (open end) intersects or a single date falls in, empty optional fields do not filter, rows in CampoOrden order.</summary>
        [Fact]
        public void ElBuscadorFiltraPorSusCamposYOrdena()
        {
            BaseDatos.Preparar();
            // Every row below hangs off this one service, and the service combo at the top of the
            // search filters on it, so other data in the database never shows up.
            int s = BaseDatos.Insertar("INSERT INTO PLA_ServicioPlaza (Nombre, IDTipoAsistencia) VALUES ('Buscador', -2)");
            int t = BaseDatos.Insertar("INSERT INTO PLA_TipoPlaza (IDServicioPlaza, Nombre) VALUES (@p0, 'T')", s);
            Func<string, int> plaza = n => BaseDatos.Insertar("INSERT INTO PLA_Plaza (IDTipoPlaza, Nombre) VALUES (@p0, @p1)", t, n);
            // Inserts an assignment with every weekday set; a null end is kept as an open end.
            Func<int, byte, string, string, int> asignacion = (p, estado, inicio, fin) => BaseDatos.Insertar("INSERT INTO PLA_AsignacionPlaza "
                + "(IDPlaza, IDTipoEstadoPlaza, FechaInicio, FechaFin, Lunes, Martes, Miercoles, Jueves, Viernes, Sabado, Domingo) VALUES (@p0, @p1, @p2, @p3, 1, 1, 1, 1, 1, 1, 1)",
                p, estado, F(inicio), fin == null ? (DateTime?)null : F(fin));
            int sala1 = plaza("Sala 1");
            int a1 = asignacion(sala1, 1, "2024-03-01", "2024-03-10");
            // a2 has no end, so it overlaps every period from its start onward; a3 sits on the
            // plaza "Otra" and has state 3, so both the text filter and the state filter leave it
            // out.
            int a2 = asignacion(plaza("Sala 2"), 2, "2024-02-01", null);
            int a3 = asignacion(plaza("Otra"), 3, "2024-04-01", "2024-04-30");
            int a4 = asignacion(sala1, 1, "2024-01-01", "2024-02-29");

            var textoPlaza = new PGCampoBusqueda_Cadena("Plaza", "P") { Valor = "sala" };
            var estados = new PGCampoBusqueda_ComboBox("IDTipoEstadoPlaza", "E", -1, PGCampoBusqueda.TipoOperadorCampoBusqueda.Igual, typeof(PLA_TipoEstadoPlaza), "ID", "Nombre")
                { PermitirMultiplesValores = true, Valor = new List<object> { 1, 2 } };
            var fecha = new PGCampoBusqueda_Fecha { Campo = "FechaInicio", CampoFechaFin = "FechaFin", Formato = PGFormatoFecha.FechaLarga, Valor = F("2024-03-15") };
            // The base query already filters on state > 0; CampoOrden sorts the rows by start,
            // which fixes the order the arrays below expect.
            var config = new PGConfigBuscadorSQL("SELECT * FROM VPLA_AsignacionPlaza WHERE IDTipoEstadoPlaza > 0") { CampoOrden = "FechaInicio" };
            config.CamposBusqueda.Add(new PGCampoBusqueda_ComboBox("IDServicioPlaza", "S", s, PGCampoBusqueda.TipoOperadorCampoBusqueda.Igual, typeof(PLA_ServicioPlaza), "ID", "Nombre"));
            config.CamposBusqueda.AddRange(new PGCampoBusqueda[] { textoPlaza, estados, fecha });
            Func<int[]> ids = () => config.Buscar().Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["IDAsignacionPlaza"])).ToArray();

            // The full-date period takes a1, which contains the searched day, and a2, whose open
            // end reaches it; a4 ends before that day and a3 starts after it.
            Assert.Equal(new[] { a2, a1 }, ids());
            fecha.Formato = PGFormatoFecha.AnoMes;
            // The month format widens the period enough to also take in a4, which ends before the
            // searched day; a3 still stays out through the text and state filters.
            Assert.Equal(new[] { a4, a2, a1 }, ids());
            fecha.Formato = PGFormatoFecha.FechaLargaHora;
            fecha.Valor = F("2024-02-29 10:00");
            // Searching with an hour keeps a4, which ends on that day, and a2, which is open; a1
            // starts later and drops out.
            Assert.Equal(new[] { a4, a2 }, ids());
            fecha.CampoFechaFin = null;
            fecha.Valor = F("2024-02-01 10:00");
            // Without an end field only the start column is compared, so only a2, which starts on
            // the searched day, remains even though the value carries an hour.
            Assert.Equal(new[] { a2 }, ids());
            fecha.Valor = null;
            textoPlaza.Valor = "";
            estados.Valor = new List<object>();
            // With an empty text and an empty list, those fields stop filtering and the date is
            // null, so only the service filter applies; all four come back sorted by start: a4,
            // a2, a1, a3.
            Assert.Equal(new[] { a4, a2, a1, a3 }, ids());
        }
    }
}
