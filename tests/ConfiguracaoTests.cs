/*
 * Checks the XML configuration round trip and its default, and the name lists read from a fresh
 * database. The XML file is the one MonitorKdsConfigBLL uses beside the program. Dispose removes
 * it after each test, so no later test reads a configuration left behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BLL.Configs;
using Entity.Configs;
using Xunit;

namespace BLL.Tests
{
    public class ConfiguracaoTests : IDisposable
    {
        private static readonly string arquivoXml = Path.Combine(AppContext.BaseDirectory, "MonitorKds_Config.xml");

        public void Dispose() => File.Delete(arquivoXml);

        [Fact]
        public void geraXmlMonitorKdsConfig_readXmlDevolveOMesmo_eAbreNosAtivos()
        {
            var area = Guid.NewGuid();
            // StatusParaBusca = 2 is written but not stored, so the final assert finds the search
            // back on the default.
            MonitorKdsConfigBLL.geraXmlMonitorKdsConfig(new MonitorKdsConfig
            {
                Filiais = new List<int> { 1, 2 }, AreasImpressao = new List<Guid> { area }, Setores = new List<Guid>(), StatusParaBusca = 2,
                SenhasLimparPedidos = new[] { "nova senha" }
            });

            var config = MonitorKdsConfigBLL.readXmlMonitorKds_Config();

            Assert.Equal(new[] { 1, 2 }, config.Filiais);
            Assert.Equal(new[] { area }, config.AreasImpressao);
            // An empty list survives the round trip as empty, which still means no sector filter.
            Assert.Empty(config.Setores);
            Assert.Equal(new[] { "nova senha" }, config.SenhasLimparPedidos);
            Assert.True(config.isBuscaPadrao());
        }

        [Fact]
        public void readXmlMonitorKds_Config_semArquivo_semFiltro()
        {
            // Deleted first so the default path runs even if a file is already on disk.
            File.Delete(arquivoXml);

            var config = MonitorKdsConfigBLL.readXmlMonitorKds_Config();

            Assert.Equal(new[] { 0 }, config.Filiais);
            Assert.Equal(new[] { Guid.Empty }, config.AreasImpressao);
            Assert.Equal(new[] { Guid.Empty }, config.Setores);
            Assert.Equal(new[] { "selmevex", "gear 5" }, config.SenhasLimparPedidos);
        }

        [Fact]
        public void listas_daoOsRegistrosDoBanco_eONomeFiltra()
        {
            Banco.criar();
            CommonBLL.executar("INSERT INTO Filial (Codigo, Nome) VALUES (1, 'Matriz'), (2, 'Centro');" +
                "INSERT INTO Area_Impressao (Ide, Nome) VALUES (@cozinha, 'Cozinha'), (@bar, 'Bar');" +
                "INSERT INTO Setor (Ide, Nome) VALUES (@salao, 'Salão'), (@delivery, 'Delivery')",
                ("@cozinha", Guid.NewGuid()), ("@bar", Guid.NewGuid()), ("@salao", Guid.NewGuid()), ("@delivery", Guid.NewGuid()));

            // Branches come in code order, so Matriz (1) comes before Centro (2); print areas and
            // sectors come in name order.
            Assert.Equal(new[] { "Matriz", "Centro" }, FilialBLL.listAllFiliais().ConvertAll(i => i.Nome));
            Assert.Equal(new[] { "Bar", "Cozinha" }, Area_ImpressaoBLL.list(string.Empty).ConvertAll(i => i.Nome));
            Assert.Equal(new[] { "Cozinha" }, Area_ImpressaoBLL.list("Coz").ConvertAll(i => i.Nome));
            Assert.Equal(new[] { "Delivery", "Salão" }, SetorBLL.list(string.Empty, "", 0, 0).ConvertAll(i => i.Nome));
            Assert.Equal(new[] { "Salão" }, SetorBLL.list("Sal", "", 0, 0).ConvertAll(i => i.Nome));
        }
    }
}
