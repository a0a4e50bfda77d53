using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using ixvevo.sam;
using Xunit;

namespace ixvevo.Tests
{
	// The admin console's policies and web client settings (008 managepolicies.aspx, pop_HPolicies.aspx,
	// pop_DriveFilter.aspx, pop_mergedpolicies.aspx, ManageWebClient.aspx), as a signed-in administrator uses them.
	public class ManagePoliciesTests
	{
		const string List = "managepolicies.aspx?nMode=1";


		static string Editor(string id)
		{
			return "pop_HPolicies.aspx?PolicyID=" + id + "&browser=other";
		}

		// Saves the policy editor (page: as it was opened) as its script does: the settings (seed FieldIDs 2 color depth,
		// 8 drive redirection) as <Field/> elements in txtResults.
		static string SavePolicy(ManageConsole console, string id, string page, string name, string fields)
		{
			return console.Post(Editor(id), page ?? console.Get(Editor(id)), new Dictionary<string, string> {
				{ "txtPolicyName", name }, { "txtResults", fields }, { "txtButtonClick", "Save" } });
		}

		static string PolicyID(string list, string name)
		{
			return Regex.Match(list, "PolicyID=(\\d+)[^>]*>" + Regex.Escape(name) + "<").Groups[1].Value;
		}

		[Fact]
		public void Policy_IsCreatedWithADriveFilter_Edited_AndDeleted()
		{
			ManageConsole console = ManageConsole.SignInAdministrator();
			string name = "Policy " + Guid.NewGuid().ToString("N").Substring(0, 8), popup = console.Get(Editor("0"));
			Assert.Contains("fieldid=\"8\"", popup);

			// The drive filter popup: drive C (the fourth row, after "drives added later", A and B) forced on.
			string filter = console.Get("pop_DriveFilter.aspx?browser=other");
			string c = Regex.Matches(filter, "<select name=\"([^\"]*ddlOption)\"")[3].Groups[1].Value;
			console.Post("pop_DriveFilter.aspx?browser=other", filter, new Dictionary<string, string> { { c, "1" }, { "btnSave", "Save" } });

			Assert.Contains("popupClose();", SavePolicy(console, "0", popup, name, "<Field ID=\"2\" Value=\"24\" NOvr=\"1\"/><Field ID=\"8\" Value=\"1\" NOvr=\"0\"/>"));
			string list = console.Get(List), id = PolicyID(list, name);
			Assert.Contains("Redirect drives: %:2;A:2;B:2;C:1;D:2;", list);

			string edited = name + " & co";
			popup = console.Get(Editor(id));
			Assert.Contains("value=\"" + WebUtility.HtmlEncode(name) + "\"", popup);
			Assert.Contains("popupClose();", SavePolicy(console, id, popup, edited, "<Field ID=\"2\" Value=\"16\" NOvr=\"0\"/><Field ID=\"8\" Value=\"0\" NOvr=\"0\"/>"));
			list = console.Get(List);
			Assert.Equal(id, PolicyID(list, WebUtility.HtmlEncode(edited)));
			Assert.Contains("Color depth: High color (16 bit)", list);

			string row = Regex.Match(list, "<tr(?:(?!<tr).)*?PolicyID=" + id + "\\D(?:(?!<tr).)*", RegexOptions.Singleline).Value;
			string box = Regex.Match(row, "name=\"(ASPxGridPolicies\\$[^\"]*chk\\d+)\"").Groups[1].Value;
			list = console.Post(List, list, new Dictionary<string, string> { { box, "on" }, { "txtButtonClick", "Delete" } });
			Assert.Contains(">Global Policy<", list);
			Assert.DoesNotContain("PolicyID=" + id + "&quot;", list);
		}

		// Policy editors opened at the same time by several administrators each carry their check box's script once:
		// field 9 (clipboard) set here to follow field 8 (drive redirection).
		[Fact]
		public void PolicyEditors_OpenedAtOnce_EachCarryTheirChildScriptOnce()
		{
			ManageConsole[] consoles = new ManageConsole[8];
			for (int c = 0; c < consoles.Length; c++)
				consoles[c] = ManageConsole.SignInAdministrator();
			string[] pages = new string[consoles.Length * 10];
			ManageConsole.Sql("UPDATE PolicyFields SET ToggleItem = 8, ToggleValue = '1' WHERE FieldID = 9");
			try
			{
				System.Threading.Tasks.Parallel.For(0, consoles.Length, new System.Threading.Tasks.ParallelOptions { MaxDegreeOfParallelism = consoles.Length },
					c => { for (int i = 0; i < 10; i++) pages[c * 10 + i] = consoles[c].Get(Editor("1")); });
			}
			finally
			{
				ManageConsole.Sql("UPDATE PolicyFields SET ToggleItem = 0, ToggleValue = '' WHERE FieldID = 9");
			}
			Assert.All(pages, page => Assert.Single(Regex.Matches(page, "EnableChildControl\\(9, 1\\)")));
		}

