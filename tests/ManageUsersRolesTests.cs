using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Xunit;

namespace ixvevo.Tests
{
	// The admin console's users and roles screens (008: manageusers.aspx, manageroles.aspx, ManageAdminAccess.aspx and
	// their popups) over https as the signed-in administrator (tests/ManageConsole.cs), on the directory stand-in's
	// seed domain.
	public class ManageUsersRolesTests
	{
		const string Users = "manageusers.aspx?nMode=3";
		const string AdminRoles = "ManageAdminAccess.aspx?nMode=8";
		const string Helpdesk = "CN%253DSAM%2520Helpdesk%252COU%253DSAM%2520Users%252CDC%253Dsamdom%252CDC%253Dtest";

		static object Scalar(string sql, string value)
		{
			return ManageConsole.Scalar(sql, new SqlParameter("@p", value));
		}

		// The check box of the grid row that shows text.
		static string RowBox(string page, string grid, string text)
		{
			foreach (Match row in Regex.Matches(page, "<tr[^>]*>(?:(?!</tr>).)*</tr>", RegexOptions.Singleline))
				if (row.Value.Contains(text))
					return Regex.Match(row.Value, "name=\"(" + grid + "\\$R\\d+C\\d+\\$chk\\d+)\"").Groups[1].Value;
			throw new Exception(text + " is not in the list");
		}

		[Fact]
		public void DirectoryUser_ImportedWithRole_IsInUsersList()
		{
			Scalar("delete from Users where UserID = @p", "plainuser@samdom.test");
			ManageConsole console = ManageConsole.SignInAdministrator();
			string page = console.Post(Users, console.Get(Users), new Dictionary<string, string> {
				{ "txtButtonClick", "AddToGrid" }, { "txtCompletionElem", "plainuser@samdom.test" } });
			Assert.Contains("SAMDOM\\plainuser", page);

			page = console.Post(Users + "&Override=1", page, new Dictionary<string, string> {
				{ "txtButtonClick", "Save" }, { "uscAssignRoles$invSelected", "Desktops\u0003" } });
			Assert.Contains("plainuser@samdom.test", page);
			Assert.Equal("Desktops", Scalar("select RID from UserRoles where UserID = @p", "plainuser@samdom.test"));
		}

		[Fact]
		public void Group_ExpandedToMembers_AddsThemToImport()
		{
			ManageConsole console = ManageConsole.SignInAdministrator();
			string users = console.Get(Users);
			string popup = "pop_UserDetails.aspx?nMode=3&TypeInt=1&UserID=" + Helpdesk + "&browser=other";
			string page = console.Get(popup);
			Assert.Contains("samadmin@samdom.test", page);
			// Every member comes ticked; the administrator unticks one.
			string box = Regex.Match(page, "name=\"([^\"]*chkSelected)\"[^>]*>(?:(?!</tr>).)*samadmin@samdom.test", RegexOptions.Singleline).Groups[1].Value;
			page = console.Post(popup, page, new Dictionary<string, string> { { "txtButtonClick", "Save" }, { box, null } });
			Assert.Contains("AddMemberUsers", page);

			page = console.Post(Users, users, new Dictionary<string, string> { { "txtButtonClick", "AddMemberUsers" } });
			Assert.Contains("SAMDOM\\plainuser", page);
			Assert.DoesNotContain("Sam Admin", page);

			// An OU's members are offered the same way, its disabled account not.
			page = console.Get("pop_UserDetails.aspx?nMode=3&TypeInt=2&UserID=OU%253DSAM%2520Users%252CDC%253Dsamdom%252CDC%253Dtest&browser=other");
			Assert.Contains("plainuser@samdom.test", page);
			Assert.DoesNotContain("disableduser", page);
		}

		// The members popup of a group whose name holds an ampersand shows the name as written.
		[Fact]
		public void GroupMembersPopup_TitleShowsNameAsWritten()
		{
			string page = ManageConsole.SignInAdministrator().Get("pop_UserDetails.aspx?nMode=3&TypeInt=1&UserID=CN%253DR%2526D%252COU%253DSAM%2520Users%252CDC%253Dsamdom%252CDC%253Dtest&browser=other");
			Assert.Contains("<span id=\"lblPopupTitle\">R&amp;D</span>", page);
		}

