/*
 * Reads the OperationDate stored on the ProductLevel row whose ID equals the inventory ID. Rows[0]
 * is read without a check, so a missing row throws.
 */
using System;
using MySql.Data.MySqlClient;
using POSMySQL.POSControl;

namespace POSInventoryPOROModule
{
    public class POSInventoryPOROModule
    {
        public POSInventoryPOROModule(POSControl.CDBUtil dbUtil, MySqlConnection conn, int staffId, int inventoryId, int langId)
        {
        }

        public DateTime Inventory_GetCurrentOperationDate(POSControl.CDBUtil dbUtil, MySqlConnection conn, int inventoryId)
        {
            return Convert.ToDateTime(dbUtil.QueryDataTable("SELECT OperationDate FROM ProductLevel WHERE ProductLevelID = " + inventoryId, conn).Rows[0][0]);
        }
    }
}
