/*
 * A separate contract that exposes only the application's version, as a string.
 */
namespace CsLib
{
    public interface IAppVersion
    {
        string Version { get; }
    }
}
