/*
 * The sounds of GvMessageBox, embedded in the assembly from Resources/*.wav. The .wav files are
 * silent placeholders.
 */
using System.IO;

namespace CsLib.Properties
{
    /// <summary>
    /// Each property calls GetManifestResourceStream again, so every read of a property gets its
    /// own stream.
    /// </summary>
    internal static class Resources
    {
        internal static UnmanagedMemoryStream Warning { get { return Sound("Warning"); } }
        internal static UnmanagedMemoryStream Information { get { return Sound("Information"); } }
        internal static UnmanagedMemoryStream Incorrect { get { return Sound("Incorrect"); } }
        internal static UnmanagedMemoryStream Error { get { return Sound("Error"); } }
        internal static UnmanagedMemoryStream Question { get { return Sound("Question"); } }
        internal static UnmanagedMemoryStream SecurityIssue { get { return Sound("SecurityIssue"); } }
        internal static UnmanagedMemoryStream Stop { get { return Sound("Stop"); } }

        private static UnmanagedMemoryStream Sound(string name)
        {
            // The resource name is built as "CsLib.Resources." plus the name plus ".wav", so a
            // sound stored under any other name comes back as null, which the cast passes through.
            return (UnmanagedMemoryStream)typeof(Resources).Assembly.GetManifestResourceStream("CsLib.Resources." + name + ".wav");
        }
    }
}
