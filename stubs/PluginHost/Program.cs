// Stand-in for the plug-in host program, and the start: it creates the host services, finds the
// [PluginExport] form in the plug-in assembly, sets its Host, registers the form's window with the
// user32 stand-in so WM_COPYDATA reaches its WndProc, and runs it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GALDALIA.Plugin.Core;

namespace GALDALIA.PluginHost
{
    public static class Program
    {
        public delegate int CopyDataCallback(IntPtr dwData, uint cbData, IntPtr lpData);

        [DllImport("user32.dll")]
        private static extern int RegisterWindow(string title, CopyDataCallback callback);

        [DllImport("libc")]
        private static extern void _exit(int status);

        private static CopyDataCallback keepAlive;

        [STAThread]
        public static void Main()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            var host = new PluginHostServices(Path.Combine(baseDir, "HostSettings.json"),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GALDALIA", "UserConfigs"),
                Path.Combine(baseDir, "Configs"), Path.Combine(baseDir, "Logs", "PluginHost.log"));
            Form form = LoadPluginForm(Assembly.LoadFrom(Path.Combine(baseDir, "GALDALIA.FenraRen.Plugin.dll")), host);
            Application.ThreadException += (s, e) => host.SysLog.Error(e.Exception.ToString());
            Application.Run(form);
            // The user32 stand-in's listener thread, attached to Mono once a WM_COPYDATA reply has
            // come in, keeps Mono's own shutdown (and Environment.Exit) waiting: end the process here.
            _exit(0);
        }

        /// <summary>Creates the assembly's [PluginExport] form with its Host set and its window registered.</summary>
        public static Form LoadPluginForm(Assembly plugin, IPluginHost host)
        {
            Type type = plugin.GetTypes().First(t => t.GetCustomAttribute<PluginExportAttribute>() != null && typeof(IPluginForm<Form>).IsAssignableFrom(t));
            var pluginForm = (IPluginForm<Form>)Activator.CreateInstance(type);
            pluginForm.Host = host;
            Form form = pluginForm.PluginForm;
            form.HandleCreated += (s, e) => Register(form, host.SysLog);
            return form;
        }

        /// <summary>Each WM_COPYDATA for the form's title is handed to its WndProc on the UI thread.</summary>
        private static void Register(Form form, ILogging log)
        {
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            keepAlive = (dwData, cbData, lpData) =>
            {
                IntPtr cds = Marshal.AllocHGlobal(3 * IntPtr.Size);
                try
                {
                    Marshal.WriteIntPtr(cds, 0, dwData);
                    Marshal.WriteInt32(cds, IntPtr.Size, (int)cbData);
                    Marshal.WriteIntPtr(cds, 2 * IntPtr.Size, lpData);
                    form.Invoke(new Action(() => wndProc.Invoke(form, new object[] { Message.Create(form.Handle, 0x004A, IntPtr.Zero, cds) })));
                }
                catch (Exception ex)
                {
                    log.Error("WM_COPYDATA handling failed: " + ex);
                }
                finally
                {
                    Marshal.FreeHGlobal(cds);
                }
                return 1;
            };
            if (RegisterWindow(form.Text, keepAlive) == 0)
                log.Error("could not register the window " + form.Text);
        }
    }
}
