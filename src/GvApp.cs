/*
 * Base WPF application that supplies cached identity strings and paths for the running program.
 * The product name comes from the AssemblyProductAttribute of the concrete application class's
 * assembly. The short name, the vendor-prefixed titles and the data folder are derived from it, so
 * overriding VendorName or NameShort in a subclass changes them. A process-wide IInterlocution is
 * built lazily from the current application's NameShort.
 */
namespace CsLib
{
    using System;
    using System.Reflection;
    using System.Windows;
    using System.IO;

    public class GvApp : System.Windows.Application, IApp
    {   //Represents a Windows Presentation Foundation(WPF) application.

        private static object s_syncRoot = new object();

        /// <summary>
        /// Returns null if the current application is not a GvApp, while Current throws
        /// InvalidCastException in that case.
        /// </summary>
        public static GvApp The { get { return Application.Current as GvApp; } }
        public static new GvApp Current { get { return (GvApp)Application.Current; } }

        private static volatile Interlocution s_TheInterlocution;
        public static IInterlocution Interlocution
        {
            get
            {
                if (null == s_TheInterlocution)
                {
                    IApp app = Application.Current as IApp;
                    // While Application.Current is not an IApp, the getter returns null and tries
                    // again on the next access.
                    if (null != app)
                    {
                        // The second null check under the lock stops two threads from both
                        // constructing an instance. The volatile field lets readers outside the
                        // lock see the stored instance.
                        lock (s_syncRoot)
                            if (null == s_TheInterlocution)
                            {
                                s_TheInterlocution = new Interlocution(app.NameShort);
                            }
                    }
                }
                return s_TheInterlocution;
            }
        }
        public virtual IInterlocution TheInterlocution { get { return Interlocution; } }

        protected string _sProductName;
        public virtual string ProductName
        {
            get
            {
                if (null == _sProductName)
                {
                    // GetType() resolves to the derived application class, so that class's
                    // assembly attribute is read rather than this library's.
                    _sProductName =
                        ((AssemblyProductAttribute)Attribute.GetCustomAttribute(GetType().Assembly,
                            typeof(AssemblyProductAttribute))).Product;
                }
                return _sProductName;
            }
        }

        public virtual string NameShort { get { return ProductName; } }
        public virtual string DialogTitlebarPrefix { get { return VendorName + " " + NameShort; } }
        public virtual string ProductIdentificationPrefix { get { return VendorName + " " + NameShort; } }

        private string _sExecutablePath;
        public string ExecutablePath
        {
            get
            {
                if (string.IsNullOrEmpty(_sExecutablePath))
                {
                    Assembly assembly = Application.Current.GetType().Assembly;
                    _sExecutablePath = assembly.Location;
                }
                return _sExecutablePath;
            }
        }

        public virtual string VendorName { get { return "GV"; } }

        //  local application data folder ("C:\ProgramData\Vendor\AppName", constant during runtime):
        protected string _sThisApplicationDataFolder;
        public virtual string ThisApplicationDataFolder
        {
            get
            {
                if (string.IsNullOrEmpty(_sThisApplicationDataFolder))
                {
                    var sVendorProduct = Path.Combine(VendorName, ProductName);
                    // With VendorName "GV" and product "X", the result is
                    // CommonApplicationData\GV\X. The folder is only named here, not created.
                    _sThisApplicationDataFolder =
                        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), sVendorProduct);
                }
                return _sThisApplicationDataFolder;
            }
        }
    }
}
