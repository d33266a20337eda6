-- Intranetu8: the tables and stored procedures that the procedures in this folder use,
-- in the SQL Server dialect that MariaDB reads in its MSSQL mode. Loading it again keeps the data.

-- Activities configuration of each user (ConfSist 'ACT'); ConfVisAct: S week, M month, A year.
CREATE TABLE IF NOT EXISTS [ACTCONF10] (
  [ConfSist]   VARCHAR(20) NOT NULL,
  [UseCod]     VARCHAR(40) NOT NULL,
  [ConfVisAct] CHAR(1) NULL,
  PRIMARY KEY ([ConfSist], [UseCod])
);

-- Boards and their owner.
CREATE TABLE IF NOT EXISTS [TABLERO] (
  [TABL_ID]             BIGINT NOT NULL PRIMARY KEY,
  [TABL_USUARIO]        VARCHAR(40) NULL,
  [TABL_USUARIO_EMAIL]  VARCHAR(100) NULL,
  [TABL_USUARIO_NOMBRE] VARCHAR(100) NULL
);

-- The users permitted on each board.
CREATE TABLE IF NOT EXISTS [TABLEROPERMISO] (
  [TABL_ID]           BIGINT NOT NULL,
  [TABL_PERM_USUARIO] VARCHAR(40) NOT NULL,
  [TABL_PERM_EMAIL]   VARCHAR(100) NULL,
  [TABL_PERM_NOMCOM]  VARCHAR(100) NOT NULL,
  PRIMARY KEY ([TABL_ID], [TABL_PERM_USUARIO])
);

-- The collaborators (OrgCUseCod) of each boss (OrgJUseCod).
CREATE TABLE IF NOT EXISTS [ORGANIGRAMA] (
  [OrgJUseCod] VARCHAR(40) NOT NULL,
  [OrgCUseCod] VARCHAR(40) NOT NULL,
  PRIMARY KEY ([OrgJUseCod], [OrgCUseCod])
);

-- Activities, with the time from start to end in minutes.
CREATE TABLE IF NOT EXISTS [ACTIVIDAD] (
  [ActId]     BIGINT NOT NULL PRIMARY KEY,
  [ActInicio] DATETIME NOT NULL,
  [ActFin]    DATETIME NULL,
  [ActTiempo] INT NULL
);

DELIMITER //

-- The codes of a boss's collaborators, as a JSON array (NULL when he has none).
CREATE OR REPLACE PROCEDURE [usp_lista_colaboradores] (IN [OrgJUseCod] VARCHAR(40), OUT [Json] LONGTEXT)
BEGIN
  SELECT JSON_ARRAYAGG([OrgCUseCod] ORDER BY [OrgCUseCod]) INTO [Json]
    FROM [ORGANIGRAMA] WHERE [ORGANIGRAMA].[OrgJUseCod] = [OrgJUseCod];
END //

-- Fills in the elapsed time of each activity that has ended.
CREATE OR REPLACE PROCEDURE [usp_calculo_tiempo_actividad] ()
BEGIN
  UPDATE [ACTIVIDAD] SET [ActTiempo] = TIMESTAMPDIFF(MINUTE, [ActInicio], [ActFin]) WHERE [ActFin] IS NOT NULL;
END //

DELIMITER ;
