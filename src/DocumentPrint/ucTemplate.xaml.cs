namespace DocumentPrint
{
    using DevExpress.Xpf.Editors;
    using DocumentTemplates;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// 서식 화면: the name, size in mm and picture of one template.
    /// </summary>
    public partial class ucTemplate : UserControl
    {
        public static RoutedCommand ClearPictureCmd = new RoutedCommand(); // 이미지 지우기

        /// <summary>
        /// Bubbles like ucFUW's, so MainWindow can mark unsaved changes and redraw the preview.
        /// </summary>
        public static readonly RoutedEvent DataChangedEvent = EventManager.RegisterRoutedEvent("DataChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ucTemplate));

        public event RoutedEventHandler DataChanged
        {
            add { AddHandler(DataChangedEvent, value); }
            remove { RemoveHandler(DataChangedEvent, value); }
        }

        private void OnDataChanged(object sender, EditValueChangedEventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs();
            args.RoutedEvent = ucTemplate.DataChangedEvent;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// The picture file chosen on disk since the template was read; empty while the stored
        /// picture is kept.
        /// </summary>
        private string m_PictureFilePath = "";

        public ucTemplate()
        {
            this.InitializeComponent();
        }

        private void CanExecute_ClearPictureCmd(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = txtPictureFile.Text.Length > 0;
        }

        private void cmdSelectPicture_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            dlg.Title = "서식 이미지를 선택하세요.";
            dlg.Filter = @"이미지 (*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif;*.tiff)|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif;*.tiff|모든 파일(*.*)|*.*";

            if ((bool)!dlg.ShowDialog())
            {
                return;
            }

            m_PictureFilePath = dlg.FileName;
            txtPictureFile.Text = Path.GetFileName(dlg.FileName);
            OnDataChanged(null, null);
        }

        private void cmdClearPicture_Click(object sender, RoutedEventArgs e)
        {
            m_PictureFilePath = "";
            txtPictureFile.Text = "";
            OnDataChanged(null, null);
        }

        /// <summary>
        /// 서식 읽기
        /// </summary>
        public void DoGetTemplate(int iDocumentID)
        {
            DocumentTemplate ltTemplate = new DocumentTemplate();
            ltTemplate.LoadDocument(iDocumentID);

            if (ltTemplate.LoadFromReader())
            {
                txtTemplateName.Text = ltTemplate.DocumentName;
                sptWidth.Value = (decimal)ltTemplate.Width;
                sptHeight.Value = (decimal)ltTemplate.Height;
                txtPictureFile.Text = ltTemplate.TemplatePictureFile;
            }
            ltTemplate.CloseReader();

            m_PictureFilePath = "";
        }

        /// <summary>
        /// 서식 저장. The stored row is read first, so its category, order and picture are
        /// written back unchanged unless a new picture was chosen or the picture was cleared.
        /// </summary>
        public void DoSaveTemplate(int iDocumentID)
        {
            DocumentTemplate ltTemplate = new DocumentTemplate();
            ltTemplate.LoadDocument(iDocumentID);

            bool isFound = ltTemplate.LoadFromReader();
            ltTemplate.CloseReader();

            if (isFound)
            {
                ltTemplate.DocumentName = txtTemplateName.Text;
                ltTemplate.Width = (double)sptWidth.Value;
                ltTemplate.Height = (double)sptHeight.Value;
                // Save loads the chosen file from disk, or saves no picture when the name is
                // empty.
                ltTemplate.SetPictureFilePath(m_PictureFilePath);
                ltTemplate.TemplatePictureFile = txtPictureFile.Text;
                ltTemplate.Save();
            }

            m_PictureFilePath = "";
        }
    }
}
