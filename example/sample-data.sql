-- One sample survey, 12/1 of village 272500010001 (Wagholi, taluka Haveli), for the example.
insert into rcis_uni.m_taluka values ('27', 'पुणे', '2725', 'हवेली');
insert into haveli.m_village_census (ccode, village_name, mut_no, pending_mut_no_cnt) values ('272500010001', 'वाघोली', 12, 10);
insert into haveli.m_village_census_check values ('272500010001', true);
insert into haveli.form7 (ccode, pin, pin1, tenure_code, total_area_h, potkharaba, assessment) values ('272500010001', '12', '1', 1, 2.1500, 0.1000, 12.50);
insert into haveli.form7_khata (ccode, pin, pin1, khata_no, khata_type, fname, mname, lname, total_area_h, potkharaba, assessment, anne, pai, marked, mut_no) values
    ('272500010001', '12', '1', '104', '1', 'रामचंद्र', 'गणपत', 'पाटील', 1.2000, 0.1000, 7.00, 8, 0, '', 4),
    ('272500010001', '12', '1', '104', '2', 'सीता', 'रामचंद्र', 'पाटील', 0.9500, 0, 5.50, 8, 0, '', 9),
    ('272500010001', '12', '1', '104', '2', 'गणपत', 'बाबुराव', 'पाटील', 0.9500, 0, 5.50, 0, 0, 'Y', 4);
insert into haveli.form7_other_rights (ccode, pin, pin1, khata_no, other_right, mut_no) values
    ('272500010001', '12', '1', '', 'कुळ: बाबू शिंदे', 2),
    ('272500010001', '12', '1', '104', 'बोजा: सहकारी सोसायटी रु. 50000', 9);
insert into haveli.mutregister (ccode, mut_no, mut_name, mut_type, mut_status_code, ref_date1) values
    ('272500010001', 4, 'वारस', 6, 2, '2015-06-01'),
    ('272500010001', 9, 'खरेदी', 6, 2, '2022-11-18'),
    ('272500010001', 11, 'बोजा', 6, 1, '2026-10-02');
insert into haveli.mut_kharedi (ccode, pin, pin1, mut_no, or_code3, or_code4) values
    ('272500010001', '12', '1', 4, 1, 1), ('272500010001', '12', '1', 9, 1, 1), ('272500010001', '12', '1', 11, 1, 0);
insert into haveli.form12_crop (ccode, pin, pin1, year, crop_name, area) values
    ('272500010001', '12', '1', extract(year from now()) - 1, 'ज्वारी', 1.2000),
    ('272500010001', '12', '1', extract(year from now()), 'ऊस', 2.0000);
insert into haveli.form12_uncultiland (ccode, pin, pin1, year, land_type, area) values ('272500010001', '12', '1', extract(year from now()), 'पड', 0.1500);
insert into haveli.form12_irr_source (ccode, pin, pin1, year, irr_source) values ('272500010001', '12', '1', extract(year from now()), 'विहीर');
insert into haveli.form12_remark (ccode, pin, pin1, year, remark) values ('272500010001', '12', '1', extract(year from now()), 'ठिबक सिंचन');
