CREATE TABLE SUCURSALES (
    COD_SUCURSAL varchar(10) NOT NULL PRIMARY KEY,
    NOMBRE_SUCURSAL varchar(100),
    ACTIVO bit,
    SERVIDOR varchar(50),
    DIRECCION varchar(200),
    TELEFONO varchar(20),
    SUC_II varchar(10),
    COD_TIPO_REST varchar(10),
    ID_REGION tinyint,
    NRO_SILLAS int
);

CREATE TABLE CUPON_PROMO (
    NRO_CUPON varchar(50) NOT NULL PRIMARY KEY,
    ID_PROMO varchar(20),
    FECHA datetime NOT NULL,
    FACTURA decimal(18, 2) NOT NULL,
    NUM_AUTORIZACION varchar(50),
    COD_SUCURSAL varchar(10),
    NIT varchar(20),
    RAZON_SOCIAL varchar(200),
    ENVIADO bit NOT NULL
);
