/*
 * Employee key and CryptoSenha value, as read by FuncionarioBLL.
 */
using System;

namespace Entity
{
    public class Funcionario
    {
        public Guid Ide { get; set; }
        public string CryptoSenha { get; set; }
    }
}
