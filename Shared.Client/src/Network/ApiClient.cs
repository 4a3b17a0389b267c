/*
 * Builds a SignalR hub connection from the server URL in the loaded settings and exposes IApiHub
 * as a runtime proxy whose calls become hub invocations. The constructor reads the settings, so it
 * throws when settings.json is missing. ConnectAsync must run before hub calls can succeed.
 * Connected fires after the first start and after each automatic reconnect, so subscribers can
 * reload their state.
 */
using System.Reflection;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Shared.Client.Interfaces;
using Shared.Client.Managers;

namespace Shared.Client.Network;

/// <summary>
/// SignalR client of the API server at the settings' ServerUrl.
/// </summary>
public class ApiClient : IApiClient
{
    private readonly HubConnection _connection;

    public ApiClient(SettingsManager settingsManager)
    {
        var settings = settingsManager.LoadSettings();
        _connection = new HubConnectionBuilder()
            .WithUrl(settings.ServerUrl)
            .WithAutomaticReconnect()
            // Objects that several others share, such as a new pallet on many allocations, stay one object.
            .AddJsonProtocol(o => o.PayloadSerializerOptions.ReferenceHandler = ReferenceHandler.Preserve)
            .Build();
        _connection.Reconnected += _ =>
        {
            Connected?.Invoke();
            return Task.CompletedTask;
        };
        Hub = HubProxy.Create(_connection);
    }

    public IApiHub Hub { get; }

    public bool IsConnected => _connection.State == HubConnectionState.Connected;

    public event Action? Connected;

    public async Task ConnectAsync(CancellationToken cancellationToken = default)
    {
        await _connection.StartAsync(cancellationToken);
        Connected?.Invoke();
    }

    /// <summary>
    /// Turns each IApiHub call into a hub invocation of the method's name with its arguments.
    /// </summary>
    public class HubProxy : DispatchProxy
    {
        private static readonly MethodInfo InvokeTyped = typeof(HubProxy).GetMethod(nameof(InvokeAsync), BindingFlags.NonPublic | BindingFlags.Static)!;

        private HubConnection _connection = null!;

        public static IApiHub Create(HubConnection connection)
        {
            var proxy = DispatchProxy.Create<IApiHub, HubProxy>();
            ((HubProxy)proxy)._connection = connection;
            return proxy;
        }

        protected override object? Invoke(MethodInfo? method, object?[]? args)
        {
            // A method returning plain Task is invoked with no result type; every other return
            // type is treated as Task<T>.
            if (method!.ReturnType == typeof(Task))
                return _connection.InvokeCoreAsync(method.Name, args ?? []);

            // For a method returning Task<Product>, the result type is Product, and the generic
            // InvokeAsync is built for that type so the awaited hub result is cast to it.
            var resultType = method.ReturnType.GetGenericArguments()[0];
            return InvokeTyped.MakeGenericMethod(resultType).Invoke(null, [_connection, method.Name, args ?? []]);
        }

        /// <summary>
        /// Reached only through reflection from Invoke, which looks up this method by its nameof
        /// name.
        /// </summary>
        private static async Task<T> InvokeAsync<T>(HubConnection connection, string methodName, object?[] args)
        {
            return (T)(await connection.InvokeCoreAsync(methodName, typeof(T), args))!;
        }
    }
}
