/*
 * Reads branches by code: get gives one branch, or null when no branch has that code, and the full
 * list comes in code order.
 */
using System.Collections.Generic;
using System.Linq;
using Entity;
using Microsoft.Data.Sqlite;

namespace BLL
{
    public static class FilialBLL
    {
        public static Filial get(int codigo, bool opcao) =>
            CommonBLL.listar("SELECT Codigo, Nome FROM Filial WHERE Codigo = @codigo", ler, ("@codigo", codigo)).FirstOrDefault();

        public static List<Filial> listAllFiliais() => CommonBLL.listar("SELECT Codigo, Nome FROM Filial ORDER BY Codigo", ler);

        private static Filial ler(SqliteDataReader r) => new Filial { Codigo = r.GetInt32(0), Nome = r.GetString(1) };
    }
}
