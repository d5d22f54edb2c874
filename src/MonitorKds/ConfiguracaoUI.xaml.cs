/*
 * Backs a WPF window where the user picks filiais, setores and print areas for a KDS monitor and
 * writes the choices back into a MonitorKdsConfig. Each of the three combo boxes lists the
 * entities loaded through the BLL plus one extra default entry whose Nome shows how many items are
 * selected. Items already present in the config are preselected on load. Checkbox events and
 * dropdown picks then add or remove entities in the three selection lists, and saveForm copies
 * those lists' identifiers into the config and generates its XML.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BLL;
using BLL.Configs;
using Entity;
using Entity.Configs;
using Util.Extensions;

namespace MonitorKds
{
    public partial class ConfiguracaoUI : Window
    {
        /// <summary>
        /// Selections backing the three combo boxes. Add methods skip duplicates by Ide or Codigo,
        /// while removal goes by reference.
        /// </summary>
        public List<Area_Impressao> listAreaImpressaoSelected = new List<Area_Impressao>();
        public List<Setor> listSetorSelected = new List<Setor>();
        public List<Filial> listFilialSelected = new List<Filial>();
        MonitorKdsConfig monitorConfig;
        /// <summary>
        /// One default entry per combo box, appended to its item source. Its Nome is rewritten with
        /// the selection summary, and it is the item each refresh reselects.
        /// </summary>
        Area_Impressao areaImpressaoDefault = new Area_Impressao();
        Setor setorDefault = new Setor();
        Filial filialDefault = new Filial();

        /// <summary>
        /// monitorConfig must be assigned before the fill methods run, because each of them reads
        /// the saved identifier lists to preselect items.
        /// </summary>
        public ConfiguracaoUI(MonitorKdsConfig monitorKdsConfig)
        {
            InitializeComponent();

            monitorConfig = monitorKdsConfig;
            cbFiliais.Focus();
            fillComboBoxFiliais();
            fillComboBoxAreaImpressao();
            fillComboBoxSetor();
        }    
        
        /// <summary>
        /// A filial is required, so an empty filial list throws before anything is written.
        /// Otherwise the three lists are copied into monitorConfig before the XML is generated. Any
        /// exception's message goes to the status label instead of propagating.
        /// </summary>
        private void saveForm()
        {
            try
            {
                if (listFilialSelected.Count.isZero()) throw new Util.Exceptions.ExceptionFP("Filial inválida.");

                saveAreaImpressao();
                saveSetor();
                saveFilial();
                MonitorKdsConfigBLL.geraXmlMonitorKdsConfig(monitorConfig);
                bStatus.Content = "Gravado com sucesso!";
            }
            catch (System.Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }            
        }

        /// <summary>
        /// Keeps only entries with a non-empty Ide. An empty selection is stored as a one-element
        /// list holding Guid.Empty rather than as an empty list.
        /// </summary>
        private void saveAreaImpressao()
        {
            monitorConfig.AreasImpressao = (!listAreaImpressaoSelected.isEmpty()) 
                ? listAreaImpressaoSelected.Where(i => i.Ide.isNotEmpty()).Select(i => i.Ide).ToList() 
                : new List<System.Guid>() { System.Guid.Empty };
        }

        private void saveSetor()
        {
            monitorConfig.Setores = (!listSetorSelected.isEmpty())
                ? listSetorSelected.Where(i => i.Ide.isNotEmpty()).Select(i => i.Ide).ToList()
                : new List<System.Guid>() { System.Guid.Empty };
        }

        /// <summary>
        /// Filters by Codigo instead of Ide. For selected codes 5 and 0 the stored list is [5], and
        /// an empty selection stores [0].
        /// </summary>
        private void saveFilial()
        {
            monitorConfig.Filiais = (!listFilialSelected.isEmpty())
                ? listFilialSelected.Where(i => i.Codigo.isNotZero()).Select(i => i.Codigo).ToList()
                : new List<int>() { 0 };
        }

        /// <summary>
        /// Builds the summary text for a default entry. For three items it returns "Selecionado(s):
        /// 3", and for none it returns "Sem configuração".
        /// </summary>
        private string getQtdeSelecionada<T>(List<T> list)
        {
            return list.Count.isNotZero() ? string.Format("Selecionado(s): {0}", list.Count) : "Sem configuração";
        }
        private void setNomeAreaImpressaoDefault() => areaImpressaoDefault.Nome = getQtdeSelecionada<Area_Impressao>(listAreaImpressaoSelected);
        private void setNomeSetorDefault() => setorDefault.Nome = getQtdeSelecionada<Setor>(listSetorSelected);
        private void setNomeFilialDefault() => filialDefault.Nome = getQtdeSelecionada<Filial>(listFilialSelected);

        /// <summary>
        /// Loads every print area and appends the default entry. Any loaded item whose Ide is in
        /// the config is marked isSelected and added to the selection before the list is bound.
        /// </summary>
        private void fillComboBoxAreaImpressao()
        {
            List<Area_Impressao> ds = Area_ImpressaoBLL.list(string.Empty);
            ds.Add(areaImpressaoDefault);

            foreach (Area_Impressao i in ds.Where(i => monitorConfig.AreasImpressao.Contains(i.Ide)))
            {
                listAreaImpressaoSelected.Add(i);
                i.isSelected = true;
            }

            cbAreaImpressao.ItemsSource = ds;
            refreshComboBoxAreaImpressao();
            setNomeAreaImpressaoDefault();
        }

        /// <summary>
        /// Picking an entry in the dropdown toggles it. An already-selected entry is unmarked and
        /// removed. Any other entry is added, then the default entry is selected again so the
        /// closed box keeps showing the summary.
        /// </summary>
        private void cbAreaImpressao_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count.isNotZero())
            {
                Area_Impressao areaImpressao = (Area_Impressao)e.AddedItems[0];

                if (areaImpressao.isSelected)
                {
                    areaImpressao.isSelected = false;
                    removeAreaImpressao(areaImpressao);
                }
                else
                {
                    addAreaImpressao(areaImpressao);
                    cbAreaImpressao.Items.Refresh();
                    cbAreaImpressao.SelectedItem = areaImpressaoDefault;
                }
            }            
        }

        private void chkAreaImpressao_Checked(object sender, RoutedEventArgs e)
        {
            Area_Impressao areaImpressao= (Area_Impressao)((CheckBox)sender).DataContext;

            addAreaImpressao(areaImpressao);
            refreshComboBoxAreaImpressao();
        }

        /// <summary>
        /// Only an unchecked CheckBox that is hit-test visible triggers removal. Other Unchecked
        /// events leave the selection alone.
        /// </summary>
        private void chkAreaImpressao_Unchecked(object sender, RoutedEventArgs e)
        {
            if (((CheckBox)e.OriginalSource).IsHitTestVisible)
            {
                Area_Impressao areaImpressao = (Area_Impressao)((CheckBox)sender).DataContext;
                removeAreaImpressao(areaImpressao);
            }
        }

        /// <summary>
        /// Entries with an empty Ide are ignored. The duplicate check compares Ide rather than
        /// references, so two objects with the same Ide are stored once. The default entry is also
        /// marked selected.
        /// </summary>
        public void addAreaImpressao(Area_Impressao areaImpressao)
        {
            if (areaImpressao.Ide.isNotEmpty())
            {              
                areaImpressao.isSelected = true;

                if (!listAreaImpressaoSelected.Any(i => i.Ide.Equals(areaImpressao.Ide)))
                {
                    listAreaImpressaoSelected.Add(areaImpressao);
                    setNomeAreaImpressaoDefault();
                }

                areaImpressaoDefault.isSelected = true;
            }
        }

        /// <summary>
        /// List.Remove compares by reference here, so the removed object must be one that is held
        /// in the selection list.
        /// </summary>
        private void removeAreaImpressao(Area_Impressao areaImpressao)
        {
            listAreaImpressaoSelected.Remove(areaImpressao);
            setNomeAreaImpressaoDefault();
            refreshComboBoxAreaImpressao();
        }

        /// <summary>
        /// SelectedItem is cleared before being set to the default entry, so the selection actually
        /// changes even when the default entry is already selected. Items.Refresh then re-renders
        /// the templates so the checkboxes reflect each isSelected flag.
        /// </summary>
        private void refreshComboBoxAreaImpressao()
        {
            cbAreaImpressao.SelectedItem = null;
            cbAreaImpressao.SelectedItem = areaImpressaoDefault;
            cbAreaImpressao.Items.Refresh();
        }

        /// <summary>
        /// Same preselection pattern as the print areas, using SetorBLL.list with empty filters and
        /// zero numeric arguments.
        /// </summary>
        private void fillComboBoxSetor()
        {
            List<Setor> ds = SetorBLL.list(string.Empty, "", 0,0);
            ds.Add(setorDefault);

            foreach (Setor i in ds.Where(i => monitorConfig.Setores.Contains(i.Ide)))
            {
                listSetorSelected.Add(i);
                i.isSelected = true;
            }

            cbSetores.ItemsSource = ds;
            refreshComboBoxSetor();
            setNomeSetorDefault();
        }
        /// <summary>
        /// Same toggle logic as the print-area dropdown, applied to setores and setorDefault.
        /// </summary>
        private void cbSetores_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count.isNotZero())
            {
                Setor setor = (Setor)e.AddedItems[0];

                if (setor.isSelected)
                {
                    setor.isSelected = false;
                    removeSetor(setor);
                }
                else
                {
                    addSetor(setor);
                    cbSetores.Items.Refresh();
                    cbSetores.SelectedItem = setorDefault;
                }
            }            
        }

        private void SetorCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            Setor setor = (Setor)((CheckBox)sender).DataContext;

            addSetor(setor);
            refreshComboBoxSetor();
        }        

        /// <summary>
        /// Ignores Unchecked events from checkboxes that are not hit-test visible, just as the
        /// print-area handler does.
        /// </summary>
        private void SetorCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (((CheckBox)e.OriginalSource).IsHitTestVisible)
            {
                Setor setor = (Setor)((CheckBox)sender).DataContext;
                removeSetor(setor);
            }
        }

        /// <summary>
        /// Entries with an empty Ide are skipped. Duplicates are matched by Ide, and setorDefault
        /// is flagged selected.
        /// </summary>
        private void addSetor(Setor setor)
        {
            if (setor.Ide.isNotEmpty())
            {
                setor.isSelected= true;

                if (!listSetorSelected.Any(i => i.Ide.Equals(setor.Ide)))
                {
                    listSetorSelected.Add(setor);
                    setNomeSetorDefault();
                }

                setorDefault.isSelected = true;
            }
        }

        private void removeSetor(Setor setor)
        {
            listSetorSelected.Remove(setor);
            setNomeSetorDefault();
            refreshComboBoxSetor();
        }        

        private void refreshComboBoxSetor()
        {
            cbSetores.SelectedItem = null;
            cbSetores.SelectedItem = setorDefault;
            cbSetores.Items.Refresh();
        }

        /// <summary>
        /// Filiais are matched against the config by Codigo. Here the summary text is set before
        /// the refresh rather than after.
        /// </summary>
        private void fillComboBoxFiliais()
        {
            List<Filial> ds = FilialBLL.listAllFiliais();
            ds.Add(filialDefault);

            foreach (Filial i in ds.Where(i => monitorConfig.Filiais.Contains(i.Codigo)))
            {
                listFilialSelected.Add(i);
                i.isSelected = true;
            }
            
            cbFiliais.ItemsSource = ds;
            setNomeFilialDefault();
            refreshComboBoxFilial();
        }

        private void refreshComboBoxFilial()
        {
            cbFiliais.SelectedItem = null;
            cbFiliais.SelectedItem = filialDefault;
            cbFiliais.Items.Refresh();
        }

        /// <summary>
        /// Toggles a filial. Removing the last one leaves listFilialSelected empty, which makes
        /// saveForm reject the save.
        /// </summary>
        private void cbFiliais_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count.isNotZero())
            {
                Filial filial= (Filial)e.AddedItems[0];

                if (filial.isSelected)
                {
                    filial.isSelected = false;
                    removeFilial(filial);
                }
                else
                {
                    addFilial(filial);
                    cbFiliais.Items.Refresh();
                    cbFiliais.SelectedItem = filialDefault;
                }
            }
        }

        /// <summary>
        /// A Codigo of zero is never added. Duplicates are detected by Codigo.
        /// </summary>
        public void addFilial(Filial filial)
        {
            if (filial.Codigo.isNotZero())
            {
                filial.isSelected = true;

                if (!listFilialSelected.Any(i => i.Codigo.Equals(filial.Codigo)))
                {
                    listFilialSelected.Add(filial);
                    setNomeFilialDefault();
                }

                filialDefault.isSelected = true;
            }
        }

        private void removeFilial(Filial filial)
        {
            listFilialSelected.Remove(filial);
            setNomeFilialDefault();
            refreshComboBoxFilial();
        }

        private void chkFilial_Checked(object sender, RoutedEventArgs e)
        {
            Filial filial = (Filial)((CheckBox)sender).DataContext;

            addFilial(filial);
            refreshComboBoxFilial();
        }

        /// <summary>
        /// Removal only runs for a hit-test-visible checkbox. The refresh inside removeFilial
        /// reselects filialDefault.
        /// </summary>
        private void chkFilial_Unchecked(object sender, RoutedEventArgs e)
        {
            if (((CheckBox)e.OriginalSource).IsHitTestVisible)
            {
                Filial filial = (Filial)((CheckBox)sender).DataContext;
                removeFilial(filial);
            }
        }      

        private void btnConfirmar_Click(object sender, RoutedEventArgs e) => saveForm();
        /// <summary>
        /// Return saves the form and leaves the window open, while Escape closes it without saving.
        /// </summary>
        private void Window_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Return))
                saveForm();
            else if (e.Key.Equals(System.Windows.Input.Key.Escape))
                Close();
        }


    }
}
