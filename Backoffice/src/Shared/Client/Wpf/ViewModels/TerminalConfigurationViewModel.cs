/*
 * Drives a WPF screen for editing one terminal's configuration. The constructor takes its services
 * from the service locator, then starts loading without awaiting. Loading fetches the terminal by
 * id, wraps it in a TerminalModel, and fills the printer list and the pallet-label and document
 * report lists in parallel. Any load error, including a missing terminal, is shown in a dialog
 * rather than thrown. The generated Save command checks that a label printer is chosen, saves the
 * terminal, reloads the model from the saved result and, when the API client is connected, pushes
 * the update through its hub.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Reporting.Interfaces;
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Client.Models;
using Shared.Client.Wpf.Helper;
using Shared.Data.Entities;
using Shared.DI.Infrastructure;
using Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading.Tasks;

namespace Shared.Client.Wpf.ViewModels;

public partial class TerminalConfigurationViewModel : ObservableObject
{
    private readonly IApiClient _apiClient;
    private readonly IMessageDialogManager _messageDialogManager;
    private readonly IPrintingService _printingService;
    private readonly ITerminalService _terminalService;
    private readonly IReportFileService _reportFileService;

    /// <summary>
    /// The toolkit generates an observable TerminalModel property from this field; it stays null
    /// until the asynchronous load sets it.
    /// </summary>
    [ObservableProperty]
    private TerminalModel terminalModel;


    /// <summary>
    /// Each collection is a single instance that is cleared and refilled, so bound controls get
    /// Clear and Add notifications instead of a new reference.
    /// </summary>
    [ObservableProperty]
    public ObservableCollection<string> printers = new ObservableCollection<string>();


    [ObservableProperty]
    public ObservableCollection<ReportFile> documentReports = new ObservableCollection<ReportFile>();


    [ObservableProperty]
    public ObservableCollection<ReportFile> labelReports = new ObservableCollection<ReportFile>();



    public TerminalConfigurationViewModel(Guid terminalId)
    {
        _apiClient = ServiceLocator.GetRequiredService<IApiClient>();
        _messageDialogManager = ServiceLocator.GetRequiredService<IMessageDialogManager>();
        _printingService = ServiceLocator.GetRequiredService<IPrintingService>();
        _terminalService = ServiceLocator.GetRequiredService<ITerminalService>();
        _reportFileService = ServiceLocator.GetRequiredService<IReportFileService>();

        // The constructor returns before any data arrives; InitializeAsync catches its own
        // exceptions, so the discarded task does not carry an unobserved failure.
        _ = InitializeAsync(terminalId);
    }

    private async Task InitializeAsync(Guid terminalId)
    {
        try
        {
            var terminal = await _terminalService.FindByIdAsync(terminalId);
            if (terminal is null)
            {
                // Thrown only to reach the catch below, which shows the message in an error
                // dialog.
                throw new Exception("Terminal não encontrado");
            }

            LoadTerminal(terminal);

            await RefreshData();
        }
        catch (Exception ex)
        {
            _messageDialogManager.Show(ex.Message, $"Erro interno ao iniciar: {ex.Message}", MessageDialogButton.OK, MessageDialogIcon.Error);
        }
    }

    protected void LoadTerminal(Terminal terminal)
    {
        TerminalModel = new TerminalModel(terminal);
    }

    protected async Task RefreshData()
    {
        // The three loads run concurrently; each one writes only its own collection, and only
        // inside its UI-thread callback.
        await Task.WhenAll([
            RefreshPrinters(),
            RefreshLabelReports(),
            RefreshDocumentReports()
        ]);
    }

    protected async Task RefreshPrinters()
    {
        // GetPrinters is called inside the UI-thread callback, so the lookup runs on the UI thread
        // together with the collection update.
        await UIThreadHelper.RunOnUIThreadAsync(() =>
        {
            var printers = _printingService.GetPrinters();

            Printers.Clear();
            foreach (var option in printers)
            {
                Printers.Add(option);
            }
        });
    }


    protected async Task RefreshLabelReports()
    {
        // The report list is fetched before switching threads, so only the collection changes run
        // on the UI thread.
        var labelReports = await _reportFileService.GetByTypeIdAsync(ReportType.PalletLabels);

        await UIThreadHelper.RunOnUIThreadAsync(() =>
        {
            LabelReports.Clear();
            foreach (var file in labelReports)
            {
                LabelReports.Add(file);
            }
        });
    }


    protected async Task RefreshDocumentReports()
    {
        var documentReports = await _reportFileService.GetByTypeIdAsync(ReportType.Documents);

        await UIThreadHelper.RunOnUIThreadAsync(() =>
        {
            DocumentReports.Clear();
            foreach (var file in documentReports)
            {
                DocumentReports.Add(file);
            }
        });
    }

    protected async Task<bool> Validate()
    {
        // This is the only check; with a label printer set, every other value passes.
        if (TerminalModel.LabelPrinter is null)
        {
            _messageDialogManager.Show("Impressora vazia ou inválida", "Erro validação", MessageDialogButton.OK, MessageDialogIcon.Error);
            return false;

        }

        return await Task.FromResult(true);
    }


    [RelayCommand]
    public async Task Save()
    {
        if (!await Validate())
        {
            return;
        }


        var terminal = TerminalModel.GetTerminal();

        // Chosen before saving because the terminal returned by SaveAsync replaces the local one;
        // a null Id means the record is new.
        var message = terminal.Id is null ? "Registo Criado!" : "Registo Atualizado!";
        try
        {
            terminal = await _terminalService.SaveAsync(terminal);


            // Reloading from the returned terminal means a later save starts from what SaveAsync
            // gave back, not from the unsaved copy.
            LoadTerminal(terminal);

            _messageDialogManager.Show(message, "Successo", MessageDialogButton.OK, MessageDialogIcon.Information);

            // The hub broadcast is best-effort: its errors are dropped, since the record is
            // already saved and the success dialog already shown.
            if (_apiClient.IsConnected)
            {
                try
                {
                    await _apiClient.Hub.Terminal_UpdateAsync(terminal);

                }
                catch { }
            }
        }
        catch (Exception ex)
        {
            var sb = new StringBuilder();

            // Walks the inner-exception chain so that wrapped causes are also shown; an outer "A"
            // wrapping "B" yields "Erro: A" and "B" on separate lines.
            while (ex != null)
            {
                sb.AppendLine(ex.Message);
                ex = ex.InnerException;
            }

            _messageDialogManager.Show("Erro: " + sb, "Erro", MessageDialogButton.OK, MessageDialogIcon.Exclamation);

            return;
        }
    }
}
