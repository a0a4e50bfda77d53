using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using ixvevo.sam.directory;
using ixvevo.sam.shared;
using Xunit;

namespace ixvevo.Tests
{
	// Part 003 against the directory stand-in (stubs/directory: a Samba AD DC with the seed domain of
	// seed.py, samdom.test / SAMDOM) and the database (database/seed-directory.sql names its groups).
	// Needs the started stack (./start.sh). The seed passwords are those of stack.env.
	public class DirectoryTests
	{
		private static readonly string SeedPassword = Stack.Setting("SAM_AD_SEED_PASSWORD");
		private const string Helpdesk = "cn=sam helpdesk,ou=sam users,dc=samdom,dc=test";
		private const string Operators = "cn=sam operators,ou=sam users,dc=samdom,dc=test";

		// The admin console's login (008 login.aspx): the seed administrator is found by account name,
		// its direct group and the configured group it reaches through nesting are listed, and the
		// database gives it the Administrator role (its own row) and an administrative group role.
		[Fact]
		public void LdapRolesFindsAdministratorGroupsAndRoles()
		{
			ldapRoles roles = new ldapRoles(@"SAMDOM\samadmin");
			Assert.Equal(0, roles.m_UserExists);
			Assert.Equal("samadmin@samdom.test", roles.UserAsUPN);
			Assert.Contains(Helpdesk, roles.Groups.ToArray());
			Assert.Contains(Operators, roles.Groups.ToArray());
			Assert.Contains("ou=sam users,dc=samdom,dc=test", roles.Groups.ToArray());
			Assert.True(roles.m_administrator);
			Assert.True(roles.m_adminGroup);
		}

		// A principal name is looked up in the global catalog; a plain user gets the group role
		// through the nested group only, and is no administrator.
		[Fact]
		public void LdapRolesByPrincipalNameGivesNestedGroupRoleOnly()
		{
			ldapRoles roles = new ldapRoles("plainuser@samdom.test");
			Assert.Equal(0, roles.m_UserExists);
			Assert.True(roles.IsUserInGroup(Operators));
			Assert.False(roles.m_administrator);
			Assert.True(roles.m_adminGroup);
		}

		// The codes ldapRoles reports for accounts that may not log on (ExpiredPW is 0 in the seed,
		// so an expired password counts); a lockout also when the user is found by principal name
		// in the global catalog, whose root holds no lockout duration.
		[Theory]
		[InlineData(@"SAMDOM\nosuchuser", 1)]
		[InlineData(@"SAMDOM\disableduser", 2)]
		[InlineData(@"SAMDOM\lockeduser", 4)]
		[InlineData("lockeduser@samdom.test", 4)]
		[InlineData(@"SAMDOM\expiredpwuser", 8)]
		[InlineData(@"SAMDOM\expireduser", 16)]
		public void LdapRolesReportsAccountProblems(string user, int code)
		{
			ldapRoles roles = new ldapRoles(user);
			Assert.Equal(code, roles.m_UserExists);
			Assert.False(roles.m_administrator);
			Assert.Null(roles.Groups);
		}

		// 015's authentication checks the password with the directory (advapi32 LogonUser).
		[Fact]
		public void AuthenticationChecksPasswordWithDirectory()
		{
			authentication login = new authentication(@"SAMDOM\plainuser", SeedPassword);
			Assert.True(login.Authenticated, login.Status);
			Assert.True(new authentication("plainuser@samdom.test", SeedPassword).Authenticated);
			Assert.False(new authentication(@"SAMDOM\plainuser", "wrong").Authenticated);
		}

		// 008 pop_UserDetails lists a group's users: MemberUsers, under the service account from the
		// registry, binds each member and looks the users up in the global catalog.
		[Fact]
		public void BackgroundSearchListsGroupMembers()
		{
			DataTable table = MemberUsers(Helpdesk);
			table.DefaultView.Sort = "UPNName";
			Assert.Equal(new[] { "plainuser@samdom.test", "samadmin@samdom.test" },
				new[] { table.DefaultView[0]["UPNName"], table.DefaultView[1]["UPNName"] });
			Assert.Equal(2, table.Rows.Count);
			Assert.Equal(@"SAMDOM\plainuser", table.DefaultView[0]["DomainUserName"]);
		}

