/*
 * Stores invoice records in a local SQLite file. Each public call opens its own connection through
 * Open, which creates both tables when absent, so a fresh file works. The columns array drives the
 * schema, the INSERT column list, the parameter names and the SELECT order alike, and properties
 * are read and written by reflection under those names. getInvoiceType works only from the code's
 * length and digits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;
using MILELOR.Common;

namespace MILELOR.DBEntity
{
    /// <summary>
    /// A scanned invoice. The stored ones stay in the table invoice of the local database (the
    /// setting DatabaseFile) until they are moved to the list table invoice_list.
    /// </summary>
    public class InvoiceModel
    {
        /// <summary>
        /// Order and spelling must match the property names; checkStatus must stay last, since Open
        /// types the last column INTEGER and all others TEXT.
        /// </summary>
        private static readonly string[] columns = { "invoiceCode", "invoiceNum", "invoiceAmount", "invoiceOpenDate", "invoiceSpotCode", "imagePath", "invoiceType", "authStatus", "scaner", "errorMsg", "checkStatus" };

        public bool checkStatus { get; set; }

        public string invoiceCode { get; set; }

        public string invoiceNum { get; set; }

        public string invoiceAmount { get; set; }

        public string invoiceOpenDate { get; set; }

        /// <summary>
        /// 校验码
        /// </summary>
        public string invoiceSpotCode { get; set; }

        public string imagePath { get; set; }

        public string invoiceType { get; set; }

        public string authStatus { get; set; }

        public string scaner { get; set; }

        public string errorMsg { get; set; }

        /// <summary>
        /// The type's name from the invoice code; "" where the code names none.
        /// </summary>
        public string getInvoiceType()
        {
            string code = invoiceCode ?? "";
            if (code.Length == 10)
            {
                // Ten-digit codes: the eighth character picks the type; 1100000150 has '1' there
                // and returns the first name.
                switch (code[7])
                {
                    case '1':
                    case '5':
                        return "专用发票";
                    case '3':
                    case '6':
                        return "普通发票";
                    case '2':
                    case '7':
                        return "货物运输业专用发票";
                }
            }
            else if (code.Length == 12)
            {
                // Twelve-digit codes not starting with '0' and with '2' in eighth place are
                // matched here, before the suffix check.
                if (code[0] != '0' && code[7] == '2')
                    return "机动车销售统一发票";
                // Otherwise the last two digits decide, e.g. 011001900411 ends in 11.
                switch (code.Substring(10))
                {
                    case "11":
                        return "电子普通发票";
                    case "04":
                    case "05":
                        return "普通发票";
                    case "06":
                    case "07":
                        return "卷式普通发票";
                    case "12":
                        return "通行费电子普通发票";
                }
            }
            return "";
        }

        public void InsertRecord()
        {
            Insert("invoice");
        }

        /// <summary>
        /// Only copies the row into invoice_list; the row in invoice stays until delete is called.
        /// </summary>
        public void moveToListTable()
        {
            Insert("invoice_list");
        }

        public void delete()
        {
            // Removes every row in invoice with this code and number pair.
            Execute("DELETE FROM invoice WHERE invoiceCode = @invoiceCode AND invoiceNum = @invoiceNum");
        }

        public static List<InvoiceModel> getAllDataList()
        {
            var list = new List<InvoiceModel>();
            using (SqliteConnection connection = Open())
            using (var command = new SqliteCommand("SELECT " + string.Join(", ", columns) + " FROM invoice", connection))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var item = new InvoiceModel();
                    for (int i = 0; i < columns.Length; i++)
                    {
                        // NULL columns are skipped, leaving the property's default: null, or false
                        // for checkStatus.
                        if (!reader.IsDBNull(i))
                        {
                            PropertyInfo property = typeof(InvoiceModel).GetProperty(columns[i]);
                            // ChangeType turns the stored value into the property's type; an
                            // INTEGER checkStatus of 1 becomes true.
                            property.SetValue(item, Convert.ChangeType(reader.GetValue(i), property.PropertyType), null);
                        }
                    }
                    list.Add(item);
                }
            }
            return list;
        }

        private void Insert(string table)
        {
            // For invoice this gives INSERT INTO invoice (invoiceCode, invoiceNum, …) VALUES
            // (@invoiceCode, @invoiceNum, …).
            Execute(string.Format("INSERT INTO {0} ({1}) VALUES (@{2})", table, string.Join(", ", columns), string.Join(", @", columns)));
        }

        private void Execute(string sql)
        {
            using (SqliteConnection connection = Open())
            using (var command = new SqliteCommand(sql, connection))
            {
                foreach (string column in columns)
                {
                    // Every column is bound from the property of the same name; a null property is
                    // stored as NULL.
                    command.Parameters.AddWithValue("@" + column, typeof(InvoiceModel).GetProperty(column).GetValue(this, null) ?? DBNull.Value);
                }
                command.ExecuteNonQuery();
            }
        }

        private static SqliteConnection Open()
        {
            // The DatabaseFile setting is taken relative to the program's base directory.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigHelper.ConfigGetValue("DatabaseFile", ConfigHelper.ConfigType.AppSettings));
            var connection = new SqliteConnection("Data Source=" + file);
            connection.Open();
            // Joins all but the last column with " TEXT, " and appends the last type by hand:
            // "invoiceCode TEXT, …, errorMsg TEXT, checkStatus INTEGER".
            string fields = string.Join(" TEXT, ", columns, 0, columns.Length - 1) + " TEXT, checkStatus INTEGER";
            // Both tables get the same schema, so Insert works for either.
            using (var command = new SqliteCommand(string.Format("CREATE TABLE IF NOT EXISTS invoice ({0}); CREATE TABLE IF NOT EXISTS invoice_list ({0})", fields), connection))
            {
                command.ExecuteNonQuery();
            }
            return connection;
        }
    }
}
