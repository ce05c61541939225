using System.Collections.Generic;
using System.Data.Linq;

namespace BD
{
    /// <summary>
    /// Ayudas para las asociaciones, al modo del diseñador de LINQ to SQL: cada lado se mantiene al paso del otro.
    /// </summary>
    static class Enlace
    {
        /// <summary>
        /// Cambia la referencia de un hijo a su padre, sacándolo de la colección del padre anterior y
        /// metiéndolo en la del nuevo (si el padre tiene colección). Devuelve false si no había cambio.
        /// </summary>
        internal static bool Poner<P, H>(H hijo, ref EntityRef<P> referencia, P valor, System.Func<P, EntitySet<H>> coleccion)
            where P : class where H : class
        {
            P anterior = referencia.Entity;
            if (anterior == valor && referencia.HasLoadedOrAssignedValue) return false;
            if (anterior != null)
            {
                referencia.Entity = null;
                if (coleccion != null) coleccion(anterior).Remove(hijo);
            }
            referencia.Entity = valor;
            if (valor != null && coleccion != null) coleccion(valor).Add(hijo);
            return true;
        }

        /// <summary>
        /// Cambia una clave ajena; no se puede si ya está cargada o asignada su referencia.
        /// </summary>
        internal static void Clave<T>(ref T campo, T valor, bool referenciaCargada)
        {
            if (EqualityComparer<T>.Default.Equals(campo, valor)) return;
            if (referenciaCargada) throw new ForeignKeyReferenceAlreadyHasValueException();
            campo = valor;
        }

        /// <summary>
        /// Marca la fila para borrar. Una nueva que el contexto aún no sigue (solo colgada de su padre) no se
        /// marca: al soltarla del padre ya no se inserta.
        /// </summary>
        internal static void Borrar<T>(BDDataContext DC, T entidad) where T : class
        {
            var tabla = DC.GetTable<T>();
            if (tabla.GetOriginalEntityState(entidad) != null) tabla.DeleteOnSubmit(entidad);
        }
    }
}
