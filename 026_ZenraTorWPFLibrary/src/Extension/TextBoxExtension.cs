/*
 * Offers several ways to take keyboard focus off a TextBox: clearing it, handing it to the window,
 * handing it to the nearest focusable ancestor, or moving it to the next element in tab order.
 * Each method reports success by checking the box's IsFocused afterwards. On an exception, each
 * writes it to the console and returns false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZenraTor.WPF.Library.Extension;

public static class TextBoxExtension
{
    public static bool ClearAllFocus(this TextBox textBox)
    {
        try {
            // Clear focused element using FocusManager
            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
            // WPF keeps logical focus within a focus scope separate from keyboard focus, so each
            // is cleared.
            Keyboard.ClearFocus();

            // Check if focus was cleared
            if (!textBox.IsFocused) {
                return true;
            }

            Console.WriteLine("Failed to clear focus");
            return false;
        } catch (Exception e) {
            Console.WriteLine(e);
            return false;
        }
    }
    
    public static bool ClearAllFocusAnTryFocusWindow(this TextBox textBox)
    {
        try {
            // Clear focused element using FocusManager
            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
            var window = Window.GetWindow(textBox);
            if (window != null) {
                // Focusing the window takes keyboard focus off the box; without a host window,
                // keyboard focus is simply cleared.
                window.Focus();
            }
            else {
                Keyboard.ClearFocus();
            }
            
            // Check if focus was cleared
            if (!textBox.IsFocused) {
                return true;
            }

            Console.WriteLine("Failed to clear focus");
            return false;
        } catch (Exception e) {
            Console.WriteLine(e);
            return false;
        }
    }

    public static bool RemoveFocusUp(this TextBox textBox) {
        try {
            var parent = textBox.Parent as FrameworkElement;
            // Climbs logical parents until one is focusable. A parent that is not a
            // FrameworkElement ends the climb with null, which clears the scope's focused element
            // and returns false.
            while (parent != null && parent is {Focusable: false}) {
                parent = parent.Parent as FrameworkElement;
            }

            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), parent);

            // Check if focus moved to the parent
            if (parent != null && parent.IsFocused)
            {
                return true;
            }

            return false;
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            return false;
        }
    }
    
    public static bool MoveFocusToNext(this TextBox textBox)
    {
        try
        {
            var traversalRequest = new TraversalRequest(FocusNavigationDirection.Next);
            textBox.MoveFocus(traversalRequest);

            // Success means only that the box lost focus, not that another element gained it.
            if (!textBox.IsFocused)
            {
                return true;
            }

            return false;
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            return false;
        }
    }
}
