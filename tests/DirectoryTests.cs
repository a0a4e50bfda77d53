using System;
using System.Data;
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
		// so an expired password counts).
		[Theory]
		[InlineData(@"SAMDOM\nosuchuser", 1)]
		[InlineData(@"SAMDOM\disableduser", 2)]
		[InlineData(@"SAMDOM\lockeduser", 4)]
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
			DataTable table = new DataTable();
			table.Columns.Add("Selected", typeof(bool));
			foreach (string column in new[] { "UPNName", "DomainUserName", "DisplayName", "Email", "LastName", "FirstName", "UID" })
				table.Columns.Add(column);
			table.Columns.Add("Type", typeof(int));
			table.Columns.Add("Existed", typeof(bool));
			BackgroundSearch search = new BackgroundSearch();
			search.ADDomainName = Helpdesk;
			search.SearchType = "1";
			search.FilterString = "(objectCategory=group)";
			search.PropertiesToLoad = "adsPath,userPrincipalName,sAMAccountName,userAccountControl,mail,cn,sn,givenName,displayName".Split(',');
			search.dv = table.DefaultView;
			bool finished = false;
			search.ResultFound += (dv, done) => finished = done;
			search.MemberUsers();
			Assert.True(finished);
			table.DefaultView.Sort = "UPNName";
			Assert.Equal(new[] { "plainuser@samdom.test", "samadmin@samdom.test" },
				new[] { table.DefaultView[0]["UPNName"], table.DefaultView[1]["UPNName"] });
			Assert.Equal(2, table.Rows.Count);
			Assert.Equal(@"SAMDOM\plainuser", table.DefaultView[0]["DomainUserName"]);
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
