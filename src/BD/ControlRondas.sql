-- Tables of the guard-tour module (RON_*) and the step kinds, SQLite dialect.
CREATE TABLE RON_TipoPaso (ID INTEGER PRIMARY KEY, Nombre NVARCHAR(50) NOT NULL);
INSERT INTO RON_TipoPaso (ID, Nombre) VALUES (1, 'Tarjeta'), (2, 'Paso de ronda'), (3, 'Incidencia'), (4, 'Paso manual'), (5, 'Desconocido');

CREATE TABLE RON_Plantilla (ID INTEGER PRIMARY KEY, Nombre NVARCHAR(100), DuracionEstimada INT);
CREATE TABLE RON_MarcaPlantilla (ID INTEGER PRIMARY KEY, IDPlantilla INT NOT NULL REFERENCES RON_Plantilla(ID),
    IDRecurso INT NOT NULL REFERENCES REC_Recurso(ID), RetrasoEstimado INT NOT NULL, Orden INT);
CREATE TABLE RON_Incidencia (ID INTEGER PRIMARY KEY, IDRecurso INT NOT NULL REFERENCES REC_Recurso(ID),
    Nombre NVARCHAR(100), Descripcion NVARCHAR(500), Alerta BIT);

CREATE TABLE RON_Descarga (ID INTEGER PRIMARY KEY, Fecha DATETIME NOT NULL);
CREATE TABLE RON_Paso (ID INTEGER PRIMARY KEY, IDDescarga INT NOT NULL REFERENCES RON_Descarga(ID),
    Tipo TINYINT NOT NULL REFERENCES RON_TipoPaso(ID), Fecha DATETIME, Orden INT, IDRecurso INT REFERENCES REC_Recurso(ID),
    IDIncidencia INT REFERENCES RON_Incidencia(ID), Observaciones NVARCHAR(500), Procesada BIT NOT NULL DEFAULT 0, Comentario NVARCHAR(500));
CREATE TABLE RON_Ronda (ID INTEGER PRIMARY KEY, IDDescarga INT NOT NULL REFERENCES RON_Descarga(ID),
    IDPlantilla INT REFERENCES RON_Plantilla(ID), IDPersona INT REFERENCES PAC_Persona(ID), Manual BIT NOT NULL DEFAULT 0,
    FechaInicio DATETIME, FechaFin DATETIME, Minutos INT, Incidencias INT NOT NULL DEFAULT 0, Porcentaje INT,
    PasoInicial INT NOT NULL, PasoFinal INT NOT NULL);

-- Passes sent live by the guards' NFC phones.
CREATE TABLE RON_DescargaNFC (ID INTEGER PRIMARY KEY, IDPersona INT REFERENCES PAC_Persona(ID), Fecha DATETIME NOT NULL,
    IdRecursoTag INT REFERENCES REC_Recurso(ID), IdIncidencia INT REFERENCES RON_Incidencia(ID), Observaciones NVARCHAR(500), GUID NVARCHAR(40));
