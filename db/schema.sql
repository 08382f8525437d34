-- Warehouse database (PostgreSQL). Load: psql -d zenlevik -f db/schema.sql
drop table if exists us, st, stlote, alv, bo, bi, impressora, sl;
create table us (username text primary key, password text not null, nome text, armazem int not null);
create table st (ref text primary key, design text, codigo text, unidade text, usalote boolean not null default false, refmaster text);
create table stlote (stlotestamp text primary key, ref text not null, lote text not null, validade date);
create table alv (alvstamp text primary key, identificacao text not null, armazem int not null, descricao text, multialveolo boolean not null default false);
create table bo (bostamp text primary key, ndos int not null, obrano int not null, dataobra timestamp not null default now(), nome text,
  armazem int not null, armazemdestino int, utz text, estado int not null default 0, ftid text, unique (ndos, obrano));
create table bi (bistamp text primary key, bostamp text not null references bo, ref text not null, design text, lote text,
  qtt numeric not null default 0, qttmov numeric not null default 0, alvstamp text, identificacao text);
create table impressora (id int primary key, nome text, endereco text not null);
-- stock movements: stock in hand is their sum; alvstamp null = the dock
create table sl (slstamp text primary key, ref text not null, lote text, armazem int not null, alvstamp text, identificacao text,
  qtt numeric not null, origem text, data timestamp not null default now());