		// Members whose names hold an escaped comma or parentheses (made for the test in the default
		// Users container, then removed) are found by their whole first RDN.
		[Fact]
		public void BackgroundSearchListsMembersWithCommaOrParenthesesInName()
		{
			string users = "CN=Users,DC=samdom,DC=test", group = "CN=SAM Escaped Names," + users;
			string[] members = { @"CN=Doe\, Ann," + users, "CN=Roe (IT)," + users };
			try
			{
				for (int i = 0; i < members.Length; i++)
					Ldap("ldapadd", "dn: " + members[i] + "\nobjectClass: user\nsAMAccountName: escaped" + i +
						"\nuserPrincipalName: escaped" + i + "@samdom.test\nuserAccountControl: 544\n");
				Ldap("ldapadd", "dn: " + group + "\nobjectClass: group\nmember: " + members[0] + "\nmember: " + members[1] + "\n");
				DataTable table = MemberUsers(group);
				table.DefaultView.Sort = "UPNName";
				Assert.Equal(new[] { "escaped0@samdom.test", "escaped1@samdom.test" },
					new[] { table.DefaultView[0]["UPNName"], table.DefaultView[1]["UPNName"] });
			}
			finally
			{
				Ldap("ldapdelete", group + "\n" + members[0] + "\n" + members[1] + "\n");
			}
		}

		private static DataTable MemberUsers(string group)
		{
			DataTable table = new DataTable();
			table.Columns.Add("Selected", typeof(bool));
			foreach (string column in new[] { "UPNName", "DomainUserName", "DisplayName", "Email", "LastName", "FirstName", "UID" })
				table.Columns.Add(column);
			table.Columns.Add("Type", typeof(int));
			table.Columns.Add("Existed", typeof(bool));
			BackgroundSearch search = new BackgroundSearch();
			search.ADDomainName = group;
			search.SearchType = "1";
			search.FilterString = "(objectCategory=group)";
			search.PropertiesToLoad = "adsPath,userPrincipalName,sAMAccountName,userAccountControl,mail,cn,sn,givenName,displayName".Split(',');
			search.dv = table.DefaultView;
			bool finished = false;
			search.ResultFound += (dv, done) => finished = done;
			search.MemberUsers();
			Assert.True(finished);
			return table;
		}

		// Writes to the directory stand-in as its administrator (ldap-utils' ldapadd or ldapdelete, input on stdin).
		private static void Ldap(string tool, string input)
		{
			ProcessStartInfo start = new ProcessStartInfo(tool, "-x -c -H ldap://" + Stack.Setting("SAM_HOST") + " -D Administrator@" +
				Stack.Setting("SAM_AD_REALM") + " -w " + Stack.Setting("SAM_AD_ADMIN_PASSWORD"));
			start.UseShellExecute = false;
			start.RedirectStandardInput = true;
			using (Process process = Process.Start(start))
			{
				process.StandardInput.Write(input);
				process.StandardInput.Close();
				process.WaitForExit();
			}
		}

		// The global catalog tells a domain-local group (Cert Publishers) from a global one.
		[Fact]
		public void MsGlobalCatalogTellsDomainLocalFromGlobalGroups()
		{
			MsGlobalCatalog catalog = new MsGlobalCatalog();
			Assert.Equal(SecurityGroupType.DomainLocalGroup, catalog.GetSecurityGroupInformation("Cert Publishers", DetailLevel.Normal).Type);
			Assert.Equal(SecurityGroupType.GlobalGroup, catalog.GetSecurityGroupInformation("SAM Helpdesk", DetailLevel.Normal).Type);
		}