		[Fact]
		public void AdminRole_WithPermissionsAndResourceGroups_IsCreatedEditedDeleted()
		{
			Scalar("insert ignore into ResourceGroups (ResourceGroupID, Description) values (@p, 'Test group')", "rgtest9");
			Scalar("delete from Roles where RID = @p", "Auditors9");
			ManageConsole console = ManageConsole.SignInAdministrator();
			string popup = "pop_AdminAccesses.aspx?browser=other";
			string page = console.Post(popup, console.Get(popup), new Dictionary<string, string> {
				{ "txtRoleName", "Auditors9" }, { "txtDescription", "Audit" }, { "chkPermissions$0", "101" },
				{ "dlbResourceGroups$invSelected", "rgtest9\u0003" }, { "txtButtonClick", "Save" } });
			Assert.Contains("popupClose", page);
			Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from RoleSecurity where RID = @p and SecurityConstant = 101", "Auditors9")));
			Assert.Equal("rgtest9", Scalar("select ResourceGroupID from RoleResourceGroups where RID = @p", "Auditors9"));

			popup = "pop_AdminAccesses.aspx?Role=Auditors9&browser=other";
			page = console.Get(popup);
			Assert.Matches("id=\"chkPermissions_0\"[^>]*checked", page);
			// A save refused for the blank name keeps the edits made with it; the name put back, they are saved.
			page = console.Post(popup, page, new Dictionary<string, string> { { "txtRoleName", "" }, { "txtDescription", "Audit all" }, { "chkPermissions$1", "102" }, { "txtButtonClick", "Save" } });
			Assert.Matches("id=\"chkPermissions_1\"[^>]*checked", page);
			Assert.Contains("value=\"Audit all\" name=\"txtDescription\"", page);
			console.Post(popup, page, new Dictionary<string, string> { { "txtRoleName", "Auditors9" }, { "txtButtonClick", "Save" } });
			Assert.Equal("Audit all", Scalar("select Description from Roles where RID = @p", "Auditors9"));
			Assert.Equal(2L, Convert.ToInt64(Scalar("select count(*) from RoleSecurity where RID = @p", "Auditors9")));

			page = console.Get(AdminRoles);
			page = console.Post(AdminRoles, page, new Dictionary<string, string> { { "txtButtonClick", "Delete" }, { RowBox(page, "ASPxGridAdminAccesses", "Auditors9"), "on" } });
			Assert.DoesNotContain("Auditors9", page);
			Assert.Null(Scalar("select RID from Roles where RID = @p", "Auditors9"));
		}

		[Fact]
		public void Roles_AssignedThroughPopup_LandOnUser()
		{
			Scalar("delete from Users where UserID = @p", "rolesuser@samdom.test");
			Scalar("insert into Users (UserID, TypeInt, DisplayName) values (@p, 0, 'Roles User')", "rolesuser@samdom.test");
			ManageConsole console = ManageConsole.SignInAdministrator();
			string list = console.Post("manageroles.aspx?nMode=2", console.Get("manageroles.aspx?nMode=2"),
				new Dictionary<string, string> { { "txtDBName", "rolesuser" }, { "UserSearch", "Search" } });
			Assert.Contains("Roles User", list);

			string popup = "pop_Roles.aspx?UserID=rolesuser%2540samdom.test&TypeInt=0&browser=other";
			string page = console.Post(popup, console.Get(popup), new Dictionary<string, string> {
				{ "uscAssignRoles$invSelected", "Desktops\u0003" }, { "txtButtonClick", "Save" } });
			Assert.Contains("Roles assignment", page);

			page = console.Post("manageroles.aspx?nMode=2", list, new Dictionary<string, string> {
				{ "txtButtonClick", "Roles assignment" }, { RowBox(list, "ASPxGridUsers", "Roles User"), "on" } });
			Assert.Equal("Desktops", Scalar("select RID from UserRoles where UserID = @p", "rolesuser@samdom.test"));

			// Resources assignment, taken from a role: the popup hands the list the page to go on to.
			popup = "pop_RsrsAssignType.aspx?UserID=rolesuser%2540samdom.test&SelectedCount=1&AssignedCount=0&SelectedUsedCount=0&browser=other";
			page = console.Post(popup, console.Get(popup), new Dictionary<string, string> {
				{ "RsrsAssign", "3" }, { "ddlRole", "Desktops" }, { "txtButtonClick", "Continue" } });
			Assert.Contains("top.opener.popup_RsrsToUsers(\"/manage/", page);
		}

