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
    values (art, des, prec, mcost, catego, impu, unid, prove, preUnitario, current_date, 'Alta');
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
