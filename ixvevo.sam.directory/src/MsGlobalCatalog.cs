/*
 * Looks up users and security groups in the current Active Directory forest through a global
 * catalog, and reports information about the forest, its domains and their domain controllers.
 * User lookups build an LDAP filter and take the first match. At the highest detail levels they
 * read the user's tokenGroups SIDs and search the domains for groups carrying those SIDs. Group
 * lookups find one group and walk its member attribute with an attribute-scoped query, recursing
 * into nested groups when asked. The two hashtables are instance state that a group lookup and its
 * recursive walk share; each group lookup clears them when it starts and when it finishes. The
 * result limit and the time limits set through the properties are applied to each of the four
 * searchers the class builds.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using System.DirectoryServices;
using ActiveDirectoryStandIn; // stand-in for System.DirectoryServices.ActiveDirectory, which Mono leaves unimplemented
using ActiveDs;

namespace ixvevo.sam.directory
{
/// <summary>
/// Implements IDirectory. The constructor reads the forest mode once, and that stored mode later
/// decides through Is2003Forest whether group lookups may run.
/// </summary>
public sealed class MsGlobalCatalog : IDirectory
{
    #region Consts definitions
    // see nametranslate
    private const int ADS_NAME_INITTYPE_GC = 3;

    // see GROUP_TYPE_INFO
    internal const Int32 ADS_GROUP_TYPE_SECURITY_ENABLED =        unchecked((int)0x80000000);
    /// <summary>
    /// Group-scope bits that every groupType decoding below tests in this order: domain-local,
    /// global, local, universal.
    /// </summary>
    internal const Int32 ADS_GROUP_TYPE_UNIVERSAL_GROUP =         0x00000008;
    internal const Int32 ADS_GROUP_TYPE_DOMAIN_LOCAL_GROUP =      0x00000004;
    internal const Int32 ADS_GROUP_TYPE_GLOBAL_GROUP =            0x00000002;
    internal const Int32 ADS_GROUP_TYPE_LOCAL_GROUP =             0x00000004;

    // see NAME_TYPE_ENUM
    public enum ADS_NAME_TYPE_ENUM
    {
        /// <summary>
        /// Name formats passed as ints to the translator's Set and Get calls; GetUserByLegacyName
        /// converts from NT4 to USER_PRINCIPAL_NAME.
        /// </summary>
        ADS_NAME_TYPE_1779 =  1,
	    ADS_NAME_TYPE_CANONICAL =  2,
	    ADS_NAME_TYPE_NT4 =     3,
	    ADS_NAME_TYPE_DISPLAY =     4,
	    ADS_NAME_TYPE_DOMAIN_SIMPLE =     5,
	    ADS_NAME_TYPE_ENTERPRISE_SIMPLE =     6,
	    ADS_NAME_TYPE_GUID =     7,
	    ADS_NAME_TYPE_UNKNOWN =    8,
	    ADS_NAME_TYPE_USER_PRINCIPAL_NAME =    9,
	    ADS_NAME_TYPE_CANONICAL_EX =    10,
	    ADS_NAME_TYPE_SERVICE_PRINCIPAL_NAME =    11,
	    ADS_NAME_TYPE_SID_OR_SID_HISTORY_NAME =    12,
    };
    #endregion

    #region Private properties
    /// <summary>
    /// Set once in the constructor and returned unchanged by the Type property.
    /// </summary>
    private readonly TypeOfObject m_objectType;

    /// <summary>
    /// Keys are the distinguished names of groups already handled in the current group lookup; the
    /// values are unused. 1000 is only the starting capacity.
    /// </summary>
    private System.Collections.Hashtable m_GroupsList = new System.Collections.Hashtable(1000);
    /// <summary>
    /// Keys are the distinguished names of users already added during the current group lookup, so
    /// a user reached through several nested groups is listed once.
    /// </summary>
    private System.Collections.Hashtable m_UsersList = new System.Collections.Hashtable(1000);
    /// <summary>
    /// Zero means no size limit; any other value is copied to each searcher's SizeLimit.
    /// </summary>
    private int m_ResultLimit = 0;
    /// <summary>
    /// Minus one second marks "not set": while TotalSeconds is -1 the searchers keep their own
    /// server time limit, and setting QueryServerTimeLimit to -1 restores that state.
    /// </summary>
    private System.TimeSpan m_ServerTimeLimit = System.TimeSpan.FromSeconds(-1);
    /// <summary>
    /// Same convention as the server limit, applied to each searcher's ClientTimeout.
    /// </summary>
    private System.TimeSpan m_ClientTimeLimit = System.TimeSpan.FromSeconds(-1);

    /// <summary>
    /// Read from the current forest in the constructor and compared by Is2003Forest.
    /// </summary>
    internal ActiveDirectoryStandIn.ForestMode m_ServerOperationalMode;

    #endregion
    #region Public methods
    /// <summary>
    /// Returns null when the filter matches nothing, and otherwise a UserInformation filled up to
    /// the requested level. The filter is used exactly as given, so callers escape any values they
    /// insert. globalSearch decides whether the group search covers every domain of the forest or
    /// only the user's own domain.
    /// </summary>
    public UserInformation GetUserByFilter(ReferralChasingOption referralChasingOption, string filter, bool globalSearch, DetailLevel level)
    {
        UserInformation ui = new UserInformation();

        // Each call asks the current forest for a global catalog and builds a fresh searcher on
        // it, which the using block disposes.
        using (DirectorySearcher ds = GetGlobalCatalog().GetDirectorySearcher())
        {
            ds.ReferralChasing = referralChasingOption;
            // The same three limit checks recur for every searcher in this class: zero or -1
            // leaves the searcher's default in place.
            if (QueryResultLimit != 0)
            {
                ds.SizeLimit = QueryResultLimit;
            }

            if (m_ClientTimeLimit.TotalSeconds != -1)
            {
                ds.ClientTimeout = m_ClientTimeLimit;
            }

            if (m_ServerTimeLimit.TotalSeconds != -1)
            {
                ds.ServerTimeLimit = m_ServerTimeLimit;
            }

            // Clearing first means only the requested attributes are loaded; distinguishedName is
            // needed at every level.
            ds.PropertiesToLoad.Clear();
            ds.PropertiesToLoad.Add("distinguishedName");
            if (level >= DetailLevel.Normal)
            {
                ds.PropertiesToLoad.Add("cn");
                ds.PropertiesToLoad.Add("displayName");
                ds.PropertiesToLoad.Add("userPrincipalName");
                ds.PropertiesToLoad.Add("sAMAccountName");
            }

            ds.Filter = filter;

            // FindOne keeps the first match only, so a filter that matches several users yields
            // just one of them.
            SearchResult itemResult = ds.FindOne();
            if (itemResult == null)
            {
                return null;
            }

            // The values below are read through the DirectoryEntry bound to the result rather than
            // from the SearchResult's loaded properties.
            DirectoryEntry de = itemResult.GetDirectoryEntry();
            ui.DistinguishedName = (string)de.Properties["distinguishedName"].Value;
            // detail levels above basic will add more information (read operation included)
            if (level >= DetailLevel.Normal)
            {
                ui.DisplayName = (string)de.Properties["displayName"].Value;
                ui.UserPrincipalName = (string)de.Properties["userPrincipalName"].Value;
                ui.LegacyName = (string)de.Properties["sAMAccountName"].Value;
                ui.Name = (string)de.Properties["cn"].Value;
            }

            // detail level full will also retrieve all security groups
            // each user belongs to (read operation included)
            if (level >= DetailLevel.Maximum)
            {
                // Either branch leaves Membership as an empty list before the groups are added,
                // whatever UserInformation's constructor put there.
                if (ui.Membership == null)
                {
                    ui.Membership = new System.Collections.ArrayList();
                }
                else
                {
                    ui.Membership.Clear();
                }
                // build the domain controller filter
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Builds one OR filter with an objectSid clause for each token group, for example
                // "(|(objectSid=\01\05)(objectSid=\01\06))" for two SIDs, so one search per domain
                // finds every group at once.
                sb.Append("(|");
                // tokenGroups is a constructed attribute and is computed only when asked for by
                // name, which is why the cache is refreshed for it before it is read.
                de.RefreshCache(new string[] { "tokenGroups" });
                foreach (byte[] tokenGroup in de.Properties["tokenGroups"])
                {
                    sb.AppendFormat("(objectSid={0})", BuildOctetString(tokenGroup));
                }
                sb.Append(")");

                // initialize the search in all domains
                foreach (Domain domain in GetDomains())
                {
                    DirectoryEntry sdeRoot = null;

                    if (!globalSearch)
                    {
                        // singledomain search
                        string domainPath = @"LDAP://" +
                            de.Path.Substring(de.Path.ToUpper().IndexOf("DC="));
                        sdeRoot = new DirectoryEntry(domainPath);
                    }
                    else
                    {
                        // multidomain search
                        sdeRoot = domain.GetDirectoryEntry();
                    }

                    // Disposes the root entry whichever branch created it.
                    using (sdeRoot)
                    {
                        using (DirectorySearcher ss = new DirectorySearcher(sdeRoot))
                        {
                            ss.Filter = sb.ToString();
                            ss.PropertiesToLoad.Clear();
                            ss.PropertiesToLoad.Add("cn");
                            ss.PropertiesToLoad.Add("displayName");
                            ss.PropertiesToLoad.Add("info");
                            ss.PropertiesToLoad.Add("description");
                            ss.PropertiesToLoad.Add("sAMAccountName");
                            ss.PropertiesToLoad.Add("distinguishedName");
                            ss.PropertiesToLoad.Add("groupType");
                            if (QueryResultLimit != 0)
                            {
                                ss.SizeLimit = QueryResultLimit;
                            }

                            if (m_ClientTimeLimit.TotalSeconds != -1)
                            {
                                ss.ClientTimeout = m_ClientTimeLimit;
                            }

                            if (m_ServerTimeLimit.TotalSeconds != -1)
                            {
                                ss.ServerTimeLimit = m_ServerTimeLimit;
                            }

                            // Each hit in this domain becomes one SecurityGroupInformation tagged
                            // with the current loop domain's name.
                            using (SearchResultCollection securityGroups = ss.FindAll())
                            {
                                // enumerate now the results
                                for (int sgCounter = 0; sgCounter < securityGroups.Count; sgCounter++)
                                {
                                    SecurityGroupInformation sgi = new SecurityGroupInformation();
                                    sgi.Domain = domain.Name;
                                    // Optional attributes are copied only when present, which
                                    // leaves the matching field unset on groups that lack them.
                                    if (securityGroups[sgCounter].Properties["description"].Count > 0)
                                    {
                                        sgi.Description = securityGroups[sgCounter].Properties["description"][0].ToString();
                                    }
                                    if (securityGroups[sgCounter].Properties["displayName"].Count > 0)
                                    {
                                        sgi.DisplayName = securityGroups[sgCounter].Properties["displayName"][0].ToString();
                                    }
                                    if (securityGroups[sgCounter].Properties["info"].Count > 0)
                                    {
                                        sgi.Information = securityGroups[sgCounter].Properties["info"][0].ToString();
                                    }
                                    if (securityGroups[sgCounter].Properties["sAMAccountName"].Count > 0)
                                    {
                                        sgi.LegacyName = securityGroups[sgCounter].Properties["sAMAccountName"][0].ToString();
                                    }
                                    if (securityGroups[sgCounter].Properties["distinguishedName"].Count > 0)
                                    {
                                        sgi.DistinguishedName = securityGroups[sgCounter].Properties["distinguishedName"][0].ToString();
                                    }
                                    if (securityGroups[sgCounter].Properties["cn"].Count > 0)
                                    {
                                        sgi.Name = securityGroups[sgCounter].Properties["cn"][0].ToString();
                                    }

                                    // group type mask [x x x x x t t t]
                                    // t == type
                                    // x == unknown
                                    int grpType = Convert.ToInt32(securityGroups[sgCounter].Properties["groupType"][0]) | ADS_GROUP_TYPE_SECURITY_ENABLED;
                                    // The first set bit wins. For example, groupType 0x80000002
                                    // has bit 4 clear and bit 2 set, so the group becomes a
                                    // GlobalGroup; a value with none of the four bits set becomes
                                    // Unknown.
                                    if ((grpType & ADS_GROUP_TYPE_DOMAIN_LOCAL_GROUP) > 0)
                                    {
                                        sgi.Type = SecurityGroupType.DomainLocalGroup;
                                    }
                                    else if ((grpType & ADS_GROUP_TYPE_GLOBAL_GROUP) > 0)
                                    {
                                        sgi.Type = SecurityGroupType.GlobalGroup;
                                    }
                                    else if ((grpType & ADS_GROUP_TYPE_LOCAL_GROUP) > 0)
                                    {
                                        sgi.Type = SecurityGroupType.LocalGroup;
                                    }
                                    else if ((grpType & ADS_GROUP_TYPE_UNIVERSAL_GROUP) > 0)
                                    {
                                        sgi.Type = SecurityGroupType.UniversalGroup;
                                    }
                                    else
                                    {
                                        sgi.Type = SecurityGroupType.Unknown;
                                    }

                                    // add this security group to the user membership
                                    ui.Membership.Add(sgi);
                                }
                            }
                        }
                    }

                    // exit the processing for the enumeration if single domain
                    // was requested
                    if (!globalSearch)
                    {
                        // In single-domain mode the search root comes from the user's path and not
                        // from the loop domain, so one pass covers it and further passes would
                        // repeat it.
                        break;
                    }
                }
            }

            // At levels below Maximum, Membership is left as the constructor made it.
            return ui;
        }
    }

    /// <summary>
    /// The name must contain "@" or EDirectoryExceptionBadFormat is thrown; a null name throws from
    /// Contains before any query runs. The search covers all domains and does not chase referrals.
    /// </summary>
    public UserInformation GetUser(string userPrincipalName, DetailLevel level)
    {
        if (!userPrincipalName.Contains("@"))
        {
            throw new EDirectoryExceptionBadFormat("Incorrect upn username format");
        }

        // Escaping keeps special characters in the name from changing the filter; "a*b@x" is
        // searched as "a\2ab@x".
        string filter = "(&(ObjectClass=user)(userPrincipalName=" + EscapeFilterValue(userPrincipalName) + "))";
        return GetUserByFilter(ReferralChasingOption.None, filter, true, level);
    }

    /// <summary>
    /// Same check and filter as the overload above, with the caller's referral option and search
    /// scope.
    /// </summary>
    public UserInformation GetUser(ReferralChasingOption referralChasingOption, string userPrincipalName, bool globalSearch, DetailLevel level)
    {
        if (!userPrincipalName.Contains("@"))
        {
            throw new EDirectoryExceptionBadFormat("Incorrect upn username format");
        }

        string filter = "(&(ObjectClass=user)(userPrincipalName=" + EscapeFilterValue(userPrincipalName) + "))";
        return GetUserByFilter(referralChasingOption, filter, globalSearch, level);
    }

    /// <summary>
    /// Delegates with referral chasing turned off.
    /// </summary>
    public UserInformation GetUserByLegacyName(string legacyName, bool globalSearch, DetailLevel level)
    {
        return GetUserByLegacyName(ReferralChasingOption.None, legacyName, globalSearch, level);
    }

    public UserInformation GetUserByLegacyName(ReferralChasingOption referralChasingOption, string legacyName, bool globalSearch, DetailLevel level)
    {
        UserInformation ui = new UserInformation();

        if (!legacyName.Contains("\\"))
        {
            throw new EDirectoryExceptionBadFormat("Incorrect legacy username format");
        }
        
        string convertedUserName = ADSIConvertName(legacyName, ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_NT4, ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_USER_PRINCIPAL_NAME);
        // A null result means the translator raised a COMException, for example because it found
        // no such account, and the lookup then reports no user.
        if (convertedUserName == null)
        {
            return null;
        }

        string filter = "(&(ObjectClass=user)(userPrincipalName=" + EscapeFilterValue(convertedUserName) + "))";
        return GetUserByFilter(referralChasingOption, filter, globalSearch, level);
    }

    /// <summary>
    /// Loads the user's group membership through GetUser, so UserName must be a UPN. Returns true
    /// when any loaded group's cn equals GroupName, and false when the user is not found or has no
    /// membership.
    /// </summary>
    public bool IsUserInGroup(ReferralChasingOption referralChasingOption, string UserName, string GroupName, bool globalSearch, bool Nested)
    {
        UserInformation ui =
            GetUser(referralChasingOption, UserName, globalSearch,
                (Nested == true) ? DetailLevel.MaximumRecursive : DetailLevel.Maximum);

        // Membership stays null when the lookup does not reach the membership step.
        if (ui == null || ui.Membership == null) return false;

        for (int i=0; i < ui.Membership.Count; i++)
        {
            // String == compares ordinally and is case-sensitive, so "Admins" does not match a
            // group named "admins".
            if (((SecurityGroupInformation)ui.Membership[i]).Name == GroupName)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Delegates with referral chasing turned off.
    /// </summary>
    public bool IsUserInGroup(string UserName, string GroupName, bool globalSearch, bool Nested)
    {
        return IsUserInGroup(ReferralChasingOption.None, UserName, GroupName, globalSearch, Nested);
    }

    /// <summary>
    /// Finds the first group matching the filter through a global catalog and returns null when
    /// none matches. The group is filled according to the detail level, and above Normal its
    /// members are walked. Throws EDirectoryExceptionUnsupportedOpMode unless the forest mode is
    /// Windows2003Forest or higher.
    /// </summary>
    public SecurityGroupInformation GetSecurityGroupInformationByFilter(ReferralChasingOption referralChasingOption, string filter, bool retrieveUsers, bool retrieveGroups, bool includeDisabled, DetailLevel detail)
    {
        SecurityGroupInformation sgi = new SecurityGroupInformation();
        // a lookup that threw before its end left both lists filled
        m_GroupsList.Clear();
        m_UsersList.Clear();

        // The mode check runs after the lists are cleared and before any directory query is made.
        if (!Is2003Forest)
        {
            throw new EDirectoryExceptionUnsupportedOpMode("This is not a Windows 2003 forest");
        }

        // Unlike the user lookup, this searcher is built without a using block.
        DirectorySearcher ds = GetGlobalCatalog().GetDirectorySearcher();
        ds.ReferralChasing = referralChasingOption;
        ds.Filter = filter;
        ds.PropertiesToLoad.Clear();
        ds.PropertiesToLoad.Add("cn");
        ds.PropertiesToLoad.Add("distinguishedName");
        if (QueryResultLimit != 0)
        {
            ds.SizeLimit = QueryResultLimit;
        }

        if (m_ClientTimeLimit.TotalSeconds != -1)
        {
            ds.ClientTimeout = m_ClientTimeLimit;
        }

        if (m_ServerTimeLimit.TotalSeconds != -1)
        {
            ds.ServerTimeLimit = m_ServerTimeLimit;
        }

        // Extra attributes are loaded only when the detail level will read them.
        if (detail >= DetailLevel.Normal)
        {
            ds.PropertiesToLoad.Add("groupType");
            ds.PropertiesToLoad.Add("sAMAccountName");
            ds.PropertiesToLoad.Add("description");
            ds.PropertiesToLoad.Add("displayName");
            ds.PropertiesToLoad.Add("info");
        }

        // Only the first match is used, as in GetUserByFilter.
        SearchResult result = ds.FindOne();
        if (result == null)
        {
            return null;
        }

        using (DirectoryEntry de = result.GetDirectoryEntry())
        {
            if (de == null)
            {
                return null;
            }

            sgi.Name = (string)de.Properties["cn"].Value;
            sgi.DistinguishedName = (string)de.Properties["distinguishedName"].Value;
            // The group itself is recorded before the walk, so a nested chain that leads back to
            // it stops there. Add cannot meet a duplicate key here because both lists were just
            // cleared.
            m_GroupsList.Add(sgi.DistinguishedName, "");
            if (detail >= DetailLevel.Normal)
            {
                sgi.Description = (string)de.Properties["description"].Value;
                sgi.Information = (string)de.Properties["info"].Value;
                sgi.DisplayName = (string)de.Properties["displayName"].Value;
                sgi.LegacyName = (string)de.Properties["sAMAccountName"].Value;

                // group type mask [x x x x x t t t]
                // t == type
                // x == unknown
                int grpType = Convert.ToInt32(de.Properties["groupType"].Value) | ADS_GROUP_TYPE_SECURITY_ENABLED;
                // Same first-match decoding as in GetUserByFilter; here groupType is read through
                // the entry's Value.
                if ((grpType & ADS_GROUP_TYPE_DOMAIN_LOCAL_GROUP) > 0)
                {
                    sgi.Type = SecurityGroupType.DomainLocalGroup;
                }
                else if ((grpType & ADS_GROUP_TYPE_GLOBAL_GROUP) > 0)
                {
                    sgi.Type = SecurityGroupType.GlobalGroup;
                }
                else if ((grpType & ADS_GROUP_TYPE_LOCAL_GROUP) > 0)
                {
                    sgi.Type = SecurityGroupType.LocalGroup;
                }
                else if ((grpType & ADS_GROUP_TYPE_UNIVERSAL_GROUP) > 0)
                {
                    sgi.Type = SecurityGroupType.UniversalGroup;
                }
                else
                {
                    sgi.Type = SecurityGroupType.Unknown;
                }
            }

            // Above Normal, the member lists are created only for the kinds that were requested,
            // before the walk adds to them.
            if (detail > DetailLevel.Normal)
            {
                // automatic allocation for recursion
                if (retrieveGroups && sgi.ContainedGroups == null)
                {
                    if (sgi.ContainedGroups == null)
                    {
                        sgi.ContainedGroups = new System.Collections.ArrayList();
                    }
                    else
                    {
                        sgi.ContainedGroups.Clear();
                    }
                }
                if (retrieveUsers && sgi.ContainedUsers == null)
                {
                    if (sgi.ContainedUsers == null)
                    {
                        sgi.ContainedUsers = new System.Collections.ArrayList();
                    }
                    else
                    {
                        sgi.ContainedUsers.Clear();
                    }
                }

                // sgi is passed by reference and every recursion level receives it, so members of
                // nested groups are added to this top-level group's lists rather than to the
                // nested group objects.
                LoadMembershipInformation(de, referralChasingOption, retrieveUsers, retrieveGroups, includeDisabled, detail, ref sgi);
            }
        }

        // reset the list as soon as possible in order to save memory
        m_GroupsList.Clear();
        m_UsersList.Clear();

        return sgi;
    }

    /// <summary>
    /// A base-scope search with AttributeScopeQuery "member" returns the objects named in the
    /// entry's member attribute instead of the entry itself. Results without groupType are treated
    /// as users and the others as groups; duplicates are skipped through the two shared hashtables,
    /// and groups are recursed into at MaximumRecursive.
    /// </summary>
    private void LoadMembershipInformation(DirectoryEntry entry, ReferralChasingOption referralChasingOption, bool retrieveUsers, bool retrieveGroups, bool includeDisabled, DetailLevel detail, ref SecurityGroupInformation si)
    {
        using (DirectorySearcher ds = new DirectorySearcher(entry))
        {
            ds.ReferralChasing = referralChasingOption;
            // The filter is narrowed only when exactly one kind is requested; with both or
            // neither, the searcher keeps its default filter.
            if (retrieveUsers && retrieveGroups == false)
            {
                ds.Filter = "(objectCategory=user)";
            }
            if (retrieveGroups && retrieveUsers == false)
            {
                ds.Filter = "(objectCategory=group)";
            }

            // An attribute-scoped query works only with base scope, so this order of settings is
            // required.
            ds.SearchScope = SearchScope.Base;
            ds.AttributeScopeQuery = "member";
            ds.PropertiesToLoad.Clear();
            ds.PropertiesToLoad.Add("cn");
            ds.PropertiesToLoad.Add("displayName");
            ds.PropertiesToLoad.Add("userPrincipalName");
            ds.PropertiesToLoad.Add("distinguishedName");
            ds.PropertiesToLoad.Add("sAMAccountName");
            if (QueryResultLimit != 0)
            {
                ds.SizeLimit = QueryResultLimit;
            }

            if (m_ClientTimeLimit.TotalSeconds != -1)
            {
                ds.ClientTimeout = m_ClientTimeLimit;
            }

            if (m_ServerTimeLimit.TotalSeconds != -1)
            {
                ds.ServerTimeLimit = m_ServerTimeLimit;
            }

            // groupType is loaded only when groups are requested; without it every member has no
            // groupType and lands in the user branch below.
            if (retrieveGroups)
            {
                ds.PropertiesToLoad.Add("groupType");
            }

            using (SearchResultCollection src = ds.FindAll())
            {
                int srcCount = src.Count;
                foreach (SearchResult result in src)
                {
                    // secutiry groups have a specific property - if a SG haven't got it 
                    // it must be a directory user
                    // this is absolutely ms-specific and could be unreliable
                    if (result.Properties["groupType"].Count == 0)
                    {
                        // avoids circular references
                        UserInformation containedUser = null;

                        containedUser = new UserInformation();
                        if (result.Properties["distinguishedName"].Count > 0)
                        {
                            containedUser.DistinguishedName = (string)result.Properties["distinguishedName"][0];
                        }

                        // The check covers the whole recursive walk, so a user who belongs to
                        // several nested groups is added once.
                        if (m_UsersList.ContainsKey(containedUser.DistinguishedName) == false)
                        {
                            m_UsersList.Add(containedUser.DistinguishedName, "");

                            if (detail >= DetailLevel.Normal)
                            {
                                if (result.Properties["cn"].Count > 0)
                                {
                                    containedUser.Name = (string)result.Properties["cn"][0];
                                }
                                if (result.Properties["displayName"].Count > 0)
                                {
                                    containedUser.DisplayName = (string)result.Properties["displayName"][0];
                                }
                                if (result.Properties["userPrincipalName"].Count > 0)
                                {
                                    containedUser.UserPrincipalName = (string)result.Properties["userPrincipalName"][0];
                                }
                                if (result.Properties["sAMAccountName"].Count > 0)
                                {
                                    containedUser.LegacyName = (string)result.Properties["sAMAccountName"][0];
                                }
                            }

                            // Users are added to the top-level list passed down by reference.
                            si.ContainedUsers.Add(containedUser);
                        }
                    }
                    else
                    {
                        // avoids circular references
                        SecurityGroupInformation containedGroup = null;
                        containedGroup = new SecurityGroupInformation();
                        if (result.Properties["distinguishedName"].Count > 0)
                        {
                            containedGroup.DistinguishedName = (string)result.Properties["distinguishedName"][0];
                        }

                        // A group already seen, including the top group, is skipped entirely,
                        // which also stops cycles such as A containing B containing A.
                        if (m_GroupsList.ContainsKey(containedGroup.DistinguishedName) == false)
                        {
                            if (detail >= DetailLevel.Normal)
                            {
                                if (result.Properties["displayName"].Count > 0)
                                {
                                    containedGroup.DisplayName = (string)result.Properties["displayName"][0];
                                }
                                if (result.Properties["sAMAccountName"].Count > 0)
                                {
                                    containedGroup.LegacyName = (string)result.Properties["sAMAccountName"][0];
                                }
                                if (result.Properties["description"].Count > 0)
                                {
                                    containedGroup.Description = (string)result.Properties["description"][0];
                                }
                                if (result.Properties["info"].Count > 0)
                                {
                                    containedGroup.Information = (string)result.Properties["info"][0];
                                }
                                
                                // group type mask [x x x x x t t t]
                                // t == type
                                // x == unknown
                                int grpType = Convert.ToInt32(result.Properties["groupType"][0]) | ADS_GROUP_TYPE_SECURITY_ENABLED;
                                // Same first-match bit decoding as in the other two lookups.
                                if ((grpType & ADS_GROUP_TYPE_DOMAIN_LOCAL_GROUP) > 0)
                                {
                                    containedGroup.Type = SecurityGroupType.DomainLocalGroup;
                                }
                                else if ((grpType & ADS_GROUP_TYPE_GLOBAL_GROUP) > 0)
                                {
                                    containedGroup.Type = SecurityGroupType.GlobalGroup;
                                }
                                else if ((grpType & ADS_GROUP_TYPE_LOCAL_GROUP) > 0)
                                {
                                    containedGroup.Type = SecurityGroupType.LocalGroup;
                                }
                                else if ((grpType & ADS_GROUP_TYPE_UNIVERSAL_GROUP) > 0)
                                {
                                    containedGroup.Type = SecurityGroupType.UniversalGroup;
                                }
                                else
                                {
                                    containedGroup.Type = SecurityGroupType.Unknown;
                                }
                            }

                            // Without recursion the group is listed but not recorded, since no
                            // later walk could meet it again.
                            si.ContainedGroups.Add(containedGroup);
                            if (detail >= DetailLevel.MaximumRecursive)
                            {
                                m_GroupsList.Add(containedGroup.DistinguishedName, "");
                                // The nested group's own entry becomes the next base object, and
                                // the same shared list object receives its members.
                                using (DirectoryEntry e = result.GetDirectoryEntry())
                                {
                                    LoadMembershipInformation(e, referralChasingOption, retrieveUsers, retrieveGroups, includeDisabled, detail, ref si);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Delegates with no referral chasing, users and groups both requested and includeDisabled
    /// false.
    /// </summary>
    public SecurityGroupInformation GetSecurityGroupInformationByDistinguishedName(string groupDistinguishedName, DetailLevel detailLevel)
    {
        string filter = "(&(objectCategory=group)(" + EscapeFilterValue(groupDistinguishedName) + "))";

        // default full membership information request
        return GetSecurityGroupInformationByFilter(ReferralChasingOption.None, filter, true, true, false, detailLevel);
    }

    /// <summary>
    /// Passes the caller's options through to GetSecurityGroupInformationByFilter.
    /// </summary>
    public SecurityGroupInformation GetSecurityGroupInformationByDistinguishedName(ReferralChasingOption referralChasingOption, string groupDistinguishedName, bool includeUsers, bool includeGroups, bool includeDisabled, DetailLevel detailLevel)
    {
        string filter = "(&(objectCategory=group)(" + EscapeFilterValue(groupDistinguishedName) + "))";

        // default full membership information request
        return GetSecurityGroupInformationByFilter(referralChasingOption, filter, includeUsers, includeGroups, includeDisabled, detailLevel);
    }

    /// <summary>
    /// Matches the group by cn, escaped first, so "R&amp;D (EU)" is searched as "R&amp;D \28EU\29".
    /// </summary>
    public SecurityGroupInformation GetSecurityGroupInformation(string groupName, DetailLevel detailLevel)
    {
        string filter = "(&(objectCategory=group)(CN=" + EscapeFilterValue(groupName) + "))";

        // default full membership information request
        return GetSecurityGroupInformationByFilter(ReferralChasingOption.None, filter, true, true, false, detailLevel);
    }

    /// <summary>
    /// Same cn filter as above, with the caller's options passed through.
    /// </summary>
    public SecurityGroupInformation GetSecurityGroupInformation(ReferralChasingOption referralChasingOption, string groupName, bool includeUsers, bool includeGroups, bool includeDisabled, DetailLevel detailLevel)
    {
        string filter = "(&(objectCategory=group)(CN=" + EscapeFilterValue(groupName) + "))";

        // default full membership information request
        return GetSecurityGroupInformationByFilter(referralChasingOption, filter, includeUsers, includeGroups, includeDisabled, detailLevel);
    }

    /// <summary>
    /// Swaps the arguments into IsUserInGroup's order and always asks for nested membership.
    /// </summary>
    public bool GroupContainsUser(ReferralChasingOption referralChasingOption, string GroupName, string UserName, bool globalSearch)
    {
        return IsUserInGroup(referralChasingOption, UserName, GroupName, globalSearch, true);
    }

    /// <summary>
    /// Same as above with referral chasing turned off.
    /// </summary>
    public bool GroupContainsUser(string GroupName, string UserName, bool globalSearch)
    {
        return IsUserInGroup(ReferralChasingOption.None, UserName, GroupName, globalSearch, true);
    }
    #endregion

    #region Public properties

    /// <summary>
    /// Measured in seconds and fractions are kept; the getter returns -1 until a limit is set.
    /// </summary>
    public double QueryServerTimeLimit
    {
        get
        {
            return m_ServerTimeLimit.TotalSeconds;
        }

        set
        {
            m_ServerTimeLimit = System.TimeSpan.FromSeconds(value);
        }
    }

    /// <summary>
    /// Same seconds convention as QueryServerTimeLimit, applied to ClientTimeout.
    /// </summary>
    public double ClientQueryTimeLimit
    {
        get
        {
            return m_ClientTimeLimit.TotalSeconds;
        }

        set
        {
            m_ClientTimeLimit = System.TimeSpan.FromSeconds(value);
        }
    }

    /// <summary>
    /// Zero leaves searchers unlimited; other values go straight to SizeLimit.
    /// </summary>
    public int QueryResultLimit
    {
        get
        {
            return (int)m_ResultLimit;
        }

        set
        {
            m_ResultLimit = value;
        }
    }

    /// <summary>
    /// Compares by enum order, so every mode at or above Windows2003Forest passes.
    /// </summary>
    public bool Is2003Forest
    {
        get
        {
            return (m_ServerOperationalMode >= ForestMode.Windows2003Forest);
        }
    }

    #endregion

    #region Constructor / destructor
    /// <summary>
    /// Contacts the current forest once to read its mode; any exception from that call leaves the
    /// constructor.
    /// </summary>
    public MsGlobalCatalog()
    {
        m_objectType = TypeOfObject.GlobalCatalog;
        // The forest object is disposed as soon as the mode is copied.
        using (Forest f = ActiveDirectoryStandIn.Forest.GetCurrentForest())
        {
            m_ServerOperationalMode = f.ForestMode;
        }
    }

    #endregion

    #region Public properties
    public TypeOfObject Type
    {
        get 
        {
            return m_objectType;
        }
    }

    /// <summary>
    /// Asks for the current forest on each read; the name is not cached.
    /// </summary>
    public string NativeName
    {
        get
        {
            return Forest.GetCurrentForest().Name;
        }
    }
    #endregion

    #region Diretory enumeration routines
    /// <summary>
    /// Copies the name, the mode and the domain names into a plain object, so nothing depends on
    /// the forest after it is disposed.
    /// </summary>
    public ForestInformation GetForestInformation()
    {
        ForestInformation cf = new ForestInformation();
        using (Forest f = Forest.GetCurrentForest())
        {
            cf.Name = f.Name;
            cf.Mode = f.ForestMode;
            cf.Domains = new string[f.Domains.Count];
            for (int i = 0; i < f.Domains.Count; i++)
            {
                cf.Domains[i] = f.Domains[i].Name;
            }
        }
        return cf;
    }

    /// <summary>
    /// Each call fetches the current forest; GetUserByFilter walks this collection when it searches
    /// for groups.
    /// </summary>
    public DomainCollection GetDomains()
    {
        ActiveDirectoryStandIn.DomainCollection domains = null;
        using (Forest f = Forest.GetCurrentForest())
        {
            domains = f.Domains;
        }
        return domains;
    }

    /// <summary>
    /// Locates a global catalog through the current forest on every call, and the lookups ask for a
    /// new one for each query.
    /// </summary>
    public GlobalCatalog GetGlobalCatalog()
    {
        GlobalCatalog domain;
        using (Forest f = Forest.GetCurrentForest())
        {
            domain = f.FindGlobalCatalog();

        }
        return domain;
    }

    public GlobalCatalogCollection GetGlobalCatalogs()
    {
        GlobalCatalogCollection domains;
        using (Forest f = Forest.GetCurrentForest())
        {
            domains = f.GlobalCatalogs;
        }
        return domains;
    }

    /// <summary>
    /// Names are compared after ToLower, so "CORP.example" finds "corp.example". The first match
    /// wins, and EDirectoryExceptionObjectNotFound is thrown when no domain matches.
    /// </summary>
    public DomainInformation GetDomainInformation(string DomainName)
    {
        using (Forest f = Forest.GetCurrentForest())
        {
            for (int i = 0; i < f.Domains.Count; i++)
            {
                if (f.Domains[i].Name.ToLower() == DomainName.ToLower())
                {
                    // load the information
                    return GetDomainInformation(f.Domains[i]);
                }
            }
        }

        throw new EDirectoryExceptionObjectNotFound("No such domain in this forest");
    }

    /// <summary>
    /// Parent is null when the domain reports no parent. LegacyName comes from the domain object's
    /// "name" attribute, and the distinguished name from its directory entry.
    /// </summary>
    public DomainInformation GetDomainInformation(Domain DomainObject)
    {
        DomainInformation di = new DomainInformation();
        di.Forest = DomainObject.Forest.Name;
        di.OperationalMode = DomainObject.DomainMode;
        if (DomainObject.Parent != null)
        {
            di.Parent = DomainObject.Parent.Name;
        }
        else
        {
            di.Parent = null;
        }
        di.Name = DomainObject.Name;
        // The array is sized from the child count, so a domain without children gets an empty
        // array rather than null.
        di.ChildDomains = new string[DomainObject.Children.Count];
        for (int i = 0; i < DomainObject.Children.Count; i++)
        {
            di.ChildDomains[i] = DomainObject.Children[i].Name;
        }

        DirectoryEntry de = DomainObject.GetDirectoryEntry();

        di.DistinguishedName = (string)de.Properties["distinguishedName"].Value;
        di.LegacyName = (string)de.Properties["name"].Value;
        return di;
    }

    [Obsolete("GetDomainByComputerCredentials is deprecated - use GetDomainByApplicationCredentials instead")]
    public Domain GetDomainByComputerCredentials()
    {
        return Domain.GetComputerDomain();
    }

    public Domain GetDomainByApplicationCredentials()
    {
        return Domain.GetCurrentDomain();
    }

    public DomainController GetDomainController(Domain DomainObject)
    {
        return DomainObject.FindDomainController();
    }
    
    public DomainControllerCollection GetDomainControllers(Domain DomainObject)
    {
        return DomainObject.FindAllDomainControllers();
    }
    
    /// <summary>
    /// Same case-insensitive search as GetDomainInformation(string), returning all controllers of
    /// the matching domain.
    /// </summary>
    public DomainControllerCollection GetDomainControllers(string DomainName)
    {
        using (Forest f = Forest.GetCurrentForest())
        {
            for (int i = 0; i < f.Domains.Count; i++)
            {
                if (f.Domains[i].Name.ToLower() == DomainName.ToLower())
                {
                    // load the information
                    return f.Domains[i].FindAllDomainControllers();
                }
            }
        }

        throw new EDirectoryExceptionObjectNotFound("No such domain in this forest");
    }
    
    /// <summary>
    /// Same search again, returning one controller found for the matching domain.
    /// </summary>
    public DomainController GetDomainController(string DomainName)
    {
        using (Forest f = Forest.GetCurrentForest())
        {
            for (int i = 0; i < f.Domains.Count; i++)
            {
                if (f.Domains[i].Name.ToLower() == DomainName.ToLower())
                {
                    // load the information
                    return f.Domains[i].FindDomainController();
                }
            }
        }

        throw new EDirectoryExceptionObjectNotFound("No such domain in this forest");
    }

    /// <summary>
    /// Creates a NameTranslate COM object, binds it to a global catalog, sets the name in the
    /// source format and reads it back in the destination format. Any COMException yields null,
    /// while other exceptions propagate.
    /// </summary>
    public string ADSIConvertName(string nameToConvert, ADS_NAME_TYPE_ENUM sourceType, ADS_NAME_TYPE_ENUM destinationType)
    {
        try
        {
            string s;
            ActiveDs.IADsNameTranslate translator = new NameTranslateClass();

            translator.Init(ADS_NAME_INITTYPE_GC, "");
            translator.Set((int)sourceType, nameToConvert);
        
            s = translator.Get((int)destinationType);
            translator = null;
            return s;
        }
        catch (System.Runtime.InteropServices.COMException)
        {
        }

        return null;
    }

    /// <summary>
    /// Renders each byte as a backslash and two uppercase hex digits, the filter form for binary
    /// values: {0x01, 0xA0} becomes "\01\A0", and an empty array gives an empty string.
    /// </summary>
    private string BuildOctetString(byte[] bytes)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i=0; i<bytes.Length; i++)
        {
            sb.AppendFormat(@"\{0}", bytes[i].ToString("X2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Replaces the five characters that carry meaning in a filter with backslash-hex escapes;
    /// "a(b)*" becomes "a\28b\29\2a". null is returned unchanged, and concatenating it into a
    /// filter adds no text.
    /// </summary>
    private static string EscapeFilterValue(string value)
    {
        if (value == null)
        {
            return value;
        }

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (char c in value)
        {
            switch (c)
            {
                // Backslash is escaped too, so input that is already escaped is escaped again:
                // "\2a" becomes "\5c2a".
                case '\\': sb.Append(@"\5c"); break;
                case '*': sb.Append(@"\2a"); break;
                case '(': sb.Append(@"\28"); break;
                case ')': sb.Append(@"\29"); break;
                case '\0': sb.Append(@"\00"); break;
                default: sb.Append(c); break;
            }
        }
        return sb.ToString();
    }
    #endregion
}
}
