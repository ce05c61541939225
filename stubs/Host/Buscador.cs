// Stands in for the host's search engine: search configurations, their search fields and the SQL they run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace PGNucleo.Clases.Areas.PGBuscador
{
    /// <summary>
    /// Configuración de una búsqueda: campos de búsqueda, campos del resultado y modos de visualización.
    /// </summary>
    public abstract class PGConfigBuscador
    {
        public string Titulo { get; set; }
        public string Descripcion { get; set; }
        public string CampoID { get; set; }
        public string CampoOrden { get; set; }
        public bool BusquedaGlobalVisible { get; set; }
        public bool BusquedaPorCamposActiva { get; set; }
        public List<PGCampoBusqueda> CamposBusqueda { get; } = new List<PGCampoBusqueda>();
        public List<PGCampoResultado> CamposResultado { get; } = new List<PGCampoResultado>();
        public List<PGModoVisualizacionBuscador> ModosVisualizacion { get; } = new List<PGModoVisualizacionBuscador>();

        /// <summary>
        /// Ejecuta la búsqueda con los valores actuales de los campos de búsqueda.
        /// </summary>
        public abstract DataTable Buscar();
    }

    /// <summary>
    /// Búsqueda sobre una vista o una SELECT, que se envuelve como tabla derivada para aplicar los filtros y el orden.
    /// </summary>
    public class PGConfigBuscadorSQL : PGConfigBuscador
    {
        private string _Origen;     // Nombre de la vista o SELECT

        public PGConfigBuscadorSQL(string vistaOSelect)
        {
            _Origen = vistaOSelect;
        }

        public override DataTable Buscar()
        {
            using (DbConnection conexion = BD.BDDataContext.CrearConexion())
            using (DbCommand cmd = conexion.CreateCommand())
            {
                // A view name has no blanks; anything else is SQL, kept as given inside the derived table.
                string sql = "SELECT * FROM " + (_Origen.Any(char.IsWhiteSpace) ? "(" + _Origen + ")" : "[" + _Origen + "]") + " AS t";
                List<string> filtros = CamposBusqueda.Select(c => c.CrearFiltro(cmd)).Where(f => f != null).ToList();
                if (filtros.Count > 0) sql += " WHERE " + string.Join(" AND ", filtros);
                if (!string.IsNullOrEmpty(CampoOrden)) sql += " ORDER BY [" + CampoOrden + "]";
                cmd.CommandText = sql;
                conexion.Open();

                // The table is filled by hand, with the reader's names and types and no constraints.
                DataTable tabla = new DataTable();
                using (DbDataReader lector = cmd.ExecuteReader())
                {
                    for (int i = 0; i < lector.FieldCount; i++) tabla.Columns.Add(lector.GetName(i), lector.GetFieldType(i));
                    object[] valores = new object[lector.FieldCount];
                    while (lector.Read())
                    {
                        lector.GetValues(valores);
                        tabla.Rows.Add(valores);
                    }
                }
                return tabla;
            }
        }
    }

    /// <summary>
    /// Columna del resultado: nombre, título y si se muestra.
    /// </summary>
    public class PGCampoResultado
    {
        public string Campo { get; set; }
        public string Titulo { get; set; }
        public bool Visible { get; set; }

        public PGCampoResultado(string campo, string titulo, bool visible = true)
        {
            Campo = campo;
            Titulo = titulo;
            Visible = visible;
        }
    }

    /// <summary>
    /// Campo de búsqueda. Un campo sin valor no filtra.
    /// </summary>
    public abstract class PGCampoBusqueda
    {
        public enum TipoOperadorCampoBusqueda { Igual }

        public string Campo { get; set; }
        public string Titulo { get; set; }
        public string TextoAyuda { get; set; }
        public object Valor { get; set; }
        public bool Obligatorio { get; set; }
        public bool PermitirMultiplesValores { get; set; }

        public static PGCampoBusqueda InsertarDescripcion(PGCampoBusqueda campo, string descripcion)
        {
            campo.TextoAyuda = descripcion;
            return campo;
        }

        /// <summary>
        /// Condición SQL del campo con sus valores como parámetros de cmd, o null si no filtra.
        /// </summary>
        internal abstract string CrearFiltro(DbCommand cmd);

        /// <summary>
        /// Campo del GestorClase que muestra este campo de búsqueda.
        /// </summary>
        internal abstract GestorClase.Campo CrearCampo();

        protected T Preparar<T>(T campo) where T : GestorClase.Campo
        {
            campo.Etiqueta = Titulo;
            campo.Nombre = Campo;
            campo.TextoAyuda = TextoAyuda;
            campo.Obligatorio = Obligatorio;
            return campo;
        }

        protected static string Columna(string campo)
        {
            return "[" + campo + "]";
        }

        protected static string Parametro(DbCommand cmd, object valor)
        {
            DbParameter p = cmd.CreateParameter();
            p.ParameterName = "@p" + cmd.Parameters.Count;
            p.Value = valor;
            cmd.Parameters.Add(p);
            return p.ParameterName;
        }
    }

    /// <summary>
    /// Texto: filas cuyo campo contiene el texto dado.
    /// </summary>
    public class PGCampoBusqueda_Cadena : PGCampoBusqueda
    {
        public PGCampoBusqueda_Cadena(string campo, string titulo)
        {
            Campo = campo;
            Titulo = titulo;
        }

        internal override string CrearFiltro(DbCommand cmd)
        {
            string texto = Convert.ToString(Valor);
            if (texto == "") return null;
            return Columna(Campo) + " LIKE " + Parametro(cmd, "%" + texto + "%");
        }

        internal override GestorClase.Campo CrearCampo()
        {
            return Preparar(new GestorClase.CampoTexto());
        }
    }

    /// <summary>
    /// Lista de las filas de una tabla de BD: igualdad con el valor elegido, o IN con los elegidos si admite varios.
    /// </summary>
    public class PGCampoBusqueda_ComboBox : PGCampoBusqueda
    {
        private Type _Tabla;
        private string _CampoValor;
        private string _CampoTexto;

        /// <param name="valorInicial">Valor elegido al empezar; -1 ninguno.</param>
        /// <param name="operador">Igual, el único operador de las listas.</param>
        public PGCampoBusqueda_ComboBox(string campo, string titulo, int valorInicial, TipoOperadorCampoBusqueda operador, Type tabla, string campoValor, string campoTexto)
        {
            Campo = campo;
            Titulo = titulo;
            if (valorInicial != -1) Valor = valorInicial;
            _Tabla = tabla;
            _CampoValor = campoValor;
            _CampoTexto = campoTexto;
        }

        internal override string CrearFiltro(DbCommand cmd)
        {
            if (Valor is IEnumerable valores && !(Valor is string))
            {
                List<string> parametros = valores.Cast<object>().Select(v => Parametro(cmd, v)).ToList();
                if (parametros.Count == 0) return null;
                return Columna(Campo) + " IN (" + string.Join(", ", parametros) + ")";
            }
            if (Valor == null) return null;
            return Columna(Campo) + " = " + Parametro(cmd, Valor);
        }

        internal override GestorClase.Campo CrearCampo()
        {
            IList lista = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(_Tabla));
            using (BD.BDDataContext bd = new BD.BDDataContext())
            {
                foreach (object fila in bd.GetTable(_Tabla)) lista.Add(fila);
            }
            // An obligatory single choice starts on the first row, as a bound combo does.
            if (Obligatorio && !PermitirMultiplesValores && Valor == null && lista.Count > 0)
                Valor = _Tabla.GetProperty(_CampoValor).GetValue(lista[0]);

            if (PermitirMultiplesValores)
                return Preparar(new GestorClase.CampoComboCheck(Titulo, Campo, TextoAyuda, lista, _CampoTexto, _CampoValor, false));
            return Preparar(new GestorClase.CampoCombo(Titulo, Campo, TextoAyuda, lista, _CampoTexto, _CampoValor, false));
        }
    }

    /// <summary>
    /// Fecha: el valor representa un periodo según su Formato. Sin CampoFechaFin, filas cuyo campo cae en el periodo;
    /// con CampoFechaFin, filas cuyo rango [Campo, CampoFechaFin] (fin nulo: abierto) corta el periodo.
    /// </summary>
    public class PGCampoBusqueda_Fecha : PGCampoBusqueda
    {
        public string CampoFechaFin { get; set; }
        public PGFormatoFecha Formato { get; set; } = PGFormatoFecha.FechaCorta;

        /// <summary>
        /// Periodo [desde, hasta) que representa el valor. Sale del planning, cuya fecha de búsqueda muestra un intervalo
        /// de su modo de asistencia: AnoMes un año (modo mes), FechaLarga un mes (modos día y turnos), FechaLargaHora un
        /// día (modos por horas); Mes, el formato inicial del campo, su mes. Cualquier otro formato, el propio día.
        /// </summary>
        private static void Periodo(PGFormatoFecha formato, DateTime fecha, out DateTime desde, out DateTime hasta)
        {
            switch (formato)
            {
                case PGFormatoFecha.AnoMes:
                    desde = new DateTime(fecha.Year, 1, 1);
                    hasta = desde.AddYears(1);
                    break;
                case PGFormatoFecha.Mes:
                case PGFormatoFecha.FechaLarga:
                    desde = new DateTime(fecha.Year, fecha.Month, 1);
                    hasta = desde.AddMonths(1);
                    break;
                default:
                    desde = fecha.Date;
                    hasta = desde.AddDays(1);
                    break;
            }
        }

        internal override string CrearFiltro(DbCommand cmd)
        {
            if (Valor == null) return null;
            Periodo(Formato, (DateTime)Valor, out DateTime desde, out DateTime hasta);
            string filtro = Columna(Campo) + " < " + Parametro(cmd, hasta);
            if (string.IsNullOrEmpty(CampoFechaFin)) return filtro + " AND " + Columna(Campo) + " >= " + Parametro(cmd, desde);
            return filtro + " AND (" + Columna(CampoFechaFin) + " IS NULL OR " + Columna(CampoFechaFin) + " >= " + Parametro(cmd, desde) + ")";
        }

        internal override GestorClase.Campo CrearCampo()
        {
            GestorClase.CampoFecha campo = Preparar(new GestorClase.CampoFecha());
            campo.FormatoDateTime = Formato;
            // An optional date can be left empty by unticking its box.
            ((System.Windows.Forms.DateTimePicker)campo.ControlValor).ShowCheckBox = !Obligatorio;
            return campo;
        }
    }
}
