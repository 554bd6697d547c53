using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace PrintWayBill
{
    /// <summary>
    /// Keeps a window's width-to-height ratio while it is resized, by correcting the rectangle of
    /// every WM_SIZING message in the window's HwndSource hook.
    /// </summary>
    public class WindowAspectRatio
    {
        private const int WM_SIZING = 0x214;
        private const int WMSZ_TOP = 3;
        private const int WMSZ_TOPLEFT = 4;
        private const int WMSZ_TOPRIGHT = 5;
        private const int WMSZ_BOTTOM = 6;

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        private double ratio;

        private WindowAspectRatio(Window window)
        {
            ratio = window.Width / window.Height;
            HwndSource.FromHwnd(new WindowInteropHelper(window).Handle).AddHook(DragHook);
        }

        /// <summary>
        /// The window must have its handle (SourceInitialized or later). The ratio it has now, 600
        /// by 400 for MainWindow, is kept from then on.
        /// </summary>
        public static void Register(Window window)
        {
            new WindowAspectRatio(window);
        }

        private IntPtr DragHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg != WM_SIZING)
                return IntPtr.Zero;

            RECT rect = (RECT)Marshal.PtrToStructure(lParam, typeof(RECT));
            int edge = wParam.ToInt32();
            // Dragging the top or bottom edge sets the height and the width follows it; a side or
            // a corner sets the width and the height follows, moving the edge that is not dragged.
            if (edge == WMSZ_TOP || edge == WMSZ_BOTTOM)
                rect.Right = rect.Left + (int)Math.Round((rect.Bottom - rect.Top) * ratio);
            else if (edge == WMSZ_TOPLEFT || edge == WMSZ_TOPRIGHT)
                rect.Top = rect.Bottom - (int)Math.Round((rect.Right - rect.Left) / ratio);
            else
                rect.Bottom = rect.Top + (int)Math.Round((rect.Right - rect.Left) / ratio);
            Marshal.StructureToPtr(rect, lParam, false);

            handled = true;
            return new IntPtr(1);
        }
    }
}
