-- The shared schemas of a village database: rcis_uni (linkage and master tables), mhrorako_tel,
-- and the two helpers in public that the write functions of functions.sql use.

create schema rcis_uni;
create schema mhrorako_tel;

-- "insert into <table>[(<columns>)] values (<values>)"; no column list when columns is empty.
create function public.insert_statement(table_name text, columns text, column_values text) returns text
language sql immutable as $$
    select 'insert into ' || table_name || coalesce('(' || nullif(columns, '') || ')', '') || ' values (' || column_values || ')'
$$;

-- Runs one insert, update or delete and returns the rows it changed. Given a table that has a
-- <table>_audit beside it (the table's columns, then login_id and app_name), the changed rows
-- are also copied there with the login id and app name.
create function public.run_statement(statement text, audited_table text, login_id text, app_name text) returns integer
language plpgsql as $$
declare
    changed integer;
begin
    if to_regclass(audited_table || '_audit') is null then
        execute statement;
    else
        execute 'with changed as (' || statement || ' returning *) insert into ' || audited_table
            || '_audit select changed.*, $1, $2 from changed' using login_id, app_name;
    end if;
    get diagnostics changed = row_count;
    return changed;
end $$;

create table rcis_uni.error_log (sr serial primary key, login_id text, app_name text, form_name text, method_name text,
    date_time timestamp, error_code text, error_dtls text, custom_message text, db_ip text, web_ip text, ccode text, mut_no text);
create table rcis_uni.error_details (login_id text, form_name text, date_time text, error_code text, error_dtls text);
create table rcis_uni.error_master (error_code text, error_mar text);
create table rcis_uni.tblarticlemaster (article_code text, mut_name text);
create table rcis_uni.m_taluka (district_code text, district_name text, taluka_code text, taluka_name text);
create table rcis_uni.tbldrama_secondphase_status (district_code text, taluka_code text, mutaudit_delete_status boolean,
    mut_delete_status boolean, crop_audit_delete_status boolean, crop_delete_status boolean, signing_delete_status boolean,
    history_delete_status boolean, auditsch_delete_status boolean);
create table rcis_uni.login_master (loginid text, loginpassword text, sevarth_id text, username text);
create table rcis_uni.dsc_tokenmaster (sevarth_id text, token_no text);
create table rcis_uni.dsc_tokenmaster_history (like rcis_uni.dsc_tokenmaster);
create table rcis_uni.mac_master (sevarth_id text, mac_address text);
create table rcis_uni.mac_master_history (like rcis_uni.mac_master);
create table mhrorako_tel.holder_detail (ccode text, fname text, mname text, lname text, aadhar_no text);

-- The village's mutation register for one year of ref_date1 and, when alteration details is 1,
-- the mut_kharedi lines of those mutations.
create function rcis_uni.sp_getdataset_6a(para_schema_name text, para_ccode text, para_para_alteration_details integer, para_year text)
returns setof refcursor language plpgsql as $$
declare
    register refcursor;
    details refcursor;
    mutations text := format('select * from %I.mutregister where ccode=$1 and extract(year from ref_date1)=$2::integer', para_schema_name);
begin
    open register for execute mutations || ' order by mut_no' using para_ccode, para_year;
    return next register;
    if para_para_alteration_details = 1 then
        open details for execute format('select * from %I.mut_kharedi where ccode=$1 and mut_no in (select mut_no from (%s) as m) order by mut_no',
            para_schema_name, mutations) using para_ccode, para_year;
        return next details;
    end if;
end $$;
