/*
 * Reads the kitchen products that match a monitor configuration, groups them into orders and moves
 * products between statuses. Every WHERE clause comes from getFiltro, which joins a status list
 * with the branch, print area and sector filters. Each product status change is one UPDATE that
 * applies only while the row still holds an allowed earlier status, and only a matched row changes
 * the object in memory. The order-wide methods apply the product method to each product of the
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entity;
using Entity.Configs;
using Util.Extensions;
using static Entity.Enumerators.MovimentoProdutoKdsEnumerators;

namespace BLL
{
    public static class MovimentoProdutoKdsBLL
    {
        private const int pedidosPorPagina = 4;

        /// <summary>
        /// Os pedidos dentro dos filtros da configuração, 4 por página: os ativos do mais antigo ao mais novo,
        /// os entregues do mais novo ao mais antigo.
        /// </summary>
        public static List<PedidoKds> getPedidos(int pagina, MonitorKdsConfig config, out int totalPaginas)
        {
            // The default search (StatusParaBusca at EmAberto) shows open, ready and cancelled
            // products together; any other value shows only that one status.
            var status = config.isBuscaPadrao()
                ? new[] { StatusProdutoKdsEnumerator.EmAberto, StatusProdutoKdsEnumerator.Pronto, StatusProdutoKdsEnumerator.Cancelado }
                : new[] { (StatusProdutoKdsEnumerator)config.StatusParaBusca };
            // Ordering by DataHora, then rowid for equal times, keeps insertion order, and GroupBy
            // keeps the order in which each key first appears, so an order sits where its earliest
            // product is. Branch is part of the key, so one order number from two branches gives
            // two entries with the same Numero.
            var pedidos = CommonBLL.listar(
                "SELECT Ide, Pedido, Filial, Produto, Quantidade, Status FROM Movimento_Produto_Kds WHERE " + getFiltro(config, status) + " ORDER BY DataHora, rowid",
                r => new MovimentoProdutoKds
                {
                    Ide = r.GetGuid(0),
                    Pedido = r.GetInt32(1),
                    Filial = r.GetInt32(2),
                    Produto = r.GetString(3),
                    Quantidade = r.GetDecimal(4),
                    Status = (StatusProdutoKdsEnumerator)r.GetInt32(5)
                })
                .GroupBy(i => new { i.Filial, i.Pedido })
                .Select(i => new PedidoKds { Numero = i.Key.Pedido, ProdutosKds = i.ToList() })
                .ToList();
            if (config.isNotBuscaPadrao()) pedidos.Reverse();

            // Ceiling division with a floor of one page: 5 orders give (5 + 3) / 4 = 2 pages, and
            // no orders still give 1.
            totalPaginas = Math.Max(1, (pedidos.Count + pedidosPorPagina - 1) / pedidosPorPagina);
            return pedidos.Skip((pagina - 1) * pedidosPorPagina).Take(pedidosPorPagina).ToList();
        }

        public static void setPronto(MovimentoProdutoKds movimentoProdutoKds) =>
            setStatus(movimentoProdutoKds, StatusProdutoKdsEnumerator.Pronto, StatusProdutoKdsEnumerator.EmAberto);
        public static void setProntoAllProdutosKdsInPedido(PedidoKds pedidoKds) => pedidoKds.ProdutosKds.ForEach(setPronto);

        public static void setEntregue(MovimentoProdutoKds movimentoProdutoKds) =>
            setStatus(movimentoProdutoKds, StatusProdutoKdsEnumerator.Entregue, StatusProdutoKdsEnumerator.EmAberto, StatusProdutoKdsEnumerator.Pronto);
        public static void setEntregueAllProdutoKdsInPedido(PedidoKds pedidoKds) => pedidoKds.ProdutosKds.ForEach(setEntregue);

        public static void setConfirmadoCancelamento(MovimentoProdutoKds movimentoProdutoKds) =>
            setStatus(movimentoProdutoKds, StatusProdutoKdsEnumerator.CancelamentoConfirmado, StatusProdutoKdsEnumerator.Cancelado);
        public static void setCancelamentoConfirmadoPedidoKds(PedidoKds pedidoKds) => pedidoKds.ProdutosKds.ForEach(setConfirmadoCancelamento);

        public static void desfazerEntregaProduto(MovimentoProdutoKds movimentoProdutoKds) =>
            setStatus(movimentoProdutoKds, StatusProdutoKdsEnumerator.Pronto, StatusProdutoKdsEnumerator.Entregue);
        public static void desfazerEntregaPedido(PedidoKds pedidoKds) => pedidoKds.ProdutosKds.ForEach(desfazerEntregaProduto);

        /// <summary>
        /// Limpa o monitor: os produtos em aberto, prontos ou cancelados dentro dos filtros passam a anulados.
        /// </summary>
        public static void anulaAllMovimentoProdutoKds(MonitorKdsConfig config) => CommonBLL.executar(
            string.Format("UPDATE Movimento_Produto_Kds SET Status = {0} WHERE {1}", (int)StatusProdutoKdsEnumerator.Anulado,
                getFiltro(config, StatusProdutoKdsEnumerator.EmAberto, StatusProdutoKdsEnumerator.Pronto, StatusProdutoKdsEnumerator.Cancelado)));

        private static void setStatus(MovimentoProdutoKds movimentoProdutoKds, StatusProdutoKdsEnumerator novo, params StatusProdutoKdsEnumerator[] anteriores)
        {
            // A row in another status is left alone: setPronto on a Cancelado product finds Status
            // IN (0) false, updates 0 rows and leaves the object as it was.
            if (CommonBLL.executar(string.Format("UPDATE Movimento_Produto_Kds SET Status = {0} WHERE Ide = @ide AND {1}", (int)novo, getFiltroStatus(anteriores)),
                ("@ide", movimentoProdutoKds.Ide)) > 0)
                movimentoProdutoKds.Status = novo;
        }

        /// <summary>
        /// Turns statuses into their stored integers, so EmAberto, Pronto and Cancelado give Status
        /// IN (0,1,3).
        /// </summary>
        private static string getFiltroStatus(StatusProdutoKdsEnumerator[] status) =>
            string.Format("Status IN ({0})", string.Join(",", status.Cast<int>()));

        /// <summary>
        /// Filiais {1, 2} with no area or sector filter and the default statuses give Status IN
        /// (0,1,3) AND Filial IN ('1','2').
        /// </summary>
        private static string getFiltro(MonitorKdsConfig config, params StatusProdutoKdsEnumerator[] status) => getFiltroStatus(status)
            + getFiltro("Filial", config.Filiais) + getFiltro("IdeAreaImpressao", config.AreasImpressao) + getFiltro("IdeSetor", config.Setores);

        // Um 0 ou Guid.Empty na lista, ou a lista vazia, é sem filtro. Inteiros e Guids não trazem aspas.
        private static string getFiltro<T>(string coluna, List<T> valores) => valores.isEmpty() || valores.Contains(default(T))
            ? string.Empty
            : string.Format(" AND {0} IN ('{1}')", coluna, string.Join("','", valores));
    }
}
