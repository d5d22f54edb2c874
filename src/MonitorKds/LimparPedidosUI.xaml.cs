/*
 * Password dialog that returns true only when the typed password, lowercased, appears in the
 * configured SenhasLimparPedidos list. Enter or the button confirms, and Escape cancels with
 * false. A wrong password keeps the dialog open and shows a status message.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BLL.Configs;

namespace MonitorKds
{
    /// <summary>
    /// Interaction logic for LimparPedidosUI.xaml
    /// </summary>
    public partial class LimparPedidosUI : Window
    {
        public LimparPedidosUI()
        {
            InitializeComponent();
            passwordLimparPedidos.Focus();
        }

        private void confirmar()
        {
            // The configuration is re-read on every attempt. Only the typed text is lowercased, so
            // a stored entry with uppercase letters can never match.
            if (MonitorKdsConfigBLL.readXmlMonitorKds_Config().SenhasLimparPedidos.Contains(passwordLimparPedidos.Password.ToLower()))
            {
                this.DialogResult = true;
                this.Close();
            }
            else
            {
                bStatus.Content = "Senha incorreta.";
            }
        }        

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            confirmar();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                confirmar();
            }
            else if (e.Key.Equals(Key.Escape))
            {
                this.DialogResult = false;
                this.Close();
            }
        }
    }
}
