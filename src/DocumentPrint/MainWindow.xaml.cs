using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.NavBar;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml;
using App.DocumentFields;
using DocumentTemplates;
using FuwData;

namespace DocumentPrint
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Routed commands for the menu items; the matching CanExecute handlers further down
        /// decide, from the shared state, when each item is enabled.
        /// </summary>
        public static RoutedCommand DocumentWriteCmd = new RoutedCommand();             //문서등록
        public static RoutedCommand DocumentApplyCmd = new RoutedCommand();             //문서미리보기
        public static RoutedCommand DocumentPrintCmd = new RoutedCommand();             //문서인쇄
        public static RoutedCommand DocumentSaveCmd = new RoutedCommand();             //문서저장
        public static RoutedCommand DocumentExportDataCmd = new RoutedCommand();        //문서내보내기
        public static RoutedCommand DocumentImportDataCmd = new RoutedCommand();        //문서가져오기
        public static RoutedCommand TemplateEditCmd = new RoutedCommand();              //서식등록
        public static RoutedCommand TemplateAddCmd = new RoutedCommand();               //서식추가
        public static RoutedCommand TemplateDeleteCmd = new RoutedCommand();            //서식삭제
        public static RoutedCommand TemplateExportCmd = new RoutedCommand();            //서식내보내기
        public static RoutedCommand FUWAddCmd = new RoutedCommand();                    //연결서류추가
        public static RoutedCommand FUWDeleteCmd = new RoutedCommand();                 //연결서류삭제

        /// <summary>
        /// Distance in preview pixels that the pointer must move with the left button held before a
        /// drag selection starts; a move of 5 pixels or less is still treated as a click.
        /// </summary>
        private static readonly double DragDistance = 5d;

        /// <summary>
        /// Which panel set dgMain holds now; the save button, the drag selection, the listener and
        /// several CanExecute handlers branch on it.
        /// </summary>
        private ActiveWindow ViewMode;
        /// <summary>
        /// Tag of the selected template item, or 0 when none is selected; a value above 0 enables
        /// the document and template commands.
        /// </summary>
        private int _CurrentDocumentID;
        /// <summary>
        /// Tag of the selected FUW item, or 0 when none is selected; saveFUW writes under this id
        /// and FUWDeleteCmd needs it above 0.
        /// </summary>
        private int _CurrentFUWID;
        /// <summary>
        /// Set by edits in the template, field or FUW panels, cleared by a save or by declining the
        /// save prompt; DocumentSaveCmd is enabled only while it is true.
        /// </summary>
        private bool m_Dirty;
        /// <summary>
        /// Replaces the home view every 8 seconds; stays null when start-up fails before
        /// Window_Loaded creates it.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// Listener thread, created only when the Listen setting is "Yes"; as a background thread
        /// it does not keep the process running after the window closes.
        /// </summary>
        private Thread _serverThread;
        /// <summary>
        /// True between a left-button press on the preview and its release.
        /// </summary>
        private bool mouseDown;
        /// <summary>
        /// True once the pointer has moved past DragDistance since the press; the selection
        /// rectangle is shown only while this holds.
        /// </summary>
        private bool isDragging;
        /// <summary>
        /// Press position relative to imgPreview, which stays the fixed corner of the selection
        /// rectangle during the drag.
        /// </summary>
        private Point _posStart;

        public MainWindow()
        {
            InitializeComponent();

            // If applying the stored theme throws, the "Office2013White" theme is applied instead,
            // and ChangeTheme saves that name as the new setting.
            string themeName = Properties.Settings.Default.AppTheme;
            try
            {
                ChangeTheme(themeName);
            }
            catch
            {
                ChangeTheme("Office2013White");
            }
        }

        /// <summary>
        /// Applies the theme to the whole application through the theme manager, records it in
        /// App.Theme, ticks the menu item matched by the switch and saves the name for the next
        /// start. A name that matches no case ticks no item but is still applied and saved.
        /// </summary>
        private void ChangeTheme(string themeName)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            App.Theme = themeName;
            DevExpress.Xpf.Core.ThemeManager.ApplicationThemeName = themeName;

            switch (themeName)
            {
                case "Office2013White":
                    bToolsThemesBlack.IsChecked = true;
                    break;
                case "Office2013DarkGray":
                    bToolsThemesBlue.IsChecked = true;
                    break;
                case "Office2013LightGray":
                    bToolsThemesSilver.IsChecked = true;
                    break;
            }

            Properties.Settings.Default.AppTheme = themeName;
            Properties.Settings.Default.Save();

            Mouse.OverrideCursor = null;
        }

        private void bToolsThemesBlack_ItemClick(object sender, ItemClickEventArgs e)
        {
            ChangeTheme("Office2013White");
        }

        private void bToolsThemesBlue_ItemClick(object sender, ItemClickEventArgs e)
        {
            ChangeTheme("Office2013DarkGray");
        }

        private void bToolsThemesSilver_ItemClick(object sender, ItemClickEventArgs e)
        {
            ChangeTheme("Office2013LightGray");
        }

        private void bHelpContents_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The help PDF is looked up in the folder that holds the running assembly.
            string pathToHelp = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            pathToHelp += @"\PrintProgram.pdf";

            try
            {
                System.Diagnostics.Process.Start(pathToHelp);
            }
            catch
            {
                // No application is associated with the specified file for this operation.
            }
        }

        private void bHelpWeb_ItemClick(object sender, ItemClickEventArgs e)
        {
            System.Diagnostics.Process.Start("https://fb.com");
        }

        private void bSiteLink_ItemClick(object sender, ItemClickEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.documentprint.example");
        }

        private void bHelpAbout_ItemClick(object sender, ItemClickEventArgs e)
        {
            AboutWindow about = new AboutWindow();
            about.Owner = this;

            about.ShowDialog();
        }

        private void bDocumentExit_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Before closing, any m_Template row stored under doc_id 0 is removed from the open
            // database; errors are swallowed so the window still closes. Close then raises
            // Window_Closing, which offers to save unsaved edits.
            if (App.Connection != null && App.Connection.State == ConnectionState.Open)
            {
                using (SQLiteCommand command = App.Connection.CreateCommand())
                {
                    try
                    {
                        command.CommandText = @"DELETE FROM m_Template WHERE doc_id = 0";

                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                    }
                }
            }

            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Tag 0 on the template group is the category id that bTemplateNew reads from the
            // active group while the template group is active.
            navGroupTemplate.Tag = 0;

            Mouse.OverrideCursor = Cursors.Wait;

            // The database file is DocumentPrint.dat in the roaming application-data folder; a
            // backslash is appended only when the folder path does not already end with one.
            string dbPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (dbPath.Substring(dbPath.Length - 1) != @"\")
            {
                dbPath += @"\";
            }

            dbPath += @"DocumentPrint.dat";

            FileAttributes attributes = File.GetAttributes(dbPath);

            // A read-only database file stops start-up with a warning and closes the window before
            // any connection is opened.
            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                Mouse.OverrideCursor = null;
                MessageBox.Show("다음 파일이 읽기전용으로 설정되어 있습니다.\n\n" + dbPath + "\n\n읽기전용 해제후 프로그램을 다시 시작하세요!", App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                this.Close();
                return;
            }

            try
            {
                // The connection stored in App.Connection stays open for the whole session and is
                // closed in Window_Unloaded.
                App.Connection = new SQLiteConnection(@"Data Source=" + dbPath);
                App.Connection.Open();

                // The scale slider shows the pixels per millimetre at 96 dpi.
                bScaleSlider.EditValue = "3.78";

                //템플릿, 포맷웨이 네비게이션 그룹 구성
                setTemplateCategory();
                setFUWCategory();

                // Both rulers are drawn once here, from the sizes imgChiH and imgChiV have at this
                // point.
                showRuler();
                showVRuler();
                // The listener gets its own thread because AcceptTcpClient and Read block; it
                // hands its work to the UI thread itself.
                if (Properties.Settings.Default.Listen == "Yes")
                {
                    _serverThread = new Thread(new ThreadStart(Server));
                    _serverThread.IsBackground = true;
                    _serverThread.Start();
                }
            }
            catch (Exception ex)
            {
                // On failure the method returns before the timer is created, which is why the
                // MouseEnter and MouseLeave handlers test it for null.
                MessageBox.Show("초기화 실패!\n\n" + ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            // The timer is bound to this window's dispatcher, so Timer_Tick runs on the UI thread
            // and may set control content directly.
            timer = new DispatcherTimer(DispatcherPriority.Normal, this.Dispatcher);
            timer.Interval = new TimeSpan(0, 0, 0, 8);
            timer.Tick += Timer_Tick;
            timer.Start();

            // Called once right away so the home view appears without waiting for the first
            // 8-second tick.
            Timer_Tick(null, null);
            return;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Each call puts a new HomeView instance into TransferControlAD, replacing the
            // previous one.
            HomeView ad = new HomeView();
            TransferControlAD.Content = ad;
        }

        /// <summary>
        /// Parameterless delegate handed to Dispatcher.Invoke. Inside this class the name Process
        /// refers to this delegate, which is why the help handlers spell out
        /// System.Diagnostics.Process.
        /// </summary>
        public delegate void Process();

        /// <summary>
        /// Listens on the loopback address at the port in the ListenPort setting and serves one
        /// client at a time. Each chunk read is answered with "OK" and then applied to the open
        /// document on the UI thread; the loop only ends through one of the caught exceptions.
        /// </summary>
        void Server()
        {
            TcpListener server = null;

            // Buffer for reading data
            byte[] bytes = new byte[1024];

            try
            {
                // int.Parse throws FormatException or OverflowException for a bad setting; both
                // are caught below and end the thread before any listener exists.
                int port = int.Parse(Properties.Settings.Default.ListenPort);

                IPAddress localAddr = IPAddress.Parse("127.0.0.1");

                server = new TcpListener(localAddr, port);
                server.Start();

                String strData= null;

                // Enter the listening loop.
                while (true)
                {
                    Console.Write("대기중...");

                    // Perform a blocking call to accept requests.
                    TcpClient client = server.AcceptTcpClient();
                    strData = null;

                    // Get a stream object for reading and writing
                    NetworkStream stream = client.GetStream();

                    int i;

                    // Loop to receive all the data sent by the client. A client that resets the
                    // connection ends its loop, and the listener goes on to the next client.
                    try
                    {
                        // Read returns 0 once the client closes its side. Each non-zero read, up
                        // to 1024 bytes, is handled as one message of its own.
                        while ((i = stream.Read(bytes, 0, bytes.Length)) != 0)
                        {
                            // Process the data sent by the client.
                            strData = Encoding.Default.GetString(bytes, 0, i);
                            Console.WriteLine("수신: {0}", strData);

                            // The reply is encoded with Encoding.Default, the same encoding used
                            // to decode the request.
                            byte[] msg = Encoding.Default.GetBytes("OK");
                            // Send back a response.
                            stream.Write(msg, 0, msg.Length);

                            //메인스레드에서 실행
                            Process prs = new Process(() => {
                                // Values are applied only when the document view is open; in any
                                // other view the data has already been acknowledged and is
                                // dropped.
                                if (ViewMode == ActiveWindow.Document)
                                {
                                    // The message is tab separated: element 0 is skipped, then
                                    // names and values alternate. For "X\tname\tKim\tage\t30", cnt
                                    // is 5 and the loop calls DoSetData("name", "Kim") and
                                    // DoSetData("age", "30"); with 4 elements the last name has no
                                    // value and is skipped, because j must stay below cnt - 1.
                                    String[] arrValue = strData.Split('\t');
                                    int cnt = arrValue.Length;

                                    // The document view keeps its ucDocument in the panel at index
                                    // 0.
                                    ucDocument currUC = (ucDocument)((DocumentPanel)dgMain.Items.ElementAt(0)).Control;

                                    for (int j = 1; j < cnt - 1; j += 2)
                                    {
                                        currUC.DoSetData(arrValue[j], arrValue[j + 1]);
                                    }

                                    // Redraws the preview so the new values show at once.
                                    bDocumentApply_ItemClick(null, null);
                                }
                            }); // Prepare delegate.
                            // Invoke blocks this thread until the delegate has run, so strData is
                            // not overwritten by the next read while the UI thread is still using
                            // it.
                            App.Current.Dispatcher.Invoke(DispatcherPriority.Normal, prs); // Invoke delegate.
                        }
                    }
                    catch (IOException)
                    {
                    }

                    // Shutdown and end connection
                    client.Close();
                }
            }
            catch (SocketException)
            {
            }
            catch (FormatException)
            {
                // A port setting that is not a number leaves the listener off.
            }
            catch (OverflowException)
            {
            }
            finally
            {
                // Stop listening for new clients. The listener is null when the port did not parse.
                if (server != null)
                    server.Stop();
            }
        }

        /// <summary>
        /// Closes the shared connection; any error, including a connection never created because
        /// start-up stopped early, is ignored.
        /// </summary>
        private void Window_Unloaded(object sender, EventArgs e)
        {
            try
            {
                App.Connection.Close();
            }
            catch
            { }
        }

//======================================↓↓↓ 메뉴 이벤트↓↓↓ =================================

        private void bTemplateNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The new id is one more than the value ReadMaxOrder returns; the reader it opens is
            // closed before the same object is reused to save the new row.
            int iDocumentID = 0;

            DocumentTemplate ltTemplate = new DocumentTemplate();
            
            iDocumentID = ltTemplate.ReadMaxOrder();

            ltTemplate.CloseReader();

            iDocumentID++;

            ltTemplate.SetIsNew(true);
            ltTemplate.DocumentID = iDocumentID;
            ltTemplate.DocumentName = @"신규문서";
            // The new template starts 100 by 100 with no picture file and order 100; its category
            // is the active group's Tag, which Window_Loaded set to 0 for the template group.
            ltTemplate.DocumentOrder = 100;
            ltTemplate.CategoryID = (int)navBar.ActiveGroup.Tag;
            ltTemplate.Width = 100;
            ltTemplate.Height = 100;
            ltTemplate.TemplatePictureFile = @"";
            ltTemplate.Save();

            ltTemplate = null;

            // The item is appended to the list directly rather than reloading it; its Tag holds
            // the id that navBar_ItemSelected and the delete handler read back.
            NavBarItem newItem = new NavBarItem();

            newItem.Content = "신규문서";
            newItem.Tag = iDocumentID;
            newItem.ImageSource = new BitmapImage(new Uri(@"/DocumentPrint;component/Images/Template.png", UriKind.Relative));

            navGroupTemplate.Items.Add(newItem);
        }

        /// <summary>
        /// Switches to the template editor for the current template. Unsaved edits are offered for
        /// saving first, because the panels that hold them are removed next.
        /// </summary>
        private void bTemplateEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            doCheckIfDirty();

            int count1 = dgMain.Items.Count;

            // Panels are removed from the last index down so the indices still to be visited do
            // not shift; clearing Content first detaches the user control from its panel.
            for (int i = count1 - 1; i >= 0; i--)
            {
                DocumentPanel doc = (DocumentPanel)dgMain.Items[i];

                doc.Content = null;
                dgMain.Items.RemoveAt(i);
            }

            // With no template selected the main area is left empty.
            if(_CurrentDocumentID > 0)
            { 
                // The loading window is shown modelessly while the panels load on the UI thread,
                // and is closed as soon as they are built.
                frmLoadingIndicator fli = new frmLoadingIndicator();

                fli.Owner = this;
                fli.Show();
                doGetTemplate(_CurrentDocumentID);
                fli.Close();
            }
        }

        /// <summary>
        /// A selection in the template group opens the document view for that item, and a selection
        /// in the FUW group opens its editor. A null item sets the id to 0: for templates this
        /// leaves the main area empty, while doGetFUW returns at once and keeps the current panels.
        /// </summary>
        private void navBar_ItemSelected(object sender, NavBarItemSelectedEventArgs e)
        {
            if (navGroupTemplate.IsActive)
            {
                if (e.Item != null)
                {
                    _CurrentDocumentID = (int)e.Item.Tag;
                }
                else
                {
                    _CurrentDocumentID = 0;
                }
                bDocumentWrite_ItemClick(null, null);
            }

            if (navGroupFUW.IsActive)
            {
                if (e.Item != null)
                {
                    _CurrentFUWID = (int)e.Item.Tag;
                }
                else
                {
                    _CurrentFUWID = 0;
                }
                doGetFUW(_CurrentFUWID);
            }
        }

        /// <summary>
        /// Builds the document view. Callers clear dgMain first, so the ucDocument ends up at index
        /// 0, where the listener, print, export and import handlers look for it. Id 0 means no
        /// template, and nothing is added.
        /// </summary>
        private void doGetDocument(int iDocumentID)
        {
            if (iDocumentID == 0) //선택된 서식이 없을 때
                return;

            Mouse.OverrideCursor = Cursors.Wait;
            DocumentPanel dpDocument = new DocumentPanel();

            dgMain.Items.Add(dpDocument);

            // The panel is fixed in place: it cannot be closed, hidden, floated, moved or dragged.
            dpDocument.ShowCloseButton = false;
            dpDocument.Caption = "문서작성";
            dpDocument.AllowFloat = false;
            dpDocument.AllowMove = false;
            dpDocument.AllowDrag = false;
            dpDocument.AllowHide = false;
            dpDocument.AllowContextMenu = false;
            dpDocument.AllowClose = false;

            dpDocument.CaptionImage = new BitmapImage(new Uri(@"pack://application:,,,/DocumentPrint;component/Images/Document.png"));

            ucDocument uc = new ucDocument();

            dpDocument.Content = uc;
            // The caption reads navBar.SelectedItem, so a template item must be selected when this
            // runs.
            dpDocument.Caption = "문서작성- (" + navBar.SelectedItem.Content.ToString() + ")";
            // The fields are loaded before the first preview draw, which reads them back from this
            // control.
            uc.DoGetDocumentField(iDocumentID);

            // 이미지랑 템플릿 출력
            drawDocumentPreviewImageAndTemplate(iDocumentID); 

            // Subscribed after the first draw; document edits only redraw the preview and never
            // set m_Dirty.
            uc.DataChanged += DocumentDataChanged;

            ViewMode = ActiveWindow.Document;
            panPreview.Visibility = Visibility.Visible;

            Mouse.OverrideCursor = null;
        }

        private void DocumentDataChanged(object sender, RoutedEventArgs e)
        {
            drawDocumentPreviewImageAndTemplate(_CurrentDocumentID);
        }

        /// <summary>
        /// Builds the template editor as two panels, the template at index 0 and its fields at
        /// index 1; saveTemplate, the preview draw and the drag selection depend on that order.
        /// Callers clear dgMain first.
        /// </summary>
        private void doGetTemplate(int iDocumentID)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            DocumentPanel dpTemplate = new DocumentPanel();

            dgMain.Items.Add(dpTemplate);

            dpTemplate.ShowCloseButton = false;
            dpTemplate.Caption = "서식";
            dpTemplate.AllowFloat = false;
            dpTemplate.AllowMove = false;
            dpTemplate.AllowDrag = false;
            dpTemplate.AllowHide = false;
            dpTemplate.AllowContextMenu = false;
            dpTemplate.AllowClose = false;

            dpTemplate.CaptionImage = new BitmapImage(new Uri(@"pack://application:,,,/DocumentPrint;component/Images/Template.png"));

            DocumentPanel dpField = new DocumentPanel();

            dgMain.Items.Add(dpField);

            dpField.ShowCloseButton = false;
            dpField.Caption = "서식필드";
            dpField.AllowFloat = false;
            dpField.AllowMove = false;
            dpField.AllowDrag = false;
            dpField.AllowHide = false;
            dpField.AllowContextMenu = false;
            dpField.AllowClose = false;

            dpField.CaptionImage = new BitmapImage(new Uri(@"pack://application:,,,/DocumentPrint;component/Images/Field.png"));

            ucTemplate uc1 = new ucTemplate();

            dpTemplate.Content = uc1;
            // The template is loaded before its name is read for the caption.
            uc1.DoGetTemplate(iDocumentID);
            dpTemplate.Caption = uc1.txtTemplateName.Text;

            ucField uc2 = new ucField();

            dpField.Content = uc2;
            uc2.DoGetTemplateField(iDocumentID);

            // The field panel must already be in dgMain before this draw, which reads index 1.
            drawPreviewImageAndTemplate(iDocumentID);

            // Handlers are attached after loading and the first draw, so a change raised while
            // loading does not set the dirty flag.
            uc1.DataChanged += TemplateDataChanged;
            uc2.DataChanged += FieldDataChanged;
            uc2.FocusedRowChanged += FieldFocusedRowChanged;

            ViewMode = ActiveWindow.Template;
            panPreview.Visibility = Visibility.Visible;

            Mouse.OverrideCursor = null;
        }
        /// <summary>
        /// Template and field edits mark the editor unsaved and redraw the preview. The page size
        /// and picture in the redraw come from the stored template row, while the fields come from
        /// ucField as currently edited.
        /// </summary>
        private void TemplateDataChanged(object sender, RoutedEventArgs e)
        {
            m_Dirty = true;
            drawPreviewImageAndTemplate(_CurrentDocumentID);
        }
        private void FieldDataChanged(object sender, RoutedEventArgs e)
        {
            m_Dirty = true;
            drawPreviewImageAndTemplate(_CurrentDocumentID);
        }
        /// <summary>
        /// A change of the focused field only redraws the preview and marks nothing unsaved.
        /// </summary>
        private void FieldFocusedRowChanged(object sender, RoutedEventArgs e)
        {
            drawPreviewImageAndTemplate(_CurrentDocumentID);
        }

        /// <summary>
        /// Opens the FUW editor for one record, replacing whatever panels were open; id 0 returns
        /// at once and keeps them. Unlike the other two views, this one hides the preview.
        /// </summary>
        private void doGetFUW(int iFUWID)
        {
            if (iFUWID == 0)
                return;

            int count1 = dgMain.Items.Count;

            for (int i = count1 - 1; i >= 0; i--)
            {
                DocumentPanel doc = (DocumentPanel)dgMain.Items[i];

                doc.Content = null;
                dgMain.Items.RemoveAt(i);
            }

            frmLoadingIndicator fli = new frmLoadingIndicator();

            fli.Owner = this;
            fli.Show();

            Mouse.OverrideCursor = Cursors.Wait;

            DocumentPanel dpTemplate = new DocumentPanel();

            dgMain.Items.Add(dpTemplate);

            dpTemplate.ShowCloseButton = false;
            dpTemplate.Caption = "포맷웨이";
            dpTemplate.AllowFloat = false;
            dpTemplate.AllowMove = false;
            dpTemplate.AllowDrag = false;
            dpTemplate.AllowHide = false;
            dpTemplate.AllowContextMenu = false;
            dpTemplate.AllowClose = false;

            dpTemplate.CaptionImage = new BitmapImage(new Uri(@"pack://application:,,,/DocumentPrint;component/Images/Forway.png"));

            ucFUW uc = new ucFUW();

            dpTemplate.Content = uc;
            uc.DoGetFUW(iFUWID);
            dpTemplate.Caption = uc.txtFUWName.Text;

            uc.DataChanged += FUWDataChanged;

            ViewMode = ActiveWindow.FUW;
            panPreview.Visibility = Visibility.Hidden;

            Mouse.OverrideCursor = null;

            fli.Close();
        }

        /// <summary>
        /// FUW edits only mark the editor unsaved; this view has no preview to redraw.
        /// </summary>
        private void FUWDataChanged(object sender, RoutedEventArgs e)
        {
            m_Dirty = true;
        }

        /// <summary>
        /// Clears the group and adds one item per stored template, so it can also refill a group.
        /// </summary>
        private void setTemplateCategory()
        {
            navGroupTemplate.Items.Clear();

            DocumentTemplate ltTemplate = new DocumentTemplate();
            ltTemplate.LoadAll();

            // Each true from LoadFromReader yields one navigation item, built from the row just
            // read.
            while (ltTemplate.LoadFromReader())
            {
                NavBarItem newItem = new NavBarItem();

                newItem.Content = ltTemplate.DocumentName;
                // The item's Tag holds the template id; navBar_ItemSelected and the delete handler
                // cast it back to int.
                newItem.Tag = ltTemplate.DocumentID;
                newItem.ImageSource = new BitmapImage(new Uri(@"/DocumentPrint;component/Images/Template.png", UriKind.Relative));

                navGroupTemplate.Items.Add(newItem);
            }

            ltTemplate.CloseReader();
        }

        /// <summary>
        /// Refills the FUW group with one item per stored record, putting the FUW id in each Tag;
        /// it can also refill a group that already has items.
        /// </summary>
        private void setFUWCategory()
        {
            navGroupFUW.Items.Clear();

            DocumentRecord ltFUW = new DocumentRecord();
            ltFUW.OpenAllRecords();

            while (ltFUW.ReadNext())
            {
                NavBarItem newItem = new NavBarItem();

                newItem.Content = ltFUW.FUWName;
                newItem.Tag = ltFUW.FUWID;
                newItem.ImageSource = new BitmapImage(new Uri(@"/DocumentPrint;component/Images/Forway.png", UriKind.Relative));

                navGroupFUW.Items.Add(newItem);
            }

            ltFUW.CloseReader();
        }

        /// <summary>
        /// The CanExecute handlers below enable menu commands from the shared state: the selected
        /// ids, the active navigation group, the open view, the preview visibility and the dirty
        /// flag.
        /// </summary>
        private void DocumentWriteCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _CurrentDocumentID > 0;
        }

        private void DocumentApplyCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Apply, print and data export need the document view open, because they cast the
            // panel at index 0 to ucDocument.
            e.CanExecute = _CurrentDocumentID > 0 && panPreview.Visibility == Visibility.Visible && ViewMode == ActiveWindow.Document;
        }

        private void DocumentPrintCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _CurrentDocumentID > 0 && panPreview.Visibility == Visibility.Visible && ViewMode == ActiveWindow.Document;
        }

        private void DocumentExportDataCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _CurrentDocumentID > 0 && panPreview.Visibility == Visibility.Visible && ViewMode == ActiveWindow.Document;
        }

        private void TemplateEditCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Editing needs only a non-empty template list; with nothing selected, bTemplateEdit
            // clears the panels and opens nothing.
            e.CanExecute = navGroupTemplate.Items.Count > 0;
        }

        private void TemplateAddCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = navGroupTemplate.IsActive;
        }

        private void TemplateDeleteCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = navGroupTemplate.IsActive && _CurrentDocumentID > 0;
        }

        private void TemplateExportCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = navGroupTemplate.IsActive && _CurrentDocumentID > 0;
        }

        private void DocumentSaveCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Save is enabled only while there are unsaved edits.
            e.CanExecute = m_Dirty;
        }

        private void DocumentImportDataCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _CurrentDocumentID > 0;
        }

        private void FUWAddCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = navGroupFUW.IsActive;
        }

        private void FUWDeleteCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = navGroupFUW.IsActive && _CurrentFUWID > 0;
        }

        /// <summary>
        /// Saves the template editor's two panels under the current template id, then updates the
        /// panel caption with the possibly renamed template. It needs the template editor open,
        /// with ucTemplate at index 0 and ucField at index 1.
        /// </summary>
        private void saveTemplate()
        {
            int iID = _CurrentDocumentID;

            ucTemplate uc1 = (ucTemplate)((DocumentPanel)dgMain.Items.ElementAt(0)).Control;

            uc1.DoSaveTemplate(iID);
            ((DocumentPanel)dgMain.Items.ElementAt(0)).Caption = uc1.txtTemplateName.Text;

            ucField uc2 = (ucField)((DocumentPanel)dgMain.Items.ElementAt(1)).Control;

            uc2.DoSaveTemplateField(iID);

            // With an item selected, that item is renamed in place and the preview is redrawn from
            // the saved row; with none selected, the whole template list is reloaded instead.
            if (navBar.SelectedItem != null)
            {
                navBar.SelectedItem.Content = uc1.txtTemplateName.Text;
                drawPreviewImageAndTemplate(iID);
            }
            else
            {
                setTemplateCategory();
            }
        }

        /// <summary>
        /// Saves the FUW editor under the current FUW id and copies its name to the panel caption;
        /// with no item selected, the FUW list is reloaded instead of renaming one item.
        /// </summary>
        private void saveFUW()
        {
            int iID = _CurrentFUWID;

            ucFUW uc = (ucFUW)((DocumentPanel)dgMain.Items.ElementAt(0)).Control;

            uc.DoSaveFUW(iID);
            ((DocumentPanel)dgMain.Items.ElementAt(0)).Caption = uc.txtFUWName.Text;

            if (navBar.SelectedItem != null)
            {
                navBar.SelectedItem.Content = uc.txtFUWName.Text;
            }
            else
            {
                setFUWCategory();
            }
        }

        /// <summary>
        /// Rebuilds the preview for the template editor. The stored template row gives the page
        /// size in millimetres and the picture, and ucField at index 1 draws the fields on top. If
        /// no row exists for the id, the preview is left as it was.
        /// </summary>
        private void drawPreviewImageAndTemplate(int iDocumentID)
        {
            //이미지랑 템플릿 출력
            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingVisual previewVisual = new DrawingVisual();

            //기존 템플릿(이미지 파일 포함)을 읽어옴
            DocumentTemplate ltTemplate = new DocumentTemplate();
            ltTemplate.LoadDocument(iDocumentID);

            if (ltTemplate.LoadFromReader())
            {
                // Millimetres become preview pixels by dividing by App.MMperPixel; at 0.25 mm per
                // pixel a 210 mm wide template would be 840 pixels. The canvas that holds the drag
                // rectangle gets the same size, so pointer positions on either one match.
                imgPreview.Width = ltTemplate.Width / App.MMperPixel;
                imgPreview.Height = ltTemplate.Height / App.MMperPixel;

                cvPreview.Width = imgPreview.Width;
                cvPreview.Height = imgPreview.Height;

                using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                {
                    // The white page sets the drawing's bounds to the template's size, so the
                    // fields keep their place in the stretched image when there is no picture.
                    drawingContext.DrawRectangle(Brushes.White, null, new System.Windows.Rect(0d, 0d, cvPreview.Width, cvPreview.Height));

                    // The picture is stretched over the whole page, whatever its own size or
                    // aspect ratio.
                    if (ltTemplate.TemplatePicture != null)
                    {
                        drawingContext.DrawImage(ltTemplate.TemplatePicture, new System.Windows.Rect(0d, 0d, cvPreview.Width, cvPreview.Height));
                    }
                }

                //템플릿에 저장된 필드 목록 읽어옴
                ucField currUC = (ucField)((DocumentPanel)dgMain.Items.ElementAt(1)).Control;

                // The field drawing replaces the empty visual created at the top of the method.
                previewVisual = currUC.DoDrawField();

                //이미지랑 필드를 합침
                DrawingGroup drawingGroup = new DrawingGroup();

                // Each drawing is frozen, which makes it read-only, before it joins the group; a
                // null drawing, from a visual with nothing rendered, is skipped. The page goes in
                // first so the fields are drawn over it.
                if (drawingVisual.Drawing != null)
                {
                    drawingVisual.Drawing.Freeze();
                    drawingGroup.Children.Add(drawingVisual.Drawing);
                }

                //필드를 출력
                if (previewVisual.Drawing != null)
                {
                    previewVisual.Drawing.Freeze();
                    drawingGroup.Children.Add(previewVisual.Drawing);
                }

                DrawingImage drawingImage = new DrawingImage(drawingGroup);

                // 최종 출력
                imgPreview.Source = drawingImage;

                panPreview.Visibility = Visibility.Visible;
                bScaleSlider.IsEnabled = true;
            }

            // The reader opened by LoadDocument is closed whether or not a row was found.
            ltTemplate.CloseReader();
        }

        /// <summary>
        /// Same as drawPreviewImageAndTemplate for template mode, but the fields come from the
        /// ucDocument at index 0.
        /// </summary>
        private void drawDocumentPreviewImageAndTemplate(int iDocumentID)
        {
            //이미지랑 템플릿 출력
            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingVisual previewVisual = new DrawingVisual();

            //기존 템플릿(이미지 파일 포함)을 읽어옴
            DocumentTemplate ltTemplate = new DocumentTemplate();
            ltTemplate.LoadDocument(iDocumentID);

            if (ltTemplate.LoadFromReader())
            {
                imgPreview.Width = ltTemplate.Width / App.MMperPixel;
                imgPreview.Height = ltTemplate.Height / App.MMperPixel;

                cvPreview.Width = imgPreview.Width;
                cvPreview.Height = imgPreview.Height;

                using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                {
                    // The white page sets the drawing's bounds to the template's size, so the
                    // fields keep their place in the stretched image when there is no picture.
                    drawingContext.DrawRectangle(Brushes.White, null, new System.Windows.Rect(0d, 0d, cvPreview.Width, cvPreview.Height));

                    if (ltTemplate.TemplatePicture != null)
                    {
                        drawingContext.DrawImage(ltTemplate.TemplatePicture, new System.Windows.Rect(0d, 0d, cvPreview.Width, cvPreview.Height));
                    }
                }

                ucDocument currUC = (ucDocument)((DocumentPanel)dgMain.Items.ElementAt(0)).Control;

                // The preview passes zero offsets and false, while printing passes the offsets
                // from the settings and true, so preview and print output can differ in placement.
                previewVisual = currUC.DoDrawField(0, 0, false);

                //이미지랑 필드를 합침
                DrawingGroup drawingGroup = new DrawingGroup();

                if (drawingVisual.Drawing != null)
                {
                    drawingVisual.Drawing.Freeze();
                    drawingGroup.Children.Add(drawingVisual.Drawing);
                }

                if (previewVisual.Drawing != null)
                {
                    previewVisual.Drawing.Freeze();
                    drawingGroup.Children.Add(previewVisual.Drawing);
                }

                DrawingImage drawingImage = new DrawingImage(drawingGroup);

                // 최종 출력
                imgPreview.Source = drawingImage;

                panPreview.Visibility = Visibility.Visible;
                bScaleSlider.IsEnabled = true;
            }

            ltTemplate.CloseReader();
        }

        /// <summary>
        /// Saves whichever editor is open. In the document view, or with no view open, nothing is
        /// written, yet the dirty flag is still cleared.
        /// </summary>
        private void bSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (ViewMode == ActiveWindow.Template)
            {
                saveTemplate();
            }

            if (ViewMode == ActiveWindow.FUW)
            {
                saveFUW();
            }

            m_Dirty = false;
        }

        /// <summary>
        /// Deletes the selected template after a confirmation, offering to save unsaved edits
        /// first. The open panels are cleared only when they show the deleted template.
        /// </summary>
        private void bTemplateDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            doCheckIfDirty();

            if (MessageBox.Show("다음 서식을 삭제하시겠습니까?\n\n" + navBar.SelectedItem.Content + "\n\n※ 이 작업은 실행하면 취소할 수 없습니다.", App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                DocumentTemplate ltTemplate = new DocumentTemplate();

                int iID = (int)navBar.SelectedItem.Tag;

                ltTemplate.DeleteDocument(iID);

                navGroupTemplate.Items.Remove(navBar.SelectedItem);

                if (iID == _CurrentDocumentID)
                {
                    int count1 = dgMain.Items.Count;

                    for (int i = count1 - 1; i >= 0; i--)
                    {
                        DocumentPanel doc = (DocumentPanel)dgMain.Items[i];

                        doc.Content = null;
                        dgMain.Items.RemoveAt(i);
                    }
                }

                // The first remaining item is selected; with none left, no view is active and the
                // preview is hidden.
                if (navGroupTemplate.Items.Count > 0)
                {
                    navGroupTemplate.SelectedItemIndex = 0;
                }
                else
                {
                    ViewMode = ActiveWindow.None;
                    panPreview.Visibility = Visibility.Hidden;
                }

                ltTemplate = null;
            }
        }

        /// <summary>
        /// Opens the document view for the current template. Unsaved template or FUW edits are
        /// offered for saving before the open panels are removed.
        /// </summary>
        private void bDocumentWrite_ItemClick(object sender, ItemClickEventArgs e)
        {
            doCheckIfDirty();

            int count1 = dgMain.Items.Count;

            for (int i = count1 - 1; i >= 0; i--)
            {
                DocumentPanel doc = (DocumentPanel)dgMain.Items[i];

                doc.Content = null;
                dgMain.Items.RemoveAt(i);
            }
            frmLoadingIndicator fli = new frmLoadingIndicator();

            fli.Owner = this;
            fli.Show();
            doGetDocument(_CurrentDocumentID);
            fli.Close();
        }

        /// <summary>
        /// Redraws the document preview from the values now in the ucDocument.
        /// </summary>
        private void bDocumentApply_ItemClick(object sender, ItemClickEventArgs e)
        {
            drawDocumentPreviewImageAndTemplate(_CurrentDocumentID);
        }

        /// <summary>
        /// Prints only what ucDocument draws for its fields, shifted by the OffsetX and OffsetY
        /// settings; the template picture shown in the preview is not part of the printed visual.
        /// </summary>
        private void bDocumentPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            DrawingVisual previewVisual = new DrawingVisual();

            ucDocument currUC = (ucDocument)((DocumentPanel)dgMain.Items.ElementAt(0)).Control;

            previewVisual = currUC.DoDrawField(Properties.Settings.Default.OffsetX, Properties.Settings.Default.OffsetY, true);

            PrintDialog pDialog = new PrintDialog();

            // ShowDialog returns a nullable bool; only an OK click prints, and the visual goes to
            // the printer chosen in the dialog.
            if ((bool)pDialog.ShowDialog())
            {
                pDialog.PrintVisual(previewVisual, App.Title);
            }
        }

        /// <summary>
        /// Offers to save unsaved edits. Yes saves through bSave_ItemClick for the open view; No
        /// drops the flag, and the edits are lost once the caller removes the panels. It runs
        /// before the view changes or the window closes.
        /// </summary>
        private void doCheckIfDirty()
        {
            if (m_Dirty)
            {
                if (MessageBox.Show("서식에 저장되지 않은 데이터가 존재합니다.\n저장하시겠습니까?", App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    bSave_ItemClick(null, null);
                }
                else
                {
                    m_Dirty = false;
                }
            }
        }

        /// <summary>
        /// Runs before the selection changes, so a save made here still uses the old ids and the
        /// old selected item.
        /// </summary>
        private void navBar_ItemSelecting(object sender, NavBarItemSelectingEventArgs e)
        {
            doCheckIfDirty();
        }

        /// <summary>
        /// The new id is the largest stored id plus one, so it stays free after a delete.
        /// </summary>
        private void bFUWNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            int iFUWID = 0;
            
            DocumentRecord ltFUW = new DocumentRecord();

            iFUWID = ltFUW.ReadMaxId();
            ltFUW.CloseReader();

            iFUWID++;
            
            // The record is saved under its new id with the default name before the item is added,
            // so the item's Tag always names a stored record.
            ltFUW.SetIsNew(true);

            ltFUW.FUWID = iFUWID;
            ltFUW.FUWName = @"포맷웨이";
            ltFUW.Save();

            ltFUW = null;

            NavBarItem newItem = new NavBarItem();

            newItem.Content = "포맷웨이";
            newItem.Tag = iFUWID;
            newItem.ImageSource = new BitmapImage(new Uri(@"/DocumentPrint;component/Images/Forway.png", UriKind.Relative));

            navGroupFUW.Items.Add(newItem);
        }

        /// <summary>
        /// Deletes the selected FUW record and its navigation item after a confirmation.
        /// </summary>
        private void bFUWDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (MessageBox.Show("다음 포맷웨이를 삭제하시겠습니까?\n\n" + navBar.SelectedItem.Content + "\n\n※ 이 작업은 실행하면 취소할 수 없습니다.", App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                DocumentRecord ltFUW = new DocumentRecord();
                int iID = (int)navBar.SelectedItem.Tag;

                ltFUW.DeleteById(iID);

                navGroupFUW.Items.Remove(navBar.SelectedItem);

                // Unlike template delete, this always clears the open panels, and with them the
                // unsaved edits, so no save is offered for panels that are gone.
                int count1 = dgMain.Items.Count;

                for (int i = count1 - 1; i >= 0; i--)
                {
                    DocumentPanel doc = (DocumentPanel)dgMain.Items[i];

                    doc.Content = null;
                    dgMain.Items.RemoveAt(i);
                }
                m_Dirty = false;

                // With records left the first one is selected; with none left, no view is active,
                // and the preview's visibility is not changed here.
                if (navGroupFUW.Items.Count > 0)
                {
                    navGroupFUW.SelectedItemIndex = 0;
                }
                else
                {
                    ViewMode = ActiveWindow.None;
                }

                ltFUW = null;
            }
        }

        /// <summary>
        /// Draws the horizontal ruler into imgChiH. The loop counts millimetres from 0 up to ten
        /// times the image width and turns each into pixels with App.MMperPixel: every 5 mm that is
        /// not a multiple of 10 gets a short tick from y 14 to 20, and every 10 mm gets a long tick
        /// from y 3 to 20 with its number.
        /// </summary>
        private void showRuler()
        {
            double valueSS = 3d;
            double valueSB = 14d;
            double valueSL = 20d;

            // The count is ten times the width in pixels, used as millimetres; a 400-pixel image
            // gives 4000 steps.
            double valueLeng = imgChiH.Width * 10;

            Pen gridPen = new Pen(System.Windows.Media.Brushes.Black, 1.0);

            DrawingVisual visual = new DrawingVisual();

            using (DrawingContext ctx = visual.RenderOpen())
            {
                // A white background, the full length and 20 pixels tall, sits under the ticks.
                ctx.DrawRectangle(System.Windows.Media.Brushes.White, new Pen(System.Windows.Media.Brushes.White, 1), new System.Windows.Rect(new Point(0, 0), new Point(valueLeng, valueSL)));


                for (double i = 0; i < valueLeng; i++)
                {
                    if (i % 5 == 0 && i % 10 != 0)
                    {
                        ctx.DrawLine(gridPen, new Point(i / App.MMperPixel, valueSB), new Point(i / App.MMperPixel, valueSL));
                    }

                    if (i % 10 == 0)
                    {
                        ctx.DrawLine(gridPen, new Point(i / App.MMperPixel, valueSS), new Point(i / App.MMperPixel, valueSL));

                        FormattedText ft = new FormattedText(i.ToString(),
                            System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                            System.Windows.FlowDirection.LeftToRight,
                            new Typeface("Verdana"),
                            9.0,
                            System.Windows.Media.Brushes.Black);

                        // Each label starts 1 mm to the right of its tick at y 3; for i = 30 the
                        // text "30" is drawn at x = 31 / MMperPixel.
                        ctx.DrawText(ft, new Point((i + 1) / App.MMperPixel, valueSS));
                    }

                }
            }
            visual.Drawing.Freeze();

            DrawingImage drawingImage = new DrawingImage(visual.Drawing);

            imgChiH.Source = drawingImage;
        }

        /// <summary>
        /// Same as showRuler turned on its side: ticks run across x 14 to 20, or 3 to 20, at each
        /// millimetre position down imgChiV, and labels are stacked one digit per line.
        /// </summary>
        private void showVRuler()
        {
            double valueSS = 3d;
            double valueSB = 14d;
            double valueSL = 20d;

            double valueLeng = imgChiV.Height * 10;

            Pen gridPen = new Pen(System.Windows.Media.Brushes.Black, 1.0);

            DrawingVisual visual = new DrawingVisual();

            using (DrawingContext ctx = visual.RenderOpen())
            {
                ctx.DrawRectangle(System.Windows.Media.Brushes.White, new Pen(System.Windows.Media.Brushes.White, 1), new System.Windows.Rect(new Point(0, 0), new Point(valueSL, valueLeng)));


                for (double i = 0; i < valueLeng; i++)
                {
                    if (i % 5 == 0 && i % 10 != 0)
                    {
                        ctx.DrawLine(gridPen, new Point(valueSB, i / App.MMperPixel), new Point(valueSL, i / App.MMperPixel));
                    }

                    if (i % 10 == 0)
                    {
                        ctx.DrawLine(gridPen, new Point(valueSS, i / App.MMperPixel), new Point(valueSL, i / App.MMperPixel));

                        FormattedText ft = new FormattedText(makeVerticalString(i.ToString()),
                            System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                            System.Windows.FlowDirection.LeftToRight,
                            new Typeface("Verdana"),
                            9.0,
                            System.Windows.Media.Brushes.Black);

                        ctx.DrawText(ft, new Point(valueSS, (i + 1) / App.MMperPixel));
                    }

                }
            }
            visual.Drawing.Freeze();

            DrawingImage drawingImage = new DrawingImage(visual.Drawing);

            imgChiV.Source = drawingImage;
        }

        /// <summary>
        /// Puts each character on its own line so a label reads top to bottom. "120" becomes "1",
        /// "2" and "0", each followed by a newline, the last one included; an empty string stays
        /// empty.
        /// </summary>
        private string makeVerticalString(string sCoord)
        {
            string strVertical = string.Empty;

            for(int i = 0; i < sCoord.Length; i++)
            {
                strVertical += sCoord.Substring(i, 1) + Environment.NewLine;
            }

            return strVertical;
        }

        /// <summary>
        /// Sets the position and size before showing the rectangle, so it never appears at a stale
        /// place.
        /// </summary>
        private void InitDraggedArea(Point start, Point end)
        {
            DrawDraggedArea(start, end);
            dragSelectionBorder.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Turns two corners into a left, top, width and height that are never negative, whichever
        /// way the pointer moved. Start (50, 40) and end (20, 60) give left 20, top 40, width 30
        /// and height 20.
        /// </summary>
        private void DrawDraggedArea(Point start, Point end)
        {
            double left, top, width, height;

            if (end.X < start.X)
            {
                left = end.X;
                width = start.X - end.X;
            }
            else
            {
                left = start.X;
                width = end.X - start.X;
            }

            if (end.Y < start.Y)
            {
                top = end.Y;
                height = start.Y - end.Y;
            }
            else
            {
                top = start.Y;
                height = end.Y - start.Y;
            }

            // Position, width and height are all in the preview's pixels, so the rectangle lies
            // where the pointer went.
            Canvas.SetLeft(dragSelectionBorder, left);
            Canvas.SetTop(dragSelectionBorder, top);
            dragSelectionBorder.Width = width;
            dragSelectionBorder.Height = height;
        }

        /// <summary>
        /// Records the press point and captures the mouse on imgPreview, so moves and the release
        /// still arrive when the pointer leaves the image.
        /// </summary>
        private void tbDragSlct_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                mouseDown = true;

                _posStart = e.GetPosition(imgPreview);
                imgPreview.CaptureMouse();

                e.Handled = true;
            }
        }

        private void tbDragSlct_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag selection is possible only in the template editor with tab index 1, the field
            // panel added second, selected.
            if (ViewMode != ActiveWindow.Template)
                return;

            if (((LayoutGroup)dgMain).SelectedTabIndex != 1)
                return;

            if (isDragging)
            {
                Point position = e.GetPosition(imgPreview);

                DrawDraggedArea(_posStart, position);

                e.Handled = true;
            }
            else if (mouseDown)
            {
                Point position = e.GetPosition(imgPreview);

                Vector diff = position - _posStart;

                // Vector.Length is never negative, so Math.Abs leaves it unchanged.
                double length = Math.Abs(diff.Length);
                if (length > DragDistance)
                {
                    isDragging = true;

                    InitDraggedArea(_posStart, position);
                }

                // The move is marked handled even while it is still below the threshold.
                e.Handled = true;
            }
        }

        /// <summary>
        /// On release after a drag, the rectangle in preview pixels is written to the field panel's
        /// spin editors in millimetres. At 0.25 mm per pixel, a rectangle at left 40 pixels and 80
        /// pixels wide gives left 10 mm and width 20 mm.
        /// </summary>
        private void tbDragSlct_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                if (isDragging)
                {
                    isDragging = false;
                    dragSelectionBorder.Visibility = Visibility.Hidden;

                    double currLeft = Canvas.GetLeft(dragSelectionBorder);
                    double currTop = Canvas.GetTop(dragSelectionBorder);
                    double currWidth = dragSelectionBorder.Width;
                    double currHeight = dragSelectionBorder.Height;

                    ucField curr = (ucField)((DocumentPanel)dgMain.Items.ElementAt(1)).Control;

                    curr.sptLeft.Value = (decimal)(currLeft * App.MMperPixel);
                    curr.sptTop.Value = (decimal)(currTop * App.MMperPixel);
                    curr.sptWidth.Value = (decimal)(currWidth * App.MMperPixel);
                    curr.sptHeight.Value = (decimal)(currHeight * App.MMperPixel);

                    e.Handled = true;
                }

                // The capture is released on every left-button release that follows a press here,
                // whether or not a drag happened.
                if (mouseDown)
                {
                    mouseDown = false;
                    imgPreview.ReleaseMouseCapture();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Opens the options dialog modally over this window.
        /// </summary>
        private void bToolsOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            frmOptions dlg = new frmOptions();
            dlg.Owner = this;

            dlg.ShowDialog();
        }

        /// <summary>
        /// Closing by any route offers to save unsaved edits first; the window closes whatever the
        /// answer, because e.Cancel is never set.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            doCheckIfDirty();
        }

        /// <summary>
        /// Creates the tables in an export file: the template's, and PrintField and PrintDocument,
        /// which DocumentFieldRecord writes and reads. IF NOT EXISTS makes it harmless on a file
        /// that already has them.
        /// </summary>
        private void createDatabase(SQLiteConnection connection)
        {
            string strSQL;
            SQLiteCommand command;

            // The template table is keyed by doc_id, and t_Template_Info holds field rows keyed by
            // field_id.
            strSQL = "CREATE TABLE IF NOT EXISTS [m_Template] ("
                    + "[doc_id] INTEGER  NOT NULL DEFAULT 0 PRIMARY KEY,"
                    + "[doc_category_id] INTEGER NOT NULL DEFAULT 0,"
                    + "[doc_name]  TEXT NOT NULL,"
                    + "[doc_order] INTEGER NOT NULL DEFAULT 100,"
                    + "[doc_image] BLOB NULL,"
                    + "[doc_width] Double NOT NULL Default 100,"
                    + "[doc_height] Double NOT NULL Default 100,"
                    + "[doc_image_file] TEXT NULL"
                    + ")".Replace("\r", " ").Replace("\n", " ");

            // The same command object runs each statement in turn against the export file.
            command = new SQLiteCommand(connection);
            command.CommandText = strSQL;
            command.ExecuteNonQuery();

            strSQL = "CREATE TABLE IF NOT EXISTS [t_Template_Info]("
                    + "[field_id] INTEGER NOT NULL DEFAULT 0 PRIMARY KEY,"
                    + "[doc_id] INTEGER NOT NULL DEFAULT 0,"
                    + "[field_name] TEXT NOT NULL,"
                    + "[field_left]  Double NOT NULL Default 0.0,"
                    + "[field_top]  Double NOT NULL Default 0.0,"
                    + "[field_width] Double NOT NULL Default 0.0,"
                    + "[field_height] Double NOT NULL Default 0.0,"
                    + "[field_fw_cc_id] INTEGER NOT NULL Default 0,"
                    + "[field_bond]  INTEGER  NOT NULL DEFAULT 0,"
                    + "[field_default] TEXT NOT NULL,"
                    + "[font_name] TEXT NOT NULL,"
                    + "[font_size] INTEGER NOT NULL DEFAULT 0,"
                    + "[font_bold] INTEGER NOT NULL DEFAULT 0,"
                    + "[font_italic] INTEGER NOT NULL DEFAULT 0,"
                    + "[font_color] TEXT NOT NULL,"
                    + "[wordwrap] INTEGER NOT NULL DEFAULT 0,"
                    + "[edit_hidden] INTEGER NOT NULL DEFAULT 0,"
                    + "[word_spacing] Double NOT NULL Default 0.0,"
                    + "[line_spacing] Double NOT NULL Default 1.0"
                    + ")".Replace("\r", " ").Replace("\n", " ");

            command.CommandText = strSQL;
            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE IF NOT EXISTS PrintField ("
                    + "FieldID INTEGER PRIMARY KEY, DocumentID INTEGER NOT NULL DEFAULT 0, FieldName TEXT NOT NULL DEFAULT '',"
                    + "Left DOUBLE NOT NULL DEFAULT 0, Top DOUBLE NOT NULL DEFAULT 0, Width DOUBLE NOT NULL DEFAULT 0, Height DOUBLE NOT NULL DEFAULT 0,"
                    + "WordWrap INTEGER NOT NULL DEFAULT 0, RowSpacing DOUBLE NOT NULL DEFAULT 0, WordSpacing DOUBLE NOT NULL DEFAULT 0,"
                    + "DefaultValue TEXT NOT NULL DEFAULT '', EditHidden INTEGER NOT NULL DEFAULT 0, FUWID INTEGER NOT NULL DEFAULT 0,"
                    + "FontName TEXT NOT NULL DEFAULT '', FontSize DOUBLE NOT NULL DEFAULT 0, FontItalic INTEGER NOT NULL DEFAULT 0,"
                    + "FontBold INTEGER NOT NULL DEFAULT 0, ForeColor TEXT NOT NULL DEFAULT '', BondFieldID INTEGER NOT NULL DEFAULT 0)";
            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE IF NOT EXISTS PrintDocument ("
                    + "DocumentID INTEGER PRIMARY KEY, BookID INTEGER NOT NULL DEFAULT 0, Deleted INTEGER NOT NULL DEFAULT 0)";
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes the selected template and its fields to a fresh .dbt SQLite file: the template
        /// row under id 0 and category 0, a PrintDocument entry for id 0, and each field with
        /// DocumentID 0 and FUWID 0 but its own FieldID. bTemplateImport_ItemClick reads the
        /// template back from id 0.
        /// </summary>
        private void bTemplateExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The template's name is offered as the file name.
            string fileName = navGroupTemplate.SelectedItem.Content.ToString();
            
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

            dlg.DefaultExt = ".dbt";
            dlg.Filter = @"서식 가져오기/내보내기 (*.dbt)|*.dbt";

            dlg.AddExtension = true;
            dlg.ValidateNames = true;

            dlg.FileName = fileName;
            dlg.OverwritePrompt = true;


            dlg.Title = @"내보내기할 서식을 선택하세요.";

            if ((bool)!dlg.ShowDialog())
            {
                return;
            }

            fileName = dlg.FileName;

            FileInfo fIOdbt = new FileInfo(fileName);
            // An existing file, already confirmed by the overwrite prompt, is deleted so the
            // export starts from an empty database instead of adding to old tables.
            if (fIOdbt.Exists)
            {
                try
                {
                    fIOdbt.Delete();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("지정된 파일을 삭제할 수 없습니다.\n\nFilename: " + fileName + "\n\n" + ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }

            SQLiteConnection targetConnection = null;

            try
            {
                targetConnection = new SQLiteConnection(@"Data Source=" + fileName);
                targetConnection.Open();

                createDatabase(targetConnection);
                
                int iID = (int)navGroupTemplate.SelectedItem.Tag;

                // Template 정보 테이블에 쓰기
                DocumentTemplate ltTemplateR = new DocumentTemplate();
                // The readers here get no SetConnection call, unlike the writers, which are
                // pointed at the export file.
                ltTemplateR.LoadDocument(iID);

                if (ltTemplateR.LoadFromReader())
                {
                    DocumentTemplate ltTemplateW = new DocumentTemplate();
                    ltTemplateW.SetIsNew(true);
                    ltTemplateW.SetConnection(targetConnection);

                    ltTemplateW.DocumentID = 0;
                    ltTemplateW.CategoryID = 0;
                    ltTemplateW.DocumentName = ltTemplateR.DocumentName;
                    ltTemplateW.DocumentOrder = ltTemplateR.DocumentOrder;
                    ltTemplateW.Width = ltTemplateR.Width;
                    ltTemplateW.Height = ltTemplateR.Height;
                    ltTemplateW.TemplatePicture = ltTemplateR.TemplatePicture;
                    ltTemplateW.TemplatePictureFile = ltTemplateR.TemplatePictureFile;
                    ltTemplateW.Save();
                    ltTemplateW = null;
                }
                ltTemplateR.CloseReader();
                ltTemplateR = null;

                // Template 필드 테이블에 쓰기
                DocumentFieldRecord ltTemplateInfoR = new DocumentFieldRecord();
                ltTemplateInfoR.OpenReaderByDocumentId(iID);

                // The file's fields are read back through its PrintDocument, under id 0.
                DocumentFieldRecord ltTemplateDocumentW = new DocumentFieldRecord();
                ltTemplateDocumentW.SetConnection(targetConnection);
                ltTemplateDocumentW.InsertDocument(0);

                while (ltTemplateInfoR.LoadFromReader())
                {
                    DocumentFieldRecord ltTemplateInfoW = new DocumentFieldRecord();

                    ltTemplateInfoW.SetConnection(targetConnection);
                    ltTemplateInfoW.SetIsNew(true);
                    // FieldID and BondFieldID are copied unchanged, so the links between fields
                    // hold inside the file; import later moves both to free ids.
                    ltTemplateInfoW.FieldID = ltTemplateInfoR.FieldID;
                    ltTemplateInfoW.FieldName = ltTemplateInfoR.FieldName;
                    ltTemplateInfoW.BondFieldID = ltTemplateInfoR.BondFieldID;
                    ltTemplateInfoW.DefaultValue = ltTemplateInfoR.DefaultValue;
                    ltTemplateInfoW.DocumentID = 0;
                    ltTemplateInfoW.EditHidden = ltTemplateInfoR.EditHidden;
                    ltTemplateInfoW.FontBold = ltTemplateInfoR.FontBold;
                    ltTemplateInfoW.FontItalic= ltTemplateInfoR.FontItalic;
                    ltTemplateInfoW.FontName= ltTemplateInfoR.FontName;
                    ltTemplateInfoW.FontSize= ltTemplateInfoR.FontSize;
                    ltTemplateInfoW.ForeColor= ltTemplateInfoR.ForeColor;
                    ltTemplateInfoW.FUWID= 0;
                    ltTemplateInfoW.Left= ltTemplateInfoR.Left;
                    ltTemplateInfoW.Top= ltTemplateInfoR.Top;
                    ltTemplateInfoW.Width= ltTemplateInfoR.Width;
                    ltTemplateInfoW.Height= ltTemplateInfoR.Height;
                    ltTemplateInfoW.RowSpacing= ltTemplateInfoR.RowSpacing;
                    ltTemplateInfoW.WordSpacing= ltTemplateInfoR.WordSpacing;
                    ltTemplateInfoW.WordWrap= ltTemplateInfoR.WordWrap;
                    ltTemplateInfoW.Save();
                    ltTemplateInfoW = null;
                }

                ltTemplateInfoR.CloseReader();
                ltTemplateInfoR = null;

                // Setting the variable to null after a clean close keeps the finally block from
                // closing it a second time.
                targetConnection.Close();
                targetConnection = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show("서식을 내보낼 수 없습니다.\n" + ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                // Still set only when the export stopped partway; the file is then released.
                if (targetConnection != null)
                    targetConnection.Close();
            }
        }

        /// <summary>
        /// Adds the template stored in a .dbt file to the open database as a new template with a
        /// fresh id, copies its fields, and lists it in the template group.
        /// </summary>
        private void bTemplateImport_ItemClick(object sender, ItemClickEventArgs e)
        {
            string fileName = "";

            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            dlg.Title = "가져올 서식을 선택하세요.";
            dlg.DefaultExt = ".dbt";
            dlg.Filter = @"서식 가져오기/내보내기 (*.dbt)|*.dbt";

            if ((bool)!dlg.ShowDialog())
            {
                return;
            }

            fileName = dlg.FileName;

            SQLiteConnection targetConnection = null;

            int iDocumentID = 0;
            string strDocumentName = "";

            try
            {
                targetConnection = new SQLiteConnection(@"Data Source=" + fileName);
                targetConnection.Open();
                
                DocumentTemplate ltTemplateR = new DocumentTemplate();
                ltTemplateR.SetConnection(targetConnection);

                // Reads the template stored under id 0, the id export writes. A file with no
                // template under that id is refused below.
                ltTemplateR.LoadDocument(0);

                if (ltTemplateR.LoadFromReader())
                {
                    DocumentTemplate ltTemplateW = new DocumentTemplate();

                    // The new id is one more than ReadMaxOrder returns from the open database; for
                    // a result of 12 the template gets id 13, with order 0 and category 0.
                    iDocumentID = ltTemplateW.ReadMaxOrder();
                    iDocumentID++;
                
                    ltTemplateW.SetIsNew(true);
                    ltTemplateW.DocumentID = iDocumentID;
                    ltTemplateW.CategoryID = 0;
                    ltTemplateW.DocumentOrder = 0;
                    ltTemplateW.Width = ltTemplateR.Width;
                    ltTemplateW.Height = ltTemplateR.Height;
                    ltTemplateW.DocumentName = ltTemplateR.DocumentName;
                    ltTemplateW.TemplatePicture = ltTemplateR.TemplatePicture;
                    ltTemplateW.TemplatePictureFile = ltTemplateR.TemplatePictureFile;
                    strDocumentName = ltTemplateR.DocumentName;
                    ltTemplateW.Save();
                    ltTemplateW = null;

                    // A document entry is added in the open database for the new id, just as
                    // export adds one for id 0 in the file.
                    new DocumentFieldRecord().InsertDocument(iDocumentID);
                }
                ltTemplateR.CloseReader();

                ltTemplateR = null;

                // A value still at 0 means the file had no template under id 0; the return still
                // passes through finally, which closes the file.
                if (iDocumentID == 0)
                {
                    MessageBox.Show("서식을 가져올 수 없습니다.", App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                // Template 필드 테이블에 쓰기

                DocumentFieldRecord ltTemplateInfoR = new DocumentFieldRecord();
                ltTemplateInfoR.SetConnection(targetConnection);
                ltTemplateInfoR.OpenReaderByDocumentId(0);

                // The highest FieldID already in the open database is the offset for every
                // imported id. With a base of 120, field 3 bound to field 5 becomes field 123
                // bound to 125, and a bond of 0 stays 0.
                int iFieldIDBase = new DocumentFieldRecord().GetMaxFieldId();

                while (ltTemplateInfoR.LoadFromReader())
                {

                    DocumentFieldRecord ltTemplateInfoW = new DocumentFieldRecord();

                    ltTemplateInfoW.SetIsNew(true);
                    // Fields are attached to the new document id and keep their FUWID. Their FieldID,
                    // and a BondFieldID that is not 0, are moved past the database's highest FieldID,
                    // so they are free and the links between the fields still hold.
                    ltTemplateInfoW.DocumentID = iDocumentID;
                    ltTemplateInfoW.FieldID = ltTemplateInfoR.FieldID + iFieldIDBase;
                    ltTemplateInfoW.FieldName = ltTemplateInfoR.FieldName;
                    ltTemplateInfoW.BondFieldID = ltTemplateInfoR.BondFieldID == 0 ? 0 : ltTemplateInfoR.BondFieldID + iFieldIDBase;
                    ltTemplateInfoW.DefaultValue = ltTemplateInfoR.DefaultValue;
                    ltTemplateInfoW.EditHidden = ltTemplateInfoR.EditHidden;
                    ltTemplateInfoW.FontBold = ltTemplateInfoR.FontBold;
                    ltTemplateInfoW.FontItalic = ltTemplateInfoR.FontItalic;
                    ltTemplateInfoW.FontName = ltTemplateInfoR.FontName;
                    ltTemplateInfoW.FontSize = ltTemplateInfoR.FontSize;
                    ltTemplateInfoW.ForeColor = ltTemplateInfoR.ForeColor;
                    ltTemplateInfoW.FUWID = ltTemplateInfoR.FUWID;
                    ltTemplateInfoW.Left = ltTemplateInfoR.Left;
                    ltTemplateInfoW.Top = ltTemplateInfoR.Top;
                    ltTemplateInfoW.Width = ltTemplateInfoR.Width;
                    ltTemplateInfoW.Height = ltTemplateInfoR.Height;
                    ltTemplateInfoW.RowSpacing = ltTemplateInfoR.RowSpacing;
                    ltTemplateInfoW.WordSpacing = ltTemplateInfoR.WordSpacing;
                    ltTemplateInfoW.WordWrap = ltTemplateInfoR.WordWrap;
                    ltTemplateInfoW.Save();
                    ltTemplateInfoW = null;
                }

                ltTemplateInfoR.CloseReader();
                ltTemplateInfoR = null;

                targetConnection.Close();
                targetConnection = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show("서식을 가져올 수 없습니다.\n" + ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            finally
            {
                // Still set only when the import stopped partway; the file is then released.
                if (targetConnection != null)
                    targetConnection.Close();
            }

            // The item is added only after a complete import; every error path returns before
            // reaching this.
            NavBarItem newItem = new NavBarItem();

            newItem.Content = strDocumentName;
            newItem.Tag = iDocumentID;
            newItem.ImageSource = new BitmapImage(new Uri(@"/DocumentPrint;component/Images/Template.png", UriKind.Relative));
            navGroupTemplate.Items.Add(newItem);
        }

        /// <summary>
        /// Exports the values now in the ucDocument, passing it the selected template's name.
        /// </summary>
        private void bDocumentExportData_ItemClick(object sender, ItemClickEventArgs e)
        {
            string pText = navGroupTemplate.SelectedItem.Content.ToString();

            ucDocument currUC = (ucDocument)((DocumentPanel)dgMain.Items.ElementAt(0)).Control;

            currUC.DoExportData(pText);
        }

        /// <summary>
        /// Fills the document view from an XML file. The template named in root/m_Template/doc_name
        /// is found by its exact navigation text, opened when the document view is not showing, and
        /// then given the file's values.
        /// </summary>
        private void bDocumentImportData_ItemClick(object sender, ItemClickEventArgs e)
        {
            doCheckIfDirty();

            string fileName = "";

            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            dlg.Title = "가져올 데이터를 선택하세요.";
            dlg.DefaultExt = ".xml";
            dlg.Filter = @"XML (*.xml)|*.xml|모든 파일(*.*)|*.*";

            if ((bool)!dlg.ShowDialog())
            {
                return;
            }

            fileName = dlg.FileName;

            string templateName = "";

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch external entities or DTDs that the file
            // refers to.
            doc.XmlResolver = null;

            try
            {
                doc.Load(fileName);

                // Well-formed XML without this node is refused as not being a data file.
                XmlNode node = doc.SelectSingleNode("root/m_Template/doc_name");

                if (node != null)
                {
                    templateName = node.InnerText;
                }
                else
                {
                    MessageBox.Show("이 XML은 데이터 파일이 아닙니다.", App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("파일을 읽는 도중 오류가 발생했습니다.\n" + ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            bool isFound = false;

            // The first item whose text equals the name wins; the string comparison is
            // case-sensitive.
            for (int i = 0; i < navGroupTemplate.Items.Count; i++)
            {
                NavBarItem currentItem = (NavBarItem)navGroupTemplate.Items[i];

                if(currentItem.Content.ToString() == templateName)
                {
                    isFound = true;

                    navGroupTemplate.SelectedItem = currentItem;
                    _CurrentDocumentID = (int)currentItem.Tag;

                    // A reload is needed when the document view is not open, as in template or
                    // FUW mode, so that a ucDocument is at index 0 for the import.
                    if(ViewMode != ActiveWindow.Document)
                    {
                        bDocumentWrite_ItemClick(null, null);
                    }
                    break;
                }
            }

            if (isFound)
            {
                ucDocument currUC = (ucDocument)((DocumentPanel)dgMain.Items.ElementAt(0)).Control;
                currUC.DoImportData(fileName);

                bDocumentApply_ItemClick(null, null);
                return;
            }

            // Reached only when no template in the list has the file's name.
            MessageBox.Show("서식 ["+ templateName +"]을(을) 찾을 수 없습니다. 서식을 불러온 후 시도하세요.\n", App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// The home view timer pauses while the pointer is over the preview area and resumes when
        /// it leaves; Start begins a new full 8-second interval.
        /// </summary>
        private void cvDragSlct_MouseLeave(object sender, MouseEventArgs e)
        {
            // The timer is null when the start failed before it was made.
            if (timer != null)
                timer.Start();
        }

        private void cvDragSlct_MouseEnter(object sender, MouseEventArgs e)
        {
            if (timer != null)
                timer.Stop();
        }
    }
}
