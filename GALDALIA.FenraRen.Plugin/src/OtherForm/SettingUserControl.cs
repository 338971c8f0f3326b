/*
 * Edits two settings in DataExtraction.json, the daily-read flag and the number of days per read,
 * and starts a manual read and upload. The settings are reloaded from the host's config each time
 * the control loads or becomes visible. Save writes a new file and copies both values into
 * ConfigManager.sysConfigModel, which must already be set. Upload hands the work to the owning
 * form's GetData together with its ShowProgress callback.
 */
using GALDALIA.FenraRen.Plugin.Core;
using GALDALIA.Plugin.Entity.ConfigModel;
using System;
using System.Windows.Forms;

namespace GALDALIA.FenraRen.Plugin.OtherForm
{
    /// <summary>
    /// 助手设置:DataExtraction.json的IsRead与OftenTime,手动读取并上传发票
    /// </summary>
    public class SettingUserControl : UserControl
    {
        private readonly FPYTTForm form;

        public SettingUserControl(FPYTTForm form)
        {
            this.form = form;
            InitializeComponent();
            Load += (s, e) => ReadSetting();
            VisibleChanged += (s, e) => { if (Visible) ReadSetting(); };
        }

        private void ReadSetting()
        {
            SysConfigModel sysConfig = form.Host.SysConfigsManager.ReadPluginConfig<SysConfigModel>("FenraRen", "DataExtraction.json");
            if (sysConfig != null)
            {
                // Only the exact string "true" ticks the box; "True" or a missing value leaves it
                // unticked.
                isReadBox.Checked = sysConfig.IsRead == "true";
                // Clamped to the box's range of 1 to 365: "500" shows 365, and null or "0" shows
                // 1. Non-numeric text throws FormatException.
                oftenTimeBox.Value = Math.Max(oftenTimeBox.Minimum, Math.Min(oftenTimeBox.Maximum, Convert.ToDecimal(sysConfig.OftenTime)));
            }
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // Only IsRead and OftenTime are filled in, so any other properties of the saved model
            // keep their defaults.
            SysConfigModel sysConfig = new SysConfigModel();
            sysConfig.IsRead = isReadBox.Checked ? "true" : "false";
            sysConfig.OftenTime = oftenTimeBox.Value.ToString("0");
            form.Host.SysConfigsManager.CreatePluginConfig("FenraRen", "DataExtraction.json", sysConfig);
            ConfigManager.sysConfigModel.IsRead = sysConfig.IsRead;
            ConfigManager.sysConfigModel.OftenTime = sysConfig.OftenTime;
            stateLabel.Text = "设置已保存";
        }

        private void upLoadButton_Click(object sender, EventArgs e)
        {
            // Does nothing while the form is already reading data, so a second run cannot start on
            // top of the first.
            if (form.isGetData)
            {
                return;
            }
            stateLabel.Text = "正在读取金税盘发票并上传";
            form.GetData(form.ShowProgress);
        }

        #region 组件设计器生成的代码

        private CheckBox isReadBox;
        private Label oftenTimeLabel;
        private NumericUpDown oftenTimeBox;
        private Button saveButton;
        private Button upLoadButton;
        private Label stateLabel;

        private void InitializeComponent()
        {
            this.isReadBox = new System.Windows.Forms.CheckBox();
            this.oftenTimeLabel = new System.Windows.Forms.Label();
            this.oftenTimeBox = new System.Windows.Forms.NumericUpDown();
            this.saveButton = new System.Windows.Forms.Button();
            this.upLoadButton = new System.Windows.Forms.Button();
            this.stateLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.oftenTimeBox)).BeginInit();
            this.SuspendLayout();
            // 
            // isReadBox
            // 
            this.isReadBox.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.isReadBox.Location = new System.Drawing.Point(20, 30);
            this.isReadBox.Name = "isReadBox";
            this.isReadBox.Size = new System.Drawing.Size(278, 28);
            this.isReadBox.Text = "每日读取发票";
            // 
            // oftenTimeLabel
            // 
            this.oftenTimeLabel.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.oftenTimeLabel.Location = new System.Drawing.Point(20, 75);
            this.oftenTimeLabel.Name = "oftenTimeLabel";
            this.oftenTimeLabel.Size = new System.Drawing.Size(150, 24);
            this.oftenTimeLabel.Text = "每次读取天数";
            // 
            // oftenTimeBox
            // 
            this.oftenTimeBox.Location = new System.Drawing.Point(180, 73);
            this.oftenTimeBox.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
            this.oftenTimeBox.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.oftenTimeBox.Name = "oftenTimeBox";
            this.oftenTimeBox.Size = new System.Drawing.Size(118, 24);
            this.oftenTimeBox.Value = new decimal(new int[] { 7, 0, 0, 0 });
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(20, 130);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(120, 30);
            this.saveButton.Text = "保存设置";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // upLoadButton
            // 
            this.upLoadButton.Location = new System.Drawing.Point(178, 130);
            this.upLoadButton.Name = "upLoadButton";
            this.upLoadButton.Size = new System.Drawing.Size(120, 30);
            this.upLoadButton.Text = "上传发票";
            this.upLoadButton.Click += new System.EventHandler(this.upLoadButton_Click);
            // 
            // stateLabel
            // 
            this.stateLabel.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.stateLabel.Location = new System.Drawing.Point(20, 180);
            this.stateLabel.Name = "stateLabel";
            this.stateLabel.Size = new System.Drawing.Size(278, 24);
            // 
            // SettingUserControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.isReadBox);
            this.Controls.Add(this.oftenTimeLabel);
            this.Controls.Add(this.oftenTimeBox);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.upLoadButton);
            this.Controls.Add(this.stateLabel);
            this.Name = "SettingUserControl";
            this.Size = new System.Drawing.Size(318, 355);
            ((System.ComponentModel.ISupportInitialize)(this.oftenTimeBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
