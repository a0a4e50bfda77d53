using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace ixvevo.Tests
{
	// The admin console (008, /manage) driven as a browser does, over https against the running stack (./start.sh):
	// one cookie container a signed-in user; a form is posted with the hidden fields (view state among them) of the
	// page it came from, plus the fields the user fills in.
	internal class ManageConsole
	{
		public readonly CookieContainer Cookies = new CookieContainer();
		public string LastUrl;

		static ManageConsole()
		{
			ServicePointManager.ServerCertificateValidationCallback = delegate { return true; };   // start.sh's self-signed certificate
		}

		public static string Url(string page)
		{
			return "https://" + Stack.Setting("SAM_HOST") + ":" + Stack.Setting("SAM_HTTPS_PORT") + "/manage/" + page;
		}

		// Signs in on login.aspx; the page the browser lands on comes back (the home page when it worked).
		public static ManageConsole SignIn(string user, string password, out string page)
		{
			ManageConsole console = new ManageConsole();
			page = console.Get("login.aspx");
			page = console.Post("login.aspx", page, new Dictionary<string, string> {
				{ "editUsername", user }, { "editPassword", password }, { "btnLogin", "Sign In" } });
			return console;
		}

		public static ManageConsole SignInAdministrator()
		{
			string page;
			ManageConsole console = SignIn("SAMDOM\\samadmin", Stack.Setting("SAM_AD_SEED_PASSWORD"), out page);
			Assert.Contains("default.aspx", console.LastUrl);
			return console;
		}

		// Reads what the pages wrote, straight from the database.
		public static object Scalar(string sql, params SqlParameter[] parameters)
		{
			using (SqlConnection connection = new SqlConnection(ixvevo.sam.database.GetConnectionString()))
			using (SqlCommand command = new SqlCommand(sql, connection))
			{
				command.Parameters.AddRange(parameters);
				connection.Open();
				return command.ExecuteScalar();
			}
		}

		// The same, with the values as @p0, @p1, ...
		public static object Sql(string sql, params object[] values)
		{
			SqlParameter[] parameters = new SqlParameter[values.Length];
			for (int i = 0; i < values.Length; i++)
				parameters[i] = new SqlParameter("@p" + i, values[i]);
			return Scalar(sql, parameters);
		}

		public string Get(string page)
		{
			return Send(page, null);
		}

		// Posts the form of formPage (its hidden and text fields, and the checked boxes) to page, with fields over them.
		public string Post(string page, string formPage, IDictionary<string, string> fields)
		{
			Dictionary<string, string> form = FormFields(formPage);
			if (fields != null)
				foreach (KeyValuePair<string, string> field in fields)
					if (field.Value == null) form.Remove(field.Key); else form[field.Key] = field.Value;
			StringBuilder body = new StringBuilder();
			foreach (KeyValuePair<string, string> field in form)
				body.Append(body.Length == 0 ? "" : "&").Append(WebUtility.UrlEncode(field.Key)).Append('=').Append(WebUtility.UrlEncode(field.Value));
			return Send(page, body.ToString());
		}

		public static Dictionary<string, string> FormFields(string page)
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			foreach (Match input in Regex.Matches(page, "<input[^>]*>", RegexOptions.IgnoreCase))
			{
				string type = Attribute(input.Value, "type") ?? "text", name = Attribute(input.Value, "name");
				if (name == null || type == "submit" || type == "button" || type == "image" || type == "reset")
					continue;
				if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(input.Value, "\\schecked", RegexOptions.IgnoreCase))
					continue;
				fields[name] = WebUtility.HtmlDecode(Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : ""));
			}
			foreach (Match select in Regex.Matches(page, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			{
				Match option = Regex.Match(select.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"|<option[^>]*value=\"([^\"]*)\"[^>]*selected", RegexOptions.IgnoreCase);
				if (!option.Success)
					option = Regex.Match(select.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"()", RegexOptions.IgnoreCase);
				if (option.Success)
					fields[select.Groups[1].Value] = WebUtility.HtmlDecode(option.Groups[1].Value + option.Groups[2].Value);
			}
			return fields;
		}

		static string Attribute(string tag, string name)
		{
			Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
			return m.Success ? m.Groups[1].Value : null;
		}

		string Send(string page, string form)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(page.StartsWith("http") ? page : Url(page));
			request.CookieContainer = Cookies;
			request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1)";
			request.Headers["Accept-Language"] = "en-US";
			request.Timeout = 120000;
			if (form != null)
			{
				byte[] body = Encoding.UTF8.GetBytes(form);
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
				using (Stream stream = request.GetRequestStream())
					stream.Write(body, 0, body.Length);
			}
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
			{
				LastUrl = response.ResponseUri.ToString();
				Assert.Equal(HttpStatusCode.OK, response.StatusCode);
				return reader.ReadToEnd();
			}
		}
	}
}
