/*
 * Drives the services screen through the host container the way a user would. Each test seeds its
 * rows through BaseDatos with the helpers below, under names made unique by Unico, then opens a
 * Pantalla on the screen. Before pressing the button that opens a dialog or message, the test
 * queues that dialog's answer with UI.Responder or Dialogo, or the expected message with
 * UI.Mensaje. Each test then checks the grids and, after Guardar, the database. Panels work on
 * whichever service is open, so pending edits reach the database only when Guardar is pressed.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PGNucleo;
using PGNucleo.Controles;
using PGNucleo.PGFContenedorCliente;
using Xunit;
using R = Modulo_GestionPlazas.Properties.Resources;

namespace Modulo_GestionPlazas.Tests
{
    /// <summary>The services screen (apartado 7003) in the host, each item through its toolbar, panels and dialogs.</summary>
    public class ServiciosTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the database is prepared once before each
        /// one.
        /// </summary>
        public ServiciosTests() { BaseDatos.Preparar(); }

        /// <summary>The host's container with the services screen open (on the given service).</summary>
        sealed class Pantalla : IDisposable
        {
            /// <summary>
            /// The container hosts this module, and AbrirApartado(7003) below returns the services
            /// form inside it; Dispose closes the container and everything it holds.
            /// </summary>
            public readonly PGFContenedorCliente C = new PGFContenedorCliente(new Modulo_GestionPlazas());
            public readonly FEntidad_ServicioPlazas F;
            public Pantalla(int? id = null)
            {
                C.Show();
                F = (FEntidad_ServicioPlazas)C.AbrirApartado(7003);
                // Without an id the screen opens with no service loaded, which is what the search
                // and new-service tests start from.
                if (id != null) F.AbrirEntidad(id);
            }
            /// <summary>
            /// The basic-data field panel of the services form; tests set and read its fields by
            /// field name.
            /// </summary>
            public GestorClase Datos { get { return UI.Buscar<GestorClase>(F, g => g.Name == "_GCInfoBasica"); } }
            /// <summary>
            /// Takes the first ToolStrip in the container and looks up the item by name, such as
            /// "Guardar" or "Eliminar".
            /// </summary>
            public ToolStripItem Boton(string nombre) { return UI.Buscar<ToolStrip>(C).Items[nombre]; }
            public void Barra(string nombre) { Boton(nombre).PerformClick(); }
            /// <summary>Shows the panel's tab and presses its button.</summary>
            public void Panel(string panel, string boton, int fila = -1)
            {
                var p = UI.Buscar<PGControlPanelGestion>(F, x => x.Name == panel);
                var pestanas = UI.Buscar<TabControl>(F, t => t.Name == "Categorias");
                // Brings forward the tab that holds the panel before its button is pressed.
                pestanas.SelectedTab = pestanas.TabPages.Cast<TabPage>().First(t => t.Contains(p));
                var rejilla = UI.Buscar<DataGridView>(p);
                // Editar and Eliminar act on the current row, so the row is selected first; -1
                // leaves the selection as it is, which is enough for Nuevo.
                if (fila >= 0) rejilla.CurrentCell = rejilla.Rows[fila].Cells[0];
                UI.Pulsar(p, boton);
            }
            public string[] Filas(string rejilla)
            {
                // Each row becomes its cell values joined by spaces, for example "Tarde 14:00
                // 21:00" for a shift.
                return UI.Buscar<DataGridView>(F, g => g.Name == rejilla).Rows.Cast<DataGridViewRow>()
                    .Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)))).ToArray();
            }
            public void Dispose() { C.Dispose(); }
        }

        /// <summary>Queues the answer to a dialog of fields: fills them and presses the button.</summary>
        static void Dialogo(Action<GestorClase> rellenar, string boton = "BotonAceptar")
        {
            // Finds the dialog's field panel, lets the caller fill it, then presses the button,
            // which is the accept button unless another is given.
            UI.Responder(d => { rellenar(UI.Buscar<GestorClase>(d)); UI.Pulsar(d, boton); });
        }

        /// <summary>
        /// Only the hour is used from this value; the fixed day has no meaning for shifts.
        /// </summary>
        static DateTime Hora(int h) { return new DateTime(2009, 1, 1, h, 0, 0); }

        static byte[] Png(Color color)
        {
            // Builds an 8×8 PNG filled with one colour; a blue one has a known length that the
            // saved image is compared against.
            using (var b = new Bitmap(8, 8))
            using (var ms = new MemoryStream())
            {
                using (var g = Graphics.FromImage(b)) g.Clear(color);
                b.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        static string Unico(string nombre) { return nombre + " " + Guid.NewGuid().ToString("N").Substring(0, 6); }

        static int Servicio(string nombre, int tipoAsistencia = -2, bool eliminable = true)
        {
            // The same PNG bytes go into both the image and the 32-pixel icon columns, through the
            // repeated @p1.
            int imagen = BaseDatos.Insertar("INSERT INTO PAC_Imagen (Nombre, Imagen, Icono32) VALUES (@p0, @p1, @p1)", nombre, Png(Color.Red));
            // Seeded services have the code "COD" and are occupiable; by default they use day
            // attendance (-2) and can be deleted.
            return BaseDatos.Insertar("INSERT INTO PLA_ServicioPlaza (Nombre, Codigo, IDImagen, IDTipoAsistencia, Ocupable, Eliminable) VALUES (@p0, 'COD', @p1, @p2, 1, @p3)",
                nombre, imagen, tipoAsistencia, eliminable);
        }

        static int Hijo(string tabla, int idPadre, string nombre)
        {
            // Plazas hang off a plaza type; every other child table used here hangs off the
            // service.
            string padre = tabla == "PLA_Plaza" ? "IDTipoPlaza" : "IDServicioPlaza";
            return BaseDatos.Insertar("INSERT INTO " + tabla + " (" + padre + ", Nombre) VALUES (@p0, @p1)", idPadre, nombre);
        }

        static void Turno(int idServicio, string nombre, int horaInicio, int horaFin)
        {
            // Minutes are always zero, so each shift runs from one whole hour to another.
            BaseDatos.Insertar("INSERT INTO PLA_TurnoServicioPlaza (IDServicioPlaza, Nombre, HoraInicio, MinutoInicio, HoraFin, MinutoFin) VALUES (@p0, @p1, @p2, 0, @p3, 0)", idServicio, nombre, horaInicio, horaFin);
        }

        static int Asignacion(int idPlaza, int? idMotivo = null)
        {
            // State 3, a fixed start, every weekday, and an optional motive, which is left null
            // when none is given.
            return BaseDatos.Insertar("INSERT INTO PLA_AsignacionPlaza (IDPlaza, IDTipoEstadoPlaza, IDTipoMotivoAsignacion, FechaInicio, Lunes, Martes, Miercoles, Jueves, Viernes, Sabado, Domingo) " +
                "VALUES (@p0, 3, @p1, '2026-01-01', 1, 1, 1, 1, 1, 1, 1)", idPlaza, idMotivo);
        }

        static string Nombres(string tabla, string where, params object[] valores)
        {
            // Returns the names sorted and comma-joined, for example "Doble grande,Suite", so the
            // comparisons do not depend on insertion order.
            return Convert.ToString(BaseDatos.Sql("SELECT GROUP_CONCAT(Nombre ORDER BY Nombre SEPARATOR ',') FROM " + tabla + " WHERE " + where, valores));
        }

        [Fact] // 3a
        public void BuscarYAbrirServicio()
        {
            // The unique name makes the search below match exactly one service.
            string nombre = Unico("Residencia");
            int id = Servicio(nombre);
            Hijo("PLA_TipoPlaza", id, "Individual");
            UI.Ejecutar(() =>
            {
                using (var p = new Pantalla())
                {
                    UI.Responder(d =>
                    {
                        // Fills the search dialog's name field, searches, and accepts the single
                        // row found; the answer is queued before Buscar opens the dialog.
                        UI.Buscar<GestorClase>(d)["Nombre"].Valor = nombre;
                        UI.Pulsar(d, "_BBuscar");
                        var rejilla = UI.Buscar<DataGridView>(d, g => g.Name == "_Grid");
                        Assert.Equal(1, rejilla.Rows.Count);
                        rejilla.CurrentCell = rejilla.Rows[0].Cells[0];
                        UI.Pulsar(d, "_BAceptar");
                    });
                    p.Barra("Buscar");
                    Assert.Equal(id, p.F.Entidad.ID);
                    Assert.Equal(nombre, p.Datos["Nombre"].Valor);
                    // The code appears only as text somewhere on the form, so the test checks that
                    // it is among the form's texts.
                    Assert.Contains("COD", UI.Textos(p.F));
                    Assert.Equal(new[] { "Individual" }, p.Filas("_DGVTiposPlaza"));
                }
            });
        }

        [Fact] // 3b
        public void NuevoServicioConValidacionYGuardado()
        {
            string nombre = Unico("Centro de día");
            int calendario = BaseDatos.Insertar("INSERT INTO PAC_Calendario (Nombre) VALUES (@p0)", nombre);
            string fichero = Path.Combine(Path.GetTempPath(), nombre + ".png");
            File.WriteAllBytes(fichero, Png(Color.Blue));
            UI.Ejecutar(() =>
            {
                using (var p = new Pantalla())
                {
                    // Nuevo opens an empty service with a default image already set and Guardar
                    // enabled.
                    p.Barra("Nuevo");
                    var datos = p.Datos;
                    var imagen = UI.Buscar<PGImportarImagen>(p.F);
                    Assert.NotNull(imagen.Imagen);
                    Assert.True(p.Boton("Guardar").Enabled);

                    // The form's own validation: required name, shifts for the shift type, at least one property.
                    p.Barra("Guardar");
                    Assert.NotNull(datos["Nombre"].Error);
                    datos["Nombre"].Valor = nombre;
                    datos["IDTipoAsistencia"].Valor = -6;
                    // Shift attendance (-6) with no shifts fails at form level with a general
                    // error; the empty properties field is marked as well; nothing reaches the
                    // database.
                    p.Barra("Guardar");
                    var error = UI.Buscar<Label>(p.F, l => l.Name == "ErrorGeneral");
                    Assert.True(error.Visible);
                    Assert.Contains(R.ApartadoServicio_ServicioPorTurnosSinTurnos, error.Text);
                    Assert.Equal(R.FEntidad_ServicioPlazas_ErrorNoPropiedadesDelServicio, datos["Propiedades"].Error);
                    Assert.Equal(0, BaseDatos.Contar("PLA_ServicioPlaza WHERE Nombre=@p0", nombre));

                    datos["Descripcion"].Valor = "Plazas de día";
                    datos["IDTipoAsistencia"].Valor = -2;
                    datos["Propiedades"].Valor = new[] { 1, 3 };
                    datos["IDCalendarioAsignacion"].Valor = calendario;
                    datos["PermitirVariasPlazasPorCliente"].Valor = true;
                    // Properties {1, 3} become Ocupable 1, Reservable 0 and Bloqueable 1. A new
                    // service is modifiable and deletable, and its image row takes the service's
                    // name.
                    p.Barra("Guardar");
                    Assert.False(error.Visible);
                    Assert.Equal("Plazas de día,-2,1,0,1,1," + calendario + ",1,1," + nombre, BaseDatos.Sql("SELECT CONCAT_WS(',', s.Descripcion, IDTipoAsistencia, Ocupable, Reservable, Bloqueable, PermitirVariasPlazasPorCliente, IDCalendarioAsignacion, Modificable, Eliminable, i.Nombre) " +
                        "FROM PLA_ServicioPlaza s JOIN PAC_Imagen i ON i.ID = s.IDImagen WHERE s.Nombre=@p0", nombre));

                    // Edit: name, properties, no calendar, another image (as the file chooser loads it).
                    int imagenAnterior = Convert.ToInt32(BaseDatos.Sql("SELECT IDImagen FROM PLA_ServicioPlaza WHERE Nombre=@p0", nombre));
                    datos["Nombre"].Valor = nombre + "!";
                    datos["Propiedades"].Valor = new[] { 2 };
                    datos["IDCalendarioAsignacion"].Valor = null;
                    imagen.CargarImagen(fichero);
                    p.Barra("Guardar");
                    // Properties {2} now give 0,1,0, and the cleared calendar is stored as NULL,
                    // which IFNULL turns into the trailing empty item.
                    Assert.Equal("0,1,0,", BaseDatos.Sql("SELECT CONCAT_WS(',', Ocupable, Reservable, Bloqueable, IFNULL(IDCalendarioAsignacion, '')) FROM PLA_ServicioPlaza WHERE Nombre=@p0", nombre + "!"));
                    Assert.Equal(0, BaseDatos.Contar("PAC_Imagen WHERE ID=@p0", imagenAnterior));
                    Assert.Equal(Png(Color.Blue).Length, BaseDatos.Sql("SELECT LENGTH(i.Imagen) FROM PLA_ServicioPlaza s JOIN PAC_Imagen i ON i.ID = s.IDImagen WHERE s.Nombre=@p0", nombre + "!"));
                }
            });
        }

        [Fact] // 3c
        public void TurnosNuevoEditarEliminarYSoloPorTurnos()
        {
            // A service with shift attendance and one morning shift, 8 to 14.
            int id = Servicio(Unico("Comedor"), -6);
            Turno(id, "Mañana", 8, 14);
            UI.Ejecutar(() =>
            {
                using (var p = new Pantalla(id))
                {
                    var panel = UI.Buscar<PGControlPanelGestion>(p.F, x => x.Name == "_PanelTurnos");
                    // The shifts panel is shown only for shift attendance.
                    Assert.True(panel.Visible);
                    // New: overlapping refused, then put right; inverted refused.
                    UI.Responder(d =>
                    {
                        var gc = UI.Buscar<GestorClase>(d);
                        gc["Nombre"].Valor = "Tarde";
                        gc["Inicio"].Valor = Hora(13);
                        gc["Fin"].Valor = Hora(20);
                        // 13–20 overlaps the morning shift, so the overlap message is expected;
                        // moving the start to 14 makes it only touch the morning shift, and that
                        // is accepted.
                        UI.Mensaje(R.ApartadoServicio_TurnoSolapado);
                        UI.Pulsar(d, "BotonAceptar");
                        gc["Inicio"].Valor = Hora(14);
                        UI.Pulsar(d, "BotonAceptar");
                    });
                    p.Panel("_PanelTurnos", "BotonNuevo");
                    UI.Responder(d =>
                    {
                        var gc = UI.Buscar<GestorClase>(d);
                        gc["Inicio"].Valor = Hora(22);
                        gc["Fin"].Valor = Hora(21);
                        // An end before the start gets a different message; cancelling afterwards
                        // adds nothing.
                        UI.Mensaje(R.ApartadoServicio_TurnoIncorrecto);
                        UI.Pulsar(d, "BotonAceptar");
                        UI.Pulsar(d, "BotonCancelar");
                    });
                    p.Panel("_PanelTurnos", "BotonNuevo");
                    Dialogo(gc => gc["Fin"].Valor = Hora(21));
                    // Row 1 is the new afternoon shift, whose end is moved to 21; row 0, the
                    // morning shift, is then deleted after a confirmation answered "Si".
                    p.Panel("_PanelTurnos", "BotonEditar", 1);
                    UI.Mensaje(R.ApartadoServicio_EliminarTurnoPreguntar, "Si");
                    p.Panel("_PanelTurnos", "BotonEliminar", 0);
                    Assert.Equal(new[] { "Tarde 14:00 21:00" }, p.Filas("_DGVTurnos"));
                    p.Barra("Guardar");
                    Assert.Equal("Tarde 14:00-21:00", BaseDatos.Sql("SELECT GROUP_CONCAT(CONCAT(Nombre, ' ', HoraInicio, ':', LPAD(MinutoInicio, 2, '0'), '-', HoraFin, ':', LPAD(MinutoFin, 2, '0'))) FROM PLA_TurnoServicioPlaza WHERE IDServicioPlaza=@p0", id));

                    // Another attendance type hides the panel and drops the shifts.
                    p.Datos["IDTipoAsistencia"].Valor = -3;
                    Assert.False(panel.Visible);
                    p.Barra("Guardar");
                    Assert.Equal(0, BaseDatos.Contar("PLA_TurnoServicioPlaza WHERE IDServicioPlaza=@p0", id));
                }
            });
        }

        [Fact] // 3d
        public void TiposDePlazaNuevoEditarEliminar()
        {
            int id = Servicio(Unico("Residencia"));
            // Individual is in use through a plaza with an assignment, so deleting it asks first;
            // Doble is not in use.
            int enUso = Hijo("PLA_TipoPlaza", id, "Individual"), doble = Hijo("PLA_TipoPlaza", id, "Doble");
            int plaza = Hijo("PLA_Plaza", enUso, "Hab 1");
            Asignacion(plaza);
            UI.Ejecutar(() =>
            {
                using (var p = new Pantalla(id))
                {
                    Dialogo(gc => { gc["Nombre"].Valor = "Suite"; gc["Descripcion"].Valor = "Con terraza"; });
                    p.Panel("_PanelTiposPlaza", "BotonNuevo");
                    Dialogo(gc => gc["Nombre"].Valor = "Doble grande");
                    // Row 1 is Doble, which is renamed; the new Suite row was added after it.
                    p.Panel("_PanelTiposPlaza", "BotonEditar", 1);
                    UI.Mensaje(R.FEntidad_ServicioPlazas_PreguntarEliminarTipoPlazaConInformacionAsociada, "No");
                    // Answering "No" keeps all three types; answering "Si" removes Individual from
                    // the grid.
                    p.Panel("_PanelTiposPlaza", "BotonEliminar", 0);
                    Assert.Equal(3, p.Filas("_DGVTiposPlaza").Length);
                    UI.Mensaje(R.FEntidad_ServicioPlazas_PreguntarEliminarTipoPlazaConInformacionAsociada, "Si");
                    p.Panel("_PanelTiposPlaza", "BotonEliminar", 0);
                    p.Barra("Guardar");
                }
            });
            Assert.Equal("Doble grande,Suite", Nombres("PLA_TipoPlaza", "IDServicioPlaza=@p0", id));
            // Deleting an in-use type also removes its plazas and their assignments once the
            // service is saved.
            Assert.Equal(0, BaseDatos.Contar("PLA_Plaza WHERE ID=@p0", plaza));
            Assert.Equal(0, BaseDatos.Contar("PLA_AsignacionPlaza WHERE IDPlaza=@p0", plaza));
        }

        [Fact] // 3e
        public void PlazasNumeradasNombreUnicoYSinTipo()
        {
            int sinTipos = Servicio(Unico("Vacío")), id = Servicio(Unico("Residencia"));
            int tipo = Hijo("PLA_TipoPlaza", id, "Estándar");
            Hijo("PLA_Plaza", tipo, "Hab 2");
            UI.Ejecutar(() =>
            {
                using (var p = new Pantalla(sinTipos))
                {
                    // A service with no plaza types cannot create plazas, so the panel shows an
                    // error instead of a dialog.
                    UI.Mensaje(R.ApartadoServicio_ErrorNoTiposPlaza);
                    p.Panel("_PanelPlazas", "BotonNuevo");

                    p.F.AbrirEntidad(id);
                    Dialogo(gc =>
                    {
                        gc["Nombre"].Valor = "Hab";
                        // Creating three plazas named "Hab" numbers them after the name while
                        // skipping the existing "Hab 2": they become Hab 1, Hab 3 and Hab 4.
                        gc["NumeroPlazas"].Valor = 3;
                        ((ComboBox)gc["TipoPlaza"].ControlValor).SelectedIndex = 0;
                    });
                    p.Panel("_PanelPlazas", "BotonNuevo");
                    Assert.Equal(new[] { "Estándar Hab 2", "Estándar Hab 1", "Estándar Hab 3", "Estándar Hab 4" }, p.Filas("_DGVPlazas"));
                    UI.Responder(d =>
                    {
                        var gc = UI.Buscar<GestorClase>(d);
                        gc["Nombre"].Valor = "hab 3";
                        UI.Pulsar(d, "BotonAceptar");
                        // "hab 3" is refused as repeated even though it differs from "Hab 3" only
                        // in case; the dialog stays open until the name is changed.
                        Assert.Equal(R.ApartadoServicio_NombrePlazaRepetido, gc["Nombre"].Error);
                        gc["Nombre"].Valor = "Hab 9";
                        UI.Pulsar(d, "BotonAceptar");
                    });
                    p.Panel("_PanelPlazas", "BotonEditar", 1);
                    UI.Mensaje(R.FEntidad_ServicioPlazas_PreguntarEliminarPlaza, "Si");
                    p.Panel("_PanelPlazas", "BotonEliminar", 0);
                    p.Barra("Guardar");
                }
            });
            // Hab 1 became Hab 9 and Hab 2 was deleted, which leaves three plazas on the type.
            Assert.Equal("Hab 3,Hab 4,Hab 9", Nombres("PLA_Plaza", "IDTipoPlaza=@p0", tipo));
        }

        [Fact] // 3f
        public void MotivosDeAsignacionNuevoEditarEliminar()
        {
            int id = Servicio(Unico("Residencia"));
            int urgente = Hijo("PLA_TipoMotivoAsignacion", id, "Urgente"), usado = Hijo("PLA_TipoMotivoAsignacion", id, "Respiro");
            int asignacion = Asignacion(Hijo("PLA_Plaza", Hijo("PLA_TipoPlaza", id, "Estándar"), "Hab 1"), usado);
            UI.Ejecutar(() =>
            {
                using (var p = new Pantalla(id))
                {
                    Dialogo(gc => { gc["Nombre"].Valor = "Programado"; });
                    p.Panel("_PanelMotivosAsignacion", "BotonNuevo");
                    Dialogo(gc => gc["Nombre"].Valor = "Muy urgente");
                    // Row 0 is Urgente, which is renamed; row 1 is Respiro, which is used by the
                    // seeded assignment and is then deleted.
                    p.Panel("_PanelMotivosAsignacion", "BotonEditar", 0);
                    UI.Mensaje(R.FEntidad_ServicioPlazas_PreguntarEliminarMotivo, "Si");
                    p.Panel("_PanelMotivosAsignacion", "BotonEliminar", 1);
                    p.Barra("Guardar");
                }
            });
            Assert.Equal("Muy urgente,Programado", Nombres("PLA_TipoMotivoAsignacion", "IDServicioPlaza=@p0", id));
            // Deleting a motive that is in use keeps the assignment and only clears its motive.
            Assert.Equal(DBNull.Value, BaseDatos.Sql("SELECT IDTipoMotivoAsignacion FROM PLA_AsignacionPlaza WHERE ID=@p0", asignacion));
        }

        [Fact] // 3g
        public void EliminarServicio()
        {
            int fijo = Servicio(Unico("Fijo"), eliminable: false), id = Servicio(Unico("Residencia"), -6);
            int tipo = Hijo("PLA_TipoPlaza", id, "Estándar");
            Asignacion(Hijo("PLA_Plaza", tipo, "Hab 1"), Hijo("PLA_TipoMotivoAsignacion", id, "Urgente"));
            Turno(id, "Mañana", 8, 14);
            UI.Ejecutar(() =>
            {
                using (var p = new Pantalla(fijo))
                {
                    // A non-deletable service disables the toolbar button; calling the handler
                    // directly still refuses with its own message.
                    Assert.False(p.Boton("Eliminar").Enabled);
                    UI.Mensaje(R.ApartadoServicio_EliminarServicioNoEliminable);
                    p.F.OnBotonEliminar();

                    p.F.AbrirEntidad(id);
                    // The service has a type, a plaza, an assignment, a motive and a shift, so
                    // deleting it asks first; "No" leaves it open.
                    UI.Mensaje(R.Entidad_ServicioPlazas_ElServicioTieneActividadAsociadaDeseaEliminarE_Etc, "No");
                    p.Barra("Eliminar");
                    Assert.Equal(id, p.F.Entidad.ID);
                    UI.Mensaje(R.Entidad_ServicioPlazas_ElServicioTieneActividadAsociadaDeseaEliminarE_Etc, "Si");
                    p.Barra("Eliminar");
                    // After the delete the form is left with an entity whose ID is 0.
                    Assert.Equal(0, p.F.Entidad.ID);
                }
            });
            Assert.Equal(1, BaseDatos.Contar("PLA_ServicioPlaza WHERE ID=@p0", fijo));
            // Everything that hung off the deleted service is gone, and no image named like these
            // services is left that no service uses.
            Assert.Equal(0, BaseDatos.Contar("PLA_ServicioPlaza WHERE ID=@p0", id) + BaseDatos.Contar("PLA_TipoPlaza WHERE ID=@p0", tipo)
                + BaseDatos.Contar("PLA_TurnoServicioPlaza WHERE IDServicioPlaza=@p0", id) + BaseDatos.Contar("PLA_TipoMotivoAsignacion WHERE IDServicioPlaza=@p0", id)
                + BaseDatos.Contar("PLA_Plaza WHERE IDTipoPlaza=@p0", tipo) + BaseDatos.Contar("PAC_Imagen WHERE Nombre LIKE 'Residencia%' AND ID NOT IN (SELECT IDImagen FROM PLA_ServicioPlaza)"));
        }
    }
}
