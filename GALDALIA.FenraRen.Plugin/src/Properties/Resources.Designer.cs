// Blank placeholder images stand in for the form's missing art (Properties/Resources.resx).
namespace GALDALIA.FenraRen.Plugin.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("GALDALIA.FenraRen.Plugin.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap bg
        {
            get { return (Bitmap)ResourceManager.GetObject("bg", Culture); }
        }

        internal static Bitmap bottom11
        {
            get { return (Bitmap)ResourceManager.GetObject("bottom11", Culture); }
        }

        internal static Bitmap bottom12
        {
            get { return (Bitmap)ResourceManager.GetObject("bottom12", Culture); }
        }

        internal static Bitmap bottom21
        {
            get { return (Bitmap)ResourceManager.GetObject("bottom21", Culture); }
        }

        internal static Bitmap bottom31
        {
            get { return (Bitmap)ResourceManager.GetObject("bottom31", Culture); }
        }

        internal static Bitmap bottom41
        {
            get { return (Bitmap)ResourceManager.GetObject("bottom41", Culture); }
        }

        internal static Bitmap btn2
        {
            get { return (Bitmap)ResourceManager.GetObject("btn2", Culture); }
        }

        internal static Bitmap close
        {
            get { return (Bitmap)ResourceManager.GetObject("close", Culture); }
        }

        internal static Bitmap company_bg1
        {
            get { return (Bitmap)ResourceManager.GetObject("company_bg1", Culture); }
        }

        internal static Bitmap logo
        {
            get { return (Bitmap)ResourceManager.GetObject("logo", Culture); }
        }

        internal static Bitmap mini
        {
            get { return (Bitmap)ResourceManager.GetObject("mini", Culture); }
        }

        internal static Bitmap refresh1
        {
            get { return (Bitmap)ResourceManager.GetObject("refresh1", Culture); }
        }

        internal static Bitmap right
        {
            get { return (Bitmap)ResourceManager.GetObject("right", Culture); }
        }

        internal static Bitmap right1
        {
            get { return (Bitmap)ResourceManager.GetObject("right1", Culture); }
        }

        internal static Bitmap tips
        {
            get { return (Bitmap)ResourceManager.GetObject("tips", Culture); }
        }

        internal static Bitmap tips2
        {
            get { return (Bitmap)ResourceManager.GetObject("tips2", Culture); }
        }

    }
}