		[Fact]
		public void PolicyName_MustBeGiven_AndNotTaken()
		{
			ManageConsole console = ManageConsole.SignInAdministrator();
			Assert.Contains("The policy name cannot be blank.", SavePolicy(console, "0", null, " ", "<Field ID=\"2\" Value=\"\" NOvr=\"0\"/>"));
			string page = SavePolicy(console, "0", null, "Global Policy", "<Field ID=\"2\" Value=\"\" NOvr=\"0\"/>");
			Assert.Contains("A policy named \"Global Policy\" already exists.", WebUtility.HtmlDecode(page));
			Assert.DoesNotContain("popupClose();", page);
		}

		// The merged policy of plainuser (its UPN given the role here) for a role shows the role's policy and its value in effect.
		[Fact]
		public void MergedPolicy_OfARole_ShowsItsPolicysValues()
		{
			ManageConsole console = ManageConsole.SignInAdministrator();
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 8), name = "Merged " + suffix, role = "Role" + suffix, upn = "plainuser@samdom.test";
			SavePolicy(console, "0", null, name, "<Field ID=\"2\" Value=\"32\" NOvr=\"1\"/>");
			ManageConsole.Sql("INSERT IGNORE INTO Users (UserID, TypeInt) VALUES (@p0, 0)", upn);
			ManageConsole.Sql("INSERT INTO Roles (RID, PolicyID) SELECT @p0, PolicyID FROM policies WHERE DisplayName = @p1", role, name);
			ManageConsole.Sql("INSERT INTO UserRoles (UserID, RID) VALUES (@p0, @p1)", upn, role);
			try
			{
				string page = console.Get("pop_mergedpolicies.aspx");
				page = console.Post("pop_mergedpolicies.aspx", page, new Dictionary<string, string> { { "txtName", upn }, { "btnGo", "Go" } });
				page = console.Post("pop_mergedpolicies.aspx", page, new Dictionary<string, string> { { "ddlRoles", role }, { "__EVENTTARGET", "ddlRoles" } });
				Assert.Contains(name, page);
				Assert.Contains("<b>Highest quality (32 bit) *</b>", page);
			}
			finally
			{
				ManageConsole.Sql("DELETE FROM Roles WHERE RID = @p0", role);
				ManageConsole.Sql("DELETE FROM policies WHERE DisplayName = @p0", name);
			}
		}

