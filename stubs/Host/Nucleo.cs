// Stand-in for the host PGNucleo's module model (PGModulo, PGApartado, PGVistaInforme, PGAccionApartado, PGTipoIcono,
// PGIFormulario*), its entity base PGEntidadBD with its exceptions, PGLog, PGUtilidades and TiposAsistencia.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BD;
using PGNucleo.Clases.Areas.PGBuscador;

namespace PGNucleo
{
    /// <summary>
    /// Módulo que el contenedor carga: sus apartados, vistas de informe y (por reflexión) sus acciones.
    /// </summary>
    public abstract class PGModulo
    {
        public abstract int ID { get; }
        public abstract string NombreFicheroManual { get; }
        public abstract string Nombre { get; }
        public abstract string Descripcion { get; }
        public abstract Image Imagen { get; }
        public abstract int Posicion { get; }
        public abstract int IDSeccion { get; }
        public abstract bool RequiereLicencia { get; }
        protected abstract List<PGApartado> ListaApartados { get; }
        protected abstract List<PGVistaInforme> ListaVistasInforme { get; }

        public List<PGApartado> Apartados { get { return ListaApartados.OrderBy(a => a.Posicion).ToList(); } }
        public List<PGVistaInforme> VistasInforme { get { return ListaVistasInforme; } }

        /// <summary>
        /// Las acciones del ensamblado del módulo.
        /// </summary>
        public List<PGAccionApartado> Acciones
        {
            get
            {
                return GetType().Assembly.GetTypes()
                    .Where(t => t.IsSubclassOf(typeof(PGAccionApartado)) && !t.IsAbstract)
                    .Select(t => (PGAccionApartado)Activator.CreateInstance(t))
                    .OrderBy(a => a.IDApartado).ThenBy(a => a.Posicion).ToList();
            }
        }
    }

    public class PGApartado
    {
        public int ID { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public Image Imagen { get; set; }
        public Type ClaseFormulario { get; set; }
        public int Posicion { get; set; }
    }

    public class PGVistaInforme
    {
        public int ID { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public PGConfigBuscador ConfigBuscador { get; set; }
    }

    /// <summary>
    /// Acción que un módulo añade a un apartado (IDApartado); se ejecuta con el id de la entidad del apartado.
    /// </summary>
    public abstract class PGAccionApartado
    {
        public abstract int IDApartado { get; }
        public abstract int Posicion { get; }
        public abstract string Grupo { get; }
        public abstract string Nombre { get; }
        public abstract string Descripcion { get; }
        public abstract Image Imagen { get; }
        public abstract bool RequiereIDEntidad { get; }
        public abstract bool ModificaDatos { get; }
        public abstract void EjecutarAccion(int? idEntidad, PGVentanaCliente ventana);

        public PGFContenedorCliente.PGFContenedorCliente ContenedorCliente { get { return PGFContenedorCliente.PGFContenedorCliente.IContenedorCliente; } }
        public Size TamañoImagenPorDefecto { get { return new Size(32, 32); } }
    }

    public enum PGTipoIcono { Ninguno, Mas, Add, AñadirInferiorDerecha, AbrirInferiorDerecha, Informe, InformacionAmpliada, Enlace, Sync }

    /// <summary>
    /// Formulario que maneja la barra de herramientas del contenedor.
    /// </summary>
    public interface PGIFormulario
    {
        bool PermitirMultiplesInstancias { get; }
        bool BotonNuevoActivo { get; }
        bool BotonBuscarActivo { get; }
        bool BotonGuardarActivo { get; }
        bool BotonEliminarActivo { get; }
        bool BotonActualizarActivo { get; }
        bool BotonImprimirActivo { get; }
        bool BotonDeshacerActivo { get; }
        void OnBotonNuevo();
        void OnBotonBuscar();
        void OnBotonGuardar();
        void OnBotonEliminar();
        void OnBotonActualizar();
        void OnBotonImprimir();
        void OnBotonDeshacer();
    }

