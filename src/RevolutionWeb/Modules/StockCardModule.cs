/*
 * Builds a per-material stock summary as of a date. StockCountColumn lists the document types that
 * move stock, DailyStockCountViewDetail turns them into a weighted sum, and the conversion method
 * divides a result by that row's UnitRatio.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using POSMySQL.POSControl;

namespace POSInventoryStockCardModule
{
    public class StockCardModule
    {
        public static DataTable StockCountColumn(POSControl.CDBUtil dbUtil, MySqlConnection conn)
        {
            return dbUtil.QueryDataTable("SELECT DocumentTypeID, MovementInStock FROM DocumentType WHERE MovementInStock <> 0", conn);
        }

        public static DataTable DailyStockCountViewDetail(POSControl.CDBUtil dbUtil, MySqlConnection conn, DataTable columns, int inventoryId, DateTime date, int option1, int option2, int option3, int option4, string option5)
        {
            // With type 1 at +1 and type 3 at -1, the expression becomes 0 + 1 * SUM(type 1
            // amounts) + -1 * SUM(type 3 amounts). The leading 0 keeps it valid when no types are
            // given.
            string summary = "0";
            foreach (DataRow column in columns.Rows)
            {
                summary += " + " + column["MovementInStock"] + " * SUM(CASE WHEN doc.DocumentTypeID = " + column["DocumentTypeID"] + " THEN d.ProductAmount ELSE 0 END)";
            }
            // The document filters sit in the LEFT JOIN condition, so every material still
            // appears, and details without a matching document add 0.
            return dbUtil.QueryDataTable("SELECT m.MaterialCode, m.MaterialName, m.UnitName AS StockCountUnitName, m.UnitRatio, " + summary + " AS Summary FROM Material m LEFT JOIN DocDetail d ON d.MaterialID = m.MaterialID"
                + " LEFT JOIN Document doc ON doc.DocumentID = d.DocumentID AND doc.DocumentStatus = 2 AND doc.InventoryID = " + inventoryId + " AND doc.DocumentDate <= '" + date.ToString("s") + "'"
                + " GROUP BY m.MaterialID ORDER BY m.MaterialCode", conn);
        }

        public static decimal ConvertMaterialAmountInStockCountToStockCountUnit(DataTable table, int row, string column)
        {
            // A Summary of 60 with a UnitRatio of 12 returns 5.
            return Convert.ToDecimal(table.Rows[row][column]) / Convert.ToDecimal(table.Rows[row]["UnitRatio"]);
        }
    }
}