		// Calls the client service in an application domain of its own (see ClientServiceTests).
		static T Client<T>(Func<ClientServiceTests.Caller, T> call)
		{
			AppDomain domain = AppDomain.CreateDomain("client-service", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				ClientServiceTests.Caller caller = (ClientServiceTests.Caller)domain.CreateInstanceAndUnwrap(
					typeof(ClientServiceTests.Caller).Assembly.FullName, typeof(ClientServiceTests.Caller).FullName);
				caller.Url = "http://" + Stack.Setting("SAM_HOST") + ":" + Stack.Setting("SAM_HTTP_PORT") + "/client/query.asmx";
				return call(caller);
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		// A console policy given to plainuser's role (Desktops, for the test) reaches its redirect: the color depth and
		// printer redirection it sets; the serial ports it leaves to the client.
		[Fact]
		public void PolicyOfARole_ReachesTheRedirectOfItsUser()
		{
			ManageConsole console = ManageConsole.SignInAdministrator();
			string name = "Session " + Guid.NewGuid().ToString("N").Substring(0, 8);
			object before = ManageConsole.Sql("SELECT PolicyID FROM Roles WHERE RID = 'Desktops'");
			try
			{
				SavePolicy(console, "0", null, name, "<Field ID=\"2\" Value=\"24\" NOvr=\"0\"/><Field ID=\"5\" Value=\"1\" NOvr=\"0\"/>");
				ManageConsole.Sql("UPDATE Roles SET PolicyID = (SELECT PolicyID FROM policies WHERE DisplayName = @p0) WHERE RID = 'Desktops'", name);
				ixvevo.sam.autogen.client.Policy policy = Client(caller => caller.RequestRedirectL2(@"SAMDOM\plainuser")).Policy;
				Assert.Equal(new[] { 24, 1, 0, 1 }, new[] { policy.Display.Depth, policy.Redirect.Printers, policy.Redirect.PrintersO, policy.Redirect.PortsO });
			}
			finally
			{
				ManageConsole.Sql("UPDATE Roles SET PolicyID = @p0 WHERE RID = 'Desktops'", before);
				ManageConsole.Sql("DELETE FROM policies WHERE DisplayName = @p0", name);
			}
		}

		static void SaveWebClient(ManageConsole console, bool showDomain, string domain, string motd)
		{
			string page = console.Get("ManageWebClient.aspx?nMode=6");
			console.Post("ManageWebClient.aspx?nMode=6", page, new Dictionary<string, string> {
				{ "chkWebclientShowDomain", showDomain ? "on" : null }, { "txtDefaultDomain", Uri.EscapeDataString(domain) },
				{ "ddlWCLanguages", "1033" }, { "txtWCText", Uri.EscapeDataString(motd) }, { "txtButtonClick", "SaveGen" } });
		}

		// The default domain (shown with the domain field) and the English message of the day reach the web client.
		[Fact]
		public void WebClientSettings_ReachTheClientServiceAndTheWebClientLoginPage()
		{
			ManageConsole console = ManageConsole.SignInAdministrator();
			string motd = "Maintenance tonight " + Guid.NewGuid().ToString("N").Substring(0, 8);
			SaveWebClient(console, true, "SAMTEST", motd);
			try
			{
				ixvevo.sam.autogen.client.WebClientConfigurationV3 config = Client(caller => caller.GetWCConfigExV3(1033, false));
				Assert.Equal("SAMTEST", config.DefaultDomain);
				Assert.Equal(motd, config.BannerText);
				Assert.Equal(0x20u | 0x400u, config.UserInterfaceFlags & (0x20u | 0x400u));

				HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + Stack.Setting("SAM_HOST") + ":" +
					Stack.Setting("SAM_HTTP_PORT") + "/webclient/webclient.aspx?sX=1024&sY=768&sZ=16");
				request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1)";
				request.Headers["Accept-Language"] = "en-US";
				string login;
				using (WebResponse response = request.GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream()))
					login = reader.ReadToEnd();
				Assert.Contains(motd, login);
				Assert.Matches("id=\"fldDOMAIN\"[^>]*value=\"SAMTEST\"|value=\"SAMTEST\"[^>]*id=\"fldDOMAIN\"", login);
			}
			finally
			{
				SaveWebClient(console, false, "", "");
			}
		}

		// A smart card provider created under a name the list holds leaves the list as it was; the next one comes after it.
		// Deleting the first moves the others up, in their order, on the page and in the table.
		[Fact]
		public void SmartCardProvider_CreatedUnderATakenName_KeepsTheList()
		{
			ManageConsole console = ManageConsole.SignInAdministrator();
			try
			{
				foreach (string name in new[] { "One", "Two", "Two", "Three" })
				{
					string popup = "pop_WCConfig.aspx?CSPID=0" + (Regex.Matches(console.Get("ManageWebClient.aspx?nMode=6"), "value=\"WebClientCSP").Count + 1) + "&browser=other";
					console.Post(popup, console.Get(popup), new Dictionary<string, string> { { "txtCSP", name } });
				}
				string page = console.Get("ManageWebClient.aspx?nMode=6");
				Assert.Matches("(?s)\"WebClientCSP01\">One<.*\"WebClientCSP02\">Two<.*\"WebClientCSP03\">Three<", page);
				page = console.Post("ManageWebClient.aspx?nMode=6", page, new Dictionary<string, string> { { "lsbWCCSP", "WebClientCSP01" }, { "btnDelete", "Delete" } });
				Assert.Matches("(?s)\"WebClientCSP01\">Two<.*\"WebClientCSP02\">Three<", page);
				Assert.Matches("(?s)\"WebClientCSP01\">Two<.*\"WebClientCSP02\">Three<", console.Get("ManageWebClient.aspx?nMode=6"));
			}
			finally
			{
				ManageConsole.Sql("DELETE FROM WebClientCSP WHERE CSP IN ('One', 'Two', 'Three')");
			}
		}
	}
}
