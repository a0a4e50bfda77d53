using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections;
using ixvevo.sam.datatypes;
using System.Security.Principal;
namespace ixvevo.sam.directory
{
	/// <summary>
	/// Summary description for ldapRoles.
	/// Uses DirectoryServices, will not compile unless you use
	/// VS.NET 1.1 or above -or- include the System.DirectoryServices.dll
	/// as a reference in VS.NET 1.0
	/// </summary>
	public sealed class ldapRoles : IDisposable
	{
		#region -- variables --
		private string m_userName = null;
		private string m_domain;
		private bool m_translateOnly = false;
		private DirectoryEntry m_oDirEntry = null;
		private DirectorySearcher m_search = null;
		private string[] m_UserIDsArray = new String[2];
		private string[] m_LDAPConfiguration = new String[10];
		public string m_UserDomain="";
		public string m_userPrincipalName="";

		public bool m_administrator;
		public bool m_adminGroup;
		public Int32 m_UserExists = 0;
		public ArrayList Groups = null;
		public ArrayList m_DASOUsGroups = null;
		#endregion

		#region -- DLLIMPORT --
		[DllImport ("Netapi32.dll", SetLastError=true)]
		static extern int NetApiBufferFree(IntPtr Buffer);

	
		public enum DSGETDCNAME_FLAGS : uint
		{
			DS_FORCE_REDISCOVERY = 0x00000001,
			DS_DIRECTORY_SERVICE_REQUIRED = 0x00000010,
			DS_DIRECTORY_SERVICE_PREFERRED = 0x00000020,
			DS_GC_SERVER_REQUIRED = 0x00000040,
			DS_PDC_REQUIRED = 0x00000080,
			DS_BACKGROUND_ONLY = 0x00000100,
			DS_IP_REQUIRED = 0x00000200,
			DS_KDC_REQUIRED = 0x00000400,
			DS_TIMESERV_REQUIRED = 0x00000800,
			DS_WRITABLE_REQUIRED = 0x00001000,
			DS_GOOD_TIMESERV_PREFERRED = 0x00002000,
			DS_AVOID_SELF = 0x00004000,
			DS_ONLY_LDAP_NEEDED = 0x00008000,
			DS_IS_FLAT_NAME = 0x00010000,
			DS_IS_DNS_NAME = 0x00020000,
			DS_RETURN_DNS_NAME = 0x40000000,
			DS_RETURN_FLAT_NAME = 0x80000000,
		}

		/// <summary>
		/// For the use of the method : DsGetDcName()
		/// </summary>
		[StructLayout (LayoutKind.Sequential)]
		public class GuidClass
		{
			public Guid TheGuid;
		}


		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct DOMAIN_CONTROLLER_INFO
		{
			[MarshalAs(UnmanagedType.LPTStr)] public string DomainControllerName;
			[MarshalAs(UnmanagedType.LPTStr)] public string DomainControllerAddress;
			public uint DomainControllerAddressType;
			public Guid DomainGuid;
			[MarshalAs(UnmanagedType.LPTStr)] public string DomainName;
			[MarshalAs(UnmanagedType.LPTStr)] public string DnsForestName;
			public uint Flags;
			[MarshalAs(UnmanagedType.LPTStr)] public string DcSiteName;
			[MarshalAs(UnmanagedType.LPTStr)] public string ClientSiteName;
		}

