// Placeholders so that this branch builds until the screens' own branch ("views") replaces them;
// that branch deletes this file when it merges.
using System.Windows;

namespace Backoffice
{
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            new App().Run();
        }
    }
}

namespace Backoffice.UI.ViewModels
{
    public class MainWindowVM
    {
    }

    public class ProductionVM
    {
    }
}

namespace Backoffice.UI.Views
{
    public class MainWindow : Window
    {
    }

    public class ProductionWindow : Window
    {
    }

    public class TerminalDetailWindow : Window
    {
    }

    public class DocumentGRDetailWindow : Window
    {
    }

    public class DocumentRFDetailWindow : Window
    {
    }

    public class DocumentEXDetailWindow : Window
    {
    }
}
