/*
 * Shows customer titles in a list. Clicking a title sends it to the invoicing software through the
 * hosting FPYTTForm, records it in the local SQLite table and removes it from the list.
 * AddHeadMessage appends new titles after the existing ones.
 */
using GALDALIA.FenraRen.Plugin.Core;
using GALDALIA.FenraRen.Plugin.Model;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALDALIA.FenraRen.Plugin.OtherForm
{
    /// <summary>
    /// 客户抬头列表,点选一个抬头填入开票软件
    /// </summary>
    public class HeadMessageUserControl : UserControl
    {
        public HeadMessageUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 添加新获取的抬头
        /// </summary>
        public void AddHeadMessage(List<HeadMessage> headMessages)
        {
            foreach (HeadMessage hm in headMessages)
            {
                headList.Items.Add(hm);
            }
        }

        private void headList_Format(object sender, ListControlConvertEventArgs e)
        {
            HeadMessage hm = (HeadMessage)e.ListItem;
            // Only the display text is built here; the list item stays the HeadMessage object, so
            // the click handler can cast it back.
            e.Value = hm.name + "  " + hm.nsrsbh;
        }

        /// <summary>
        /// 选中抬头:填入开票软件并记录
        /// </summary>
        private void headList_Click(object sender, EventArgs e)
        {
            HeadMessage hm = headList.SelectedItem as HeadMessage;
            if (hm == null)
            {
                return;
            }
            // The control has to be placed on an FPYTTForm. When initTitle fails, the user is told
            // to open the invoice window, and nothing is sent or recorded.
            if (!((FPYTTForm)FindForm()).initTitle())
            {
                MessageBox.Show("请打开发票开具窗口");
                return;
            }
            FPYTTForm.SetRaiseContext(FPYTTForm.ptrFuncUtil, hm);
            // A title without UpTime is recorded with the current time.
            SqlLite.insertHeadTable(hm.uniqueCode, (hm.UpTime ?? DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss"));
            // The title is removed only after it has been sent and stored, so a failed window
            // check leaves it in the list to try again.
            headList.Items.Remove(hm);
        }

        #region 组件设计器生成的代码

        private Label titleLabel;
        private ListBox headList;

        private void InitializeComponent()
        {
            this.titleLabel = new System.Windows.Forms.Label();
            this.headList = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.titleLabel.ForeColor = System.Drawing.Color.FromArgb(72, 80, 95);
            this.titleLabel.Location = new System.Drawing.Point(10, 8);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(298, 24);
            this.titleLabel.Text = "点击抬头填入开票软件";
            // 
            // headList
            // 
            this.headList.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.headList.FormattingEnabled = true;
            this.headList.ItemHeight = 24;
            this.headList.Location = new System.Drawing.Point(10, 36);
            this.headList.Name = "headList";
            this.headList.Size = new System.Drawing.Size(298, 310);
            this.headList.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.headList_Format);
            this.headList.Click += new System.EventHandler(this.headList_Click);
            // 
            // HeadMessageUserControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.headList);
            this.Name = "HeadMessageUserControl";
            this.Size = new System.Drawing.Size(318, 355);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
