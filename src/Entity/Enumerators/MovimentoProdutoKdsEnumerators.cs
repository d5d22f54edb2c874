/*
 * Product statuses as stored in the Status column; the SQL filters compare these numbers.
 */
namespace Entity.Enumerators
{
    public static class MovimentoProdutoKdsEnumerators
    {
        public enum StatusProdutoKdsEnumerator
        {
            EmAberto = 0,
            Pronto = 1,
            Entregue = 2,
            Cancelado = 3,
            CancelamentoConfirmado = 4,
            Anulado = 5
        }
    }
}
