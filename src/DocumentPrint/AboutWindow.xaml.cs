namespace DocumentPrint
{
    using System.Reflection;
    using System.Windows;

    /// <summary>
    /// 정보: the program's name, version and registration state as App holds them.
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            this.InitializeComponent();

            txtTitle.Text = App.Title;
            txtVersion.Text = "버전 " + Assembly.GetExecutingAssembly().GetName().Version;
            txtRegistration.Text = App.Registered ? "등록: " + App.LicensedEmail : "미등록";
        }

        private void cmdClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
