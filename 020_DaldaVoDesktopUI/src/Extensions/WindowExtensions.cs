/*
 * Removes a WPF window's minimize and maximize buttons by clearing their bits in the native window
 * style through user32.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using Window = System.Windows.Window;
using WindowInteropHelper = System.Windows.Interop.WindowInteropHelper;

namespace DaldaVo.DesktopUI.Extensions;
internal static class WindowExtensions
{
    [DllImport("user32.dll")]
    private static extern int GetWindowLong(IntPtr hwnd, int index);

    [DllImport("user32.dll")]
    private static extern int SetWindowLong(IntPtr hwnd, int index, int value);

    private const int GWL_STYLE = -16;
    private const int WS_MAXIMIZEBOX = 65536;
    private const int WS_MINIMIZEBOX = 131072;


    internal static void HideMinimizeAndMaximizeButtons(this Window window)
    {
        // The handle is zero until the native window exists, so call this after the window has
        // been created.
        var windowHandle = new WindowInteropHelper(window).Handle;
        var nCurStyle = GetWindowLong(windowHandle, GWL_STYLE);
        // Clears only the two button bits and keeps the rest of the current style.
        SetWindowLong(windowHandle, GWL_STYLE, nCurStyle & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX);
    }
}
