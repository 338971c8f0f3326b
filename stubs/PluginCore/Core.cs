// Stand-in for the plug-in host framework (GALDALIA.Plugin.Core): the attribute and the service
// interfaces the plug-in calls. stubs/PluginHost implements the services and is the start.
using System;
using System.Data;
using GALDALIA.Plugin.Entity.ConfigModel;
using GALDALIA.Plugin.Entity.NetworkChannel;

namespace GALDALIA.Plugin.Core
{
    public enum FormSort { FIRST_FORM, SECOND_FORM }

    public enum RunState { OPEN, CLOSE }

    /// <summary>Marks the form the host loads from a plug-in assembly.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginExportAttribute : Attribute
    {
        public string Name { get; set; }
        public FormSort Sort { get; set; }
        public RunState State { get; set; }
    }

    public interface IPluginForm<T>
    {
        IPluginHost Host { get; set; }
        T PluginForm { get; }
    }

    public interface IPluginHost
    {
        IUserConfigsManagerPlugin UserConfigsManager { get; }
        IConfigsManagerPlugin SysConfigsManager { get; }
        ILogging SysLog { get; }
        ILogging Logger { get; }
        IInitializerPlugin Init { get; }
        IHttpConfig HttpConfig { get; }
        IInvoiceDataPlugin invoice { get; }
        IHttpClient OHttpClient { get; }
        IDbOperator DbOperator { get; }
        ISocketSwitchUtil SocketSwitch { get; }
    }

    public interface ILogging
    {
        void Info(string message);
        void Error(string message);
    }

    /// <summary>Per-user JSON config files of a plug-in; each file holds entries by key.</summary>
    public interface IUserConfigsManagerPlugin
    {
        T ReadPluginConfig<T>(string pluginName, string fileName, string key) where T : class;
        void CreatePluginConfig(string pluginName, string fileName, object model, string key);
        T ReadConfigValueByPath<T>(string pluginName, string fileName, string jsonPath, string key);
        void ReplaceByPath(string pluginName, string fileName, string jsonPath, object value, string key);
    }

    /// <summary>Per-host JSON config files of a plug-in; each file holds one object.</summary>
    public interface IConfigsManagerPlugin
    {
        T ReadPluginConfig<T>(string pluginName, string fileName) where T : class;
        void CreatePluginConfig(string pluginName, string fileName, object model);
    }

    public interface IInitializerPlugin
    {
        SysConfigModel Init(string configPath);
        void ListenServerConfigPush(string machineCode, string taxCode, string version);
    }

    public interface IHttpConfig
    {
        void LoadHttpChannelConfig(HttpConfig config);
    }

    public interface IHttpClient
    {
        object Post(HttpPostParams postParams);
    }

    public interface IInvoiceDataPlugin
    {
        string GetStringData(string type, string startDate, string endDate);
        void GetListInvoice(string type, string oftenTime, string isRead);
    }

    public interface IDbOperator
    {
        void CreateDatabase(string path);
        void ConnectDatabase(string path);
        int RunSql(string sql);
        DataSet GetDataset(string sql);
    }

    public interface ISocketSwitchUtil
    {
        void CreateSocketConnection(SocketParams socketParams, Action<byte[]> arriveCallback, Action<string, Exception> errorCallback);
        void SendSocketMessage(byte[] data);
        void CloseSocket();
    }
}
