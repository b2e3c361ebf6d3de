using App.DocumentFields;

namespace DocumentPrint
{
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using FuwData;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// 서식필드 화면: the fields of one template, placed on it in mm.
    /// </summary>
    public partial class ucField : UserControl
    {
        public static RoutedCommand DeleteCmd = new RoutedCommand(); // 삭제

        /// <summary>
        /// Bubbles like ucFUW's, so MainWindow can mark unsaved changes and redraw the preview.
        /// </summary>
        public static readonly RoutedEvent DataChangedEvent = EventManager.RegisterRoutedEvent("DataChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ucField));

        public event RoutedEventHandler DataChanged
        {
            add { AddHandler(DataChangedEvent, value); }
            remove { RemoveHandler(DataChangedEvent, value); }
        }

        /// <summary>
        /// Raised when another field is focused, so the preview can show it.
        /// </summary>
        public static readonly RoutedEvent FocusedRowChangedEvent = EventManager.RegisterRoutedEvent("FocusedRowChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ucField));

        public event RoutedEventHandler FocusedRowChanged
        {
            add { AddHandler(FocusedRowChangedEvent, value); }
            remove { RemoveHandler(FocusedRowChangedEvent, value); }
        }

        private void RaiseRoutedEvent(RoutedEvent routedEvent)
        {
            RoutedEventArgs args = new RoutedEventArgs();
            args.RoutedEvent = routedEvent;
            this.RaiseEvent(args);
        }

        private BindingList<DocumentFieldRecord> FieldList = new BindingList<DocumentFieldRecord>();

        /// <summary>
        /// Set while the editors are filled from the focused field, so that filling them is not
        /// taken for an edit.
        /// </summary>
        private bool m_Loading;

        public ucField()
        {
            this.InitializeComponent();

            gridField.ItemsSource = FieldList;
            cboForeColor.ItemsSource = typeof(Colors).GetProperties().Select(p => p.Name).ToList();
        }

        /// <summary>
        /// Reads a template's fields in Top order, each row into a record of its own.
        /// </summary>
        internal static List<DocumentFieldRecord> LoadFields(int iDocumentID)
        {
            List<DocumentFieldRecord> fields = new List<DocumentFieldRecord>();

            DocumentFieldRecord objReader = new DocumentFieldRecord();
            objReader.OpenReaderByDocumentId(iDocumentID);
            while (objReader.LoadFromReader())
            {
                DocumentFieldRecord field = new DocumentFieldRecord();
                field.OpenReader(objReader.FieldID);
                field.LoadFromReader();
                field.CloseReader();
                fields.Add(field);
            }
            objReader.CloseReader();

            return fields;
        }

        private void CanExecute_DeleteCmd(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = tvField.FocusedRowHandle >= 0;
        }

        /// <summary>
        /// A new field takes an id above every stored one and every one in the list, so ids stay
        /// unique across templates and BondFieldID can point at it before it is saved.
        /// </summary>
        private void cmdAdd_Click(object sender, RoutedEventArgs e)
        {
            int iFieldID = new DocumentFieldRecord().GetMaxFieldId();
            foreach (DocumentFieldRecord item in FieldList)
            {
                iFieldID = Math.Max(iFieldID, item.FieldID);
            }
            iFieldID++;

            DocumentFieldRecord field = new DocumentFieldRecord();
            field.FieldID = iFieldID;
            field.FieldName = "필드" + iFieldID;
            field.Width = 40;
            field.Height = 6;
            field.FontSize = 10;

            FieldList.Add(field);
            gridField.RefreshData();
            tvField.FocusedRowHandle = FieldList.Count - 1;
            RaiseRoutedEvent(DataChangedEvent);
        }

        private void cmdDelete_Click(object sender, RoutedEventArgs e)
        {
            int intRow = tvField.FocusedRowHandle;
            if (intRow >= 0)
            {
                if (MessageBox.Show("필드를 삭제하시겠습니까?", App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    FieldList.RemoveAt(intRow);
                    gridField.RefreshData();
                    RaiseRoutedEvent(DataChangedEvent);
                }
            }
        }

        /// <summary>
        /// Fills the editors from the newly focused field.
        /// </summary>
        private void tvField_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            int intRow = tvField.FocusedRowHandle;
            if (intRow >= 0 && intRow < FieldList.Count)
            {
                DocumentFieldRecord field = FieldList[intRow];

                m_Loading = true;
                txtFieldName.Text = field.FieldName;
                txtDefaultValue.Text = field.DefaultValue;
                sptLeft.Value = (decimal)field.Left;
                sptTop.Value = (decimal)field.Top;
                sptWidth.Value = (decimal)field.Width;
                sptHeight.Value = (decimal)field.Height;
                cboFontName.Text = field.FontName;
                sptFontSize.Value = (decimal)field.FontSize;
                cboForeColor.SelectedItem = field.ForeColor;
                chkFontBold.IsChecked = field.FontBold;
                chkFontItalic.IsChecked = field.FontItalic;
                sptRowSpacing.Value = (decimal)field.RowSpacing;
                sptWordSpacing.Value = (decimal)field.WordSpacing;
                chkWordWrap.IsChecked = field.WordWrap;
                chkEditHidden.IsChecked = field.EditHidden;
                cboFUW.SelectedValue = field.FUWID;
                // Any other field of the template can be linked, or none (0).
                cboBondField.ItemsSource = new[] { new KeyValuePair<int, string>(0, "") }
                    .Concat(FieldList.Where(f => f != field).Select(f => new KeyValuePair<int, string>(f.FieldID, f.FieldName))).ToList();
                cboBondField.SelectedValue = field.BondFieldID;
                m_Loading = false;
            }

            RaiseRoutedEvent(FocusedRowChangedEvent);
        }

        private void OnEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            DoApplyEditors();
        }

        private void OnEditorChanged(object sender, RoutedEventArgs e)
        {
            DoApplyEditors();
        }

        /// <summary>
        /// Any editor's change, MainWindow's drag into the position spinners included, is written
        /// into the focused field.
        /// </summary>
        private void DoApplyEditors()
        {
            int intRow = tvField.FocusedRowHandle;
            if (m_Loading || intRow < 0 || intRow >= FieldList.Count)
            {
                return;
            }

            DocumentFieldRecord field = FieldList[intRow];
            field.FieldName = txtFieldName.Text;
            field.DefaultValue = txtDefaultValue.Text;
            field.Left = (double)sptLeft.Value;
            field.Top = (double)sptTop.Value;
            field.Width = (double)sptWidth.Value;
            field.Height = (double)sptHeight.Value;
            field.FontName = cboFontName.Text;
            field.FontSize = (double)sptFontSize.Value;
            field.ForeColor = (string)cboForeColor.SelectedItem ?? "";
            field.FontBold = chkFontBold.IsChecked == true;
            field.FontItalic = chkFontItalic.IsChecked == true;
            field.RowSpacing = (double)sptRowSpacing.Value;
            field.WordSpacing = (double)sptWordSpacing.Value;
            field.WordWrap = chkWordWrap.IsChecked == true;
            field.EditHidden = chkEditHidden.IsChecked == true;
            field.FUWID = cboFUW.SelectedValue == null ? 0 : (int)cboFUW.SelectedValue;
            field.BondFieldID = cboBondField.SelectedValue == null ? 0 : (int)cboBondField.SelectedValue;

            gridField.RefreshData();
            RaiseRoutedEvent(DataChangedEvent);
        }

        /// <summary>
        /// 서식필드 읽기, with the FUW list that a field can be linked to, or none (0).
        /// </summary>
        public void DoGetTemplateField(int iDocumentID)
        {
            List<KeyValuePair<int, string>> fuwList = new List<KeyValuePair<int, string>>();
            fuwList.Add(new KeyValuePair<int, string>(0, ""));

            DocumentRecord objFUW = new DocumentRecord();
            objFUW.OpenAllRecords();
            while (objFUW.ReadNext())
            {
                fuwList.Add(new KeyValuePair<int, string>(objFUW.FUWID, objFUW.FUWName));
            }
            objFUW.CloseReader();
            cboFUW.ItemsSource = fuwList;

            FieldList.Clear();
            foreach (DocumentFieldRecord field in LoadFields(iDocumentID))
            {
                FieldList.Add(field);
            }
            gridField.RefreshData();

            if (FieldList.Count > 0)
            {
                tvField.FocusedRowHandle = 0;
            }
        }

        /// <summary>
        /// 서식필드 저장: the stored fields of the template are replaced by the list. The
        /// template is entered in PrintDocument, which OpenReaderByDocumentId reads fields
        /// through.
        /// </summary>
        public void DoSaveTemplateField(int iDocumentID)
        {
            new DocumentFieldRecord().DeleteFields(iDocumentID);
            new DocumentFieldRecord().InsertDocument(iDocumentID);

            foreach (DocumentFieldRecord field in FieldList)
            {
                field.SetIsNew(true);
                field.DocumentID = iDocumentID;
                field.Save();
            }
        }

        /// <summary>
        /// Each field's box with its name in its font; the focused field stands out in red.
        /// </summary>
        public DrawingVisual DoDrawField()
        {
            DrawingVisual visual = new DrawingVisual();

            using (DrawingContext dc = visual.RenderOpen())
            {
                for (int i = 0; i < FieldList.Count; i++)
                {
                    bool isFocused = i == tvField.FocusedRowHandle;
                    dc.DrawRectangle(null, new Pen(isFocused ? Brushes.Red : Brushes.Blue, isFocused ? 2 : 1), ucDocument.FieldRect(FieldList[i], 0, 0));
                    ucDocument.DrawFieldText(dc, FieldList[i], FieldList[i].FieldName, 0, 0);
                }
            }

            return visual;
        }
    }
}
