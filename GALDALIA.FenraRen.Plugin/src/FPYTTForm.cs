/*
 * Runs a borderless plugin window that reads issued invoices from a tax disk through native
 * objects, posts them one by one to an HTTP gateway, polls a web endpoint for customer header
 * records, and passes invoicing commands to a window titled BackGroundTitle by WM_COPYDATA. Load
 * creates the native objects, seeds or reads the date config and starts the status and disk
 * timers. The disk timer polls every five seconds until the disk reports both a tax code and a
 * machine code, then disables itself, enables the navigation buttons and runs InitData, which
 * loads user and system config, starts the daily invoice timer and may open a socket. GetData
 * walks from the saved StartTime to yesterday in windows of OftenTime days, hands each window's
 * JSON to UpDataToBW and saves the new StartTime after each window that succeeds. Timer callbacks
 * run on pool threads and switch to the UI thread with Invoke before they change controls.
 */
using GALDALIA.FenraRen.Plugin.Core;
using GALDALIA.FenraRen.Plugin.Model;
using GALDALIA.FenraRen.Plugin.OtherForm;
using GALDALIA.FenraRen.Plugin.PInvoke;
using GALDALIA.FenraRen.Plugin.Properties;
using GALDALIA.Basic.Util;
using GALDALIA.Plugin.Core;
using GALDALIA.Plugin.Entity.ConfigModel;
using GALDALIA.Plugin.Entity.InvoiceModel;
using GALDALIA.Plugin.Entity.NetworkChannel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

namespace GALDALIA.FenraRen.Plugin
{
    /// <summary>
    /// Exported to the plugin host as FenraRen; the same string is the first argument of every
    /// ReadPluginConfig, CreatePluginConfig and ReplaceByPath call below.
    /// </summary>
    [PluginExport(Name = "FenraRen", Sort = FormSort.SECOND_FORM, State = RunState.OPEN)]
    public class FPYTTForm : Form, IPluginForm<Form>
    {

        /// <summary>
        /// Stays 0 in this class, so the loop in RemovePictureBox ends after its first Clear
        /// empties pnlMain.
        /// </summary>
        private static int num = 0;

        #region 属性字段

        /// <summary>
        /// 消息计时器
        /// </summary>
        Timer _timer = new Timer(500);

        /// <summary>
        /// 抬头计时器
        /// </summary>
        private static Timer _HXTimer = new Timer(1000 * 60 * 60 * 24);

        /// <summary>
        /// 刷新抬头计时器
        /// </summary>
        Timer refreshTimer = new Timer(30 * 1000);

        /// <summary>
        /// 刷新状态时间
        /// </summary>
        private Timer refreshStateTimer = new Timer(5 * 1000);

        /// <summary>
        /// 检测金税盘
        /// </summary>
        private Timer checkDiskTimer = new Timer(5 * 1000);

        /// <summary>
        /// 记录button1的状态
        /// </summary>
        private bool button1Flag = false;
        /// <summary>
        /// 记录button2的状态
        /// </summary>
        private bool button2Flag = false;
        /// <summary>
        /// 记录button3的状态
        /// </summary>
        private bool button3Flag = false;

        /// <summary>
        /// 已上传的发票数量
        /// </summary>
        private int dataCount;

        /// <summary>
        /// 获取到的抬头信息
        /// </summary>
        public static List<HeadMessage> hms = new List<HeadMessage>();
        /// <summary>
        /// 已获取过的抬头
        /// </summary>
        public static List<HeadMessage> allHms = new List<HeadMessage>();

        /// <summary>
        /// 本地保存的抬头
        /// </summary>
        private List<HeadMessage> headHms = new List<HeadMessage>();

        /// <summary>
        /// 保存抬头内抬头
        /// </summary>
        public static List<string> messages = new List<string>();

        private static long lastSendTime = SerializeData.CurrentTimeMillis();

        /// <summary>
        /// 上传调用的窗口
        /// </summary>
        private static UpLoadUserControl userForm = new UpLoadUserControl();
        /// <summary>
        /// 上传状态调用的窗口
        /// </summary>
        private static UpStateUserControl stateForm = null;
        /// <summary>
        /// 查看抬头的窗口
        /// </summary>
        private static HeadMessageUserControl headForm = new HeadMessageUserControl();

        /// <summary>
        /// 设置调用的窗口
        /// </summary>
        private OtherForm.SettingUserControl setForm;

        /// <summary>
        /// 开票接口指针
        /// </summary>
        public static IntPtr ptrFuncUtil;
        /// <summary>
        /// 金税盘接口指针
        /// </summary>
        private static IntPtr artFuncUtil;

        /// <summary>
        /// 标记是否已经获取到数据
        /// </summary>
        public bool isGetData = false;

        /// <summary>
        /// 日志
        /// </summary>
        private ILogging log;

        /// <summary>
        /// 标记是否已经连接到网关
        /// </summary>
        private bool isConnect = true;

        /// <summary>
        /// 标记今天是否已经执行过数据读取操作
        /// </summary>
        private bool isEvery = true;

        /// <summary>
        /// Must be set before the form loads: Load reads Host.UserConfigsManager and Host.SysLog at
        /// once, and every later config, log and HTTP call goes through it.
        /// </summary>
        public IPluginHost Host { get; set; }

