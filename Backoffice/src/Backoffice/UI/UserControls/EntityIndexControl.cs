/*
 * Declares EntityIndexControl, a WPF UserControl subclass that adds no members.
 */
using System.Windows.Controls;

namespace Backoffice.UI.UserControls;

public class EntityIndexControl : UserControl
{
}
