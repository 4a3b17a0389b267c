/*
 * A WPF window type that declares no members beyond those of Window.
 */
using System.Windows;

namespace Backoffice.UI.Views;

public class DocumentRMIndexWindow : Window
{
}