		// A failed membership search (Mono's directory classes have no attribute-scoped query) does not
		// stop the same group from being looked up again.
		[Fact]
		public void MsGlobalCatalogFindsGroupAgainAfterFailedMembershipSearch()
		{
			MsGlobalCatalog catalog = new MsGlobalCatalog();
			Assert.ThrowsAny<Exception>(() => catalog.GetSecurityGroupInformation("SAM Helpdesk", DetailLevel.Maximum));
			Assert.Equal(Helpdesk, catalog.GetSecurityGroupInformation("SAM Helpdesk", DetailLevel.Minimum).DistinguishedName.ToLower());
		}

		// A configured OU is matched against the user's own OU path only, not against a group the user
		// belongs to (a user outside any OU has only group names in Groups).
		[Fact]
		public void LdapRolesMatchesConfiguredOuByUserPathOnly()
		{
			ldapRoles roles = new ldapRoles(null);
			roles.m_DASOUsGroups = new ArrayList { "ou=sam users,dc=samdom,dc=test" };
			MethodInfo memberOUs = typeof(ldapRoles).GetMethod("memberOUs", BindingFlags.NonPublic | BindingFlags.Instance);
			roles.Groups = new ArrayList { Helpdesk };
			Assert.Empty((ArrayList)memberOUs.Invoke(roles, null));
			roles.Groups = new ArrayList { "ou=sam users,dc=samdom,dc=test", Helpdesk };
			Assert.Single((ArrayList)memberOUs.Invoke(roles, null));
		}

		// A configured group that is not found (Y holds X and X holds Y; the missing group comes
		// next) is not given the members that the search before it found.
		[Fact]
		public void LdapRolesDoesNotGiveMissingGroupThePreviousGroupsMembers()
		{
			string users = "cn=users,dc=samdom,dc=test", x = "cn=sam cycle x," + users, y = "cn=sam cycle y," + users;
			try
			{
				Ldap("ldapadd", "dn: " + x + "\nobjectClass: group\n\ndn: " + y + "\nobjectClass: group\nmember: " + x + "\n");
				Ldap("ldapmodify", "dn: " + x + "\nchangetype: modify\nadd: member\nmember: " + y + "\n");
				ldapRoles roles = new ldapRoles(@"SAMDOM\plainuser");
				roles.m_DASOUsGroups = new ArrayList { x, "cn=sam missing," + users };
				roles.Groups = new ArrayList { y };
				MethodInfo memberGroups = typeof(ldapRoles).GetMethod("memberGroups", BindingFlags.NonPublic | BindingFlags.Instance);
				Assert.Equal(new object[] { x }, ((ArrayList)memberGroups.Invoke(roles, null)).ToArray());
			}
			finally
			{
				Ldap("ldapdelete", x + "\n" + y + "\n");
			}
		}

		// Without the directory search rows in the settings, users are still looked up (with the
		// defaults that the settings page shows).
		[Fact]
		public void LdapRolesWithoutDirectorySettingsUsesDefaults()
		{
			ManageConsole.Sql("UPDATE Configuration SET FieldName = CONCAT('x', FieldName) WHERE FieldName IN ('LDAPPageSize', 'LDAPTimeLimit')");
			try
			{
				Assert.Equal(0, new ldapRoles(@"SAMDOM\plainuser").m_UserExists);
			}
			finally
			{
				ManageConsole.Sql("UPDATE Configuration SET FieldName = SUBSTRING(FieldName, 2) WHERE FieldName IN ('xLDAPPageSize', 'xLDAPTimeLimit')");
			}
		}

		// 008's login and 010's API name the local Administrators group this way for IsInRole.
		[Fact]
		public void SidTranslationNamesLocalAdministrators()
		{
			using (SidTranslation translation = new SidTranslation())
			{
				Assert.Equal(@"BUILTIN\Administrators", translation.GetWellKnownName(SidTranslation.WellKnownName.BuiltinAdministratorsSid));
			}
		}
	}
}
