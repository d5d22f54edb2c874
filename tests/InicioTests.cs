/*
 * Runs the start sequence over a database built from Schema.sql and pdv.sql: connect, pick an
 * employee, log the login, then list page one of orders with the configuration
 * readXmlMonitorKds_Config returns. The second test checks that a database with no employees gives
 * null.
 */
using System.IO;
using System.Linq;
using BLL.Configs;
using Microsoft.Data.Sqlite;
using Xunit;

namespace BLL.Tests
{
    public class InicioTests
    {
        [Fact]
        public void inicio_sobreOBancoDoReadme_registraOLoginEListaOsPedidos()
        {
            // Como o README: o schema e o stand-in do PDV num banco novo, e o programa aberto sobre ele.
            var arquivo = Path.GetTempFileName();
            using (var connection = new SqliteConnection("Data Source=" + arquivo))
            {
                connection.Open();
                var command = connection.CreateCommand();
                foreach (var script in new[] { "src/BLL/Schema.sql", "stubs/pdv.sql" })
                {
                    // The path climbs four levels from the test output folder to the repository
                    // root.
                    command.CommandText = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "../../../..", script));
                    command.ExecuteNonQuery();
                }
            }

            // handleArguments runs the schema again over this file, so the schema must also run
            // over a database that already has it.
            CommonBLL.handleArguments(new[] { arquivo }, "1.0");
            var funcionario = FuncionarioBLL.getComPermissao(1);
            FuncionarioBLL.startLogin(FilialBLL.get(1, false), funcionario, "2.5", funcionario.CryptoSenha, false, false, false, false, true, false);

            // The logged version is the one given to startLogin, 2.5, not the 1.0 given to
            // handleArguments.
            Assert.Equal(new[] { "f0c10001-0000-4000-8000-000000000001|1|2.5" },
                CommonBLL.listar("SELECT IdeFuncionario || '|' || Filial || '|' || Versao FROM Log_Acesso", r => r.GetString(0)));
            var pedidos = MovimentoProdutoKdsBLL.getPedidos(1, MonitorKdsConfigBLL.readXmlMonitorKds_Config(), out int totalPaginas);
            Assert.Equal(new[] { 101, 102, 103, 104 }, pedidos.Select(i => i.Numero));
            // Two pages at four per page means the script holds between five and eight listed
            // orders.
            Assert.Equal(2, totalPaginas);
            Assert.True(pedidos[2].isCancelado);
        }

        [Fact]
        public void getComPermissao_ninguemComAPermissao_null()
        {
            Banco.criar();

            Assert.Null(FuncionarioBLL.getComPermissao(1));
        }
    }
}
