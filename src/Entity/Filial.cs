/*
 * Branch row from FilialBLL; queries leave isSelected false.
 */
namespace Entity
{
    public class Filial
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public bool isSelected { get; set; }
    }
}
