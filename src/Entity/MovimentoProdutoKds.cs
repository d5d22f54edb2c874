/*
 * One product line of an order, with its status and its display text.
 */
using System;
using static Entity.Enumerators.MovimentoProdutoKdsEnumerators;

namespace Entity
{
    /// <summary>
    /// Um produto de um pedido enviado à cozinha.
    /// </summary>
    public class MovimentoProdutoKds
    {
        public Guid Ide { get; set; }
        public int Pedido { get; set; }
        public int Filial { get; set; }
        public string Produto { get; set; }
        public decimal Quantidade { get; set; }
        public StatusProdutoKdsEnumerator Status { get; set; }

        public bool isCancelado => Status == StatusProdutoKdsEnumerator.Cancelado;
        public bool isNotCancelado => !isCancelado;

        /// <summary>
        /// Quantity shows at most three decimals and drops trailing zeros, so 2 gives "2 x
        /// Produto"; any status but EmAberto is appended, as in "1 x Produto (Pronto)".
        /// </summary>
        public override string ToString() => Status == StatusProdutoKdsEnumerator.EmAberto
            ? string.Format("{0:0.###} x {1}", Quantidade, Produto)
            : string.Format("{0:0.###} x {1} ({2})", Quantidade, Produto, Status);
    }
}