		// The checks the screens make: a role needs a name; the built-in Administrator role is not deleted.
		[Fact]
		public void BlankRoleName_AndAdministratorRoleDelete_AreRefused()
		{
			ManageConsole console = ManageConsole.SignInAdministrator();
			string popup = "pop_CreateRole.aspx?browser=other";
			string page = console.Post(popup, console.Get(popup), new Dictionary<string, string> { { "txtRoleName", " " }, { "txtButtonClick", "Save" } });
			Assert.Contains("Please enter a role name.", page);

			page = console.Get(AdminRoles);
			page = console.Post(AdminRoles, page, new Dictionary<string, string> { { "txtButtonClick", "Delete" }, { RowBox(page, "ASPxGridAdminAccesses", "Built-in administrator role"), "on" } });
			Assert.Contains("The Administrator role cannot be deleted.", page);
			Assert.Equal("Administrator", Scalar("select RID from Roles where RID = @p", "Administrator"));
		}

		// An imported user is kept under its UPN and its DOMAIN\name, a seed user under DOMAIN:name and its UPN: the
		// imported plainuser, given the Administrator role, signs in as SAMDOM\plainuser (its group's role Operators made
		// non-administrative meanwhile), and the merged policy popup lists the seed plainuser's role under its UPN.
		[Fact]
		public void User_IsFoundUnderEitherFormOfItsName()
		{
			Scalar("delete from Users where UserID = @p", "plainuser@samdom.test");
			ManageConsole.Sql("insert into Users (UserID, TypeInt, DomainUserName) values (@p0, 0, @p1); insert into UserRoles (UserID, RID) values (@p0, 'Administrator')",
				"plainuser@samdom.test", "SAMDOM\\plainuser");
			ManageConsole.Sql("update Roles set RoleType = 0 where RID = 'Operators'");
			try
			{
				string page;
				ManageConsole console = ManageConsole.SignIn("SAMDOM\\plainuser", Stack.Setting("SAM_AD_SEED_PASSWORD"), out page);
				Assert.EndsWith("/manage/default.aspx", console.LastUrl);
				page = console.Post("pop_mergedpolicies.aspx", console.Get("pop_mergedpolicies.aspx"),
					new Dictionary<string, string> { { "txtName", "plainuser@samdom.test" }, { "btnGo", "Go" } });
				Assert.Contains("<option value=\"Desktops\">", page);
			}
			finally
			{
				ManageConsole.Sql("update Roles set RoleType = 1 where RID = 'Operators'");
				Scalar("delete from Users where UserID = @p", "plainuser@samdom.test");
			}
		}

		// Saving the roles list after one description is edited saves that row only; a role without a policy keeps none.
		[Fact]
		public void RolesList_SavedAfterOneEdit_ChangesThatRowOnly()
		{
			const string roles = "manageroles.aspx?nMode=1", others = "select group_concat(RID, PolicyID, IFNULL(Updater, '') order by RID) from Roles where RID <> @p";
			Scalar("delete from Roles where RID = @p", "NoPolicy18");
			Scalar("insert into Roles (RID, Description) values (@p, 'No policy')", "NoPolicy18");
			object before = Scalar(others, "NoPolicy18");
			ManageConsole console = ManageConsole.SignInAdministrator();
			string page = console.Get(roles);
			string text = Regex.Match(page, ">NoPolicy18</td>.*?name=\"([^\"]*txt\\d+)\"", RegexOptions.Singleline).Groups[1].Value;
			console.Post(roles, page, new Dictionary<string, string> { { text, "No policy, edited" }, { "txtButtonClick", "Save" } });
			Assert.Equal("No policy, edited 0", Scalar("select concat(Description, ' ', PolicyID) from Roles where RID = @p", "NoPolicy18"));
			Assert.Equal(before, Scalar(others, "NoPolicy18"));
			Scalar("delete from Roles where RID = @p", "NoPolicy18");
		}

		// A search by group and by OU lists the group and the OU (the search reads their cn and ou).
		[Fact]
		public void DirectorySearch_ByGroupOrOU_ListsIt()
		{
			ManageConsole console = ManageConsole.SignInAdministrator();
			string page = console.Post(Users, console.Get(Users), new Dictionary<string, string> { { "SearchType", "1" },
				{ "txtButtonClick", "AddToGrid" }, { "txtCompletionElem", "CN=SAM Operators,OU=SAM Users,DC=samdom,DC=test" } });
			Assert.Contains(">SAM Operators</td>", page);

			page = console.Post(Users, page, new Dictionary<string, string> { { "SearchType", "2" },
				{ "txtButtonClick", "AddToGrid" }, { "txtCompletionElem", "OU=SAM Users,DC=samdom,DC=test" } });
			Assert.Contains(">SAM Users</td>", page);
		}

