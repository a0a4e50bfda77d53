// Purpose: Search multiple Active Directory Forests

using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.DirectoryServices;
using System.Runtime.InteropServices;   //DLLImport
using System.Security.Principal;
using ixvevo.sam.directory;
using ixvevo.sam.shared;

using ActiveDirectoryStandIn; // stand-in for System.DirectoryServices.ActiveDirectory, which Mono leaves unimplemented

namespace ixvevo.sam.directory
{
	/// <summary>
	/// Runs a directory search under credentials stored in the registry and appends matches as rows
	/// to the caller's DataView. It raises ResultFound after each page of results and once more at
	/// the end with finishedSearch true. Callers set dv, FilterString, SearchType, ADDomainName and
	/// PropertiesToLoad, then call StartSearch for a plain search or MemberUsers to expand groups
	/// or organisational units into users.
	/// </summary>
	public class BackgroundSearch	
	{
		const int	LOGON32_PROVIDER_DEFAULT	= 0;
		const int	LOGON32_PROVIDER_WINNT50	= 3;
		const int	LOGON32_LOGON_INTERACTIVE	= 2;
		const int	LOGON32_LOGON_NETWORK		= 3;
		const int	LOGON32_LOGON_BATCH			= 4;
		const int	LOGON32_LOGON_SERVICE		= 5;
		const int	LOGON32_LOGON_UNLOCK		= 7;
		const int	LOGON32_LOGON_NETWORK_CLEARTEXT	= 8;
		const int	LOGON32_LOGON_NEW_CREDENTIALS	= 9;
        
		// event to let the subscribers know that results have been found
		public event ResultFoundHandler ResultFound;

		/// <summary>
		/// Every searchActiveDirectory call replaces these, and MemberUsers also replaces oDirEntry
		/// for each group, so after nested searches both refer to the latest ones.
		/// </summary>
		private	DirectoryEntry	oDirEntry;
		private DirectorySearcher oDirSrch;
        /// <summary>
        /// Overwritten from ldapRoles before each search. searchActiveDirectory reads element 1 for
        /// referral chasing, element 4 for page size and element 5 for the server time limit in
        /// seconds.
        /// </summary>
        private string[]    m_LDAPConfiguration        = new string [10];

		private	string	m_ADDomainName;
		private	bool	m_finishedSearch;
		private	string	m_FilterString;
		/// <summary>
		/// Serves as the page size. It is loaded from configuration only
		/// for non-GC searches, so a GC search keeps whatever the previous search left, which is
		/// zero on a new object.
		/// </summary>
		private	int		m_PageSize;
		private	string	m_RootPath;
		private	string	m_SearchType;

		private	string[]	m_PropertiesToLoad;
		private	string	m_UserID;
		private	string	m_Password;
		private	DataView m_dv;

        /// <summary>
        /// AD Domain Name
        /// </summary>
		public	string		ADDomainName
		{
			set	{m_ADDomainName = value;}
			get	{return m_ADDomainName;	}
		}
		public	string		Username
		{
			set	{m_UserID = value;}
			get	{return m_UserID;	}
		}
		public	string		Password
		{
			set	{m_Password = value;}
			get	{return m_Password;	}
		}
		public	string[]	PropertiesToLoad
		{
			// searchActiveDirectory reads element 0, so this must hold at least one entry before a
			// search.
			set	{m_PropertiesToLoad = value;}
			get	{return m_PropertiesToLoad;	}
		}

        /// <summary>
        /// Filter based upon LDAP query standards
        /// </summary>
		public	string		FilterString
		{
			set	{m_FilterString = value;}
			get	{return m_FilterString;	}
		}

        /// <summary>
        /// Search type is "0" for users, "1" for groups and "2" for organizational units
        /// </summary>
		public	string		SearchType
		{
			// MemberUsers overwrites this with "0" before compiling users, and the value stays
			// changed afterwards.
			set	{m_SearchType = value;}
			get	{return m_SearchType;	}
		}

		public	bool	finishedSearch
		{
			// StartSearch clears this first and sets it just before the final ResultFound, so page
			// events report false and the last one reports true.
			get	{return m_finishedSearch;	}
		}

		public	DataView	dv
		{
			// Must be set before searching. Rows come from AddNew, and the underlying table needs
			// the Selected, UPNName, DomainUserName, DisplayName, Email, LastName, FirstName, UID,
			// Type and Existed columns.
			set {m_dv = value;}
			get	{return m_dv;	}
		}

