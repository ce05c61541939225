// Stands in for the host's value types (PGNucleo): PGFormatoFecha, PGRangoFecha, ParCombo, PGTextoCompuesto.
using System;
using System.Collections.Generic;

namespace PGNucleo
{
    /// <summary>
    /// Formato con que un campo muestra y edita una fecha (ver GestorClase.CadenaFormato).
    /// </summary>
    public enum PGFormatoFecha { FechaCorta, FechaLarga, FechaLargaHora, FechaLargaHoraMinuto, Hora, HoraMinutos, dtpHora, Mes, AnoMes }

    /// <summary>
    /// Intervalo de fechas; un extremo nulo queda abierto.
    /// </summary>
    public class PGRangoFecha
    {
        public PGRangoFecha(DateTime? desde, DateTime? hasta)
        {
            Desde = desde;
            Hasta = hasta;
        }

        public DateTime? Desde { get; set; }
        public DateTime? Hasta { get; set; }

        /// <summary>
        /// Cierto si la fecha cae dentro del intervalo, extremos incluidos.
        /// </summary>
        public bool IntersectaCon(DateTime fecha)
        {
            return (Desde == null || Desde.Value <= fecha) && (Hasta == null || fecha <= Hasta.Value);
        }
    }

    /// <summary>
    /// Elemento de combo: texto que se muestra y valor que representa.
    /// </summary>
    public class ParCombo
    {
        public ParCombo(string texto, object valor)
        {
            Texto = texto;
            Valor = valor;
        }

        public string Texto { get; set; }
        public object Valor { get; set; }

        public override string ToString() { return Texto; }
    }

    /// <summary>
    /// Texto de varias líneas para una celda: título, descripción y apartados "nombre: valor".
    /// </summary>
    public class PGTextoCompuesto
    {
        public PGTextoCompuesto() { }

        public PGTextoCompuesto(string titulo, string descripcion)
        {
            Titulo = titulo;
            Descripcion = descripcion;
        }

        public string Titulo { get; set; }
        public string Descripcion { get; set; }
        public List<string> Apartados { get; } = new List<string>();

        public void AñadirApartado(string grupo, string nombre, object valor)
        {
            Apartados.Add(nombre + ": " + valor);
        }

        public override string ToString()
        {
            var lineas = new List<string> { Titulo };
            if (!string.IsNullOrEmpty(Descripcion)) lineas.Add(Descripcion);
            lineas.AddRange(Apartados);
            return string.Join(Environment.NewLine, lineas);
        }
    }
}
