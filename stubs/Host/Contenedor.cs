// Stand-in for the host's main window PGFContenedorCliente: lists each module's screens, report views and actions,
// opens screens in tabs with a toolbar driven by the active screen's PGIFormulario, and serves the module's calls
// (entity windows and searches, composed icons, the session, server events). An unlicensed module is listed but
// nothing of it opens from the list; AbrirApartado, MostrarVistaInforme and EjecutarAccion open directly.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PGNucleo.Clases.Areas.PGBuscador;

namespace PGNucleo.PGFContenedorCliente
{
    public class PGFContenedorCliente : Form
    {
        /// <summary>
        /// El contenedor abierto (el último creado).
        /// </summary>
        public static PGFContenedorCliente IContenedorCliente { get; private set; }

        // La ficha de clientes, apartado del propio núcleo al que los módulos añaden acciones.
        const int ApartadoClientes = (int)BD.TiposApartado.PLA_Servicio;

        private readonly List<PGModulo> _Modulos;
        private readonly TreeView _Arbol = new TreeView { Name = "Arbol", Dock = DockStyle.Fill, ShowNodeToolTips = true, HideSelection = false };
        private readonly Label _Descripcion = new Label { Dock = DockStyle.Bottom, Height = 70 };
        private readonly TabControl _Pestanas = new TabControl { Name = "Pestanas", Dock = DockStyle.Fill };
        private readonly ToolStrip _Barra = new ToolStrip { Name = "Barra" };
        private readonly List<Tuple<ToolStripButton, Func<PGIFormulario, bool>>> _Botones = new List<Tuple<ToolStripButton, Func<PGIFormulario, bool>>>();

        public PGSesion Sesion { get; private set; }

        public PGFContenedorCliente(params PGModulo[] modulos)
        {
            IContenedorCliente = this;
            _Modulos = modulos.OrderBy(m => m.Posicion).ToList();
            Sesion = new PGSesion { Apartados = _Modulos.SelectMany(m => m.Apartados).ToList() };
            Text = "PGNucleo";
            Size = new Size(1100, 750);

            Boton("Nuevo", f => f.BotonNuevoActivo, f => f.OnBotonNuevo());
            Boton("Buscar", f => f.BotonBuscarActivo, f => f.OnBotonBuscar());
            Boton("Guardar", f => f.BotonGuardarActivo, f => f.OnBotonGuardar());
            Boton("Eliminar", f => f.BotonEliminarActivo, f => f.OnBotonEliminar());
            Boton("Actualizar", f => f.BotonActualizarActivo, f => f.OnBotonActualizar());
            Boton("Imprimir", f => f.BotonImprimirActivo, f => f.OnBotonImprimir());
            Boton("Deshacer", f => f.BotonDeshacerActivo, f => f.OnBotonDeshacer());
            ToolStripButton cerrar = new ToolStripButton("Cerrar") { Name = "Cerrar" };
            cerrar.Click += (s, e) => CerrarVentanaActiva();
            _Barra.Items.Add(cerrar);

            _Arbol.ImageList = new ImageList { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit };
            _Arbol.ImageList.Images.Add(new Bitmap(16, 16));
            foreach (PGModulo modulo in _Modulos)
                _Arbol.Nodes.Add(NodoModulo(modulo));
            _Arbol.ExpandAll();
            _Arbol.AfterSelect += (s, e) => _Descripcion.Text = e.Node.Text + "\n" + e.Node.ToolTipText;
            _Arbol.NodeMouseDoubleClick += (s, e) =>
            {
                if (e.Node.Tag == null || e.Node.Tag is PGModulo) return;
                TreeNode raiz = e.Node;
                while (raiz.Parent != null) raiz = raiz.Parent;
                AbrirDesdeLista((PGModulo)raiz.Tag, e.Node.Tag);
            };
            _Pestanas.SelectedIndexChanged += (s, e) => ActualizarBarraHerramientas();

            Panel lista = new Panel { Dock = DockStyle.Left, Width = 360 };
            lista.Controls.Add(_Arbol);
            lista.Controls.Add(_Descripcion);
            Controls.Add(_Pestanas);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(lista);
            Controls.Add(_Barra);
            ActualizarBarraHerramientas();
        }

        void Boton(string texto, Func<PGIFormulario, bool> activo, Action<PGIFormulario> pulsar)
        {
            ToolStripButton boton = new ToolStripButton(texto) { Name = texto };
            boton.Click += (s, e) =>
            {
                PGIFormulario formulario = VentanaActiva as PGIFormulario;
                if (formulario == null) return;
                pulsar(formulario);
                ActualizarBarraHerramientas();
            };
            _Barra.Items.Add(boton);
            _Botones.Add(Tuple.Create(boton, activo));
        }

        TreeNode Nodo(string texto, string descripcion, Image imagen, object tag)
        {
            TreeNode nodo = new TreeNode(texto) { ToolTipText = descripcion, Tag = tag };
            if (imagen != null)
            {
                _Arbol.ImageList.Images.Add(imagen);
                nodo.ImageIndex = nodo.SelectedImageIndex = _Arbol.ImageList.Images.Count - 1;
            }
            return nodo;
        }

