/*
 * Finds an employee who holds a permission, and records each login as a Log_Acesso row stamped
 * with the local clock at the moment of the call.
 */
using System;
using System.Linq;
using Entity;

namespace BLL
{
    public static class FuncionarioBLL
    {
        /// <summary>
        /// Takes the first matching employee by name, so with several holders the result is the
        /// alphabetically first; with none it is null.
        /// </summary>
        public static Funcionario getComPermissao(int permissao) => CommonBLL.listar(
            "SELECT f.Ide, f.CryptoSenha FROM Funcionario f JOIN Funcionario_Permissao p ON p.IdeFuncionario = f.Ide WHERE p.Permissao = @permissao ORDER BY f.Nome LIMIT 1",
            r => new Funcionario { Ide = r.GetGuid(0), CryptoSenha = r.GetString(1) },
            ("@permissao", permissao)).FirstOrDefault();

        /// <summary>
        /// Registra o login do funcionário no sistema: funcionário, filial, versão, data e hora.
        /// </summary>
        public static void startLogin(Filial filial, Funcionario funcionario, string version, string cryptoSenha,
            bool opcao1, bool opcao2, bool opcao3, bool opcao4, bool opcao5, bool opcao6) => CommonBLL.executar(
            "INSERT INTO Log_Acesso (IdeFuncionario, Filial, Versao, DataHora) VALUES (@funcionario, @filial, @versao, @dataHora)",
            ("@funcionario", funcionario.Ide), ("@filial", filial.Codigo), ("@versao", version), ("@dataHora", DateTime.Now));
    }
}
