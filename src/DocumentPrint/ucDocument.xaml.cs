using App.DocumentFields;

namespace DocumentPrint
{
    using DocumentPrint.WordStorage;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using System.Xml.Linq;

    /// <summary>
    /// 문서작성 화면: one filling-in of a template, a value per field.
    /// </summary>
    public partial class ucDocument : UserControl
    {
        /// <summary>
        /// Bubbles like ucFUW's; MainWindow redraws the preview on it.
        /// </summary>
        public static readonly RoutedEvent DataChangedEvent = EventManager.RegisterRoutedEvent("DataChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ucDocument));

        public event RoutedEventHandler DataChanged
        {
            add { AddHandler(DataChangedEvent, value); }
            remove { RemoveHandler(DataChangedEvent, value); }
        }

        private void OnDataChanged(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs();
            args.RoutedEvent = ucDocument.DataChangedEvent;
            this.RaiseEvent(args);
        }

        private List<DocumentFieldRecord> FieldList = new List<DocumentFieldRecord>();
        private Dictionary<int, string> ValueList = new Dictionary<int, string>(); // FieldID → 값
        private Dictionary<int, Control> EditorList = new Dictionary<int, Control>(); // FieldID → 입력란

        public ucDocument()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 서식필드 읽기: an input for each field that is not EditHidden, starting at its default
        /// value; a field linked to a FUW offers that FUW's words.
        /// </summary>
        public void DoGetDocumentField(int iDocumentID)
        {
            FieldList = ucField.LoadFields(iDocumentID);

            foreach (DocumentFieldRecord field in FieldList)
            {
                ValueList[field.FieldID] = field.DefaultValue;

                if (field.EditHidden)
                {
                    continue;
                }

                Control editor;
                if (field.FUWID > 0)
                {
                    ComboBox cboWord = new ComboBox();
                    cboWord.IsEditable = true;

                    WordRecord objWord = new WordRecord();
                    objWord.LoadAfterId(field.FUWID);
                    while (objWord.ReadNext())
                    {
                        cboWord.Items.Add(App.DoReplaceDate(objWord.WordText));
                    }
                    objWord.CloseReader();

                    cboWord.Text = field.DefaultValue;
                    editor = cboWord;
                }
                else
                {
                    editor = new TextBox() { Text = field.DefaultValue };
                }

                int iFieldID = field.FieldID;
                // A ComboBox raises this from its own text box, so OriginalSource holds the text
                // in both cases.
                editor.AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler((sender, e) =>
                {
                    ValueList[iFieldID] = ((TextBox)e.OriginalSource).Text;
                    OnDataChanged(null, null);
                }));

                TextBlock label = new TextBlock() { Text = field.FieldName, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 0, 8, 4) };
                editor.Margin = new Thickness(0, 0, 0, 4);

                grdFields.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                Grid.SetRow(label, grdFields.RowDefinitions.Count - 1);
                Grid.SetRow(editor, grdFields.RowDefinitions.Count - 1);
                Grid.SetColumn(editor, 1);
                grdFields.Children.Add(label);
                grdFields.Children.Add(editor);

                EditorList[iFieldID] = editor;
            }
        }

        /// <summary>
        /// Sets every field with that name, shown or hidden. The value is kept at once, so it is
        /// there for drawing even before the inputs are laid out.
        /// </summary>
        public void DoSetData(string name, string value)
        {
            foreach (DocumentFieldRecord field in FieldList)
            {
                if (field.FieldName != name)
                {
                    continue;
                }

                ValueList[field.FieldID] = value;

                Control editor;
                if (EditorList.TryGetValue(field.FieldID, out editor))
                {
                    if (editor is ComboBox)
                    {
                        ((ComboBox)editor).Text = value;
                    }
                    else
                    {
                        ((TextBox)editor).Text = value;
                    }
                }
            }
        }

        /// <summary>
        /// A field whose BondFieldID names another field of the template prints that field's
        /// value.
        /// </summary>
        private string GetValue(DocumentFieldRecord field)
        {
            string value;
            if (ValueList.TryGetValue(field.BondFieldID, out value))
            {
                return value;
            }
            return ValueList[field.FieldID];
        }

