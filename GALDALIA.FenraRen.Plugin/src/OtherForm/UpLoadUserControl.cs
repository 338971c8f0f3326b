/*
 * Progress panel whose Run method turns a completed/total pair into a percentage and shows it next
 * to the count of uploaded invoices. Run can be called from any thread.
 */
using System;
using System.Windows.Forms;

namespace GALDALIA.FenraRen.Plugin.OtherForm
{
    /// <summary>
    /// 上传进度
    /// </summary>
    public class UpLoadUserControl : UserControl
    {
        public UpLoadUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 已上传数量的文字
        /// </summary>
        public string DataCount
        {
            get { return countLabel.Text; }
            set { countLabel.Text = value; }
        }

        /// <summary>
        /// 显示进度
        /// </summary>
        /// <param name="totalCount">总数(天数或发票数)</param>
        /// <param name="count">已完成数</param>
        /// <param name="invoiceCount">已上传的发票数量</param>
        public void Run(double totalCount, double count, int invoiceCount)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the update on the UI thread and returns without waiting for
                // it.
                BeginInvoke(new Action(() => Run(totalCount, count, invoiceCount)));
                return;
            }
            // A total of zero or less shows 100%, and the result is capped at 100 so the bar's
            // Value stays in range; 3 of 7 gives 42, because the cast truncates.
            int percent = totalCount <= 0 ? 100 : (int)Math.Min(100, count * 100 / totalCount);
            progressBar.Value = percent;
            percentLabel.Text = percent + "%";
            // Overwrites whatever was set through DataCount.
            countLabel.Text = "已上传发票" + invoiceCount + "张";
        }

        #region 组件设计器生成的代码

        private Label titleLabel;
        private ProgressBar progressBar;
        private Label percentLabel;
        private Label countLabel;

        private void InitializeComponent()
        {
            this.titleLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.percentLabel = new System.Windows.Forms.Label();
            this.countLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Font = new System.Drawing.Font("Microsoft YaHei UI", 11F);
            this.titleLabel.ForeColor = System.Drawing.Color.FromArgb(72, 80, 95);
            this.titleLabel.Location = new System.Drawing.Point(20, 90);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(278, 30);
            this.titleLabel.Text = "正在上传发票";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(20, 140);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(278, 23);
            // 
            // percentLabel
            // 
            this.percentLabel.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.percentLabel.Location = new System.Drawing.Point(20, 170);
            this.percentLabel.Name = "percentLabel";
            this.percentLabel.Size = new System.Drawing.Size(278, 24);
            this.percentLabel.Text = "0%";
            this.percentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // countLabel
            // 
            this.countLabel.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.countLabel.Location = new System.Drawing.Point(20, 200);
            this.countLabel.Name = "countLabel";
            this.countLabel.Size = new System.Drawing.Size(278, 24);
            this.countLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UpLoadUserControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.percentLabel);
            this.Controls.Add(this.countLabel);
            this.Name = "UpLoadUserControl";
            this.Size = new System.Drawing.Size(318, 355);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
