// Stands in for the cloud service: starts the local cloud stand-in (CloudService) from the command line.

namespace CloudServer
{
    public static class Program
    {
        /// <summary>
        /// dotnet run --project stubs/CloudServer -- [address] [data folder]; the address defaults to
        /// http://127.0.0.1:5080/, the data folder to CloudServer under the local application data
        /// folder (~/.local/share/CloudServer).
        /// </summary>
        public static async Task Main(string[] args)
        {
            var url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            var dataFolder = args.Length > 1 ? args[1] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CloudServer");

            await using var service = await CloudService.StartAsync(url, dataFolder);
            Console.WriteLine($"Cloud stand-in at {service.Url}, account {CloudAccount.UserName}, data in {service.DataFolder}");

            // Runs until Ctrl+C or SIGTERM.
            await service.WaitForShutdownAsync();
        }
    }
}
