using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace ixvevo.Tests
{
	// The admin console's resources screens (008: manageresources.aspx and its popups, ManageResourceGroups.aspx,
	// manageaccessdevices.aspx, managemlos.aspx) over https as the signed-in administrator (tests/ManageConsole.cs),
	// on resources their agents register through the resource service (002).
	public class ManageResourcesTests
	{
		const string List = "manageresources.aspx?nMode=1";

		// Registers a machine as its agent does; a session makes it in use, the state Shutdown offline.
		static string Register(string state, string session = "", string host = null)
		{
			host = host ?? "mr" + Guid.NewGuid().ToString("N").Substring(0, 8);
			string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
				"<RegisterEventL xmlns=\"http://www.hp.com-cci-telrinia\"><State>" + state + "</State><Data><Hostname>" + host + "</Hostname>" +
				"<Description>Test desk</Description><L3Address>10.1.2.8</L3Address><L2Address /><SubnetMasks /><Gateways /><SerialTag>" + host +
				"</SerialTag><AssetTag /><ServicePort>3389</ServicePort><OSLCID>0</OSLCID><Roles><Role>Desktops</Role></Roles>" +
				"<ActiveUsers>" + session + "</ActiveUsers></Data><Reason>EventFired</Reason><LCID>1033</LCID><Agent>agent/1.0</Agent></RegisterEventL></soap:Body></soap:Envelope>";
			WebClient client = new WebClient();
			client.Headers["Content-Type"] = "text/xml; charset=utf-8";
			client.Headers["SOAPAction"] = "\"http://www.hp.com-cci-telrinia/RegisterEventL\"";
			Assert.Contains("<ResultCode>0</ResultCode>", client.UploadString("http://" + Stack.Setting("SAM_HOST") + ":" + Stack.Setting("SAM_HTTP_PORT") + "/resource/query.asmx", envelope));
			return host;
		}

		// The resource list searched for the host name.
		static string Search(ManageConsole console, string host)
		{
			return console.Post(List, console.Get(List), new Dictionary<string, string> { { "SrsSearch", "Search" }, { "txtResourceDesc", host } });
		}

		// Ticks the first row of the list and posts the operation (as the page's script does).
		static string Operate(ManageConsole console, string page, string operation, Dictionary<string, string> fields = null)
		{
			fields = fields ?? new Dictionary<string, string>();
			fields[Regex.Match(page, "name=\"(ASPxGridRsrs\\$R0C\\d+\\$chk\\d+)\"").Groups[1].Value] = "on";
			fields["txtButtonClick"] = operation;
			return console.Post(List, page, fields);
		}

		// The stack's run folder (SAM_RUN, else .run beside stack.env): the stand-ins' logs and the directory's database.
		static string RunFolder()
		{
			string run = Environment.GetEnvironmentVariable("SAM_RUN");
			for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); run == null; dir = dir.Parent)
				if (File.Exists(Path.Combine(dir.FullName, "stack.env")))
					run = Path.Combine(dir.FullName, ".run");
			return run;
		}

		// Changes the directory stand-in's accounts, as its administrator does.
		static void Samba(string arguments)
		{
			string samba = Path.Combine(RunFolder(), "samba");
			using (Process tool = Process.Start(new ProcessStartInfo("samba-tool", arguments + " -H \"" + Path.Combine(samba, "private", "sam.ldb") +
				"\" --configfile=\"" + Path.Combine(samba, "etc", "smb.conf") + "\"") { UseShellExecute = false }))
			{
				tool.WaitForExit();
				Assert.Equal(0, tool.ExitCode);
			}
		}

		static string ResourceID(string host)
		{
			return (string)ManageConsole.Scalar("select ResourceID from Resources where InternalHostName = @h", new SqlParameter("@h", host));
		}

		[Fact]
		public void RegisteredResource_IsListedWithState_AndIsDisabledAndEnabled()
		{
			string host = Register("UserLogon", "<Session><Username>plainuser</Username><Domain>SAMDOM</Domain><State>InUseActive</State></Session>");
			ManageConsole console = ManageConsole.SignInAdministrator();
			string page = Search(console, host);
			Assert.Matches("(?s)" + host + "</td>.*?<img src='img/inuse_15.jpg' title='In-Use'.*?>True<", page);

			page = Operate(console, page, "Disable");
			Assert.Matches("(?s)" + host + "</td>.*?>False<", page);
			Assert.Equal(0, Convert.ToInt32(ManageConsole.Scalar("select Enabled from Resources where InternalHostName = @h", new SqlParameter("@h", host))));
			page = Operate(console, page, "Enable");
			Assert.Matches("(?s)" + host + "</td>.*?>True<", page);
		}

		// The agents' port (setting CommPort) is where SyncDAS sends the resynchronization: here the test's socket.
		[Fact]
		public void Synchronize_ReachesTheResourcesAgent()
		{
			string host = Register("Startup");
			ManageConsole console = ManageConsole.SignInAdministrator();
			using (UdpClient agent = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			{
				agent.Client.ReceiveTimeout = 15000;
				object port = ManageConsole.Scalar("select FieldValue from Configuration where FieldName = 'CommPort'");
				ManageConsole.Scalar("update Configuration set FieldValue = @p where FieldName = 'CommPort'",
					new SqlParameter("@p", ((IPEndPoint)agent.Client.LocalEndPoint).Port.ToString()));
				try
				{
					Operate(console, Search(console, host), "Synchronize");
				}
				finally
				{
					ManageConsole.Scalar("update Configuration set FieldValue = @p where FieldName = 'CommPort'", new SqlParameter("@p", port));
				}
				IPEndPoint from = null;
				Assert.Equal("DaS", Encoding.ASCII.GetString(agent.Receive(ref from), 0, 3));
			}
			Assert.Equal("samadmin@samdom.test", ManageConsole.Scalar("select SyncUser from SyncInfo where Address = '127.0.0.1'"));
		}

		// The popup hands title and message to the list, which logs the operation and queues the message.
		[Fact]
		public void SendMessage_IsLogged_AndHandedToComputerManagement()
		{
			string host = Register("Startup"), text = "Back at " + Guid.NewGuid().ToString("N");
			ManageConsole console = ManageConsole.SignInAdministrator();
			string popup = console.Get("pop_SendMessage.aspx?browser=other");
			popup = console.Post("pop_SendMessage.aspx?browser=other", popup, new Dictionary<string, string> {
				{ "txtMessageTitle", "Maintenance" }, { "txtMessage", text }, { "btnSend", "Send" } });
			Assert.Contains("getElementById(\"txtMessage\").value =\"" + text + "\"", popup);

			Operate(console, Search(console, host), "Send Message", new Dictionary<string, string> {
				{ "txtMessageTitle", "Maintenance" }, { "txtMessage", text }, { "txtTimeout", "0" } });
			Assert.Equal(1, Convert.ToInt32(ManageConsole.Scalar("select count(*) from AuditLog where Source = @h",
				new SqlParameter("@h", host))));
			Assert.Contains("message \"Maintenance\" to 127.0.0.1 (0 s): " + text, File.ReadAllText(Path.Combine(RunFolder(), "computermanagement.log")));
		}

		// A restart is logged as a restart and queued for the resource.
		[Fact]
		public void Restart_IsLoggedAsRestart_AndHandedToComputerManagement()
		{
			string host = Register("Startup");
			ManageConsole console = ManageConsole.SignInAdministrator();
			Operate(console, Search(console, host), "Restart");
			Assert.StartsWith("Restart requested for " + host + "/", (string)ManageConsole.Scalar("select Description from AuditLog where Source = @h",
				new SqlParameter("@h", host)));
			Assert.Contains("Restart 127.0.0.1 (forced)", File.ReadAllText(Path.Combine(RunFolder(), "computermanagement.log")));
		}

		// The command goes out under the administrator's own logon: an account disabled since sign-in is refused, and the page says so.
		[Fact]
		public void Restart_WithTheSessionsLogonRefused_ShowsTheError()
		{
			string host = Register("Startup"), user = "mr" + Guid.NewGuid().ToString("N").Substring(0, 8), page;
			Samba("user create " + user + " \"" + Stack.Setting("SAM_AD_SEED_PASSWORD") + "\" --userou=\"OU=SAM Users\"");
			ManageConsole.Sql("insert into Users (UserID, TypeInt, UPN) values (@p0, 0, @p1)", "SAMDOM:" + user, user + "@samdom.test");
			ManageConsole.Sql("insert into UserRoles (UserID, RID) values (@p0, 'Administrator')", "SAMDOM:" + user);
			try
			{
				ManageConsole console = ManageConsole.SignIn("SAMDOM\\" + user, Stack.Setting("SAM_AD_SEED_PASSWORD"), out page);
				page = Search(console, host);
				Samba("user disable " + user);
				Assert.Matches("id=\"lblResourceError\"[^>]*>Logon failure<", Operate(console, page, "Restart"));
			}
			finally
			{
				ManageConsole.Sql("delete from Users where UserID = @p0", "SAMDOM:" + user);
				Samba("user delete " + user);
			}
		}

		// Only offline resources are deleted.
		[Fact]
		public void Delete_KeepsAnOnlineResource_AndRemovesAnOfflineOne()
		{
			string host = Register("Startup");
			ManageConsole console = ManageConsole.SignInAdministrator();
			Assert.Contains(">" + host + "</td>", Operate(console, Search(console, host), "Delete"));

			Register("Shutdown", "", host);
			Assert.DoesNotContain(">" + host + "</td>", Operate(console, Search(console, host), "Delete"));
			Assert.Null(ResourceID(host));
		}

		[Fact]
		public void ResourceGroup_IsCreated_GivenToAResource_AndDeleted()
		{
			string host = Register("Startup"), group = "Group " + host;
			ManageConsole console = ManageConsole.SignInAdministrator();
			const string Popup = "pop_ResourceGroup.aspx?browser=other";
			string page = console.Get(Popup);
			Assert.Contains("Please enter an asset group name.", console.Post(Popup, page, new Dictionary<string, string> {
				{ "txtResourceGroupID", " " }, { "txtButtonClick", "Save" } }));
			Assert.Contains("ResourceGroups(16)", console.Post(Popup, page, new Dictionary<string, string> {
				{ "txtResourceGroupID", group }, { "txtDescription", "Lab desks" }, { "txtButtonClick", "Save" } }));

			string assign = "pop_RsrsResourceGroups.aspx?NumSelected=1&ResourceID=" + ResourceID(host) + "&browser=other";
			Assert.Contains("\"Asset Group Assignment\"", console.Post(assign, console.Get(assign), new Dictionary<string, string> {
				{ "dlbResourceGroups$invSelected", group + "\u0003" }, { "txtButtonClick", "Save" } }));
			Operate(console, Search(console, host), "Asset Group Assignment");
			Assert.Contains(">" + group + "<", console.Get("pop_Details.aspx?ResourceID=" + ResourceID(host) + "&browser=other"));

			const string Groups = "ManageResourceGroups.aspx?nMode=16";
			page = console.Get(Groups);
			string box = Regex.Match(page, "name=\"(ASPxGridhpSAM\\$R\\d+C\\d+\\$chk\\d+)\"[^>]*>(?:(?!<tr).)*?" + Regex.Escape(group), RegexOptions.Singleline).Groups[1].Value;
			Assert.DoesNotContain(">" + group + "<", console.Post(Groups, page, new Dictionary<string, string> { { box, "on" }, { "txtButtonClick", "Delete" } }));
			Assert.DoesNotContain(">" + group + "<", console.Get("pop_Details.aspx?ResourceID=" + ResourceID(host) + "&browser=other"));
		}

		[Fact]
		public void AccessDevice_AndMonitorLayout_AreCreatedAndListed()
		{
			string serial = "AD" + Guid.NewGuid().ToString("N").Substring(0, 8), layout = serial + "-wide";
			ManageConsole console = ManageConsole.SignInAdministrator();
			const string Mlo = "pop_MLO.aspx?browser=other", Device = "pop_AccessDevice.aspx?browser=other";
			Assert.Contains("mlos(4)", console.Post(Mlo, console.Get(Mlo), new Dictionary<string, string> {
				{ "txtMLOID", layout }, { "txtDescription", "Two monitors" }, { "txtButtonClick", "Save" } }));
			Assert.Contains(">Two monitors<", console.Get("managemlos.aspx?nMode=4"));
			// Opened without a query string, the page lists the layouts too, the administrator still signed in.
			Assert.Contains(">Two monitors<", console.Get("managemlos.aspx"));
			Assert.EndsWith("/manage/managemlos.aspx", console.LastUrl);

			Assert.Contains("AccessDevices(3)", console.Post(Device, console.Get(Device), new Dictionary<string, string> {
				{ "txtSerialNumber", serial }, { "txtFriendlyName", "Front desk" }, { "ddlMLOIDs", layout }, { "txtButtonClick", "Save" } }));
			const string Devices = "manageaccessdevices.aspx?nMode=3";
			string page = console.Post(Devices, console.Get(Devices), new Dictionary<string, string> { { "SrsSearch", "Search" }, { "txtSearchString", serial } });
			Assert.Matches("(?s)" + serial + "</a>.*?>Front desk<.*?>" + layout + "<", page);
			// the API service (010) hands the layout to the device as its default one
			Assert.Equal(1, Convert.ToInt32(ManageConsole.Scalar("select IsDefault from MonitorLayouts where SerialNumber = @s",
				new SqlParameter("@s", serial))));
		}

		// Sorting by the first column, Host name, keeps the administrator on the list.
		[Fact]
		public void HostNameHeader_SortsTheList()
		{
			string host = Register("Startup");
			ManageConsole console = ManageConsole.SignInAdministrator();
			string page = Search(console, host);
			string column = Regex.Match(page, "H:(\\d+)&#39;\\)\"[^>]*>Host name<").Groups[1].Value;
			page = console.Post(List, page, new Dictionary<string, string> { { "__EVENTTARGET", "ASPxGridRsrs" }, { "__EVENTARGUMENT", "H:" + column } });
			Assert.Contains(List, console.LastUrl);
			Assert.Contains(host + "</td>", page);
		}
	}
}
