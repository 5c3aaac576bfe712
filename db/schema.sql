-- PostgreSQL schema of calnenix: the tables the controllers read and write and, as functions of the same
-- name, the stored procedures they exec (stubs/SqlClient.cs turns "exec name @a,@b" into
-- "select * from name(@a,@b)"). Unquoted names fold to lower case; the stand-in looks columns up ignoring case.

-- Catalogs
create table garantias (
    id serial primary key,
    garantia text not null
);
insert into garantias (garantia) values ('Anticipo'), ('Cumplimiento'), ('Vicios Ocultos');

create table adjudicacion (
    id serial primary key,
    adjudicacion text not null
);
insert into adjudicacion (adjudicacion) values
    ('Licitacion Publica'), ('Invitacion a cuando menos tres personas'), ('Adjudicacion Directa');

create table cte (
    id serial primary key,
    Cliente text,
    Nombre text,
    RFC text,
    Descripcion1 text,
    Direccion text,
    CodigoPostal text
);

-- Articles
create table Articulos (
    ID serial primary key,
    Articulo text,
    Descripcion1 text,
    MonedaPrecio text,
    MonedaCosto text,
    Categoria text,
    Impuesto1 integer,
    Unidad text,
    Proveedor text,
    Precio2 numeric,
    ultimoCambio date,
    Alta date,
    Estatus text
);

create function IS_AltaArt(art text, des text, prec text, mcost text, catego text, impu integer, unid text,
                           prove text, preUnitario real) returns void language sql as $$
    insert into Articulos (Articulo, Descripcion1, MonedaPrecio, MonedaCosto, Categoria, Impuesto1, Unidad,
                           Proveedor, Precio2, Alta, Estatus)
    values (art, des, prec, mcost, catego, impu, unid, prove, preUnitario::text::numeric, current_date, 'Alta');
$$;

create function is_CambioArticulos(id integer, descripcion1 text, unidad text, precio text, categoria text)
    returns void language sql as $$
    update Articulos set Descripcion1 = $2, Unidad = $3, Precio2 = $4::numeric, Categoria = $5, ultimoCambio = current_date
     where ID = $1;
$$;

create function S_PagerProductosSearch(pagina integer, parametro text) returns setof Articulos language sql as $$
    select * from Articulos
     where Estatus <> 'Baja' and (Articulo ilike '%' || parametro || '%' or Descripcion1 ilike '%' || parametro || '%')
     order by ID limit 15 offset (pagina - 1) * 15;
$$;

create function S_CuentoPagerSearch(parametro text) returns table (NRegistros bigint) language sql as $$
    select count(*) from Articulos
     where Estatus <> 'Baja' and (Articulo ilike '%' || parametro || '%' or Descripcion1 ilike '%' || parametro || '%');
$$;

-- Providers
create table proveedor (
    ID serial primary key,
    Proveedor text,
    Rama text,
    Nombre text,
    Direccion text,
    Direccion_numero text,
    Delegacion text,
    Colonia text,
    Poblacion text,
    Estado text,
    Pais text,
    CodigoPostal text,
    Contacto text,
    Telefono text,
    Email text,
    RFC text,
    Zona_de_impuesto text,
    Condiciones text,
    Horatio_de_Revision text,
    Dia_de_Pago text,
    Referencias text,
    Estatus text,
    Alta date
);

create function IS_AltaProv(Proveedor text, Rama text, Nombre text, Direccion text, Direccion_numero text,
                            Delegacion text, Colonia text, Poblacion text, Estado text, Pais text,
                            CodigoPostal text, Contacto text, Telefono text, Email text, RFC text,
                            Zona_de_impuesto text, Condiciones text, Horatio_de_Revision text, Dia_de_Pago text,
                            Referencias text) returns void language sql as $$
    insert into proveedor (Proveedor, Rama, Nombre, Direccion, Direccion_numero, Delegacion, Colonia, Poblacion,
                           Estado, Pais, CodigoPostal, Contacto, Telefono, Email, RFC, Zona_de_impuesto,
                           Condiciones, Horatio_de_Revision, Dia_de_Pago, Referencias, Estatus, Alta)
    values (Proveedor, Rama, Nombre, Direccion, Direccion_numero, Delegacion, Colonia, Poblacion, Estado, Pais,
            CodigoPostal, Contacto, Telefono, Email, RFC, Zona_de_impuesto, Condiciones, Horatio_de_Revision,
            Dia_de_Pago, Referencias, 'Alta', current_date);
