/*
 * Maps persons, clients, stored images and calendars to their tables for LINQ to SQL, with each
 * column's storage field and SQL type declared in attributes. A client has no key of its own. It
 * takes its persona's ID, which the PAC_Persona setter copies whenever Enlace.Poner returns true.
 * Its EntitySet of assignments points each added assignment back at it. An image is stored as PNG
 * bytes together with a 32x32 PNG icon made when it is written, and is decoded again on read. A
 * calendar day refers to its calendar only through the plain IDCalendario column.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace BD
{
    /// <summary>
    /// Persona (de ella cuelga el cliente, con el mismo ID).
    /// </summary>
    [Table(Name = "PAC_Persona")]
    public partial class PAC_Persona
    {
        int _ID;
        string _Nombre, _Apellido1, _Apellido2;

        /// <summary>
        /// The database fills ID on insert and AutoSync copies it back after submitting, so a new
        /// persona reads 0 until then.
        /// </summary>
        [Column(Storage = "_ID", DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int ID { get { return _ID; } set { _ID = value; } }

        [Column(Storage = "_Nombre", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Nombre { get { return _Nombre; } set { _Nombre = value; } }

        [Column(Storage = "_Apellido1", DbType = "NVarChar(100)")]
        public string Apellido1 { get { return _Apellido1; } set { _Apellido1 = value; } }

        [Column(Storage = "_Apellido2", DbType = "NVarChar(100)")]
        public string Apellido2 { get { return _Apellido2; } set { _Apellido2 = value; } }

        /// <summary>
        /// Nombre y apellidos separados por un espacio, saltando los vacíos (como Cliente en VPLA_AsignacionPlaza).
        /// </summary>
        public string NombreCompleto
        {
            // Only null and empty parts are dropped, so whitespace-only ones stay. For example
            // "Ana", null, "Ruiz" gives "Ana Ruiz", and three empty parts give an empty string.
            get { return string.Join(" ", new[] { Nombre, Apellido1, Apellido2 }.Where(s => !string.IsNullOrEmpty(s))); }
        }
    }

    /// <summary>
    /// Cliente: su ID es el de su persona.
    /// </summary>
    [Table(Name = "CLI_Cliente")]
    public partial class CLI_Cliente
    {
        int _ID;
        EntityRef<PAC_Persona> _PAC_Persona;
        readonly EntitySet<PLA_AsignacionPlaza> _PLA_AsignacionPlazas;

        public CLI_Cliente()
        {
            // Adding an assignment to this set points its CLI_Cliente at this client, and removing
            // it clears that reference, so both sides stay in step.
            _PLA_AsignacionPlazas = new EntitySet<PLA_AsignacionPlaza>(x => x.CLI_Cliente = this, x => x.CLI_Cliente = null);
        }

        /// <summary>
        /// Not database-generated: the key is the persona's ID, written by the PAC_Persona setter
        /// or set directly.
        /// </summary>
        [Column(Storage = "_ID", DbType = "Int NOT NULL", IsPrimaryKey = true)]
        public int ID { get { return _ID; } set { Enlace.Clave(ref _ID, value, _PAC_Persona.HasLoadedOrAssignedValue); } }

        [Association(Storage = "_PAC_Persona", ThisKey = "ID", OtherKey = "ID", IsForeignKey = true)]
        public PAC_Persona PAC_Persona
        {
            get { return _PAC_Persona.Entity; }
            // The ID is read from the persona at the moment it is linked, and a null persona
            // resets the key to 0.
            set { if (Enlace.Poner(this, ref _PAC_Persona, value, null)) _ID = value == null ? 0 : value.ID; }
        }

        [Association(Storage = "_PLA_AsignacionPlazas", ThisKey = "ID", OtherKey = "IDCliente")]
        public EntitySet<PLA_AsignacionPlaza> PLA_AsignacionPlazas { get { return _PLA_AsignacionPlazas; } set { _PLA_AsignacionPlazas.Assign(value); } }
    }

    /// <summary>
    /// Imagen guardada en la base de datos, con su icono de 32x32.
    /// </summary>
    [Table(Name = "PAC_Imagen")]
    public partial class PAC_Imagen
    {
        int _ID;
        string _Nombre;
        byte[] _Imagen, _Icono32;

        [Column(Storage = "_ID", DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int ID { get { return _ID; } set { _ID = value; } }

        [Column(Storage = "_Nombre", DbType = "NVarChar(255)")]
        public string Nombre { get { return _Nombre; } set { _Nombre = value; } }

        /// <summary>
        /// With UpdateCheck.Never these large binary columns are left out of the
        /// optimistic-concurrency comparison made on update.
        /// </summary>
        [Column(Storage = "_Imagen", DbType = "VarBinary(MAX)", UpdateCheck = UpdateCheck.Never)]
        public byte[] Imagen { get { return _Imagen; } set { _Imagen = value; } }

        [Column(Storage = "_Icono32", DbType = "VarBinary(MAX)", UpdateCheck = UpdateCheck.Never)]
        public byte[] Icono32 { get { return _Icono32; } set { _Icono32 = value; } }

        /// <summary>
        /// Guarda la imagen (PNG) y su icono de 32x32 con el nombre dado; una imagen nula las vacía.
        /// </summary>
        public void EscribirImagen(Image imagen, string nombre)
        {
            Nombre = nombre;
            Imagen = imagen == null ? null : Png(imagen);
            if (imagen == null) Icono32 = null;
            else using (var icono = new Bitmap(imagen, 32, 32)) Icono32 = Png(icono);
        }

        /// <summary>
        /// La imagen guardada, o null.
        /// </summary>
        public Image LeerImagen()
        {
            // The MemoryStream stays open because an Image built with FromStream needs its stream
            // for its whole life. Each call decodes a new Image for the caller to dispose.
            return Imagen == null ? null : Image.FromStream(new MemoryStream(Imagen));
        }

        static byte[] Png(Image imagen)
        {
            using (var ms = new MemoryStream())
            {
                // The bytes are PNG whatever the source format. ToArray returns a copy trimmed to
                // the written length.
                imagen.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Marca la imagen para borrar.
        /// </summary>
        public void EliminarDeBD(BDDataContext DC)
        {
            Enlace.Borrar(DC, this);
        }
    }

    /// <summary>
    /// Calendario: los días que incluye están en PAC_DiaCalendario.
    /// </summary>
    [Table(Name = "PAC_Calendario")]
    public partial class PAC_Calendario
    {
        int _ID;
        string _Nombre;

        [Column(Storage = "_ID", DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int ID { get { return _ID; } set { _ID = value; } }

        [Column(Storage = "_Nombre", DbType = "NVarChar(100) NOT NULL", CanBeNull = false)]
        public string Nombre { get { return _Nombre; } set { _Nombre = value; } }
    }

    /// <summary>
    /// Día incluido en un calendario.
    /// </summary>
    [Table(Name = "PAC_DiaCalendario")]
    public partial class PAC_DiaCalendario
    {
        /// <summary>
        /// No association is mapped for IDCalendario, so a day links to its calendar by value only.
        /// </summary>
        int _ID, _IDCalendario;
        DateTime _Fecha;

        [Column(Storage = "_ID", DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int ID { get { return _ID; } set { _ID = value; } }

        [Column(Storage = "_IDCalendario", DbType = "Int NOT NULL")]
        public int IDCalendario { get { return _IDCalendario; } set { _IDCalendario = value; } }

        /// <summary>
        /// The SQL Date type keeps only the day, so any time of day in Fecha is not stored.
        /// </summary>
        [Column(Storage = "_Fecha", DbType = "Date NOT NULL")]
        public DateTime Fecha { get { return _Fecha; } set { _Fecha = value; } }
    }
}
