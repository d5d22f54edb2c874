/*
 * Lists sectors whose name contains the given text, sorted by name; an empty text matches every
 * sector.
 */
using System.Collections.Generic;
using Entity;

namespace BLL
{
    public static class SetorBLL
    {
        public static List<Setor> list(string nome, string texto, int valor1, int valor2) => CommonBLL.listar(
            "SELECT Ide, Nome FROM Setor WHERE Nome LIKE '%' || @nome || '%' ORDER BY Nome",
            r => new Setor { Ide = r.GetGuid(0), Nome = r.GetString(1) },
            ("@nome", nome));
    }
}