        TreeNode NodoModulo(PGModulo modulo)
        {
            TreeNode nodo = Nodo(modulo.Nombre + (ModuloDisponible(modulo) ? "" : " (sin licencia)"),
                modulo.Descripcion + "\nManual: " + modulo.NombreFicheroManual, modulo.Imagen, modulo);
            TreeNode grupo = nodo.Nodes.Add("Apartados");
            foreach (PGApartado apartado in modulo.Apartados)
                grupo.Nodes.Add(Nodo(apartado.Nombre, apartado.Descripcion, apartado.Imagen, apartado));
            grupo = nodo.Nodes.Add("Vistas de informe");
            foreach (PGVistaInforme vista in modulo.VistasInforme)
                grupo.Nodes.Add(Nodo(vista.Nombre, vista.Descripcion, null, vista));
            foreach (IGrouping<int, PGAccionApartado> acciones in modulo.Acciones.GroupBy(a => a.IDApartado))
            {
                grupo = nodo.Nodes.Add("Acciones de " + NombreApartado(acciones.Key));
                foreach (PGAccionApartado accion in acciones)
                    grupo.Nodes.Add(Nodo(accion.Grupo + ": " + accion.Nombre, accion.Descripcion, accion.Imagen, accion));
            }
            return nodo;
        }

        string NombreApartado(int id)
        {
            if (id == ApartadoClientes) return "Clientes";
            PGApartado apartado = Sesion.Apartados.FirstOrDefault(a => a.ID == id);
            return apartado == null ? id.ToString() : apartado.Nombre;
        }

        public bool ModuloDisponible(PGModulo modulo)
        {
            return !modulo.RequiereLicencia || PGLicencia.DeBD(false, false).ModuloLicenciado(modulo);
        }

        /// <summary>
        /// Lo que hace la lista al abrir un elemento: un módulo sin licencia no abre nada.
        /// </summary>
        public void AbrirDesdeLista(PGModulo modulo, object elemento)
        {
            if (!ModuloDisponible(modulo))
            {
                PGMessageBox.Avisar("El módulo \"" + modulo.Nombre + "\" requiere licencia y no está licenciado.", Text);
                return;
            }
            if (elemento is PGApartado) AbrirApartado((PGApartado)elemento);
            else if (elemento is PGVistaInforme) MostrarVistaInforme((PGVistaInforme)elemento);
            else if (elemento is PGAccionApartado) EjecutarAccion((PGAccionApartado)elemento, null);
        }

        public Form VentanaActiva { get { return _Pestanas.SelectedTab == null ? null : _Pestanas.SelectedTab.Controls.OfType<Form>().FirstOrDefault(); } }

        public Form AbrirApartado(int id) { return AbrirApartado(Sesion.Apartados.First(a => a.ID == id)); }

        /// <summary>
        /// Abre la ventana del apartado en una pestaña (o vuelve a la abierta si no admite varias).
        /// </summary>
        public Form AbrirApartado(PGApartado apartado)
        {
            foreach (TabPage abierta in _Pestanas.TabPages)
            {
                PGIFormulario formulario = abierta.Controls[0] as PGIFormulario;
                if (abierta.Controls[0].GetType() == apartado.ClaseFormulario && formulario != null && !formulario.PermitirMultiplesInstancias)
                {
                    _Pestanas.SelectedTab = abierta;
                    return (Form)abierta.Controls[0];
                }
            }
            Form ventana = (Form)Activator.CreateInstance(apartado.ClaseFormulario);
            // La barra pregunta a la ventana de entidad por su entidad en cuanto se muestra la pestaña.
            (ventana as PGVentanaEntidad)?.AbrirEntidad(null);
            MostrarEnPestana(ventana, apartado.Nombre);
            return ventana;
        }

        void MostrarEnPestana(Form ventana, string titulo)
        {
            ventana.TopLevel = false;
            ventana.FormBorderStyle = FormBorderStyle.None;
            ventana.Dock = DockStyle.Fill;
            TabPage pestana = new TabPage(titulo);
            pestana.Controls.Add(ventana);
            _Pestanas.TabPages.Add(pestana);
            ventana.Show();
            _Pestanas.SelectedTab = pestana;
            ActualizarBarraHerramientas();
        }

        public void CerrarVentanaActiva()
        {
            TabPage pestana = _Pestanas.SelectedTab;
            if (pestana == null) return;
            _Pestanas.TabPages.Remove(pestana);
            pestana.Dispose();
            ActualizarBarraHerramientas();
        }

        /// <summary>
        /// Muestra la vista en el visor de informes, modal como los informes de las acciones.
        /// </summary>
        public void MostrarVistaInforme(PGVistaInforme vista)
        {
            using (PGVisorInformes visor = new PGVisorInformes())
            {
                visor.MostrarBuscador = true;
                visor.PermitirCambiarDeInforme = false;
                visor.Titulo = vista.Nombre;
                visor.Descripcion = vista.Descripcion;
                visor.CargarInforme(vista.ConfigBuscador);
                visor.ShowDialog(this);
            }
        }

