/*
 * Lists the product levels a staff role may see by joining ProductLevel with StaffRoleInventory on
 * ProductLevelID and keeping only rows for the given role.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;
using POSMySQL.POSControl;

namespace ClsWebInventory
{
    public class Shop_Data
    {
        public int ProductLevelID;
        public string ProductLevelName;
    }

    public class Shops
    {
        public static List<Shop_Data> GetInventoryViewForStock(POSControl.CDBUtil dbUtil, MySqlConnection conn, int staffRoleId)
        {
            List<Shop_Data> shops = new List<Shop_Data>();
            // Rows arrive sorted by ProductLevelID and the list keeps that order. A role with no
            // linked levels yields an empty list.
            foreach (DataRow row in dbUtil.QueryDataTable("SELECT p.ProductLevelID, p.ProductLevelName FROM ProductLevel p JOIN StaffRoleInventory r ON r.ProductLevelID = p.ProductLevelID WHERE r.StaffRoleID = " + staffRoleId + " ORDER BY p.ProductLevelID", conn).Rows)
            {
                Shop_Data shop = new Shop_Data();
                shop.ProductLevelID = Convert.ToInt32(row["ProductLevelID"]);
                shop.ProductLevelName = row["ProductLevelName"].ToString();
                shops.Add(shop);
            }
            return shops;
        }
    }
}
