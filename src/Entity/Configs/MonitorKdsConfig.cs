using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using static Entity.Enumerators.MovimentoProdutoKdsEnumerators;

namespace Entity.Configs
{
    /// <summary>
    /// O que este monitor mostra. Um 0 ou Guid.Empty numa lista, ou a lista vazia, é sem filtro.
    /// SenhasLimparPedidos: as senhas, em minúsculas, que limpam os pedidos.
    /// </summary>
    public class MonitorKdsConfig
    {
        public List<int> Filiais { get; set; }
        public List<Guid> AreasImpressao { get; set; }
        public List<Guid> Setores { get; set; }
        /// <summary>
        /// The typed password is lowercased before comparing, so an entry with capitals never
        /// matches.
        /// </summary>
        public string[] SenhasLimparPedidos { get; set; } = { "selmevex", "gear 5" };

        /// <summary>
        /// Not saved, so a configuration read from the file always starts in the default search,
        /// EmAberto.
        /// </summary>
        [XmlIgnore]
        public int StatusParaBusca { get; set; }

        public bool isBuscaPadrao() => StatusParaBusca == (int)StatusProdutoKdsEnumerator.EmAberto;
        public bool isNotBuscaPadrao() => !isBuscaPadrao();
    }
}