        /// <summary>
        /// Ejecuta la acción; si necesita entidad y no se da, se busca con el buscador de la entidad de su apartado.
        /// </summary>
        public void EjecutarAccion(PGAccionApartado accion, int? idEntidad)
        {
            if (accion.RequiereIDEntidad && idEntidad == null)
            {
                idEntidad = BuscarEntidadModal(ClaseEntidadDeApartado(accion.IDApartado));
                if (idEntidad == null) return;
            }
            accion.EjecutarAccion(idEntidad, VentanaActiva as PGVentanaCliente);
        }

        /// <summary>
        /// La entidad de un apartado: la ClaseEntidad de su ventana, o el cliente en la ficha de clientes del núcleo.
        /// </summary>
        public Type ClaseEntidadDeApartado(int idApartado)
        {
            if (idApartado == ApartadoClientes) return typeof(Modulo_GestionClientes.Entidad_Cliente);
            PGApartado apartado = Sesion.Apartados.First(a => a.ID == idApartado);
            PGVentana.InicializarComponentes = false;
            try
            {
                using (Form ventana = (Form)Activator.CreateInstance(apartado.ClaseFormulario))
                    return ((PGIFormularioEntidad)ventana).ClaseEntidad;
            }
            finally
            {
                PGVentana.InicializarComponentes = true;
            }
        }

        public void ActualizarBarraHerramientas()
        {
            PGIFormulario formulario = VentanaActiva as PGIFormulario;
            foreach (Tuple<ToolStripButton, Func<PGIFormulario, bool>> boton in _Botones)
                boton.Item1.Enabled = formulario != null && boton.Item2(formulario);
        }

        /// <summary>
        /// Abre una ventana sencilla con la entidad cargada: su tipo y su nombre.
        /// </summary>
        public Form AbrirVentanaEntidad(Type claseEntidad, int id)
        {
            using (PGEntidadBD entidad = (PGEntidadBD)Activator.CreateInstance(claseEntidad))
            {
                entidad.Cargar(id);
                Form ventana = new Form();
                ventana.Controls.Add(new Label { Name = "Entidad", Dock = DockStyle.Fill, Padding = new Padding(10), Text = entidad.NombreTipo + ": " + entidad.NombreElemento });
                MostrarEnPestana(ventana, entidad.NombreElemento);
                return ventana;
            }
        }

        /// <summary>
        /// La clase de entidad de ese nombre, entre las del núcleo y las de los módulos.
        /// </summary>
        public Type ClaseDeEntidad(string nombre)
        {
            return _Modulos.Select(m => m.GetType().Assembly).Concat(new[] { typeof(PGEntidadBD).Assembly })
                .SelectMany(a => a.GetTypes()).First(t => t.Name == nombre && t.IsSubclassOf(typeof(PGEntidadBD)));
        }

        public int? BuscarEntidadModal(Type claseEntidad)
        {
            using (PGEntidadBD entidad = (PGEntidadBD)Activator.CreateInstance(claseEntidad))
                return PGBuscador.BuscarElementoModal(entidad.ConfiguracionBuscador);
        }

        public int? BuscarElementoModal(PGConfigBuscador configuracion)
        {
            return PGBuscador.BuscarElementoModal(configuracion);
        }

        /// <summary>
        /// El icono con la marca de su tipo en la esquina inferior derecha.
        /// </summary>
        public Image CrearIconoCompuesto(Image imagen, PGTipoIcono tipo, Size tamaño)
        {
            Bitmap icono = PGUtilidades.GenerarBitmapDeImagen(imagen, tamaño);
            if (tipo != PGTipoIcono.Ninguno)
                using (Graphics g = Graphics.FromImage(icono))
                    g.FillEllipse(Brushes.SteelBlue, tamaño.Width / 2, tamaño.Height / 2, tamaño.Width / 2 - 1, tamaño.Height / 2 - 1);
            return icono;
        }

        /// <summary>
        /// No hay servidor: el evento queda en el registro.
        /// </summary>
        public void EnviarEventoAlServidor(object evento)
        {
            PGLog.Log("Evento al servidor: " + evento.GetType().Name);
        }
    }

    /// <summary>
    /// La sesión del sustituto: concede Modificar y Eliminar en todos los apartados.
    /// </summary>
    public class PGSesion
    {
        public List<PGApartado> Apartados { get; set; }
        public PGPermisosApartado PermisoApartado { get; } = new PGPermisosApartado();
    }

    public class PGPermisosApartado
    {
        public PGPermiso this[PGApartado apartado] { get { return new PGPermiso { Modificar = true, Eliminar = true }; } }
    }

    public class PGPermiso
    {
        public bool Modificar { get; set; }
        public bool Eliminar { get; set; }
    }
}
