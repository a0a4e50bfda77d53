using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Xunit;

namespace ixvevo.Tests
{
	// The API web service (010, /api/query.asmx on the running web host), called over SOAP as an access
	// device or a client does: credential checks against the directory stand-in, monitor layouts stored in
	// the database, and directory name completion.
	public class ApiServiceTests
	{
		const string Ns = "http://www.hp.com-cci-samapi";

		// Calls a web method with the given body (the method's parameters as XML) and returns its result
		// element; secure calls go to the https listener, whose self-signed certificate is accepted.
		static XmlElement Call(string method, string parameters, bool secure = false)
		{
			string envelope =
				"<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
				"<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
				"<" + method + " xmlns=\"" + Ns + "\">" + parameters + "</" + method + ">" +
				"</soap:Body></soap:Envelope>";
			string url = secure
				? "https://" + Stack.Setting("SAM_HOST") + ":" + Stack.Setting("SAM_HTTPS_PORT") + "/api/query.asmx"
				: "http://" + Stack.Setting("SAM_HOST") + ":" + Stack.Setting("SAM_HTTP_PORT") + "/api/query.asmx";
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.ServerCertificateValidationCallback = delegate { return true; };
			request.Method = "POST";
			request.ContentType = "text/xml; charset=utf-8";
			request.Headers.Add("SOAPAction", "\"" + Ns + "/" + method + "\"");
			byte[] body = Encoding.UTF8.GetBytes(envelope);
			using (Stream stream = request.GetRequestStream())
				stream.Write(body, 0, body.Length);
			XmlDocument answer = new XmlDocument();
			// Completion items carry U+0003, which only a reader that skips XML's character check accepts.
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.CheckCharacters = false;
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using (XmlReader reader = XmlReader.Create(response.GetResponseStream(), settings))
				answer.Load(reader);
			XmlNamespaceManager names = new XmlNamespaceManager(answer.NameTable);
			names.AddNamespace("t", Ns);
			return (XmlElement)answer.SelectSingleNode("//t:" + method + "Result", names);
		}

		static XmlElement ValidateCredentials(string user, string password)
		{
			return Call("RequestValidateCredentials",
				"<Credentials><UserID>" + user + "</UserID><Password>" + password + "</Password></Credentials>");
		}

		static int Execute(string sql, string value)
		{
			using (SqlConnection connection = new SqlConnection(ixvevo.sam.database.GetConnectionString()))
			using (SqlCommand command = new SqlCommand(sql, connection))
			{
				command.Parameters.AddWithValue("@p", value);
				connection.Open();
				return command.ExecuteNonQuery();
			}
		}

		static DataTable Rows(string sql, string value)
		{
			using (SqlConnection connection = new SqlConnection(ixvevo.sam.database.GetConnectionString()))
			using (SqlCommand command = new SqlCommand(sql, connection))
			{
				command.Parameters.AddWithValue("@p", value);
				DataTable table = new DataTable();
				new SqlDataAdapter(command).Fill(table);
				return table;
			}
		}

		// The seed administrator (Administrator role of its own) logs on and is an administrator.
		[Fact]
		public void RequestValidateCredentials_SeedAdministrator()
		{
			XmlElement result = ValidateCredentials("SAMDOM\\samadmin", Stack.Setting("SAM_AD_SEED_PASSWORD"));
			Assert.Equal("1", result["IsAuthenticated", Ns].InnerText);
			Assert.Equal("1", result["IsAdministrator", Ns].InnerText);
		}

		// plainuser is an administrator only through its group's role (SAM Helpdesk in SAM Operators, role
		// Operators); with that role made non-administrative, the database's roles of the user's groups are
		// checked and it is authenticated but no administrator.
		[Fact]
		public void RequestValidateCredentials_AdministratorOnlyThroughAdministrativeGroupRole()
		{
			string user = "SAMDOM\\plainuser", password = Stack.Setting("SAM_AD_SEED_PASSWORD");
			XmlElement result = ValidateCredentials(user, password);
			Assert.Equal("1", result["IsAuthenticated", Ns].InnerText);
			Assert.Equal("1", result["IsAdministrator", Ns].InnerText);

			Execute("update Roles set RoleType = 0 where RID = @p", "Operators");
			try
			{
				result = ValidateCredentials(user, password);
				Assert.Equal("1", result["IsAuthenticated", Ns].InnerText);
				Assert.Equal("0", result["IsAdministrator", Ns].InnerText);
			}
			finally
			{
				Execute("update Roles set RoleType = 1 where RID = @p", "Operators");
			}
		}

		// A wrong password is refused: neither authenticated nor administrator. (The directory stand-in locks an
		// account after 5 bad passwords in a row; the seed administrator's successful logons reset its count.)
		[Fact]
		public void RequestValidateCredentials_WrongPasswordRefused()
		{
			XmlElement result = ValidateCredentials("SAMDOM\\samadmin", "not-the-password");
			Assert.Equal("0", result["IsAuthenticated", Ns].InnerText);
			Assert.Equal("0", result["IsAdministrator", Ns].InnerText);
		}

