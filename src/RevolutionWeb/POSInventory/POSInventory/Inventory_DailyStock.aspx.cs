/*
 * Runs a daily stock count page for one inventory. OnInit sets labels from a language file, and
 * Page_Load then needs the StaffID, StaffRoleID and LangID parameters: it hands them to client
 * script as JSON, opens the MySQL connection held in conn, and loads number and date formats. On
 * first load it fills the inventory and date lists and shows the current operation date. The
 * export button writes counted materials as CSV, or current stock on hand if there are none.
 * Page_Unload closes the connection that every handler shares.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using POSMySQL.POSControl;
using System.Data;
using MySql.Data.MySqlClient;
using POSInventoryStockCardModule;
using ClsWebInventory;
using POSMySQL;
using System.Globalization;
using InventoryStockCount;
using System.IO;
using System.Text;
using LoggingErrorMessage;
using POSInventoryPOROModule;

public partial class Inventory_DailyStock : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected Literal Require_Var;
    protected Button BtnExportExcel1;
    protected Label lbl_3_1;
    protected Label lbl_3_12;
    protected Label lbl_2_1;
    protected Label lbl_1_1;
    protected Label lbl_1_2;
    protected Label lbl_2_2;
    protected Label lbl_2_3;
    protected Label lbl_2_16;
    protected Label lbl_2_4;
    protected Label lbl_2_5;
    protected Label lblBtnReport;
    protected Label lbl_2_14;
    protected Label lbl_1_3;
    protected DropDownList ddlInv;
    protected Label lbl_1_4;
    protected TextBox txtLastCountDate;
    protected Label lbl_2_7;
    protected Label lbl_2_15;
    protected Label lbl_2_6;
    protected Label lbl_1_5;
    protected Label lbl_1_6;
    protected Label lbl_1_7;
    protected Label lbl_1_8;
    protected Label lbl_1_9;
    protected Label lblMonthCount;
    protected UserControl_Footer Footer1;
    protected DropDownList ddlInvHistory;
    protected Label lbl_1_10;
    protected DropDownList ddlDateFrom;
    protected DropDownList ddlMonthFrom;
    protected DropDownList ddlYearFrom;
    protected Label lbl_1_11;
    protected DropDownList ddlDateTo;
    protected DropDownList ddlMonthTo;
    protected DropDownList ddlYearTo;
    protected Label lbl_2_8;
    protected Label lbl_2_9;
    protected Label lbl_3_3;
    protected Label lbl_2_10;
    protected Label lbl_2_11;
    protected Label lbl_3_4;
    protected Label lbl_2_12;
    protected Label lbl_2_13;
    protected Label lbl_3_2;
    protected Label lbl_3_5;
    protected Label lbl_3_6;
    protected Label lbl_3_7;
    protected Label lbl_3_8;
    protected Label lbl_3_9;
    protected Label lbl_3_10;
    protected Label lbl_3_11;
    protected Label lbl_3_13;
    protected Label lbl_3_14;
    protected Label lbl_3_15;
    protected Label lbl_3_16;
    protected Label lbl_3_17;
    protected Label lbl_3_18;
    protected Label lbl_3_19;
    protected Label lbl_3_20;
    protected Label lbl_3_21;
    protected Label lbl_3_22;
    protected Label lbl_3_23;
    protected Label lbl_3_24;
    protected Label lbl_3_25;
    protected Label lbl_3_26;
    protected Label lbl_3_27;
    protected Label lbl_3_28;
    protected Label lbl_3_29;
    protected Label lbl_3_30;
    protected Label lbl_3_31;
    protected Label lbl_3_32;
    protected Label lbl_3_33;
    protected Label lbl_3_34;
    protected Label lbl_4_1;
    protected Label lbl_4_2;
    protected Label lbl_4_3;
    protected Label lbl_4_4;
    protected Label lbl_4_5;
    protected Label lbl_4_6;
    protected Label lbl_4_7;
    protected Label lbl_4_8;
    protected Label lbl_4_9;
    protected Label lbl_4_10;
    protected Label lbl_4_11;
    protected Label lbl_4_12;
    protected Label lbl_4_13;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    POSControl.CDBUtil dbUtil = new POSControl.CDBUtil();
    MySqlConnection conn = new MySqlConnection();
    InventoryStockCount.ProductLevel productLevel = new InventoryStockCount.ProductLevel();
    /// <summary>
    /// Replaced by the DBShopID setting in Page_Load. It is written unquoted into the client JSON
    /// and parsed into defaultInv.
    /// </summary>
    string dbShopId = "0";
    int staffRole;
    /// <summary>
    /// Used when LangID is absent at OnInit. Page_Load overwrites it from the parameter.
    /// </summary>
    int langId = 2;
    string resultText = "";
    /// <summary>
    /// Year values are formatted with the invariant culture, so they stay Gregorian digits whatever
    /// the page culture's calendar is.
    /// </summary>
    private IFormatProvider dateProvider = CultureInfo.InvariantCulture;
    POSMySQL.POSControl.FormatClass formatClass = new POSMySQL.POSControl.FormatClass();
    POSMySQL.POSControl.UtilityFunction posUtil = new POSMySQL.POSControl.UtilityFunction();
    POSInventoryPOROModule.POSInventoryPOROModule posInv;

    int staffId;
    /// <summary>
    /// The inventory selected by default in both lists, and the fallback product level when the
    /// role sees no shops. It stays 0 if the setting can't be parsed.
    /// </summary>
    int defaultInv;
    /// <summary>
    /// Built from the format settings for langId and used for every quantity and date shown. It
    /// stays null if setup in Page_Load fails.
    /// </summary>
    CultureInfo culture;

    protected void Page_Load(object sender, EventArgs e)
    {
        // All three parameters are required. Without them the response only writes a script that
        // closes the window.
        if (Request.Params.Get("StaffID") != null && Request.Params.Get("StaffRoleID") != null && Request.Params.Get("LangID") != null)

        {
            try
            {
                // If parsing fails, dbShopId keeps the configured string while defaultInv stays 0.
                dbShopId = ConfigurationSettings.AppSettings["DBShopID"];
                defaultInv = int.Parse(dbShopId);
            }
            catch(Exception)
            {
                // a missing or invalid default inventory setting is ignored without an error message
            }
            StringBuilder json = new StringBuilder();
            json.Append("{");
            // With the second argument true, the encoded value is wrapped in double quotes, so
            // StaffID=5 becomes "staffId":"5".
            json.Append("\"staffId\":" + HttpUtility.JavaScriptStringEncode(Request.Params.Get("StaffID"), true));
            json.Append(",\"staffRole\":" + HttpUtility.JavaScriptStringEncode(Request.Params.Get("StaffRoleID"), true));
            json.Append(",\"langId\":" + HttpUtility.JavaScriptStringEncode(Request.Params.Get("LangID"), true));
            json.Append(",\"dbShopId\":" + dbShopId);
            json.Append(",\"docStatus\":0");
            json.Append("}");


            // Renders a script that assigns the JSON to the global require_var for the page's
            // client code.
            Require_Var.Text = "<script type=\"text/javascript\"> require_var = " + json.ToString() + "</script>";

             

            // A failure here is logged and the page carries on. conn may then be unopened and
            // culture may be null, which later formatting relies on.
            try
            {
                conn = dbUtil.EstablishConnection();
                staffRole = Convert.ToInt32(Request.Params.Get("StaffRoleID"));
                staffId = Convert.ToInt32(Request.Params.Get("StaffID"));
                langId = Convert.ToInt32(Request.Params.Get("LangID"));
                // Fills formatClass by reference with the quantity, date and culture formats for
                // langId, read through conn.
                posUtil.FormatParam(ref formatClass, langId, conn);
                culture = new CultureInfo(formatClass.CultureString);
            }
            catch (Exception ex)
            {
                LoggingErrorMessage.LoggingErrorMessage.WriteErrorLog(Server.MapPath("../LogFiles") + Path.DirectorySeparatorChar, "StockCountDaily", "PageLoad", ex.ToString());

            }
            // Lists are built only on the first request. Postbacks rely on view state to keep the
            // items and the user's selections, such as the ddlInv value read by the export.
            if (!IsPostBack)
            {
                BindInv();
                BindDateDropDownlist();
                GetStockCountDate();
            }
        }
        else
        {
            Response.Write("<script type=\"text/javascript\">");
            Response.Write("window.close();");
            Response.Write("</script>");
        }
    }

    /// <summary>
    /// The column headers come from the group 4 labels set by Translate. Columns are untyped, so
    /// every value is stored as text.
    /// </summary>
    protected void ExportStockExcel_Click(object sender, EventArgs e)
    {
        DataTable dt = new DataTable();
        dt.Columns.Add(lbl_4_1.Text);
        dt.Columns.Add(lbl_4_2.Text);
        dt.Columns.Add(lbl_4_3.Text);
        dt.Columns.Add(lbl_4_4.Text);
        dt.Columns.Add(lbl_4_5.Text);
        dt.Columns.Add(lbl_4_6.Text);
        dt.Columns.Add(lbl_4_7.Text);

        InventoryStockCount.StockCountDaily stockCountDaily = new InventoryStockCount.StockCountDaily(int.Parse(ddlInv.SelectedValue));
        // Whether the daily document for this inventory is approved is passed to CountMaterials,
        // which counts against stockCountDaily.DocumentId.
        bool checkApproveNow = stockCountDaily.CheckDailyDocIsApprove(dbUtil, conn);

        InventoryStockCount.Material materialClass = new InventoryStockCount.Material();
        materialClass.DocumentTypeID = 24;
        // Both document type settings are set on the instance before CountMaterials is called on
        // it.
        materialClass.DocumentTypeIdStr = "18,19";

        materialClass.CountMaterials(conn, stockCountDaily.DocumentId, int.Parse(ddlInv.SelectedValue), checkApproveNow);
        List<InventoryStockCount.Material> materialList = materialClass.MaterialDailyList(dbUtil, conn, int.Parse(ddlInv.SelectedValue), stockCountDaily.DocumentId);

        if (materialList.Count > 0)
        {
            int i = 1;
            foreach (InventoryStockCount.Material ma in materialList)
            {
                DataRow dr = dt.NewRow();
                // A MaterialAmount of -1 is exported as 0 for both the counted quantity and the
                // difference. For example, an amount of -1 with a DiffAmount of 7 gives 0 and 0.
                decimal QTY = ma.MaterialAmount == -1 ? 0 : ma.MaterialAmount;
                decimal diffValue = ma.MaterialAmount == -1 ? 0 : ma.DiffAmount;

                dr[0] = i;
                dr[1] = ma.MaterialCode;
                dr[2] = ma.MaterialName;
                // Formatted with MaterialQtyFormat in the page culture, like the next two columns.
                dr[3] = ma.ProductDiscountAmount.ToString(formatClass.MaterialQtyFormat, culture);
                dr[4] = QTY.ToString(formatClass.MaterialQtyFormat, culture);
                dr[5] = diffValue.ToString(formatClass.MaterialQtyFormat, culture);
                dr[6] = ma.MaterialUnitName;
                dt.Rows.Add(dr);
                i++;
            }
        }
        else
        {
            // With no daily list, today's stock on hand for the inventory is exported instead,
            // with 0 in the counted and difference columns.
            var cols = StockCardModule.StockCountColumn(dbUtil, conn);
            var stockOnHand = StockCardModule.DailyStockCountViewDetail(dbUtil, conn, cols, int.Parse(ddlInv.SelectedValue), DateTime.Now, 1, 1, 1, 1, "1");

            // i starts at 0 because it is also the row index passed to the unit conversion. The
            // shown row number is i+1.
            int i = 0;
            foreach (DataRow row in stockOnHand.Rows)
            {
                DataRow dr = dt.NewRow();
                dr[0] = (i + 1);
                dr[1] = row["MaterialCode"].ToString();
                dr[2] = row["MaterialName"].ToString();
                // Converts the row's amount to the stock count unit using the "Summary" mode, then
                // formats it with MaterialQtyFormat.
                dr[3] = StockCardModule.ConvertMaterialAmountInStockCountToStockCountUnit(stockOnHand, i, "Summary").ToString(formatClass.MaterialQtyFormat, culture);
                dr[4] = 0;
                dr[5] = 0;
                dr[6] = row["StockCountUnitName"];

                dt.Rows.Add(dr);
                i++;
            }
        }
        // The translated text of lbl_1_1 is passed as the export's name argument.
        InventoryStockCount.ExportDataTableToCSV.ExportDataToCSV(dt, lbl_1_1.Text);
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        // Runs on every request. conn starts as a new MySqlConnection, so it is never null here
        // even if EstablishConnection failed.
        conn.Close();
    }

    /// <summary>
    /// Shows a warning (lbl_3_28) only when today is the last day of the month; for example, on 30
    /// April the date 30 is DaysInMonth. It then shows the selected inventory's current operation
    /// date, so BindInv must have filled ddlInv first.
    /// </summary>
    protected void GetStockCountDate()
    {
        int year;
        int month;
        int totalDaysInMonth;
        year = DateTime.Now.Year;
        month = DateTime.Now.Month;
        totalDaysInMonth = DateTime.DaysInMonth(year, month);

        if (DateTime.Today == new DateTime(year, month, totalDaysInMonth))
        {
            lblMonthCount.Text = "<span class=\"ui-state-error\" style=\"font-size:1.2em; padding:1%;\">" + lbl_3_28.Text + "</span>";
        }
        else
        {
            lblMonthCount.Text = "";
        }

        POSInventoryPOROModule.POSInventoryPOROModule posPor = new POSInventoryPOROModule.POSInventoryPOROModule(dbUtil, conn, staffId, int.Parse(ddlInv.SelectedValue) , langId);
        DateTime lastUpdateDate = posPor.Inventory_GetCurrentOperationDate(dbUtil, conn, int.Parse(ddlInv.SelectedValue));
        txtLastCountDate.Text = lastUpdateDate.ToString(formatClass.FullDateFormat, culture);
    }

    /// <summary>
    /// Defaults the range to the whole current month. In February 2024, for example, that is day 1
    /// to day 29 in month 2 of 2024. Each list is created before its SelectedValue is set, because
    /// the value must match an existing item.
    /// </summary>
    protected void BindDateDropDownlist()
    {
        // The static provider is set before the lists are created, and it stays set for any later
        // use of DateDropdownItem.
        InventoryStockCount.DateDropdownItem.dateProvider = culture;
        InventoryStockCount.DateDropdownItem.CreateDateDropdownList(ref ddlDateFrom);
        InventoryStockCount.DateDropdownItem.CreateDateDropdownList(ref ddlDateTo);

        ddlDateFrom.SelectedValue = "1";
        // "{0:0}" gives the plain day number, such as "31", to match the item values.
        ddlDateTo.SelectedValue = String.Format("{0:0}", DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));

        InventoryStockCount.DateDropdownItem.CreateMonthDropdownList(ref ddlMonthFrom);
        InventoryStockCount.DateDropdownItem.CreateMonthDropdownList(ref ddlMonthTo);

        ddlMonthFrom.SelectedValue = DateTime.Now.Month.ToString();
        ddlMonthTo.SelectedValue = DateTime.Now.Month.ToString();

        InventoryStockCount.DateDropdownItem.CreateYearDropdownList(ref ddlYearFrom);
        InventoryStockCount.DateDropdownItem.CreateYearDropdownList(ref ddlYearTo);

        ddlYearFrom.SelectedValue = DateTime.Now.ToString("yyyy", dateProvider);
        ddlYearTo.SelectedValue = DateTime.Now.ToString("yyyy", dateProvider);
    }

    /// <summary>
    /// Fills the inventory drop-down lists.
    /// </summary>
    public void BindInv()
    {
        // Returns the inventories visible to the staff role. Each one becomes a single ListItem
        // instance added to both lists.
        List<Shop_Data> shop = Shops.GetInventoryViewForStock(dbUtil, conn, int.Parse(Request.Params.Get("StaffRoleID")));

        if (shop.Count > 0)
        {
            for (int i = 0; i <= shop.Count - 1; i++)
            {
                ListItem item = new ListItem();
                item.Text = shop[i].ProductLevelName;
                item.Value = shop[i].ProductLevelID.ToString();
                ddlInv.Items.Add(item);
                ddlInvHistory.Items.Add(item);

            }
        }
        else
        {
            // If the role sees no shops, the only item is the product level with ID defaultInv.
            productLevel.GetProductLevel(conn, defaultInv);
            ListItem item = new ListItem();
            item.Text = productLevel.ProductLevelName;
            item.Value = productLevel.ProductLevelId.ToString();
            ddlInv.Items.Add(item);
            ddlInvHistory.Items.Add(item);
        }

        // Both lists expect an item whose value equals defaultInv.
        ddlInv.SelectedValue = defaultInv.ToString();
        ddlInvHistory.SelectedValue = defaultInv.ToString();
    }

    /// <summary>
    /// Loads four groups of text for page 20005 from Language_03.xml and assigns group g's entries
    /// in order to lbl_g_1, lbl_g_2 and so on. The counter moves on only after a successful
    /// assignment. If lbl_2_3 doesn't exist, FindControl returns null and the cast Label throws, so
    /// every later group 2 entry retries lbl_2_3 and is dropped.
    /// </summary>
    protected void Translate()
    {
        string fileName = "Language_03.xml";
        string filePath = Request.PhysicalApplicationPath;
        // The path is joined with backslash separators onto the physical application path.
        filePath = filePath + @"\Resources\" + fileName;
        List<pRoMiSeLanguage.Language_Data> langData = pRoMiSeLanguage.pRoMiSeLanguage.ListLangInfo(20005, 1, -1, langId, filePath);

        int i = 1;
        foreach (pRoMiSeLanguage.Language_Data Lang in langData)
        {
            try
            {
                ((Label)FindControl("lbl_1_" + i)).Text = Lang.Lang;
                i = i + 1;
            }
            catch
            {
            }
        }

        langData = pRoMiSeLanguage.pRoMiSeLanguage.ListLangInfo(20005, 2, -1, langId, filePath);
        i = 1;
        foreach (pRoMiSeLanguage.Language_Data Lang in langData)
        {
            try
            {
                ((Label)FindControl("lbl_2_" + i)).Text = Lang.Lang;
                i = i + 1;
            }
            catch
            {
            }
        }

        langData = pRoMiSeLanguage.pRoMiSeLanguage.ListLangInfo(20005, 3, -1, langId, filePath);
        i = 1;
        foreach (pRoMiSeLanguage.Language_Data Lang in langData)
        {
            try
            {
                ((Label)FindControl("lbl_3_" + i)).Text = Lang.Lang;
                i = i + 1;
            }
            catch
            {
            }
        }


        langData = pRoMiSeLanguage.pRoMiSeLanguage.ListLangInfo(20005, 4, -1, langId, filePath);
        i = 1;
        foreach (pRoMiSeLanguage.Language_Data Lang in langData)
        {
            try
            {
                ((Label)FindControl("lbl_4_" + i)).Text = Lang.Lang;
                i = i + 1;
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Runs before Page_Load on every request, postbacks included, so labels are translated with
    /// the LangID parameter or the default 2 before any handler reads their text. A non-numeric
    /// LangID makes int.Parse throw here.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        if (Request.Params.Get("LangID") != null)
        {
            langId = int.Parse(Request.Params.Get("LangID"));
        }
        this.Translate();
    }
}
