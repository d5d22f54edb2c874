/*
 * Tests order listing, filtering, paging and every status change, each on a fresh database,
 * because xUnit builds a new instance and so calls Banco.criar for each test. Banco.inserirProduto
 * stamps each product with a time that grows with its order number. So the order number fixes
 * listing order, and products of one order tie on time and fall back to insertion order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entity;
using Entity.Configs;
using Xunit;
using static Entity.Enumerators.MovimentoProdutoKdsEnumerators;

namespace BLL.Tests
{
    public class MovimentoProdutoKdsBLLTests
    {
        /// <summary>
        /// Fixed print area and sector keys used to build the filter cases.
        /// </summary>
        private static readonly Guid cozinha = Guid.NewGuid(), quente = Guid.NewGuid();
        /// <summary>
        /// Lists holding only 0 or Guid.Empty, the same shape the config reader returns when no
        /// file exists.
        /// </summary>
        private readonly MonitorKdsConfig semFiltro = config(new List<int> { 0 }, new List<Guid> { Guid.Empty }, new List<Guid> { Guid.Empty });

        public MovimentoProdutoKdsBLLTests() => Banco.criar();

        private static MonitorKdsConfig config(List<int> filiais, List<Guid> areas, List<Guid> setores,
            StatusProdutoKdsEnumerator status = StatusProdutoKdsEnumerator.EmAberto) =>
            new MonitorKdsConfig { Filiais = filiais, AreasImpressao = areas, Setores = setores, StatusParaBusca = (int)status };

        private List<PedidoKds> getPedidos(MonitorKdsConfig config) => MovimentoProdutoKdsBLL.getPedidos(1, config, out _);

        /// <summary>
        /// Built anew on each read: the same filters, but showing only Entregue, newest order
        /// first.
        /// </summary>
        private MonitorKdsConfig entregues => config(semFiltro.Filiais, semFiltro.AreasImpressao, semFiltro.Setores, StatusProdutoKdsEnumerator.Entregue);

        [Fact]
        public void getPedidos_quatroPedidosPorPagina_cadaUmComOsSeusProdutos()
        {
            for (int pedido = 1; pedido <= 5; pedido++) Banco.inserirProduto(pedido);
            // Inserted last but timed like order 1's first product, so rowid puts it second within
            // order 1.
            var segundoDoPrimeiro = Banco.inserirProduto(1);

            var pagina1 = MovimentoProdutoKdsBLL.getPedidos(1, semFiltro, out int totalPaginas);
            var pagina2 = MovimentoProdutoKdsBLL.getPedidos(2, semFiltro, out _);

            // Five orders at four per page give (5 + 3) / 4 = 2 pages, with order 5 alone on page
            // 2.
            Assert.Equal(2, totalPaginas);
            Assert.Equal(new[] { 1, 2, 3, 4 }, pagina1.Select(i => i.Numero));
            Assert.Equal(new[] { 2, 1, 1, 1 }, pagina1.Select(i => i.ProdutosKds.Count));
            Assert.Equal(segundoDoPrimeiro, pagina1[0].ProdutosKds[1].Ide);
            Assert.Equal(new[] { 5 }, pagina2.Select(i => i.Numero));
        }

        [Fact]
        public void getPedidos_foraDosFiltros_naoListado_eZeroOuVazioListamTudo()
        {
            // Each of the other three products differs from this one in exactly one of branch,
            // area or sector.
            var dentro = Banco.inserirProduto(1, filial: 1, area: cozinha, setor: quente);
            Banco.inserirProduto(2, filial: 2, area: cozinha, setor: quente);
            Banco.inserirProduto(3, filial: 1, area: Guid.NewGuid(), setor: quente);
            Banco.inserirProduto(4, filial: 1, area: cozinha, setor: Guid.NewGuid());

            var filtrado = getPedidos(config(new List<int> { 1 }, new List<Guid> { cozinha }, new List<Guid> { quente }));

            Assert.Equal(dentro, filtrado.Single().ProdutosKds.Single().Ide);
            Assert.Equal(4, getPedidos(semFiltro).Count);
            // a lista vazia, que o ConfiguracaoUI grava quando só o item padrão estava marcado
            Assert.Equal(4, getPedidos(config(new List<int>(), new List<Guid>(), new List<Guid>())).Count);
        }

        [Fact]
        public void setProntoAllProdutosKdsInPedido_pedidoPronto_gravadoEContinuaAtivo()
        {
            Banco.inserirProduto(1);
            Banco.inserirProduto(1);
            var pedido = getPedidos(semFiltro).Single();

            MovimentoProdutoKdsBLL.setProntoAllProdutosKdsInPedido(pedido);

            // The in-memory order changed too, because setStatus copies the status once the update
            // hits a row; Pronto is still in the default search, so the order stays listed.
            Assert.True(pedido.isPronto);
            Assert.True(getPedidos(semFiltro).Single().ProdutosKds.All(i => i.Status == StatusProdutoKdsEnumerator.Pronto));
        }

        [Fact]
        public void setEntregueAllProdutoKdsInPedido_vaiParaOsEntregues_eDesfazerVolta()
        {
            Banco.inserirProduto(1);
            Banco.inserirProduto(2, StatusProdutoKdsEnumerator.Pronto);
            Banco.inserirProduto(3);
            var ativos = getPedidos(semFiltro);

            // Order 1 is open and order 2 already Pronto; setEntregue accepts both earlier
            // statuses.
            MovimentoProdutoKdsBLL.setEntregueAllProdutoKdsInPedido(ativos[0]);
            MovimentoProdutoKdsBLL.setEntregueAllProdutoKdsInPedido(ativos[1]);

            Assert.Equal(new[] { 3 }, getPedidos(semFiltro).Select(i => i.Numero));
            var entregues = getPedidos(this.entregues);
            // Any non-default search is reversed, so the later order 2 comes before order 1.
            Assert.Equal(new[] { 2, 1 }, entregues.Select(i => i.Numero));

            // entregues[1] is order 1; undoing the delivery returns its product to Pronto, not to
            // EmAberto.
            MovimentoProdutoKdsBLL.desfazerEntregaPedido(entregues[1]);

            Assert.Equal(new[] { 1, 3 }, getPedidos(semFiltro).Select(i => i.Numero));
            Assert.Equal(StatusProdutoKdsEnumerator.Pronto, getPedidos(semFiltro)[0].ProdutosKds.Single().Status);
        }

        [Fact]
        public void setEntregue_umProduto_saiDoPedido_eDesfazerEntregaProdutoVolta()
        {
            var entregue = Banco.inserirProduto(1);
            Banco.inserirProduto(1);
            var produto = getPedidos(semFiltro).Single().ProdutosKds[0];

            // Only the first product moves, so order 1 stays listed with the other one while the
            // delivered product shows under Entregue.
            MovimentoProdutoKdsBLL.setEntregue(produto);

            Assert.NotEqual(entregue, getPedidos(semFiltro).Single().ProdutosKds.Single().Ide);
            produto = getPedidos(entregues).Single().ProdutosKds.Single();
            Assert.Equal(entregue, produto.Ide);

            MovimentoProdutoKdsBLL.desfazerEntregaProduto(produto);

            Assert.Equal(2, getPedidos(semFiltro).Single().ProdutosKds.Count);
            Assert.Empty(getPedidos(entregues));
        }

        [Fact]
        public void confirmaCancelamento_deUmProdutoEDeUmPedido()
        {
            Banco.inserirProduto(1);
            Banco.inserirProduto(1, StatusProdutoKdsEnumerator.Cancelado);
            Banco.inserirProduto(2, StatusProdutoKdsEnumerator.Cancelado);
            var pedidos = getPedidos(semFiltro);

            // Product 1 of order 1 is the cancelled one, inserted second with the same time.
            MovimentoProdutoKdsBLL.setConfirmadoCancelamento(pedidos[0].ProdutosKds[1]);
            MovimentoProdutoKdsBLL.setCancelamentoConfirmadoPedidoKds(pedidos[1]);

            // The confirmed product now holds CancelamentoConfirmado in memory. That status is
            // outside the default search, so order 2 vanishes and order 1 keeps only its open
            // product.
            Assert.False(pedidos[0].isCancelado);
            var pedido = getPedidos(semFiltro).Single();
            Assert.Equal(1, pedido.Numero);
            Assert.False(pedido.isCancelado);
            Assert.Single(pedido.ProdutosKds);
        }

        [Fact]
        public void anulaAllMovimentoProdutoKds_soDentroDosFiltros()
        {
            Banco.inserirProduto(1, filial: 1);
            Banco.inserirProduto(2, StatusProdutoKdsEnumerator.Cancelado, filial: 1);
            Banco.inserirProduto(3, StatusProdutoKdsEnumerator.Entregue, filial: 1);
            Banco.inserirProduto(4, filial: 2);

            // Only branch 1 is filtered; its Entregue order 3 is outside the statuses
            // anulaAllMovimentoProdutoKds touches, and order 4 is in branch 2.
            MovimentoProdutoKdsBLL.anulaAllMovimentoProdutoKds(config(new List<int> { 1 }, semFiltro.AreasImpressao, semFiltro.Setores));

            Assert.Equal(new[] { 4 }, getPedidos(semFiltro).Select(i => i.Numero));
            Assert.Equal(new[] { 3 }, getPedidos(entregues).Select(i => i.Numero));
        }

        [Fact]
        public void mudancaSobreProdutoNoutroStatus_naoMudaNada()
        {
            Banco.inserirProduto(1, StatusProdutoKdsEnumerator.Cancelado);
            Banco.inserirProduto(1);
            var cancelado = getPedidos(semFiltro).Single().ProdutosKds[0];
            var emAberto = getPedidos(semFiltro).Single().ProdutosKds[1];

            // Each call asks for a move from a status the product does not hold, so each UPDATE
            // matches no row and neither the objects nor the rows change.
            MovimentoProdutoKdsBLL.setPronto(cancelado);
            MovimentoProdutoKdsBLL.setEntregue(cancelado);
            MovimentoProdutoKdsBLL.setConfirmadoCancelamento(emAberto);
            MovimentoProdutoKdsBLL.desfazerEntregaProduto(emAberto);

            Assert.Equal(StatusProdutoKdsEnumerator.Cancelado, cancelado.Status);
            Assert.Equal(StatusProdutoKdsEnumerator.EmAberto, emAberto.Status);
            Assert.Equal(new[] { StatusProdutoKdsEnumerator.Cancelado, StatusProdutoKdsEnumerator.EmAberto },
                getPedidos(semFiltro).Single().ProdutosKds.Select(i => i.Status));
        }
    }
}