		// CheckUserCredentials answers only over https; over http it is refused as insecure (code 2).
		[Fact]
		public void CheckUserCredentials_OnlyOverHttps()
		{
			string parameters = "<UserId>SAMDOM\\plainuser</UserId><Password>" + Stack.Setting("SAM_AD_SEED_PASSWORD") + "</Password>";
			XmlElement secure = Call("CheckUserCredentials", parameters, true);
			Assert.Equal("0", secure["ErrorCode", Ns].InnerText);
			Assert.Equal("OK", secure["Message", Ns].InnerText);

			XmlElement plain = Call("CheckUserCredentials", parameters);
			Assert.Equal("2", plain["ErrorCode", Ns].InnerText);
		}

		// A layout saved for a user and an access device is listed for the device (its first layout, so its
		// default); saving it again replaces the user's entries under that layout.
		[Fact]
		public void SaveLayout_ThenListedForDevice()
		{
			string serial = "AD" + Guid.NewGuid().ToString("N").Substring(0, 10);
			string entry = "<LayoutList><IsResource>1</IsResource><Name>blade{0}</Name><FriendlyName>Blade {0}</FriendlyName>" +
				"<IsUsbDefault>true</IsUsbDefault><IsCommonPolicyDefault>false</IsCommonPolicyDefault>" +
				"<x>{1}</x><y>0</y><width>1920</width><height>1080</height></LayoutList>";
			string layout = "<Layout><UserID>SAMDOM\\plainuser</UserID><MonitorLayoutID>" + serial + "-two</MonitorLayoutID>" +
				"<SerialNumber>" + serial + "</SerialNumber>" + string.Format(entry, 1, 0) + "{0}</Layout>";

			XmlElement saved = Call("RequestSaveLayoutInformation", string.Format(layout, string.Format(entry, 2, 1920)));
			Assert.Equal("0", saved["ErrorCode", Ns].InnerText);

			XmlElement list = Call("RequestMonitorLayoutIDs", "<AccessDevice><SerialNumber>" + serial + "</SerialNumber></AccessDevice>");
			XmlNodeList mlos = list.GetElementsByTagName("MLOList", Ns);
			Assert.Equal(1, mlos.Count);
			Assert.Equal(serial + "-two", ((XmlElement)mlos[0])["Name", Ns].InnerText);
			Assert.Equal("1", ((XmlElement)mlos[0])["IsDefault", Ns].InnerText);

			DataTable rows = Rows("select * from UserStaticAssignments where SerialNumber = @p order by OrderID", serial);
			Assert.Equal(2, rows.Rows.Count);
			Assert.Equal("blade2", rows.Rows[1]["Name"]);
			Assert.Equal(1920, Convert.ToInt32(rows.Rows[1]["X"]));

			Call("RequestSaveLayoutInformation", string.Format(layout, ""));
			rows = Rows("select * from UserStaticAssignments where SerialNumber = @p order by OrderID", serial);
			Assert.Equal(1, rows.Rows.Count);
			Assert.Equal("blade1", rows.Rows[0]["Name"]);
		}

		// Directory completion over the global catalog finds a seed user by the start of the last name:
		// display name, U+0003, user principal name.
		[Fact]
		public void GetDirectoryCompletion_FindsSeedUserByPrefix()
		{
			XmlElement result = Call("GetDirectoryCompletion",
				"<prefixText>Pla</prefixText><count>10</count><searchType>0</searchType><searchDomain>GC</searchDomain>");
			XmlNodeList items = result.GetElementsByTagName("string", Ns);
			Assert.Equal(1, items.Count);
			Assert.Equal("Pat Plain\u0003plainuser@samdom.test", items[0].InnerText);
		}

		// Fewer friendly names than resource ids is a parameter mismatch (code 4) for each id.
		[Fact]
		public void DoCommandLogoff_FewerNamesThanIds_MismatchForEachId()
		{
			XmlElement result = Call("DoCommandLogoff", "<UserId>SAMDOM\\plainuser</UserId><Password>" + Stack.Setting("SAM_AD_SEED_PASSWORD") + "</Password>" +
				"<ConnectionFriendlyName><FriendlyName>Desk</FriendlyName></ConnectionFriendlyName>" +
				"<ResourceId><ResourceID>desktop01</ResourceID><ResourceID>desktop02</ResourceID></ResourceId>", true);
			XmlNodeList codes = result.GetElementsByTagName("ErrorCode", Ns);
			Assert.Equal(new[] { "4", "4" }, new[] { codes[0].InnerText, codes[1].InnerText });
			Assert.Equal(2, codes.Count);
		}
	}
}