        /// <summary>
        /// Draws each field's value at its place shifted by the offsets in mm. The preview also
        /// outlines each field's box; printing (bPrint) draws the values alone.
        /// </summary>
        public DrawingVisual DoDrawField(double offsetX, double offsetY, bool bPrint)
        {
            DrawingVisual visual = new DrawingVisual();

            using (DrawingContext dc = visual.RenderOpen())
            {
                foreach (DocumentFieldRecord field in FieldList)
                {
                    if (!bPrint)
                    {
                        dc.DrawRectangle(null, new Pen(Brushes.LightGray, 1), FieldRect(field, offsetX, offsetY));
                    }
                    DrawFieldText(dc, field, GetValue(field), offsetX, offsetY);
                }
            }

            return visual;
        }

        /// <summary>
        /// The field's box in pixels; positions and sizes are in mm.
        /// </summary>
        internal static Rect FieldRect(DocumentFieldRecord field, double offsetX, double offsetY)
        {
            return new Rect((field.Left + offsetX) / App.MMperPixel, (field.Top + offsetY) / App.MMperPixel, field.Width / App.MMperPixel, field.Height / App.MMperPixel);
        }

        /// <summary>
        /// Draws text in the field's font, size in points, bold, italic and colour, one character
        /// at a time from the field's top left. WordWrap starts a new row where the next
        /// character would pass the field's width; RowSpacing adds mm between rows and
        /// WordSpacing adds mm after each space.
        /// </summary>
        internal static void DrawFieldText(DrawingContext dc, DocumentFieldRecord field, string text, double offsetX, double offsetY)
        {
            if (text.Length == 0 || field.FontSize <= 0)
            {
                return;
            }

            Brush brush = Brushes.Black;
            if (field.ForeColor.Length > 0)
            {
                brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(field.ForeColor));
            }

            Typeface typeface = new Typeface(new FontFamily(field.FontName), field.FontItalic ? FontStyles.Italic : FontStyles.Normal, field.FontBold ? FontWeights.Bold : FontWeights.Normal, FontStretches.Normal);
            double emSize = field.FontSize * 96 / 72;

            Rect rect = FieldRect(field, offsetX, offsetY);
            double rowHeight = new FormattedText(" ", CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, emSize, brush).Height + field.RowSpacing / App.MMperPixel;
            double x = 0;
            double y = 0;

            foreach (char c in text)
            {
                if (c == '\r')
                {
                    continue;
                }
                if (c == '\n')
                {
                    x = 0;
                    y += rowHeight;
                    continue;
                }

                FormattedText ft = new FormattedText(c.ToString(), CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, emSize, brush);

                if (field.WordWrap && x > 0 && x + ft.WidthIncludingTrailingWhitespace > rect.Width)
                {
                    x = 0;
                    y += rowHeight;
                }

                dc.DrawText(ft, new Point(rect.Left + x, rect.Top + y));
                x += ft.WidthIncludingTrailingWhitespace;
                if (c == ' ')
                {
                    x += field.WordSpacing / App.MMperPixel;
                }
            }
        }

        /// <summary>
        /// 데이터 내보내기: root/m_Template/doc_name holds the template name, which
        /// MainWindow's import matches, and a root/t_Template_Info per field its name and value.
        /// </summary>
        public void DoExportData(string templateName)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

            dlg.Title = "내보낼 파일을 지정하세요.";
            dlg.DefaultExt = ".xml";
            dlg.Filter = @"XML (*.xml)|*.xml|모든 파일(*.*)|*.*";
            dlg.AddExtension = true;
            dlg.OverwritePrompt = true;
            dlg.FileName = templateName;

            if ((bool)!dlg.ShowDialog())
            {
                return;
            }

            XElement root = new XElement("root", new XElement("m_Template", new XElement("doc_name", templateName)));

            foreach (DocumentFieldRecord field in FieldList)
            {
                root.Add(new XElement("t_Template_Info", new XElement("field_name", field.FieldName), new XElement("field_value", ValueList[field.FieldID])));
            }

            try
            {
                new XDocument(root).Save(dlg.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("데이터를 내보낼 수 없습니다.\n" + ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// 데이터 가져오기: sets each field named in a file written by DoExportData.
        /// </summary>
        public void DoImportData(string fileName)
        {
            foreach (XElement node in XDocument.Load(fileName).Root.Elements("t_Template_Info"))
            {
                DoSetData((string)node.Element("field_name"), (string)node.Element("field_value") ?? "");
            }
        }
    }
}
