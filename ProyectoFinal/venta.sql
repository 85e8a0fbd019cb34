-- Tables of venta.mdb, columns in the order the program reads them by index.
CREATE TABLE usuario (id_usuario INTEGER PRIMARY KEY, usuario TEXT, contraseña TEXT, nivel TEXT);
CREATE TABLE niveles (id INTEGER PRIMARY KEY, nivel TEXT);
CREATE TABLE productos (id_producto INTEGER PRIMARY KEY, nombre TEXT, precio INTEGER, existencia INTEGER,
                        id_departamento INTEGER, imagen TEXT);
CREATE TABLE venta_usuario (Id_venta INTEGER, id_venta_user INTEGER, producto TEXT, cantidad INTEGER,
                            total INTEGER, fecha TEXT);
INSERT INTO niveles VALUES (1, 'A'), (2, 'U');
INSERT INTO usuario VALUES (1000, 'admin', 'admin', 'A');
INSERT INTO productos VALUES
  (1, 'Televisor', 7000, 10, 2, 'televisor.png'),
  (2, 'Laptop', 12000, 5, 2, 'laptop.png'),
  (3, 'Refrigerador', 9000, 4, 3, 'refrigerador.png'),
  (4, 'Lavadora', 6500, 6, 3, 'lavadora.png');
