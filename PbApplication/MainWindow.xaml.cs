namespace PbApplication
{
    using System.Windows;
    using PbAreas;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow(StatusChangedType status)            
        {
        }
    }
}
