-- The stored functions that the library calls as <schema>.sp_xxx. start.sh loads this file once
-- for rcis_uni and once for each taluka schema, with search_path naming that schema. Table names,
-- columns, values and conditions come from the callers as SQL text, as the callers build them.
-- Every write function returns the number of rows it changed in para_id.

create or replace function sp_select(para_table_name text, para_column_name text, para_condition_value text, para_order text)
returns refcursor language plpgsql as $$
declare
    result refcursor;
    query text := 'select ' || para_column_name || ' from ' || para_table_name;
begin
    if coalesce(para_condition_value, '') <> '' then
        query := query || ' where ' || para_condition_value;
    end if;
    if coalesce(para_order, '') <> '' then
        query := query || ' order by ' || para_order;
    end if;
    open result for execute query;
    return result;
end $$;

-- Callers name the columns para_column_name or para_set_column, and the values
-- para_column_value or para_condition_column.
create or replace function sp_insert(para_table_name text, para_column_name text default null, para_column_value text default null,
    para_set_column text default null, para_condition_column text default null, out para_id integer)
language plpgsql as $$
begin
    para_id := public.run_statement(public.insert_statement(para_table_name, coalesce(para_column_name, para_set_column), coalesce(para_column_value, para_condition_column)), null, null, null);
end $$;

create or replace function sp_insert_em(para_table_name text, para_login_id text, para_app_name text, para_column_name text default null,
    para_column_value text default null, para_set_column text default null, para_condition_column text default null, out para_id integer)
language plpgsql as $$
begin
    para_id := public.run_statement(public.insert_statement(para_table_name, coalesce(para_column_name, para_set_column), coalesce(para_column_value, para_condition_column)), para_table_name, para_login_id, para_app_name);
end $$;

-- Callers name the condition para_condition_column or para_condition.
create or replace function sp_update(para_table_name text, para_set_column text, para_condition_column text default null,
    para_condition text default null, out para_id integer)
language plpgsql as $$
begin
    para_id := public.run_statement('update ' || para_table_name || ' set ' || para_set_column || ' where ' || coalesce(para_condition_column, para_condition), null, null, null);
end $$;

create or replace function sp_update_em(para_table_name text, para_set_column text, para_condition_column text, para_login_id text,
    para_app_name text, out para_id integer)
language plpgsql as $$
begin
    para_id := public.run_statement('update ' || para_table_name || ' set ' || para_set_column || ' where ' || para_condition_column, para_table_name, para_login_id, para_app_name);
end $$;

create or replace function sp_delete(para_table_name text, para_condition_column text, out para_id integer)
language plpgsql as $$
begin
    para_id := public.run_statement('delete from ' || para_table_name || ' where ' || para_condition_column, null, null, null);
end $$;

create or replace function sp_delete_em(para_table_name text, para_login_id text, para_app_name text, para_condition_column text,
    out para_id integer)
language plpgsql as $$
begin
    para_id := public.run_statement('delete from ' || para_table_name || ' where ' || para_condition_column, para_table_name, para_login_id, para_app_name);
end $$;

-- Deletes the rows and keeps them in <table>_audit, without a login.
create or replace function sp_delete_insert_em(para_table_name text, para_condition_column text, out para_id integer)
language plpgsql as $$
begin
    para_id := public.run_statement('delete from ' || para_table_name || ' where ' || para_condition_column, para_table_name, null, null);
end $$;
