using LorraVex.Platform.Network;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Maui.Networking;

namespace LorraVex.Common.Platform.Network
{
	public class BaseNetworkService : INetworkService
	{
		protected virtual void OnConnectivityChanged(object sender, bool hasNetworkAccess)
		{
			ConnectivityChanged?.Invoke(sender, hasNetworkAccess);
		}

		public event EventHandler<bool> ConnectivityChanged;

		public IList<NetworkProfile> ConnectionProfiles
		{
			get
			{
				var list = new List<NetworkProfile>();
				foreach (var profile in Microsoft.Maui.Networking.Connectivity.ConnectionProfiles)
				{
					list.Add(Enum.Parse<NetworkProfile>(profile.ToString()));
				}

				return list;
			}
		}

		public bool HasNetworkAccess()
		{
			return Microsoft.Maui.Networking.Connectivity.NetworkAccess == NetworkAccess.Internet;
		}

		/// <summary>
		/// True only when exactly one profile exists and it is Cellular.
		/// </summary>
		public bool IsCellularOnly()
		{
			return Microsoft.Maui.Networking.Connectivity.ConnectionProfiles.Count() == 1 &&
			       Microsoft.Maui.Networking.Connectivity.ConnectionProfiles.Contains(
				       ConnectionProfile.Cellular);
		}

		/// <summary>
		/// Returns false on any exception. No timeout is applied to the client, so msTimeout has no
		/// effect. The internet is probed at the account's own server, the one the cloud calls go to.
		/// </summary>
		public async Task<bool> IsReachable(string url = "https://www.google.com", int msTimeout = 5000)
		{
			try
			{
				if (url == "https://www.google.com")
				{
					url = NorsaFen.Current.CloudManager.HOBOlink.WebServiceUrl;
				}

				// First check basic connectivity
				if (Microsoft.Maui.Networking.Connectivity.Current.NetworkAccess != NetworkAccess.Internet)
				{
					return false;
				}

				// Simple HEAD request
				using (var client = new HttpClient())
				{
					var request = new HttpRequestMessage(HttpMethod.Head, url);
					// Success means a 2xx response to a HEAD request, so a server that rejects
					// HEAD counts as unreachable.
					var response = await client.SendAsync(request);
					return response.IsSuccessStatusCode;
				}
			}
			catch
			{
				return false;
			}
		}
	}
}
