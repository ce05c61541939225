/*
 * Declares the plaza-management module for the PGNucleo host by overriding PGModulo members with
 * fixed identifiers, localized texts and images. It also supplies a manual file name chosen by the
 * thread culture, two sections that each carry a form type, and three report views whose search
 * configurations come from BuscadoresPlazas. The list properties build fresh objects on every
 * access.
 */
using System.Collections.Generic;
using System.Drawing;
using PGNucleo;
using Modulo_GestionPlazas.Clases;

namespace Modulo_GestionPlazas
{
    public class Modulo_GestionPlazas : PGModulo
    {
        public override int ID { get { return 7000; } }

        public override string NombreFicheroManual
        {
            get
            {

                // The first two letters of the culture name pick the manual: "fr-FR" gives "fr"
                // and the French file, and "en-US" gives "en" and the English one.
                var lang = System.Threading.Thread.CurrentThread.CurrentCulture.Name.Substring(0, 2);
                switch (lang)
                {
                    case "fr":
                        return "Chapitre.Gestion.Places.pdf";
                    case "en":
                        return "Chapter.Beds.Management.pdf";

                    // Any other language, Spanish included, gets the Spanish manual.
                    default:
                        return "Capitulo.Gestion.de.Plazas.pdf";
                }
            }
        }

        public override string Nombre { get { return Properties.Resources.ModuloPlazas_ModuloNombre; } }

        public override string Descripcion { get { return Properties.Resources.ModuloPlazas_ModuloDescripcion; } }

        public override Image Imagen { get { return PAComun.Properties.Resources.ServicioPlazas; } }

        public override int Posicion { get { return 4; } }
        
        public override int IDSeccion { get { return 1; } }

        protected override List<PGApartado> ListaApartados
        {
            get
            {
                // A new list and new section objects are built on each read, so changes a caller
                // makes to one result do not carry over to the next read.
                var listaApartados = new List<PGApartado>();

                //Planning de asignaciones
                var planning = new PGApartado();
                planning.Nombre = Properties.Resources.Modulo_GestionPlazas_PlanningDeAsignaciones;
                planning.Descripcion = Properties.Resources.Modulo_GestionPlazas_PlanningDescripcion;
                planning.Imagen = PAComun.Properties.Resources.Apartado_PlanningPlazas;
                planning.ID = 7004;
                // A Type is stored here, not a form instance.
                planning.ClaseFormulario = typeof(Apartado_PlanningPlazas.FPlanningPlazas);
                // Positions 1 and 2 give the planning and service-plaza sections distinct places
                // within the module.
                planning.Posicion = 1;
                listaApartados.Add(planning);

                //Servicios-Plaza
                var servicioplaza = new PGApartado();
                servicioplaza.Nombre = Properties.Resources.ApartadoServicio_ServicioPlaza;
                servicioplaza.Descripcion = Properties.Resources.ApartadoServicio_ApartadoDescripcion;
                servicioplaza.Imagen = PAComun.Properties.Resources.ServicioPlazas;
                servicioplaza.ID = 7003;
                servicioplaza.ClaseFormulario = typeof(FEntidad_ServicioPlazas);
                servicioplaza.Posicion = 2;
                listaApartados.Add(servicioplaza);


                return listaApartados;
            }
        }

        protected override List<PGVistaInforme> ListaVistasInforme
        {
            get
            {
                var vistasInforme = new List<PGVistaInforme>();

                //Vista asignaciones
                var vista = new PGVistaInforme();
                vista.Nombre = Properties.Resources.ModuloPlazas_VistaAsignaciones;
                vista.Descripcion = Properties.Resources.ModuloPlazas_VistaAsignaciones_Desc;
                vista.ID = 7001;
                // Name and description are assigned first because they are read here and passed to
                // the search builder. The three true flags, false and null go through unchanged.
                vista.ConfigBuscador = BuscadoresPlazas.BuscadorAsignaciones(vista.Nombre, vista.Descripcion, true, true, true,
                                                                             false, null);
                vistasInforme.Add(vista);

                //Vista plazas
                vista = new PGVistaInforme();
                vista.Nombre = Properties.Resources.ModuloPlazas_VistaPlazas;
                vista.Descripcion = Properties.Resources.ModuloPlazas_VistaPlazas_Desc;
                vista.ID = 7002;
                // As with the first view, the search builder receives the name and description
                // just set.
                vista.ConfigBuscador = BuscadoresPlazas.BuscadorPlazasVista(vista.Nombre, vista.Descripcion);
                vistasInforme.Add(vista);

                // Vista ocupación plazas
                vista = new PGVistaInforme();
                vista.Nombre = Properties.Resources.Modulo_GestionPlazas_VistaDeOcupacionDePlazas;
                vista.Descripcion = Properties.Resources.Modulo_GestionPlazas_MuestraUnInformeConLaOcupacionDePlazasDeUnServ_Etc;
                vista.ID = 7003;
                // This search builder also needs the name and description to be assigned before it
                // is called.
                vista.ConfigBuscador = BuscadoresPlazas.BuscadorVistaOcupaciónPlazas(vista.Nombre, vista.Descripcion);
                vistasInforme.Add(vista);

                return vistasInforme;
            }
        }

        //Ponemos que el módulo de plazas es de pago.
        public override bool RequiereLicencia { get { return true; } }
    }
}
