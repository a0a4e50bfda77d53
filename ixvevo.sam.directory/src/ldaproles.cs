/*
 * Checks one domain user against the directory and the application database. A constructor reads
 * LDAP settings from the database and splits the given name into domain and account. LoadGroups
 * then finds the user through the global catalog or the domain root and adds account problems as
 * codes into m_UserExists. It resolves the login and principal names and, unless only name
 * translation was asked for, gathers the user's direct groups, OU and configured groups reached
 * through nesting. That list, joined with bars, goes to a stored procedure that sets the
 * administrator flags, and Dispose releases the directory handles held in m_oDirEntry and
 * m_search.
 */
using System;
using System.Collections;
using System.DirectoryServices;
using ActiveDirectoryStandIn; // stand-in for System.DirectoryServices.ActiveDirectory, which Mono leaves unimplemented
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace ixvevo.sam.directory
{
	public sealed class ldapRoles : IDisposable
	{
        /// <summary>
        /// A class rather than a struct, so that DsGetDcName can be passed null for "no domain
        /// GUID".
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
		public class GuidClass
		{
			public Guid TheGuid;
		}
		/// <summary>
		/// Bit values that are ORed together and cast to int for the Flags argument of DsGetDcName.
		/// </summary>
		public enum DSGETDCNAME_FLAGS : uint
		{
			DS_FORCE_REDISCOVERY         = 0x00000001,
			DS_DIRECTORY_SERVICE_REQUIRED= 0x00000010,
			DS_DIRECTORY_SERVICE_PREFERRED=0x00000020,
			DS_GC_SERVER_REQUIRED        = 0x00000040,
			DS_PDC_REQUIRED              = 0x00000080,
			DS_BACKGROUND_ONLY           = 0x00000100,
			DS_IP_REQUIRED               = 0x00000200,
			DS_KDC_REQUIRED              = 0x00000400,
			DS_TIMESERV_REQUIRED         = 0x00000800,
			DS_WRITABLE_REQUIRED         = 0x00001000,
			DS_GOOD_TIMESERV_PREFERRED   = 0x00002000,
			DS_AVOID_SELF                = 0x00004000,
			DS_ONLY_LDAP_NEEDED          = 0x00008000,
			DS_IS_FLAT_NAME              = 0x00010000,
			DS_IS_DNS_NAME               = 0x00020000,
			DS_RETURN_DNS_NAME           = 0x40000000,
			DS_RETURN_FLAT_NAME          = 0x80000000,
		}
		[DllImport( "Netapi32.dll",CharSet=CharSet.Auto,SetLastError=true )]
		private static extern int DsGetDcName(
			[MarshalAs(UnmanagedType.LPTStr)] string ComputerName,
			[MarshalAs(UnmanagedType.LPTStr)] string DomainName,
			[In] GuidClass DomainGuid,
			[MarshalAs(UnmanagedType.LPTStr)] string SiteName,
			int Flags, 
			out IntPtr pDOMAIN_CONTROLLER_INFO);

		[DllImport( "Netapi32.dll",SetLastError=true )]
		private static extern int NetApiBufferFree( IntPtr Buffer );

		/// <summary>
		/// PtrToStructure copies native memory by field order, so the order and types here must
		/// match the native layout.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Unicode)]
		private struct DOMAIN_CONTROLLER_INFO 
		{
			[MarshalAs(UnmanagedType.LPTStr)]
			public string DomainControllerName;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string DomainControllerAddress;
			public uint   DomainControllerAddressType;
			public Guid   DomainGuid;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string DomainName;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string DnsForestName;
			public uint   Flags;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string DcSiteName;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string ClientSiteName;
		};
		
		/// <summary>
		/// Looks up a domain controller for the named domain and returns a managed copy of its
		/// details, throwing EDAE_Exception with the Win32 message on failure.
		/// </summary>
		private DOMAIN_CONTROLLER_INFO GetDomainInfo(string DomainName)
		{
			DOMAIN_CONTROLLER_INFO Info;
			// Get the DC Info
			IntPtr pInfo=IntPtr.Zero;
			// Empty computer and site names and a null GUID; the flags ask for a controller that
			// runs the directory service and for a DNS-form domain name such as
			// "corp.example.com".
			int n=DsGetDcName("", DomainName,null,"",(int)(DSGETDCNAME_FLAGS.DS_DIRECTORY_SERVICE_REQUIRED | DSGETDCNAME_FLAGS.DS_RETURN_DNS_NAME),out pInfo);
			if( n==0 )
			{
				Info=(DOMAIN_CONTROLLER_INFO)Marshal.PtrToStructure( pInfo,typeof(DOMAIN_CONTROLLER_INFO));
				// The native buffer can be freed here because PtrToStructure has already copied
				// its strings into managed strings.
				NetApiBufferFree(pInfo);
			} 
			else
			{
				throw new EDAE_Exception(new Win32Exception(n).Message);
			}
			return Info;
		}
		
		private DirectoryEntry m_oDirEntry;
		private DirectorySearcher m_search;
		/// <summary>
		/// "server/" of the global catalog found by ADFirstLevelSearch, put before the DNs bound later.
		/// </summary>
		private string m_server = "";
		/// <summary>
		/// Slot 0 holds the login form (UserAsUID) and slot 1 the principal name (UserAsUPN).
		/// </summary>
		private string[] m_UserIDsArray = new string[2];
		/// <summary>
		/// Only slots 1 (referral chasing), 4 (page and size limit), 5 (server time limit in
		/// seconds) and 10 (expired-password setting) are filled and read.
		/// </summary>
		private string[] m_LDAPConfiguration = new string[11];
		public string m_UserDomain = "";
		public string m_userPrincipalName = "";

		public ldapRoles()
		{
			LDAPConfiguration = m_LDAPConfiguration;
		}

		public string[] LDAPConfiguration
		{
			// The assigned value is ignored; any assignment reloads the settings from the
			// database.
			set 
			{
				m_LDAPConfiguration = ldapConfigurations();
			}
			get
			{
				return m_LDAPConfiguration;
			}
		}

		public string UserAsUPN
		{
			get 
			{
				return m_UserIDsArray[1];
			}
		}

		public string UserAsUID
		{
			get 
			{
				return m_UserIDsArray[0];
			}
		}

		/// <summary>
		/// Matches only a whole entry of Groups, compared after lowercasing the argument, because
		/// Groups holds lowercased distinguished names and OU paths.
		/// </summary>
		public bool IsUserInGroup(string GroupName)
		{
			if(GroupName==null || GroupName.Length==0)
				return false;
			if(Groups==null)
				LoadGroups();
			return (Groups != null && Groups.IndexOf(GroupName.ToLower())>=0);
		}

		/// <summary>
		/// Filled by LoadGroups with the OU path first (when adsPath has one), then memberOf names,
		/// then configured groups and OUs that matched.
		/// </summary>
		public ArrayList Groups;
		/// <summary>
		/// Lowercased UserID values from usp_Telrinia_GroupAndOU; entries containing "cn=" are treated
		/// as groups, the rest as OUs.
		/// </summary>
		public ArrayList m_DASOUsGroups;
		
		public bool m_administrator;
		public bool m_adminGroup;
		/// <summary>
		/// Sum of status codes: 1 not found, 2 disabled, 8 password expired, 4 locked out, 16
		/// account expired; 0 means usable, so disabled plus locked gives 6.
		/// </summary>
		public int  m_UserExists;
		
		private string m_userName;
		private string m_domain;
		
		private bool m_translateOnly;
		/// <summary>
		/// View over the same rows as m_DASOUsGroups; ADGroups filters it to read each entry's
		/// Type.
		/// </summary>
		private DataView m_dvDASOUsGroups;

		/// <summary>
		/// A null name stops after the settings load, so no lookup is made and Groups stays null.
		/// </summary>
		public ldapRoles(string userName, bool translateOnly)
		{
			LDAPConfiguration = m_LDAPConfiguration;
			if(userName==null)
				return;
			m_userName = Reformat(userName);
			// The raw name is kept here until LoadGroups may replace it with a DOMAIN\account
			// form.
			m_UserIDsArray.SetValue(userName,0);

			m_translateOnly = translateOnly;
			LoadGroups();
		}

		public ldapRoles(string userName)
		{
			LDAPConfiguration = m_LDAPConfiguration;
			if(userName==null)
				return;
			m_userName = Reformat(userName);
			m_UserIDsArray.SetValue(userName,0);
			LoadGroups();
		}

		private string StrippingOffAccents(string InString)
		{
			BackgroundSearch backgroundSearch = new BackgroundSearch();
			string OutString = backgroundSearch.StrippingOffAccents(InString);
			return OutString;
		}

		/// <summary>
		/// Attribute list requested by every search, so that the result properties read in
		/// LoadGroups are present.
		/// </summary>
		private string[] PropertiesToLoad()
		{
			string propertiesToLoad = "adsPath,uid,userPrincipalName,useraccountcontrol," + 
                "ntuserdomainid,memberOf,ou,lockouttime,pwdlastset,accountexpires,SAMAccountName,objectclass,msDS-User-Account-Control-Computed";
			string[] properties = propertiesToLoad.Split(',');
			return properties;
		}

		/// <summary>
		/// Runs usp_Telrinia_SearchAdminConfigs with empty field filters and picks four rows by
		/// FieldName; missing rows default to "1" for ReferralSearch, to "500" and "10" (the settings
		/// page's defaults) for LDAPPageSize and LDAPTimeLimit, and to an empty string for ExpiredPW.
		/// </summary>
		private string[] ldapConfigurations()
		{
			DataSet DS;
			SqlParameter[] arParms = new SqlParameter[3];
			arParms[0] = new SqlParameter( "@p_chrFieldName",SqlDbType.VarChar);		
			arParms[1] = new SqlParameter( "@p_chrFieldValue",SqlDbType.VarChar);
			arParms[2] = new SqlParameter( "@p_intLang",SqlDbType.Int);
			arParms[0].Value   = "";
			arParms[1].Value   = "";
			arParms[2].Value   = 1033; // @p_intLang hard code for now as 1033 as we are not using it now
			
			DS = dsExecuteQuery("usp_Telrinia_SearchAdminConfigs",arParms);
			DataView dataView  = DS.Tables[0].DefaultView;
            dataView.RowFilter = "FieldName='ReferralSearch'";
            m_LDAPConfiguration[1] = dataView.Count > 0 ? dataView[0]["FieldValue"].ToString().Trim() : "1";
			dataView.RowFilter="FieldName='LDAPPageSize'";
            m_LDAPConfiguration[4] = dataView.Count > 0 ? dataView[0]["FieldValue"].ToString().Trim() : "500";
			dataView.RowFilter="FieldName='LDAPTimeLimit'";
            m_LDAPConfiguration[5] = dataView.Count > 0 ? dataView[0]["FieldValue"].ToString().Trim() : "10";
			dataView.RowFilter="FieldName='ExpiredPW'";
            m_LDAPConfiguration[10] = dataView.Count > 0 ? dataView[0]["FieldValue"].ToString().Trim() : "";
			DS.Dispose();
			return m_LDAPConfiguration;
		}
		
		private string Reformat(string unformattedName)
		{
			string formattedName;
			// The test is > 0, so a backslash in the first position is not read as a domain
			// separator and stays in the name.
			if(unformattedName.IndexOf('\\')>0)
			{
                formattedName = unformattedName.Substring(unformattedName.IndexOf('\\') + 1).Trim().ToUpper();
				m_domain = unformattedName.Substring(0,unformattedName.IndexOf('\\')).Trim().ToUpper();
			}
			else
			{
				formattedName = unformattedName.ToUpper().Trim();
			}
			return formattedName;
		}

		/// <summary>
		/// Escapes the characters that are special in an LDAP filter value, character by character,
		/// so "a*(b)" becomes "a\2a\28b\29" and an escaped backslash is not escaped again.
		/// </summary>
		private static string EscapeLdapFilterValue(string value)
		{
			StringBuilder escaped = new StringBuilder();
			foreach(char ch in value)
			{
				switch(ch)
				{
					case '\\': escaped.Append(@"\5c"); break;
					case '*': escaped.Append(@"\2a"); break;
					case '(': escaped.Append(@"\28"); break;
					case ')': escaped.Append(@"\29"); break;
					case '\0': escaped.Append(@"\00"); break;
					default: escaped.Append(ch); break;
				}
			}
			return escaped.ToString();
		}

		/// <summary>
		/// Joins entries with a trailing bar: ["x","y"] gives "x|y|", and an empty list gives an
		/// empty builder.
		/// </summary>
		private StringBuilder groupList(ArrayList Groups)
		{
			StringBuilder ldaproleList = new StringBuilder("");
			for(int count = 0; count<Groups.Count;count++)
			{
				ldaproleList.Append(Groups[count]);
				ldaproleList.Append("|");
			}
			return ldaproleList;
		}


		/// <summary>
		/// Each call opens a new database object and disposes it once the stored procedure has
		/// returned its DataSet.
		/// </summary>
		private DataSet dsExecuteQuery(string storeProcedure, System.Data.SqlClient.SqlParameter[] arParms)
		{
			DataSet dsret = new DataSet();
			using (database dao = new database())
			{
				dsret = dao.ExecuteQuery(storeProcedure,arParms);
			}
			return dsret;
		
		}

		/// <summary>
		/// Loads the configured groups and OUs into m_DASOUsGroups and keeps the view of their rows
		/// for ADGroups.
		/// </summary>
		private void DASGroups()
		{
			DataSet DS=null;
			SqlParameter[] arParms = new SqlParameter[0];
			try
			{
				DS=dsExecuteQuery("usp_Telrinia_GroupAndOU",arParms);
				string groupName;
				for(int i=0;i<DS.Tables[0].DefaultView.Count;i++)
				{
					groupName = (DS.Tables[0].DefaultView[i]["UserID"]).ToString();
					m_DASOUsGroups.Add(groupName.ToLower());
				}
				m_dvDASOUsGroups = DS.Tables[0].DefaultView;
			}
			finally
			{
				DS.Dispose();
			}
		}

		/// <summary>
		/// Adds the user's direct memberOf names to Groups, lowercased and accent-stripped, and
		/// returns true as soon as one configured entry with Type 0 is among them; LoadGroups skips
		/// the nested search when this returns true.
		/// </summary>
		private bool ADGroups(SearchResult result)
		{
			{
				int memberCount = result.Properties["memberOf"].Count;
				for(int i=0;i<memberCount;i++)
				{
					string groupName = ((string)result.Properties["memberOf"][i]).ToLower();
					Groups.Add(StrippingOffAccents(groupName));
				}
			}
			for(int i=0; i<m_DASOUsGroups.Count; i++)
			{
				if(Groups.Contains(m_DASOUsGroups[i].ToString()))
				{
					// Single quotes are doubled so that a name containing a quote still forms a
					// valid RowFilter literal.
					m_dvDASOUsGroups.RowFilter = "UserID='"+m_DASOUsGroups[i].ToString().Replace("'", "''") + "' AND Type = 0";
					if(m_dvDASOUsGroups.Count>0)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Sends the user id and bar-joined membership list to usp_telrinia_listuserroles and sets
		/// m_administrator and m_adminGroup from the returned rows.
		/// </summary>
		private void ListUserRoles(string UID, StringBuilder ldaproleList)
		{
			DataSet DS;
			SqlParameter[] arParms = new SqlParameter[3];
			arParms[0] = new SqlParameter( "@Uid", SqlDbType.NChar);
			arParms[1] = new SqlParameter( "@membership", SqlDbType.NText);
			arParms[2] = new SqlParameter( "@intAdmin_Included",SqlDbType.Int);

			// "CORP\JDOE" is sent as "CORP:JDOE"; an id already in colon form or a UPN passes
			// through unchanged.
			arParms[0].Value = UID.Replace(@"\",":");
			arParms[1].Value = ldaproleList.ToString();
			arParms[2].Value = 1;

			DS = dsExecuteQuery("usp_telrinia_listuserroles",arParms);
			try
			{
				arParms[0] = null;
				arParms[1] = null;
				arParms[2] = null;
				arParms = null;
				// check role for Administrator
				DataView dataView=DS.Tables[0].DefaultView;
				// Any row whose RID is 'Administrator' makes the user an administrator.
				dataView.RowFilter="RID='Administrator'";
				m_administrator = dataView.Count==0?false:true;
				// m_adminGroup is set only by a role of type 1 other than the Administrator role
				// itself.
				dataView.RowFilter="RoleType=1 AND RID<>'Administrator'";
				m_adminGroup = dataView.Count==0?false:true;
			}
			finally
			{
				DS.Dispose();
			}
		}

		/// <summary>
		/// Returns the configured OUs that occur inside Groups[0], which LoadGroups fills with the
		/// user's OU path when adsPath contains one; with "ou=sales,ou=emea,dc=corp,dc=com" there,
		/// a configured "ou=emea,dc=corp,dc=com" matches, so parent OUs count too. Without that path
		/// Groups[0] is a group name, and no OU matches.
		/// </summary>
		private ArrayList memberOUs()
		{
			ArrayList groups = new ArrayList();

			for(int j=0; j<m_DASOUsGroups.Count;j++)
			{
				//check for OU using cn= as a filter
				if(m_DASOUsGroups[j].ToString().IndexOf("cn=")==-1 && Groups[0].ToString().StartsWith("ou=") && Groups[0].ToString().IndexOf(m_DASOUsGroups[j].ToString())>=0)
				{
					groups.Add(m_DASOUsGroups[j].ToString());
				}
			}
			return groups;
		}

		/// <summary>
		/// For each configured group in turn, searches below its DN for groups, queues every member
		/// that is not a user, and so walks nested groups breadth first; a configured entry is
		/// returned when any name in its queue is one of the user's groups.
		/// </summary>
		private ArrayList memberGroups()
		{
			ArrayList usingGroups = new ArrayList();
			ArrayList members = new ArrayList();
			SearchResultCollection searchResults = null;
			DirectoryEntry dirEntry;
			int position = 0;
			if(m_DASOUsGroups.Count>0)
			{
				usingGroups.Add(m_DASOUsGroups[position]);
			}
			
			for(int i=0; i<usingGroups.Count; i++)
			{
				if(usingGroups[i].ToString().IndexOf("cn=")>=0)//contains CN
				{					
					// Only entries containing "cn=" are searched; for others the loop body,
					// including the step to the next configured entry, does not run.
					m_oDirEntry = new DirectoryEntry("LDAP://"+m_server+usingGroups[i].ToString());
					searchResults = null;
					try
                    {
                        m_search = new DirectorySearcher(m_oDirEntry);
						m_search.PropertiesToLoad.AddRange(PropertiesToLoad());
						// Both values come from setting slot 4, so "500" sets a 500-entry page and
						// a 500-result cap; Convert.ToInt32 needs numeric strings here and in slot
						// 5.
						m_search.SizeLimit = Convert.ToInt32(m_LDAPConfiguration[4]);
						m_search.PageSize = Convert.ToInt32(m_LDAPConfiguration[4]);
						m_search.ServerTimeLimit = new TimeSpan(0, 0, Convert.ToInt32(m_LDAPConfiguration[5]));
						m_search.Filter = "(objectclass=group)";
						// Only "0" turns referral chasing off; "1", empty or any other value
						// chases all referrals.
						switch (m_LDAPConfiguration[1])
						{
							case "0"://no
								m_search.ReferralChasing = ReferralChasingOption.None;
								break;
							default://1 and others
								m_search.ReferralChasing = ReferralChasingOption.All;
								break;
						}
						m_search.SearchScope = SearchScope.Subtree;
						searchResults = m_search.FindAll();
					}
					catch(DirectoryServicesCOMException E)
					{
						// Extended error 8333 is swallowed and this pass finds nothing; every
						// other directory error is rethrown as EDAE_Exception.
						if ( E.ExtendedError != 8333 )
						{
							throw new EDAE_Exception(E.Message);
						}
					}
					catch(Novell.Directory.Ldap.LdapException E)
					{
						// Mono's directory classes report the LDAP result code instead: No Such
						// Object (32) is the object not found of extended error 8333.
						if ( E.ResultCode != Novell.Directory.Ldap.LdapException.NO_SUCH_OBJECT )
						{
							throw new EDAE_Exception(E.Message);
						}
					}
					catch(Exception E)
					{
						throw new EDAE_Exception(E.Message);
					}
					
					if(searchResults!=null)
					{
						try
						{
							if(searchResults.Count>0)
							{
								foreach(SearchResult result in searchResults)
								{
									dirEntry = result.GetDirectoryEntry();
									PropertyValueCollection memberGroups = dirEntry.Properties["member"];
									foreach(string memberGroupName in memberGroups)
									{
										DirectoryEntry memDirEntry = new DirectoryEntry("LDAP://"+m_server+memberGroupName);									
										// Opening each member by DN to read its schema class keeps
										// users out of the queue, so only groups are searched on
										// later passes.
										if(SchemaClassName(memDirEntry).ToLower() != "user" && !usingGroups.Contains(StrippingOffAccents(memberGroupName.ToString().ToLower())))
										{
											usingGroups.Add(StrippingOffAccents(memberGroupName.ToString().ToLower()));
										}
									}
								}
							}
						}
						catch (Exception e)
						{
							throw new EDAE_Exception(e.Message);
						}
					}
					
					// Reached after the last queued name has been processed, which ends the walk
					// for the current configured entry.
					if(i+1==usingGroups.Count)
					{
						bool hit=false;
						for(int j=0; j<(usingGroups.Count)&&hit==false;j++)
						{
							if(Groups.Contains(usingGroups[j].ToString()))
							{
								hit=true;
							}
						}
						if(hit)
						{
							members.Add(m_DASOUsGroups[position].ToString());
						}
						usingGroups.Clear();
						position++;
						// Set to -1 so the loop's increment restarts at index 0 of the fresh
						// queue.
						i=-1;
						if(position<m_DASOUsGroups.Count)
						{
							usingGroups.Add(m_DASOUsGroups[position]);
						}
					}
				}
			}
			return members;
		}

		/// <summary>
		/// Rebuilds a 64-bit value from an ADSI large-integer object via reflection: HighPart 1 and
		/// LowPart -1 give (1 &lt;&lt; 32) | 0xFFFFFFFF = 8589934591.
		/// </summary>
		private long LongFromLargeInteger(object largeInteger) 
		{
			// Mono's directory classes hand the value over as its decimal string.
			if(largeInteger is string)
				return Convert.ToInt64(largeInteger);
			System.Type type = largeInteger.GetType();
			int highPart = (int)type.InvokeMember("HighPart",BindingFlags.GetProperty,null,largeInteger,null);
			int lowPart = (int)type.InvokeMember("LowPart",BindingFlags.GetProperty,null,largeInteger,null);
			// LowPart is cast to uint so a negative low half does not sign-extend and overwrite
			// the high 32 bits.
			long val = (long)((long)highPart<<32 | (uint) lowPart);
			return val;
		}

		/// <summary>
		/// The object's most specific class, the last objectClass value ("user" for a user), which
		/// Mono's SchemaClassName does not give.
		/// </summary>
		internal static string SchemaClassName(DirectoryEntry entry)
		{
			PropertyValueCollection objectClass = entry.Properties["objectClass"];
			return objectClass[objectClass.Count-1].ToString();
		}

		/// <summary>
		/// Finds the user record and returns the first match or null; it also leaves m_oDirEntry
		/// and m_search set for LoadGroups to read lockoutDuration and for Dispose.
		/// </summary>
		private SearchResult ADFirstLevelSearch()
		{
			string Domain;
			string ldapPath;
			string filter="";
			SearchResult result=null;
			SearchResultCollection results = null;
			Forest currentForest = Forest.GetCurrentForest();
			GlobalCatalog globalCatalog = currentForest.FindGlobalCatalog();
			m_oDirEntry = globalCatalog.GetDirectoryEntry();
			m_server = globalCatalog.Name + "/";
			m_search = globalCatalog.GetDirectorySearcher();
			
			// Names with "@" are searched by userPrincipalName in the forest's global catalog;
			// others by sAMAccountName under the domain root.
			if(m_userName.IndexOf("@")>=0)
			{
				m_search = new DirectorySearcher(m_oDirEntry);
				filter = "(&(objectclass=user)(userPrincipalName="+EscapeLdapFilterValue(m_userName)+"))";
			}
			else
			{
				DOMAIN_CONTROLLER_INFO Info = GetDomainInfo(m_domain);
				// From "corp.example.com" m_domain becomes "corp"; a DNS name without a dot would
				// make Substring throw.
				m_domain = Info.DomainName.ToString().Substring(0,Info.DomainName.ToString().IndexOf("."));
				Domain = Info.DomainName.ToString();
				ldapPath = "LDAP://" + Info.DomainControllerName.TrimStart('\\') + "/DC=" + Domain.Replace(".",",DC=");
				m_oDirEntry = new DirectoryEntry(ldapPath);
				m_search = new DirectorySearcher(m_oDirEntry);
				filter = "(&(objectclass=user)(sAMAccountName="+EscapeLdapFilterValue(m_userName)+"))";
			}

			m_oDirEntry.AuthenticationType = AuthenticationTypes.Secure;
			m_search.PropertiesToLoad.AddRange(PropertiesToLoad());
			m_search.SizeLimit = Convert.ToInt32(m_LDAPConfiguration[4]);
			m_search.PageSize = Convert.ToInt32(m_LDAPConfiguration[4]);
			m_search.ServerTimeLimit = new TimeSpan(0, 0, Convert.ToInt32(m_LDAPConfiguration[5]));
			m_search.Filter = filter;
			m_search.CacheResults = false;
			switch (m_LDAPConfiguration[1])
			{
				case "0"://no
					m_search.ReferralChasing = ReferralChasingOption.None;
					break;
				default://1 and others
					m_search.ReferralChasing = ReferralChasingOption.All;
					break;
			}
			m_search.SearchScope = SearchScope.Subtree;
			try
			{
				results = m_search.FindAll();
				if(results.Count>0)
					result = results[0];
			}
			catch(Exception E)
			{
				throw new EDAE_Exception(E.Message);
			}
			
			// Read from the search root after the search, so for a UPN lookup it describes the
			// global catalog root and otherwise the domain root.
			m_UserDomain = m_search.SearchRoot.Name.ToString();
			results.Dispose();
			results = null;
			return result;
		}
		
		/// <summary>
		/// Runs the whole check for m_userName and returns m_administrator, or false when
		/// m_UserExists is non-zero, or true early in translate-only mode.
		/// </summary>
		private bool LoadGroups()
		{
            const int ADS_UF_ACCOUNTDISABLE = 0x00000002;
            const int ADS_UF_PASSWORD_EXPIRED = 0x00800000;
			SearchResult result = null;
			result = ADFirstLevelSearch();
			
			// The codes below are added to m_UserExists, so several problems sum, for example
			// disabled (2) plus expired (16) gives 18.
			if(result==null)
			{
				m_UserExists = 1;
			}
			else
			{
				if( result.Properties.Contains( "useraccountcontrol") )
				{
					// Disabled takes precedence; the password-expired code (8) is only added when
					// the account is not disabled and setting slot 10 equals 0. The directory keeps
					// the password-expired flag out of userAccountControl: it computes it into
					// msDS-User-Account-Control-Computed.
					if(Convert.ToBoolean(Convert.ToInt32(result.Properties["userAccountControl"][0]) & ADS_UF_ACCOUNTDISABLE ) )
					{
						m_UserExists += 2;
					}
					else if(result.Properties.Contains("msDS-User-Account-Control-Computed") && Convert.ToBoolean(Convert.ToInt32(result.Properties["msDS-User-Account-Control-Computed"][0]) & ADS_UF_PASSWORD_EXPIRED) && Convert.ToInt32(m_LDAPConfiguration[10]) == 0)
					{
						m_UserExists += 8;
					}
				}
			
				if( result.Properties.Contains( "lockoutTime") )
				{
					// A zero lockoutTime means not locked, so the duration check is only made for
					// non-zero values.
					if(Convert.ToInt64(result.Properties["lockoutTime"][0])!=0)
					{
						long lockOutDuration=0;
						long calculation = 0;
                        // lockoutDuration is named too: Mono's RefreshCache keeps only the named
                        // properties in the cache, where Windows reads the others on first use.
                        m_oDirEntry.RefreshCache(new string[] {"msDS-User-Account-Control-Computed", "lockoutDuration"});
						// A global catalog root holds no lockoutDuration: the user's domain root does.
						string adsPath = result.Properties["adsPath"][0].ToString();
						DirectoryEntry domainRoot = m_search.SearchRoot.Properties.Contains("lockoutDuration") ? m_search.SearchRoot : new DirectoryEntry("LDAP://" + m_server + adsPath.Substring(adsPath.ToUpper().IndexOf("DC=")));
						if(domainRoot.Properties.Contains("lockoutDuration"))
						{
							lockOutDuration = LongFromLargeInteger(domainRoot.Properties["lockoutDuration"][0] );
						}
						calculation = Convert.ToInt64(result.Properties["lockoutTime"][0]);
						DateTime x = System.DateTime.FromFileTime(calculation);
						x.ToString();
						// lockoutDuration is held by the directory as a negative interval, so
						// subtracting it gives the unlock time: locked at 10:00 with 30 minutes
						// gives 10:30, and at 10:15 CompareTo returns -1 and 4 is added.
						calculation -= lockOutDuration;
						DateTime now = System.DateTime.Now;
						int comparison = now.CompareTo(DateTime.FromFileTime(calculation));
						if(comparison!=1)
						{
							m_UserExists += 4;
						}
					}
				}
				if(result.Properties.Contains( "accountexpires"))
				{
					Int64 long_from_interop_large_integer = Convert.ToInt64(result.Properties["accountExpires"][0]);
					// Values outside the DateTime tick range, such as the largest 64-bit value,
					// are skipped and count as not expiring.
					if ( long_from_interop_large_integer >= DateTime.MinValue.Ticks )
					{
						if ( long_from_interop_large_integer <= DateTime.MaxValue.Ticks )
						{
							DateTime accountExpiresTime = DateTime.FromFileTime(Convert.ToInt64(result.Properties["accountexpires"][0]));
							String dateReceived = accountExpiresTime.ToShortDateString();
							int comparison = (DateTime.Now).CompareTo(System.DateTime.FromFileTime(Convert.ToInt64(result.Properties["accountexpires"][0])));
							// An expiry that shows as 1/1/1601, as a raw value of 0 does, is not
							// treated as expired; otherwise a past expiry time adds 16.
							if(Convert.ToDateTime(dateReceived) > Convert.ToDateTime("1/1/1601") && comparison == 1)
							{	//accounts which have accountExpiresTime as 1/1/1601 and even otherwise are not expired record are being allowed to proceed
						 
								m_UserExists += 16;
							}

						}
					}
				}
			}
			
			// Any status code stops here, before names and groups are resolved.
			if(m_UserExists!=0)
			{
				return false;
			}
			
			if(result.Properties.Contains("userPrincipalName"))
			{
				m_userPrincipalName = StrippingOffAccents(result.Properties.Contains("userPrincipalName")?result.Properties["userPrincipalName"][0].ToString():m_userName);
			}
			string EncodedName = "";
			m_UserIDsArray.SetValue(m_userPrincipalName,1);
			// When ntuserdomainid is present its value is kept only in the local EncodedName; slot
			// 0 is only overwritten in the SAMAccountName branch.
			if( result.Properties.Contains( "ntuserdomainid") )
			{
				EncodedName = StrippingOffAccents(result.Properties["ntuserdomainid"][0].ToString());
			}
			else if( result.Properties.Contains( "SAMAccountName") )
			{
				if( result.Properties.Contains( "adsPath" ) )
				{
					EncodedName =StrippingOffAccents(result.Properties["adsPath"][0].ToString().ToUpper());
					if(result.Properties["adsPath"][0].ToString().ToUpper().IndexOf("DC=")>=0)
					{
						EncodedName = EncodedName.Substring(EncodedName.IndexOf("DC="));
					}
				}
				if(EncodedName.Length>0)
				{
					string domainString="";
					domainString = EncodedName.Replace("DC=","");
					domainString = domainString.Replace(",",".");
					MsGlobalCatalog gc = new MsGlobalCatalog();
					DomainInformation info = new DomainInformation();
					info = gc.GetDomainInformation(domainString);
					EncodedName = info.LegacyName + "\\" + StrippingOffAccents(result.Properties["SAMAccountName"][0].ToString());
				}
				m_UserIDsArray.SetValue(EncodedName,0);
			}
			// Translate-only mode returns here with the names resolved, Groups left null and
			// Dispose not called.
			if(m_translateOnly)
			{
				return true;
			}
			Groups = new ArrayList();
			StringBuilder ldaproleList=new StringBuilder("");
			if( result.Properties.Contains( "adsPath" ) && result.Properties["adspath"][0].ToString().ToUpper().IndexOf("OU=")>=0)
			{
				Groups.Add(StrippingOffAccents(result.Properties["adspath"][0].ToString().Substring(result.Properties["adspath"][0].ToString().ToUpper().IndexOf("OU=")).ToLower()));
			}
			m_DASOUsGroups = new ArrayList();

			DASGroups();

			// With no memberOf on a UPN match, the search is repeated by account name:
			// ntuserdomainid "CORP:jdoe" becomes "CORP\jdoe", and Reformat sets m_domain to "CORP"
			// and m_userName to "JDOE".
			if( !result.Properties.Contains( "memberOf") )
			{
				ldaproleList = groupList(Groups);
				if(result.Properties.Contains( "ntuserdomainid") && m_userName.IndexOf("@")>=0)
				{
					m_userName=Reformat(StrippingOffAccents(result.Properties["ntuserdomainid"][0].ToString()).Replace(":","\\"));
					result = ADFirstLevelSearch();
				}
			}
			// The nested-group and OU expansion runs only when no configured Type 0 group was
			// found among the direct memberships.
			if( result.Properties.Contains( "memberOf") && !ADGroups(result) )//find matches with our table
			{
				Groups.AddRange(memberGroups());
				Groups.AddRange(memberOUs());
			}
			ldaproleList = groupList(Groups);
			// The database is sent the UPN as is, or the DOMAIN:NAME form such as "CORP:JDOE".
			if(!m_administrator) //if administrator is already being found skip checking the telrinia DB
			{//pass the @\domain name or we pass the UPN name
				if(m_userName.IndexOf("@")>=0)
				{
					ListUserRoles(m_userName,ldaproleList);
				}
				else
				{
					ListUserRoles(m_domain + ":" +	m_userName,ldaproleList);
				}
			}
			// Releases the directory handles once; the result fields stay readable afterwards.
			Dispose();
			return m_administrator;
		}
		
		/// <summary>
		/// Null checks make repeated calls harmless, and each handle is set to null after it is
		/// disposed.
		/// </summary>
		public void Dispose()
		{
			if(m_oDirEntry != null)
			{
				m_oDirEntry.Dispose();
				m_oDirEntry = null;
			}
			if(m_search != null)
			{
				m_search.Dispose();
				m_search = null;
			}
		}
	}
}
