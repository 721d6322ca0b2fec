/*
 * Extends the Desktop Window Manager's glass frame into a window's client area; a Thickness of -1
 * covers the whole window. Does nothing while desktop composition is off. Windows only.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace CsLib
{
    public static class GlassHelper
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct MARGINS
        {
            public int cxLeftWidth;
            public int cxRightWidth;
            public int cyTopHeight;
            public int cyBottomHeight;
        }

        [DllImport("dwmapi.dll", PreserveSig = false)]
        private static extern bool DwmIsCompositionEnabled();

        [DllImport("dwmapi.dll", PreserveSig = false)]
        private static extern void DwmExtendFrameIntoClientArea(IntPtr hwnd, ref MARGINS margins);

        public static void ExtendGlassFrame(Window window, Thickness margin)
        {
            if (!DwmIsCompositionEnabled())
            {
                return;
            }

            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            // The glass shows only where both WPF and the window's Win32 surface are transparent.
            window.Background = Brushes.Transparent;
            HwndSource.FromHwnd(hwnd).CompositionTarget.BackgroundColor = Colors.Transparent;

            MARGINS margins = new MARGINS
            {
                cxLeftWidth = (int)margin.Left,
                cxRightWidth = (int)margin.Right,
                cyTopHeight = (int)margin.Top,
                cyBottomHeight = (int)margin.Bottom
            };
            DwmExtendFrameIntoClientArea(hwnd, ref margins);
        }
    }
}
