using System.Net;
using System.Net.Sockets;
using System.Reflection;

// The app, its containers, the hub, the mock loggers and the command parser's current command are
// one per process, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>
    /// The host the start installs first (stubs/MauiHost), with its data folder (preferences,
    /// database, files) in a folder of this test run rather than the user's.
    /// </summary>
    internal static class TestHost
    {
        static TestHost()
        {
            Environment.SetEnvironmentVariable(MauiHost.HostPlatform.DataFolderVariable,
                Path.Combine(Path.GetTempPath(), "program-tests-" + Environment.ProcessId));
        }

        public static string Install()
        {
            MauiHost.HostPlatform.Install();
            return MauiHost.HostPlatform.DataFolder;
        }
    }

    /// <summary>
    /// A logger that drops everything, for classes built outside the SDK container.
    /// </summary>
    public class NullLogger : DispatchProxy
    {
        public static T Create<T>() where T : class => DispatchProxy.Create<T, NullLogger>();

        protected override object Invoke(MethodInfo targetMethod, object[] args) =>
            targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
    }

    /// <summary>
    /// A local HTTP server on 127.0.0.1 standing in for the cloud: it answers every request with
    /// the reply given and keeps what it received.
    /// </summary>
    public sealed class FakeCloud : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<HttpListenerRequest, string, (int Status, string Body)> _reply;

        public FakeCloud(Func<HttpListenerRequest, string, (int Status, string Body)> reply)
        {
            _reply = reply;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            _ = Task.Run(ServeAsync);
        }

        public string Url { get; }

        public List<(string Method, string Path, string Authorization, string Body)> Requests { get; } = new();

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                string body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
                lock (Requests)
                {
                    Requests.Add((context.Request.HttpMethod, context.Request.Url.AbsolutePath, context.Request.Headers["Authorization"], body));
                }

                var (status, reply) = _reply(context.Request, body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                var bytes = System.Text.Encoding.UTF8.GetBytes(reply ?? "");
                await context.Response.OutputStream.WriteAsync(bytes);
                context.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();
    }
}
