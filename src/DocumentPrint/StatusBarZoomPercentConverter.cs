/*
 * Formats a numeric zoom value as status bar text and parses edited text back into a double.
 * Because it is a markup extension returning itself, it can be written inline in XAML without a
 * resource entry.
 */
namespace DocumentPrint
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;

    public class StatusBarZoomPercentConverter : MarkupExtension, IValueConverter
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This fallback is returned when the value is not a boxed double, such as null or a
            // boxed int. In that case the unboxing cast throws and the catch returns it.
            string str = ResourceStrings.StringTable.gUFqCGlKTp(0);
            try
            {
                str = ((double) value).ToString(ResourceStrings.StringTable.gUFqCGlKTp(12));
                return str;
            }
            catch
            {
                return str;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string s = value as string;
            double result = 0.0;
            // Parsing uses the current culture, not the culture argument. Unparseable text,
            // including null from a non-string value, yields UnsetValue, so the source is left
            // unchanged.
            if (double.TryParse(s, out result))
            {
                return result;
            }
            return DependencyProperty.UnsetValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
