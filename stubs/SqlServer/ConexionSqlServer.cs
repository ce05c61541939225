// Sustituye a SQL Server (System.Data.SqlClient): conexión, comando y transacción que LINQ to SQL y los buscadores usan, pasando a MariaDB con MySqlConnector.
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerMariaDB
{
    /// <summary>
    /// Conexión con aspecto de SQL Server que entrega todo a una MySqlConnection.
    /// </summary>
    public class ConexionSqlServer : DbConnection
    {
        internal readonly MySqlConnection Interna;

        public ConexionSqlServer(string cadenaConexion)
        {
            Interna = new MySqlConnection(cadenaConexion);
        }

        public override string ConnectionString
        {
            get { return Interna.ConnectionString; }
            set { Interna.ConnectionString = value; }
        }
        public override string Database { get { return Interna.Database; } }
        public override string DataSource { get { return Interna.DataSource; } }
        public override string ServerVersion { get { return Interna.ServerVersion; } }
        public override ConnectionState State { get { return Interna.State; } }
        public override void Open() { Interna.Open(); }
        public override void Close() { Interna.Close(); }
        public override void ChangeDatabase(string databaseName) { Interna.ChangeDatabase(databaseName); }
        public override void EnlistTransaction(System.Transactions.Transaction transaction) { Interna.EnlistTransaction(transaction); }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new TransaccionSqlServer(this, Interna.BeginTransaction(isolationLevel));
        }

        protected override DbCommand CreateDbCommand()
        {
            return new ComandoSqlServer { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Interna.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Transacción que se presenta con la conexión envolvente, como espera LINQ to SQL.
    /// </summary>
    public class TransaccionSqlServer : DbTransaction
    {
        readonly ConexionSqlServer _Conexion;
        internal readonly MySqlTransaction Interna;

        internal TransaccionSqlServer(ConexionSqlServer conexion, MySqlTransaction interna)
        {
            _Conexion = conexion;
            Interna = interna;
        }

        protected override DbConnection DbConnection { get { return Interna.Connection == null ? null : _Conexion; } }
        public override IsolationLevel IsolationLevel { get { return Interna.IsolationLevel; } }
        public override void Commit() { Interna.Commit(); }
        public override void Rollback() { Interna.Rollback(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Interna.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Comando que reescribe el T-SQL (el que emite LINQ to SQL y el de los buscadores) al dialecto de MariaDB.
    /// </summary>
    public class ComandoSqlServer : DbCommand
    {
        readonly MySqlCommand _Interno = new MySqlCommand();
        ConexionSqlServer _Conexion;
        TransaccionSqlServer _Transaccion;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return _Interno.CommandTimeout; } set { _Interno.CommandTimeout = value; } }
        public override CommandType CommandType { get { return _Interno.CommandType; } set { _Interno.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return _Interno.UpdatedRowSource; } set { _Interno.UpdatedRowSource = value; } }

        protected override DbConnection DbConnection
        {
            get { return _Conexion; }
            set
            {
                _Conexion = (ConexionSqlServer)value;
                _Interno.Connection = _Conexion == null ? null : _Conexion.Interna;
            }
        }

        protected override DbTransaction DbTransaction
        {
            get { return _Transaccion; }
            set
            {
                _Transaccion = (TransaccionSqlServer)value;
                _Interno.Transaction = _Transaccion == null ? null : _Transaccion.Interna;
            }
        }

        protected override DbParameterCollection DbParameterCollection { get { return _Interno.Parameters; } }
        protected override DbParameter CreateDbParameter() { return _Interno.CreateParameter(); }
        public override void Cancel() { _Interno.Cancel(); }
        /// <summary>
        /// This does nothing here, whereas SqlCommand.Prepare creates a prepared version of the
        /// command on the server.
        /// </summary>
        public override void Prepare() { }

        public override int ExecuteNonQuery() { Preparar(); return _Interno.ExecuteNonQuery(); }
        public override object ExecuteScalar() { Preparar(); return _Interno.ExecuteScalar(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { Preparar(); return _Interno.ExecuteReader(behavior); }

        void Preparar()
        {
            // Unlike SqlCommand, the server does not receive CommandText as set. It receives the
            // Traducir rewrite, which is redone on every execute, so CommandText itself keeps the
            // T-SQL.
            _Interno.CommandText = Traducir(CommandText);
        }

        static readonly Regex _Identidad = new Regex(@"\s*SELECT\s+CONVERT\s*\(\s*Int\s*,\s*SCOPE_IDENTITY\s*\(\s*\)\s*\)(\s+AS\s+`value`)?", RegexOptions.IgnoreCase);
        static readonly Regex _Top = new Regex(@"\bSELECT\s+TOP\s*\(?\s*(\d+)\s*\)?\s*", RegexOptions.IgnoreCase);

        /// <summary>
        /// [nombre] pasa a `nombre`, SELECT TOP (n) ... a ... LIMIT n y la identidad de SQL Server a LAST_INSERT_ID().
        /// </summary>
        public static string Traducir(string sql)
        {
            if (sql == null) return null;
            var sb = new StringBuilder(sql.Length);
            bool enCadena = false;
            foreach (char c in sql)
            {
                // A quote toggles the in-literal flag, so brackets inside '...' stay as written. A
                // doubled '' toggles twice and leaves the flag as it was.
                if (c == '\'') enCadena = !enCadena;
                sb.Append(!enCadena && (c == '[' || c == ']') ? '`' : c);
            }
            sql = _Identidad.Replace(sb.ToString(), ";SELECT LAST_INSERT_ID()$1");

            // Cada TOP se quita y su LIMIT se pone al final de su SELECT: el cierre de su paréntesis o el final del texto.
            Match m;
            while ((m = _Top.Match(sql)).Success)
            {
                // Example: TOP (1) inside (SELECT TOP (1) `id` FROM `t`) is dropped, and LIMIT 1
                // is put just before the closing parenthesis. Each pass removes one TOP, so the
                // loop ends.
                int fin = m.Index + m.Length, nivel = 0;
                for (; fin < sql.Length; fin++)
                {
                    if (sql[fin] == '(') nivel++;
                    else if (sql[fin] == ')' && nivel-- == 0) break;
                    else if (sql[fin] == ';' && nivel == 0) break;
                }
                string limite = " LIMIT " + m.Groups[1].Value;
                sql = sql.Substring(0, m.Index) + "SELECT " + sql.Substring(m.Index + m.Length, fin - m.Index - m.Length).TrimEnd() + limite + sql.Substring(fin);
            }
            return sql;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _Interno.Dispose();
            base.Dispose(disposing);
        }
    }
}
