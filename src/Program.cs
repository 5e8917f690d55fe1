using System;
using System.Runtime.InteropServices;

namespace oskstart
{
    internal partial class Program
    {
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("37c994e7-432b-4834-a2f7-dce1f13b834b")]
        private interface ITipInvocation
        {
            void Toggle(IntPtr hwnd);
        }

        [ComImport]
        [Guid("4ce576fa-83dc-4F88-951c-9d0782b4e376")]
        private class UIHostNoLaunch
        {
        }

        private const string WindowClass = "IPTip_Main_Window";

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindowEx(IntPtr parent, IntPtr after, string className, string title = null);

        [DllImport("user32.dll")]
        private static extern uint GetWindowLong(IntPtr wnd, int index);

        [DllImport("user32.dll")]
        private static extern IntPtr GetDesktopWindow();

        private const string WindowParentClass1709 = "ApplicationFrameWindow";
        private const string WindowClass1709 = "Windows.UI.Core.CoreWindow";
        private const string WindowCaption1709 = "Microsoft Text Input Application";
        private static bool GetIsOpen1709()
        {
            // The keyboard's CoreWindow found at top level, outside any frame, counts as closed.
            IntPtr windowHandle = FindWindowEx(IntPtr.Zero, IntPtr.Zero, WindowClass1709, WindowCaption1709);
            if (windowHandle != IntPtr.Zero)
                return false;

            IntPtr searchHandle = IntPtr.Zero;
            // Walk every top-level ApplicationFrameWindow in turn, passing the previous match as
            // the start point. The keyboard counts as open once one of them has the keyboard's CoreWindow
            // child. It counts as closed when the frames run out.
            do
            {
                searchHandle = FindWindowEx(IntPtr.Zero, searchHandle, WindowParentClass1709);
                if (searchHandle == IntPtr.Zero)
                    return false;

                windowHandle = FindWindowEx(searchHandle, IntPtr.Zero, WindowClass1709, WindowCaption1709);
            }
            while (windowHandle == IntPtr.Zero);

            return true;
        }

        static void Main(string[] args)
        {
            var instance = new UIHostNoLaunch();
            var interop = (ITipInvocation)instance;

            // Toggle only when the check reports closed, since toggling an open keyboard would
            // hide it.
            if (!GetIsOpen1709())
            {
                interop.Toggle(GetDesktopWindow());
            }

            // Release the COM object right away rather than waiting for finalization.
            Marshal.ReleaseComObject(instance);
        }
    }
}
