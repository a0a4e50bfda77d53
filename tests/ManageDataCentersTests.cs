using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Xunit;

namespace ixvevo.Tests
{
	// Data centers and their enclosures in the admin console (008), and the API service's (010) relayed commands
	// that use them: a blade registers with the resource service (002) naming its enclosure; an administrator
	// puts the enclosure into a data center with the enclosure's login; a power cycle reaches the enclosure
	// stand-in (stubs/enclosure).
	public class ManageDataCentersTests
	{
		static string Web(bool secure)
		{
			return secure ? "https://" + Stack.Setting("SAM_HOST") + ":" + Stack.Setting("SAM_HTTPS_PORT")
				: "http://" + Stack.Setting("SAM_HOST") + ":" + Stack.Setting("SAM_HTTP_PORT");
		}

		// A SOAP 1.1 call; the answer's document.
		static XmlDocument Soap(string url, string ns, string method, string parameters)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.ServerCertificateValidationCallback = delegate { return true; };
			request.Method = "POST";
			request.ContentType = "text/xml; charset=utf-8";
			request.Headers.Add("SOAPAction", "\"" + ns + "/" + method + "\"");
			byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">" +
				"<soap:Body><" + method + " xmlns=\"" + ns + "\">" + parameters + "</" + method + "></soap:Body></soap:Envelope>");
			using (Stream stream = request.GetRequestStream())
				stream.Write(body, 0, body.Length);
			XmlDocument answer = new XmlDocument();
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using (XmlReader reader = XmlReader.Create(response.GetResponseStream(), new XmlReaderSettings { CheckCharacters = false }))
				answer.Load(reader);
			return answer;
		}

		// A blade registers as its agent does (V2), in bay 7 of the enclosure with that serial, at the enclosure stand-in's address.
		static void RegisterBlade(string host, string serial, string role)
		{
			XmlDocument answer = Soap(Web(false) + "/resource/query.asmx", "http://www.hp.com-cci-telrinia", "RegisterEventL2",
				"<State>UserLogon</State><Data><Hostname>" + host + "</Hostname><Description>Blade</Description><L3Address>10.7.7.7</L3Address>" +
				"<L2Address /><SubnetMasks /><Gateways /><SerialTag>" + host + "</SerialTag><AssetTag /><Rack>R7</Rack><Enclosure>enc-" + serial + "</Enclosure>" +
				"<Bay>7</Bay><EnclosureAddress>" + Stack.Setting("SAM_HOST") + ":" + Stack.Setting("SAM_ENCLOSURE_PORT") + "</EnclosureAddress>" +
				"<EnclosureSerial>" + serial + "</EnclosureSerial><ServicePort>3389</ServicePort><OSName /><OSServicePack /><OSLCID>0</OSLCID>" +
				"<OSBootTime>2026-01-01T00:00:00</OSBootTime><OSInstallTime>2026-01-01T00:00:00</OSInstallTime><Roles><Role>" + role + "</Role></Roles></Data>" +
				"<ExtensionData><ProtocolsList /><Flags>0</Flags></ExtensionData><Reason>EventFired</Reason><LCID>1033</LCID><Agent>agent/1.0</Agent>");
			Assert.Equal("0", answer.GetElementsByTagName("ResultCode")[0].InnerText);
		}


		static string Changes()
		{
			using (WebClient client = new WebClient())
				return client.DownloadString("http://" + Stack.Setting("SAM_HOST") + ":" + Stack.Setting("SAM_ENCLOSURE_PORT") + "/");
		}

		// The administrator creates a data center with the enclosure login, adds the registered blade's enclosure
		// through the racks popup's enclosure search, sees it in the racks list, and deletes the data center, which
		// leaves the enclosure in none.
		[Fact]
		public void DataCenterWithEnclosure_CreatedViewedDeleted()
		{
			string id = Guid.NewGuid().ToString("N").Substring(0, 8), name = "DC " + id, serial = "ENC" + id;
			RegisterBlade("blade" + id, serial, "none");
			ManageConsole console = ManageConsole.SignInAdministrator();
			string page = console.Get("pop_DataCenter.aspx?ID=0&browser=other");
			console.Post("pop_DataCenter.aspx?ID=0&browser=other", page, new Dictionary<string, string> {
				{ "txtDataCenter", name }, { "txtUsername", "Administrator" }, { "txtPassword", "secret" }, { "btnSave", "Save" } });

			page = console.Get("managedatacenters.aspx?nMode=5");
			string dc = Regex.Match(page, "pop_DataCenter\\((\\d+)\\)'>" + name + "<").Groups[1].Value;
			Assert.NotEqual("", dc);
			string racks = console.Get("pop_racks.aspx?id=" + dc + "&browser=other");
			page = console.Get("pop_Enclosures.aspx?ID=" + dc + "&browser=other");
			page = console.Post("pop_Enclosures.aspx?ID=" + dc + "&browser=other", page, new Dictionary<string, string> {
				{ "txtSerialNumber", serial }, { "btnSearch", "Search" } });
			console.Post("pop_Enclosures.aspx?ID=" + dc + "&browser=other", page, new Dictionary<string, string> {
				{ Regex.Match(page, "name=\"(gridEnclosures\\$ctl\\d+\\$chkSelected)\"").Groups[1].Value, "on" }, { "btnSave", "Save" } });
			racks = console.Post("pop_racks.aspx?id=" + dc + "&browser=other", racks, new Dictionary<string, string> { { "__EVENTTARGET", "btnAdd" } });
			Assert.Contains("enc-" + serial + "</td><td>R7</td><td>" + serial, racks);

			page = console.Get("managedatacenters.aspx?nMode=5");
			page = console.Post("managedatacenters.aspx?nMode=5", page, new Dictionary<string, string> { { "ddlOperations", "Delete" },
				{ Regex.Match(page, "name=\"(gridDC\\$ctl\\d+\\$chkSelect)\"[^>]*SelectDataCenter\\(this, " + dc + "\\)").Groups[1].Value, "on" } });
			Assert.DoesNotContain(name, page);
			Assert.Equal(0, Convert.ToInt32(ManageConsole.Sql("select DataCenterID from Enclosures where SerialNumber = @p0", serial)));
			ManageConsole.Sql("delete from Resources where ResourceID = @p0; delete from Enclosures where SerialNumber = @p1", "blade" + id, serial);
		}

		// A user whose role the blade serves power-cycles it: its bay is powered off and on at its enclosure, with
		// the login of the enclosure's data center. A resource the database does not know is refused (10, blade not found).
		[Fact]
		public void DoCommandPowercycle_PowersBayOffAndOn()
		{
			string id = Guid.NewGuid().ToString("N").Substring(0, 8), role = "Blades" + id, serial = "ENC" + id;
			ManageConsole.Sql("insert into Roles (RID, RoleType) values (@p0, 0); insert into UserRoles (UserID, RID) values ('SAMDOM:plainuser', @p0)", role);
			try
			{
				RegisterBlade("blade" + id, serial, role);
				ManageConsole.Sql("call usp_telrinia_UpdateDataCenter(0, @p0, 0, @p1, @p2, 1033)", "DC " + id, Stack.Setting("SAM_ENCLOSURE_USER"), Stack.Setting("SAM_ENCLOSURE_PASSWORD"));
				ManageConsole.Sql("call usp_telrinia_SearchEnclosures(null, '', null, 0, '', @p0, '', 1)", serial);
				ManageConsole.Sql("update Enclosures set DataCenterID = (select DataCenterID from DataCenters where DataCenter = @p0) where SerialNumber = @p1", "DC " + id, serial);
				int before = Changes().Length;

				XmlDocument answer = Soap(Web(true) + "/api/query.asmx", "http://www.hp.com-cci-samapi", "DoCommandPowercycle",
					"<UserId>SAMDOM\\plainuser</UserId><Password>" + Stack.Setting("SAM_AD_SEED_PASSWORD") + "</Password>" +
					"<ConnectionFriendlyName><FriendlyName>Blade</FriendlyName><FriendlyName>Nowhere</FriendlyName></ConnectionFriendlyName>" +
					"<ResourceId><ResourceID>blade" + id + "</ResourceID><ResourceID>nowhere" + id + "</ResourceID></ResourceId>");
				XmlNodeList codes = answer.GetElementsByTagName("ErrorCode");
				Assert.Equal("0", codes[0].InnerText);
				Assert.Equal("10", codes[1].InnerText);
				Assert.Equal("bay 7 OFF\nbay 7 ON\n", Changes().Substring(before));
			}
			finally
			{
				ManageConsole.Sql("delete from Roles where RID = @p0; delete from Resources where ResourceID = @p1; delete from DataCenters where DataCenter = @p2; " +
					"delete from Enclosures where SerialNumber = @p3", role, "blade" + id, "DC " + id, serial);
			}
		}

		// Completion in a named domain (not the global catalog) asks that domain's directory.
		[Fact]
		public void GetDirectoryCompletion_NamedDomain()
		{
			XmlDocument answer = Soap(Web(false) + "/api/query.asmx", "http://www.hp.com-cci-samapi", "GetDirectoryCompletion",
				"<prefixText>Pla</prefixText><count>10</count><searchType>0</searchType><searchDomain>" + Stack.Setting("SAM_AD_REALM") + "</searchDomain>");
			Assert.Equal("Pat Plain\u0003plainuser@samdom.test", answer.GetElementsByTagName("string")[0].InnerText);
		}
	}
}
