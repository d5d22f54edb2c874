/*
 * Drives a window that lists orders (PedidoKds) one page at a time. Each order shows its own inner
 * ListBox of products (MovimentoProdutoKds). Every load goes through
 * MovimentoProdutoKdsBLL.getPedidos with paginaAtual and monitorConfig, which also returns
 * totalPaginas. Loads happen at startup, on a 30-second DispatcherTimer, and after button or key
 * commands. Each reload tries to restore the selected order and product. Order commands change
 * status through the BLL and reload the page. Product commands remove the product from the
 * selected order in memory and reload only when that order becomes empty.
 * monitorConfig.StatusParaBusca switches the query between open and delivered items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using BLL;
using BLL.Configs;
using Entity;
using Entity.Enumerators;
using Util;
using Util.Extensions;

namespace MonitorKds {
    /// <summary>
    /// Lógica interna para MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window {
        /// <summary>
        /// Created once in configTimer and ticks every 30 seconds. Reload paths stop it while they
        /// work and start it again afterwards, so the interval is counted from the end of each
        /// reload.
        /// </summary>
        public DispatcherTimer timer;

        /// <summary>
        /// Read from XML in initializeComponent and passed to every getPedidos call.
        /// StatusParaBusca is changed by the delivered/active view commands. isBuscaPadrao()
        /// decides the page label format and what F2 and F3 do.
        /// </summary>
        private Entity.Configs.MonitorKdsConfig monitorConfig;
        private const String semNovosPedidos = "Sem novos pedidos!";
        private const String semPedidosEntregues = "Sem pedidos entregues!";
        /// <summary>
        /// The ItemsSource of lbPedidos, replaced by every reload. Its Count is the bound used when
        /// order selection wraps around in moveToRight and moveToLeft.
        /// </summary>
        private List<PedidoKds> listPedidoKds;

        /// <summary>
        /// Page numbers start at 1. totalPaginas is only written through the out parameter of
        /// getPedidos or reset to 1 by commands.
        /// </summary>
        private int paginaAtual;
        private int totalPaginas;

        /// <summary>
        /// The order here matters: initializeComponent has to run before the first getPedidos call
        /// because it is what sets monitorConfig.
        /// </summary>
        public MainWindow() {
            listPedidoKds = new List<PedidoKds>();
            paginaAtual = 1;
            totalPaginas = 1;

            initializeComponent();

            listPedidoKds = MovimentoProdutoKdsBLL.getPedidos(paginaAtual, monitorConfig, out totalPaginas);
            lbPedidos.ItemsSource = listPedidoKds;
            // When the first page has no orders, the order grid is hidden and the empty message is
            // shown instead.
            if (listPedidoKds.Count.isZero()) {
                gridPedidos.Visibility = Visibility.Collapsed;
                txtSemNovosPedidos.Visibility = Visibility.Visible;
            }
            txtPaginaAtual.Text = getStrPaginaAtual();
            focusFirstPedido();
            // The timer starts after the first load, so the first automatic reload comes 30
            // seconds after the window opens.
            configTimer();
        }

        /// <summary>
        /// Loads the XAML and starts a login session for the employee returned by
        /// getComPermissao(1) at filial 1, passing that employee's CryptoSenha. It then reads the
        /// monitor configuration. The lowercase name keeps it apart from the generated
        /// InitializeComponent, which it calls first.
        /// </summary>
        private void initializeComponent() {
            InitializeComponent();
            //log do usuário no sistema/////////////
            var funcionario = FuncionarioBLL.getComPermissao(1);
            FuncionarioBLL.startLogin(FilialBLL.get(1, false), funcionario, VersionETrade.version(), funcionario.CryptoSenha, false, false, false, false, true, false);
            //fim log
            monitorConfig = MonitorKdsConfigBLL.readXmlMonitorKds_Config();
        }

        #region Funções genericas de controle
        private void configTimer() {
            if (timer == null) {
                timer = new DispatcherTimer();
                // TimeSpan(hours, minutes, seconds), so 30 seconds.
                timer.Interval = new TimeSpan(0, 0, 30);
                timer.Tick += getNewPedidosAndSetSelection;
                timer.Start();
            }
        }
        /// <summary>
        /// Timer tick handler. It reloads the page keeping the selected order index. When the
        /// selected order has a product list, it reads the product index before the reload and
        /// reapplies it afterwards. Any exception is shown in bStatus and the timer is restarted,
        /// so polling continues after a failed load.
        /// </summary>
        private void getNewPedidosAndSetSelection(object sender, EventArgs e) {
            try {
                timer.Stop();
                // Read before refreshPedidos because the reload replaces ItemsSource and redraws
                // the containers, which loses the inner list's selection.
                var listBoxProdutosPedidoKdsSelected = getListBoxProdutosByPedidoKdsSelected();
                if (listBoxProdutosPedidoKdsSelected == null) {
                    refreshPedidos(lbPedidos.SelectedIndex);
                }
                else {
                    var indexProdutoKdsSelected = listBoxProdutosPedidoKdsSelected.SelectedIndex;
                    refreshPedidos(lbPedidos.SelectedIndex);
                    keepSelectionProdutoKds(indexProdutoKdsSelected);
                }

                timer.Start();
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
                timer.Start();
            }
        }
        /// <summary>
        /// Reload used after order-level status changes. The finally block restarts the timer even
        /// when the reload throws. The exception still goes to the caller, which shows it, and
        /// bStatus is cleared only on success.
        /// </summary>
        private void getPedidos() {
            timer.Stop();
            try {
                refreshPedidos(lbPedidos.SelectedIndex);
                bStatus.Content = string.Empty;
            }
            finally {
                timer.Start();
            }
        }
        /// <summary>
        /// Fetches the current page, rebinds it, and clamps the requested order index into range.
        /// With 3 orders, an index of 5 selects 2, and -1 (nothing selected) also selects the last
        /// order, 2. An empty page after the first steps back one page and calls itself with index
        /// 0. This repeats until a page has orders or page 1 is reached.
        /// </summary>
        private void refreshPedidos(int indexPedidoSelected = 0) {
            listPedidoKds = MovimentoProdutoKdsBLL.getPedidos(paginaAtual, monitorConfig, out totalPaginas);
            lbPedidos.ItemsSource = listPedidoKds;
            lbPedidos.Items.Refresh();

            if (listPedidoKds.Count.isNotZero()) {
                gridPedidos.Visibility = Visibility.Visible;
                txtSemNovosPedidos.Visibility = Visibility.Collapsed;
                lbPedidos.SelectedIndex = indexPedidoSelected <= (listPedidoKds.Count - 1) && indexPedidoSelected.isGreaterThanEqualToZero() ? indexPedidoSelected : (listPedidoKds.Count - 1);
                ((ListBoxItem)lbPedidos.ItemContainerGenerator.ContainerFromIndex(lbPedidos.SelectedIndex) ?? new ListBoxItem()).Focus();
            }
            else {
                // The recursion ends because paginaAtual drops by one on each call until it
                // reaches 1.
                if (!paginaAtual.Equals(1)) {
                    paginaAtual--;
                    refreshPedidos();
                }
                else {
                    gridPedidos.Visibility = Visibility.Collapsed;
                    txtSemNovosPedidos.Visibility = Visibility.Visible;
                }
            }
            // Runs on every level of the recursion, so the label ends up showing the page that was
            // finally loaded.
            txtPaginaAtual.Text = getStrPaginaAtual();
        }
        /// <summary>
        /// Selects the first order and gives keyboard focus to its container, but only if WPF has
        /// already generated that container.
        /// </summary>
        private void focusFirstPedido() {
            lbPedidos.Focus();
            lbPedidos.SelectedIndex = 0;

            ListBoxItem item = (ListBoxItem)lbPedidos.ItemContainerGenerator.ContainerFromIndex(0);
            if (item != null)
                item.Focus();
        }

        /// <summary>
        /// Reapplies a product index on the selected order's inner list. UpdateLayout makes the
        /// inner list build its items before the index is set. If the index no longer exists, the
        /// list reports -1 and the previous index is used. For example, after the last of 4
        /// products is removed, index 3 becomes 2.
        /// </summary>
        private void keepSelectionProdutoKds(int indexProdutoKdsSelected) {
            if (lbPedidos.SelectedIndex.isGreaterThanEqualToZero() && indexProdutoKdsSelected.isGreaterThanEqualToZero()) {
                var listBoxProdutosPedidoKdsSelected = getListBoxProdutosByPedidoKdsSelected();
                listBoxProdutosPedidoKdsSelected.UpdateLayout();
                listBoxProdutosPedidoKdsSelected.SelectedIndex = indexProdutoKdsSelected;
                if (listBoxProdutosPedidoKdsSelected.SelectedIndex.isLessThanZero())
                    listBoxProdutosPedidoKdsSelected.SelectedIndex = indexProdutoKdsSelected - 1;
                ((ListBoxItem)listBoxProdutosPedidoKdsSelected.ItemContainerGenerator.ContainerFromItem(listBoxProdutosPedidoKdsSelected.SelectedItem)).Focus();
            }
        }
        #endregion

        #region Shortcuts Buttons
        /// <summary>
        /// Pauses the timer while the modal settings dialog is open. The dialog receives the same
        /// monitorConfig instance. Afterwards the page is reloaded from the first order.
        /// </summary>
        private void callConfiguracoes() {
            try {
                timer.Stop();
                ConfiguracaoUI configuracaoUI = new ConfiguracaoUI(monitorConfig);
                configuracaoUI.ShowDialog();
                refreshPedidos(0);
                bStatus.Content = string.Empty;
                timer.Start();
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
                timer.Start();
            }
        }
        /// <summary>
        /// After the confirm dialog returns true, resets paging to 1/1, calls
        /// anulaAllMovimentoProdutoKds, reloads page 1 and switches to the empty view. ShowDialog
        /// returns a nullable bool, read here through Value. On cancel it only refocuses the first
        /// order.
        /// </summary>
        private void callLimparPedidos() {
            try {
                LimparPedidosUI limparPedidosUI = new LimparPedidosUI();
                if (limparPedidosUI.ShowDialog().Value) {
                    paginaAtual = totalPaginas = 1;
                    txtPaginaAtual.Text = getStrPaginaAtual();

                    MovimentoProdutoKdsBLL.anulaAllMovimentoProdutoKds(monitorConfig);
                    listPedidoKds = MovimentoProdutoKdsBLL.getPedidos(paginaAtual, monitorConfig, out totalPaginas);
                    lbPedidos.ItemsSource = listPedidoKds;
                    lbPedidos.Items.Refresh();
                    // The empty view is shown directly here, without checking how many orders the
                    // reload returned.
                    gridPedidos.Visibility = Visibility.Collapsed;
                    txtSemNovosPedidos.Visibility = Visibility.Visible;
                }
                else focusFirstPedido();
                bStatus.Content = string.Empty;
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Switches the query to Entregue status, goes back to page 1, and sets the empty-view text
        /// for delivered orders before reloading.
        /// </summary>
        private void callExibirPedidosEntregues() {
            try {
                monitorConfig.StatusParaBusca = (int)MovimentoProdutoKdsEnumerators.StatusProdutoKdsEnumerator.Entregue;
                // The chained assignment sets both values to 1. totalPaginas is then overwritten
                // by the reload's out parameter.
                totalPaginas = paginaAtual = 1;
                txtSemNovosPedidos.Text = semPedidosEntregues;
                refreshPedidos(0);
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Switches the query back to EmAberto status, with the same page reset and empty-view text
        /// swap as the delivered view.
        /// </summary>
        private void callExibirPedidosAtivos() {
            try {
                monitorConfig.StatusParaBusca = (int)MovimentoProdutoKdsEnumerators.StatusProdutoKdsEnumerator.EmAberto;
                totalPaginas = paginaAtual = 1;
                txtSemNovosPedidos.Text = semNovosPedidos;
                refreshPedidos(0);
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Manual reload (F8 or button) that selects the first order. The timer is paused around
        /// the reload and restarted whether or not it throws.
        /// </summary>
        private void callAtualizarPedidos() {
            try {
                timer.Stop();
                refreshPedidos(0);
                bStatus.Content = string.Empty;
                timer.Start();
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
                timer.Start();
            }
        }
        /// <summary>
        /// Jumps to page 1 and selects its first order. There is no try/catch here, so errors go to
        /// the calling key or button handler.
        /// </summary>
        private void callPrimeiraPagina() {
            paginaAtual = 1;
            refreshPedidos(0);
        }
        /// <summary>
        /// On page 1 it only refocuses the first order. Otherwise it loads the previous page,
        /// rebinds the list, updates the label and then focuses that page's first order.
        /// </summary>
        private void callPaginaAnterior() {
            try {
                if (!paginaAtual.Equals(1)) {
                    paginaAtual = paginaAtual - 1;
                    listPedidoKds = MovimentoProdutoKdsBLL.getPedidos(paginaAtual, monitorConfig, out totalPaginas);
                    lbPedidos.ItemsSource = listPedidoKds;
                    txtPaginaAtual.Text = getStrPaginaAtual();
                    bStatus.Content = string.Empty;
                }
                focusFirstPedido();
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Advances while below totalPaginas. Outside the default search it always advances, since
        /// the label shows no total there. The next page is fetched into a temporary list first,
        /// and if it is empty the page number is rolled back. For example, on page 3 of the
        /// delivered view, an empty page 4 leaves page 3 on screen. totalPaginas still takes the
        /// value returned by the empty fetch.
        /// </summary>
        private void callPaginaSeguinte() {
            try {
                if (paginaAtual < totalPaginas || monitorConfig.isNotBuscaPadrao()) {
                    paginaAtual++;
                    var pedidosPaginaSeguinte = MovimentoProdutoKdsBLL.getPedidos(paginaAtual, monitorConfig, out totalPaginas);

                    if (pedidosPaginaSeguinte.Any())
                        lbPedidos.ItemsSource = listPedidoKds = pedidosPaginaSeguinte;
                    else paginaAtual--;
                }
                focusFirstPedido();
                txtPaginaAtual.Text = getStrPaginaAtual();
                bStatus.Content = string.Empty;
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region PedidoKds
        /// <summary>
        /// Only acts on orders that are isAtivo or isPronto. It marks every product in the order
        /// and then reloads the page through getPedidos.
        /// </summary>
        private void setPedidoEntregue(PedidoKds pedidoKds) {
            try {
                if (pedidoKds != null && (pedidoKds.isAtivo || pedidoKds.isPronto)) {
                    MovimentoProdutoKdsBLL.setEntregueAllProdutoKdsInPedido(pedidoKds);
                    getPedidos();
                    bStatus.Content = string.Empty;
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Only acts on orders that are isAtivo. After the BLL call it redraws the bound items
        /// without querying again.
        /// </summary>
        private void setPedidoPronto(PedidoKds pedidoKds) {
            try {
                if (pedidoKds != null && pedidoKds.isAtivo) {
                    MovimentoProdutoKdsBLL.setProntoAllProdutosKdsInPedido(pedidoKds);
                    lbPedidos.Items.Refresh();
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Clears the status text before the attempt, so an earlier message does not stay next to a
        /// successful undo. Then it reloads the page and redraws the items.
        /// </summary>
        private void desfazerEntregaPedido(PedidoKds pedidoKds) {
            bStatus.Content = string.Empty;
            try {
                if (pedidoKds != null) {
                    MovimentoProdutoKdsBLL.desfazerEntregaPedido(pedidoKds);
                    getPedidos();
                    lbPedidos.Items.Refresh();
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// No null check here, so a null order raises NullReferenceException inside the try block
        /// and its message goes to bStatus. Orders that are not isCancelado are ignored.
        /// </summary>
        private void setPedidoCancelamentoConfirmado(PedidoKds pedidoKds) {
            try {
                if (pedidoKds.isCancelado) {
                    MovimentoProdutoKdsBLL.setCancelamentoConfirmadoPedidoKds(pedidoKds);
                    getPedidos();
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region ProdutosKds
        /// <summary>
        /// The product stays in its order; only the bound items are redrawn to reflect the new
        /// status.
        /// </summary>
        private void setMovimentoProdutoKdsPronto(MovimentoProdutoKds movimentoProdutoKds) {
            try {
                MovimentoProdutoKdsBLL.setPronto(movimentoProdutoKds);
                lbPedidos.Items.Refresh();
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// The index defaults to 0 for button clicks. Keyboard paths pass the product's current
        /// position so the selection stays near it.
        /// </summary>
        private void setMovimentoProdutoKdsEntregue(MovimentoProdutoKds movimentoProdutoKds, int index = 0) {
            try {
                MovimentoProdutoKdsBLL.setEntregue(movimentoProdutoKds);
                getPedidosIfPedidoSelectedIsEmpty(movimentoProdutoKds, index);
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Only cancelled products are confirmed. After confirming, the product is removed from the
        /// selected order in the same way as a delivery.
        /// </summary>
        private void confirmaCancelamentoMovimentoProdutoKds(MovimentoProdutoKds movimentoProdutoKds, int indexSelected = 0) {
            try {
                if (movimentoProdutoKds.isCancelado) {
                    MovimentoProdutoKdsBLL.setConfirmadoCancelamento(movimentoProdutoKds);
                    getPedidosIfPedidoSelectedIsEmpty(movimentoProdutoKds, indexSelected);
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Requires a non-null product with a non-empty Ide before undoing its delivery.
        /// </summary>
        private void desfazerEntregaProduto(MovimentoProdutoKds produtoKds, int index = 0) {
            try {
                if (produtoKds != null && produtoKds.Ide.isNotEmpty()) {
                    MovimentoProdutoKdsBLL.desfazerEntregaProduto(produtoKds);
                    getPedidosIfPedidoSelectedIsEmpty(produtoKds, index);
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Removes the product object from the selected order's in-memory list. If products remain,
        /// it redraws and restores the product index. If the order is now empty, it reloads the
        /// page. It works on lbPedidos.SelectedItem, which lbProdutoPedido_GotFocus and
        /// UniformGrid_PreviewMouseUp keep pointing at the order the user clicked.
        /// </summary>
        private void getPedidosIfPedidoSelectedIsEmpty(MovimentoProdutoKds movimentoProdutoKds, int indexSelected) {
            var pedidoKdsSelected = (PedidoKds)lbPedidos.SelectedItem;
            pedidoKdsSelected.ProdutosKds.Remove(movimentoProdutoKds);
            if (pedidoKdsSelected.ProdutosKds.Any()) {
                lbPedidos.Items.Refresh();
                keepSelectionProdutoKds(indexSelected);
            }
            else getPedidos();
        }
        #endregion

        #region Funcoes movimentos pelos pedidos e produtos kds
        /// <summary>
        /// Down key. If a product is already selected, the event is left unhandled so the inner
        /// list moves down normally. If none is selected, the event is handled and the first
        /// product is selected and focused.
        /// </summary>
        private void setFocusInListBoxProdutosKds(KeyEventArgs e) {
            try {
                var listBoxProdutosPedidoKdsSelected = getListBoxProdutosByPedidoKdsSelected();
                e.Handled = listBoxProdutosPedidoKdsSelected.SelectedItem == null;
                var item = (ListBoxItem)listBoxProdutosPedidoKdsSelected.ItemContainerGenerator.ContainerFromItem(listBoxProdutosPedidoKdsSelected.SelectedItem);
                if (item == null) {
                    item = (ListBoxItem)listBoxProdutosPedidoKdsSelected.ItemContainerGenerator.ContainerFromIndex(0);
                    listBoxProdutosPedidoKdsSelected.Focus();
                    listBoxProdutosPedidoKdsSelected.SelectedIndex = 0;
                    item.Focus();
                }
                else item.Focus();
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Right or Tab. Clears the product selection and moves to the next order, wrapping from
        /// the last to the first. With 4 orders, index 3 goes to 0.
        /// </summary>
        private void moveToRight(KeyEventArgs e) {
            try {
                e.Handled = true;
                var listBoxProdutosPedidoKdsSelected = getListBoxProdutosByPedidoKdsSelected();
                listBoxProdutosPedidoKdsSelected.UnselectAll();
                if (lbPedidos.SelectedIndex.Equals(listPedidoKds.Count - 1)) lbPedidos.SelectedIndex = 0;
                else lbPedidos.SelectedIndex++;
                setFocus();
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Left key. Moves to the previous order, wrapping from index 0 to Count - 1.
        /// </summary>
        private void moveToLeft(KeyEventArgs e) {
            try {
                e.Handled = true;
                var listBoxProdutosPedidoKdsSelected = getListBoxProdutosByPedidoKdsSelected();
                listBoxProdutosPedidoKdsSelected.UnselectAll();

                if (lbPedidos.SelectedIndex.isZero()) lbPedidos.SelectedIndex = (listPedidoKds.Count - 1);
                else lbPedidos.SelectedIndex--;
                setFocus();
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// GotFocus bubbles up from the inner product items too, so OriginalSource is checked.
        /// Product selection is cleared only when an order container itself takes focus.
        /// </summary>
        private void lbPedidos_GotFocus(object sender, RoutedEventArgs e) {
            try {
                var dataContext = e.OriginalSource.GetType().Equals(typeof(ListBoxItem))
                    ? ((ListBoxItem)e.OriginalSource).DataContext : null;

                if (dataContext != null && dataContext.GetType().Equals(typeof(PedidoKds))) {
                    var listBoxProdutosPedidoKdsSelected = getListBoxProdutosByPedidoKdsSelected();
                    listBoxProdutosPedidoKdsSelected.SelectedItem = null;
                    listBoxProdutosPedidoKdsSelected.UnselectAll();
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Moves keyboard focus to the container of the selected order.
        /// </summary>
        private void setFocus() => ((ListBoxItem)lbPedidos.ItemContainerGenerator.ContainerFromItem(lbPedidos.SelectedItem)).Focus();

        /// <summary>
        /// F5. Skips cancelled products. The index is read before the redraw and then reapplied,
        /// because the redraw drops the inner selection.
        /// </summary>
        private void setProdutoKdsProntoAndChangeSelection() {
            try {
                var listBoxProdutosPedidoKdsSelected = getListBoxProdutosByPedidoKdsSelected();
                var movimentoProdutoKds = (MovimentoProdutoKds)listBoxProdutosPedidoKdsSelected.SelectedItem;
                if (movimentoProdutoKds != null && movimentoProdutoKds.isNotCancelado) {
                    var indexProdutoKdsSelected = listBoxProdutosPedidoKdsSelected.SelectedIndex;
                    setMovimentoProdutoKdsPronto(movimentoProdutoKds);
                    keepSelectionProdutoKds(indexProdutoKdsSelected);
                }
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// F6. Skips cancelled products and passes the current index so the selection can be
        /// restored after the product is removed.
        /// </summary>
        private void setProdutoKdsEntregueAndChangeSelection() {
            try {
                var listBoxProdutosPedidoKdsSelected = getListBoxProdutosByPedidoKdsSelected();
                var movimentoProdutoKds = (MovimentoProdutoKds)listBoxProdutosPedidoKdsSelected.SelectedItem;
                if (movimentoProdutoKds != null && movimentoProdutoKds.isNotCancelado)
                    setMovimentoProdutoKdsEntregue(movimentoProdutoKds, listBoxProdutosPedidoKdsSelected.SelectedIndex);
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// F7. confirmaCancelamentoMovimentoProdutoKds decides whether the selected product is
        /// actually cancelled.
        /// </summary>
        private void setProdutoKdsCancelamentoConfirmadoAndChangeSelection() {
            try {
                var listBoxProdutosPedidoKdsSelected = getListBoxProdutosByPedidoKdsSelected();
                if (listBoxProdutosPedidoKdsSelected.SelectedItem != null)
                    confirmaCancelamentoMovimentoProdutoKds((MovimentoProdutoKds)listBoxProdutosPedidoKdsSelected.SelectedItem, listBoxProdutosPedidoKdsSelected.SelectedIndex);
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// F3 outside the default search. Undoes delivery of the selected product, if there is one.
        /// </summary>
        private void desfazerEntregaProdutoAndChangeSelection() {
            try {
                var listBoxProdutosPedidoKdsSelected = getListBoxProdutosByPedidoKdsSelected();
                var movimentoProdutoKds = (MovimentoProdutoKds)listBoxProdutosPedidoKdsSelected.SelectedItem;
                if (movimentoProdutoKds != null)
                    desfazerEntregaProduto(movimentoProdutoKds, listBoxProdutosPedidoKdsSelected.SelectedIndex);
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Eventos da janela e suas funções
        /// <summary>
        /// Key map while lbPedidos has focus. F2 and F3 act on the whole order in the default
        /// search, and undo deliveries in the other view. F10 is read from SystemKey because WPF
        /// reports it as Key.System with the real key in SystemKey.
        /// </summary>
        private void lbPedidos_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down)) setFocusInListBoxProdutosKds(e);
            else if (e.Key.Equals(Key.Up)) returnFocusToPedido(e);
            else if (e.Key.Equals(Key.Right) || e.Key.Equals(Key.Tab)) moveToRight(e);
            else if (e.Key.Equals(Key.Left)) moveToLeft(e);
            else if (e.Key.Equals(Key.F2)) {
                var pedido = (PedidoKds)lbPedidos.SelectedItem;
                // Marks the order ready in the default search; in the other view, undoes the
                // order's delivery.
                if (monitorConfig.isBuscaPadrao()) setPedidoPronto(pedido);
                else desfazerEntregaPedido(pedido);
            }
            else if (e.Key.Equals(Key.F3)) {
                // Marks the whole order delivered in the default search; in the other view, undoes
                // delivery of the selected product.
                if (monitorConfig.isBuscaPadrao()) setPedidoEntregue((PedidoKds)lbPedidos.SelectedItem);
                else desfazerEntregaProdutoAndChangeSelection();
            }
            else if (e.Key.Equals(Key.F4)) setPedidoCancelamentoConfirmado((PedidoKds)lbPedidos.SelectedItem);

            else if (e.Key.Equals(Key.F5)) setProdutoKdsProntoAndChangeSelection();
            else if (e.Key.Equals(Key.F6)) setProdutoKdsEntregueAndChangeSelection();
            else if (e.Key.Equals(Key.F7)) setProdutoKdsCancelamentoConfirmadoAndChangeSelection();

            else if (e.Key.Equals(Key.F9)) {
                e.Handled = true; //setar true para nao deixar o windows emitir um som de erro devido ao keydown
                callPaginaAnterior();
            }
            else if (e.SystemKey.Equals(Key.F10)) {
                e.Handled = true;
                // Marked handled so the F10 press ends here.
                callPaginaSeguinte();
            }
            else if (e.SystemKey.Equals(Key.N) && Keyboard.Modifiers.Equals(ModifierKeys.Alt))
                callPrimeiraPagina();
        }

        /// <summary>
        /// Window-level shortcuts. Alt+letter combinations arrive as Key.System, so the letter is
        /// read from SystemKey together with the Alt modifier.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.SystemKey.Equals(Key.C) && Keyboard.Modifiers.Equals(ModifierKeys.Alt)) callLimparPedidos();
            else if (e.SystemKey.Equals(Key.X) && Keyboard.Modifiers.Equals(ModifierKeys.Alt)) callConfiguracoes();
            else if (e.SystemKey.Equals(Key.V) && Keyboard.Modifiers.Equals(ModifierKeys.Alt)) callExibirPedidosEntregues();
            else if (e.SystemKey.Equals(Key.B) && Keyboard.Modifiers.Equals(ModifierKeys.Alt)) callExibirPedidosAtivos();
            else if (e.Key.Equals(Key.F8)) callAtualizarPedidos();
        }

        /// <summary>
        /// Up key. On the first product it clears the product selection, returns focus to the order
        /// and handles the event. On later products it leaves the event alone so the list moves up.
        /// When focus is on an order, the event is handled so it goes no further.
        /// </summary>
        private void returnFocusToPedido(KeyEventArgs e) {
            try {
                var dataContext = ((ListBoxItem)e.OriginalSource).DataContext;
                if (dataContext.GetType().Equals(typeof(MovimentoProdutoKds))) {
                    var listBoxProdutosPedidoKdsSelected = getListBoxProdutosByPedidoKdsSelected();

                    if (listBoxProdutosPedidoKdsSelected.SelectedIndex.isZero()) {
                        listBoxProdutosPedidoKdsSelected.SelectedIndex = -1;

                        ListBoxItem pedidoSelected = (ListBoxItem)lbPedidos.ItemContainerGenerator.ContainerFromIndex(lbPedidos.SelectedIndex);
                        pedidoSelected.Focus();
                        e.Handled = true;
                    }
                }
                else e.Handled = true;
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// In the default search the label is "page/total", for example "2/5". Otherwise it is just
        /// the page number, for example "2".
        /// </summary>
        private string getStrPaginaAtual() => monitorConfig.isBuscaPadrao() ?
            string.Format("{0}/{1}", paginaAtual, totalPaginas) : paginaAtual.toString();
        #endregion

        #region Eventos gerados pelos botões
        /// <summary>
        /// When a product list gets focus, its order (its DataContext) becomes the selected order.
        /// </summary>
        private void lbProdutoPedido_GotFocus(object sender, RoutedEventArgs e) => lbPedidos.SelectedItem = ((ListBox)sender).DataContext;

        private void btnConfiguracoes_Click(object sender, RoutedEventArgs e) => callConfiguracoes();
        private void btnLimparPedidos_Click(object sender, RoutedEventArgs e) => callLimparPedidos();
        private void btnExibirEntregues_Click(object sender, RoutedEventArgs e) => callExibirPedidosEntregues();
        private void btnExibirAtivos_Click(object sender, RoutedEventArgs e) => callExibirPedidosAtivos();
        private void btnAtualizar_Click(object sender, RoutedEventArgs e) => callAtualizarPedidos();

        private void btnInicio_Click(object sender, RoutedEventArgs e) => callPrimeiraPagina();
        private void btnAnterior_Click(object sender, RoutedEventArgs e) => callPaginaAnterior();
        private void btnProximo_Click(object sender, RoutedEventArgs e) => callPaginaSeguinte();

        private void btnPedidoEntregue_Click(object sender, RoutedEventArgs e) => setPedidoEntregue((PedidoKds)((Button)sender).DataContext);
        private void btnPedidoPronto_Click(object sender, RoutedEventArgs e) => setPedidoPronto((PedidoKds)((Button)sender).DataContext);

        private void btnConfirmarCancelamento_Click(object sender, RoutedEventArgs e) => setPedidoCancelamentoConfirmado((PedidoKds)((Button)sender).DataContext);
        private void btnDesfazerStatus_Click(object sender, RoutedEventArgs e) => desfazerEntregaPedido((PedidoKds)((Button)sender).DataContext);

        /// <summary>
        /// Hides the clicked button before updating the product's status.
        /// </summary>
        private void btnProdutoPronto_Click(object sender, RoutedEventArgs e) {
            ((Button)sender).Visibility = Visibility.Collapsed;
            setMovimentoProdutoKdsPronto((MovimentoProdutoKds)((Button)sender).DataContext);
        }
        private void btnProdutoEntregue_Click(object sender, RoutedEventArgs e) => setMovimentoProdutoKdsEntregue((MovimentoProdutoKds)((Button)sender).DataContext);
        private void btnProdutoCancelado_Click(object sender, RoutedEventArgs e) => confirmaCancelamentoMovimentoProdutoKds((MovimentoProdutoKds)((Button)sender).DataContext);
        private void btnDesfazerEntregaProduto_Click(object sender, RoutedEventArgs e) => desfazerEntregaProduto((MovimentoProdutoKds)((Button)sender).DataContext);
        #endregion

        #region METODOS PARA CLICAR NO UNIFORMGRID E PEGAR O FOCO
        //funcao para pegar o listbox ListBoxProdutosPedido de acordo com o listBox lbPedidos
        private ListBox getListBoxProdutosByPedidoKdsSelected() {
            // Returns null when no order is selected or its container has not been generated.
            ListBoxItem pedido = (ListBoxItem)lbPedidos.ItemContainerGenerator.ContainerFromItem(lbPedidos.SelectedItem);

            return GetDescendantByType<ListBox>(pedido);
        }
        /// <summary>
        /// Depth-first search of the visual tree for the first element whose type is exactly T;
        /// subclasses of T do not match. ApplyTemplate is called first so that template parts are
        /// present before the children are walked. Returns null when nothing matches.
        /// </summary>
        public static T GetDescendantByType<T>(Visual element) where T : Visual {
            if (element == null) return default(T);
            if (element.GetType().Equals(typeof(T)))
                return (T)element;
            Visual foundElement = null;
            if (element is FrameworkElement)
                (element as FrameworkElement).ApplyTemplate();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++) {
                Visual visual = (Visual)VisualTreeHelper.GetChild(element, i);
                foundElement = GetDescendantByType<T>(visual);
                if (foundElement != null)
                    return (T)foundElement;
            }
            return (T)foundElement;
        }
        /// <summary>
        /// A click that lands on an order's ScrollViewer (its empty area) selects that order
        /// through the ScrollViewer's DataContext.
        /// </summary>
        private void UniformGrid_PreviewMouseUp(object sender, MouseButtonEventArgs e) {
            if (e.OriginalSource.GetType().Equals(typeof(ScrollViewer))) {
                var pedido = (PedidoKds)((ScrollViewer)e.OriginalSource).DataContext;
                lbPedidos.SelectedItem = pedido;
            }
        }
        #endregion
    }
}
