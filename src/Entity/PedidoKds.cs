/*
 * An order and its products, with the order's state derived from those products' statuses.
 */
using System.Collections.Generic;
using System.Linq;
using static Entity.Enumerators.MovimentoProdutoKdsEnumerators;

namespace Entity
{
    /// <summary>
    /// Um pedido no monitor, com os seus produtos.
    /// </summary>
    public class PedidoKds
    {
        public int Numero { get; set; }
        public List<MovimentoProdutoKds> ProdutosKds { get; set; } = new List<MovimentoProdutoKds>();

        public bool isAtivo => ProdutosKds.Any(i => i.Status == StatusProdutoKdsEnumerator.EmAberto);
        /// <summary>
        /// Ready only once nothing is open and at least one product is Pronto; an order of only
        /// Entregue products is neither active, ready nor cancelled.
        /// </summary>
        public bool isPronto => !isAtivo && ProdutosKds.Any(i => i.Status == StatusProdutoKdsEnumerator.Pronto);
        public bool isCancelado => ProdutosKds.Any(i => i.isCancelado);
    }
}
