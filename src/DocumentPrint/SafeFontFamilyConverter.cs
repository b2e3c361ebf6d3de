/*
 * Converts bound values for font family properties and substitutes a default FontFamily for null.
 * Convert sends every value through ConvertValue. ConvertValue returns the value unchanged when it
 * already fits the target type. Otherwise it delegates to a FontFamilyConverter that all instances
 * share.
 */
namespace DocumentPrint
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Media;

    public class SafeFontFamilyConverter : IValueConverter
    {
        /// <summary>
        /// Both fields are created once in the static constructor and shared by every instance.
        /// </summary>
        private static TypeConverter fontFamilyConverter;
        private static FontFamily defaultFamily;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // For example, a null source bound to a FontFamily target yields the parameterless
            // FontFamily. That value passes straight through ConvertValue because its type
            // matches.
            if (value == null)
            {
                return ConvertValue(defaultFamily, targetType);
            }
            return ConvertValue(value, targetType);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion is one-way only, so any binding that pushes a value back to the source
            // gets this exception.
            throw new NotSupportedException();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object ConvertValue(object value, Type targetType)
        {
            // This passes the value through when the target type accepts it, being its type or a
            // base of it; anything else goes to FontFamilyConverter, which throws when it has no
            // conversion.
            if (targetType.IsAssignableFrom(value.GetType()))
            {
                return value;
            }
            return fontFamilyConverter.ConvertTo(value, targetType);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static SafeFontFamilyConverter()
        {
            defaultFamily = new FontFamily();
            fontFamilyConverter = new FontFamilyConverter();
        }
    }
}