    /// <summary>
    /// Formulario de una entidad (PGVentanaEntidad): pasa datos entre la entidad y sus controles.
    /// </summary>
    public interface PGIFormularioEntidad
    {
        Type ClaseEntidad { get; }
        void EscribirDatosEnControles();
        void LeerDatosDeControles();
        bool ValidarControles();
    }

    /// <summary>
    /// Entidad de la base de datos con su propio contexto DC.
    /// </summary>
    public abstract class PGEntidadBD : IDisposable
    {
        public BDDataContext DC { get; } = new BDDataContext();

        public abstract int? ID { get; }
        public abstract PGConfigBuscador ConfiguracionBuscador { get; }
        public abstract string NombreTipo { get; }
        public abstract string NombreElemento { get; }
        public abstract void CargarBD(int id);
        public virtual void NuevoBD() { throw new NotSupportedException(); }
        public virtual void GuardarBD() { throw new NotSupportedException(); }
        public virtual void Validar() { }
        public virtual bool Eliminar(int id) { throw new NotSupportedException(); }

        public void Cargar(int id) { CargarBD(id); }
        public void Nuevo() { NuevoBD(); }
        public void Guardar()
        {
            Validar();
            GuardarBD();
        }

        public void Dispose() { DC.Dispose(); }
    }

    public class PGExcepcion_ElementoNoEncontrado : Exception
    {
        public PGExcepcion_ElementoNoEncontrado() : base("El elemento no existe.") { }
    }

    public class PGExcepcion_EliminarElemento : Exception
    {
        public PGExcepcion_EliminarElemento(string mensaje) : base(mensaje) { }
    }

    /// <summary>
    /// Registro a la salida de errores.
    /// </summary>
    public static class PGLog
    {
        public static void Log(string mensaje) { Console.Error.WriteLine(DateTime.Now.ToString("s") + " " + mensaje); }
        public static void LogError(string mensaje, Exception ex) { Log("ERROR " + mensaje + ": " + ex); }
    }

    public static class PGUtilidades
    {
        /// <summary>
        /// Copia de la imagen escalada al tamaño pedido (null si no hay imagen).
        /// </summary>
        public static Bitmap GenerarBitmapDeImagen(Image imagen, Size tamaño)
        {
            if (imagen == null) return null;
            Bitmap b = new Bitmap(tamaño.Width, tamaño.Height);
            using (Graphics g = Graphics.FromImage(b))
                g.DrawImage(imagen, 0, 0, tamaño.Width, tamaño.Height);
            return b;
        }

        /// <summary>
        /// Parte el texto en líneas de como mucho 'ancho' caracteres, cortando por palabras.
        /// </summary>
        public static string CrearParrafo(string texto, int ancho)
        {
            var lineas = new List<string>();
            string linea = "";
            foreach (string palabra in (texto ?? "").Split(' '))
            {
                if (linea.Length > 0 && linea.Length + 1 + palabra.Length > ancho)
                {
                    lineas.Add(linea);
                    linea = palabra;
                }
                else
                    linea = linea.Length == 0 ? palabra : linea + " " + palabra;
            }
            lineas.Add(linea);
            return string.Join("\n", lineas);
        }
    }
}

namespace PGNucleo.Enumerados
{
    /// <summary>
    /// Tipos de asistencia, sobre los de BD: por turnos y los de rango horario (horas, medias horas, cuartos de hora).
    /// </summary>
    public enum TiposAsistencia
    {
        TurnosPar = (int)PLA_TipoAsistencia.EnumTipoSistema.Turnos,
        PersonalizadoPar = (int)PLA_TipoAsistencia.EnumTipoSistema.Hora,
        Personalzado = (int)PLA_TipoAsistencia.EnumTipoSistema.MediaHora,
        DOtorgados = (int)PLA_TipoAsistencia.EnumTipoSistema.CuartoHora
    }
}
