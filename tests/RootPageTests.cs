using System;
using System.IO;
using System.Net;
using Xunit;

namespace ixvevo.Tests
{
	// The site root page (013 default.aspx) fetched from the running web host (./start.sh), asked for under a host
	// name of its own: both addresses it shows must name that host.
	public class RootPageTests
	{
		const string HostName = "sam.example.test";

		static string GetRootPage(string scheme, string portSetting)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(
				scheme + "://" + Stack.Setting("SAM_HOST") + ":" + Stack.Setting(portSetting) + "/");
			request.Host = HostName;
			// start.sh makes a self-signed certificate for the TLS listener.
			request.ServerCertificateValidationCallback = delegate { return true; };
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
			{
				Assert.Equal(HttpStatusCode.OK, response.StatusCode);
				return reader.ReadToEnd();
			}
		}

		[Fact]
		public void RootPage_LinksWebclientAndAdminLoginOfRequestedHost()
		{
			string page = GetRootPage("http", "SAM_HTTP_PORT");
			Assert.Contains("href=\"http://" + HostName + "/webclient\"", page);
			Assert.Contains("href=\"https://" + HostName + "/manage/login.aspx\"", page);
		}

		[Fact]
		public void RootPage_OverHttps_WebclientLinkKeepsTheRequestsScheme()
		{
			string page = GetRootPage("https", "SAM_HTTPS_PORT");
			Assert.Contains("href=\"https://" + HostName + "/webclient\"", page);
			Assert.Contains("href=\"https://" + HostName + "/manage/login.aspx\"", page);
		}
	}
}
