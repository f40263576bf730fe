/*
 * Builds one display string of what is still pending against the land parcels of a deed being
 * registered. It looks for two things: earlier deeds where a parcel is on the seller side and no
 * mutation number is set yet, and open mutation-register entries with status code 1 and the
 * app_name filter. funCheckMutationOnSurveyReg runs up to four query passes over a table of parcel
 * rows and tags its result with a suffix that shows which pass found mutations.
 * funCheckMutationOnSurveyKharediReg runs two passes for a single parcel given as nine parts plus
 * a seller name. Both bind parameters through AddParameter. Each "\\n" in the C# text is a literal
 * backslash followed by n, used as a separator rather than a real line break.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
namespace ClassLibrary1
{
    public partial class RoRCommonFunction
    {
        
        /// <summary>
        /// Returns "0" when nothing is found. Otherwise it returns the entries for every
        /// seller-side deed found for every pin, followed by the mutations of the first pin that
        /// has any. It appends "X" if those mutations came from the first name list, "W" if they
        /// came from the second, and no suffix if they came from the unrestricted pass. Example:
        /// with pins A and B, where A has a pending deed and B has a type-6 mutation named in the
        /// first list, the result is A's deed entry, then B's mutation entries, then "X". dt_pins
        /// must carry the columns pin through pin8.
        /// </summary>
        public string funCheckMutationOnSurveyReg(string DBName,string schema, DataTable dt_pins, string ccode,int documentnumber, int docyear)
        {
            string retVal = "";
            // Pass one never returns early. It gathers deed entries for all pins so that they lead
            // whatever a later pass returns.
            foreach (DataRow row in dt_pins.Rows)
            {
                // The value from returnPins is matched against the single pins column of
                // tblpartydetails, whereas the later passes match nine separate pin columns of
                // mut_kharedi.
                string pin = returnPins(row);

                // This only matches documents with no mutation number yet, where this parcel
                // appears on the seller side ('S'). Only the deed being registered (its number in
                // its docyear) is left out.
                string query = "select distinct mn.mut_name,t1.documentnumber,t1.docyear ,t2.khata_no  from " + schema+".tblinputentry as t1 join  " + schema +".tblpartydetails as t2 on t1.documentnumber=t2.documentnumber and t1.docyear=t2.docyear join rcis_uni.tblarticlemaster as mn on mn.article_code=t1.articlecode where t1.censuscode=@ccode   and t2.pins=@pins and t1.mutationno is null and t2.partytype='S' and (t2.documentnumber<>@documentnumber or t2.docyear<>@docyear)";
                // A fresh handler is created for every pin in every pass, and all of them use the
                // same DBName and connection name.
                DataBaseHandler Odbh = new DataBaseHandler(DBName, "LRSRO Connection StringMutation");
                DbCommand cmd = Odbh.SetCommandText(query, CommandType.Text);
                AddParameter(cmd, "@ccode", ccode);
                AddParameter(cmd, "@pins", pin);
                AddParameter(cmd, "@documentnumber", documentnumber);
                AddParameter(cmd, "@docyear", docyear);
                DataSet ds = Odbh.FillDataset(cmd);

                // An empty result adds nothing, not even the separator, so retVal stays "" when no
                // pin has a pending deed.
                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // The separator goes before each pin's group of hits, so two pins with
                        // hits give two separated groups.
                        retVal = retVal + "\\n";
                        foreach (DataRow row1 in ds.Tables[0].Rows)
                        {
                            // Convert.ToString turns a DBNull khata_no into "", so a null khata
                            // and an empty khata both drop the khata part. Entries in passes one
                            // to three end with "#" after the separator.
                            if (Convert.ToString(row1["khata_no"]) != "")
                            {
                                retVal = retVal + "दस्त नोंद : " + Convert.ToString(row1["mut_name"]) + " - दस्त क्र. " + Convert.ToString(row1["documentnumber"]) + "- दस्त वर्ष " + Convert.ToString(row1["docyear"]) + " (खाता क्र." + Convert.ToString(row1["khata_no"]) + "), \\n#";
                            }else
                            {
                                retVal = retVal + "दस्त नोंद : " + Convert.ToString(row1["mut_name"]) + " - दस्त क्र. " + Convert.ToString(row1["documentnumber"]) + "- दस्त वर्ष " + Convert.ToString(row1["docyear"]) + ", \\n#";
                            }
                        }
                    }
                }
            }
            // Passes two to four each walk all pins in order and stop at the first pin whose query
            // returns rows. A hit anywhere in an earlier pass therefore wins over a later pass's
            // hit on an earlier pin.
            foreach (DataRow row in dt_pins.Rows)
            {
                // Both seller tables are left joined, so a mutation without seller rows still
                // appears, with null khata columns. The inner joins to mutregister_audit and
                // m_village_census keep only mutations that have an audit row and whose number is
                // at least the village's pending_mut_no_cnt. DISTINCT still yields one row per
                // distinct khata pair, so a mutation with two seller khatas is listed twice.
                string query = "select  distinct m.mut_no as pending_mutations,mks.seller_khata_no,mksk.khata_no,m.mut_name from  " + schema +
                    ".mutregister as m join  " + schema +
                    ".mut_kharedi as mk on m.ccode=mk.ccode and m.mut_no=mk.mut_no left join  " + schema +
                    ".mut_kharedi_seller as mks on mk.ccode=mks.ccode and mk.mut_no=mks.mut_no " +
                    " and mk.pin=mks.pin " +
                    " and mk.pin1=mks.pin1 " +
                    " and mk.pin2=mks.pin2 and mk.pin3=mks.pin3 " +
                    " and mk.pin4=mks.pin4 " +
                    " and mk.pin5=mks.pin5 " +
                    " and mk.pin6=mks.pin6 " +
                    " and mk.pin7=mks.pin7 " +
                    " and mk.pin8=mks.pin8 left join  " + schema +
                    ".mut_kharedi_seller_khata as mksk on mk.ccode=mksk.ccode and mk.mut_no=mksk.mut_no " +
                    " and mk.pin=mksk.pin " +
                    " and mk.pin1=mksk.pin1 " +
                    " and mk.pin2=mksk.pin2 and mk.pin3=mksk.pin3 " +
                    " and mk.pin4=mksk.pin4 " +
                    " and mk.pin5=mksk.pin5 " +
                    " and mk.pin6=mksk.pin6 " +
                    " and mk.pin7=mksk.pin7 " +
                    " and mk.pin8=mksk.pin8 join  " + schema +
                    ".mutregister_audit as ma on m.ccode=ma.ccode and m.mut_no=ma.mut_no join  " + schema +
                    ".m_village_census as v on m.ccode=v.ccode and m.mut_no>=v.pending_mut_no_cnt " +
                    " where mk.ccode=@ccode and mk.pin=@pin " +
                    " and mk.pin1=@pin1 " +
                    " and mk.pin2=@pin2 " +
                    " and mk.pin3=@pin3 " +
                    " and mk.pin4=@pin4 " +
                    " and mk.pin5=@pin5 " +
                    " and mk.pin6=@pin6 " +
                    " and mk.pin7=@pin7 " +
                    " and mk.pin8=@pin8 " +
                    " and m.mut_status_code=1 and (mk.or_code4=0 or mk.or_code4=1) " +
                    "and ((m.mut_type=6 or m.mut_type=8)and (m.mut_name='आदेश व दस्तावेज'  or m.mut_name='वाडी विभाजन'  or m.mut_name='पोट विभाजन'" +
                    " or m.mut_name='एकत्रिकरन' or m.mut_name='घोषणापत्र' or m.mut_name='भूसंपादन' or m.mut_name='फाळणी बाराने' or m.mut_name='न्यायालय आदेश'))  and app_name='eMutation'" +
                    " order by m.mut_no ";
                DataBaseHandler Odbh = new DataBaseHandler(DBName, "LRSRO Connection StringMutation");
                DbCommand cmd = Odbh.SetCommandText(query, CommandType.Text);
                AddParameter(cmd, "@ccode", ccode);
                // The nine pin parts come straight from the row, so a mutation must match on every
                // part. Empty parts bind as "".
                AddRowPinParameters(cmd, row);
                DataSet ds = Odbh.FillDataset(cmd);

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        retVal = retVal + "\\n";
                        foreach (DataRow row1 in ds.Tables[0].Rows)
                        {
                            // The khata shown is seller_khata_no if present, then khata_no from
                            // the seller-khata table, and otherwise none.
                            if (Convert.ToString(row1["seller_khata_no"]) != "")
                            {
                                retVal = retVal + "फेरफार : " + Convert.ToString(row1["mut_name"]) + "- फेरफार क्र. " + Convert.ToString(row1["pending_mutations"]) + " (खाता क्र." + Convert.ToString(row1["seller_khata_no"]) + "), \\n#";
                            }else if (Convert.ToString(row1["khata_no"]) != "")
                            {
                                retVal = retVal + "फेरफार : " + Convert.ToString(row1["mut_name"]) + "- फेरफार क्र. " + Convert.ToString(row1["pending_mutations"]) + " (खाता क्र." + Convert.ToString(row1["khata_no"]) + "), \\n#";
                            }
                            else
                            {
                                retVal = retVal + "फेरफार : " + Convert.ToString(row1["mut_name"]) + "- फेरफार क्र. " + Convert.ToString(row1["pending_mutations"]) + ", \\n#";
                            }
                        }
                        // The returned text also carries pass one's deed entries, so the caller
                        // sees deeds and mutations together before the "X" marker.
                        return retVal+"X";
                    }
                }
            }
            // This pass is reached only when no pin had a type-6 or type-8 mutation with a name
            // from the first list. Its query differs from pass two only in its name list.
            foreach (DataRow row in dt_pins.Rows)
            {
                string query = "select  distinct m.mut_no as pending_mutations,mks.seller_khata_no,mksk.khata_no,m.mut_name from  " + schema +
                    ".mutregister as m join  " + schema +
                    ".mut_kharedi as mk on m.ccode=mk.ccode and m.mut_no=mk.mut_no left join  " + schema +
                    ".mut_kharedi_seller as mks on mk.ccode=mks.ccode and mk.mut_no=mks.mut_no " +
                    " and mk.pin=mks.pin " +
                    " and mk.pin1=mks.pin1 " +
                    " and mk.pin2=mks.pin2 and mk.pin3=mks.pin3 " +
                    " and mk.pin4=mks.pin4 " +
                    " and mk.pin5=mks.pin5 " +
                    " and mk.pin6=mks.pin6 " +
                    " and mk.pin7=mks.pin7 " +
                    " and mk.pin8=mks.pin8 left join  " + schema +
                    ".mut_kharedi_seller_khata as mksk on mk.ccode=mksk.ccode and mk.mut_no=mksk.mut_no " +
                    " and mk.pin=mksk.pin " +
                    " and mk.pin1=mksk.pin1 " +
                    " and mk.pin2=mksk.pin2 and mk.pin3=mksk.pin3 " +
                    " and mk.pin4=mksk.pin4 " +
                    " and mk.pin5=mksk.pin5 " +
                    " and mk.pin6=mksk.pin6 " +
                    " and mk.pin7=mksk.pin7 " +
                    " and mk.pin8=mksk.pin8 join  " + schema +
                    ".mutregister_audit as ma on m.ccode=ma.ccode and m.mut_no=ma.mut_no join  " + schema +
                    ".m_village_census as v on m.ccode=v.ccode and m.mut_no>=v.pending_mut_no_cnt " +
                    " where mk.ccode=@ccode and mk.pin=@pin " +
                    " and mk.pin1=@pin1 " +
                    " and mk.pin2=@pin2 " +
                    " and mk.pin3=@pin3 " +
                    " and mk.pin4=@pin4 " +
                    " and mk.pin5=@pin5 " +
                    " and mk.pin6=@pin6 " +
                    " and mk.pin7=@pin7 " +
                    " and mk.pin8=@pin8 " +
                    " and m.mut_status_code=1 and (mk.or_code4=0 or mk.or_code4=1) " +
"and ((m.mut_type=6 or m.mut_type=8)and ( m.mut_name='इतर फेरफार' or m.mut_name='आदलाबदलीने' or m.mut_name='खरेदी' or m.mut_name='वाटपाने / वाटणीपत्राने' or m.mut_name='बक्षीसपत्राने / देणगीने' or m.mut_name='वारस'  "+
"or m.mut_name='हक्कसोड पत्र / रिलीज डिड' or m.mut_name='क्षेत्र दुरूस्ती' or m.mut_name='मृत्यु पत्र / व्यवस्थापत्र' or m.mut_name='मयताचे नाव कमी करणे' or m.mut_name='ए.कु.मॅ नोंद कमी करणे' or m.mut_name='अ.पा.क शेरा कमी करणे' "+
"or m.mut_name='राजपत्राने नावात बदल'))  and app_name='eMutation'" +
" order by m.mut_no ";
                DataBaseHandler Odbh = new DataBaseHandler(DBName, "LRSRO Connection StringMutation");
                DbCommand cmd = Odbh.SetCommandText(query, CommandType.Text);
                AddParameter(cmd, "@ccode", ccode);
                AddRowPinParameters(cmd, row);
                DataSet ds = Odbh.FillDataset(cmd);

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        retVal = retVal + "\\n";
                        foreach (DataRow row1 in ds.Tables[0].Rows)
                        {
                            if (Convert.ToString(row1["seller_khata_no"]) != "")
                            {
                                retVal = retVal + "फेरफार : " + Convert.ToString(row1["mut_name"]) + "- फेरफार क्र. " + Convert.ToString(row1["pending_mutations"]) + " (खाता क्र." + Convert.ToString(row1["seller_khata_no"]) + "), \\n#";
                            }
                            else if (Convert.ToString(row1["khata_no"]) != "")
                            {
                                retVal = retVal + "फेरफार : " + Convert.ToString(row1["mut_name"]) + "- फेरफार क्र. " + Convert.ToString(row1["pending_mutations"]) + " (खाता क्र." + Convert.ToString(row1["khata_no"]) + "), \\n#";
                            }
                            else
                            {
                                retVal = retVal + "फेरफार : " + Convert.ToString(row1["mut_name"]) + "- फेरफार क्र. " + Convert.ToString(row1["pending_mutations"]) + ", \\n#";
                            }
                        }
                        // "W" marks hits from this second name list, found on the first pin that
                        // has any.
                        return retVal+"W";
                    }
                }
            }
            // Reaching this pass means no pin matched either name list, so rows here are pending
            // mutations of other types or names. This query drops the mut_type and mut_name
            // filters altogether but keeps the status, or_code4 and app_name conditions.
            foreach (DataRow row in dt_pins.Rows)
            {
                string query = "select  distinct m.mut_no as pending_mutations,mks.seller_khata_no,mksk.khata_no,m.mut_name from  " + schema +
                    ".mutregister as m join  " + schema +
                    ".mut_kharedi as mk on m.ccode=mk.ccode and m.mut_no=mk.mut_no left join  " + schema +
                    ".mut_kharedi_seller as mks on mk.ccode=mks.ccode and mk.mut_no=mks.mut_no " +
                    " and mk.pin=mks.pin " +
                    " and mk.pin1=mks.pin1 " +
                    " and mk.pin2=mks.pin2 and mk.pin3=mks.pin3 " +
                    " and mk.pin4=mks.pin4 " +
                    " and mk.pin5=mks.pin5 " +
                    " and mk.pin6=mks.pin6 " +
                    " and mk.pin7=mks.pin7 " +
                    " and mk.pin8=mks.pin8 left join  " + schema +
                    ".mut_kharedi_seller_khata as mksk on mk.ccode=mksk.ccode and mk.mut_no=mksk.mut_no " +
                    " and mk.pin=mksk.pin " +
                    " and mk.pin1=mksk.pin1 " +
                    " and mk.pin2=mksk.pin2 and mk.pin3=mksk.pin3 " +
                    " and mk.pin4=mksk.pin4 " +
                    " and mk.pin5=mksk.pin5 " +
                    " and mk.pin6=mksk.pin6 " +
                    " and mk.pin7=mksk.pin7 " +
                    " and mk.pin8=mksk.pin8 join  " + schema +
                    ".mutregister_audit as ma on m.ccode=ma.ccode and m.mut_no=ma.mut_no join  " + schema +
                    ".m_village_census as v on m.ccode=v.ccode and m.mut_no>=v.pending_mut_no_cnt " +
                    " where mk.ccode=@ccode and mk.pin=@pin " +
                    " and mk.pin1=@pin1 " +
                    " and mk.pin2=@pin2 " +
                    " and mk.pin3=@pin3 " +
                    " and mk.pin4=@pin4 " +
                    " and mk.pin5=@pin5 " +
                    " and mk.pin6=@pin6 " +
                    " and mk.pin7=@pin7 " +
                    " and mk.pin8=@pin8 " +
                    " and m.mut_status_code=1 and (mk.or_code4=0 or mk.or_code4=1) " +
 " and app_name='eMutation' " +
                    " order by m.mut_no ";
                DataBaseHandler Odbh = new DataBaseHandler(DBName, "LRSRO Connection StringMutation");
                DbCommand cmd = Odbh.SetCommandText(query, CommandType.Text);
                AddParameter(cmd, "@ccode", ccode);
                AddRowPinParameters(cmd, row);
                DataSet ds = Odbh.FillDataset(cmd);

                if (ds != null)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        retVal = retVal + "\\n";
                        foreach (DataRow row1 in ds.Tables[0].Rows)
                        {
                            if (Convert.ToString(row1["seller_khata_no"]) != "")
                            {
                                // Unlike the earlier passes, these entries end without "#", and
                                // the return at the end of this loop adds no suffix letter.
                                retVal = retVal + "फेरफार : " + Convert.ToString(row1["mut_name"]) + "- फेरफार क्र. " + Convert.ToString(row1["pending_mutations"]) + " (खाता क्र." + Convert.ToString(row1["seller_khata_no"]) + "), \\n";
                            }
                            else if (Convert.ToString(row1["khata_no"]) != "")
                            {
                                retVal = retVal + "फेरफार : " + Convert.ToString(row1["mut_name"]) + "- फेरफार क्र. " + Convert.ToString(row1["pending_mutations"]) + " (खाता क्र." + Convert.ToString(row1["khata_no"]) + "), \\n";
                            }
                            else
                            {
                                retVal = retVal + "फेरफार : " + Convert.ToString(row1["mut_name"]) + "- फेरफार क्र. " + Convert.ToString(row1["pending_mutations"]) + ", \\n";
                            }
                        }
                        return retVal;
                    }
                }

            }
            // By this point only pass one can have added text. A non-empty result is therefore
            // deed entries alone, with no suffix, and "0" means no pending deed and no pending
            // mutation on any pin.
            if (retVal != "")
            {
                return retVal;
            }
            else
                return "0";
        }


        /// <summary>
        /// Checks one parcel, given as nine parts, for pending seller-side deeds and for pending
        /// mutations that either list this seller by name or are of certain types. Returns "" when
        /// nothing is found and deed entries alone when only deeds are found. The text ends with
        /// "Blocked" whenever at least one mutation is found.
        /// </summary>
        public string funCheckMutationOnSurveyKharediReg(string DBName,string schema, string ccode, string pin, string pin1, string pin2, string pin3, string pin4, string pin5, string pin6, string pin7, string pin8, string khata_no, string name, int documentnumber,int docyear)
        {
            DataBaseHandler Odbh = new DataBaseHandler(DBName, "LRSRO Connection StringMutation");
            string retVal = "";
            // Non-empty parts are joined with "/" in order, and each empty part is skipped
            // together with its separator. For example, pin "12", pin1 "" and pin2 "4" give
            // "12/4". The result is matched against the pins column, just as pass one of
            // funCheckMutationOnSurveyReg matches the returnPins value.
            string pins = "";

            if (pin!="")
            {
                pins += pin;
            }
            if (pin1 != "")
            {
                pins += "/"+pin1;
            }
            if (pin2 != "")
            {
                pins += "/" + pin2;
            }
            if (pin3 != "")
            {
                pins += "/" + pin3;
            }
            if (pin4 != "")
            {
                pins += "/" + pin4;
            }
            if (pin5 != "")
            {
                pins += "/" + pin5;
            }
            if (pin6 != "")
            {
                pins += "/" + pin6;
            }
            if (pin7 != "")
            {
                pins += "/" + pin7;
            }
            if (pin8 != "")
            {
                pins += "/" + pin8;
            }
            // Same document query as pass one of funCheckMutationOnSurveyReg: seller side, no
            // mutation number yet, and the current deed left out.
            string query = "select distinct mn.mut_name,t1.documentnumber,t1.docyear ,t2.khata_no  from " + schema + ".tblinputentry as t1 join  " + schema + ".tblpartydetails as t2 on t1.documentnumber=t2.documentnumber and t1.docyear=t2.docyear join rcis_uni.tblarticlemaster as mn on mn.article_code=t1.articlecode where t1.censuscode=@ccode   and t2.pins=@pins and t1.mutationno is null and t2.partytype='S' and (t2.documentnumber<>@documentnumber or t2.docyear<>@docyear)";
            DbCommand cmd = Odbh.SetCommandText(query, CommandType.Text);
            AddParameter(cmd, "@ccode", ccode);
            AddParameter(cmd, "@pins", pins);
            AddParameter(cmd, "@documentnumber", documentnumber);
            AddParameter(cmd, "@docyear", docyear);
            DataSet ds = Odbh.FillDataset(cmd);

            // Deed entries here end with the separator but no "#", unlike in
            // funCheckMutationOnSurveyReg.
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    retVal = retVal + "\\n";
                    foreach (DataRow row1 in ds.Tables[0].Rows)
                    {
                        if (Convert.ToString(row1["khata_no"]) != "")
                        {
                            retVal = retVal + "दस्त नोंद : " + Convert.ToString(row1["mut_name"]) + " - दस्त क्र. " + Convert.ToString(row1["documentnumber"]) + "- दस्त वर्ष " + Convert.ToString(row1["docyear"]) + " (खाता क्र." + Convert.ToString(row1["khata_no"]) + "), \\n";
                        }
                        else
                        {
                            retVal = retVal + "दस्त नोंद : " + Convert.ToString(row1["mut_name"]) + " - दस्त क्र. " + Convert.ToString(row1["documentnumber"]) + "- दस्त वर्ष " + Convert.ToString(row1["docyear"]) + ", \\n";
                        }
                    }
                }

            }
            // Here mut_kharedi_seller is an inner join, so only mutations with a seller row
            // matching all nine pin parts qualify. A row passes if the seller's fname equals @name
            // once all spaces are removed from both (for example "A B" matches "AB"), or if the
            // mutation type is one of the listed ones. Types 1, 12, 13 and 31 are excluded in
            // every case.
            query = "select  distinct m.mut_no as pending_mutations,mks.seller_khata_no,m.mut_name from  " + schema +
                    ".mutregister as m join  " + schema +
                    ".mut_kharedi as mk on m.ccode=mk.ccode and m.mut_no=mk.mut_no join  " + schema +
                    ".mutregister_audit as ma on m.ccode=ma.ccode and m.mut_no=ma.mut_no join  " + schema +
                    ".m_village_census as v on m.ccode=v.ccode and m.mut_no>=v.pending_mut_no_cnt join  " + schema +
                    ".mut_kharedi_seller as mks on mk.ccode=mks.ccode and mk.mut_no=mks.mut_no " +
                    " and mk.pin=mks.pin " +
                    " and mk.pin1=mks.pin1 " +
                    " and mk.pin2=mks.pin2" +
                    " and mk.pin3=mks.pin3 " +
                    " and mk.pin4=mks.pin4 " +
                    " and mk.pin5=mks.pin5 " +
                    " and mk.pin6=mks.pin6 " +
                    " and mk.pin7=mks.pin7 " +
                    " and mk.pin8=mks.pin8 " +
                    "where mk.ccode=@ccode " +
                    "and mk.pin=@pin and mk.pin1=@pin1 " +
                    "and mk.pin2=@pin2 " +
                    "and mk.pin3=@pin3 " +
                    "and mk.pin4=@pin4 " +
                    "and mk.pin5=@pin5 " +
                    "and mk.pin6=@pin6 " +
                    "and mk.pin7=@pin7 " +
                    "and mk.pin8=@pin8 "+
                    "and (replace(mks.fname,' ','')=replace(@name,' ','') or m.mut_type=15 or m.mut_type=18 or m.mut_type=19 or m.mut_type=15 or m.mut_type=25 or m.mut_type=28 or m.mut_type=33 or m.mut_type=34) "+
                    "and m.mut_status_code=1 " +
                    "and (mk.or_code4=0 or mk.or_code4=1)  "+
                    "and m.mut_type<>1 and m.mut_type<>12 and m.mut_type<>13 and m.mut_type<>31 and app_name='eMutation' order by m.mut_no";

            // The deed rows are already rendered into retVal. The first command's parameters and
            // the dataset's rows are dropped before the second query is prepared on the same
            // handler.
            cmd.Parameters.Clear();
            if (ds != null)
            {
                ds.Clear();
            }
            cmd = Odbh.SetCommandText(query, CommandType.Text);
            AddParameter(cmd, "@ccode", ccode);
            AddParameter(cmd, "@pin", pin);
            AddParameter(cmd, "@pin1", pin1);
            AddParameter(cmd, "@pin2", pin2);
            AddParameter(cmd, "@pin3", pin3);
            AddParameter(cmd, "@pin4", pin4);
            AddParameter(cmd, "@pin5", pin5);
            AddParameter(cmd, "@pin6", pin6);
            AddParameter(cmd, "@pin7", pin7);
            AddParameter(cmd, "@pin8", pin8);
            AddParameter(cmd, "@name", name);
            // ds now holds only the mutation result, and the deed result is not consulted again.
            ds = Odbh.FillDataset(cmd);

            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    retVal = retVal + "\\n";
                    foreach (DataRow row1 in ds.Tables[0].Rows)
                    {
                        // seller_khata_no comes from the inner-joined seller table, so the
                        // fallback branch covers only a null or empty value there. These entries
                        // begin with a space instead of a label prefix.
                        if (Convert.ToString(row1["seller_khata_no"]) != "")
                        {
                            retVal = retVal + " "+Convert.ToString(row1["mut_name"]) + "- फेरफार क्र. " + Convert.ToString(row1["pending_mutations"]) + " (खाता क्र." + Convert.ToString(row1["seller_khata_no"]) + "), \\n";
                        }
                        else
                        {
                            retVal = retVal + " " + Convert.ToString(row1["mut_name"]) + "- फेरफार क्र. " + Convert.ToString(row1["pending_mutations"]) + ", \\n";
                        }
                    }
                    // "Blocked" follows the last entry directly, right after its separator.
                    retVal = retVal + "Blocked";
                }
            }
            // Both branches return the same text, since an empty retVal and the else branch both
            // yield "".
            if (retVal != "")
            {
                return retVal;
            }
            else
                return "";
        }

        /// <summary>
        /// Creates the parameter through the command's own provider and appends it. A null value is
        /// bound as "" rather than as a database null, so a null argument compares equal to empty
        /// strings in the SQL.
        /// </summary>
        private void AddParameter(DbCommand cmd, string parameterName, object value)
        {
            DbParameter param = cmd.CreateParameter();
            param.ParameterName = parameterName;
            param.Value = value ?? "";
            cmd.Parameters.Add(param);
        }

        private void AddRowPinParameters(DbCommand cmd, DataRow row)
        {
            string[] columns = { "pin", "pin1", "pin2", "pin3", "pin4", "pin5", "pin6", "pin7", "pin8" };
            foreach (string column in columns)
            {
                // A DBNull cell binds as "", because Convert.ToString returns an empty string for
                // it.
                AddParameter(cmd, "@" + column, Convert.ToString(row[column]));
            }
        }

    }
}
