/*
 * Lists invoices whose upload failed between a chosen start date and now, and shows per-kind
 * totals from ConfigManager.UploadCounts. The view refreshes on load, whenever the control becomes
 * visible and whenever the start date changes. Failed records come from the local SQLite store as
 * JSON strings, and each is parsed as HXFPModel for display. Re-upload joins the same stored
 * strings into one JSON array and raises UpDataToBWEvent with true.
 */
using GALDALIA.FenraRen.Plugin.Core;
using GALDALIA.FenraRen.Plugin.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace GALDALIA.FenraRen.Plugin.OtherForm
{
    /// <summary>
    /// 上传记录:上传失败的发票与按种类的上传统计
    /// </summary>
    public class UpStateUserControl : UserControl
    {
        /// <summary>
        /// 重新上传,参数为发票的json列表
        /// </summary>
        public event UpDataToBWHandler UpDataToBWEvent;

        public UpStateUserControl(string startTime)
        {
            InitializeComponent();
            // startTime must parse as a date, otherwise the constructor throws FormatException.
            startPicker.Value = Convert.ToDateTime(startTime);
            // The handler is attached after the initial value is set, so setting that value does
            // not trigger a query before the control loads.
            startPicker.ValueChanged += (s, e) => GetUpResult();
            Load += (s, e) => GetUpResult();
            VisibleChanged += (s, e) => { if (Visible) GetUpResult(); };
        }

        /// <summary>
        /// 本地保存的上传失败的发票
        /// </summary>
        private List<string> SearchFailed()
        {
            // The start is date-only (midnight) and the end is the current time, so the whole
            // first day is included.
            return SqlLite.SearchData(startPicker.Value.ToString("yyyy-MM-dd"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        /// <summary>
        /// 显示上传结果
        /// </summary>
        public void GetUpResult()
        {
            JavaScriptSerializer jss = new JavaScriptSerializer();
            // Cleared first so that repeated refreshes do not duplicate rows.
            failedList.Items.Clear();
            foreach (string message in SearchFailed())
            {
                HXFPModel model = jss.Deserialize<HXFPModel>(message);
                failedList.Items.Add(model.InvoiceKind + " " + model.InvoiceCode + " " + model.InvoiceNo + " " + model.IssueDate);
            }
            lock (ConfigManager.UploadCounts)
            {
                // A kind holding {3, 1} shows "kind: 成功3张, 失败1张", one line per kind.
                countLabel.Text = string.Join(Environment.NewLine, ConfigManager.UploadCounts.Select(c => c.Key + ": 成功" + c.Value[0] + "张, 失败" + c.Value[1] + "张"));
            }
        }

        private void reUploadButton_Click(object sender, EventArgs e)
        {
            // Queries the store again, because the list holds only summary text and not the JSON
            // records.
            List<string> messages = SearchFailed();
            if (messages.Count > 0 && UpDataToBWEvent != null)
            {
                // Each record is already a JSON object, so two records become "[{...},{...}]".
                UpDataToBWEvent("[" + string.Join(",", messages) + "]", true);
            }
        }

        #region 组件设计器生成的代码

        private Label startLabel;
        private DateTimePicker startPicker;
        private ListBox failedList;
        private Label countLabel;
        private Button reUploadButton;

        private void InitializeComponent()
        {
            this.startLabel = new System.Windows.Forms.Label();
            this.startPicker = new System.Windows.Forms.DateTimePicker();
            this.failedList = new System.Windows.Forms.ListBox();
            this.countLabel = new System.Windows.Forms.Label();
            this.reUploadButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // startLabel
            // 
            this.startLabel.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.startLabel.Location = new System.Drawing.Point(10, 12);
            this.startLabel.Name = "startLabel";
            this.startLabel.Size = new System.Drawing.Size(120, 24);
            this.startLabel.Text = "上传失败的发票,自";
            // 
            // startPicker
            // 
            this.startPicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.startPicker.Location = new System.Drawing.Point(135, 10);
            this.startPicker.Name = "startPicker";
            this.startPicker.Size = new System.Drawing.Size(170, 24);
            // 
            // failedList
            // 
            this.failedList.Location = new System.Drawing.Point(10, 42);
            this.failedList.Name = "failedList";
            this.failedList.Size = new System.Drawing.Size(298, 180);
            // 
            // countLabel
            // 
            this.countLabel.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.countLabel.Location = new System.Drawing.Point(10, 228);
            this.countLabel.Name = "countLabel";
            this.countLabel.Size = new System.Drawing.Size(298, 80);
            // 
            // reUploadButton
            // 
            this.reUploadButton.Location = new System.Drawing.Point(99, 314);
            this.reUploadButton.Name = "reUploadButton";
            this.reUploadButton.Size = new System.Drawing.Size(120, 30);
            this.reUploadButton.Text = "重新上传";
            this.reUploadButton.Click += new System.EventHandler(this.reUploadButton_Click);
            // 
            // UpStateUserControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.startLabel);
            this.Controls.Add(this.startPicker);
            this.Controls.Add(this.failedList);
            this.Controls.Add(this.countLabel);
            this.Controls.Add(this.reUploadButton);
            this.Name = "UpStateUserControl";
            this.Size = new System.Drawing.Size(318, 355);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
