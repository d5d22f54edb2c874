/*
 * Lists print areas whose name contains the given text, sorted by name; an empty text matches
 * every row.
 */
using System.Collections.Generic;
using Entity;

namespace BLL
{
    public static class Area_ImpressaoBLL
    {
        public static List<Area_Impressao> list(string nome) => CommonBLL.listar(
            "SELECT Ide, Nome FROM Area_Impressao WHERE Nome LIKE '%' || @nome || '%' ORDER BY Nome",
            r => new Area_Impressao { Ide = r.GetGuid(0), Nome = r.GetString(1) },
            ("@nome", nome));
    }
}
