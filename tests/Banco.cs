using System;
using System.IO;
using Xunit;
using static Entity.Enumerators.MovimentoProdutoKdsEnumerators;

// O BLL trabalha sobre um só banco no processo: os testes não correm em paralelo.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BLL.Tests
{
    /// <summary>
    /// Um banco novo, feito do schema pelo próprio BLL; os produtos entram como o PDV os grava.
    /// </summary>
    public static class Banco
    {
        /// <summary>
        /// Each call points the whole BLL at a fresh temp file. Every later call in the process
        /// uses it.
        /// </summary>
        public static string criar()
        {
            var arquivo = Path.GetTempFileName();
            CommonBLL.handleArguments(new[] { arquivo }, "1.0");
            return arquivo;
        }

        /// <summary>
        /// Default area and setor are Guid.Empty. DataHora adds one minute per order number, so
        /// lower numbers sort earlier.
        /// </summary>
        public static Guid inserirProduto(int pedido, StatusProdutoKdsEnumerator status = StatusProdutoKdsEnumerator.EmAberto,
            int filial = 1, Guid area = default, Guid setor = default)
        {
            var ide = Guid.NewGuid();
            CommonBLL.executar("INSERT INTO Movimento_Produto_Kds (Ide, Pedido, Filial, IdeAreaImpressao, IdeSetor, Produto, Quantidade, Status, DataHora) " +
                "VALUES (@ide, @pedido, @filial, @area, @setor, 'Produto', 1, @status, @dataHora)",
                ("@ide", ide), ("@pedido", pedido), ("@filial", filial), ("@area", area), ("@setor", setor), ("@status", (int)status),
                ("@dataHora", new DateTime(2026, 1, 1).AddMinutes(pedido)));
            return ide;
        }
    }
}
