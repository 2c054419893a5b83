// Stand-in for Sentry.Maui (not served by any registry here), written from its caller: MauiProgram
// calls UseSentry(options => ...) on the app builder, setting Dsn, sample rate, breadcrumbs, PII,
// a before-send callback and the environment. The options are the served Sentry SDK's; the SDK is
// started with them, but its transport keeps every envelope on this machine.
using Sentry.Extensibility;
using Sentry.Protocol.Envelopes;

namespace Sentry.Maui
{
    /// <summary>
    /// Sentry options of a MAUI app.
    /// </summary>
    public class SentryMauiOptions : SentryOptions
    {
    }

    /// <summary>
    /// Starting Sentry from the app builder.
    /// </summary>
    public static class SentryMauiAppBuilderExtensions
    {
        /// <summary>
        /// Runs the options callback, registers the options, and starts the Sentry SDK with them.
        /// Whatever the Dsn says, the SDK's transport is one that keeps the envelopes in memory.
        /// </summary>
        public static MauiAppBuilder UseSentry(this MauiAppBuilder builder, Action<SentryMauiOptions> configureOptions)
        {
            var options = new SentryMauiOptions();
            configureOptions?.Invoke(options);
            options.Transport = new LocalTransport();
            builder.Services.AddSingleton(options);
            SentrySdk.Init(options);
            return builder;
        }
    }

    /// <summary>
    /// A transport that sends nothing: it keeps the latest envelopes in memory.
    /// </summary>
    internal sealed class LocalTransport : ITransport
    {
        private const int MaxEnvelopes = 100;
        private readonly Queue<Envelope> _envelopes = new Queue<Envelope>();

        /// <summary>The envelopes kept, oldest first.</summary>
        internal IReadOnlyList<Envelope> Envelopes
        {
            get
            {
                lock (_envelopes)
                {
                    return _envelopes.ToList();
                }
            }
        }

        public Task SendEnvelopeAsync(Envelope envelope, CancellationToken cancellationToken = default)
        {
            lock (_envelopes)
            {
                _envelopes.Enqueue(envelope);
                while (_envelopes.Count > MaxEnvelopes)
                {
                    _envelopes.Dequeue();
                }
            }
            return Task.CompletedTask;
        }
    }
}
