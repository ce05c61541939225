-- Esquema MariaDB de la base de datos del módulo de plazas (tablas, vista VPLA_AsignacionPlaza y filas del sistema).
-- Se carga en una base de datos vacía: mysql BASE < Esquema.sql

CREATE TABLE PAC_Imagen (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nombre VARCHAR(255) NULL,
  Imagen LONGBLOB NULL,
  Icono32 LONGBLOB NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE PAC_Persona (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nombre VARCHAR(100) NOT NULL,
  Apellido1 VARCHAR(100) NULL,
  Apellido2 VARCHAR(100) NULL,
  -- Como PAC_Persona.NombreCompleto: nombre y apellidos, saltando los vacíos.
  NombreCompleto VARCHAR(302) AS (CONCAT_WS(' ', NULLIF(Nombre, ''), NULLIF(Apellido1, ''), NULLIF(Apellido2, ''))) VIRTUAL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE CLI_Cliente (
  ID INT NOT NULL PRIMARY KEY,
  FOREIGN KEY (ID) REFERENCES PAC_Persona (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE PAC_Calendario (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nombre VARCHAR(100) NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE PAC_DiaCalendario (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IDCalendario INT NOT NULL,
  Fecha DATE NOT NULL,
  UNIQUE (IDCalendario, Fecha),
  FOREIGN KEY (IDCalendario) REFERENCES PAC_Calendario (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE PLA_TipoAsistencia (
  ID INT NOT NULL PRIMARY KEY,
  Nombre VARCHAR(100) NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE PLA_TipoEstadoPlaza (
  ID TINYINT UNSIGNED NOT NULL PRIMARY KEY,
  Nombre VARCHAR(50) NOT NULL
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE PLA_ServicioPlaza (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nombre VARCHAR(100) NOT NULL,
  Descripcion VARCHAR(255) NULL,
  Codigo VARCHAR(20) NULL,
  IDImagen INT NULL,
  IDTipoAsistencia INT NOT NULL,
  IDCalendarioAsignacion INT NULL,
  Ocupable BOOLEAN NOT NULL DEFAULT 0,
  Reservable BOOLEAN NOT NULL DEFAULT 0,
  Bloqueable BOOLEAN NOT NULL DEFAULT 0,
  Modificable BOOLEAN NOT NULL DEFAULT 1,
  Eliminable BOOLEAN NOT NULL DEFAULT 1,
  PermitirVariasPlazasPorCliente BOOLEAN NOT NULL DEFAULT 0,
  FOREIGN KEY (IDImagen) REFERENCES PAC_Imagen (ID),
  FOREIGN KEY (IDTipoAsistencia) REFERENCES PLA_TipoAsistencia (ID),
  FOREIGN KEY (IDCalendarioAsignacion) REFERENCES PAC_Calendario (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE PLA_TipoPlaza (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IDServicioPlaza INT NOT NULL,
  Nombre VARCHAR(100) NOT NULL,
  Descripcion VARCHAR(255) NULL,
  FOREIGN KEY (IDServicioPlaza) REFERENCES PLA_ServicioPlaza (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE PLA_Plaza (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IDTipoPlaza INT NOT NULL,
  Nombre VARCHAR(100) NOT NULL,
  Descripcion VARCHAR(255) NULL,
  FOREIGN KEY (IDTipoPlaza) REFERENCES PLA_TipoPlaza (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE PLA_TurnoServicioPlaza (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IDServicioPlaza INT NOT NULL,
  Nombre VARCHAR(100) NOT NULL,
  Descripcion VARCHAR(255) NULL,
  HoraInicio INT NOT NULL,
  MinutoInicio INT NOT NULL,
  HoraFin INT NOT NULL,
  MinutoFin INT NOT NULL,
  FOREIGN KEY (IDServicioPlaza) REFERENCES PLA_ServicioPlaza (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE PLA_TipoMotivoAsignacion (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IDServicioPlaza INT NOT NULL,
  Nombre VARCHAR(100) NOT NULL,
  Descripcion VARCHAR(255) NULL,
  FOREIGN KEY (IDServicioPlaza) REFERENCES PLA_ServicioPlaza (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Minutos desde medianoche (0 a 1440); vacíos, todo el día. FechaFin vacía: sin fin.
CREATE TABLE PLA_AsignacionPlaza (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IDPlaza INT NOT NULL,
  IDCliente INT NULL,
  IDTipoEstadoPlaza TINYINT UNSIGNED NOT NULL,
  IDTipoMotivoAsignacion INT NULL,
  FechaInicio DATETIME(6) NOT NULL,
  FechaFin DATETIME(6) NULL,
  MinutoInicio INT NULL,
  MinutoFin INT NULL,
  Lunes BOOLEAN NOT NULL,
  Martes BOOLEAN NOT NULL,
  Miercoles BOOLEAN NOT NULL,
  Jueves BOOLEAN NOT NULL,
  Viernes BOOLEAN NOT NULL,
  Sabado BOOLEAN NOT NULL,
  Domingo BOOLEAN NOT NULL,
  Observaciones TEXT NULL,
  FOREIGN KEY (IDPlaza) REFERENCES PLA_Plaza (ID),
  FOREIGN KEY (IDCliente) REFERENCES CLI_Cliente (ID),
  FOREIGN KEY (IDTipoEstadoPlaza) REFERENCES PLA_TipoEstadoPlaza (ID),
  FOREIGN KEY (IDTipoMotivoAsignacion) REFERENCES PLA_TipoMotivoAsignacion (ID)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Asignaciones con sus nombres, para el planning (FPlanningPlazas) y los buscadores.
-- Codigo y Cliente se forman como PLA_AsignacionPlaza.Codigo y PAC_Persona.NombreCompleto.
CREATE VIEW VPLA_AsignacionPlaza AS
SELECT a.ID AS IDAsignacionPlaza,
  CONCAT(IF(COALESCE(s.Codigo, '') = '', '', CONCAT(s.Codigo, '-')), LPAD(a.ID, GREATEST(6, LENGTH(a.ID)), '0')) AS Codigo,
  s.ID AS IDServicioPlaza, s.Nombre AS ServicioPlaza,
  t.ID AS IDTipoPlaza, t.Nombre AS TipoPlaza,
  p.ID AS IDPlaza, p.Nombre AS Plaza,
  a.IDTipoEstadoPlaza, e.Nombre AS TipoEstadoPlaza,
  a.IDTipoMotivoAsignacion, m.Nombre AS TipoMotivoAsignacion,
  a.IDCliente, pe.NombreCompleto AS Cliente,
  a.FechaInicio, a.FechaFin, a.MinutoInicio, a.MinutoFin,
  IF(a.MinutoInicio IS NULL, '', CONCAT(LPAD(a.MinutoInicio DIV 60, 2, '0'), ':', LPAD(a.MinutoInicio MOD 60, 2, '0'), ' - ',
    LPAD(a.MinutoFin DIV 60, 2, '0'), ':', LPAD(a.MinutoFin MOD 60, 2, '0'))) AS TextoRangoHorario,
  a.Lunes, a.Martes, a.Miercoles, a.Jueves, a.Viernes, a.Sabado, a.Domingo,
  a.Observaciones
FROM PLA_AsignacionPlaza a
  JOIN PLA_Plaza p ON p.ID = a.IDPlaza
  JOIN PLA_TipoPlaza t ON t.ID = p.IDTipoPlaza
  JOIN PLA_ServicioPlaza s ON s.ID = t.IDServicioPlaza
  JOIN PLA_TipoEstadoPlaza e ON e.ID = a.IDTipoEstadoPlaza
  LEFT JOIN PLA_TipoMotivoAsignacion m ON m.ID = a.IDTipoMotivoAsignacion
  LEFT JOIN PAC_Persona pe ON pe.ID = a.IDCliente;

-- Filas del sistema: estados (PLA_TipoEstadoPlaza.EnumTipoSistema) y tipos de asistencia (PLA_TipoAsistencia.EnumTipoSistema).
INSERT INTO PLA_TipoEstadoPlaza (ID, Nombre) VALUES (1, 'Reservada'), (2, 'Ocupada'), (3, 'Bloqueada');
INSERT INTO PLA_TipoAsistencia (ID, Nombre) VALUES
  (-1, 'Por meses'), (-2, 'Por días'), (-3, 'Por horas'), (-4, 'Por medias horas'), (-5, 'Por cuartos de hora'), (-6, 'Por turnos');
