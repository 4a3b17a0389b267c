/*
 * Checks the EC search dialog view model. Given a series, a customer and the lines already
 * attached per document, it should list only that customer's EC orders in that series that are not
 * canceled and still have a free line. Confirming a selection should close the dialog with that
 * document. Every other seeded document fails exactly one of those conditions.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Client.ViewModels;
using Shared.Data.Entities;
using Shared.DI.Infrastructure;
using Shared.Interfaces;
using Tests.Support;

namespace Tests.Client;

/// <summary>The EC search that EX attaches customer orders with.</summary>
public class DocumentECSearchDialogViewModelTests : DbTestBase
{
    [Fact]
    public async Task Lists_the_customers_EC_documents_of_the_series_with_lines_left_to_attach()
    {
        DocumentType ec = new() { Id = Guid.NewGuid(), Code = "EC" }, rf = new() { Id = Guid.NewGuid(), Code = "RF" };
        DocumentStatus open = new() { Id = Guid.NewGuid(), Code = "open" }, canceled = new() { Id = Guid.NewGuid(), Code = "canceled" };
        Series s1 = new() { Id = Guid.NewGuid() }, s2 = new() { Id = Guid.NewGuid() };
        Customer c1 = new() { Id = Guid.NewGuid() }, c2 = new() { Id = Guid.NewGuid() };
        // Builds an order with the given number of lines, numbered from 1, with every id set in
        // advance.
        Document Order(DocumentType type, Series series, Customer customer, DocumentStatus status, int lines) => new()
        {
            Id = Guid.NewGuid(), DocumentTypeId = type.Id, SeriesId = series.Id, CustomerId = customer.Id, DocumentStatusId = status.Id,
            DocumentLines = Enumerable.Range(1, lines).Select(n => new DocumentLine { Id = Guid.NewGuid(), LineNumber = n }).ToList(),
        };
        var partlyAttached = Order(ec, s1, c1, open, 2);
        var fullyAttached = Order(ec, s1, c1, open, 1);
        // The last four are decoys: another customer, another series, an RF type and a canceled
        // status.
        await AddAsync(ec, rf, open, canceled, s1, s2, c1, c2, partlyAttached, fullyAttached,
            Order(ec, s1, c2, open, 1), Order(ec, s2, c1, open, 1), Order(rf, s1, c1, open, 1), Order(ec, s1, c1, canceled, 1));
        // The view model is given no service in its constructor, so IDocumentService is registered
        // in ServiceLocator before the view model is built.
        ServiceLocator.Initialize(new ServiceCollection().AddSingleton(Get<IDocumentService>()).BuildServiceProvider());
        var attached = new Dictionary<Guid, List<Guid>>
        {
            [partlyAttached.Id!.Value] = [partlyAttached.DocumentLines![0].Id!.Value],
            [fullyAttached.Id!.Value] = [fullyAttached.DocumentLines![0].Id!.Value],
        };

        var viewModel = new DocumentECSearchDialogViewModel(s1.Id!.Value, c1.Id!.Value, attached);
        // Documents load in the background, so the test waits until the list fills.
        Assert.True(await SyncEnvironment.EventuallyAsync(() => Task.FromResult(viewModel.Documents.Count > 0)));
        (bool, Document?) closed = default;
        viewModel.RequestClose += (ok, document) => closed = (ok, document);
        viewModel.SelectedDocument = Assert.Single(viewModel.Documents);
        viewModel.SelectCommand.Execute(null);

        Assert.Equal(partlyAttached.Id, closed.Item2!.Id);
        Assert.True(closed.Item1);
    }
}
