-- The tables of one taluka schema, with its two schema-bound functions. start.sh creates the
-- schema and sets search_path to it before loading this file. A survey number is ccode (village
-- code) with pin ... pin8; unused pin parts hold ''.
\set survey 'ccode text, pin text, pin1 text default '''', pin2 text default '''', pin3 text default '''', pin4 text default '''', pin5 text default '''', pin6 text default '''', pin7 text default '''', pin8 text default '''''

create table m_village_census (ccode text primary key, village_name text, mut_no integer, i_mut_no integer,
    pending_mut_no_cnt integer, village_select boolean);
create table m_village_census_check (ccode text primary key, imaginary_mut_no_check boolean);
create table m_officermast (ccode text, username text, password text, user_type text);

create table form7 (:survey, tenure_code integer, total_area_h numeric, potkharaba numeric, assessment numeric);
create table form7_khata (:survey, khata_no text, khata_type text, fname text, mname text, lname text, total_area_h numeric(18, 4),
    potkharaba numeric(18, 4), assessment numeric, anne numeric, pai numeric, marked text default '', mut_no integer);
create table pre_form7_khata (like form7_khata including defaults);
create table form8a (:survey, khata_no text, total_area_h numeric, area_8a numeric, assessment_8a numeric, anne numeric,
    pai numeric, marked text);
create table form7_other_rights (:survey, khata_no text, other_right text, mut_no integer);
create table form1c (:survey, restriction text);
create table form12_crop (:survey, year integer, crop_name text, area numeric);
create table form12_uncultiland (:survey, year integer, land_type text, area numeric);
create table form12_remark (:survey, year integer, remark text);
create table form12_irr_source (:survey, year integer, irr_source text);

-- The mutation register. mut_status_code: 1 pending, 2 certified. or_code3/or_code4 are the
-- kinds of a line of mut_kharedi.
create table mutregister (ccode text, mut_no integer, mut_name text, mut_type integer, mut_status_code integer, gen_type text,
    gen_subtype text, ref_date1 date, sdo_id text, sdo_remark text);
create table mutregister_audit (like mutregister including defaults, login_id text, app_name text);
create table mut_kharedi (:survey, mut_no integer, or_code3 integer, or_code4 integer, remark text);
create table mut_kharedi_audit (like mut_kharedi including defaults, login_id text, app_name text);
create table mut_kharedi_seller (:survey, mut_no integer, fname text, mname text, lname text, seller_khata_no text, tenure_code integer);
create table mut_kharedi_buyer (:survey, mut_no integer, fname text, mname text, lname text, tenure_code integer);
create table mut_kharedi_seller_khata (:survey, mut_no integer, khata_no text);
create table mut_kharedi_buyer_khata (:survey, mut_no integer, khata_no text);
create table mut_deal (:survey, mut_no integer);
create table mut_other_rights (:survey, mut_no integer, other_right text);
create table mr_sign_data_pending_ferfar (:survey, mut_no integer);
create table edit_mut (:survey, edit_mut_no integer, marked_flag text);
create table verify_mutregister (like mutregister including defaults);
create table verify_mut_kharedi (like mut_kharedi including defaults);
create table verify_mut_kharedi_seller (like mut_kharedi_seller including defaults);
create table verify_mut_kharedi_buyer (like mut_kharedi_buyer including defaults);
create table verify_mut_kharedi_seller_khata (like mut_kharedi_seller_khata including defaults);
create table verify_mut_kharedi_buyer_khata (like mut_kharedi_buyer_khata including defaults);
create table preview_comments (ccode text, mut_no integer, comments text);

-- Registered deeds: a document and its parties; pins is the survey's '/'-joined number.
create table tblinputentry (documentnumber integer, docyear integer, censuscode text, articlecode text, mutationno integer);
create table tblpartydetails (documentnumber integer, docyear integer, pins text, partytype text, khata_no text);

-- Signed 7/12 data, one row per signing.
create table ror_bulk_sign_data (:survey, sevarth_id text, signed_data text, signed_on timestamp);

create function insert_ror_bulk_sign_data(para_ccode text, p_sevarth_id text, p_signed_data text, para_pin text, para_pin1 text,
    para_pin2 text, para_pin3 text, para_pin4 text, para_pin5 text, para_pin6 text, para_pin7 text, para_pin8 text)
returns void language sql set search_path from current as $$
    insert into ror_bulk_sign_data values (para_ccode, para_pin, para_pin1, para_pin2, para_pin3, para_pin4, para_pin5, para_pin6,
        para_pin7, para_pin8, p_sevarth_id, p_signed_data, now())
$$;

-- The form7 and form7_khata rows of the survey whose '/'-joined number is serveno, in the
-- village whose code is sessionid.
create function spget712ds1(sessionid text, serveno text)
returns setof refcursor language plpgsql set search_path from current as $$
declare
    survey refcursor;
    owners refcursor;
begin
    open survey for select * from form7 where ccode = sessionid
        and concat_ws('/', nullif(pin, ''), nullif(pin1, ''), nullif(pin2, ''), nullif(pin3, ''), nullif(pin4, ''),
            nullif(pin5, ''), nullif(pin6, ''), nullif(pin7, ''), nullif(pin8, '')) = serveno;
    return next survey;
    open owners for select * from form7_khata where ccode = sessionid
        and concat_ws('/', nullif(pin, ''), nullif(pin1, ''), nullif(pin2, ''), nullif(pin3, ''), nullif(pin4, ''),
            nullif(pin5, ''), nullif(pin6, ''), nullif(pin7, ''), nullif(pin8, '')) = serveno
        order by khata_no;
    return next owners;
end $$;
