using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Modulo_GestionPlazas.Tests
{
    /// <summary>
    /// A fresh database for the whole run: BD/Esquema.sql is loaded into it and BD's connection setting points at it.
    /// </summary>
    public static class BaseDatos
    {
        static readonly object _Bloqueo = new object();
        static string _Cadena;

        public static void Preparar()
        {
            lock (_Bloqueo)
            {
                if (_Cadena != null) return;
                _Cadena = Nueva();
                BD.BDDataContext.CadenaConexion = _Cadena;
            }
        }

        /// <summary>A new database with the schema and none of the tests' rows; returns its connection string.</summary>
        public static string Nueva()
        {
            var baseCadena = Environment.GetEnvironmentVariable("PLAZAS_BD") ?? "Server=localhost;User ID=plazas;Password=plazas";
            var nombre = "plazas_test_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var cadena = new MySqlConnectionStringBuilder(baseCadena) { Database = "", AllowUserVariables = true };
            using (var cn = new MySqlConnection(cadena.ConnectionString))
            {
                cn.Open();
                Ejecutar(cn, "CREATE DATABASE " + nombre + " CHARACTER SET utf8mb4");
                cn.ChangeDatabase(nombre);
                Ejecutar(cn, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Esquema.sql")));
            }
            cadena.Database = nombre;
            return cadena.ConnectionString;
        }

        static void Ejecutar(MySqlConnection cn, string sql)
        {
            using (var cmd = new MySqlCommand(sql, cn)) cmd.ExecuteNonQuery();
        }

        /// <summary>Runs SQL on the test database, with @p0, @p1... as the given values; returns the first value.</summary>
        public static object Sql(string sql, params object[] valores)
        {
            using (var cn = new MySqlConnection(_Cadena))
            using (var cmd = new MySqlCommand(sql, cn))
            {
                cn.Open();
                for (int i = 0; i < valores.Length; i++) cmd.Parameters.AddWithValue("@p" + i, valores[i]);
                return cmd.ExecuteScalar();
            }
        }

        public static long Contar(string sqlWhere, params object[] valores)
        {
            return Convert.ToInt64(Sql("SELECT COUNT(*) FROM " + sqlWhere, valores));
        }

        /// <summary>Inserts a row and returns its new ID.</summary>
        public static int Insertar(string sqlInsert, params object[] valores)
        {
            return Convert.ToInt32(Sql(sqlInsert + "; SELECT LAST_INSERT_ID()", valores));
        }
    }

    /// <summary>
    /// Runs every screen on one long-lived UI thread, and answers the modal dialogs it opens with handlers queued by the test.
    /// </summary>
    public static class UI
    {
        static readonly BlockingCollection<Action> _Cola = new BlockingCollection<Action>();
        static readonly Queue<Action<Form>> _Respuestas = new Queue<Action<Form>>();
        static readonly HashSet<Form> _Atendidos = new HashSet<Form>();
        public static readonly List<string> Inesperados = new List<string>();
        static System.Windows.Forms.Timer _Reloj;

        static UI()
        {
            var hilo = new Thread(() =>
            {
                _Reloj = new System.Windows.Forms.Timer { Interval = 100 };
                _Reloj.Tick += (s, e) => Atender();
                _Reloj.Start();
                foreach (var accion in _Cola.GetConsumingEnumerable()) accion();
            });
            hilo.IsBackground = true;
            hilo.SetApartmentState(ApartmentState.STA);
            hilo.Start();
        }

        /// <summary>Runs the action on the UI thread and waits for it, passing on its exception.</summary>
        public static void Ejecutar(Action accion, int segundos = 120)
        {
            BaseDatos.Preparar();
            Exception error = null;
            var hecho = new ManualResetEventSlim();
            lock (_Respuestas) { Inesperados.Clear(); }
            _Cola.Add(() =>
            {
                try { accion(); Application.DoEvents(); }
                catch (Exception ex) { error = ex; }
                finally { hecho.Set(); }
            });
            if (!hecho.Wait(segundos * 1000)) throw new TimeoutException("La acción no terminó; diálogos: " + string.Join(", ", Inesperados));
            lock (_Respuestas)
            {
                var pendientes = _Respuestas.Count;
                _Respuestas.Clear();
                if (error != null) throw new Exception("Error en la interfaz", error);
                Assert.True(pendientes == 0, "Diálogos esperados que no se abrieron: " + pendientes);
                Assert.True(Inesperados.Count == 0, "Diálogos no esperados: " + string.Join(", ", Inesperados));
            }
        }

        /// <summary>Queues the answer to the next modal dialog that opens.</summary>
        public static void Responder(Action<Form> respuesta)
        {
            lock (_Respuestas) _Respuestas.Enqueue(respuesta);
        }

        static void Atender()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || !f.Modal || _Atendidos.Contains(f)) continue;
                _Atendidos.Add(f);
                Action<Form> respuesta;
                lock (_Respuestas) respuesta = _Respuestas.Count > 0 ? _Respuestas.Dequeue() : null;
                if (respuesta == null)
                {
                    lock (_Respuestas) Inesperados.Add(f.GetType().Name + ": " + f.Text + " " + Textos(f));
                    f.DialogResult = DialogResult.Cancel;
                    f.Close();
                }
                else
                    // Run outside the timer's tick, so that a dialog the answer opens is answered in turn.
                    f.BeginInvoke(new Action(() =>
                    {
                        try { respuesta(f); }
                        catch (Exception ex)
                        {
                            lock (_Respuestas) Inesperados.Add("respuesta fallida en " + f.Text + ": " + ex.Message);
                            f.Close();
                        }
                    }));
                return;
            }
        }

        /// <summary>Presses the button of that name (or text) in the form.</summary>
        public static void Pulsar(Control f, string boton)
        {
            var b = Buscar<Button>(f, x => x.Name == boton || x.Text == boton);
            if (b == null) throw new InvalidOperationException("No hay botón " + boton + " en " + Textos(f));
            b.PerformClick();
        }

        /// <summary>Queues the answer to a PGMessageBox: runs alMostrarse, checks its text holds the given piece and presses the button.</summary>
        public static void Mensaje(string contiene, string boton = "Aceptar", Action alMostrarse = null)
        {
            Responder(f =>
            {
                alMostrarse?.Invoke();
                Assert.Equal("PGMessageBox", f.Name);
                if (contiene != null) Assert.Contains(contiene, Textos(f));
                Pulsar(f, boton);
            });
        }

        /// <summary>All the texts a form shows, to check a message.</summary>
        public static string Textos(Control c)
        {
            return c.Text + " " + string.Join(" ", c.Controls.Cast<Control>().Select(Textos));
        }

        /// <summary>The first control of type T under c that fits the condition.</summary>
        public static T Buscar<T>(Control c, Func<T, bool> condicion = null) where T : Control
        {
            foreach (Control hijo in c.Controls)
            {
                if (hijo is T t && (condicion == null || condicion(t))) return t;
                var encontrado = Buscar(hijo, condicion);
                if (encontrado != null) return encontrado;
            }
            return null;
        }
    }
}
