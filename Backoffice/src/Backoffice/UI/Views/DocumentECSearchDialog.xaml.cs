/*
 * WPF dialog that binds a search view model and closes when the view model asks, keeping the
 * chosen document in Result for the caller.
 */
using Shared.Client.Interfaces;
using Shared.Client.ViewModels;
using Shared.Data.Entities;
using System.Windows;

namespace Backoffice.UI.Views
{
	public partial class DocumentECSearchDialog : Window, IDocumentECSearchDialog
	{
		public Document? Result { get; set; }

		public DocumentECSearchDialog(DocumentECSearchDialogViewModel viewModel)
		{
			InitializeComponent();
			DataContext = viewModel;
			viewModel.RequestClose += ViewModel_RequestClose;
		}

		private void ViewModel_RequestClose(bool hasResult, Document? result)
		{
			Result = result;
			// Setting DialogResult closes a window opened with ShowDialog, so Result is assigned
			// first.
			DialogResult = hasResult;
		}
	}
}
