/*
 * A WPF window type with no members of its own beyond Window.
 */
using System.Windows;

namespace Backoffice.UI.Views;

public class VehicleDetailWindow : Window
{
}