$$;

create function Is_BusquedaProv(pagina integer, parametro text) returns setof proveedor language sql as $$
    select * from proveedor
     where Estatus <> 'Baja' and (Proveedor ilike '%' || parametro || '%' or Nombre ilike '%' || parametro || '%')
     order by ID limit 15 offset (pagina - 1) * 15;
$$;

create function Is_ContadorProv(parametro text) returns table (NRegistros bigint) language sql as $$
    select count(*) from proveedor
     where Estatus <> 'Baja' and (Proveedor ilike '%' || parametro || '%' or Nombre ilike '%' || parametro || '%');
$$;

-- Requisitions, their lines, their two authorizations
create table is_requisicion (
    id serial primary key,
    requisicion text,
    NombreRequisicion text,
    idobra integer not null default 0,
    nombreObra text,
    solicita text,
    Observaciones text,
    almacen text,
    fecha date not null default current_date,
    autorizar1 integer not null default 0,
    autorizar2 integer not null default 0,
    comentarios1 text not null default '',
    comentarios2 text not null default '',
    mandarautorizar text  -- '1' or '0' once sent to authorize; AlterAut writes it as a number
);

create function Insert_is_requisicion(requisicion text, NombreRequisicion text, idObra integer, nombreObra text,
                                      solicita text, Observaciones text, almacen text)
    returns table (ID integer) language sql as $$
    insert into is_requisicion (requisicion, NombreRequisicion, idobra, nombreObra, solicita, Observaciones, almacen)
    values (requisicion, NombreRequisicion, idObra, nombreObra, solicita, Observaciones, almacen)
    returning id;
$$;

create function IS_SElectRequisPG(pagina integer, parametro text) returns setof is_requisicion language sql as $$
    select * from is_requisicion
     where requisicion ilike '%' || parametro || '%' or nombreObra ilike '%' || parametro || '%'
        or solicita ilike '%' || parametro || '%'
     order by id limit 15 offset (pagina - 1) * 15;
$$;

create function IS_SElectRequisPG_Cont(parametro text) returns table (NRegistros bigint) language sql as $$
    select count(*) from is_requisicion
     where requisicion ilike '%' || parametro || '%' or nombreObra ilike '%' || parametro || '%'
        or solicita ilike '%' || parametro || '%';
$$;

create table is_requisicionD (
    id serial primary key,
    idrequisicion integer not null default 0,
    Cantidad integer not null default 0,
    Cantidad_pendiente integer not null default 0,
    Codigo text,
    Descripcion text,
    EQUIPOHERRAMIENTA_cost real not null default 0,
    Estatus text,
    IDobra integer not null default 0,
    MANOOBRA_cost real not null default 0,
    MAT_cost real not null default 0,
    Unidad text,
    cantidad_solicitada integer not null default 0,
    fecha_entrega text,
    precio1 numeric not null default 0, proveedor1 text not null default '', IDprov1 integer not null default 0,
    precio2 numeric not null default 0, proveedor2 text not null default '', IDprov2 integer not null default 0,
    precio3 numeric not null default 0, proveedor3 text not null default '', IDprov3 integer not null default 0,
    precio4 numeric not null default 0, proveedor4 text not null default '', IDprov4 integer not null default 0,
    precio5 numeric not null default 0, proveedor5 text not null default '', IDprov5 integer not null default 0,
    precioselec numeric not null default 0
);

