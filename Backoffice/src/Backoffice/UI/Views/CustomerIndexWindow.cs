/*
 * Declares CustomerIndexWindow, a WPF Window subclass that adds no members.
 */
using System.Windows;

namespace Backoffice.UI.Views;

public class CustomerIndexWindow : Window
{
}
