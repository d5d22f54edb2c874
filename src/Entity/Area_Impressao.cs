/*
 * Print area row from Area_ImpressaoBLL; queries leave isSelected false.
 */
using System;

namespace Entity
{
    public class Area_Impressao
    {
        public Guid Ide { get; set; }
        public string Nome { get; set; }
        public bool isSelected { get; set; }
    }
}