create function insert_is_requisicionD(id integer, Cantidad integer, Cantidad_pendiente integer, Codigo text,
                                       Descripcion text, EQUIPOHERRAMIENTA_cost real, Estatus text, IDobra integer,
                                       MANOOBRA_cost real, MAT_cost real, Unidad text, cantidad_solicitada integer,
                                       fecha_entrega text) returns void language sql as $$
    insert into is_requisicionD (idrequisicion, Cantidad, Cantidad_pendiente, Codigo, Descripcion,
                                 EQUIPOHERRAMIENTA_cost, Estatus, IDobra, MANOOBRA_cost, MAT_cost, Unidad,
                                 cantidad_solicitada, fecha_entrega)
    values (id, Cantidad, Cantidad_pendiente, Codigo, Descripcion, EQUIPOHERRAMIENTA_cost, Estatus, IDobra,
            MANOOBRA_cost, MAT_cost, Unidad, cantidad_solicitada, fecha_entrega);
$$;

-- Works, their warehouses and guarantees
create table obras (
    id serial primary key,
    nombreObra text, codigoObra text, SocioCliente text, Anticipo text, LicitacionAdjudicacion text,
    ValorGarantia text, PorcentajeAnticipo text, Observacion text, TazonSocialCliente text, RFC text,
    Fecha_SolApertura text, DireccionRazonsocial text, descripcionOT text, tipoObra text, estatus text,
    anioApertura integer not null default 0, codigoCliente text, NombreCliente text, CTEHabitual text,
    CodOferta text, Divisa text, CodEmpleadoJefeObra text, DuracionEstimada text,
    Importe numeric not null default 0, HorasPropuesas text, TipoCambio numeric not null default 0,
    FactMateriales text, FactManoObra text, FactEquipos text, DLSFactManoObra text,
    CostMateriales numeric not null default 0, DLSMateriales text,
    CostEquipos numeric not null default 0, PorcEquipos text, DLSEquipos text,
    CostMODirecta numeric not null default 0, PorcMODirecta text, DLSMODirecta text,
    CostSubcontratas numeric not null default 0, PorcSubcontratas text, DLSSubcontratas text,
    CostMedAuxSys numeric not null default 0, PorcMedAuxSys text, DLSMedAuxSys text,
    CostMOIndirecta numeric not null default 0, DLSMOIndirecta text,
    CostOtrosIndirectos numeric not null default 0, PorcOtrosIndirectos text, DLSOtrosIndirectos text,
    CosteTotal text, PorcMargenBruto text, PorcGastosOficinasCentrales numeric not null default 0,
    GastosFinancieros text, PorcGastosFinancieros numeric not null default 0, MargenNeto text, PorcMargenNeto text,
    Almacen text
);

create table Almacenes (
    id serial primary key,
    id_Obra integer not null,
    CodigoAlmacen text
);

create table Garantias_Obra (
    id serial primary key,
    IDObra integer not null,
    Garantia text,
    valor text
);

