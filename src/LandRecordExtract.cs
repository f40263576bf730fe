/*
 * Builds two land-record extract DataSets for one village-code record, identified by vccode and
 * nine pin strings. GetExtract712 first asks the shared RoRcommonfunedit helper for an image
 * mutation number, a pending mutation count and the taluka's phase-2 status, then passes all three
 * to the main fetch. display_712_crop uses only the phase-2 status, to choose between two crop
 * fetches. Both methods name the returned tables by position. Any exception is turned into a
 * one-row "Error Table" DataSet that carries a reference string from RoRExceptionHandling.
 */
using System;
using System.Data;
using System.Reflection;
using RoR_VercodeDuplicate;

namespace ClassLibrary1
{
    public class LandRecordExtract
    {
        /// <summary>
        /// Set by GetExtract712 just before its fetch and passed into funReturnDataSet712;
        /// display_712_crop does not use it.
        /// </summary>
        int imgmutno;
        /// <summary>
        /// Pending mutation count from the helper, also set by GetExtract712 and passed straight
        /// into the main fetch.
        /// </summary>
        int pendingmutcnt = 0;
        /// <summary>
        /// The taluka's phase-2 status, read by whichever of GetExtract712 and display_712_crop
        /// ran last; each reads it before its fetch.
        /// </summary>
        bool phase2status=true;
        /// <summary>
        /// Replaced on every GetExtract712 call, so the DataSet a caller receives is the same
        /// object this field holds until the next call.
        /// </summary>
        DataSet ds=new DataSet();
        public DataSet GetExtract712(string DataBaseName, string TalukaCode, string SchemaName, string pin, string pin1, string pin2, string pin3, string pin4, string pin5, string pin6, string pin7, string pin8,string vccode)
        {
            try
            {
                // These three lookups must run before funReturnDataSet712, because their results
                // are arguments to it.
                imgmutno = objclscommonfunedit.funreturnImgMutNo(DataBaseName, SchemaName,vccode);
                pendingmutcnt = objclscommonfunedit.funreturnpendingmutcnt(DataBaseName,SchemaName,vccode);
                phase2status = objclscommonfunedit.phase2status(DataBaseName, SchemaName, TalukaCode);
                ds = objclscommonfunedit.funReturnDataSet712(DataBaseName, TalukaCode, SchemaName,vccode, pin , pin1, pin2 , pin3 , pin4 , pin5 , pin6 , pin7 , pin8 , imgmutno, pendingmutcnt, phase2status);
                // Tables are named by position, so the fetch must return at least 18 tables in
                // this order; with fewer, a Tables[n] lookup throws and the catch block returns
                // the error DataSet.
                ds.Tables[0].TableName = "dist_tq_vill_names";
                ds.Tables[1].TableName = "tenure_info";
                ds.Tables[2].TableName = "area_info";
                ds.Tables[3].TableName = "owner_info_summary";
                ds.Tables[4].TableName = "owner_info_detail";
                ds.Tables[5].TableName = "f7k_extra1";
                ds.Tables[6].TableName = "f7k_extra2";
                ds.Tables[7].TableName = "orights_main";
                ds.Tables[8].TableName = "orights_sub";
                ds.Tables[9].TableName = "restrictions";
                ds.Tables[10].TableName = "his_mut_no";
                ds.Tables[11].TableName = "pending_mut_no";
                ds.Tables[12].TableName = "last_mut_certified";
                ds.Tables[13].TableName = "f7k_extra3";
                ds.Tables[14].TableName = "ah1_area_part";
                ds.Tables[15].TableName = "ah1_owner_part";
                ds.Tables[16].TableName = "mut_certi_status";
                ds.Tables[17].TableName = "d3_status";
                // Commits pending row states so that callers see every row as Unchanged.
                ds.AcceptChanges();
                return ds;
            }
            catch (Exception ex)
            {
                // The host argument is the first '#'-separated segment of DataBaseName with
                // "host=" removed; for "host=dbsrv#db=x" it is "dbsrv". The returned reference is
                // shown to the user.
                string exref = new RoRExceptionHandling().Setex(ex, "Class1", "", MethodBase.GetCurrentMethod().Name + "#" + ex.TargetSite.Name + "#" + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')), DataBaseName.Split('#')[0].Replace("host=", ""), string.Empty, vccode, string.Empty);
                // Callers can recognise a failure by the single table named "Error Table", which
                // has one ErrorMessage row.
                DataSet dserror = new DataSet();
                DataTable dtError = new DataTable();
                dtError.Columns.Add(new DataColumn("ErrorMessage", typeof(string)));
                DataRow dr = dtError.NewRow();
                dr["ErrorMessage"] = "कृपया पुन्हा प्रयत्न करा....!!!! Ref.no :" + exref;
                dtError.Rows.Add(dr);
                dserror.Tables.Add(dtError);
                dserror.Tables[0].TableName = "Error Table";
                dserror.AcceptChanges();
                return dserror;
            }
        }

        /// <summary>
        /// Returns crop and irrigation tables for the same record inputs as GetExtract712, using
        /// the current calendar year.
        /// </summary>
        public DataSet display_712_crop(string DataBaseName, string SchemaName, string taluka_code, string vccode, string pin, string pin1, string pin2, string pin3, string pin4, string pin5, string pin6, string pin7, string pin8)
        {
            try
            {
                DataSet dsCrop;
                phase2status = objclscommonfunedit.phase2status(DataBaseName, SchemaName,taluka_code);
                // When the status lookup returns true, the crop fetch runs; when it returns false,
                // the regular fetch runs. Both receive identical arguments.
                if (phase2status)
                {
                    dsCrop = objclscommonfunedit.funReturnDataSet_crop(DataBaseName, SchemaName, vccode, pin, pin1, pin2, pin3, pin4, pin5, pin6, pin7, pin8, DateTime.Now.Year);
                }
                else { dsCrop = objclscommonfunedit.funReturnDataSet_regular(DataBaseName, SchemaName, vccode, pin, pin1, pin2, pin3, pin4, pin5, pin6, pin7, pin8, DateTime.Now.Year); }
                // Both fetch variants must return at least seven tables in this order, or the
                // renaming throws and the error DataSet is returned.
                dsCrop.Tables[0].TableName = "form12_uncultiland_detail";
                dsCrop.Tables[1].TableName = "max_year_f12_remarks";
                dsCrop.Tables[2].TableName = "last_3_years_info";
                dsCrop.Tables[3].TableName = "f12_remark";
                dsCrop.Tables[4].TableName = "irr_sources_year_count";
                dsCrop.Tables[5].TableName = "irr_source_detail";
                dsCrop.Tables[6].TableName = "crop_info";
                dsCrop.AcceptChanges();
                return dsCrop;
            }
            catch (Exception ex)
            {
                // Same logging and error shape as in GetExtract712, so callers can handle failures
                // from both methods in one way.
                string exref = new RoRExceptionHandling().Setex(ex, "Class1", "", MethodBase.GetCurrentMethod().Name + "#" + ex.TargetSite.Name + "#" + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')), DataBaseName.Split('#')[0].Replace("host=", ""), string.Empty, vccode, string.Empty);
                DataSet dserror = new DataSet();
                DataTable dtError = new DataTable();
                dtError.Columns.Add(new DataColumn("ErrorMessage", typeof(string)));
                DataRow dr = dtError.NewRow();
                dr["ErrorMessage"] = "कृपया पुन्हा प्रयत्न करा....!!!! Ref.no :" + exref;
                dtError.Rows.Add(dr);
                dserror.Tables.Add(dtError);
                dserror.Tables[0].TableName = "Error Table";
                dserror.AcceptChanges();
                return dserror;
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this helper exists before either
        /// public method can be called.
        /// </summary>
        RoRcommonfunedit objclscommonfunedit = new RoRcommonfunedit();

        public LandRecordExtract()
        {
        }

        
    }
}
