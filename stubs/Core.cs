// Plain stand-in for the DevExpress WPF suite (not served by any registry here): it holds only
// the members DocumentPrint uses, built on plain WPF. This file: the "core" XAML namespace.
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/core", "DevExpress.Xpf.Core")]

namespace DevExpress.Xpf.Core
{
    using System.Windows.Controls;

    public static class ThemeManager
    {
        // Only stored; plain WPF has no themes to switch.
        public static string ApplicationThemeName { get; set; }
    }

    public class TransferControl : ContentControl
    {
    }
}
