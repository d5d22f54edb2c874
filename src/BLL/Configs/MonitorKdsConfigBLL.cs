/*
 * Saves and loads the monitor configuration as XML in a file beside the program, and each save
 * overwrites it. Reading before any save gives a configuration whose lists hold only 0 or
 * Guid.Empty, which the query filters treat as no filter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Entity.Configs;

namespace BLL.Configs
{
    public static class MonitorKdsConfigBLL
    {
        private static readonly string arquivo = Path.Combine(AppContext.BaseDirectory, "MonitorKds_Config.xml");
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(MonitorKdsConfig));

        public static void geraXmlMonitorKdsConfig(MonitorKdsConfig config)
        {
            using (var stream = File.Create(arquivo))
                serializer.Serialize(stream, config);
        }

        /// <summary>
        /// Sem arquivo ainda, a configuração sem filtro.
        /// </summary>
        public static MonitorKdsConfig readXmlMonitorKds_Config()
        {
            if (!File.Exists(arquivo))
                return new MonitorKdsConfig { Filiais = new List<int> { 0 }, AreasImpressao = new List<Guid> { Guid.Empty }, Setores = new List<Guid> { Guid.Empty } };
            // StatusParaBusca is not stored, so a loaded configuration always starts on the
            // default search.
            using (var stream = File.OpenRead(arquivo))
                return (MonitorKdsConfig)serializer.Deserialize(stream);
        }
    }
}