-- A new work, and its warehouse ALM-<id> kept in obras.Almacen.
create function IS_InsertObra(nombreObra text, codigoObra text, SocioCliente text, Anticipo text,
    LicitacionAdjudicacion text, ValorGarantia text, PorcentajeAnticipo text, Observacion text,
    TazonSocialCliente text, RFC text, Fecha_SolApertura text, DireccionRazonsocial text, descripcionOT text,
    tipoObra text, estatus text, anioApertura integer, codigoCliente text, NombreCliente text, CTEHabitual text,
    CodOferta text, TipoMoneda text, CodEmpleadoJefeObra text, DuracionEstimada text, Importe numeric,
    HorasPropuesas text, TipoCambio numeric, FactMateriales text, FactManoObra text, FactEquipos text,
    DLSFactManoObra text, CostMateriales numeric, DLSMateriales text, CostEquipos numeric, PorcEquipos text,
    DLSEquipos text, CostMODirecta numeric, PorcMODirecta text, DLSMODirecta text, CostSubcontratas numeric,
    PorcSubcontratas text, DLSSubcontratas text, CostMedAuxSys numeric, PorcMedAuxSys text, DLSMedAuxSys text,
    CostMOIndirecta numeric, DLSMOIndirecta text, CostOtrosIndirectos numeric, PorcOtrosIndirectos text,
    DLSOtrosIndirectos text, CosteTotal text, PorcMargenBruto text, PorcGastosOficinasCentrales numeric,
    GastosFinancieros text, PorcGastosFinancieros numeric, MargenNeto text, PorcMargenNeto text)
    returns table (id integer, Almacen text) language sql as $$
    insert into obras (id, nombreObra, codigoObra, SocioCliente, Anticipo, LicitacionAdjudicacion, ValorGarantia,
        PorcentajeAnticipo, Observacion, TazonSocialCliente, RFC, Fecha_SolApertura, DireccionRazonsocial,
        descripcionOT, tipoObra, estatus, anioApertura, codigoCliente, NombreCliente, CTEHabitual, CodOferta, Divisa,
        CodEmpleadoJefeObra, DuracionEstimada, Importe, HorasPropuesas, TipoCambio, FactMateriales, FactManoObra,
        FactEquipos, DLSFactManoObra, CostMateriales, DLSMateriales, CostEquipos, PorcEquipos, DLSEquipos,
        CostMODirecta, PorcMODirecta, DLSMODirecta, CostSubcontratas, PorcSubcontratas, DLSSubcontratas,
        CostMedAuxSys, PorcMedAuxSys, DLSMedAuxSys, CostMOIndirecta, DLSMOIndirecta, CostOtrosIndirectos,
        PorcOtrosIndirectos, DLSOtrosIndirectos, CosteTotal, PorcMargenBruto, PorcGastosOficinasCentrales,
        GastosFinancieros, PorcGastosFinancieros, MargenNeto, PorcMargenNeto, Almacen)
    values (nextval('obras_id_seq'), $1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17,
        $18, $19, $20, $21, $22, $23, $24, $25, $26, $27, $28, $29, $30, $31, $32, $33, $34, $35, $36, $37, $38,
        $39, $40, $41, $42, $43, $44, $45, $46, $47, $48, $49, $50, $51, $52, $53, $54, $55, $56,
        'ALM-' || currval('obras_id_seq'));
    insert into Almacenes (id_Obra, CodigoAlmacen) values (currval('obras_id_seq'), 'ALM-' || currval('obras_id_seq'));
    select currval('obras_id_seq')::integer, 'ALM-' || currval('obras_id_seq');
$$;

create function insert_Garantia(id integer, name text, valor text) returns void language sql as $$
    insert into Garantias_Obra (IDObra, Garantia, valor) values ($1, $2, $3);
$$;

create function is_BusquedaObra(pagina integer, parametro text) returns setof obras language sql as $$
    select * from obras
     where nombreObra ilike '%' || parametro || '%' or codigoObra ilike '%' || parametro || '%'
     order by id limit 15 offset (pagina - 1) * 15;
$$;

create function is_ContadorObra(parametro text) returns table (NRegistros bigint) language sql as $$
    select count(*) from obras
     where nombreObra ilike '%' || parametro || '%' or codigoObra ilike '%' || parametro || '%';
$$;

-- A warehouse with the columns of its work.
create view almacenes_obras as
    select a.id, a.id_Obra, a.CodigoAlmacen, o.nombreObra, o.codigoObra, o.SocioCliente, o.Anticipo,
           o.LicitacionAdjudicacion, o.ValorGarantia, o.PorcentajeAnticipo, o.Observacion, o.TazonSocialCliente,
           o.RFC, o.Fecha_SolApertura, o.DireccionRazonsocial, o.descripcionOT, o.tipoObra, o.estatus, o.Almacen
      from Almacenes a join obras o on o.id = a.id_Obra;

create function IS_SElectAlm(pagina integer, parametro text) returns setof almacenes_obras language sql as $$
    select * from almacenes_obras
     where CodigoAlmacen ilike '%' || parametro || '%' or nombreObra ilike '%' || parametro || '%'
     order by id limit 15 offset (pagina - 1) * 15;
