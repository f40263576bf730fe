/*
 * Checks the Web Forms helpers: filling drop-down lists, binding grids, and collecting the checked
 * rows of a survey grid into a pin table. The constructor resets and seeds two villages, and xUnit
 * builds a new instance for each test, so every test starts from the same two rows. Items and
 * Cells flatten a list or grid to value=text pairs, so that many overloads can be compared with
 * one string.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace ClassLibrary1.Tests
{
    /// <summary>
    /// Job 15: the Web Forms lists and grids.
    /// </summary>
    public class WebFormsTests
    {
        private const string Villages = "haveli.m_village_census";
        private const string Condition = "ccode in ('v601', 'v602')";
        /// <summary>
        /// The placeholder item that most list fillers put first, written as value=text with a
        /// trailing comma so it can prefix the village items.
        /// </summary>
        private const string Choose = "--निवडा--=--निवडा--,";

        /// <summary>
        /// The delete runs before the insert, so v601 and v602 exist exactly once whatever earlier
        /// runs left. v602 is inserted first, so the ccode order below is what puts v601 first.
        /// </summary>
        public WebFormsTests()
        {
            Db.Exec("delete from haveli.m_village_census where " + Condition + "; insert into haveli.m_village_census (ccode, village_name) values ('v602', 'Lohegaon'), ('v601', 'Wagholi')");
        }

        /// <summary>
        /// Runs a filler on a new list and joins its items as value=text, separated by commas.
        /// </summary>
        private static string Items(Action<DropDownList> fill)
        {
            DropDownList ddl = new DropDownList();
            fill(ddl);
            return string.Join(",", ddl.Items.Cast<ListItem>().Select(item => item.Value + "=" + item.Text));
        }

        [Fact]
        public void FunSetDropDownList_FillsTheListFromItsTable()
        {
            string db = Db.DataBaseName;
            // The first selected column becomes the item value and the second its text, as
            // 'v601=Wagholi' shows.
            const string columns = "ccode, village_name", order = "ccode";
            RoRcommonfun fun = new RoRcommonfun();
            bool done;
            RoRcommonfun_crop crop = new RoRcommonfun_crop(db, "27", "2799", out done);
            RoRCommonFunction function = new RoRCommonFunction();
            // Fifteen fillers, each expected to give the placeholder followed by both villages.
            // One overload selects the columns in reverse and names the text and value fields
            // explicitly.
            Action<DropDownList>[] withChoose =
            {
                ddl => fun.funSetDropDownList1(db, ref ddl, Villages, columns, Condition, order),
                ddl => fun.funSetDropDownList_new(db, ref ddl, Villages, columns, Condition, order),
                ddl => fun.funSetDropDownList(db, ref ddl, Villages, columns, Condition, order, ""),
                ddl => fun.funSetDropDownList(db, ref ddl, Villages, columns, Condition, order),
                ddl => fun.funSetDropDownList_new_template(db, ref ddl, Villages, columns, Condition, order),
                ddl => crop.funSetDropDownList1(db, ref ddl, Villages, columns, Condition, order),
                ddl => crop.funSetDropDownList_new(db, ref ddl, Villages, columns, Condition, order),
                ddl => crop.funSetDropDownList(db, ref ddl, Villages, columns, Condition, order, ""),
                ddl => crop.funSetDropDownList(db, ref ddl, Villages, columns, Condition, order),
                ddl => crop.funSetDropDownList_new_template(db, ref ddl, Villages, columns, Condition, order),
                ddl => function.funSetDropDownList(db, ref ddl, Villages, columns, Condition, order),
                ddl => function.funSetDropDownList1(db, ref ddl, Villages, columns, Condition, order),
                ddl => function.funSetDropDownList(db, ref ddl, Villages, "village_name, ccode", Condition, order, "village_name", "ccode"),
                ddl => function.funSetDropDownList(db, ref ddl, Villages, columns, Condition, order, ""),
                ddl => function.funSetDropDownListLinkageDB(ref ddl, Villages, columns, Condition, order),
            };
            foreach (Action<DropDownList> fill in withChoose)
                Assert.Equal(Choose + "v601=Wagholi,v602=Lohegaon", Items(fill));
            // funSetDropDownListNew adds no placeholder.
            Assert.Equal("v601=Wagholi,v602=Lohegaon", Items(ddl => fun.funSetDropDownListNew(db, ref ddl, Villages, columns, Condition, order)));
            Assert.Equal("v601=Wagholi,v602=Lohegaon", Items(ddl => crop.funSetDropDownListNew(db, ref ddl, Villages, columns, Condition, order)));
            // These two use the first column, ccode, as both text and value.
            Assert.Equal(Choose + "v601=v601,v602=v602", Items(ddl => function.funSetDropDownList11(db, ref ddl, Villages, columns, Condition, order)));
            Assert.Equal(Choose + "v601=v601,v602=v602", Items(ddl => function.funSetDropDownListSameTextValue(db, ref ddl, Villages, columns, Condition, order)));
        }

        /// <summary>
        /// Joins the first two cells of each bound row. The grids here are new, so their columns
        /// are generated from the query's columns.
        /// </summary>
        private static string Cells(GridView grid)
        {
            return string.Join(",", grid.Rows.Cast<GridViewRow>().Select(row => row.Cells[0].Text + "=" + row.Cells[1].Text));
        }

        [Fact]
        public void FunSetGridList_BindsTheGridsRows()
        {
            string db = Db.DataBaseName;
            const string columns = "ccode, village_name", order = "ccode";
            bool done;
            RoRcommonfun_crop crop = new RoRcommonfun_crop(db, "27", "2799", out done);
            RoRCommonFunction function = new RoRCommonFunction();
            // funSetGridList1 takes a second condition after the order. Together with the non-null
            // check, it selects the same two villages.
            Action<GridView>[] binds =
            {
                gdv => new RoRcommonfun().funSetGridList(db, ref gdv, Villages, columns, Condition, order),
                gdv => crop.funSetGridList(db, ref gdv, Villages, columns, Condition, order),
                gdv => new RoRCommonFunc().funSetGridList(db, ref gdv, Villages, columns, Condition, order),
                gdv => function.funSetGridList(db, ref gdv, Villages, columns, Condition, order),
                gdv => function.funSetGridList1(db, ref gdv, Villages, columns, "village_name is not null ", order, Condition),
            };
            foreach (Action<GridView> bind in binds)
            {
                // Each bind gets a new grid, so rows from one call cannot carry into the next.
                GridView grid = new GridView();
                bind(grid);
                Assert.Equal("v601=Wagholi,v602=Lohegaon", Cells(grid));
            }
        }

        // A row of a survey grid: the CheckBox "chk" and the Labels "lbl0" ... "lbl8".
        private class SurveyRowTemplate : ITemplate
        {
            /// <summary>
            /// Adds the controls by ID so that FindControl can locate them on each row. Their order
            /// matches the control list given to fillgridCheckedPins.
            /// </summary>
            public void InstantiateIn(Control container)
            {
                container.Controls.Add(new CheckBox { ID = "chk" });
                for (int i = 0; i < 9; i++)
                    container.Controls.Add(new Label { ID = "lbl" + i });
            }
        }

        [Fact]
        public void FillgridCheckedPins_TakesThePinsOfTheCheckedRows()
        {
            // Columns are not generated, so each row holds only the template's controls.
            GridView grid = new GridView { AutoGenerateColumns = false };
            grid.Columns.Add(new TemplateField { ItemTemplate = new SurveyRowTemplate() });
            // Three data items give three rows. Only the count matters, since the labels are set
            // afterwards.
            grid.DataSource = new[] { "10", "11", "12" };
            grid.DataBind();
            // Rows 0 and 2 are checked. lbl0 gets 10, 11 and 12, and lbl1 gets A, so the checked
            // surveys are 10/A and 12/A.
            foreach (GridViewRow row in grid.Rows)
            {
                ((CheckBox)row.FindControl("chk")).Checked = row.RowIndex != 1;
                ((Label)row.FindControl("lbl0")).Text = "1" + row.RowIndex;
                ((Label)row.FindControl("lbl1")).Text = "A";
            }
            // The pin table has the nine pin columns. The assertion reads an Index column that
            // only fillgridCheckedPins can have added.
            DataTable pins = new DataTable();
            string[] columns = { "pin", "pin1", "pin2", "pin3", "pin4", "pin5", "pin6", "pin7", "pin8" };
            foreach (string column in columns)
                pins.Columns.Add(column);

            // Column names and control IDs are passed as comma lists: chk comes first, then lbl0
            // for pin through lbl8 for pin8.
            new RoRCommonFunction().fillgridCheckedPins(ref grid, string.Join(",", columns), "chk,lbl0,lbl1,lbl2,lbl3,lbl4,lbl5,lbl6,lbl7,lbl8", ref pins);

            // Each row prints as pin/pin1pin2/Index. Unchecked row 1 is absent, and Index keeps
            // the grid row numbers 0 and 2.
            Assert.Equal(new[] { "10/A/0", "12/A/2" }, pins.Rows.Cast<DataRow>().Select(row => row["pin"] + "/" + row["pin1"] + row["pin2"] + "/" + row["Index"]));
        }
    }
}