		protected	void onResultFound(DataView dv, bool finishedSearch)
		{
			// Raises the event only when there are subscribers. Handlers run on the searching
			// thread and always receive the same view, which holds every row added so far.
			if (ResultFound != null)
			{
				ResultFound	(dv, finishedSearch);
			}
		}

		private static	byte[] getRegistryCredential	(string valName)
		{
			// Reads a value from a fixed key under HKLM; a value that isn't binary comes back as
			// null through the as cast.
			Microsoft.Win32.RegistryKey hklm =	Microsoft.Win32.Registry.LocalMachine;
			Microsoft.Win32.RegistryKey	i	=	hklm.OpenSubKey(@"SOFTWARE\MellaDor\SAM\identity\ASPNET_SETREG");
			object oval	=	i.GetValue(valName);
			i.Close();
			byte[] bval	=	oval as byte[];
			return	bval;
		}

		//http://forum.java.sun.com/thread.jsp?forum=64&thread=480400&tstart=30&trange=15
		private long LongFromLargeInteger(object largeInteger)
		{ 
			System.Type	type	= largeInteger.GetType();
			int	h				= (int)type.InvokeMember("HighPart", System.Reflection.BindingFlags.GetProperty, null, largeInteger, null);
			int	l				= (int)type.InvokeMember("LowPart",  System.Reflection.BindingFlags.GetProperty, null, largeInteger, null);
			return (long)h<<32 | (uint)l;
		}

		/// <summary>
		/// Logs on interactively with the given name and password and, on success, switches the
		/// thread to that identity. It returns null when logon fails, leaving the caller's own
		/// identity in place.
		/// </summary>
		private	WindowsImpersonationContext ImpersonateLogin	(	string sUserName, 
																	string sPassword)
		{

			int	NewUserTokenHnd;

			char[] sep={'@','\\'};

			string sDomain;
			string sOnlyUser;
			// Only a backslash separates the domain: "CORP\svc" gives domain CORP and user svc. A
			// name without one, such as a UPN, is passed whole with a null domain.
			if(sUserName.IndexOf(sep[1])==-1)
			{
				sDomain=null;
				sOnlyUser=sUserName;				
			}
			else
			{
				// Split DomainName\UserName into DomainName
				sDomain=sUserName.Substring(0,sUserName.IndexOf(sep[1])); 
				// Split DomainName\UserName into UseNamer
				sOnlyUser=sUserName.Substring(sUserName.IndexOf(sep[1])+1,sUserName.Length-1-sUserName.IndexOf(sep[1]));
			}
        
			// Logon as another user 
			bool bImpersonated=ixvevo.sam.shared.authentication.LogonUser(
				sOnlyUser, 
				sDomain, 
				sPassword, 
				LOGON32_LOGON_INTERACTIVE,
				LOGON32_PROVIDER_DEFAULT, 
				out NewUserTokenHnd);

			WindowsImpersonationContext context=null;

			if(bImpersonated)
			{
				WindowsIdentity wi_1 = WindowsIdentity.GetCurrent();


				System.IntPtr newUserTokenHndIntPtr =new System.IntPtr(NewUserTokenHnd);

				WindowsIdentity newUserTokenHnd = new WindowsIdentity(newUserTokenHndIntPtr);

				if(newUserTokenHnd!=null)
				{
					// Change the security context to the new user.
					context=newUserTokenHnd.Impersonate();
				}
				WindowsIdentity wi = WindowsIdentity.GetCurrent();
				if(wi!=null)
				{
					string my_current_process=wi.Name.ToString();
				}

			} 
			return context;
		}

		/// <summary>
		/// Reads the stored user name and password as raw bytes, base64-encodes them for ne.Decrypt
		/// and logs on with the results. The caller must Undo the returned context, which is null
		/// when logon failed.
		/// </summary>
		private	WindowsImpersonationContext UserImpersonation()
		{
			string		username;
			string		password;
			byte[]		valueBytes			=	null;
			valueBytes		=	new byte[200];

			hpSAMDataProtector ne	=	new hpSAMDataProtector();
			
			valueBytes		=	getRegistryCredential	("userName");
			username		=	ne.Decrypt	(Convert.ToBase64String(valueBytes));

			valueBytes		=	getRegistryCredential	("password");
			password		=	ne.Decrypt	(Convert.ToBase64String(valueBytes));
                        
			WindowsImpersonationContext	context	=	null;
			context	=	ImpersonateLogin(	username, 
											password);
			return context;
		}