$$;

create function select_Almpg(parametro text) returns table (NRegistros bigint) language sql as $$
    select count(*) from almacenes_obras
     where CodigoAlmacen ilike '%' || parametro || '%' or nombreObra ilike '%' || parametro || '%';
$$;

-- Insumos of a work, with the five supplier prices
create table is_insumos (
    ID serial primary key,
    IDobra integer not null default 0,
    Codigo text,
    Concepto text,
    Unidad text,
    Cantidad integer not null default 0,
    MAT_cost real not null default 0,
    MANOOBRA_cost real not null default 0,
    EQUIPOHERRAMIENTA_cost real not null default 0,
    MED_AUXI_SIS real not null default 0,
    COSTE_MO_INDIRECTA real not null default 0,
    COSTE_OTROS_INDIRECTOS real not null default 0,
    cantidad_solicitada integer not null default 0,
    Cantidad_pendiente integer not null default 0,
    Estatus text,
    Categoria text,
    almacen text,
    precio1 numeric not null default 0, proveedor1 text not null default '', IDprov1 integer not null default 0,
    precio2 numeric not null default 0, proveedor2 text not null default '', IDprov2 integer not null default 0,
    precio3 numeric not null default 0, proveedor3 text not null default '', IDprov3 integer not null default 0,
    precio4 numeric not null default 0, proveedor4 text not null default '', IDprov4 integer not null default 0,
    precio5 numeric not null default 0, proveedor5 text not null default '', IDprov5 integer not null default 0,
    precioselec numeric not null default 0
);

create function IS_InsertInsumos(id integer, Codigo text, Concepto text, Unidad text, Cantidad integer,
                                 COSTO_MATERIAL real, COSTE_MO_DIRECTA real, GASTOS_SUBCONTRATOS real,
                                 Categoria text, almacen text = '', MED_AUXI_SIS real = 0,
                                 COSTE_MO_INDIRECTA real = 0, COSTE_OTROS_INDIRECTOS real = 0)
    returns void language sql as $$
    insert into is_insumos (IDobra, Codigo, Concepto, Unidad, Cantidad, MAT_cost, MANOOBRA_cost,
                            EQUIPOHERRAMIENTA_cost, Categoria, almacen, MED_AUXI_SIS, COSTE_MO_INDIRECTA,
                            COSTE_OTROS_INDIRECTOS, Cantidad_pendiente, cantidad_solicitada)
    values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $5, 0);
$$;

-- Supplier prices of an insumo, also put on the work's requisition lines of that Codigo.
-- A real becomes numeric through its text, which keeps it to the cent (real::numeric keeps six digits).
create function IS_InsumoPRec(idobra integer, codigo text, precio real, correoProveedor text, precio2 real,
                              correoProve2 text, precio3 real, correoProv3 text, precio4 real, correoprov4 text,
                              precio5 real, correoprov5 text, idprov1 integer, idprov2 integer, idprov3 integer,
                              idprov4 integer, idprov5 integer, selec real) returns void language sql as $$
    update is_insumos
       set precio1 = $3::text::numeric, proveedor1 = $4, precio2 = $5::text::numeric, proveedor2 = $6,
           precio3 = $7::text::numeric, proveedor3 = $8, precio4 = $9::text::numeric, proveedor4 = $10,
           precio5 = $11::text::numeric, proveedor5 = $12,
           IDprov1 = $13, IDprov2 = $14, IDprov3 = $15, IDprov4 = $16, IDprov5 = $17, precioselec = $18::text::numeric
     where IDobra = $1 and Codigo = $2;
    update is_requisicionD
       set precio1 = $3::text::numeric, proveedor1 = $4, precio2 = $5::text::numeric, proveedor2 = $6,
           precio3 = $7::text::numeric, proveedor3 = $8, precio4 = $9::text::numeric, proveedor4 = $10,
           precio5 = $11::text::numeric, proveedor5 = $12,
           IDprov1 = $13, IDprov2 = $14, IDprov3 = $15, IDprov4 = $16, IDprov5 = $17, precioselec = $18::text::numeric
     where IDobra = $1 and Codigo = $2;
