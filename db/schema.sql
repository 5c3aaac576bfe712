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
