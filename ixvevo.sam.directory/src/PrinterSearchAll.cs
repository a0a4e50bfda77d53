/*
 * Finds print queues in the directory for a user and also enumerates the machine's printers and
 * printer drivers through the Win32 spooler and WMI. The constructor loads the LDAP settings
 * array, splits the user name into an upper-cased account and (when present) domain, then runs the
 * search, so all the work happens during construction. SearchPrinter calls ldapPrinterSearch,
 * which searches either a global catalog or a domain root found through DsGetDcName, applies size,
 * time and referral settings from the configuration array, and returns the first matching print
 * queue. After the directory query, ldapPrinterSearch calls sharedPrinters, which reads the driver
 * and network printer lists from the spooler.
 */
using System;
using System.ComponentModel;
using System.DirectoryServices;
using System.Data;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Management;

namespace ixvevo.sam.directory
{
    public sealed class PrinterSearchAll : IDisposable
    {	
		#region variables
		/// <summary>
		/// Set only by Reformat when the user name contains a backslash after its first character;
		/// otherwise it stays null when GetDomainInfo receives it.
		/// </summary>
		private	string m_domain;
		private	string m_userName;
		private	string m_printerLocation;
		private	bool m_printerFound;
		/// <summary>
		/// The constructor replaces this array with the one from ldapRoles; ldapPrinterSearch reads
		/// index 1 as the referral mode, index 4 as both size limit and page size, and index 5 as
		/// the server time limit in seconds.
		/// </summary>
		private	string []m_LDAPConfiguration	= new string[11];
		#endregion;

		#region structure and constructor
		/// <summary>
		/// Declared as a class rather than a struct so that DsGetDcName can be passed null for the
		/// domain GUID, as GetDomainInfo does.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class GuidClass
		{
			public Guid TheGuid;
		}

		/// <summary>
		/// Filled by Marshal.PtrToStructure from the DsGetDcName buffer, so the field order and
		/// types must match the native layout exactly.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
			private struct DOMAIN_CONTROLLER_INFO
		{
			[MarshalAs(UnmanagedType.LPTStr)]
			public string DomainControllerName;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string DomainControllerAddress;
			public uint DomainControllerAddressType;
			public Guid DomainGuid;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string DomainName;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string DnsForestName;
			public uint Flags;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string DcSiteName;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string ClientSiteName;
		}

		public struct PRINTER_INFO_1 
		{
			public uint Flags;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string pDescription;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string pName;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string pComment;
		}
		
		/// <summary>
		/// Field order mirrors the spooler's level 2 printer record, so it must not be reordered if
		/// it is ever marshaled from a buffer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct PRINTER_INFO_2
		{ 
			[MarshalAs(UnmanagedType.LPTStr)]
			public string pServerName; 
			[MarshalAs(UnmanagedType.LPTStr)] 
			public string pPrinterName; 
			[MarshalAs(UnmanagedType.LPTStr)] 
			public string pShareName;
			[MarshalAs(UnmanagedType.LPTStr)] 
			public string pPortName; 
			[MarshalAs(UnmanagedType.LPTStr)] 
			public string pDriverName; 
			[MarshalAs(UnmanagedType.LPTStr)] 
			public string pComment;
			[MarshalAs(UnmanagedType.LPTStr)] 
			public string pLocation; 
			public IntPtr pDevMode;
			[MarshalAs(UnmanagedType.LPTStr)] 
			public string pSepFile; 
			[MarshalAs(UnmanagedType.LPTStr)] 
			public string pPrintProcessor; 
			[MarshalAs(UnmanagedType.LPTStr)] 
			public string pDatatype; 
			[MarshalAs(UnmanagedType.LPTStr)] 
			public string pParameters; 
			public IntPtr pSecurityDescriptor; 
			public uint Attributes; 
			public uint Priority; 
			public uint DefaultPriority; 
			public uint StartTime; 
			public uint UntilTime; 
			public uint Status; 
			public uint cJobs; 
			public uint AveragePPM; 
		}
	
		public struct DRIVER_INFO_1 
		{
			[MarshalAs(UnmanagedType.LPTStr)]
			public string dName;
		}
		public struct DRIVER_INFO_2 
		{ 
			public uint cVersion;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string dName;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string pEnvironment;
			[MarshalAs(UnmanagedType.LPTStr)]
			public string pDriverPath;
			[MarshalAs(UnmanagedType.LPTStr)] 
			public string pDataFile;
			[MarshalAs(UnmanagedType.LPTStr)] 
			public string pConfigFile;
		}
		
