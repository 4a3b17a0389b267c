/*
 * Declares ReportNameDialog, a WPF Window subclass that adds no members.
 */
using System.Windows;

namespace Backoffice.UI.Views.Dialogs;

public class ReportNameDialog : Window
{
}
