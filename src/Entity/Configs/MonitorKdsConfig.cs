using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using static Entity.Enumerators.MovimentoProdutoKdsEnumerators;

namespace Entity.Configs
{
    /// <summary>
    /// O que este monitor mostra. Um 0 ou Guid.Empty numa lista, ou a lista vazia, é sem filtro.
    /// </summary>
    public class MonitorKdsConfig
    {
        public List<int> Filiais { get; set; }
        public List<Guid> AreasImpressao { get; set; }
        public List<Guid> Setores { get; set; }

        [XmlIgnore]
        public int StatusParaBusca { get; set; }

        public bool isBuscaPadrao() => StatusParaBusca == (int)StatusProdutoKdsEnumerator.EmAberto;
        public bool isNotBuscaPadrao() => !isBuscaPadrao();
    }
}
