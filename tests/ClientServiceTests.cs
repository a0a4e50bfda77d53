using System;
using System.IO;
using ixvevo.sam.autogen.client;
using Xunit;

namespace ixvevo.Tests
{
	// The client web service (004, /client/query.asmx on the running web host), called through the generated
	// client (011) as the web client calls it: the redirect of a seed-domain user (database/seed-client.sql gives
	// plainuser the role Desktops, served by the registered resource desktop01) and its refusals.
	public class ClientServiceTests
	{
		// The generated client reads its settings through Mono's web configuration, which from then on stands in for
		// the test run's application settings: it runs in an application domain of its own.
		static T Call<T>(Func<Caller, T> call)
		{
			AppDomain domain = AppDomain.CreateDomain("client-service", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				Caller caller = (Caller)domain.CreateInstanceAndUnwrap(typeof(Caller).Assembly.FullName, typeof(Caller).FullName);
				caller.Url = "http://" + Stack.Setting("SAM_HOST") + ":" + Stack.Setting("SAM_HTTP_PORT") + "/client/query.asmx";
				return call(caller);
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		public class Caller : MarshalByRefObject
		{
			public string Url;

			static TIME_ZONE_INFORMATION Utc()
			{
				TIME_ZONE_INFORMATION tz = new TIME_ZONE_INFORMATION();
				tz.StandardName = "UTC";
				tz.DaylightName = "UTC";
				tz.StandardDate = new SYSTEMTIME();
				tz.DaylightDate = new SYSTEMTIME();
				return tz;
			}

			// As the web client asks: its LCID, the "install" flag, agent "WebClient", RDP, its time zone.
			public RedirectDocument2 RequestRedirectL2(string uid)
			{
				TIME_ZONE_INFORMATION tz = Utc();
				using (TelriniaServiceClient service = new TelriniaServiceClient())
				{
					service.Url = Url;
					return service.RequestRedirectL2(uid, 1033, 1, "WebClient", new SessionProtocol[] { SessionProtocol.MsRdp }, tz);
				}
			}

			// The version 1 calls, as an older client makes them (no protocols; the role named, for ByRole).
			public RedirectDocument RequestRedirectL(string uid, string role)
			{
				TIME_ZONE_INFORMATION tz = Utc();
				using (TelriniaServiceClient service = new TelriniaServiceClient())
				{
					service.Url = Url;
					return role == null ? service.RequestRedirectL(uid, 1033, "WebClient", tz) : service.RequestRedirectByRoleL(uid, role, 1033, "WebClient", tz);
				}
			}

			public WebClientConfigurationV3 GetWCConfigExV3(uint lcid, bool isForced)
			{
				using (TelriniaServiceClient service = new TelriniaServiceClient())
				{
					service.Url = Url;
					return service.GetWCConfigExV3(lcid, isForced);
				}
			}
		}

		static RedirectDocument2 RequestRedirect(string uid)
		{
			return Call(caller => caller.RequestRedirectL2(uid));
		}

		[Fact]
		public void RequestRedirectL2_SendsTheUserToTheResourceOfItsRole()
		{
			RedirectDocument2 doc = RequestRedirect(@"SAMDOM\plainuser");

			Assert.Equal(RedirectDocumentType.RedirectDocument, doc.DocumentType);
			Assert.Equal("desktop01", doc.RedirectName);
			Assert.Equal("127.0.0.1", doc.RedirectAddress);
			Assert.Equal("desktop01.samdom.test", doc.RedirectHostname);
			Assert.Equal("OK", doc.Fault);
			ProtocolInformation protocol = Assert.Single(doc.Protocols);
			Assert.Equal(SessionProtocol.MsRdp, protocol.ProtocolName);
			Assert.Equal(3389, protocol.ProtocolServicePort);
		}

		// The directory refuses a disabled account before any database look-up.
		[Fact]
		public void RequestRedirectL2_DisabledAccount_GetsTheDirectorysRefusal()
		{
			RedirectDocument2 doc = RequestRedirect(@"SAMDOM\disableduser");

			Assert.Equal(RedirectDocumentType.Error, doc.DocumentType);
			Assert.StartsWith("The user account is disabled", doc.Fault);
			Assert.Null(doc.RedirectAddress);
		}

		// samadmin holds only the administrative role: the procedure's error tag comes back as the localized text.
		[Fact]
		public void RequestRedirectL2_UserWithoutDesktopRole_GetsTheNoRoleFault()
		{
			RedirectDocument2 doc = RequestRedirect(@"SAMDOM\samadmin");

			Assert.Equal(RedirectDocumentType.Error, doc.DocumentType);
			Assert.Equal("The user has no role that grants a resource", doc.Fault);
		}

		// The version 1 calls hand a refusal on as a fault document too: the directory's for a locked account, the
		// no-role fault for a role the user lacks.
		[Fact]
		public void RequestRedirectL_AndByRoleL_RefusedUsers_GetFaultDocuments()
		{
			RedirectDocument doc = Call(caller => caller.RequestRedirectL(@"SAMDOM\lockeduser", null));
			Assert.Equal(RedirectDocumentType.Error, doc.DocumentType);
			Assert.StartsWith("The user account is locked", doc.Fault);

			doc = Call(caller => caller.RequestRedirectL(@"SAMDOM\samadmin", "Desktops"));
			Assert.Equal(RedirectDocumentType.Error, doc.DocumentType);
			Assert.Equal("The user has no role that grants a resource", doc.Fault);
		}

		// The newer web client's settings: the configured interface flags and, when forced, the caller's language.
		[Fact]
		public void GetWCConfigExV3_ReturnsTheConfiguredFlagsAndForcedLanguage()
		{
			WebClientConfigurationV3 config = Call(caller => caller.GetWCConfigExV3(1031, true));
			Assert.Equal(32789u, config.UserInterfaceFlags);
			Assert.Equal(1031, config.Locale);
		}
	}
}
