/*
 * True when the list has no items; MovimentoProdutoKdsBLL treats that as no filter.
 */
using System.Collections.Generic;

namespace Util.Extensions
{
    public static class ListExtensions
    {
        public static bool isEmpty<T>(this List<T> lista) => lista.Count == 0;
    }
}