		[DllImport ("Netapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		static extern int DsGetDcName([MarshalAs(UnmanagedType.LPTStr)]
			String ComputerName, [MarshalAs(UnmanagedType.LPTStr)]
			String DomainName, [In]
			GuidClass DomainGuid, [MarshalAs(UnmanagedType.LPTStr)]
			String SiteName, Int32 Flags, out IntPtr pDOMAIN_CONTROLLER_INFO);
		#endregion
		
		/// <summary>
		/// Allows the user to find domain name from a context, DomainName
		/// </summary>
		/// <param name="DomainName"></param>
		/// <returns></returns>
		private DOMAIN_CONTROLLER_INFO GetDomainInfo(string DomainName)
		{
			DOMAIN_CONTROLLER_INFO y;
			IntPtr ptr = new IntPtr();
			int result = DsGetDcName("", DomainName, null, "", Convert.ToInt32(DSGETDCNAME_FLAGS.DS_RETURN_DNS_NAME | DSGETDCNAME_FLAGS.DS_DIRECTORY_SERVICE_REQUIRED), out ptr);
			if (result == 0)
			{
				y = (DOMAIN_CONTROLLER_INFO) Marshal.PtrToStructure(ptr,typeof(DOMAIN_CONTROLLER_INFO));
				NetApiBufferFree(ptr);
			}
			else
			{
				throw new EDAE_Exception(new Win32Exception(result).Message);
			}
			return y;
		}

		public ldapRoles()
		{
			LDAPConfiguration = m_LDAPConfiguration ;
		}

		#region -- Additional Properties --
		#region -- Properties --
		public string[] LDAPConfiguration
		{
			get
			{
				return m_LDAPConfiguration;
			}
			set
			{
				m_LDAPConfiguration = ldapConfigurations();
			}
		}

		public string UserAsUPN 
		{
			get 
			{
				if (m_userName.Contains("@"))
					return m_UserIDsArray[0];
				else
					return m_UserIDsArray[1];
			}
		}
		public string UserAsUID 
		{
			get 
			{
				if (m_userName.Contains("@"))
					return m_UserIDsArray[1];
				else
					return m_UserIDsArray[0];
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Allows the user to identify if a user is part of a specific Group
		/// </summary>
		/// <param name="GroupName"></param>
		/// <returns></returns>
		public Boolean IsUserInGroup(String GroupName)
		{
			if(GroupName == null || GroupName.Length == 0) return false;	
			if(Groups == null) LoadGroups();
			return (Groups != null && Groups.IndexOf(GroupName.ToLower()) >= 0);
		}

		/// <summary>
		/// Overloaded Constructor - allows the process to disable group searches
		/// </summary>
		/// <param name="userName">account name to connect</param>
		public ldapRoles(String userName, Boolean translateOnly)
		{
			LDAPConfiguration = m_LDAPConfiguration ;
			if(userName == null) return;
			//Get address information
			m_userName = Reformat(userName);
			m_UserIDsArray.SetValue(userName,0);
			m_translateOnly = translateOnly;
			LoadGroups();
		}
		public ldapRoles(String userName)
		{
			LDAPConfiguration = m_LDAPConfiguration ;
			if(userName == null) return;
			//Get address information
			m_userName = Reformat(userName);
			m_UserIDsArray.SetValue(userName,0);
			LoadGroups();
		}

		/// <summary>
		/// Allows the process to strip-off spanish accents from input string
		/// </summary>
		/// <param name="InString"></param>
		/// <returns></returns>
		private string StrippingOffAccents(String InString)
		{
			BackgroundSearch bgSearch = new BackgroundSearch();
			string outString = bgSearch.StrippingOffAccents(InString);
			return outString;
		}

		/// <summary>
		/// Allows the process to define new attributes for the directory search
		/// </summary>
		/// <returns></returns>
		private string[] PropertiesToLoad()
		{
			string sProps = "adsPath,uid,userPrincipalName,useraccountcontrol,ntuserdomainid,memberOf,ou,lockouttime,pwdlastset,accountexpires,SAMAccountName,objectclass";
			string[] props = sProps.Split(',');
			return props;
		}
		
		/// <summary>
		/// Allows the user to retrieve LDAP configurations from edae database
		/// </summary>
		/// <returns></returns>
		private string[] ldapConfigurations()
		{
			DataSet ds = null;
			SqlParameter[] arParms = new SqlParameter[3];
			arParms[0] = new SqlParameter("@p_chrFieldName",SqlDbType.VarChar);
			arParms[1] = new SqlParameter("@p_chrFieldValue",SqlDbType.VarChar);
			arParms[2] = new SqlParameter("@p_intLang",SqlDbType.Int);
			arParms[0].Value = "";
			arParms[1].Value = "";
			arParms[2].Value = 1033;

			ds = dsExecuteQuery("usp_Telrinia_SearchAdminConfigs", arParms);
			DataView dv = ds.Tables[0].DefaultView;
			dv.RowFilter = "FieldName='ReferralSearch'";
			m_LDAPConfiguration[1] = (dv.Count > 0) ? dv[0]["FieldValue"].ToString().Trim() : "1";
			
			dv.RowFilter = "FieldName='LDAPPageSize'";
			m_LDAPConfiguration[4] = (dv.Count > 0) ? dv[0]["FieldValue"].ToString().Trim() : "500";

			dv.RowFilter = "FieldName='LDAPTimeLimit'";
			m_LDAPConfiguration[5] = (dv.Count > 0) ? dv[0]["FieldValue"].ToString().Trim() : "10";
			ds.Dispose();
			return m_LDAPConfiguration;
		}


		/// <summary>
		/// Method from which the authenticated user's canonical name is formatted
		/// </summary>
		/// <param name="unformattedName">username to be formatted</param>
		/// <returns>fomratted user name</returns>
		private string Reformat(string unformattedName)
		{
			string sReturn;
			if(unformattedName.IndexOf('\\') > 0)
			{
				sReturn = unformattedName.Substring(unformattedName.IndexOf('\\') + 1).Trim().ToUpper();
				m_domain = unformattedName.Substring(0,unformattedName.IndexOf('\\')).Trim().ToUpper();
			}
			else
			{
				sReturn = unformattedName.ToUpper().Trim();
			}
			return sReturn; 
		} 

		/// <summary>
		/// Escapes the characters that have a special meaning in an LDAP search filter
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string EscapeLdapFilterValue(string value)
		{
			StringBuilder escaped = new StringBuilder();
			foreach(char ch in value)
			{
				switch(ch)
				{
					case '\\': escaped.Append("\\5c"); break;
					case '*': escaped.Append("\\2a"); break;
					case '(': escaped.Append("\\28"); break;
					case ')': escaped.Append("\\29"); break;
					case '\0': escaped.Append("\\00"); break;
					default: escaped.Append(ch); break;
				}
			}
			return escaped.ToString();
		}

		/// <summary>
		/// Allows the process to set the groupslist in columnar format
		/// </summary>
		/// <param name="Groups"></param>
		/// <returns></returns>
		private StringBuilder groupList(ArrayList Groups)
		{
			StringBuilder G = new StringBuilder("");
			for(int n=0;n<Groups.Count;n++)
			{
				G.Append(Groups[n]);
				G.Append("|");
			}
			return G;
		}
		/// <summary>
		/// Allows the user to access to the edae database using ExecuteQuery method
		/// </summary>
		/// <param name="storeProcedure"></param>
		/// <param name="arParms"></param>
		/// <returns></returns>
		private DataSet dsExecuteQuery(string storeProcedure, SqlParameter[] arParms)
		{
			DataSet ds = new DataSet();
			using (database db = new database())
			{
				ds = db.ExecuteQuery(storeProcedure,arParms);
			}
			return ds;
		}

		/// <summary>
		/// Allows the process to get group names in DAS application
		/// </summary>
		private void DASGroups()
		{
			DataSet dsDASgroups = null;
			SqlParameter[] arParms = new SqlParameter[0];
			try
			{
				dsDASgroups = dsExecuteQuery("usp_Telrinia_GroupAndOU", arParms);
				string sUserID;

				for(int i=0;i<dsDASgroups.Tables[0].DefaultView.Count;i++)
				{
					sUserID = dsDASgroups.Tables[0].DefaultView[i]["UserID"].ToString();
					m_DASOUsGroups.Add(sUserID.ToLower());					
				}
			}
			finally
			{
				if(dsDASgroups != null) dsDASgroups.Dispose();
			}
		}

		/// <summary>
		/// Allows the process to get AD groups to which the user belongs
		/// </summary>
		/// <param name="result"></param>
		private Boolean ADGroups(SearchResult result)
		{
			int mCount = result.Properties["memberOf"].Count;
			string sGroup;
			for(int n=0;n<mCount;n++)
			{
				sGroup = ((string)result.Properties["memberOf"][n]).ToLower();
				Groups.Add(StrippingOffAccents(sGroup));
			}
			for(int n = 0; n<m_DASOUsGroups.Count;n++)
			{
				if(Groups.Contains(m_DASOUsGroups[n].ToString())) return true;
			}
			return false;
		}
			
		/// <summary>
		/// Allows the process to get user roles and then to see if user belongs to
		/// global administrators, administrators or other AD Groups 
		/// </summary>
		/// <param name="UID"></param>
		/// <param name="ldaproleList"></param>
		private void ListUserRoles(string UID,StringBuilder ldaproleList)
		{
			DataSet ds = null;
			SqlParameter[] arParms = new SqlParameter[3];
			arParms[0] = new SqlParameter("@Uid",SqlDbType.NChar);
			arParms[1] = new SqlParameter("@membership",SqlDbType.NText);
			arParms[2] = new SqlParameter("@intAdmin_Included",SqlDbType.Int);
			arParms[0].Value = UID.Replace("\\", ":");
			arParms[1].Value = ldaproleList.ToString();
			arParms[2].Value = 1;
			ds = dsExecuteQuery("usp_telrinia_listuserroles", arParms);
			try
			{
				arParms[0] = null;
				arParms[1] = null;
				arParms[2] = null;
				arParms = null;
				DataView dv1 = ds.Tables[0].DefaultView;
				dv1.RowFilter = "RID='" + "Administrator" + "'";
				m_administrator = (dv1.Count == 0 ? false : true );
				dv1.RowFilter = "RoleType=1 AND RID<>'Administrator'";
				m_adminGroup = (dv1.Count == 0 ? false : true );
			}
			finally
			{
				ds.Dispose();
			}
		}

		/// <summary>
		/// Allows the process to find member DAS groups - according to the member groupname for be the same than Group or OU
		/// </summary>
		private ArrayList memberOUs()
		{
			ArrayList tempGroups = new ArrayList();
			for(int i=0;i<m_DASOUsGroups.Count;i++)
			{
				if(m_DASOUsGroups[i].ToString().IndexOf("cn=")==-1 && Groups[0].ToString().StartsWith("ou=") && Groups[0].ToString().IndexOf(m_DASOUsGroups[i].ToString())>=0)//means is a groupname or ou(does not contian cn=)
					tempGroups.Add(m_DASOUsGroups[i].ToString());
			}
			return tempGroups;
		}

		/// <summary>
		/// Allows the user to find member DAS groups - allows the user to configure groups/ous as members of other groups
		/// </summary>
		/// <returns></returns>
		private ArrayList memberGroups()
		{
			ArrayList allDASGroups = new ArrayList();
			ArrayList membershipDASGroups = new ArrayList();
			SearchResultCollection SearchResultCollection;
			DirectoryEntry DERef;
			int groupCount=0;
		
			//Using allFilteredGroups for start looking into Active Directory
			//to find the most inner group for the user
			//if the most inner group has been configured as DAS groups the user
			//belongs to this group otherwhise look at other filtered groups.
			if(m_DASOUsGroups.Count>0)
				allDASGroups.Add(m_DASOUsGroups[groupCount]);

			for(int iGroup=0; iGroup < allDASGroups.Count ; iGroup++)
			{
				if(allDASGroups[iGroup].ToString().IndexOf("cn=")>=0)
				{
					Dispose();
					m_oDirEntry = new DirectoryEntry("LDAP://" + allDASGroups[iGroup].ToString());
					try 
					{
						m_search = new DirectorySearcher(m_oDirEntry);
						m_search.PropertiesToLoad.AddRange(PropertiesToLoad());
						if(m_LDAPConfiguration[4].Length > 0)
						{
							m_search.SizeLimit = Convert.ToInt32(m_LDAPConfiguration[4]);
							m_search.PageSize = Convert.ToInt32(m_LDAPConfiguration[4]);
						}
						if(m_LDAPConfiguration[5].Length > 0)
							m_search.ServerTimeLimit = new TimeSpan(0,0,Convert.ToInt32(m_LDAPConfiguration[5]));
						m_search.Filter  = "(objectclass=group)";

						switch(m_LDAPConfiguration[1])
						{
							case "0": m_search.ReferralChasing = ReferralChasingOption.None;					break;
							case "1": m_search.ReferralChasing = ReferralChasingOption.External;				break;
							case "2": m_search.ReferralChasing = ReferralChasingOption.Subordinate;				break;
							case "3": m_search.ReferralChasing = ReferralChasingOption.All;						break;
						}
						m_search.SearchScope = SearchScope.Subtree;
						SearchResultCollection = m_search.FindAll();
					}
					catch(Exception exp)
					{
						throw new EDAE_Exception(exp.Message);
					}
					try
					{
						if(SearchResultCollection.Count>0)//to avoid deleted groups from DAS database
						{
							foreach (SearchResult result in SearchResultCollection)
							{
								DERef = result.GetDirectoryEntry();
								foreach(string member in DERef.Properties["member"])
								{									
									DirectoryEntry DERef2 = new DirectoryEntry("LDAP://" + member);
									DERef2.RefreshCache();
									if(DERef2.SchemaClassName.ToString().ToLower()!= "user" && !allDASGroups.Contains(StrippingOffAccents(member.ToString().ToLower())))
									{
										allDASGroups.Add(StrippingOffAccents(member.ToString().ToLower()));
									}
									DERef2.Dispose();
								}
								DERef.Dispose();
							}
						}
					}
					catch(Exception exp)
					{
						throw new EDAE_Exception(exp.Message);
					}
					finally
					{
						SearchResultCollection.Dispose();
					}
				}
						
					if(iGroup+1 == allDASGroups.Count)
					{
						bool exitLoop = false;
						for(int iDASOUs=0;iDASOUs<allDASGroups.Count && !exitLoop;iDASOUs++)
						{
							if(Groups.Contains(allDASGroups[iDASOUs].ToString()) )
							{
								exitLoop = true;
							}
						}
						if(exitLoop == true)//means that the user belongs to the inner DAS group(m_DASOUsGroups[groupCount] or some of the inner member groups)
						{
							membershipDASGroups.Add(m_DASOUsGroups[groupCount].ToString());
						}
						
						allDASGroups.Clear();
						groupCount++;
						iGroup=-1;
						if(groupCount < m_DASOUsGroups.Count)//avoid overflow index 
							allDASGroups.Add(m_DASOUsGroups[groupCount]);
					}
			}
			return membershipDASGroups;
		}
		/// <summary>
		/// Allows the process to convert to Large Integer format
		/// </summary>
		/// <param name="largeInteger"></param>
		/// <returns></returns>
		private long LongFromLargeInteger (object largeInteger)
		{
			System.Type type = largeInteger.GetType();
			int highPart = (int) type.InvokeMember("HighPart", System.Reflection.BindingFlags.GetProperty, null, largeInteger, null);
			int lowPart = (int) type.InvokeMember("LowPart",System.Reflection.BindingFlags.GetProperty, null, largeInteger, null);

			return (long) highPart<<32 | (uint) lowPart;
		}

		/// <summary>
		/// Allows the user to retrieve user's detail from Active Directory.
		/// Attributes retrieved are useraccountcontrol, lockouttime and accountexpires
		/// </summary>
		/// <returns></returns>
		private SearchResult ADFirstLevelSearch()
		{
			string strLDAPQuery="";
			SearchResult result = null;
			SearchResultCollection mResults = null;
			Dispose();
			Forest forest = Forest.GetCurrentForest();
			GlobalCatalog globalCatalog = forest.FindGlobalCatalog();
			m_oDirEntry = globalCatalog.GetDirectoryEntry();
			m_search = globalCatalog.GetDirectorySearcher();
			//looking in the entire forest.
			if(m_userName.IndexOf("@")>=0)
			{
				strLDAPQuery = "(&(objectclass=user)(userPrincipalName=" + EscapeLdapFilterValue(m_userName) + "))";
			}
			else
			{
				//looking for in the entire domain
				//GetDomainInfo() using requested user domain to retrieve LDAP path
				DOMAIN_CONTROLLER_INFO dc = GetDomainInfo(m_domain);
				m_domain = dc.DomainName.ToString().Substring(0,dc.DomainName.ToString().IndexOf("."));
				String ldapPath = "LDAP://DC=" + dc.DomainName.ToString().Replace(".",",DC=");
				Dispose();
				m_oDirEntry = new DirectoryEntry(ldapPath);
				m_search = new DirectorySearcher(m_oDirEntry);
				strLDAPQuery = "(&(objectclass=user)(sAMAccountName=" + EscapeLdapFilterValue(m_userName) + "))";
			}
					
			m_oDirEntry.AuthenticationType = AuthenticationTypes.ReadonlyServer; 
			m_search.PropertiesToLoad.AddRange(PropertiesToLoad());
			if(m_LDAPConfiguration[4].Length > 0)
			{
				m_search.SizeLimit = Convert.ToInt32(m_LDAPConfiguration[4]);
				m_search.PageSize = Convert.ToInt32(m_LDAPConfiguration[4]);
			}
			if(m_LDAPConfiguration[5].Length > 0)
				m_search.ServerTimeLimit = new TimeSpan(0,0,Convert.ToInt32(m_LDAPConfiguration[5]));
			
			m_search.Filter = strLDAPQuery;
			m_search.CacheResults = false;
			switch(m_LDAPConfiguration[1])
			{
				case "0": m_search.ReferralChasing = ReferralChasingOption.None;					break;
				case "1": m_search.ReferralChasing = ReferralChasingOption.External;				break;
				case "2": m_search.ReferralChasing = ReferralChasingOption.Subordinate;				break;
				case "3": m_search.ReferralChasing = ReferralChasingOption.All;						break;
			}
			m_search.SearchScope = SearchScope.Subtree;
			try
			{
				mResults = m_search.FindAll();
				if(mResults.Count>0)
					result = mResults[0];
			}
			catch(Exception exp)
			{
				throw new EDAE_Exception(exp.Message);
			}
			m_UserDomain = m_search.SearchRoot.Name.ToString();
			mResults.Dispose();
			mResults = null;
			globalCatalog.Dispose();
			forest.Dispose();
			return result;
		}

		/// <summary>
		/// Allows the user to get The user's roles
		/// </summary>
		private bool LoadGroups()
		{
			SearchResult result = null;
			result = ADFirstLevelSearch();

			if(result == null)
			{
				m_UserExists = 1;
			}
			else
			{
				int useraccountControl, flagValue;
				if(result.Properties.Contains("useraccountcontrol"))
				{
					useraccountControl = 2;
					flagValue = Convert.ToInt32(result.Properties["userAccountControl"][0]);
					if(Convert.ToBoolean(flagValue & useraccountControl))
						m_UserExists += 2;
				}
				//lockouttime
				if(result.Properties.Contains("lockoutTime") && Convert.ToInt64(result.Properties["lockoutTime"][0]) !=0)
				{
					long waitSecontsParameter = 0;
					m_oDirEntry.RefreshCache(new string[]{"msDS-User-Account-Control-Computed"});
					//using computed user account control flags will be faster than LARGE INT
					 //a global catalog root holds no lockoutDuration: the user's domain root does
					 string adsPath = result.Properties["adsPath"][0].ToString();
					 DirectoryEntry domainRoot = m_search.SearchRoot.Properties.Contains("lockoutDuration") ? m_search.SearchRoot : new DirectoryEntry("LDAP://" + adsPath.Substring(adsPath.ToUpper().IndexOf("DC=")));
					 if(domainRoot.Properties.Contains("lockoutDuration"))
					 {
						 waitSecontsParameter = LongFromLargeInteger(domainRoot.Properties["lockoutDuration"][0]);
					 }
					long lockoutTime = Convert.ToInt64(result.Properties["lockoutTime"][0]);
					DateTime dtLockTime = DateTime.FromFileTime(lockoutTime);
					dtLockTime.ToString();
					lockoutTime -= waitSecontsParameter;
					DateTime dtNow = DateTime.Now;

					int compareRes = dtNow.CompareTo(DateTime.FromFileTime(lockoutTime));
					if(compareRes !=1)
						this.m_UserExists += 4;

				}
					//accountexpires
				if(result.Properties.Contains("accountexpires"))
				{
					long accountExpires = Convert.ToInt64(result.Properties["accountExpires"][0]);
					if(accountExpires >= DateTime.MinValue.Ticks && accountExpires <= DateTime.MaxValue.Ticks)
					{
						DateTime dt = DateTime.FromFileTime(accountExpires);
						string dtExpires = dt.ToShortDateString();
						int compareRes = DateTime.Now.CompareTo(DateTime.FromFileTime(accountExpires));

						if(Convert.ToDateTime(dtExpires) >  Convert.ToDateTime("1/1/1601") && compareRes == 1)
							this.m_UserExists += 16;
					}
				}
			}
			if(m_UserExists!=0) return false;
			
			if(result.Properties.Contains("userPrincipalName"))
			{
				m_userPrincipalName = StrippingOffAccents(result.Properties.Contains("userPrincipalName")? result.Properties["userPrincipalName"][0].ToString() : m_userName);
			}

			string strDomain="";

			if(m_UserIDsArray.GetValue(0).ToString().IndexOf("@")<0)
			{
				m_UserIDsArray.SetValue(m_userPrincipalName,1);
			}
			else
			{
				if(result.Properties.Contains("ntuserdomainid"))
				{
					strDomain = StrippingOffAccents(result.Properties["ntuserdomainid"][0].ToString());
				}
				else if(result.Properties.Contains("SAMAccountName"))
				{
					if(result.Properties.Contains("adsPath"))
					{
						strDomain = StrippingOffAccents(result.Properties["adsPath"][0].ToString().ToUpper());
						if(result.Properties["adsPath"][0].ToString().ToUpper().IndexOf("DC=")>=0)
						{
							strDomain = strDomain.Substring(strDomain.IndexOf("DC="));
							strDomain = strDomain.Substring(0,strDomain.IndexOf(","));
							strDomain = strDomain.Substring(strDomain.IndexOf("=")+1);
						}
					}
					if (strDomain.Length>0)
						strDomain = strDomain + "\\" + StrippingOffAccents(result.Properties["SAMAccountName"][0].ToString());
				}
				m_UserIDsArray.SetValue(strDomain,1);

			}
			if(m_translateOnly) return true;
			Groups = new ArrayList();
			//Group list
			StringBuilder sbGroupList = new StringBuilder("");
			
			if(result.Properties.Contains("adsPath") &&  result.Properties["adspath"][0].ToString().ToUpper().IndexOf("OU=")>=0 )
				Groups.Add(StrippingOffAccents(result.Properties["adspath"][0].ToString().Substring(result.Properties["adspath"][0].ToString().ToUpper().IndexOf("OU=")).ToLower()));
			//DAS Groups, refreshAll() command is controlling the cache 
			m_DASOUsGroups = new ArrayList();
			DASGroups();
			if(!result.Properties.Contains("memberOf"))
			{
				sbGroupList = groupList(Groups);
				if(result.Properties.Contains("ntuserdomainid") && m_userName.IndexOf("@")>=0)
				{
					// when search is in the entire forest
					m_userName = Reformat(StrippingOffAccents(result.Properties["ntuserdomainid"][0].ToString()).Replace(":","\\"));
					result = ADFirstLevelSearch();
				}
			}
			if(result.Properties.Contains("memberOf") && !ADGroups(result))
			{
				Groups.AddRange(memberGroups());//member DAS Groups of each memberOf group
				Groups.AddRange(memberOUs());
			}
			sbGroupList = groupList(Groups);
			if(!m_administrator)
			{
				if(m_userName.IndexOf("@")>=0)
					ListUserRoles(m_userName,sbGroupList);
				else
					ListUserRoles(m_domain + ":" + m_userName,sbGroupList);
			}
			Dispose();
			return m_administrator; 
		}

		/// <summary>
		/// Allows the user to dispose directory entries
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
