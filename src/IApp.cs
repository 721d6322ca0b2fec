/*
 * Describes an application: its product and short names, vendor, dialog title and identification
 * prefixes, executable path, data folder, and the IInterlocution through which it talks to the
 * user.
 */
namespace CsLib
{
    public interface IApp
    {
        IInterlocution TheInterlocution { get; }
        string ProductName { get; }
        string NameShort { get; }
        string DialogTitlebarPrefix { get; }
        string ProductIdentificationPrefix { get; }
        string ExecutablePath { get; }
        string VendorName { get; }
        string ThisApplicationDataFolder { get; }
    }
}
