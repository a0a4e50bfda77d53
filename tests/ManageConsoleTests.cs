using System;
using System.Data.SqlClient;
using System.Net;
using Xunit;

namespace ixvevo.Tests
{
	// The admin console's sign-in and frame (008, /manage) over https, as a browser does (tests/ManageConsole.cs).
	public class ManageConsoleTests
	{
		static int AuditRows(string user, int messageId)
		{
			return Convert.ToInt32(ManageConsole.Scalar("select count(*) from AuditLog where UserID = @u and MessageID = @m",
				new SqlParameter("@u", user), new SqlParameter("@m", messageId)));
		}

		[Fact]
		public void Administrator_SignsIn_AndSeesHomeWithMenuUserAndTrialLink()
		{
			string page;
			ManageConsole console = ManageConsole.SignIn("SAMDOM\\samadmin", Stack.Setting("SAM_AD_SEED_PASSWORD"), out page);
			Assert.EndsWith("/manage/default.aspx", console.LastUrl);
			Assert.Contains("samadmin@samdom.test", page);
			Assert.Contains("href=\"/manage/manageresources.aspx?nMode=1\">Resources</A>", page);
			Assert.Contains("href=\"/manage/Log.aspx?nMode=1\">Log</A>", page);
			Assert.Contains("/manage/ManageLicenses.aspx?nMode=5\" class=\"subLinks\">Trial version", page);
			// the home page's resource summary: the seed role Desktops with its one registered resource
			Assert.Contains("manageresources.aspx?nMode=1&Role=Desktops", page);
		}

		[Fact]
		public void WrongPassword_IsRefused_AndAudited()
		{
			int before = AuditRows("samdom\\samadmin", 164);
			string page;
			ManageConsole console = ManageConsole.SignIn("SAMDOM\\samadmin", "not-the-password", out page);
			Assert.EndsWith("/manage/login.aspx", console.LastUrl);
			Assert.Contains("Sign-in refused: The user name or password is incorrect.", page);
			Assert.Equal(before + 1, AuditRows("samdom\\samadmin", 164));
		}

		[Fact]
		public void DisabledAccount_AndUserWithoutAdministrativeRole_AreRefused()
		{
			string page;
			ManageConsole.SignIn("SAMDOM\\disableduser", Stack.Setting("SAM_AD_SEED_PASSWORD"), out page);
			Assert.Contains("The account SAMDOM\\disableduser is disabled.", page);

			// plainuser is an administrator only through its group's role Operators (seed-directory.sql); with that
			// role made non-administrative it has no administrative role left.
			ManageConsole.Scalar("update Roles set RoleType = 0 where RID = 'Operators'");
			try
			{
				ManageConsole.SignIn("SAMDOM\\plainuser", Stack.Setting("SAM_AD_SEED_PASSWORD"), out page);
				Assert.Contains("This account may not use the administrative console", page);
				Assert.DoesNotContain("Sign out", page);
			}
			finally
			{
				ManageConsole.Scalar("update Roles set RoleType = 1 where RID = 'Operators'");
			}
		}

		[Fact]
		public void PageAfterSessionEnds_LandsOnTimeout_WhichSignsOut()
		{
			ManageConsole console = ManageConsole.SignInAdministrator();
			// The session ends (its cookie is gone) while the sign-in cookie is still valid.
			Uri site = new Uri(ManageConsole.Url(""));
			foreach (Cookie cookie in console.Cookies.GetCookies(site))
				if (cookie.Name == "ASP.NET_SessionId")
					cookie.Expired = true;
			console.Get("default.aspx");
			Assert.Contains("/manage/login.aspx", console.LastUrl);
			// signed out: the next page asks for the sign-in again
			console.Get("default.aspx");
			Assert.Contains("/manage/login.aspx", console.LastUrl);
		}
	}
}
