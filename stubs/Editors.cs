// Plain stand-in for the DevExpress WPF suite (not served by any registry here): it holds only
// the members DocumentPrint uses, built on plain WPF. This file: the "editors" XAML namespace.
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors")]
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors.Validation")]

namespace DevExpress.Xpf.Editors
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using DevExpress.Xpf.Editors.Validation;

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public class EditValueChangedEventArgs : EventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }
        public object NewValue { get; }
    }

    /// <summary>
    /// A TextBox that raises EditValueChanged on every text change and Validate when it loses
    /// keyboard focus; an invalid value gets a red border and its ErrorContent as tool tip.
    /// </summary>
    public class TextEdit : TextBox
    {
        private string lastText = string.Empty;
        private bool showsError;

        public event EditValueChangedEventHandler EditValueChanged;
        public event ValidationEventHandler Validate;

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            string oldText = lastText;
            lastText = Text;
            EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(oldText, Text));
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            ValidationEventArgs args = new ValidationEventArgs(Text);
            Validate?.Invoke(this, args);
            if (!args.IsValid)
            {
                ToolTip = args.ErrorContent;
                BorderBrush = Brushes.Red;
            }
            else if (showsError)
            {
                ClearValue(ToolTipProperty);
                ClearValue(BorderBrushProperty);
            }
            showsError = !args.IsValid;
        }
    }

    /// <summary>
    /// A TextEdit whose text shows Value: setting Value rewrites the text (and so raises
    /// EditValueChanged), and typing a number sets Value before EditValueChanged is raised.
    /// </summary>
    public class SpinEdit : TextEdit
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(decimal), typeof(SpinEdit), new PropertyMetadata(0m, OnValueChanged));

        private bool parsing;

        public SpinEdit()
        {
            Text = "0";
        }

        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            decimal value;
            if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
            {
                parsing = true;
                Value = value;
                parsing = false;
            }
            base.OnTextChanged(e);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SpinEdit edit = (SpinEdit)d;
            if (!edit.parsing)
            {
                edit.Text = edit.Value.ToString(CultureInfo.CurrentCulture);
            }
        }
    }

    /// <summary>
    /// Marker for BarEditItem.EditSettings; the bar shows a Slider for it.
    /// </summary>
    public class TrackBarEditSettings
    {
    }
}

namespace DevExpress.Xpf.Editors.Validation
{
    using System;

    public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);

    public class ValidationEventArgs : EventArgs
    {
        public ValidationEventArgs(object value)
        {
            Value = value;
            IsValid = true;
        }

        public object Value { get; }
        public bool IsValid { get; set; }
        public object ErrorContent { get; set; }
    }
}