$$;

create function actualizacionSoloPrec(idobra integer, codigo text, precio real, precio2 real, precio3 real,
                                      precio4 real, precio5 real, selec real) returns void language sql as $$
    update is_insumos
       set precio1 = $3::text::numeric, precio2 = $4::text::numeric, precio3 = $5::text::numeric,
           precio4 = $6::text::numeric, precio5 = $7::text::numeric, precioselec = $8::text::numeric
     where IDobra = $1 and Codigo = $2;
    update is_requisicionD
       set precio1 = $3::text::numeric, precio2 = $4::text::numeric, precio3 = $5::text::numeric,
           precio4 = $6::text::numeric, precio5 = $7::text::numeric, precioselec = $8::text::numeric
     where IDobra = $1 and Codigo = $2;
$$;

-- Purchase orders and their lines (comprasD.id is the purchase's id)
create table Compras (
    id serial primary key,
    OC_PEDIDO text, Direccion text, Atencionde text, Transporte text, FormaPag text, Modalidad text,
    TerminosPago text, Penalidad text, tcambio text, Proveedor text, Nombre text, NombreObra text,
    NombreProveedor text, NombreRequisicion text,
    subtotal real not null default 0, iva real not null default 0, total real not null default 0,
    almacen text
);

create function IS_InsertCompra(OC_PEDIDO text, Direccion text, Atencionde text, Transporte text, FormaPag text,
                                Modalidad text, TerminosPago text, Penalidad text, tcambio text, Proveedor text,
                                Nombre text, NombreObra text, NombreProveedor text, NombreRequisicion text,
                                subtotal real, iva real, total real, almacen text)
    returns table (id integer) language sql as $$
    insert into Compras (OC_PEDIDO, Direccion, Atencionde, Transporte, FormaPag, Modalidad, TerminosPago, Penalidad,
                         tcambio, Proveedor, Nombre, NombreObra, NombreProveedor, NombreRequisicion, subtotal, iva,
                         total, almacen)
    values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16, $17, $18)
    returning id;
$$;

create function procPG_Compras(pagina integer, parametro text) returns setof Compras language sql as $$
    select * from Compras
     where OC_PEDIDO ilike '%' || parametro || '%' or NombreProveedor ilike '%' || parametro || '%'
        or NombreObra ilike '%' || parametro || '%'
     order by id limit 15 offset (pagina - 1) * 15;
$$;

create function PG_Compras_registros(parametro text) returns table (NRegistros bigint) language sql as $$
    select count(*) from Compras
     where OC_PEDIDO ilike '%' || parametro || '%' or NombreProveedor ilike '%' || parametro || '%'
        or NombreObra ilike '%' || parametro || '%';
$$;

create table comprasD (
    id integer not null,
    Cantidad integer not null default 0,
    Cantidad_pendiente integer not null default 0,
    Codigo text,
    Descripcion text,
    EQUIPOHERRAMIENTA_cost integer not null default 0,
    Estatus text,
    IDobra integer not null default 0,
    MANOOBRA_cost integer not null default 0,
    MAT_cost integer not null default 0,
    Unidad text,
    cantidad_solicitada integer not null default 0,
    idrequisicion integer not null default 0,
    fecha_entrega text,
    PU real not null default 0,
    importe numeric not null default 0,
    Almacen text,
    Impuesto1 real not null default 0
);

-- A line of purchase id from InsertCompraController (15 arguments).
create function IS_InsertCompraD(id integer, Cantidad integer, Cantidad_pendiente integer, Codigo text,
                                 Descripcion text, EQUIPOHERRAMIENTA_cost integer, Estatus text, IDobra integer,
                                 MANOOBRA_cost integer, MAT_cost integer, Unidad text, cantidad_solicitada integer,
                                 idrequisicion integer, fecha_entrega text, PU real) returns void language sql as $$
    insert into comprasD (id, Cantidad, Cantidad_pendiente, Codigo, Descripcion, EQUIPOHERRAMIENTA_cost, Estatus,
                          IDobra, MANOOBRA_cost, MAT_cost, Unidad, cantidad_solicitada, idrequisicion,
                          fecha_entrega, PU, importe)
    values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $2 * $15::text::numeric);