		// Following are things we need for various Net/DC specific and generic Win32 calls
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
			DS_RETURN_FLAT_NAME = 0x80000000
		}
	
	
		/// <summary>
		/// Bit values are combined with OR to choose which printer sets EnumPrinters returns;
		/// sharedPrinters uses only the network set.
		/// </summary>
		[Flags] private enum PrinterEnumFlags

		{
			PRINTER_ENUM_DEFAULT     = 0x00000001,
			PRINTER_ENUM_LOCAL       = 0x00000002,
			PRINTER_ENUM_CONNECTIONS = 0x00000004,
			PRINTER_ENUM_NAME        = 0x00000008,
			PRINTER_ENUM_REMOTE      = 0x00000010,
			PRINTER_ENUM_SHARED      = 0x00000020,
			PRINTER_ENUM_NETWORK     = 0x00000040,
			
			PRINTER_ENUM_EXPAND      = 0x00004000,
			PRINTER_ENUM_CONTAINER   = 0x00008000,
		} 
		// end of Win32 specific
		
		[DllImport("Netapi32.dll", SetLastError=true)]
		static extern int NetApiBufferFree(IntPtr Buffer);

		[DllImport("Netapi32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		static extern int DsGetDcName( [MarshalAs(UnmanagedType.LPTStr)] 
		string ComputerName, [MarshalAs(UnmanagedType.LPTStr)] 
		string DomainName, [In] GuidClass DomainGuid, [MarshalAs(UnmanagedType.LPTStr)] 
		string SiteName, int Flags, out IntPtr pDOMAIN_CONTROLLER_INFO );

		[DllImport("winspool.drv", CharSet=CharSet.Auto,SetLastError=true)]
		static extern bool EnumPrinters (PrinterEnumFlags Flags, string pName, uint Level, IntPtr pPrinterEnum, uint cbBuf, ref uint pcbNeeded, ref uint pcReturned);

		[DllImport("winspool.drv", CharSet=CharSet.Auto,SetLastError=true)]
		static extern bool EnumPrinterDrivers(string dName, string dEnvironment, uint Level, IntPtr dDriverInfo, uint cbBuf, ref uint dcbNeeded, ref uint dcReturned);

		#endregion;

		
		private DOMAIN_CONTROLLER_INFO GetDomainInfo(string DomainName)
		{
			IntPtr pdeInfo = IntPtr.Zero;
			// The flags demand a directory-service controller and a DNS-style name, so DomainName
			// comes back dotted, which the LDAP path built in ldapPrinterSearch depends on.
			// Convert.ToInt32 throws OverflowException for any combination that includes
			// DS_RETURN_FLAT_NAME, because 0x80000000 exceeds int.MaxValue.
			int	result = DsGetDcName("",DomainName,null,"",Convert.ToInt32(DSGETDCNAME_FLAGS.DS_DIRECTORY_SERVICE_REQUIRED|DSGETDCNAME_FLAGS.DS_RETURN_DNS_NAME),out pdeInfo);
			DOMAIN_CONTROLLER_INFO domainInfo ;	

			if(result==0)
			{
				domainInfo = (DOMAIN_CONTROLLER_INFO)Marshal.PtrToStructure(pdeInfo,typeof(DOMAIN_CONTROLLER_INFO));
				NetApiBufferFree(pdeInfo);
			}
			else
			{
				// A nonzero result is a Win32 error code, which is turned into its system message
				// before being wrapped.
				throw (new EDAE_Exception(new Win32Exception(result).Message));
			}
		
			return domainInfo;
		}

		
		/// <summary>
		/// Order matters: the configuration must be loaded and Reformat must set m_domain before
		/// SearchPrinter runs, because the search reads both.
		/// </summary>
		public PrinterSearchAll(string userName, string printerLocation )
		{
			ldapRoles roles = new ldapRoles();
			m_LDAPConfiguration = roles.LDAPConfiguration;
			m_userName			= Reformat(userName);
			m_printerLocation 	= printerLocation;
			m_printerFound		= SearchPrinter();

		}

		/// <summary>
		/// True when the constructor's search found a print queue.
		/// </summary>
		public bool PrinterFound
		{
			get { return m_printerFound; }
		}
		private string Reformat(string unformattedName)
		{
			string name = "";
			// The check is > 0 rather than >= 0, so a name starting with a backslash keeps it:
			// "\bob" becomes "\BOB" and m_domain is left unset, whereas "dom\bob" gives "BOB" and
			// domain "DOM".
			if ( unformattedName.IndexOf(@"\") > 0)
			{
				name = unformattedName.Substring(unformattedName.IndexOf(@"\") + 1).Trim().ToUpper();
				m_domain = unformattedName.Substring(0, unformattedName.IndexOf(@"\")).Trim().ToUpper();
			}
			else
			{
				name = unformattedName.ToUpper().Trim(); 
			}
			return name; 
		}

		
		private string StrippingOffAccents(string InString)
		{
			BackgroundSearch     backgndSearch = new BackgroundSearch();
			string SearchString = backgndSearch.StrippingOffAccents(InString);
			return SearchString;
		}

		private string []PropertiesToLoad()
		{
			// The list has no spaces after the commas, so Split yields the twelve attribute names
			// exactly as written.
			string streProperteis	= "adsPath,uid,userPrincipalName,useraccountcontrol,ntuserdomainid,memberOf,ou,lockouttime,pwdlastset,accountexpires,SAMAccountName,objectclass";
			string []properties		= streProperteis.Split(new char[]{','});
			return properties;
		}

		private DataSet dsExecuteQuery(string storeProcedure, SqlParameter[] arParms)
		{
			DataSet ds = new DataSet();

			// The using block disposes the database object once the query returns, while the
			// DataSet it produced is still returned to the caller.
			using(database objDB = new database())
			{
				ds = objDB.ExecuteQuery(storeProcedure,arParms);
			}
			return ds;
		}

		
		private	void sharedPrinters()
		{
			UInt32		dwNeeded=0,dwReturned=0;
			
				
			// The first call passes an empty buffer only to learn the required byte count in
			// dwNeeded; the second call fills a buffer of that size.
			bool bSuccess = EnumPrinterDrivers(null, null, 2, IntPtr.Zero, 0, ref dwNeeded, ref dwReturned);
			IntPtr  ptrDrivers = Marshal.AllocHGlobal((Int32)dwNeeded);
			bSuccess = EnumPrinterDrivers(null, null, 2, ptrDrivers, dwNeeded, ref dwNeeded, ref dwReturned);
			if (bSuccess)
			{
				PrinterSearchAll.DRIVER_INFO_2[]  drivInfo  = new PrinterSearchAll.DRIVER_INFO_2[dwReturned];
				// The buffer begins with dwReturned fixed-size records, so each one is read by
				// stepping the address by the struct size; the strings they point to live further
				// into the same buffer, so every record must be marshaled before FreeHGlobal.
				Int64 i = ptrDrivers.ToInt64();
				for(int d = 0; d < dwReturned;d++)
				{
					drivInfo[d] = (PrinterSearchAll.DRIVER_INFO_2)Marshal.PtrToStructure(new IntPtr(i), typeof(PrinterSearchAll.DRIVER_INFO_2));
					i += Marshal.SizeOf(typeof(PrinterSearchAll.DRIVER_INFO_2));
				}
			}
			Marshal.FreeHGlobal(ptrDrivers);
			
			// dwNeeded and dwReturned are reused here; this size query overwrites the values left
			// by the driver enumeration.
			bSuccess = EnumPrinters(PrinterEnumFlags.PRINTER_ENUM_NETWORK, null, 1, IntPtr.Zero, 0, ref dwNeeded, ref dwReturned);
			IntPtr  ptr = Marshal.AllocHGlobal((Int32)dwNeeded);
			// Level 1 must match the PRINTER_INFO_1 layout used to read the records below.
			bSuccess = EnumPrinters(PrinterEnumFlags.PRINTER_ENUM_NETWORK, null, 1, ptr, dwNeeded, ref dwNeeded, ref dwReturned);
			if (bSuccess)
			{
				PrinterSearchAll.PRINTER_INFO_1[]  prnInfo  = new PrinterSearchAll.PRINTER_INFO_1[dwReturned];
				Int64 i = ptr.ToInt64();
				for(int j = 0; j < dwReturned;j++)
				{
					prnInfo[j] = (PrinterSearchAll.PRINTER_INFO_1) Marshal.PtrToStructure(new IntPtr(i), typeof(PrinterSearchAll.PRINTER_INFO_1));
					i += Marshal.SizeOf(typeof(PrinterSearchAll.PRINTER_INFO_1));
				}
			}
			Marshal.FreeHGlobal(ptr);
		}
			

		private void localPrinters()
		{
			int i=0;
			for (i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
			{
				string str = PrinterSettings.InstalledPrinters[i];
			}

			// The scope is connected before the Win32_Printer query so that a connection failure
			// is raised here rather than during enumeration.
			ManagementScope Scope = new ManagementScope(@"\root\cimv2");
			
			Scope.Connect();
			ManagementObjectSearcher Searcher = new ManagementObjectSearcher("Select * from Win32_Printer");
			
			foreach (ManagementObject printer in Searcher.Get()) 
			{
				if( printer["WorkOffline"].ToString().Equals("true"))
				{
					string strPrinter = printer["Name"].ToString();
				}	
			}
		}

		private static string EscapeLdapFilterValue(string value)
		{
			// The backslash is replaced first so that the escapes added for the other characters
			// are not escaped again; for example "a(b" becomes "a\28b".
			return value.Replace(@"\", @"\5c").Replace("*", @"\2a").Replace("(", @"\28").Replace(")", @"\29").Replace("\0", @"\00");
		}
			
		private SearchResult ldapPrinterSearch()
		{
			string filter = "";

			SearchResult srPrinter = null;
			SearchResultCollection srcUserCollection = null;
			ActiveDirectoryStandIn.Forest currentForest = ActiveDirectoryStandIn.Forest.GetCurrentForest();
			ActiveDirectoryStandIn.GlobalCatalog gc = currentForest.FindGlobalCatalog();
			DirectoryEntry domainRootEntry = gc.GetDirectoryEntry();
			DirectorySearcher ds = gc.GetDirectorySearcher();

			if(m_userName.IndexOf("@") < 0)
			{
				DOMAIN_CONTROLLER_INFO dci = GetDomainInfo(m_domain);
				ds.Dispose();
				domainRootEntry.Dispose();
				domainRootEntry			= new DirectoryEntry("LDAP://DC=" + dci.DomainName.ToString().Replace(".", ",DC="));
				ds						= new DirectorySearcher(domainRootEntry);
			}
			
			// With a non-blank location the filter matches print queues on that port only; a blank
			// or whitespace location matches every print queue.
			filter						= m_printerLocation.Trim().Length > 0 ?"(&(objectCategory=printQueue)(portname="+EscapeLdapFilterValue(m_printerLocation.Trim())+"))":"(objectCategory=printQueue)";
			domainRootEntry.AuthenticationType = AuthenticationTypes.ReadonlyServer;
			ds.SizeLimit					=	System.Convert.ToInt32(m_LDAPConfiguration[4]);
			ds.PageSize						=	System.Convert.ToInt32(m_LDAPConfiguration[4]);
			ds.ServerTimeLimit				=	new TimeSpan(0,0,System.Convert.ToInt32(m_LDAPConfiguration[5]));
			ds.Filter						=	filter;
			ds.CacheResults					=	false;
			// Only the codes "0" to "3" are mapped; any other value leaves the searcher's default
			// referral setting in place.
			switch(m_LDAPConfiguration[1])
			{
				case "0":
				{
					ds.ReferralChasing	= ReferralChasingOption.None;
					break;
				}
				case "1":
				{
					ds.ReferralChasing	= ReferralChasingOption.External;
					break;
				}
				case "2":
				{
					ds.ReferralChasing	= ReferralChasingOption.Subordinate;
					break;
				}
				case "3":
				{
					ds.ReferralChasing	= ReferralChasingOption.All;
					break;
				}
			}
				ds.SearchScope					=	SearchScope.Subtree;
			
			try
			{
				// Only the first result is kept, so with several matching queues the one returned
				// depends on the server's result order.
				srcUserCollection = ds.FindAll();
				
				if(srcUserCollection.Count > 0 )
				{
					srPrinter				= srcUserCollection[0];
				}
			}
			catch(Exception ldapError)
			{
				// Any directory error is rewrapped with only its message, which loses the original
				// exception type.
				throw(new EDAE_Exception(ldapError.Message));
			}	
			finally
			{
				ds.Dispose();
				domainRootEntry.Dispose();
				gc.Dispose();
				currentForest.Dispose();
			}

			srcUserCollection.Dispose();
			srcUserCollection = null;
			sharedPrinters();

			return srPrinter;
			
		}
		

		
		/// <summary>
		/// Returns true when at least one print queue matched the filter.
		/// </summary>
		private bool SearchPrinter()
		{
			SearchResult  srPrinter = null;
			 srPrinter = ldapPrinterSearch();
			if(srPrinter == null)
			{
				return false;
			}

			return true;
		}
		
		#region IDisposable Members

		/// <summary>
		/// The class holds only strings and an array, so there is nothing to release here.
		/// </summary>
		public void Dispose()
		{
		}

		#endregion
	}

	
}
