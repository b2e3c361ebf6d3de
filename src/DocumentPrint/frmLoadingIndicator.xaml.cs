/*
 * Window whose constructor only loads its XAML-defined layout.
 */
using System.Windows;

namespace DocumentPrint
{
    public partial class frmLoadingIndicator : Window
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public frmLoadingIndicator()
        {
            InitializeComponent();
        }
    }
}
