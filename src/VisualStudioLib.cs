/*
 * Runs the Edit.ClearOutputWindow command on a running Visual Studio instance through DTE
 * automation, and does nothing unless a debugger is attached.
 */
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace CsLib
{
	public class VisualStudioLib
	{
		// NOTE:  The following only works if Visual Studio is running in a debugger.

		public static void VstClearOutputWindow()
		{
			if (Debugger.IsAttached == false)
            {
                // Abandon operation...
                return;
            }

            Thread.Sleep(1000);     // Avoids the exception within VisualStudio code, "Error HRESULT E_FAIL has been returned from a call to a COM component."...
            // Throws a COMException when no instance is registered under this ProgID.
            EnvDTE.DTE aVisualStudio = (EnvDTE.DTE)System.Runtime.InteropServices.Marshal.GetActiveObject("VisualStudio.DTE.10.0");
            aVisualStudio.ExecuteCommand("Edit.ClearOutputWindow", "");
            // Releases the wrapper at once, so the IDE's COM object is not held until garbage
            // collection.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(aVisualStudio);
		}
	}
}
