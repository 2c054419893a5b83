/*
 * Wraps a SignalR hub connection that reconnects automatically and writes its lifecycle events to
 * the logger. The constructor builds the connection for the given URL, hooks the closed,
 * reconnecting and reconnected events, then starts connecting without waiting. Only a failed start
 * is logged. Each handler fetches the logger lazily from the shared NorsaFen instance before first
 * use.
 */
using Microsoft.AspNetCore.SignalR.Client;
using LorraVex.Logs;
using System;
using System.Threading.Tasks;

namespace LorraVex
{
    public class SignalRClient
    {
        public HubConnection HubConnection;
        private ILogger _logger;


        public SignalRClient(string url)
        {
            HubConnection = new HubConnectionBuilder()
                .WithUrl(url)
            .WithAutomaticReconnect()
                          .Build();
            HubConnection.Closed += HubConnection_Closed;
            HubConnection.Reconnected += HubConnection_Reconnected;
            HubConnection.Reconnecting += HubConnection_Reconnecting;

            // The start is not awaited, so the constructor returns before the connection is up;
            // this continuation runs only when starting faults.
            HubConnection.StartAsync().ContinueWith(t =>
            {
                CheckIfLoggerIsPresent();
                _logger.Information("Hub Connection failed to start. | Exception was => " + t.Exception?.GetBaseException().StackTrace);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        private Task HubConnection_Reconnecting(Exception arg)
        {
            CheckIfLoggerIsPresent();

            _logger.Information("Hub is Reconnecting. ConnectionID : " + HubConnection.ConnectionId + " | Exception was => " + arg?.StackTrace);

            return Task.CompletedTask;
        }

        private Task HubConnection_Reconnected(string arg)
        {
            CheckIfLoggerIsPresent();

            _logger.Information("Hub Connection was Re-established. ConnectionID : " + HubConnection.ConnectionId + " | New ConnectionID is : " + arg);

            return Task.CompletedTask;
        }

        private Task HubConnection_Closed(Exception arg)
        {
            CheckIfLoggerIsPresent();

            _logger.Information("Hub Connection is Closed. ConnectionID : " + HubConnection.ConnectionId + " " + (arg == null ? "" : "| Exception was => " + arg.StackTrace));

            return Task.CompletedTask;
        }

        /// <summary>
        /// Because the logger is resolved here and not in the constructor, building the client
        /// never touches NorsaFen.Current; the logger is fetched once, on the first event or failed
        /// start.
        /// </summary>
        private void CheckIfLoggerIsPresent()
        {
            if (_logger == null)
                _logger = NorsaFen.Current.Logger;
        }
    }
}
