-- Stand-in for the product's own tables that the module reads (PAC_, REC_, PLA_), SQLite dialect.
CREATE TABLE PAC_Imagen (ID INTEGER PRIMARY KEY, Nombre NVARCHAR(100), Imagen BLOB);
CREATE TABLE PAC_Persona (ID INTEGER PRIMARY KEY, NombreCompleto NVARCHAR(200), IDImagen INT REFERENCES PAC_Imagen(ID), CodigoTarjeta NVARCHAR(20));

CREATE TABLE REC_TipoRecurso (ID INTEGER PRIMARY KEY, Nombre NVARCHAR(100), IDImagen INT REFERENCES PAC_Imagen(ID));
INSERT INTO REC_TipoRecurso (ID, Nombre, IDImagen) VALUES (-69, 'Etiqueta de incidencias', 0), (-70, 'Etiqueta de rondas', 0),
    (-71, 'Botón de rondas', 0), (-80, 'Lector NFC', 0);
CREATE TABLE REC_Recurso (ID INTEGER PRIMARY KEY, IDTipoRecurso INT NOT NULL REFERENCES REC_TipoRecurso(ID), IDZona INT,
    Nombre NVARCHAR(100), NSerie NVARCHAR(100), Descripcion NVARCHAR(500), Configuracion TEXT);

CREATE TABLE PLA_TipoPlaza (ID INTEGER PRIMARY KEY, Nombre NVARCHAR(100));
CREATE TABLE PLA_Plaza (ID INTEGER PRIMARY KEY, Nombre NVARCHAR(100), Descripcion NVARCHAR(500), IDTipoPlaza INT REFERENCES PLA_TipoPlaza(ID));
CREATE TABLE PLA_TipoZona (ID INTEGER PRIMARY KEY, Nombre NVARCHAR(100), IDImagen INT REFERENCES PAC_Imagen(ID), IDTipoPlaza INT REFERENCES PLA_TipoPlaza(ID));
CREATE TABLE PLA_Zona (ID INTEGER PRIMARY KEY, IDPadre INT REFERENCES PLA_Zona(ID), Nombre NVARCHAR(100), Descripcion NVARCHAR(500),
    EsPlano BIT NOT NULL DEFAULT 0, IDTipoZona INT REFERENCES PLA_TipoZona(ID), IDPlaza INT REFERENCES PLA_Plaza(ID),
    IDImagen INT REFERENCES PAC_Imagen(ID), Posicion INT);
