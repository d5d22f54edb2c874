-- As tabelas do banco do ETrade que o Monitor KDS lê e altera. Guids são gravados como texto.
CREATE TABLE IF NOT EXISTS Filial (
    Codigo INTEGER PRIMARY KEY,
    Nome TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS Funcionario (
    Ide TEXT PRIMARY KEY,
    Nome TEXT NOT NULL,
    CryptoSenha TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS Funcionario_Permissao (
    IdeFuncionario TEXT NOT NULL,
    Permissao INTEGER NOT NULL,
    PRIMARY KEY (IdeFuncionario, Permissao)
);

CREATE TABLE IF NOT EXISTS Log_Acesso (
    IdeFuncionario TEXT NOT NULL,
    Filial INTEGER NOT NULL,
    Versao TEXT NOT NULL,
    DataHora TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS Area_Impressao (
    Ide TEXT PRIMARY KEY,
    Nome TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS Setor (
    Ide TEXT PRIMARY KEY,
    Nome TEXT NOT NULL
);

-- Status: 0 em aberto, 1 pronto, 2 entregue, 3 cancelado (a confirmar pela cozinha), 4 cancelamento confirmado, 5 anulado.
CREATE TABLE IF NOT EXISTS Movimento_Produto_Kds (
    Ide TEXT PRIMARY KEY,
    Pedido INTEGER NOT NULL,
    Filial INTEGER NOT NULL,
    IdeAreaImpressao TEXT NOT NULL,
    IdeSetor TEXT NOT NULL,
    Produto TEXT NOT NULL,
    Quantidade REAL NOT NULL,
    Status INTEGER NOT NULL DEFAULT 0,
    DataHora TEXT NOT NULL
);
