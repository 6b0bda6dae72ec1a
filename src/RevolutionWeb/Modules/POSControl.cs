/*
 * Provides database helpers: opening a MySQL connection from the ConnectionString app setting,
 * filling a DataTable from a SQL string, and loading per-language format settings into a
 * FormatClass.
 */
using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

namespace POSMySQL.POSControl
{
    public class POSControl
    {
        public class CDBUtil
        {
            /// <summary>
            /// The returned connection is already open. The caller owns it and must close it.
            /// </summary>
            public MySqlConnection EstablishConnection()
            {
                MySqlConnection conn = new MySqlConnection(ConfigurationManager.AppSettings["ConnectionString"]);
                conn.Open();
                return conn;
            }

            public DataTable QueryDataTable(string sql, MySqlConnection conn)
            {
                DataTable table = new DataTable();
                new MySqlDataAdapter(sql, conn).Fill(table);
                return table;
            }
        }
    }

    public class FormatClass
    {
        public string CultureString;
        public string MaterialQtyFormat;
        public string FullDateFormat;
    }

    public class UtilityFunction
    {
        public void FormatParam(ref FormatClass formatClass, int langId, MySqlConnection conn)
        {
            // Throws when LanguageFormat has no row for langId, since Rows[0] is read without a
            // check.
            DataRow row = new POSControl.CDBUtil().QueryDataTable("SELECT CultureString, MaterialQtyFormat, FullDateFormat FROM LanguageFormat WHERE LangID = " + langId, conn).Rows[0];
            formatClass.CultureString = row["CultureString"].ToString();
            formatClass.MaterialQtyFormat = row["MaterialQtyFormat"].ToString();
            formatClass.FullDateFormat = row["FullDateFormat"].ToString();
        }
    }
}
