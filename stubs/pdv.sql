-- Stand-in for the other ETrade programs (the point of sale and the back office): it writes what they would into the database, for trying the Monitor KDS. Run it after src/BLL/Schema.sql.
INSERT INTO Filial (Codigo, Nome) VALUES (1, 'Matriz'), (2, 'Filial Centro');

INSERT INTO Setor (Ide, Nome) VALUES
    ('5e70a001-0000-4000-8000-000000000001', 'Salão'),
    ('5e70a001-0000-4000-8000-000000000002', 'Delivery');

INSERT INTO Area_Impressao (Ide, Nome) VALUES
    ('a1ea0001-0000-4000-8000-000000000001', 'Cozinha'),
    ('a1ea0001-0000-4000-8000-000000000002', 'Bar');

INSERT INTO Funcionario (Ide, Nome, CryptoSenha) VALUES ('f0c10001-0000-4000-8000-000000000001', 'Gerente', 'e10adc3949ba59abbe56e057f20f883e');
INSERT INTO Funcionario_Permissao (IdeFuncionario, Permissao) VALUES ('f0c10001-0000-4000-8000-000000000001', 1);

-- Status 0: em aberto; 3: cancelado no PDV, à espera da confirmação da cozinha.
INSERT INTO Movimento_Produto_Kds (Ide, Pedido, Filial, IdeAreaImpressao, IdeSetor, Produto, Quantidade, Status, DataHora) VALUES
    ('0b0e0001-0000-4000-8000-000000000001', 101, 1, 'a1ea0001-0000-4000-8000-000000000001', '5e70a001-0000-4000-8000-000000000001', 'X-Burger', 2, 0, datetime('now', 'localtime', '-30 minutes')),
    ('0b0e0001-0000-4000-8000-000000000002', 101, 1, 'a1ea0001-0000-4000-8000-000000000001', '5e70a001-0000-4000-8000-000000000001', 'Batata frita', 1, 0, datetime('now', 'localtime', '-30 minutes')),
    ('0b0e0001-0000-4000-8000-000000000003', 101, 1, 'a1ea0001-0000-4000-8000-000000000002', '5e70a001-0000-4000-8000-000000000001', 'Suco de laranja', 2, 0, datetime('now', 'localtime', '-30 minutes')),
    ('0b0e0001-0000-4000-8000-000000000004', 102, 1, 'a1ea0001-0000-4000-8000-000000000001', '5e70a001-0000-4000-8000-000000000002', 'Pizza calabresa', 1, 0, datetime('now', 'localtime', '-25 minutes')),
    ('0b0e0001-0000-4000-8000-000000000005', 102, 1, 'a1ea0001-0000-4000-8000-000000000002', '5e70a001-0000-4000-8000-000000000002', 'Refrigerante', 2, 0, datetime('now', 'localtime', '-25 minutes')),
    ('0b0e0001-0000-4000-8000-000000000006', 103, 1, 'a1ea0001-0000-4000-8000-000000000001', '5e70a001-0000-4000-8000-000000000001', 'Filé à parmegiana', 1, 0, datetime('now', 'localtime', '-20 minutes')),
    ('0b0e0001-0000-4000-8000-000000000007', 103, 1, 'a1ea0001-0000-4000-8000-000000000001', '5e70a001-0000-4000-8000-000000000001', 'Salada', 1, 3, datetime('now', 'localtime', '-20 minutes')),
    ('0b0e0001-0000-4000-8000-000000000008', 104, 2, 'a1ea0001-0000-4000-8000-000000000001', '5e70a001-0000-4000-8000-000000000001', 'Frango grelhado', 1, 0, datetime('now', 'localtime', '-15 minutes')),
    ('0b0e0001-0000-4000-8000-000000000009', 104, 2, 'a1ea0001-0000-4000-8000-000000000002', '5e70a001-0000-4000-8000-000000000001', 'Cerveja', 3, 0, datetime('now', 'localtime', '-15 minutes')),
    ('0b0e0001-0000-4000-8000-000000000010', 105, 2, 'a1ea0001-0000-4000-8000-000000000001', '5e70a001-0000-4000-8000-000000000002', 'Pizza marguerita', 1, 0, datetime('now', 'localtime', '-10 minutes')),
    ('0b0e0001-0000-4000-8000-000000000011', 105, 2, 'a1ea0001-0000-4000-8000-000000000001', '5e70a001-0000-4000-8000-000000000002', 'Esfiha', 6, 0, datetime('now', 'localtime', '-10 minutes')),
    ('0b0e0001-0000-4000-8000-000000000012', 106, 1, 'a1ea0001-0000-4000-8000-000000000001', '5e70a001-0000-4000-8000-000000000001', 'Omelete', 1, 0, datetime('now', 'localtime', '-5 minutes')),
    ('0b0e0001-0000-4000-8000-000000000013', 106, 1, 'a1ea0001-0000-4000-8000-000000000002', '5e70a001-0000-4000-8000-000000000001', 'Café', 2, 0, datetime('now', 'localtime', '-5 minutes'));