$$;

-- A line of purchase ID for article Articulo at unit price Costo, from DefaultController (6 arguments).
create function IS_InsertCompraD(ID integer, Cantidad integer, Almacen text, Articulo text, Costo real,
                                 Impuesto1 real) returns void language sql as $$
    insert into comprasD (id, Cantidad, Almacen, Codigo, PU, Impuesto1, importe)
    values ($1, $2, $3, $4, $5, $6, $2 * $5::text::numeric);
$$;

-- Receptions of purchases and their products
create table Recepcion (
    id serial primary key,
    REC_OC text,
    Proveedor text,
    ReferenciaProveedor text,
    FechaREC text,
    Almacen text,
    ID_COMPRA integer not null,
    Evidencia text,
    Estatus text
);

create function InsertRecepcion(REC_OC text, Proveedor text, ReferenciaProveedor text, FechaREC text, Almacen text,
                                ID_COMPRA integer, Evidencia text) returns table (id integer) language sql as $$
    insert into Recepcion (REC_OC, Proveedor, ReferenciaProveedor, FechaREC, Almacen, ID_COMPRA, Evidencia)
    values ($1, $2, $3, $4, $5, $6, $7)
    returning id;
$$;

create table ProductREC (
    ID_RECEPCION integer not null,
    Cantidad integer, Cantidad_pendiente integer, Codigo text, Descripcion text, EQUIPOHERRAMIENTA_cost real,
    Estatus text, IDobra integer, MANOOBRA_cost real, MAT_cost real, Unidad text, cantidad_solicitada text,
    idrequisicion integer, fecha_entrega text, importe real, CantidadRecepcionada integer
);

create function insert_ProductREC(ID_RECEPCION integer, Cantidad integer, Cantidad_pendiente integer, Codigo text,
                                  Descripcion text, EQUIPOHERRAMIENTA_cost real, Estatus text, IDobra integer,
                                  MANOOBRA_cost real, MAT_cost real, Unidad text, cantidad_solicitada text,
                                  idrequisicion integer, fecha_entrega text, importe real,
                                  CantidadRecepcionada integer) returns void language sql as $$
    insert into ProductREC values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15, $16);
$$;

-- Supplier invoice data
create table RecepcionDatos (
    id serial primary key,
    FacturaProveedor text,
    fechaTomaRevision text,
    Estatus text,
    Proveedor text
);

create function Insert_RecepcionDatos(FacturaProveedor text, fechaTomaRevision text, Proveedor text)
    returns void language sql as $$
    insert into RecepcionDatos (FacturaProveedor, fechaTomaRevision, Proveedor) values ($1, $2, $3);
$$;

-- Warehouse movements
create table Movimientos_Almacen (
    id serial primary key,
    Movimiento text,
    Concepto text,
    Cantidad real,
    Clave_Art text,
    Alm_Destino text
);

create function insertMovAlm(movimiento text, concepto text, cantidad real, claveArt text, almDestino text)
    returns void language sql as $$
    insert into Movimientos_Almacen (Movimiento, Concepto, Cantidad, Clave_Art, Alm_Destino) values ($1, $2, $3, $4, $5);
$$;

-- Transport data
create table Demo_data (
    id serial primary key,
    Solicitud text,
    referencia1 text,
    referencia2 text,
    transporte text,
    chofer text,
    estatus text,
    Fecha text
);

create function nuevo_insert_Demo_Data(solicitud text, Referencia1 text, Referencia2 text, linea_transporte text,
                                       chofer text, fecha_act text) returns void language sql as $$
    insert into Demo_data (Solicitud, referencia1, referencia2, transporte, chofer, Fecha) values ($1, $2, $3, $4, $5, $6);
$$;