		// The box keeps the earlier rows when checked, and says so.
		// The box that keeps the earlier rows says so, and a search with it ticked lists both users.
		[Fact]
		public void KeepPreviousResults_KeepsEarlierRows()
		{
			ManageConsole console = ManageConsole.SignInAdministrator();
			string page = console.Post(Users, console.Get(Users), new Dictionary<string, string> {
				{ "txtButtonClick", "AddToGrid" }, { "txtCompletionElem", "plainuser@samdom.test" } });
			Assert.Contains("<label for=\"cbClearFirst\">Keep previous results</label>", page);
			page = console.Post(Users, page, new Dictionary<string, string> {
				{ "txtButtonClick", "AddToGrid" }, { "txtCompletionElem", "samadmin@samdom.test" }, { "cbClearFirst", "on" } });
			Assert.Contains("SAMDOM\\plainuser", page);
			Assert.Contains("SAMDOM\\samadmin", page);
		}

		// A copied assignment with no free resource left is refused with the console's message.
		[Fact]
		public void Import_CopyingRoleWithoutFreeResource_SaysNotEnough()
		{
			Scalar("delete from Users where UserID = @p", "plainuser@samdom.test");
			Scalar("insert ignore into Roles (RID, Description) values (@p, 'No resource')", "Spare9");
			ManageConsole console = ManageConsole.SignInAdministrator();
			string page = console.Post(Users, console.Get(Users), new Dictionary<string, string> {
				{ "txtButtonClick", "AddToGrid" }, { "txtCompletionElem", "plainuser@samdom.test" } });
			page = console.Post(Users + "&Override=1", page, new Dictionary<string, string> {
				{ "txtButtonClick", "Save" }, { "RsrsAssign", "3" }, { "ddlRole", "Spare9" } });
			Assert.Contains("There are not enough available resources for this assignment.", page);
		}

		// Copying a role or user whose name holds a percent sign (sent as manageusers.aspx's script sends it: the role
		// once encoded, the user twice): its free resource is found and is enough for one user.
		[Fact]
		public void Import_CopyingTemplateWithPercentInName_FindsItsResource()
		{
			Scalar("delete from Users where UserID = @p", "pct%cafe@samdom.test");
			ManageConsole.Sql("insert ignore into Resources (ResourceID, Roles) values ('pct9a', @p0), ('pct9b', @p0); insert into Users (UserID, TypeInt) values (@p1, 0); insert into UserResources (UserID, ResourceID) values (@p1, 'pct9a')",
				"100%Capacity;", "pct%cafe@samdom.test");
			ManageConsole console = ManageConsole.SignInAdministrator();
			foreach (string template in new[] { "100%25Capacity&AssignedType=4", "pct%2525cafe@samdom.test&AssignedType=2" })
			{
				string popup = "pop_AddUserWarning.aspx?TemplateID=" + template + "&SelectedCount=1&AssignedCount=0&SelectedUsedCount=0&browser=other";
				Assert.Contains("value = \"Save\"", console.Post(popup, console.Get(popup), new Dictionary<string, string> { { "txtButtonClick", "Yes|1" } }));
			}
		}

		// The primary role chosen for the backup of a dedicated resource is kept and shown in its Backup column.
		[Fact]
		public void BackupRole_OfDedicatedResource_IsKept()
		{
			Scalar("delete from Users where UserID = @p", "backupuser@samdom.test");
			Scalar("insert into Users (UserID, TypeInt, DisplayName) values (@p, 0, 'Backup User')", "backupuser@samdom.test");
			Scalar("insert ignore into Resources (ResourceID, InternalHostName) values (@p, 'dedicated9.samdom.test')", "dedicated9");
			Scalar("insert into UserResources (UserID, ResourceID) values (@p, 'dedicated9')", "backupuser@samdom.test");
			ManageConsole console = ManageConsole.SignInAdministrator();
			string popup = "RoleAllocation.aspx?ResourceID=dedicated9&BkID=&UserID=backupuser%2540samdom.test&browser=other";
			string page = console.Post(popup, console.Get(popup), new Dictionary<string, string> {
				{ "ddlPrimaryRole", "Desktops" }, { "txtButtonClick", "Save" } });
			Assert.Contains("Roles assignment", page);

			page = console.Get("pop_RsrsAssignment.aspx?UserID=backupuser%2540samdom.test&browser=other");
			Assert.Matches("dedicated9.samdom.test.*Desktops", page.Replace("\n", ""));
		}
	}
}
