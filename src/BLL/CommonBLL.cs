/*
 * Holds the process's single SQLite connection string and runs every query on a connection of its
 * own. handleArguments must run first: it sets the string and applies the embedded schema. After
 * that, executar and listar each open, use and close their own connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

namespace BLL
{
    public static class CommonBLL
    {
        private static string conexao;

        /// <summary>
        /// O primeiro argumento, quando há, é o arquivo do banco; sem ele, ETrade.db na pasta atual.
        /// </summary>
        public static void handleArguments(string[] args, string version)
        {
            conexao = new SqliteConnectionStringBuilder { DataSource = args.Length > 0 ? args[0] : "ETrade.db" }.ToString();
            // The schema script is read from a resource embedded in this assembly and runs as one
            // batch on every start.
            using (var schema = new StreamReader(typeof(CommonBLL).Assembly.GetManifestResourceStream("BLL.Schema.sql")))
                executar(schema.ReadToEnd());
        }

        internal static int executar(string sql, params (string nome, object valor)[] parametros)
        {
            using (var connection = new SqliteConnection(conexao))
            using (var command = getCommand(connection, sql, parametros))
                return command.ExecuteNonQuery();
        }

        internal static List<T> listar<T>(string sql, Func<SqliteDataReader, T> ler, params (string nome, object valor)[] parametros)
        {
            var lista = new List<T>();
            using (var connection = new SqliteConnection(conexao))
            using (var command = getCommand(connection, sql, parametros))
            using (var reader = command.ExecuteReader())
                while (reader.Read()) lista.Add(ler(reader));
            return lista;
        }

        private static SqliteCommand getCommand(SqliteConnection connection, string sql, (string nome, object valor)[] parametros)
        {
            connection.Open();
            var command = connection.CreateCommand();
            command.CommandText = sql;
            // Guids are bound in their text form, so they match the text keys that rows inserted
            // here hold and the same text getFiltro in MovimentoProdutoKdsBLL writes into SQL.
            foreach (var (nome, valor) in parametros)
                command.Parameters.AddWithValue(nome, valor is Guid ? valor.ToString() : valor);
            return command;
        }
    }
}