        /// <summary>
        /// Hands the host this same instance as its Form.
        /// </summary>
        Form IPluginForm<Form>.PluginForm
        {
            get { return this; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the controls only; native objects, config and timers are set up later in
        /// FPYTTForm_Load.
        /// </summary>
        public FPYTTForm()
        {
            this.TopLevel = true;

            InitializeComponent();
        }
        #endregion

        #region 界面移动

        /// <summary>
        /// The form has FormBorderStyle.None and so no caption to drag. WM_SYSCOMMAND with SC_MOVE
        /// + HTCAPTION (61456 + 2 = 61458) makes Windows run its move loop as though the caption
        /// were dragged.
        /// </summary>
        public const int WM_SYSCOMMAND = 274;
        public const int SC_MOVE = 61456;
        public const int HTCAPTION = 2;
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int IParam);
        /// <summary>
        /// ReleaseCapture frees the mouse from the form so the move loop can take it. SendMessage
        /// returns only when the drag ends, so the hand cursor shows for as long as the drag lasts.
        /// </summary>
        private void FPYTTForm_MouseDown(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
            ReleaseCapture();
            SendMessage(Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            Cursor = Cursors.Default;
        }

        private void FPYTTForm_MouseMove(object sender, MouseEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// 获取一个指针代表的接口中的一个函数方法
        /// </summary>
        public static T GetInterfaceMethod<T>(IntPtr ptrInterface, int method)
        {
            // Treats ptrInterface as a C++ object: the first pointer-sized word at its address is
            // the vtable, and the slot is read at method times the pointer size. For example, slot
            // 3 sits at byte 24 in a 64-bit process or at byte 12 in a 32-bit one. T must be a
            // delegate whose first parameter takes the object pointer, as the ThisCall handlers
            // below do.
            return (T)(object)Marshal.GetDelegateForFunctionPointer(Marshal.ReadIntPtr(Marshal.ReadIntPtr(ptrInterface, 0 * Marshal.SizeOf(typeof(IntPtr))), method * Marshal.SizeOf(typeof(IntPtr))), typeof(T));
        }
        /// <summary>
        /// 开票接口
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private delegate bool Caliburn_InitializeHandler([In]IntPtr @this, [In, MarshalAs(UnmanagedType.LPTStr)]string targetCaption);
        public static bool Initialize(IntPtr ptrFuncUtil, string InvoiceType)
        {
            // Vtable slot 0, called with a caption text. initTitle and initTitleDetails try four
            // captions in turn until one returns true.
            return GetInterfaceMethod<Caliburn_InitializeHandler>(ptrFuncUtil, 0)(ptrFuncUtil, InvoiceType);
        }

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private delegate bool Caliburn_UnInitializeHandler([In]IntPtr @this);
        /// <summary>
        /// 关闭开票接口
        /// </summary>
        public static bool UnInitialize(IntPtr ptrFuncUtil)
        {
            // Vtable slot 1; close_Click calls it on exit with the pointer that CreateObj returned
            // in Load.
            return GetInterfaceMethod<Caliburn_UnInitializeHandler>(ptrFuncUtil, 1)(ptrFuncUtil);
        }

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private delegate bool Caliburn_SetDetailContextHandler([In]IntPtr @this, [In, MarshalAs(UnmanagedType.LPTStr)] string remarkCotent, [In, MarshalAs(UnmanagedType.LPTStr)] string name,
            [In, MarshalAs(UnmanagedType.LPTStr)] string model, [In, MarshalAs(UnmanagedType.LPTStr)] string unit, [In, MarshalAs(UnmanagedType.LPTStr)] string num, [In, MarshalAs(UnmanagedType.LPTStr)] string price);
        /// <summary>
        /// 设置详细信息
        /// </summary>
        /// <param name="ptrFuncUtil"></param>
        /// <param name="model"></param>
        public static void SetDetailContext(IntPtr ptrFuncUtil, DocumentModel model)
        {
            // Slot 2 takes six strings by position: Content, Goods, ModelNumber, Unit, Count,
            // Price. The delegate's parameter names differ from these properties, so only this
            // order binds them. The native bool result is dropped.
            GetInterfaceMethod<Caliburn_SetDetailContextHandler>(ptrFuncUtil, 2)(ptrFuncUtil, model.Content, model.Goods, model.ModelNumber, model.Unit, model.Count, model.Price);
        }

        [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
        private delegate bool Caliburn_SetRaiseContextHandler([In]IntPtr @this, [In, MarshalAs(UnmanagedType.LPTStr)] string nameContent, [In, MarshalAs(UnmanagedType.LPTStr)] string numContent, [In, MarshalAs(UnmanagedType.LPTStr)] string adressContent, [In, MarshalAs(UnmanagedType.LPTStr)] string banckContent);
        /// <summary>
        /// 设置客户信息
        /// </summary>
        public static void SetRaiseContext(IntPtr ptrFuncUtil, HeadMessage hm)
        {
            // Slot 3 takes the header's name, nsrsbh, address and accountNumber, in that order;
            // the bool result is dropped.
            GetInterfaceMethod<Caliburn_SetRaiseContextHandler>(ptrFuncUtil, 3)(ptrFuncUtil, hm.name, hm.nsrsbh, hm.address, hm.accountNumber);
        }

        /// <summary>
        /// Exported factory of the native library; Load stores its result in ptrFuncUtil, the
        /// object that the four slot wrappers above call into.
        /// </summary>
        [DllImport("caliburn.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr CreateObj();

        /// <summary>
        /// 加载
        /// </summary>
        private void FPYTTForm_Load(object sender, EventArgs e)
        {

            this.TopMost = true;
            StaticHost.Host = Host;
            // Read once per load from the local store. RefreshTimer_Elapsed skips any fetched
            // header whose uniqueCode and UpTime match one of these.
            headHms = SqlLite.GetHeadTable();
            //初始化按钮状态
            buttom1.Enabled = false;
            // These controls stay disabled until CheckDiskTimer_Elapsed finds both codes on the
            // disk, which is where they are enabled again.
            bottom2.Enabled = false;
            SettingPicture.Enabled = false;
            updata_bottom.Enabled = false;
            label7.Enabled = false;
            pictureBox3.Enabled = false;
            RefreshHeadLabel.Enabled = false;
            SetUpdateImage();

            // setForm must exist before any view switch: ChangeVisible, UpdateForm,
            // SettingPicture_Click and the refresh path set setForm.Visible without a null check.
            setForm = new OtherForm.SettingUserControl(this);

            HideCompany();


            ShowMessagePanel.Visible = false;
            //读取启动参数
            IUserConfigsManagerPlugin userConfigsManagerPlugin = Host.UserConfigsManager;
            // this.log serves only the updater launch below; the rest of the class logs through
            // Host.Logger.
            this.log = this.Host.SysLog;
            //启动自动更新的程序
            string appLication = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            appLication += "BCUpgrade.exe";
            // The updater is started and not waited for. If it fails to start, the error is logged
            // and Load goes on.
            try
            {
                System.Diagnostics.Process.Start(appLication);
            }
            catch (Exception ex)
            {
                log.Error("调用自动更新程序出现错误~！" + ex.ToString());
            }


            ptrFuncUtil = CreateObj();
            // If OpenDisk.CreateObj returns IntPtr.Zero, GetDiskData returns an empty model on
            // every tick and the disk timer keeps polling.
            artFuncUtil = OpenDisk.CreateObj();
            var model = userConfigsManagerPlugin.ReadPluginConfig<InvoiceConigurationModel>("FenraRen", "SysConfig.json", "GetData");
            // The GetData section of SysConfig.json holds the upload start date. On first run it
            // is seeded with a fixed StartTime, an empty EndTime and DiskType "2", then read back
            // so the stored copy is what gets used.
            if (model == null)
            {
                model = new InvoiceConigurationModel();
                model.StartTime = "2015-01-01";
                model.EndTime = "";
                model.DiskType = "2";

                userConfigsManagerPlugin.CreatePluginConfig("FenraRen", "SysConfig.json", model, "GetData");
                model = userConfigsManagerPlugin.ReadPluginConfig<InvoiceConigurationModel>("FenraRen", "SysConfig.json", "GetData");
            }
            // Image.FromFile keeps the file open for the image's lifetime and throws if
            // welcome.jpg is missing; that exception would end Load before the timers start.
            pnlMain.BackgroundImage = Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "welcome.jpg"));
            ConfigManager.sysUserModel = model;
            ShowCompany();

            // Both timers raise Elapsed on thread-pool threads because no SynchronizingObject is
            // set, so their handlers must Invoke to touch controls.
            refreshStateTimer.Elapsed += RefreshStateTimer_Elapsed;
            refreshStateTimer.Start();

            checkDiskTimer.Elapsed += CheckDiskTimer_Elapsed;
            checkDiskTimer.Start();

            // Runs the first disk check now instead of five seconds later. It runs on the UI
            // thread, so the Invoke inside executes synchronously and InitData may run before Load
            // returns.
            CheckDiskTimer_Elapsed(null, null);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="model"></param>
        private void InitData(UserDataModel model)
        {
            IUserConfigsManagerPlugin userConfigsManagerPlugin = Host.UserConfigsManager;
            IConfigsManagerPlugin sysConfigsManagerPlugin = Host.SysConfigsManager;

            var userInfo = new UserDataModel();
            // A null model returns before any state changes. Otherwise the user config keyed by
            // MachineCode in UserConfig.json is read. If it is absent, it is created from the
            // disk's machine and tax codes with empty invoice point and certificate codes, then
            // read back.
            if (model != null)
            {
                userInfo = userConfigsManagerPlugin.ReadPluginConfig<UserDataModel>("FenraRen", "UserConfig.json", model.MachineCode);
                if (userInfo == null)
                {
                    userInfo = new UserDataModel();

                    userInfo.MachineCode = model.MachineCode;
                    userInfo.OpenInvoiceCode = "";
                    userInfo.TaxCode = model.TaxCode;
                    userInfo.CertificateCode = "";
                    userConfigsManagerPlugin.CreatePluginConfig("FenraRen", "UserConfig.json", userInfo, model.MachineCode);
                    userInfo = userConfigsManagerPlugin.ReadPluginConfig<UserDataModel>("FenraRen", "UserConfig.json", model.MachineCode);
                    ShowCompany();
                }
            }
            else
            {
                return;
            }
            // Stored before ReadConfig copies the current user into the text boxes and before the
            // checks below read it.
            ConfigManager._current = userInfo;
            ReadConfig();
            IInitializerPlugin initializerPlugin = Host.Init;
            SysConfigModel sysConfigModel = initializerPlugin.Init("");

            // IsRead and OftenTime come from DataExtraction.json and overwrite the values in the
            // Init result. On first run the file is created with IsRead "false" and OftenTime "7",
            // the window length in days that GetData uses.
            SysConfigModel sysConfig = sysConfigsManagerPlugin.ReadPluginConfig<SysConfigModel>("FenraRen", "DataExtraction.json");
            if (sysConfig == null)
            {
                sysConfig = new SysConfigModel();
                sysConfig.IsRead = "false";
                sysConfig.OftenTime = "7";
                sysConfigsManagerPlugin.CreatePluginConfig("FenraRen", "DataExtraction.json", sysConfig);
            }
            sysConfigModel.IsRead = sysConfig.IsRead;
            sysConfigModel.OftenTime = sysConfig.OftenTime;
            ConfigManager.sysConfigModel = sysConfigModel;
            Version.Text = ConfigManager.Instance.SysConfigModel.Version;

            _timer.Elapsed += _timer_Elapsed;
            _HXTimer.Elapsed += _HXTimer_Elapsed;


            // Registration needs both codes. After LoadAsnoAssistantConfigs, _HXTimer ticks every
            // 86,400,000 ms (24 h) and is also called once now, so the first invoice fetch does
            // not wait a day.
            if (!string.IsNullOrEmpty(ConfigManager.Instance.Current.MachineCode) && !string.IsNullOrEmpty(ConfigManager.Instance.Current.TaxCode))
            {

                LoadAsnoAssistantConfigs(ConfigManager.Instance.Current.MachineCode, ConfigManager.Instance.Current.TaxCode, ConfigManager.Instance.SysConfigModel.Version);
                _HXTimer.Start();//开始定时程序
                _HXTimer_Elapsed(null, null);//开始初运行
            }

            if (!string.IsNullOrEmpty(ConfigManager.Instance.Current.MachineCode))
            {
                // Compared by ordinal equality with "true", so any other text, "True" included,
                // leaves the socket unopened.
                if (ConfigManager.Instance.SysConfigModel.IsOpenInvoice == "true")
                {
                    //建立socket连接
                    SocketConnect socket = new SocketConnect();
                    socket.SocketConnection();
                }
            }

            pnlMain.BackgroundImage = Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "welcome.jpg"));
        }

        #region 检测磁盘
        /// <summary>
        /// 检查金税盘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckDiskTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            UserDataModel userInfo = GetDiskData();
            // Both codes must be non-empty. The timer is then disabled so later ticks stop. The
            // buttons are enabled and InitData runs on the UI thread through Invoke, which blocks
            // this pool thread until they finish.
            if (!string.IsNullOrEmpty(userInfo.TaxCode) && !string.IsNullOrEmpty(userInfo.MachineCode))
            {
                checkDiskTimer.Enabled = false;
                this.Invoke(new Action(() =>
                {
                    buttom1.Enabled = true;
                    bottom2.Enabled = true;
                    SettingPicture.Enabled = true;
                    updata_bottom.Enabled = true;
                    RefreshHeadLabel.Enabled = true;
                    label7.Enabled = true;
                    pictureBox3.Enabled = true;
                    InitData(userInfo);
                }));
            }
        }

        /// <summary>
        /// 刷新状态信息
        /// </summary>
        private void RefreshStateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The ping runs on the task's pool thread, and only RefreshState hops back with Invoke,
            // so a slow network does not freeze the window.
            Task.Factory.StartNew(() =>
            {
                // Network state rests on one ping to a fixed host name, so the label reflects
                // whether that host alone can be reached.
                bool online = INIHelper.PingIpOrDomainName("www.baidu.com");
                // Invoke waits for RefreshState to finish. Each five-second tick starts a new
                // task, so pings slower than five seconds let tasks overlap.
                this.Invoke(new Action<bool>(RefreshState), online);
            });
        }

        /// <summary>
        /// 获取金税盘数据信息
        /// </summary>
        /// <returns></returns>
        public UserDataModel GetDiskData()
        {
            UserDataModel userInfo = new UserDataModel();
            StringBuilder sbMachineCode = new StringBuilder();
            StringBuilder sbTaxCode = new StringBuilder();

            // The native getters fill the builders passed by ref. When artFuncUtil is zero the
            // model's codes keep their defaults, which callers test with string.IsNullOrEmpty.
            if (artFuncUtil != IntPtr.Zero)
            {

                OpenDisk.GetTaxCardNumber(artFuncUtil, ref sbMachineCode);
                OpenDisk.GetTaxCode(artFuncUtil, ref sbTaxCode);

                userInfo.MachineCode = sbMachineCode.ToString();
                userInfo.TaxCode = sbTaxCode.ToString();
            }


            return userInfo;
        }
        #endregion

        /// <summary>
        /// 刷新状态信息
        /// </summary>
        private void RefreshState(bool online)
        {
            // The images replaced below are disposed at the end, so the ticks do not pile them up.
            Image oldSoftwareImage = OpenSoftware.Image;
            Image oldNetImage = NetStateLabel.Image;
            //检查开票软件是否已启动
            if (GetAisinoProcId() != -1)
            {
                // The program counts as started whenever a process with the name GetAisinoProcId
                // looks for exists, logged in or not; the status images are reloaded from disk on
                // each tick.
                OpenSoftware.Text = "开票软件已启动";
                OpenSoftware.Image = Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "right.png"));
            }
            else
            {
                OpenSoftware.Text = "开票软件未启动";
                OpenSoftware.Image = Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "false.png"));
            }

            //检查网络状态
            if (online)
            {
                NetStateLabel.Text = "网络连接正常";
                NetStateLabel.Image = Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "right.png"));
            }
            else
            {
                NetStateLabel.Text = "网络连接异常";
                NetStateLabel.Image = Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "false.png"));
            }
            if (oldSoftwareImage != null) oldSoftwareImage.Dispose();
            if (oldNetImage != null) oldNetImage.Dispose();
        }

        /// <summary>
        /// 服务注册和加载网关参数
        /// </summary>
        /// <param name="machineCode">发票机器税盘号</param>
        /// <param name="taxCode">企业税号</param>
        /// <param name="version">安装包版本号</param>
        private void LoadAsnoAssistantConfigs(string machineCode, string taxCode, string version)
        {
            // The HTTP channel settings are read from the NetworkChannel plugin's HttpConfig.json
            // and loaded into Host.HttpConfig before the push listener is registered with machine
            // code, tax code and version.
            IConfigsManagerPlugin sysConfigsManagerPlugin = Host.SysConfigsManager;
            var httpConfig = sysConfigsManagerPlugin.ReadPluginConfig<HttpConfig>("NetworkChannel", "HttpConfig.json");
            IHttpConfig httpChannelConfig = Host.HttpConfig;
            httpChannelConfig.LoadHttpChannelConfig(httpConfig);
            IInitializerPlugin initializerPlugin = Host.Init;
            initializerPlugin.ListenServerConfigPush(machineCode, taxCode, version);
        }

        private void receiveCallback(string receiveData)
        {
        }

        private void ExceptionCallback(string errorMessage, Exception ex)
        {
        }

        /// <summary>
        /// 显示企业信息界面
        /// </summary>
        public void ShowCompany()
        {
            // ShowConpany only makes CompanyPanel visible; the lines after it reset the save
            // button to its idle look and hide pnlMain through HideCustomer.
            ShowConpany();
            label7.BackColor = Color.FromArgb(0, 121, 204);
            HideCustomer();
            pictureBox3.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "btn2.png"));
            ShowMessagePanel.Visible = false;
        }


        #region 抬头确认
        /// <summary>
        /// 获取抬头的计时器
        /// </summary>
        private void _HXTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a task so the timer thread returns at once. DataExtraction.json is reread on
            // every run, so a change to OftenTime or IsRead applies from the next tick; both are
            // passed to GetListInvoice with "2".
            Task.Factory.StartNew(() =>
            {

                IConfigsManagerPlugin sysConfigsManagerPlugin = Host.SysConfigsManager;
                var systemconfig = sysConfigsManagerPlugin.ReadPluginConfig<SysConfigModel>("FenraRen", "DataExtraction.json");
                ConfigManager.sysConfigModel.OftenTime = systemconfig.OftenTime;
                ConfigManager.sysConfigModel.IsRead = systemconfig.IsRead;
                IInvoiceDataPlugin invoicePlugin = Host.invoice;
                invoicePlugin.GetListInvoice("2", systemconfig.OftenTime, systemconfig.IsRead);

            });
        }

        #endregion

        #region 获取金税盘中的开票记录 上传到网关
        /// <summary>
        /// 获取发票
        /// </summary>
        public void GetData(Action<double, double, int> getDataCallBack)
        {
            IUserConfigsManagerPlugin userConfigsManagerPlugin = Host.UserConfigsManager;

            Task.Factory.StartNew(() =>
            {
                // Set on the pool thread and cleared at the end of the run; updata_bottom_Click
                // reads it to show the progress control instead of the result view while a run is
                // going.
                isGetData = true;
                //获取启动参数中的日期信息。
                DateTime startTime = Convert.ToDateTime(userConfigsManagerPlugin.ReadConfigValueByPath<string>("FenraRen", "SysConfig.json", "$.StartTime", "GetData"));

                // Start_Date keeps this run's first StartTime for the result view at the end,
                // while windowStart follows each window.
                string Start_Date = startTime.ToString("yyyy-MM-dd");
                string windowStart = startTime.ToString("yyyy-MM-dd");

                //读取数据的参数
                DateTime endTime;

                string oftenTime = ConfigManager.Instance.SysConfigModel.OftenTime;
                bool readOk = true;
                int days = ConfigManager.GetDays(startTime);
                int daysRead = 0;
                if (!string.IsNullOrEmpty(oftenTime))
                {
                    // Full windows are read while a window's last day, startTime + OftenTime - 1,
                    // falls before today at midnight. With OftenTime 7, StartTime on day 1 and
                    // today day 20: days 1–7 and 8–14 are read. Days 15–21 are not read, since 21
                    // is not before 20, and the final block below reads day 15 to yesterday, day
                    // 19.
                    while (startTime.AddDays(Convert.ToInt32(oftenTime) - 1) < Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")))
                    {
                        // Once any full window runs this becomes false, and nothing here sets it
                        // back to true, so later GetData calls also report progress after the
                        // final window.
                        isEvery = false;

                        if (readOk)
                        {



                            windowStart = startTime.ToString("yyyy-MM-dd");

                            // startTime moves to the window's last day and endTime takes that
                            // value, so each window spans OftenTime days counting both ends.
                            startTime = startTime.AddDays(Convert.ToInt32(oftenTime) - 1);

                            endTime = startTime;


                            readOk = GetDateFromDisk(windowStart, endTime);
                            if (readOk)
                            {
                                // The saved StartTime becomes the window's last day, not the day
                                // after, so a run that stops here reads that day again next time.
                                userConfigsManagerPlugin.ReplaceByPath("FenraRen", "SysConfig.json", "$.StartTime", endTime.ToString("yyyy-MM-dd"), "GetData");
                            }
                            else
                            {
                                // A failed window gets three more attempts, four in all. If all of
                                // them fail, readOk stays false. The window still advances, the next
                                // pass shows "上传失败" and stops, and the final window below is
                                // skipped.
                                for (int j = 0; j < 3; j++)
                                {
                                    readOk = GetDateFromDisk(windowStart, endTime);
                                    if (readOk)
                                    {
                                        userConfigsManagerPlugin.ReplaceByPath("FenraRen", "SysConfig.json", "$.StartTime", endTime.ToString("yyyy-MM-dd"), "GetData");
                                        break;
                                    }
                                }

                            }
                            // The next window starts the day after endTime whether or not the read
                            // succeeded. daysRead grows by OftenTime per window; in the example
                            // above the callback sees 7, 14 and then 21 after the final window.
                            startTime = endTime.AddDays(1);
                            daysRead += Convert.ToInt32(oftenTime);
                            // The callback runs on this pool thread, so a callback that touches
                            // controls must Invoke. dataCount is the running total since the form
                            // was created, not the count for this run.
                            getDataCallBack(days, daysRead, dataCount);
                        }
                        else
                        {
                            MessageBox.Show("上传失败");
                            break;
                        }
                    }
                }

                if (readOk)
                {
                    // If StartTime is already today, windowStart is today and End_Date is
                    // yesterday, so this window ends before it starts.
                    windowStart = startTime.ToString("yyyy-MM-dd");

                    endTime = DateTime.Now.AddDays(-1);



                    readOk = GetDateFromDisk(windowStart, endTime);
                    if (readOk)
                    {
                        // After the final window the saved StartTime becomes today rather than
                        // endTime, so the next run begins at today's date.
                        userConfigsManagerPlugin.ReplaceByPath("FenraRen", "SysConfig.json", "$.StartTime", DateTime.Now.ToString("yyyy-MM-dd"), "GetData");
                    }
                    else
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            readOk = GetDateFromDisk(windowStart, endTime);
                            if (readOk)
                            {
                                userConfigsManagerPlugin.ReplaceByPath("FenraRen", "SysConfig.json", "$.StartTime", DateTime.Now.ToString("yyyy-MM-dd"), "GetData");
                                break;
                            }
                        }


                    }
                    if (!isEvery)
                    {
                        daysRead += Convert.ToInt32(oftenTime);
                        getDataCallBack(days, daysRead, dataCount);
                    }


                }
                // Invoke blocks until UpdateForm has shown the result view. Start_Date reaches
                // stateForm only if stateForm has not been created yet.
                this.Invoke(new updateFormDelegate<string>(UpdateForm), Start_Date);
                isGetData = false;
            });
        }

        /// <summary>
        /// Has the Action&lt;double, double, int&gt; shape that GetData takes; the third value
        /// passed on to userForm is the form's own dataCount.
        /// </summary>
        public void ShowProgress(double totalCount, double count, int invoiceCount)
        {
            userForm.Run(totalCount, count, dataCount);
        }

        /// <summary>
        /// 从金税盘中获取发票
        /// </summary>
        private bool GetDateFromDisk(string start_Date, DateTime endDate)
        {
            string End_Date = endDate.ToString("yyyy-MM-dd");

            IInvoiceDataPlugin invoicePlugin = Host.invoice;
            string retMsg = string.Empty;
            // Machine codes starting with "499" select mode "1" and all others "2"; a null
            // MachineCode throws here.
            if (ConfigManager.Instance.Current.MachineCode.StartsWith("499"))
            {
                retMsg = invoicePlugin.GetStringData("1", start_Date, End_Date);
            }
            else
            {
                retMsg = invoicePlugin.GetStringData("2", start_Date, End_Date);
            }


            // The reply is tested by substring in this order. The empty-result marker counts as
            // success after a 100 ms pause. The two error markers show a message box and fail the
            // window, which GetData then retries. Anything else is taken as invoice JSON and
            // uploaded.
            if (retMsg.Contains("返回结果为空"))
            {
                Thread.Sleep(100);
                return true;
            }
            if (retMsg.Contains("没有注册类"))
            {
                MessageBox.Show("没有注册ocx~！");
                return false;
            }
            if (retMsg.Contains("未插USBKEY"))
            {
                MessageBox.Show("请插入税控盘~！");
                return false;
            }

            Host.Logger.Info("查询时间:" + start_Date + "---" + End_Date);
            //上传金税盘中读出来的内容
            return UpDataToBW(retMsg);

        }

        /// <summary>
        /// 将数据上传到服务器
        /// </summary>
        /// <param name="retMsg">100环境上传的字符串</param>
        /// <param name="isManual">判断是否是手动上传</param>
        public bool UpDataToBW(string retMsg, bool isManual = false)
        {
            try
            {
                JavaScriptSerializer jss = new JavaScriptSerializer();
                // The reply must be a JSON array of invoices. Text that fails to parse lands in
                // the catch, which logs it, sets isConnect false and returns false.
                List<HXFPModel> fpmodel = jss.Deserialize<List<HXFPModel>>(retMsg);
                HttpPostParams postModel = new HttpPostParams();
                postModel.URL = ConfigManager.Instance.SysConfigModel.HttpUrl;
                postModel.SecretKeyUrl = ConfigManager.Instance.SysConfigModel.SecretKeyUrl;
                postModel.IsCompress = true;
                postModel.IsEncryption = true;
                // Adds the whole batch size before any post, and only when the previous call left
                // isConnect true; a batch that follows a lost connection is not counted even if it
                // then uploads.
                if (isConnect)
                {
                    dataCount += fpmodel.Count;
                }



                Host.Logger.Info("本次获取发票数量为：" + fpmodel.Count);
                Host.Logger.Info("开始上传：");
                int fpCount = 0;

                if (stateForm != null)
                {
                    stateForm.Visible = false;
                }
                // isManual marks a manual upload. Only then is the progress control shown and each
                // accepted invoice removed from the local store.
                if (isManual)
                {
                    if (!pnlMain.Controls.Contains(userForm))
                    {
                        pnlMain.Controls.Add(userForm);
                    }
                    userForm.Invoke(new Action(() =>
                    {
                        userForm.DataCount = "";
                        userForm.Visible = true;
                    }));

                }

                // Each invoice is serialized and posted on its own. With three invoices the
                // progress control receives (3,1,1), (3,2,2) and (3,3,3).
                for (int i = 0; i < fpmodel.Count; i++)
                {
                    fpCount++;
                    if (isManual)
                    {


                        // DoEvents lets the progress control repaint between synchronous posts
                        // when this runs on the UI thread.
                        Application.DoEvents();
                        userForm.Run(fpmodel.Count, fpCount, fpCount);

                    }
                    string invoiceJson = jss.Serialize(fpmodel[i]);
                    postModel.PostData = invoiceJson;
                    PostResultModel resultModel = (PostResultModel)Host.OHttpClient.Post(postModel);

                    // The loop stops at the first reply with Code "-10003". The invoices before it
                    // stay posted, and the method returns false.
                    if (resultModel.Code == "-10003")
                    {
                        isConnect = false;
                        break;

                    }
                    isConnect = true;



                    string fpMessage = "发票代码:" + fpmodel[i].InvoiceCode + ",发票号码:" + fpmodel[i].InvoiceNo + ",开票日期:" + fpmodel[i].IssueDate;
                    // A manual success deletes the stored copy of the invoice, and an automatic
                    // success leaves the store as it is. A failure is stored with its reply and
                    // JSON unless the error text contains "已经存在" or the same number, code and kind
                    // is already stored.
                    if (resultModel.Success)
                    {
                        if (isManual)
                        {
                            SqlLite.DeleteInvoice(fpmodel[i].InvoiceNo, fpmodel[i].InvoiceCode, fpmodel[i].InvoiceKind);
                        }
                        Host.Logger.Info(fpMessage + "上传成功~！");

                    }
                    else
                    {
                        Host.Logger.Error(fpMessage + resultModel.ErrorMessage);
                        if (!resultModel.ErrorMessage.Contains("已经存在"))
                        {
                            if (!SqlLite.GetInvoice(fpmodel[i].InvoiceNo, fpmodel[i].InvoiceCode, fpmodel[i].InvoiceKind))//当本地数据库中没有存储该发票时候才添加
                            {
                                SqlLite.InsertTable(fpmodel[i], resultModel, invoiceJson);
                            }
                        }
                    }

                    // Counted for each invoice that got a reply, success or not; the "-10003" stop
                    // skips it.
                    ConfigManager.CacluteCount(fpmodel[i].InvoiceKind, resultModel.Success);
                }
                if (isManual)
                {
                    // The result view appears only when the batch held invoices. stateForm must be
                    // non-null here, because it is added and invoked without a check.
                    if (fpmodel.Count > 0)
                    {
                        if (!pnlMain.Controls.Contains(stateForm))
                        {
                            pnlMain.Controls.Add(stateForm);
                        }
                        stateForm.Invoke(new Action(() =>
                        {
                            stateForm.Visible = true;
                            userForm.Visible = false;
                            stateForm.GetUpResult();
                        }));
                    }
                }

                Host.Logger.Info("上传完成！");
                // Returns isConnect, so a batch with rejected invoices still counts as read when
                // no "-10003" reply came, and GetData then saves the new StartTime.
                return isConnect;
            }
            catch (Exception ex)
            {
                Host.Logger.Error(retMsg);
                Host.Logger.Error(ex.Message);
                isConnect = false;
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 显示对话消息
        /// </summary>
        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {

            // Runs on a task, where InvokeRequired is true once the window handle exists, so the
            // panel is hidden through Invoke. _timer.Close then releases the timer, so the panel
            // closes once per timer.
            Task.Factory.StartNew(() =>
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new CloseMessage(CloseMessagePanel));
                    _timer.Close();
                }
                else
                {
                    CloseMessagePanel();
                    _timer.Close();
                }
            });

        }
        /// <summary>
        /// 关闭消息界面
        /// </summary>
        private void CloseMessagePanel()
        {
            ShowMessagePanel.Visible = false;
        }
        /// <summary>
        /// Parameterless signature used to pass CloseMessagePanel and ChangeVisible to Invoke.
        /// </summary>
        internal delegate void CloseMessage();
        /// <summary>
        /// Carry CreateBox and UpdateForm through Invoke with their single argument.
        /// </summary>
        private delegate void createBoxDelegate<T>(T param);
        private delegate void updateFormDelegate<T>(T param);
        #region 界面隐藏与消失

        /// <summary>
        /// 隐藏企业信息界面
        /// </summary>
        private void HideCompany()
        {
            // Hides the save-success tip (pictureBox4 and label8) with the panel, so a tip from an
            // earlier save is gone when the panel next shows.
            CompanyPanel.Visible = false;
            pictureBox4.Visible = false;
            label8.Visible = false;

        }

        /// <summary>
        /// 显示企业信息界面
        /// </summary>
        private void ShowConpany()
        {
            CompanyPanel.Visible = true;

        }

        #region 关闭窗口事件
        private void close_MouseHover(object sender, EventArgs e)
        {
            closeButton.Image = Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "close-hover.png"));
        }

        private void close_MouseLeave(object sender, EventArgs e)
        {
            closeButton.Image = Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "close.png"));
        }

        private void close_Click(object sender, EventArgs e)
        {

            // On Yes, all five timers are closed before the native object is released through
            // UnInitialize. Disposing notifyIcon1 removes the tray icon, which can otherwise stay
            // in the tray after the process ends.
            if (MessageBox.Show("确定要退出吗？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                _timer.Close();
                _HXTimer.Close();
                refreshStateTimer.Close();
                refreshTimer.Close();
                checkDiskTimer.Close();
                UnInitialize(ptrFuncUtil);
                this.Close();
                notifyIcon1.Dispose();
            }
        }

        #endregion
        #region 最小化窗口事件

        private void mini_MouseHover(object sender, EventArgs e)
        {
            mini.Image = Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "mini-hover.png"));
        }

        private void mini_MouseLeave(object sender, EventArgs e)
        {
            mini.Image = Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "mini.png"));
        }

        private void mini_Click(object sender, EventArgs e)
        {
            // Hides the taskbar button and shows the tray icon; showMenuItem_Click and a left
            // click on the icon restore the window.
            this.WindowState = FormWindowState.Minimized;
            ShowInTaskbar = false;
            notifyIcon1.Visible = true;
        }
        #endregion
        #region 系统任务栏图标右键菜单

        private void showMenuItem_Click(object sender, EventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
            this.Activate();
        }

        private void notifyIcon1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
                this.Activate();
            }
        }

        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            // Reuses close_Click so the tray exit asks the same confirmation.
            close_Click(sender, e);
        }

        #endregion

        #region 点击抬头
        private void buttom1_Click(object sender, EventArgs e)
        {
            // Stopping first makes the restart below begin a fresh 30-second interval. The direct
            // call fetches at once on the UI thread, so the window waits for the request, up to
            // its 60000 ms timeout.
            refreshTimer.Stop();
            button1Flag = true;
            buttom1.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "bottom1-focus.jpg"));
            bottom2.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "bottom2.jpg"));
            label1.ForeColor = Color.FromArgb(1, 121, 204);
            label1.BackColor = Color.FromArgb(224, 231, 241);
            label2.ForeColor = Color.FromArgb(99, 106, 119);
            SettingPicture.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "bottom4.jpg"));
            SettingLable.ForeColor = Color.FromArgb(99, 106, 119);
            SettingLable.BackColor = Color.FromArgb(224, 231, 241);
            button2Flag = false;

            HideCompany();
            HideCustomer();
            ShowMessagePanel.Visible = false;
            // Taken off first, so repeated clicks keep one subscription.
            refreshTimer.Elapsed -= RefreshTimer_Elapsed;
            refreshTimer.Elapsed += RefreshTimer_Elapsed;
            refreshTimer.Start();
            RefreshTimer_Elapsed(null, null);
        }

        /// <summary>
        /// 企业信息
        /// </summary>
        private void bottom2_Click(object sender, EventArgs e)
        {
            // Stops header refreshing while the company view is open. ReadConfig reloads the boxes
            // from the current user config, so unsaved edits are discarded.
            refreshTimer.Stop();
            button2Flag = true;
            bottom2.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "bottom2-focus.jpg"));
            buttom1.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "bottom1.jpg"));
            label2.ForeColor = Color.FromArgb(1, 121, 204);
            label2.BackColor = Color.FromArgb(224, 231, 241);
            label1.ForeColor = Color.FromArgb(99, 106, 119);
            SettingPicture.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "bottom4.jpg"));
            SettingLable.ForeColor = Color.FromArgb(99, 106, 119);
            SettingLable.BackColor = Color.FromArgb(224, 231, 241);
            button1Flag = false;
            ShowConpany();
            label7.BackColor = Color.FromArgb(0, 121, 204);
            ReadConfig();
            HideCustomer();
            pictureBox3.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "btn2.png"));
            ShowMessagePanel.Visible = false;
        }

        /// <summary>
        /// 读取企业信息到界面
        /// </summary>
        private void ReadConfig()
        {
            // A null current user shows four empty boxes.
            NSRSBH.Text = ConfigManager.Instance.Current == null ? "" : ConfigManager.Instance.Current.TaxCode;
            JQBH.Text = ConfigManager.Instance.Current == null ? "" : ConfigManager.Instance.Current.MachineCode;
            KPDDM.Text = ConfigManager.Instance.Current == null ? "" : ConfigManager.Instance.Current.OpenInvoiceCode;
            CertificateCode.Text = ConfigManager.Instance.Current == null ? "" : ConfigManager.Instance.Current.CertificateCode;
        }

        /// <summary>
        /// 保存企业信息
        /// </summary>
        private void label7_Click(object sender, EventArgs e)
        {
            // JQBH has MaxLength 12, so this check demands exactly 12 characters; the other three
            // boxes are saved as typed.
            if (JQBH.Text.Length < 12)
            {
                MessageBox.Show("请填写12位机器编号");
                return;
            }
            UserDataModel userInfo = new UserDataModel() { TaxCode = NSRSBH.Text, MachineCode = JQBH.Text, OpenInvoiceCode = KPDDM.Text, CertificateCode = CertificateCode.Text };
            IUserConfigsManagerPlugin userConfigsManagerPlugin = Host.UserConfigsManager;
            // The user config is keyed by the typed machine code, so a changed code creates a new
            // entry and leaves the old one in place.
            UserDataModel savedInfo = userConfigsManagerPlugin.ReadPluginConfig<UserDataModel>("FenraRen", "UserConfig.json", userInfo.MachineCode);
            if (savedInfo == null)
            {
                savedInfo = userInfo;
                userConfigsManagerPlugin.CreatePluginConfig("FenraRen", "UserConfig.json", savedInfo, userInfo.MachineCode);
            }
            else
            {
                userConfigsManagerPlugin.ReplaceByPath("FenraRen", "UserConfig.json", "$", userInfo, userInfo.MachineCode);
            }
            // The old code is read before _current is replaced, so it can decide whether an open
            // socket is closed before a new one is made.
            string oldMachineCode = ConfigManager.Instance.Current.MachineCode;
            ConfigManager._current = userInfo;
            ReadConfig();
            pictureBox4.BackColor = Color.FromArgb(187, 208, 246);
            pictureBox4.Visible = true;
            label8.BackColor = Color.FromArgb(75, 83, 98);
            label8.Visible = true;
            // After the 12-character check MachineCode is never empty here, so the outer test
            // always passes. The socket is then rebuilt whenever a certificate code is set and
            // IsOpenInvoice is "true".
            if (!string.IsNullOrEmpty(ConfigManager.Instance.Current.MachineCode) || ConfigManager.Instance.Current.MachineCode != oldMachineCode)
            {
                if (!string.IsNullOrEmpty(ConfigManager.Instance.Current.CertificateCode) && ConfigManager.Instance.SysConfigModel.IsOpenInvoice == "true")
                {
                    if (!string.IsNullOrEmpty(oldMachineCode))
                    {
                        SocketConnect.SocketPlugin.CloseSocket();
                    }
                    //重新建立socket连接
                    SocketConnect socket = new SocketConnect();
                    socket.SocketConnection();
                }
            }
        }

        /// <summary>
        /// 保存企业信息
        /// </summary>
        private void pictureBox3_Click(object sender, EventArgs e)
        {
            // Same save steps as label7_Click, for a click on the button image rather than its
            // caption; here the old code is read from ConfigManager._current.
            if (JQBH.Text.Length < 12)
            {
                MessageBox.Show("请填写12位机器编号");
                return;
            }
            UserDataModel userInfo = new UserDataModel() { TaxCode = NSRSBH.Text, MachineCode = JQBH.Text, OpenInvoiceCode = KPDDM.Text, CertificateCode = CertificateCode.Text };
            IUserConfigsManagerPlugin userConfigsManagerPlugin = Host.UserConfigsManager;
            UserDataModel savedInfo = userConfigsManagerPlugin.ReadPluginConfig<UserDataModel>("FenraRen", "UserConfig.json", userInfo.MachineCode);
            if (savedInfo == null)
            {
                savedInfo = userInfo;
                userConfigsManagerPlugin.CreatePluginConfig("FenraRen", "UserConfig.json", savedInfo, userInfo.MachineCode);
            }
            else
            {
                userConfigsManagerPlugin.ReplaceByPath("FenraRen", "UserConfig.json", "$", userInfo, userInfo.MachineCode);
            }
            string oldMachineCode = ConfigManager._current.MachineCode;
            ConfigManager._current = userInfo;
            ReadConfig();
            pictureBox4.BackColor = Color.FromArgb(187, 208, 246);
            pictureBox4.Visible = true;
            label8.BackColor = Color.FromArgb(75, 83, 98);
            label8.Visible = true;
            if (!string.IsNullOrEmpty(ConfigManager.Instance.Current.MachineCode) || ConfigManager.Instance.Current.MachineCode != oldMachineCode)
            {
                if (!string.IsNullOrEmpty(ConfigManager.Instance.Current.CertificateCode) && ConfigManager.Instance.SysConfigModel.IsOpenInvoice == "true")
                {
                    if (!string.IsNullOrEmpty(oldMachineCode))
                    {
                        SocketConnect.SocketPlugin.CloseSocket();
                    }
                    //重新建立socket连接
                    SocketConnect socket = new SocketConnect();
                    socket.SocketConnection();
                }
            }
        }

        /// <summary>
        /// The button image and its caption share one hover look, so each of the four handlers sets
        /// both.
        /// </summary>
        private void pictureBox3_MouseHover(object sender, EventArgs e)
        {
            pictureBox3.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "btn2-hover.png"));
            label7.BackColor = Color.FromArgb(24, 133, 208);
        }

        private void pictureBox3_MouseLeave(object sender, EventArgs e)
        {
            pictureBox3.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "btn2.png"));
            label7.BackColor = Color.FromArgb(0, 121, 204);
        }

        private void label7_MouseHover(object sender, EventArgs e)
        {
            pictureBox3.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "btn2-hover.png"));
            label7.BackColor = Color.FromArgb(24, 133, 208);
        }

        private void label7_MouseLeave(object sender, EventArgs e)
        {
            pictureBox3.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "btn2.png"));
            label7.BackColor = Color.FromArgb(0, 121, 204);
        }

        /// <summary>
        /// 隐藏抬头界面
        /// </summary>
        private void HideCustomer()
        {
            pnlMain.Visible = false;
        }

        /// <summary>
        /// 显示抬头界面
        /// </summary>
        private void ShowCustomer()
        {
            pnlMain.Visible = true;
        }

        private void refreshBox_Click(object sender, EventArgs e)
        {
            refreshTimer.Elapsed -= RefreshTimer_Elapsed;
            refreshTimer.Elapsed += RefreshTimer_Elapsed;
            refreshTimer.Start();
            RefreshTimer_Elapsed(null, null);
        }

        /// <summary>
        /// 刷新计时器
        /// </summary>
        private void RefreshTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The same currentTime value goes into the query and into the signed text.
            var currentTime = ConfigManager.ConertDateTimeInt(DateTime.Now);

            string requestString = "sqfs=2&dtm=&nsrsbh=" + ConfigManager.Instance.Current.TaxCode + "&jqbh=" + ConfigManager.Instance.Current.MachineCode + "&kpddm=" + ConfigManager.Instance.Current.OpenInvoiceCode + "&currentTime=" + currentTime + "&appId=" + ConfigManager.appId;

            // SHA1 over "2", tax code, machine code, invoice point code, currentTime and appId in
            // query order, then appSecret, which is signed but never sent; the empty dtm is left
            // out.
            string sha1 = Encrypt.SHA1("2" + ConfigManager.Instance.Current.TaxCode + ConfigManager.Instance.Current.MachineCode + ConfigManager.Instance.Current.OpenInvoiceCode + currentTime + ConfigManager.appId + ConfigManager.appSecret);
            // BaseUrl is joined straight to the query, so it must already end with the character
            // that starts it.
            string url = ConfigManager.Instance.SysConfigModel.BaseUrl + requestString + "&sign=" + sha1;
            try
            {

                CResponseResult result = Http.CHttpUtil.HttpGetResult(url, string.Empty, Encoding.UTF8, 60000);
                // Code "0" with a non-empty Message means headers arrived. Any other reply shows
                // pnlMain with the welcome image if nothing has ever been fetched, or a blank
                // panel otherwise.
                if (result.Code == "0" && !string.IsNullOrEmpty(result.Message))
                {

                    // "^^" is first folded to "^", then the text is split on "^" and the last
                    // piece dropped, which assumes a trailing separator. For example, "A^^B^"
                    // becomes "A^B^", splits into A, B and "", and loses the empty tail.
                    List<string> list = result.Message.Replace("^^", "^").Split('^').ToList();
                    list.RemoveAt(list.Count - 1);
                    // hms is replaced, not cleared, so a list handed to CreateBox on an earlier
                    // tick stays as it was.
                    hms = new List<HeadMessage>();
                    this.Invoke(new CloseMessage(ChangeVisible));

                    list.ForEach((string o) =>
                    {
                        // SubString drops a field's first character, and the name passes through
                        // it twice, losing two. With more than six fields, field 4 is the time and
                        // field 5 the unique code; otherwise field 4 is the code and UpTime keeps
                        // its default. Fewer than five fields throw into the catch below, before
                        // CreateBox runs.
                        string[] strs = o.Split('→');
                        HeadMessage hd = new HeadMessage();
                        hd.name = SubString(SubString(strs[0]));
                        hd.nsrsbh = SubString(strs[1]);
                        hd.address = SubString(strs[2]);
                        hd.accountNumber = SubString(strs[3]);
                        if (strs.Length > 6)
                        {
                            hd.uniqueCode = strs[5];
                            hd.UpTime = Convert.ToDateTime(SubString(strs[4]));

                        }
                        else
                        {
                            hd.uniqueCode = strs[4];
                        }
                        // A header already stored locally is skipped; return inside the ForEach
                        // lambda only moves on to the next record.
                        if (headHms.Count(c => c.uniqueCode == hd.uniqueCode && c.UpTime == hd.UpTime) > 0)
                        {
                            return;
                        }
                        // allHms remembers headers across ticks so each is shown once. At 1001
                        // entries the oldest is removed, so that header can show again if the
                        // server still sends it.
                        if (allHms.Where(h => h.uniqueCode == hd.uniqueCode && h.UpTime == hd.UpTime).Count() == 0)
                        {
                            allHms.Add(hd);
                            hms.Add(hd);
                            this.Invoke(new Action(() => pnlMain.BackgroundImage = null));


                            if (allHms.Count > 1000)
                            {
                                allHms.RemoveAt(0);
                            }

                        }



                    });
                    // CreateBox gets only the headers new on this tick; an empty list is still
                    // passed.
                    this.Invoke(new createBoxDelegate<List<HeadMessage>>(CreateBox), hms);
                }
                else
                {
                    this.Invoke(new Action(() =>
                    {
                        pnlMain.Visible = true;
                        headForm.Visible = false;
                        userForm.Visible = false;
                        if (stateForm != null)
                        {
                            stateForm.Visible = false;
                        }
                        setForm.Visible = false;
                        if (allHms.Count == 0)
                        {
                            pnlMain.BackgroundImage = Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "welcome.jpg"));
                        }
                        else
                        {
                            pnlMain.BackgroundImage = null;
                        }
                    }));
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether HTTP, parse or Invoke, is logged and the view is left as it
                // was.
                Host.Logger.Error(ex.ToString());
            }

        }

        public void CreateBox(List<HeadMessage> headMessages)
        {
            headForm.AddHeadMessage(headMessages);
        }


        /// <summary>
        /// 转换visible
        /// </summary>
        public void ChangeVisible()
        {
            // headForm is recreated only when null; it is made visible, the other three views
            // hidden, and pnlMain shown.
            if (headForm == null)
            {
                headForm = new HeadMessageUserControl();
            }
            headForm.Visible = true;
            userForm.Visible = false;

            if (stateForm != null)
            {
                stateForm.Visible = false;
            }
            setForm.Visible = false;
            pnlMain.Controls.Add(headForm);
            ShowCustomer();
        }

        /// <summary>
        /// 移除抬头
        /// </summary>
        public void RemovePictureBox()
        {

            button3Flag = false;
            while (pnlMain.Controls.Count > num)
            {
                pnlMain.Controls.Clear();
            }
        }
        #endregion


        private string SubString(string text)
        {
            // Drops the first character: "xABC" becomes "ABC". An empty string throws, since
            // Substring(1, -1) has a negative length.
            text = text.Substring(1, text.Length - 1);
            return text;
        }
        private string FPType(string type)
        {
            // "004", "007" and "026" map to the first three captions, and anything else to an
            // empty string. The fourth caption is never returned, and the loop gives the same
            // result on each pass.
            List<string> list = new List<string>() { "开具增值税专用发票", "开具增值税普通发票", "开具电子增值税普通发票", "开具增值税电子普通发票" };
            foreach (var item in list)
            {
                if (type.Equals("004"))
                {
                    return list[0];
                }
                else if (type.Equals("007"))
                {
                    return list[1];
                }
                else if (type.Equals("026"))
                {
                    return list[2];
                }

            }
            return "";
        }

        /// <summary>
        /// 初始化窗口
        /// </summary>
        /// <returns></returns>
        private string initTitleDetails()
        {
            // Tries the four captions in order with Initialize and returns the first the native
            // object accepts, or an empty string if none does.
            List<string> list = new List<string>();
            list.Add("开具增值税专用发票");
            list.Add("开具增值税普通发票");
            list.Add("开具电子增值税普通发票");
            list.Add("开具增值税电子普通发票");
            foreach (var item in list)
            {
                var result = Initialize(ptrFuncUtil, item);
                if (result == true)
                {
                    return item;
                }
            }
            return "";
        }

        internal bool initTitle()
        {
            // Same order as initTitleDetails, reporting only whether any caption was accepted.
            List<string> list = new List<string>();
            list.Add("开具增值税专用发票");
            list.Add("开具增值税普通发票");
            list.Add("开具电子增值税普通发票");
            list.Add("开具增值税电子普通发票");
            foreach (var item in list)
            {
                var result = Initialize(ptrFuncUtil, item);
                if (result == true)
                {
                    return true;
                }
            }
            return false;
        }






        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Only WM_COPYDATA is handled; every message, this one included, still goes on to
            // base.WndProc.
            switch (m.Msg)
            {
                case Win32.WM_COPYDATA:
                    COPYDATASTRUCT dataStruct = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
                    uint command = (uint)dataStruct.dwData;
                    // The sender's buffer is valid only during this message, so its cbData bytes
                    // are copied out. Encoding.Default is the system ANSI code page, while PutData
                    // sends GBK, so text matches only where that code page is GBK.
                    byte[] bytes = new byte[dataStruct.cbData];
                    Marshal.Copy(dataStruct.lpData, bytes, 0, bytes.Length);
                    string strJson = Encoding.Default.GetString(bytes);
                    DebugUtil.PrintDebugInfo(strJson);
                    // dwData carries the command, and the JSON goes to the handler for that
                    // command.
                    if (command == Constants.OpenInvoice)
                    {
                        SocketConnect.FpKjToBW(strJson);
                    }
                    else if (command == Constants.SearchInvoice)
                    {
                        SocketConnect.BuyInvoiceSearch(strJson);
                    }
                    else if (command == Constants.LoginInvoice)
                    {
                        // Any reply containing "true" counts as a login; isLogin is never reset
                        // here, so it then holds for the process.
                        if (!strJson.Contains("true"))
                        {
                            MessageBox.Show("登陆失败");
                        }
                        else
                        {
                            isLogin = true;
                        }
                    }
                    break;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Static, so they hold for every instance; this class only ever sets them to true.
        /// </summary>
        public static bool isInit = false;
        public static bool isLogin = false;
        /// <summary>
        /// 向Aisino.Framework.Startup.exe的BackGroundTitle窗体发送消息
        /// </summary>
        /// <param name="strJson">json串</param>
        /// <param name="command">发送类型</param>
        public void PutData(string strJson, int command)
        {
            // With no such process a message box appears, but the method still goes on to look for
            // the window.
            int procId = GetAisinoProcId();
            if (procId != -1)
            {
                IsLoginAisino(procId);
            }
            else
            {
                MessageBox.Show("请打开发票开具窗口");
            }
            //查询窗口句柄  
            IntPtr parenthWnd = Win32.FindWindow(null, "BackGroundTitle");
            if (parenthWnd == IntPtr.Zero)
            {
                MessageBox.Show("未找到窗口");
                return;
            }

            //2.发送数据  
            byte[] sarr = System.Text.Encoding.GetEncoding("GBK").GetBytes(strJson);
            var len = sarr.Length;
            COPYDATASTRUCT cds;
            cds.dwData = (IntPtr)command;//可以是任意值  
            cds.cbData = (uint)len;//指定lpData内存区域的字节数  

            // SendMessage returns only after the target window has handled WM_COPYDATA, so the
            // buffer can be freed right after it.
            IntPtr ptr = Marshal.AllocHGlobal(len);
            Marshal.Copy(sarr, 0, ptr, sarr.Length);
            cds.lpData = ptr;

            Win32.SendMessage(parenthWnd, Win32.WM_COPYDATA, 0, ref cds);

            Marshal.FreeHGlobal(ptr);
        }

        /// <summary>
        ///  写入XML 发送JSON
        /// </summary>
        /// <param name="putXml">写入的XML</param>
        public void ChangeData(string putXml)
        {
            try
            {
                // Parses the XML into business and sends only body.input as JSON with the
                // OpenInvoice command. On failure a message box shows and the exception is
                // rethrown.
                business bus = XmlChangeModel.XmlToModel<business>(putXml);
                JavaScriptSerializer jss = new JavaScriptSerializer();
                string tosend = jss.Serialize(bus.body.input);
                PutData(tosend, Constants.OpenInvoice);
            }
            catch (Exception ex)
            {
                MessageBox.Show("发送数据失败" + ex.ToString());
                throw ex;
            }
        }
        #endregion

        #region 更新界面
        private void updata_bottom_Click(object sender, EventArgs e)
        {
            refreshTimer.Stop();
            buttom1.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "bottom1.jpg"));
            label1.ForeColor = Color.FromArgb(99, 106, 119);
            label1.BackColor = Color.FromArgb(224, 231, 241);
            bottom2.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "bottom2.jpg"));
            label2.ForeColor = Color.FromArgb(99, 106, 119);
            label2.BackColor = Color.FromArgb(224, 231, 241);
            SettingPicture.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "bottom4.jpg"));
            SettingLable.ForeColor = Color.FromArgb(99, 106, 119);
            SettingLable.BackColor = Color.FromArgb(224, 231, 241);
            updata_bottom.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "bottom3-focus.jpg"));
            updateLabel.ForeColor = Color.FromArgb(1, 121, 204);
            updateLabel.BackColor = Color.FromArgb(224, 231, 241);
            // With no GetData run active, the result view opens with yesterday as its start date;
            // during a run, the progress control userForm is shown instead.
            if (!isGetData)
            {
                DateTime dt = System.DateTime.Now;
                dt = dt.AddDays(-1);
                string startDate = dt.ToString("yyyy-MM-dd");
                UpdateForm(startDate);
            }
            else
            {
                HideCompany();
                if (stateForm != null)
                {
                    stateForm.Visible = false;
                }
                headForm.Visible = false;
                setForm.Visible = false;
                userForm.Visible = true;
                pnlMain.Show();
                pnlMain.Controls.Add(userForm);

            }

        }

        /// <summary>
        /// 更新图片
        /// </summary>
        public void SetUpdateImage()
        {
            // Leaves updata_bottom blank and disabled until CheckDiskTimer_Elapsed enables it.
            updata_bottom.BackgroundImage = null;
            updata_bottom.BackColor = Color.FromArgb(224, 231, 241);
            updateLabel.Text = "";
            updata_bottom.Enabled = false;
        }

        private void UpdateForm(string startTime)
        {
            pnlMain.Show();
            HideCompany();
            // stateForm is built once, on the first call, and its start date is fixed then. Its
            // UpDataToBWEvent goes to UpDataToBW, so uploads started from that view take the same
            // posting path.
            if (stateForm == null)
            {
                stateForm = new UpStateUserControl(startTime);
                stateForm.UpDataToBWEvent += UpDataToBW;
            }

            userForm.Visible = false;
            headForm.Visible = false;

            if (userForm == null)
            {
                userForm = new UpLoadUserControl();
            }
            userForm.Visible = false;
            setForm.Visible = false;
            stateForm.Visible = true;
            pnlMain.Controls.Add(stateForm);
        }
        #endregion

        #region 设置界面

        private void SettingPicture_Click(object sender, EventArgs e)
        {
            // Stops header refreshing and shows setForm in pnlMain, hiding the other three views.
            refreshTimer.Stop();
            buttom1.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "bottom1.jpg"));
            label1.ForeColor = Color.FromArgb(99, 106, 119);
            label1.BackColor = Color.FromArgb(224, 231, 241);
            bottom2.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "bottom2.jpg"));
            label2.ForeColor = Color.FromArgb(99, 106, 119);
            label2.BackColor = Color.FromArgb(224, 231, 241);
            SettingPicture.Image = System.Drawing.Image.FromFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Images", "bottom4-focus.jpg"));
            SettingLable.ForeColor = Color.FromArgb(1, 121, 204);
            SettingLable.BackColor = Color.FromArgb(224, 231, 241);

            pnlMain.Show();
            HideCompany();
            userForm.Visible = false;
            headForm.Visible = false;
            if (stateForm != null)
            {
                stateForm.Visible = false;
            }

            setForm.Visible = true;
            pnlMain.Controls.Add(setForm);
        }
        #endregion

        #region 初始化 金税盘开票
        /// <summary>
        /// 初始化金税盘
        /// </summary>
        public bool OpenDiskOperate()
        {

            // Checks run in order: version, object pointer, a one-time Initialize, then login. It
            // returns true only when a login message was sent; an existing login returns false.
            if (!OpenDisk.IsAvaliableVer(artFuncUtil))
            {
                MessageBox.Show("开票助手版本不兼容~！");
                return false;
            }

            //1.初始化 
            if (artFuncUtil == IntPtr.Zero)
            {
                MessageBox.Show("金税盘开票初始化失败~！");
                return false;
            }

            if (!isInit)
            {

                // Because isInit is static, the native Initialize runs at most once per process
                // after a success.
                var initialized = OpenDisk.Initialize(artFuncUtil);
                if (initialized == false)
                {
                    MessageBox.Show("金税盘开票初始化失败~！");
                    return false;
                }
            }
            isInit = true;
            if (!isLogin)
            {
                if (string.IsNullOrEmpty(ConfigManager.Instance.Current.CertificateCode))
                {
                    MessageBox.Show("请输入金税盘证书口令~！");
                    return false;
                }
                Login(ConfigManager.Instance.Current.CertificateCode);
                return true;
            }
            return false;
        }

        private void Login(string keyPwd)
        {
            // The certificate code is the WM_COPYDATA payload. The reply arrives later in WndProc,
            // which sets isLogin, so a true result here only means it was sent.
            PutData(keyPwd, Constants.LoginInvoice);
        }

        private static int GetAisinoProcId()
        {
            // Returns the id of the first process with that name, or -1 when none runs.
            Process[] procs = Process.GetProcessesByName("Aisino.Framework.Startup");
            if (procs == null || procs.Length == 0)
            {
                return -1;
            }
            return procs[0].Id;
        }

        /// <summary>
        /// A loaded jsdiskdll.dll is taken as the sign of a login. Modules that cannot be read,
        /// for example on a bitness mismatch or when access is denied, show no sign.
        /// </summary>
        private static bool IsLoginAisino(int procId)
        {
            bool isFind = false;
            try
            {
                // Module names are lowered before the comparison, so any casing of the file name
                // matches.
                foreach (ProcessModule module in Process.GetProcessById(procId).Modules)
                {
                    if (module.ModuleName.ToLower() == "jsdiskdll.dll")
                    {
                        isFind = true;
                        break;
                    }
                }
            }
            catch (Win32Exception)
            {
            }
            return isFind;
        }
        #endregion

        #region 建立Socket连接

        /// <summary>
        /// 重新建立socket连接
        /// </summary>
        public void ChangeSocket()
        {
            // Unlike the save handlers, this closes the current socket without checking a machine
            // code first.
            SocketConnect.SocketPlugin.CloseSocket();
            SocketConnect socket = new SocketConnect();
            socket.SocketConnection();
        }
        #endregion


        #region 重新刷新抬头
        private void RefreshHeadLabel_Click(object sender, EventArgs e)
        {
            // Fetches once on the UI thread and leaves refreshTimer's state unchanged.
            HideCompany();
            RefreshTimer_Elapsed(null, null);
        }

        #endregion

        #region 窗体设计器生成的代码

        /// <summary>
        /// components owns the tray icon and its context menu, which are created with it in
        /// InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox buttom1;
        private System.Windows.Forms.PictureBox bottom2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox closeButton;
        private System.Windows.Forms.PictureBox mini;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip MenuItem;
        private System.Windows.Forms.ToolStripMenuItem ExitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showMenuItem;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox NSRSBH;
        private System.Windows.Forms.TextBox JQBH;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox KPDDM;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel CompanyPanel;
        private System.Windows.Forms.Panel ShowMessagePanel;
        private System.Windows.Forms.Label Messagelabel;
        private System.Windows.Forms.Label Version;
        private System.Windows.Forms.PictureBox updata_bottom;
        private System.Windows.Forms.Label updateLabel;
        private System.Windows.Forms.Label SettingLable;
        private System.Windows.Forms.PictureBox SettingPicture;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox CertificateCode;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label OpenSoftware;
        private System.Windows.Forms.Label NetStateLabel;
        private System.Windows.Forms.Label RefreshHeadLabel;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only components is disposed here; base.Dispose disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pnlMain and CompanyPanel share the same location and size (15, 70, 318×355), so each
        /// view switch shows one by hiding the other.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FPYTTForm));
            this.buttom1 = new System.Windows.Forms.PictureBox();
            this.bottom2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.closeButton = new System.Windows.Forms.PictureBox();
            this.mini = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.MenuItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label4 = new System.Windows.Forms.Label();
            this.NSRSBH = new System.Windows.Forms.TextBox();
            this.JQBH = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.KPDDM = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.CompanyPanel = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.CertificateCode = new System.Windows.Forms.TextBox();
            this.ShowMessagePanel = new System.Windows.Forms.Panel();
            this.Messagelabel = new System.Windows.Forms.Label();
            this.Version = new System.Windows.Forms.Label();
            this.updata_bottom = new System.Windows.Forms.PictureBox();
            this.updateLabel = new System.Windows.Forms.Label();
            this.SettingLable = new System.Windows.Forms.Label();
            this.SettingPicture = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.RefreshHeadLabel = new System.Windows.Forms.Label();
            this.NetStateLabel = new System.Windows.Forms.Label();
            this.OpenSoftware = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.buttom1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottom2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closeButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mini)).BeginInit();
            this.MenuItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.CompanyPanel.SuspendLayout();
            this.ShowMessagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updata_bottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SettingPicture)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttom1
            // 
            this.buttom1.BackColor = System.Drawing.Color.FromArgb(233, 234, 236);
            this.buttom1.Image = Resources.bottom12;
            this.buttom1.InitialImage = Resources.bottom11;
            this.buttom1.Location = new System.Drawing.Point(15, 425);
            this.buttom1.Name = "buttom1";
            this.buttom1.Size = new System.Drawing.Size(85, 67);
            this.buttom1.TabIndex = 0;
            this.buttom1.TabStop = false;
            this.buttom1.Click += new System.EventHandler(this.buttom1_Click);
            // 
            // bottom2
            // 
            this.bottom2.BackColor = System.Drawing.Color.FromArgb(233, 234, 236);
            this.bottom2.Image = Resources.bottom21;
            this.bottom2.Location = new System.Drawing.Point(93, 425);
            this.bottom2.Name = "bottom2";
            this.bottom2.Size = new System.Drawing.Size(86, 67);
            this.bottom2.TabIndex = 1;
            this.bottom2.TabStop = false;
            this.bottom2.Click += new System.EventHandler(this.bottom2_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = Resources.logo;
            this.pictureBox1.Location = new System.Drawing.Point(25, 22);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(156, 29);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // closeButton
            // 
            this.closeButton.BackColor = System.Drawing.Color.Transparent;
            this.closeButton.Image = Resources.close;
            this.closeButton.Location = new System.Drawing.Point(309, 14);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(25, 25);
            this.closeButton.TabIndex = 6;
            this.closeButton.TabStop = false;
            this.closeButton.Click += new System.EventHandler(this.close_Click);
            this.closeButton.MouseLeave += new System.EventHandler(this.close_MouseLeave);
            this.closeButton.MouseHover += new System.EventHandler(this.close_MouseHover);
            // 
            // mini
            // 
            this.mini.BackColor = System.Drawing.Color.Transparent;
            this.mini.Image = Resources.mini;
            this.mini.Location = new System.Drawing.Point(285, 14);
            this.mini.Name = "mini";
            this.mini.Size = new System.Drawing.Size(25, 25);
            this.mini.TabIndex = 7;
            this.mini.TabStop = false;
            this.mini.Click += new System.EventHandler(this.mini_Click);
            this.mini.MouseLeave += new System.EventHandler(this.mini_MouseLeave);
            this.mini.MouseHover += new System.EventHandler(this.mini_MouseHover);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(224, 231, 241);
            this.label1.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(72, 80, 95);
            this.label1.Location = new System.Drawing.Point(25, 471);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 24);
            this.label1.TabIndex = 8;
            this.label1.Text = "客户抬头";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.FromArgb(224, 231, 241);
            this.label2.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(72, 80, 95);
            this.label2.Location = new System.Drawing.Point(103, 471);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 24);
            this.label2.TabIndex = 9;
            this.label2.Text = "企业信息";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.MenuItem;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "星云助手金税盘版";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDown);
            // 
            // MenuItem
            // 
            this.MenuItem.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.MenuItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showMenuItem,
            this.ExitMenuItem});
            this.MenuItem.Name = "MenuItem";
            this.MenuItem.Size = new System.Drawing.Size(117, 60);
            // 
            // showMenuItem
            // 
            this.showMenuItem.Name = "showMenuItem";
            this.showMenuItem.Size = new System.Drawing.Size(116, 28);
            this.showMenuItem.Text = "显示";
            this.showMenuItem.Click += new System.EventHandler(this.showMenuItem_Click);
            // 
            // ExitMenuItem
            // 
            this.ExitMenuItem.Name = "ExitMenuItem";
            this.ExitMenuItem.Size = new System.Drawing.Size(116, 28);
            this.ExitMenuItem.Text = "退出";
            this.ExitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.FromArgb(194, 216, 247);
            this.label4.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(72, 80, 95);
            this.label4.Location = new System.Drawing.Point(18, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(118, 24);
            this.label4.TabIndex = 12;
            this.label4.Text = "纳税人识别号";
            // 
            // NSRSBH
            // 
            this.NSRSBH.Location = new System.Drawing.Point(19, 42);
            this.NSRSBH.Name = "NSRSBH";
            this.NSRSBH.Size = new System.Drawing.Size(276, 28);
            this.NSRSBH.TabIndex = 13;
            // 
            // JQBH
            // 
            this.JQBH.Location = new System.Drawing.Point(20, 107);
            this.JQBH.MaxLength = 12;
            this.JQBH.Name = "JQBH";
            this.JQBH.Size = new System.Drawing.Size(276, 28);
            this.JQBH.TabIndex = 15;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.FromArgb(194, 216, 247);
            this.label5.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(72, 80, 95);
            this.label5.Location = new System.Drawing.Point(19, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 24);
            this.label5.TabIndex = 14;
            this.label5.Text = "机器编号";
            // 
            // KPDDM
            // 
            this.KPDDM.Location = new System.Drawing.Point(20, 173);
            this.KPDDM.Name = "KPDDM";
            this.KPDDM.Size = new System.Drawing.Size(276, 28);
            this.KPDDM.TabIndex = 17;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.FromArgb(194, 216, 247);
            this.label6.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.ForeColor = System.Drawing.Color.FromArgb(72, 80, 95);
            this.label6.Location = new System.Drawing.Point(19, 146);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 24);
            this.label6.TabIndex = 16;
            this.label6.Text = "开票点代码";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = Resources.btn2;
            this.pictureBox3.Location = new System.Drawing.Point(89, 259);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(120, 30);
            this.pictureBox3.TabIndex = 18;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            this.pictureBox3.MouseLeave += new System.EventHandler(this.pictureBox3_MouseLeave);
            this.pictureBox3.MouseHover += new System.EventHandler(this.pictureBox3_MouseHover);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Microsoft YaHei UI", 11F);
            this.label7.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.label7.Location = new System.Drawing.Point(101, 264);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(145, 30);
            this.label7.TabIndex = 19;
            this.label7.Text = "保存企业信息";
            this.label7.Click += new System.EventHandler(this.label7_Click);
            this.label7.MouseLeave += new System.EventHandler(this.label7_MouseLeave);
            this.label7.MouseHover += new System.EventHandler(this.label7_MouseHover);
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox4.Image = Resources.tips;
            this.pictureBox4.Location = new System.Drawing.Point(0, 313);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(314, 41);
            this.pictureBox4.TabIndex = 20;
            this.pictureBox4.TabStop = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.ForeColor = System.Drawing.SystemColors.Control;
            this.label8.Location = new System.Drawing.Point(103, 324);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(154, 24);
            this.label8.TabIndex = 21;
            this.label8.Text = "企业信息保存成功";
            // 
            // pnlMain
            // 
            this.pnlMain.Location = new System.Drawing.Point(15, 70);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(318, 355);
            this.pnlMain.TabIndex = 22;
            // 
            // CompanyPanel
            // 
            this.CompanyPanel.AccessibleDescription = "";
            this.CompanyPanel.BackColor = System.Drawing.Color.Transparent;
            this.CompanyPanel.BackgroundImage = Resources.company_bg1;
            this.CompanyPanel.Controls.Add(this.label9);
            this.CompanyPanel.Controls.Add(this.CertificateCode);
            this.CompanyPanel.Controls.Add(this.JQBH);
            this.CompanyPanel.Controls.Add(this.label4);
            this.CompanyPanel.Controls.Add(this.NSRSBH);
            this.CompanyPanel.Controls.Add(this.label8);
            this.CompanyPanel.Controls.Add(this.label5);
            this.CompanyPanel.Controls.Add(this.pictureBox4);
            this.CompanyPanel.Controls.Add(this.label6);
            this.CompanyPanel.Controls.Add(this.label7);
            this.CompanyPanel.Controls.Add(this.KPDDM);
            this.CompanyPanel.Controls.Add(this.pictureBox3);
            this.CompanyPanel.Location = new System.Drawing.Point(15, 70);
            this.CompanyPanel.Name = "CompanyPanel";
            this.CompanyPanel.Size = new System.Drawing.Size(318, 355);
            this.CompanyPanel.TabIndex = 23;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.FromArgb(194, 216, 247);
            this.label9.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.ForeColor = System.Drawing.Color.FromArgb(72, 80, 95);
            this.label9.Location = new System.Drawing.Point(20, 201);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(100, 24);
            this.label9.TabIndex = 23;
            this.label9.Text = "盘证书口令";
            // 
            // CertificateCode
            // 
            this.CertificateCode.Location = new System.Drawing.Point(21, 228);
            this.CertificateCode.Name = "CertificateCode";
            this.CertificateCode.Size = new System.Drawing.Size(276, 28);
            this.CertificateCode.TabIndex = 24;
            // 
            // ShowMessagePanel
            // 
            this.ShowMessagePanel.BackColor = System.Drawing.Color.Transparent;
            this.ShowMessagePanel.BackgroundImage = Resources.tips2;
            this.ShowMessagePanel.Controls.Add(this.Messagelabel);
            this.ShowMessagePanel.Location = new System.Drawing.Point(15, 391);
            this.ShowMessagePanel.Name = "ShowMessagePanel";
            this.ShowMessagePanel.Size = new System.Drawing.Size(300, 35);
            this.ShowMessagePanel.TabIndex = 22;
            // 
            // Messagelabel
            // 
            this.Messagelabel.AutoSize = true;
            this.Messagelabel.BackColor = System.Drawing.Color.Transparent;
            this.Messagelabel.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.Messagelabel.ForeColor = System.Drawing.SystemColors.Control;
            this.Messagelabel.Location = new System.Drawing.Point(49, 11);
            this.Messagelabel.Name = "Messagelabel";
            this.Messagelabel.Size = new System.Drawing.Size(320, 24);
            this.Messagelabel.TabIndex = 0;
            this.Messagelabel.Text = "抬头信息获取成功,请前往开票软件开票";
            // 
            // Version
            // 
            this.Version.AutoSize = true;
            this.Version.BackColor = System.Drawing.Color.Transparent;
            this.Version.Font = new System.Drawing.Font("Microsoft YaHei UI", 10F);
            this.Version.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.Version.Location = new System.Drawing.Point(171, 21);
            this.Version.Name = "Version";
            this.Version.Size = new System.Drawing.Size(0, 27);
            this.Version.TabIndex = 24;
            // 
            // updata_bottom
            // 
            this.updata_bottom.BackgroundImage = Resources.bottom31;
            this.updata_bottom.InitialImage = null;
            this.updata_bottom.Location = new System.Drawing.Point(248, 425);
            this.updata_bottom.Name = "updata_bottom";
            this.updata_bottom.Size = new System.Drawing.Size(85, 67);
            this.updata_bottom.TabIndex = 25;
            this.updata_bottom.TabStop = false;
            this.updata_bottom.Click += new System.EventHandler(this.updata_bottom_Click);
            // 
            // updateLabel
            // 
            this.updateLabel.AutoSize = true;
            this.updateLabel.BackColor = System.Drawing.Color.FromArgb(224, 231, 241);
            this.updateLabel.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.updateLabel.ForeColor = System.Drawing.Color.FromArgb(72, 80, 95);
            this.updateLabel.Location = new System.Drawing.Point(255, 471);
            this.updateLabel.Name = "updateLabel";
            this.updateLabel.Size = new System.Drawing.Size(82, 24);
            this.updateLabel.TabIndex = 26;
            this.updateLabel.Text = "上传记录";
            // 
            // SettingLable
            // 
            this.SettingLable.AutoSize = true;
            this.SettingLable.BackColor = System.Drawing.Color.FromArgb(224, 231, 241);
            this.SettingLable.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SettingLable.ForeColor = System.Drawing.Color.FromArgb(72, 80, 95);
            this.SettingLable.Location = new System.Drawing.Point(179, 472);
            this.SettingLable.Name = "SettingLable";
            this.SettingLable.Size = new System.Drawing.Size(82, 24);
            this.SettingLable.TabIndex = 30;
            this.SettingLable.Text = "助手设置";
            // 
            // SettingPicture
            // 
            this.SettingPicture.Image = Resources.bottom41;
            this.SettingPicture.Location = new System.Drawing.Point(171, 425);
            this.SettingPicture.Name = "SettingPicture";
            this.SettingPicture.Size = new System.Drawing.Size(78, 67);
            this.SettingPicture.TabIndex = 29;
            this.SettingPicture.TabStop = false;
            this.SettingPicture.Click += new System.EventHandler(this.SettingPicture_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(45, 103, 195);
            this.panel1.Controls.Add(this.RefreshHeadLabel);
            this.panel1.Controls.Add(this.NetStateLabel);
            this.panel1.Controls.Add(this.OpenSoftware);
            this.panel1.ForeColor = System.Drawing.Color.Transparent;
            this.panel1.Location = new System.Drawing.Point(15, 47);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(318, 23);
            this.panel1.TabIndex = 31;
            // 
            // RefreshHeadLabel
            // 
            this.RefreshHeadLabel.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.RefreshHeadLabel.ForeColor = System.Drawing.Color.White;
            this.RefreshHeadLabel.Image = Resources.refresh1;
            this.RefreshHeadLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.RefreshHeadLabel.Location = new System.Drawing.Point(237, 1);
            this.RefreshHeadLabel.Name = "RefreshHeadLabel";
            this.RefreshHeadLabel.Size = new System.Drawing.Size(78, 23);
            this.RefreshHeadLabel.TabIndex = 2;
            this.RefreshHeadLabel.Text = "刷新抬头";
            this.RefreshHeadLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.RefreshHeadLabel.Click += new System.EventHandler(this.RefreshHeadLabel_Click);
            // 
            // NetStateLabel
            // 
            this.NetStateLabel.BackColor = System.Drawing.Color.FromArgb(45, 103, 195);
            this.NetStateLabel.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.NetStateLabel.ForeColor = System.Drawing.Color.White;
            this.NetStateLabel.Image = Resources.right1;
            this.NetStateLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.NetStateLabel.Location = new System.Drawing.Point(125, 1);
            this.NetStateLabel.Name = "NetStateLabel";
            this.NetStateLabel.Size = new System.Drawing.Size(100, 23);
            this.NetStateLabel.TabIndex = 1;
            this.NetStateLabel.Text = "网络连接正常";
            this.NetStateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // OpenSoftware
            // 
            this.OpenSoftware.BackColor = System.Drawing.Color.FromArgb(45, 103, 195);
            this.OpenSoftware.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.OpenSoftware.ForeColor = System.Drawing.Color.White;
            this.OpenSoftware.Image = Resources.right;
            this.OpenSoftware.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.OpenSoftware.Location = new System.Drawing.Point(1, 1);
            this.OpenSoftware.Name = "OpenSoftware";
            this.OpenSoftware.Size = new System.Drawing.Size(110, 23);
            this.OpenSoftware.TabIndex = 0;
            this.OpenSoftware.Text = "开票软件已启用";
            this.OpenSoftware.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FPYTTForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.BackgroundImage = Resources.bg;
            this.ClientSize = new System.Drawing.Size(347, 509);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.SettingLable);
            this.Controls.Add(this.SettingPicture);
            this.Controls.Add(this.updateLabel);
            this.Controls.Add(this.updata_bottom);
            this.Controls.Add(this.Version);
            this.Controls.Add(this.ShowMessagePanel);
            this.Controls.Add(this.CompanyPanel);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.mini);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.bottom2);
            this.Controls.Add(this.buttom1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FPYTTForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "开票助手金税盘版";
            this.Load += new System.EventHandler(this.FPYTTForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FPYTTForm_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FPYTTForm_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.buttom1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottom2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closeButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mini)).EndInit();
            this.MenuItem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.CompanyPanel.ResumeLayout(false);
            this.CompanyPanel.PerformLayout();
            this.ShowMessagePanel.ResumeLayout(false);
            this.ShowMessagePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updata_bottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SettingPicture)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
