/*
 * Supports a daily stock count page: looking up a product level's name, finding today's count
 * document, filling in expected quantities, listing counted against expected amounts, building
 * date dropdowns and sending a table as a CSV download. CheckDailyDocIsApprove must run first,
 * because the DocumentId it stores is what CountMaterials and MaterialDailyList take as
 * documentId. CountMaterials writes each detail row's expected quantity into
 * ProductDiscountAmount, and MaterialDailyList reads it back beside the counted ProductAmount.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using MySql.Data.MySqlClient;
using POSMySQL.POSControl;

namespace InventoryStockCount
{
    public class ProductLevel
    {
        public int ProductLevelId;
        public string ProductLevelName;

        /// <summary>
        /// Throws when no ProductLevel row has the given ID, since Rows[0] is read without a check.
        /// ProductLevelId is stored only after the lookup succeeds.
        /// </summary>
        public void GetProductLevel(MySqlConnection conn, int productLevelId)
        {
            ProductLevelName = new POSControl.CDBUtil().QueryDataTable("SELECT ProductLevelName FROM ProductLevel WHERE ProductLevelID = " + productLevelId, conn).Rows[0][0].ToString();
            ProductLevelId = productLevelId;
        }
    }

    public class StockCountDaily
    {
        public int DocumentId;
        int inventoryId;

        public StockCountDaily(int inventoryId)
        {
            this.inventoryId = inventoryId;
        }

        /// <summary>
        /// Looks for a type 24 document dated today for this inventory and stores its ID in
        /// DocumentId, or 0 when there is none, whether or not it is approved. Returns true only
        /// when such a document exists and its status is 2. If several match, only the first row
        /// counts.
        /// </summary>
        public bool CheckDailyDocIsApprove(POSControl.CDBUtil dbUtil, MySqlConnection conn)
        {
            DataTable table = dbUtil.QueryDataTable("SELECT DocumentID, DocumentStatus FROM Document WHERE DocumentTypeID = 24 AND DocumentDate = CURDATE() AND InventoryID = " + inventoryId, conn);
            DocumentId = table.Rows.Count == 0 ? 0 : Convert.ToInt32(table.Rows[0]["DocumentID"]);
            return table.Rows.Count > 0 && Convert.ToInt32(table.Rows[0]["DocumentStatus"]) == 2;
        }
    }

    public class Material
    {
        public decimal ProductDiscountAmount;
        public int DocumentTypeID;
        public string DocumentTypeIdStr;
        public string MaterialCode;
        public string MaterialName;
        public string MaterialUnitName;
        public decimal MaterialAmount;
        public decimal DiffAmount;

        /// <summary>
        /// Does nothing once the document is approved, so approved figures stay fixed.
        /// DocumentTypeIdStr must be set first, because it is pasted into an IN list. For each
        /// detail row, sums ProductAmount times MovementInStock over status 2 documents of those
        /// types in this inventory for the same material, then divides by UnitRatio: 100 in at +1
        /// and 40 out at -1 give 60, and a ratio of 12 stores 5.
        /// </summary>
        public void CountMaterials(MySqlConnection conn, int documentId, int inventoryId, bool isApproved)
        {
            if (!isApproved)
            {
                new MySqlCommand("UPDATE DocDetail c SET c.ProductDiscountAmount = (SELECT COALESCE(SUM(d.ProductAmount * t.MovementInStock), 0) FROM DocDetail d JOIN Document doc ON doc.DocumentID = d.DocumentID JOIN DocumentType t ON t.DocumentTypeID = doc.DocumentTypeID"
                    + " WHERE d.MaterialID = c.MaterialID AND doc.DocumentStatus = 2 AND doc.InventoryID = " + inventoryId + " AND doc.DocumentTypeID IN (" + DocumentTypeIdStr + "))"
                    + " / (SELECT UnitRatio FROM Material WHERE MaterialID = c.MaterialID) WHERE c.DocumentID = " + documentId, conn).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Filters on this instance's DocumentTypeID, which the caller sets beforehand, and fills
        /// new Material objects. DiffAmount is counted minus expected, so 10 counted against 7.5
        /// expected gives 2.5, and a shortfall comes out negative.
        /// </summary>
        public List<Material> MaterialDailyList(POSControl.CDBUtil dbUtil, MySqlConnection conn, int inventoryId, int documentId)
        {
            List<Material> materials = new List<Material>();
            foreach (DataRow row in dbUtil.QueryDataTable("SELECT m.MaterialCode, m.MaterialName, m.UnitName, d.ProductAmount, d.ProductDiscountAmount FROM DocDetail d JOIN Document doc ON doc.DocumentID = d.DocumentID JOIN Material m ON m.MaterialID = d.MaterialID"
                + " WHERE doc.DocumentID = " + documentId + " AND doc.InventoryID = " + inventoryId + " AND doc.DocumentTypeID = " + DocumentTypeID + " ORDER BY m.MaterialCode", conn).Rows)
            {
                Material material = new Material();
                material.MaterialCode = row["MaterialCode"].ToString();
                material.MaterialName = row["MaterialName"].ToString();
                material.MaterialUnitName = row["UnitName"].ToString();
                material.MaterialAmount = Convert.ToDecimal(row["ProductAmount"]);
                material.ProductDiscountAmount = Convert.ToDecimal(row["ProductDiscountAmount"]);
                material.DiffAmount = material.MaterialAmount - material.ProductDiscountAmount;
                materials.Add(material);
            }
            return materials;
        }
    }

    public class DateDropdownItem
    {
        /// <summary>
        /// Shared by all three builders and must be set before they run. A null provider makes
        /// ToString fall back to the current culture. Only the display text uses it, while each
        /// item's value is the plain number.
        /// </summary>
        public static IFormatProvider dateProvider;

        public static void CreateDateDropdownList(ref DropDownList dropDownList)
        {
            for (int day = 1; day <= 31; day++)
            {
                dropDownList.Items.Add(new ListItem(day.ToString(dateProvider), day.ToString()));
            }
        }

        public static void CreateMonthDropdownList(ref DropDownList dropDownList)
        {
            for (int month = 1; month <= 12; month++)
            {
                // The fixed year and day only make a valid date; just the month name is read.
                dropDownList.Items.Add(new ListItem(new DateTime(2000, month, 1).ToString("MMMM", dateProvider), month.ToString()));
            }
        }

        public static void CreateYearDropdownList(ref DropDownList dropDownList)
        {
            // Adds five entries: the current year and the four before it.
            for (int year = DateTime.Now.Year - 4; year <= DateTime.Now.Year; year++)
            {
                dropDownList.Items.Add(new ListItem(new DateTime(year, 1, 1).ToString("yyyy", dateProvider), year.ToString()));
            }
        }
    }

    public class ExportDataTableToCSV
    {
        public static void ExportDataToCSV(DataTable table, string name)
        {
            StringBuilder csv = new StringBuilder();
            csv.Append(string.Join(",", table.Columns.Cast<DataColumn>().Select(column => Quote(column.ColumnName)))).Append("\r\n");
            foreach (DataRow row in table.Rows)
            {
                csv.Append(string.Join(",", row.ItemArray.Select(field => Quote(field.ToString())))).Append("\r\n");
            }
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "text/csv";
            response.AddHeader("Content-Disposition", "attachment; filename*=UTF-8''" + Uri.EscapeDataString(name + ".csv"));
            // Prepends the UTF-8 byte order mark to the encoded text. Response.End then stops the
            // request, so no further page output follows.
            response.BinaryWrite(Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(csv.ToString())).ToArray());
            response.End();
        }

        static string Quote(string field)
        {
            // Quotes a field only when it holds a comma, quote, CR or LF, and doubles any inner
            // quote, so a"b,c becomes "a""b,c" and plain text passes through unchanged.
            return field.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0 ? field : "\"" + field.Replace("\"", "\"\"") + "\"";
        }
    }
}