		/// <summary>
		/// Adds one DataView row per accepted result, filling the columns by SearchType rules, and
		/// commits each row with EndEdit. Each time a page's worth of results has been read, it
		/// passes the whole view to subscribers.
		/// </summary>
		private void CompilingUserList(SearchResultCollection oResults)
		{
			//Compiling the list is what's being done in the background,
			//so we can send it to the next guy while we search for more.
			int startEntry = 0;
			bool indVal = false;
			string UserDomain ="" ;
			for(int count=0;count<oResults.Count;count++)
			{
				SearchResult oResult=oResults[count];
				// Organisational units need an ou value, and Type 2 marks their rows.
				if(SearchType == "2")
				{
					if (oResult.Properties.Contains("ou"))
					{
						DataRowView oRow = dv.AddNew();
						oRow["Selected"] = true;
						oRow["UPNName"] = ((oResult.Properties.Contains("ou")==true)?StrippingOffAccents(oResult.Properties["ou"][0].ToString()):"");
						oRow["DomainUserName"] = StrippingOffAccents(((oResult.Properties.Contains("adspath")==true)?oResult.Properties["adspath"][0].ToString().Substring(oResult.Properties["adspath"][0].ToString().ToUpper().IndexOf("OU=")):""));
						oRow["DisplayName"] = ((oResult.Properties.Contains("ou")==true)?StrippingOffAccents(oResult.Properties["ou"][0].ToString()):"");
						oRow["Email"] = ((oResult.Properties.Contains("mail")==true)?oResult.Properties["mail"][0]:"");
						oRow["LastName"] = "";

						oRow["FirstName"] = "";

						oRow["UID"] = StrippingOffAccents(((oResult.Properties.Contains("adspath")==true)?oResult.Properties["adspath"][0].ToString().Substring(oResult.Properties["adspath"][0].ToString().ToUpper().IndexOf("OU=")):""));

						oRow["Type"] = 2;
						oRow["Existed"] = false;
						oRow.EndEdit();

					}
				}
					
				else if(SearchType == "1")
				{
					// Groups named exactly Domain Admins or Administrators are left out. The rest
					// get Type 1 and a path cut from the first CN=, the same way as for units.
					if (oResult.Properties.Contains("cn")
						&& oResult.Properties["cn"][0].ToString() != "Domain Admins"
						&& oResult.Properties["cn"][0].ToString() != "Administrators")
					{
						DataRowView oRow = dv.AddNew();
						oRow["Selected"] = true;

						oRow["UPNName"] = ((oResult.Properties.Contains("cn")==true)?StrippingOffAccents(oResult.Properties["cn"][0].ToString()):"");
						oRow["DomainUserName"] = StrippingOffAccents(((oResult.Properties.Contains("adspath")==true)?oResult.Properties["adspath"][0].ToString().Substring(oResult.Properties["adspath"][0].ToString().ToUpper().IndexOf("CN=")):""));
						oRow["DisplayName"] = ((oResult.Properties.Contains("cn")==true)?StrippingOffAccents(oResult.Properties["cn"][0].ToString()):"");
						oRow["Email"] = ((oResult.Properties.Contains("mail")==true)?oResult.Properties["mail"][0]:"");
						oRow["LastName"] = "";

						oRow["FirstName"] = "";

						oRow["UID"] = StrippingOffAccents(((oResult.Properties.Contains("adspath")==true)?oResult.Properties["adspath"][0].ToString().Substring(oResult.Properties["adspath"][0].ToString().ToUpper().IndexOf("CN=")):""));

						oRow["Type"] = 1;
						oRow["Existed"] = false;
						oRow.EndEdit();
					}
				}
				else if(SearchType == "0")
				{
			        /* Start - Check it it is enabled user */
			        bool	isUserProfileActive  = true;
	                // A user counts as active unless the disabled or password-expired flag is set
	                // or accountExpires has passed; 0 and values past the last file time (such as
	                // the largest 64-bit value) mean the account never expires.
	                if (oResult.Properties.Contains("useraccountcontrol"))
	                {
		                int	UF_PASSWORD_EXPIRED = 0x00800000;
		                int	UF_ACCOUNTDISABLE = 0x00000002;
		                int	userFlags = Convert.ToInt32(oResult.Properties["userAccountControl"][0]);
		                if	(Convert.ToBoolean(userFlags & UF_ACCOUNTDISABLE))
		                {
			                isUserProfileActive  = false;
		                }
		                else if (Convert.ToBoolean(userFlags & UF_PASSWORD_EXPIRED))
		                {
			                isUserProfileActive  = false;
		                }
	                }
	                if (oResult.Properties.Contains("accountexpires") && Convert.ToInt64(oResult.Properties["accountExpires"][0]) > 0 && Convert.ToInt64(oResult.Properties["accountExpires"][0]) <= DateTime.MaxValue.ToFileTimeUtc())
	                {
		                // accountExpires is a Windows file time. The user is inactive when that
		                // moment has passed and its short date string isn't the one excluded here.
		                long	accountExpiresTmp	=	Convert.ToInt64(oResult.Properties["accountExpires"][0]);
		                DateTime	checkDate		=	DateTime.FromFileTime(accountExpiresTmp);
		                string	checkString				=	checkDate.ToShortDateString();
		                int	compareVal					=	DateTime.Now.CompareTo(DateTime.FromFileTime(accountExpiresTmp));
		                if	(checkString	!=	"12/31/1600"	&&	compareVal	==	1)	{isUserProfileActive  = false;}
	                }
			        if	(isUserProfileActive)
			        {
			        /* end - Check if it is enabled user */
				        if (oResult.Properties.Contains("userPrincipalName")  ||  oResult.Properties.Contains("uid"))
				        {
					        UserDomain = "";
					        // When ntuserdomainid is present it is used as the whole
					        // domain:account key; otherwise the key is built from the ADsPath and
					        // sAMAccountName.
					        if (oResult.Properties.Contains("ntuserdomainid"))
					        {
						        UserDomain = StrippingOffAccents(oResult.Properties["ntuserdomainid"][0].ToString());
					        }
					        else
					        {
						        if (oResult.Properties.Contains("SAMAccountName"))
						        {
							        if (oResult.Properties.Contains("adsPath"))
							        {
	                            		UserDomain = StrippingOffAccents(oResult.Properties["adsPath"][0].ToString().ToUpper());
	                            		if(StrippingOffAccents(oResult.Properties["adsPath"][0].ToString().ToUpper()).IndexOf("DC=") >= 0)
	                            		{
	                                		UserDomain = UserDomain.Substring(UserDomain.IndexOf("DC="));
								    		UserDomain = UserDomain.Substring(0,UserDomain.IndexOf(","));
								    		UserDomain = UserDomain.Substring(UserDomain.IndexOf("=")+1);
	                            		}
							        }
							        if (UserDomain.Length > 0)
							        {
						        		UserDomain = UserDomain + ":" + StrippingOffAccents(oResult.Properties["SAMAccountName"][0].ToString());
						        	}						
						        }
					        }

					        // Users without a domain key get no row, even when they have a UPN or
					        // uid.
					        if (UserDomain.Length > 0)
					        {
						        string userFullName = "";

						        DataRowView oRow = dv.AddNew();
						        oRow["Selected"] = true;
						        // uid is preferred over userPrincipalName, and the chosen value
						        // fills both UPNName and UID.
						        if (oResult.Properties.Contains("uid"))
						        {
						        	oRow["UPNName"] = StrippingOffAccents(oResult.Properties["uid"][0].ToString());
						        	oRow["UID"] = StrippingOffAccents(oResult.Properties["uid"][0].ToString());
						        }
						        else if (oResult.Properties.Contains("userPrincipalName"))
						        {
						        	oRow["UPNName"] = StrippingOffAccents(oResult.Properties["userPrincipalName"][0].ToString());
						        	oRow["UID"] = StrippingOffAccents(oResult.Properties["userPrincipalName"][0].ToString());
						        }
						        oRow["Email"] = ((oResult.Properties.Contains("mail")==true)?oResult.Properties["mail"][0]:"");

						        oRow["LastName"] = "";
						        if (oResult.Properties.Contains("sn"))
						        {
							        oRow["LastName"] = oResult.Properties["sn"][0];
							        userFullName = oResult.Properties["sn"][0].ToString();
						        }

						        oRow["FirstName"] = "";
						        if (oResult.Properties.Contains("givenname"))
						        {
							        oRow["FirstName"] = StrippingOffAccents(oResult.Properties["givenname"][0].ToString());

							        if (userFullName.Length != 0)
							        {
								        userFullName = userFullName + ", " + StrippingOffAccents(oResult.Properties["givenname"][0].ToString());
							        }
							        else
							        {
								        userFullName = StrippingOffAccents(oResult.Properties["givenname"][0].ToString());
							        }
						        }
						        oRow["DomainUserName"] = UserDomain.Replace(":", @"\");
						        // Without displayName, the name is built from sn and givenName:
						        // Lee and Ann give "Lee, Ann", and if only one exists it is used
						        // alone.
						        oRow["DisplayName"] = ((oResult.Properties.Contains("displayname")==true)?StrippingOffAccents(oResult.Properties["displayname"][0].ToString()):userFullName);
						        oRow["Type"] = 0;
						        oRow["Existed"] = false;
						        oRow.EndEdit();
					        }
				        }
			        }
				}

				// startEntry is checked before it is incremented. With PageSize 50, the first
				// event fires after 51 results and then after every 50; a PageSize of 0 uses 1000
				// instead.
				if(startEntry == 1000 && oDirSrch.PageSize == 0)
				{
					indVal = true;
				}
				else if(startEntry == oDirSrch.PageSize && oDirSrch.PageSize != 0)
				{
					indVal = true;
				}
				if (indVal)
				{
					onResultFound(dv,m_finishedSearch);
					startEntry = 0;
					indVal = false;
				}
				startEntry++;
			}		
		}

		/// <summary>
		/// Builds a new DirectoryEntry and DirectorySearcher for the current settings and returns
		/// every match of FilterString in the subtree below the root.
		/// </summary>
		private SearchResultCollection searchActiveDirectory()
		{
		    m_RootPath          = "LDAP://" + Forest.GetCurrentForest().FindGlobalCatalog().Name + "/";
				
			if (m_ADDomainName == "GC")
			{
				Forest	currentForest	= Forest.GetCurrentForest();
				GlobalCatalog	oGC		= currentForest.FindGlobalCatalog();

				oDirEntry = oGC.GetDirectoryEntry();
				oDirSrch = new DirectorySearcher(oDirEntry);
			}
			else
			{
				m_PageSize          = Convert.ToInt32(m_LDAPConfiguration[4]);
				m_RootPath         += m_ADDomainName;
				
                oDirEntry = new DirectoryEntry(m_RootPath);

				oDirSrch = new DirectorySearcher(oDirEntry);
			}
			
			oDirEntry.AuthenticationType    = AuthenticationTypes.Secure;
			oDirEntry.Close();

			// Extra attributes are requested only when the array doesn't hold exactly one entry
			// and its first entry isn't empty; otherwise the searcher keeps its default attribute
			// set.
			if (PropertiesToLoad.Length != 1  &&  PropertiesToLoad[0] != "")
			{
				oDirSrch.PropertiesToLoad.AddRange(PropertiesToLoad);
			}
			
			// The number sets the page size only (zero turns paging off); the total is left to the
			// server's limit.
			oDirSrch.SizeLimit      = 0;
			oDirSrch.PageSize       = m_PageSize;
			oDirSrch.ServerTimeLimit= new TimeSpan(0,0,Convert.ToInt32(m_LDAPConfiguration[5]));
			oDirSrch.Filter         = FilterString;
			oDirSrch.CacheResults   = false;
				    
			// The configuration value "0" turns referral chasing off; any other value follows all
			// referrals.
			switch (m_LDAPConfiguration[1])
			{
			    case "0":       oDirSrch.ReferralChasing = ReferralChasingOption.None;
			        break;
				    
			    default:        oDirSrch.ReferralChasing = ReferralChasingOption.All;
			        break;
			}
										        
			oDirSrch.SearchScope = SearchScope.Subtree;

            // The entry carries no explicit credentials, so the search runs as the thread's
            // current identity; callers impersonate first.
            SearchResultCollection oResults=oDirSrch.FindAll();

            return oResults;
        }

		/// <summary>
		/// Expands groups or organisational units into individual user rows. It impersonates the
		/// stored account and runs the configured search. For SearchType 2 it compiles the results
		/// as users; for SearchType 1 it searches again for each user member.
		/// </summary>
		public void MemberUsers()
		{
			WindowsImpersonationContext	context	=	UserImpersonation();
            SearchResultCollection oResults;
			try
			{

			ldapRoles	ldapRoleParams	=	new ldapRoles();
			m_LDAPConfiguration				=	ldapRoleParams.LDAPConfiguration;
            oResults = searchActiveDirectory();
            // The results are compiled with user rules, so only entries that meet those rules
            // produce rows.
            if(SearchType == "2")
            {
                SearchType = "0";
                CompilingUserList(oResults);
            }
            else if(SearchType == "1")
            {
                try
				{
                    foreach(SearchResult osResult in oResults)
			        {
				        oDirEntry		= osResult.GetDirectoryEntry();
				        // member holds each member's distinguished name. Each one is bound over
				        // LDAP, and only entries whose schema class is user are searched.
				        foreach (string items in oDirEntry.Properties["member"])
				        {
					        DirectoryEntry current= new DirectoryEntry("LDAP://" + Forest.GetCurrentForest().FindGlobalCatalog().Name + "/" + items);
					        if(ldapRoles.SchemaClassName(current).ToLower() == "user")
					        {
						        // The first RDN, up to the first comma that is not escaped, becomes the
						        // filter, its escaped and filter-special characters as filter escapes:
						        // CN=Doe\, Ann,OU=Staff,DC=corp,DC=com gives
						        // (&(objectclass=user)(CN=Doe\2c Ann)).
						        string rdn = Regex.Match(items.ToString(), @"^(?:[^,\\]|\\.)*").Value;
						        string user = StrippingOffAccents(Regex.Replace(rdn, @"\\[^0-9A-Fa-f]|[()*]", m => "\\" + ((int)m.Value[m.Value.Length - 1]).ToString("x2")));
						        string filter = "(&(objectclass=user)("+user+"))";
						        string basePath = StrippingOffAccents(items.ToString().Substring(rdn.Length + 1));
						        // Each member is looked up in the global catalog. The changed
						        // ADDomainName, SearchType and FilterString remain on the object
						        // afterwards.
						        ADDomainName = "GC";
						        SearchType = "0";
						        FilterString = filter;
						        SearchResultCollection oResults1 = searchActiveDirectory();
						        CompilingUserList(oResults1);
					        }
				        }
			        }
				}
				catch(Exception excep)
				{
					// Only the message is kept; the original exception type and stack trace are
					// dropped.
					throw (new	EDAE_Exception(excep.Message.ToString()));
				}
			}
			}
			finally
			{
			// Reverting the impersonation comes before the final event, so its handlers run under
			// the original identity.
			if (context != null)
			{
				context.Undo();
			}
			}

			m_finishedSearch		=	true;
            onResultFound(dv, m_finishedSearch);
			oResults.Dispose();
			oDirSrch.Dispose();
			oDirSrch.Dispose();
		}

		/// <summary>
		/// Runs one search with the current settings. It clears finishedSearch, impersonates the
		/// stored account, compiles the results and reverts, then raises the final event with
		/// finishedSearch true.
		/// </summary>
		public void StartSearch()
		{
			m_finishedSearch = false;

			WindowsImpersonationContext	context	=	null;
			context	=	UserImpersonation();
                SearchResultCollection oResults;
			try
			{

				ldapRoles	ldapRoleParams				=	new ldapRoles();
				m_LDAPConfiguration						=	ldapRoleParams.LDAPConfiguration;

                oResults     =   searchActiveDirectory();
                CompilingUserList(oResults);
			}
			finally
			{
				if (context != null)
				{
					context.Undo();
				}
			}

                m_finishedSearch			=	true;
                onResultFound(dv,m_finishedSearch);
			oResults.Dispose();
			oDirSrch.Dispose();
			oDirSrch.Dispose();

		}

		/// <summary>
		/// Replaces each character with the ASCII parts of its compatibility decomposition
		/// (FormKD): é becomes e, and the ligature ﬁ becomes fi.
		/// </summary>
		public string StrippingOffAccents(string InString)
		{
			string OutString = string.Empty;
			string FormD;
			int j;

			for ( int i=0; i<InString.Length; i++ )
			{
				FormD=InString.Substring(i,1).Normalize(NormalizationForm.FormKD);

				// A character whose decomposition is a single character is kept in that form, even
				// when it isn't ASCII.
				if(FormD.Length == 1)
				{
					OutString += FormD;
					continue;
				}
				else
				{
					j = 0;
					for (int k=0; k<FormD.Length; k++)
					{
						char chr = FormD[k];
						if (chr < 128)
						{
							OutString += chr;
							j++;
						}
					}
					// When no decomposed part is ASCII, as with a Hangul syllable, the original
					// character is kept.
					if (j == 0)
					{
						OutString += InString.Substring(i,1);
					}
				}
			}
			return OutString;
		}
	} // end of class
}
