/*
 * Drives each job of the assistant through the shared AppFixture, calling the form's private
 * handlers as clicks. The results are read from private fields, config files under the fixture
 * root, host.log and caliburn.log, the gateway's Invoices, the cloud's replies and the local
 * store. All tests use one form, one database and one gateway, so a test undoes what it changes:
 * the upload test restores refused.txt in finally, and the cloud tests reset the disk login before
 * pushing. Long-running work is awaited with WaitFor rather than assumed finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDALIA.FenraRen.Plugin;
using GALDALIA.FenraRen.Plugin.Core;
using GALDALIA.FenraRen.Plugin.Model;
using GALDALIA.FenraRen.Plugin.OtherForm;
using GALDALIA.InvoiceQueryService.Plugin;
using GALDALIA.Plugin.Entity.ConfigModel;
using Xunit;

namespace GALDALIA.Tests
{
    /// <summary>Each job of the assistant, driven through the form as the host runs it.</summary>
    [Collection("app")]
    public class JobTests
    {
        private readonly AppFixture app;

        public JobTests(AppFixture app) { this.app = app; }

        /// <summary>
        /// A missing file reads as "", so a Contains assertion fails with its own message instead
        /// of a FileNotFoundException.
        /// </summary>
        private string Read(string path) { return File.Exists(path) ? File.ReadAllText(path) : ""; }

        [Fact]
        public void Start_ReadsTheDiskCreatesConfigsAndListensOnTheCloud()
        {
            // Startup writes SysConfig.json under the user config folder and DataExtraction.json
            // under the sys folder that the fixture gave the host.
            Assert.Contains("\"StartTime\"", Read(Path.Combine(app.Root, "user", "FenraRen", "SysConfig.json")));
            Assert.Contains("\"OftenTime\"", Read(Path.Combine(app.Root, "sys", "FenraRen", "DataExtraction.json")));
            Assert.Equal("661234567890", ConfigManager.Instance.Current.MachineCode);
            Assert.Equal("V1.0.0", app.Control<Label>("Version").Text);
            Assert.Contains("server config push registered: machine 661234567890", Read(Path.Combine(app.Root, "host.log")));
            // A push to the machine's ":SYNC" queue has to succeed too, not only the plain machine
            // queue.
            Assert.True(app.Cloud.Push(AppFixture.MachineCode + ":SYNC", "<ROOT/>"));
        }

        [Fact]
        public void StatusBar_ShowsTheInvoicingSoftwareRunning()
        {
            // Polls the label for up to 15 seconds.
            AppFixture.WaitFor(() => app.Control<Label>("OpenSoftware").Text == "开票软件已启动", "the status bar", 15);
        }

        [Fact]
        public void CustomerHeads_PickingOneFillsTheInvoicingSoftwareAndRecordsIt()
        {
            // Clicking twice must leave exactly one handler in the refresh timer's private
            // delegate field, so a repeated click does not subscribe the elapsed handler again.
            app.Click(app.Form, "buttom1_Click");
            app.Click(app.Form, "buttom1_Click");
            var refresh = AppFixture.Field<System.Timers.Timer>(app.Form, "refreshTimer");
            Assert.Single(AppFixture.Field<System.Timers.ElapsedEventHandler>(refresh, "onIntervalElapsed").GetInvocationList());
            // headForm is a static field, so the Type is passed and not the form.
            var headForm = AppFixture.Field<HeadMessageUserControl>(typeof(FPYTTForm), "headForm");
            var list = AppFixture.Field<ListBox>(headForm, "headList");
            Assert.Contains(app.Ui(() => list.Items.Cast<HeadMessage>().ToList()), h => h.uniqueCode == "H20261214001");
            app.Ui(() => list.SelectedItem = list.Items.Cast<HeadMessage>().First(h => h.uniqueCode == "H20261214001"));
            // Picking a head must fill the invoicing software (seen in caliburn.log, with address
            // and phone, and bank and account, each joined by a space), store the head locally and
            // remove it from the list.
            app.Click(headForm, "headList_Click");

            Assert.Contains("SetRaiseContext name=北京示例商贸有限公司 number=91110108551385082Q address=北京市海淀区中关村大街1号 010-62345678 bank=中国银行北京中关村支行 340256781234", Read(Path.Combine(app.Root, "caliburn.log")));
            Assert.Contains(SqlLite.GetHeadTable(), h => h.uniqueCode == "H20261214001");
            Assert.DoesNotContain(app.Ui(() => list.Items.Cast<HeadMessage>().ToList()), h => h.uniqueCode == "H20261214001");
        }

        [Fact]
        public void CompanyInfo_NeedsTwelveCharactersAndSavesThem()
        {
            app.Click(app.Form, "bottom2_Click");
            var machine = app.Control<TextBox>("JQBH");
            // Eleven characters, one short, so saving is refused with a dialog and nothing is
            // stored.
            app.Ui(() => machine.Text = "66123456789");
            app.Click(app.Form, "label7_Click");
            Assert.True(app.SawDialog("请填写12位机器编号"));

            app.Ui(() => { machine.Text = AppFixture.MachineCode; app.Form.Controls.Find("KPDDM", true)[0].Text = "KP01"; });
            app.Click(app.Form, "label7_Click");
            // Read back for the fixture's machine; CertificateCode still holding the fixture
            // password shows that saving keeps it.
            var saved = app.Host.UserConfigsManager.ReadPluginConfig<UserDataModel>("FenraRen", "UserConfig.json", AppFixture.MachineCode);
            Assert.Equal("KP01", saved.OpenInvoiceCode);
            Assert.Equal(AppFixture.Password, saved.CertificateCode);
        }

        [Fact]
        public void UploadRecords_ListsFailedInvoicesAndReUploadRemovesAcceptedOnes()
        {
            // Adding the invoice's code/number to refused.txt makes the gateway refuse it; the
            // file is restored in finally so uploads in other tests are not refused.
            string refused = Path.Combine(app.Root, "data", "refused.txt");
            string before = File.ReadAllText(refused);
            // The issue date is yesterday, so the invoice falls in the yesterday-to-today range
            // checked below.
            string invoice = "{\"InvoiceKind\":\"004\",\"InvoiceCode\":\"9900112233\",\"InvoiceNo\":\"00000077\",\"IssueDate\":\"" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 08:00:00\",\"TotalAmount\":10.0}";
            try
            {
                File.AppendAllText(refused, "9900112233/00000077\n");
                // The call itself returns true even though the gateway refuses the invoice; the
                // refusal shows up on the upload-records page.
                Assert.True(app.Ui(() => app.Form.UpDataToBW("[" + invoice + "]")));
                app.Click(app.Form, "updata_bottom_Click");
                var stateForm = AppFixture.Field<UpStateUserControl>(typeof(FPYTTForm), "stateForm");
                var failed = AppFixture.Field<ListBox>(stateForm, "failedList");
                // The page shows a failed entry as code and number separated by a space.
                AppFixture.WaitFor(() => app.Ui(() => failed.Items.Cast<string>().Any(s => s.Contains("9900112233 00000077"))), "the failed invoice on the page");

                // Restored before the re-upload so that this time the gateway accepts the invoice.
                File.WriteAllText(refused, before);
                app.Click(stateForm, "reUploadButton_Click");
                Assert.DoesNotContain(app.Ui(() => failed.Items.Cast<string>().ToList()), s => s.Contains("00000077"));
                // After it is accepted, the entry leaves the page, the local store has nothing
                // left in the range, the gateway holds the invoice and the count label reports
                // kind 004 as successful.
                Assert.Empty(SqlLite.SearchData(DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"), DateTime.Now.ToString("yyyy-MM-dd")));
                Assert.True(app.Gateway.Invoices.ContainsKey("9900112233/00000077"));
                Assert.Contains("004: 成功", app.Ui(() => AppFixture.Field<Label>(stateForm, "countLabel").Text));
            }
            finally
            {
                File.WriteAllText(refused, before);
            }
        }

        [Fact]
        public void Settings_SavesDataExtractionAndUploadsTheDiskFromStartTime()
        {
            // An early StartTime makes the upload run read the disk from then; the run ends by
            // setting StartTime to today, and that change is awaited for up to 120 seconds.
            app.Host.UserConfigsManager.ReplaceByPath("FenraRen", "SysConfig.json", "$.StartTime", "2020-07-20", "GetData");
            app.Click(app.Form, "SettingPicture_Click");
            var setForm = AppFixture.Field<SettingUserControl>(app.Form, "setForm");
            app.Ui(() => AppFixture.Field<NumericUpDown>(setForm, "oftenTimeBox").Value = 60);
            app.Click(setForm, "saveButton_Click");
            // The numeric value 60 is saved as the string "60".
            Assert.Contains("\"OftenTime\": \"60\"", File.ReadAllText(Path.Combine(app.Root, "sys", "FenraRen", "DataExtraction.json")));

            app.Click(setForm, "upLoadButton_Click");
            AppFixture.WaitFor(() => app.Host.UserConfigsManager.ReadConfigValueByPath<string>("FenraRen", "SysConfig.json", "$.StartTime", "GetData") == DateTime.Now.ToString("yyyy-MM-dd"), "the upload run", 120);
            // isGetData clears when the run is over, so the checks below see its final results.
            AppFixture.WaitFor(() => !app.Form.isGetData, "the end of the run");
            Assert.True(app.Gateway.Invoices.ContainsKey("044031900111/00012001"));
            Assert.True(app.Gateway.Invoices.ContainsKey("044031900111/00012002"));
            // The invoice numbered 01230456 is kept in the local store within that range.
            Assert.Contains(SqlLite.SearchData("2020-08-01", "2020-09-30"), m => m.Contains("\"InvoiceNo\":\"01230456\""));
        }

        [Fact]
        public void DailyJob_ReadsTheDiskWhenIsReadIsOn()
        {
            // OftenTime is the number of days back to the fixed date, so the daily read reaches
            // far enough back to find invoice 00012001.
            int days = (DateTime.Today - new DateTime(2020, 8, 1)).Days;
            app.Host.SysConfigsManager.CreatePluginConfig("FenraRen", "DataExtraction.json", new SysConfigModel { IsRead = "true", OftenTime = days.ToString() });
            // The timer's elapsed handler is called directly through Click, with the form and null
            // as its arguments.
            app.Click(app.Form, "_HXTimer_Elapsed");
            AppFixture.WaitFor(() => Read(Path.Combine(app.Root, "host.log")).Split('\n').Any(l => l.Contains("daily invoice read") && l.Contains("00012001")), "the daily read");
            // The job's in-memory settings match the file written above.
            Assert.Equal(days.ToString(), ConfigManager.sysConfigModel.OftenTime);
        }

        [Fact]
        public void Tray_MinimizesAndRestoresAndExitAsksFirst()
        {
            app.Click(app.Form, "mini_Click");
            Assert.False(app.Ui(() => app.Form.ShowInTaskbar));
            Assert.True(app.Ui(() => AppFixture.Field<NotifyIcon>(app.Form, "notifyIcon1").Visible));
            app.Click(app.Form, "showMenuItem_Click");
            Assert.Equal(FormWindowState.Normal, app.Ui(() => app.Form.WindowState));

            // The fixture closes the confirm box without confirming, so the form is still visible
            // afterwards.
            app.Click(app.Form, "ExitMenuItem_Click");
            Assert.True(app.SawDialog("确定要退出吗？"));
            Assert.True(app.Ui(() => app.Form.Visible));
        }

        [Fact]
        public void WindowDrag_ReleasesCaptureAndStartsTheMove()
        {
            // A left-button mouse down at (10, 10) must leave the form's cursor at Default.
            app.Ui(() => app.Form.GetType().GetMethod("FPYTTForm_MouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(app.Form, new object[] { app.Form, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) }));
            Assert.Equal(Cursors.Default, app.Ui(() => app.Form.Cursor));
        }

        /// <summary>
        /// Sets the disk password in the current config and clears both the form's login flag and
        /// SocketConnect's private static isOpen, so the next cloud order logs in to the disk again
        /// with that password.
        /// </summary>
        private static void ResetDiskLogin(string password)
        {
            ConfigManager._current.CertificateCode = password;
            FPYTTForm.isLogin = false;
            typeof(SocketConnect).GetField("isOpen", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        }

        [Fact]
        public void Cloud_PurchaseQueryLogsInTheDiskAndIssueOrderIsAnswered()
        {
            ResetDiskLogin(AppFixture.Password);
            // The purchase query logs in to the disk; its reply has return code 0, invoice type
            // 026 and the current invoice code.
            string search = app.PushAndWaitReply("push-gpxxcx.xml");
            Assert.True(FPYTTForm.isLogin);
            Assert.Contains("<RETURNCODE>0</RETURNCODE>", search);
            Assert.Contains("<fplxdm>026</fplxdm>", search);
            Assert.Contains("<dqfpdm>044031900111</dqfpdm>", search);

            string issue = app.PushAndWaitReply("push-skpfpkj.xml");
            Assert.Contains("<RETURNMSG>发票开具成功</RETURNMSG>", issue);
            Assert.Contains("<hjje>1000</hjje>", issue);
            // The tax control code arrives XML-escaped (&lt; and &gt;); the pattern escapes * and
            // + because they are regex operators.
            Assert.Matches("<skm>[0-9]+&lt;[0-9]+\\*&gt;[0-9]+\\+[0-9]+</skm>", issue);
            // The check code has exactly 20 digits; type 026 replies carry it, as RuleTests shows.
            Assert.Matches("<jym>[0-9]{20}</jym>", issue);

            // Both messages of one frame are answered, each under its own header.
            List<string> both = app.PushAndWaitReplies("push-gpxxcx.xml", "push-skpfpkj.xml");
            Assert.Contains(both, r => r.Contains("<JKID>GPXXCX-0001</JKID>") && r.Contains("<dqfpdm>044031900111</dqfpdm>"));
            Assert.Contains(both, r => r.Contains("<JKID>SKPFPKJ-0001</JKID>") && r.Contains("<RETURNMSG>发票开具成功</RETURNMSG>"));
        }

        [Fact]
        public void Cloud_WrongDiskPasswordShowsLoginFailureAndIssueOrderFails()
        {
            ResetDiskLogin("00000000");
            string search = app.PushAndWaitReply("push-gpxxcx.xml");
            // The failed login is seen as a dialog, polled for because it appears only after the
            // query is handled.
            AppFixture.WaitFor(() => app.SawDialog("登陆失败"), "the login failure");
            Assert.False(FPYTTForm.isLogin);
            Assert.Contains("<RETURNMSG>获取发票号码失败</RETURNMSG>", search);

            string issue = app.PushAndWaitReply("push-skpfpkj.xml");
            // A failed issue order gets the lowercase returncode 1111111 element from
            // FpkjFalseXml.
            Assert.Contains("<returncode>1111111</returncode>", issue);
            Assert.Contains("<RETURNMSG>发票开具失败</RETURNMSG>", issue);
        }

        [Fact]
        public void QueryService_PrintsTheInvoicesOfTheRange()
        {
            // Type "2" over one month returns a JSON list, and the numbers must come back in this
            // order; a month with no invoices returns the plain text 返回结果为空 instead of JSON.
            string august = InvoiceQuery.GetData("2", "2020-08-01", "2020-08-31");
            Assert.Equal(new[] { "00012001", "00560012", "01230456" }, new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<HXFPModel>>(august).Select(i => i.InvoiceNo));
            Assert.Equal("返回结果为空", InvoiceQuery.GetData("1", "2021-01-01", "2021-01-31"));
        }
    }
}
