/*
 * Keeps a local SQLite record of uploaded invoices and a short-lived list of header codes. The
 * static constructor runs once before first use, makes a per-application folder under the user's
 * application data, and creates the database, both tables and the opentime index only when the
 * database file is absent. Each method reconnects to that file through StaticHost.Host.DbOperator
 * before running its SQL, so StaticHost.Host must be set before this class is first touched. SQL
 * text is built by concatenation, with string values passed through Escape.
 */
using System;
using System.Data;
using System.Collections.Generic;
using GALDALIA.FenraRen.Plugin.Model;
using System.Text;
using System.IO;
using System.Configuration;

namespace GALDALIA.FenraRen.Plugin.Core
{
   public class SqlLite
    {
        private static string dbPath = string.Empty;
        /// <summary>
        /// Read from the application configuration; it names the subfolder, so each application
        /// keeps its own database.
        /// </summary>
        private static string appName = ConfigurationManager.AppSettings["AppName"];

        static SqlLite()
        {
            string folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BWBC", appName);
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            dbPath = Path.Combine(folderPath, "invoiceDB.db");
            // Tables and index are created only together with a new file; an existing file is used
            // as it is.
            if (!File.Exists(dbPath))
            {
                StaticHost.Host.DbOperator.CreateDatabase(dbPath);
                CreateTable();
                CreateIndex();
            }
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal; null stays
        /// null, and string concatenation then turns it into an empty string.
        /// </summary>
        private static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public static void CreateTable()
        {
            StaticHost.Host.DbOperator.ConnectDatabase(dbPath);
            StringBuilder st = new StringBuilder();
            st.AppendLine("create table Invoice ");
            // Times are stored as text, so range filters and the one-hour cleanup compare strings,
            // which follow time order only in the yyyy-MM-dd HH:mm:ss form.
            st.AppendLine("(invoiceid integer PRIMARY KEY autoincrement ,invoicetype varchar(20), opentime varchar(20),invoicenumber varchar(20),invoicecode varchar(20),buytaxcode varchar(30),");
            st.AppendLine("upresult varchar(20),reason varchar(150),message varchar(500), createtime varchar(20));");
            StaticHost.Host.DbOperator.RunSql(st.ToString());
            StaticHost.Host.DbOperator.ConnectDatabase(dbPath);
            st = new StringBuilder();
            st.AppendLine("create table headmessage(uniqueCode varchar(50),UpTime varchar(30))");
            StaticHost.Host.DbOperator.RunSql(st.ToString());
        }

        public static void CreateIndex()
        {
            StaticHost.Host.DbOperator.ConnectDatabase(dbPath);
            StringBuilder st = new StringBuilder();
            // Serves the opentime range filter in SearchData.
            st.AppendLine("create index openindex on Invoice (opentime)");
            StaticHost.Host.DbOperator.RunSql(st.ToString());
        }

        public static bool InsertTable(HXFPModel model, GALDALIA.Plugin.Entity.NetworkChannel.PostResultModel data, string invoiceMessage)
        {
            StaticHost.Host.DbOperator.ConnectDatabase(dbPath);
            StringBuilder st1 = new StringBuilder();
            st1.AppendLine("insert into Invoice(invoicetype,opentime,invoicenumber,invoicecode,buytaxcode,upresult,reason,message,createtime) values");
            // Success is stored as its ToString text, and createtime uses the same sortable text
            // format as the other time columns.
            st1.AppendLine("('" + Escape(model.InvoiceKind) + "','" + Escape(model.IssueDate) + "','" + Escape(model.InvoiceCode) + "','" + Escape(model.InvoiceNo) + "','" + Escape(model.SellerTaxNo) + "','" + data.Success.ToString() + "','" + Escape(data.ErrorMessage) + "','" + Escape(invoiceMessage) + "','" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            // True only when RunSql reports at least one affected row.
            int rows = StaticHost.Host.DbOperator.RunSql(st1.ToString());
            if (rows == 0)
            {
                return false;
            }
            return true;
        }

        public static bool insertHeadTable(string uniqueCode, string upDateTime)
        {
            StaticHost.Host.DbOperator.ConnectDatabase(dbPath);
            StringBuilder st1 = new StringBuilder();
            st1.AppendLine("insert into headmessage(uniqueCode,UpTime) values ('" + Escape(uniqueCode) + "','" + Escape(upDateTime) + "')");
            int rows = StaticHost.Host.DbOperator.RunSql(st1.ToString());
            if (rows == 0)
            {
                return false;
            }
            return true;
        }

        public static List<HeadMessage> GetHeadTable()
        {
            StaticHost.Host.DbOperator.ConnectDatabase(dbPath);
            StringBuilder sb = new StringBuilder();
            // Rows whose UpTime text sorts before one hour ago are deleted first, so the returned
            // list holds only the last hour's entries, provided UpTime was written as yyyy-MM-dd
            // HH:mm:ss.
            DateTime dt = DateTime.Now;
            dt = dt.AddHours(-1);
            var timeDate = dt.ToString("yyyy-MM-dd HH:mm:ss");
            sb.AppendLine("delete from headmessage where uptime<'" + timeDate + "'");
            StaticHost.Host.DbOperator.RunSql(sb.ToString());
            StaticHost.Host.DbOperator.ConnectDatabase(dbPath);
            sb = new StringBuilder();
            sb.AppendLine("select * from headmessage");
            var dataSet = StaticHost.Host.DbOperator.GetDataset(sb.ToString());
            DataTable table = dataSet.Tables[0];
            List<HeadMessage> messageList = new List<HeadMessage>();
            if (table.Rows.Count > 0)
            {
                foreach (DataRow dr in table.Rows)
                {
                    HeadMessage model = new HeadMessage();
                    model.uniqueCode = dr["uniqueCode"].ToString();
                    // Convert.ToDateTime parses with the current culture and throws on text it
                    // cannot read.
                    model.UpTime = Convert.ToDateTime(dr["UpTime"].ToString());
                    messageList.Add(model);
                }
            }

            return messageList;
        }

        /// <summary>
        /// 删除发票
        /// </summary>
        /// <param name="invoiceCode">发票代码</param>
        /// <param name="invoiceNumber">发票号码</param>
        /// <returns></returns>
        public static bool DeleteInvoice(string invoiceCode, string invoiceNumber, string invoiceType)
        {
            StaticHost.Host.DbOperator.ConnectDatabase(dbPath);
            string sql = "delete from Invoice where invoicecode = '" + Escape(invoiceCode) + "' and invoicenumber='" + Escape(invoiceNumber) + "' and invoicetype='" + Escape(invoiceType) + "'";
            // True when at least one row matched code, number and type together.
            if (StaticHost.Host.DbOperator.RunSql(sql) == 0)
            {
                return false;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// 获取发票
        /// </summary>
        /// <param name="invoiceCode">发票代码</param>
        /// <param name="invoiceNumber">发票号码</param>
        /// <returns></returns>
        public static bool GetInvoice(string invoiceCode, string invoiceNumber, string invoiceType)
        {
            StaticHost.Host.DbOperator.ConnectDatabase(dbPath);
            string sql = "select count(*) from invoice where invoicecode='" + Escape(invoiceCode) + "' and invoicenumber='" + Escape(invoiceNumber) + "' and invoiceType='" + Escape(invoiceType) + "'";
            var dataSet = StaticHost.Host.DbOperator.GetDataset(sql);
            // count(*) always yields one row, so the first cell tells whether any matching invoice
            // exists.
            var count = Convert.ToInt32(dataSet.Tables[0].Rows[0][0]);
            if (count <= 0)
            {
                return false;
            }
            else
            {
                return true;
            }

        }


        /// <summary>
        /// 搜索数据
        /// </summary>
        /// <param name="begTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        public static List<string> SearchData(string begTime, string endTime)
        {
            StaticHost.Host.DbOperator.ConnectDatabase(dbPath);
            // Both bounds are inclusive and compared as text, so begTime and endTime need the
            // stored opentime format.
            string sql = "select message from Invoice where opentime>='" + Escape(begTime) + "' and opentime<='" + Escape(endTime) + "'";
            var dataSet = StaticHost.Host.DbOperator.GetDataset(sql);
            DataTable dt = dataSet.Tables[0];
            List<string> messageList = new List<string>();

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    messageList.Add(dr["message"].ToString());
                }
            }
            return messageList;
        }
    }
}
