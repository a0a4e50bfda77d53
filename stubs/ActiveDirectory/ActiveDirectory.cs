// Stand-in for System.DirectoryServices.ActiveDirectory, which Mono leaves unimplemented (its members
// throw NotImplementedException): the same type names with only the members the product calls. The
// forest has one domain, found the way Windows finds it, with DsGetDcName (netapi32, whose stand-in in
// stubs/win32 names the directory stand-in of stubs/directory); names and functional levels are read
// from that domain controller's rootDSE. A domain controller's and a global catalog's Name is the
// address DsGetDcName gives, so that paths built from it reach the server.
using System;
using System.Collections;
using System.DirectoryServices;
using System.Runtime.InteropServices;

namespace ActiveDirectoryStandIn
{
	public enum ForestMode
	{
		Unknown = -1, Windows2000Forest = 0, Windows2003InterimForest = 1, Windows2003Forest = 2, Windows2008Forest = 3,
		Windows2008R2Forest = 4, Windows8Forest = 5, Windows2012R2Forest = 6, Windows2016Forest = 7
	}

	public enum DomainMode
	{
		Unknown = -1, Windows2000MixedDomain = 0, Windows2000NativeDomain = 1, Windows2003InterimDomain = 2, Windows2003Domain = 3,
		Windows2008Domain = 4, Windows2008R2Domain = 5, Windows8Domain = 6, Windows2012R2Domain = 7, Windows2016Domain = 8
	}

	// The domain controller of the current domain, located once per call by DsGetDcName, and its rootDSE.
	internal sealed class Locator
	{
		[StructLayout(LayoutKind.Sequential)]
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

		[DllImport("netapi32.dll", CharSet = CharSet.Auto)]
		private static extern int DsGetDcName(string computerName, string domainName, IntPtr domainGuid, string siteName, int flags, out IntPtr info);

		[DllImport("netapi32.dll")]
		private static extern int NetApiBufferFree(IntPtr buffer);

		private const int DS_DIRECTORY_SERVICE_REQUIRED = 0x10, DS_RETURN_DNS_NAME = 0x40000000;

		internal readonly string Server, DomainName, ForestName, NamingContext;
		internal readonly int DomainLevel, ForestLevel;

		internal Locator()
		{
			IntPtr pInfo;
			int error = DsGetDcName(null, null, IntPtr.Zero, null, DS_DIRECTORY_SERVICE_REQUIRED | DS_RETURN_DNS_NAME, out pInfo);
			if (error != 0)
				throw new ActiveDirectoryObjectNotFoundException(new System.ComponentModel.Win32Exception(error).Message);
			DOMAIN_CONTROLLER_INFO info = (DOMAIN_CONTROLLER_INFO)Marshal.PtrToStructure(pInfo, typeof(DOMAIN_CONTROLLER_INFO));
			NetApiBufferFree(pInfo);
			Server = info.DomainControllerAddress.TrimStart('\\');
			DomainName = info.DomainName;
			ForestName = info.DnsForestName;
			// The rootDSE: the server's entry with the empty name (Mono binds "LDAP://server/rootDSE" as a DN).
			using (DirectorySearcher rootDse = new DirectorySearcher(new DirectoryEntry("LDAP://" + Server), "(objectClass=*)",
				new string[] { "defaultNamingContext", "domainFunctionality", "forestFunctionality" }, SearchScope.Base))
			{
				SearchResult result = rootDse.FindOne();
				NamingContext = (string)result.Properties["defaultNamingContext"][0];
				DomainLevel = Convert.ToInt32(result.Properties["domainFunctionality"][0]);
				ForestLevel = Convert.ToInt32(result.Properties["forestFunctionality"][0]);
			}
		}
	}

	public class ActiveDirectoryObjectNotFoundException : Exception
	{
		public ActiveDirectoryObjectNotFoundException(string message) : base(message) { }
	}

	public class Forest : IDisposable
	{
		private readonly Locator m_locator;

		private Forest(Locator locator) { m_locator = locator; }

		public static Forest GetCurrentForest() { return new Forest(new Locator()); }

		public string Name { get { return m_locator.ForestName; } }

		public ForestMode ForestMode { get { return (ForestMode)m_locator.ForestLevel; } }

		public DomainCollection Domains { get { return new DomainCollection(new Domain(m_locator)); } }

		public GlobalCatalogCollection GlobalCatalogs { get { return new GlobalCatalogCollection(FindGlobalCatalog()); } }

		public GlobalCatalog FindGlobalCatalog() { return new GlobalCatalog(m_locator); }

		public override string ToString() { return Name; }

		public void Dispose() { }
	}

	public class Domain : IDisposable
	{
		private readonly Locator m_locator;

		internal Domain(Locator locator) { m_locator = locator; }

		public static Domain GetCurrentDomain() { return new Domain(new Locator()); }

		public static Domain GetComputerDomain() { return new Domain(new Locator()); }

		public string Name { get { return m_locator.DomainName; } }

		public Forest Forest { get { return Forest.GetCurrentForest(); } }

		public DomainMode DomainMode
		{
			// domainFunctionality 0 is Windows 2000; from 1 (2003 interim) on, the modes follow one
			// step behind because of the mixed 2000 mode.
			get { return m_locator.DomainLevel == 0 ? DomainMode.Windows2000NativeDomain : (DomainMode)(m_locator.DomainLevel + 1); }
		}

		// The only domain of its forest: no parent, no children.
		public Domain Parent { get { return null; } }

		public DomainCollection Children { get { return new DomainCollection(); } }

		public DirectoryEntry GetDirectoryEntry() { return new DirectoryEntry("LDAP://" + m_locator.Server + "/" + m_locator.NamingContext); }

		public DomainController FindDomainController() { return new DomainController(m_locator); }

		public DomainControllerCollection FindAllDomainControllers() { return new DomainControllerCollection(FindDomainController()); }

		public override string ToString() { return Name; }

		public void Dispose() { }
	}

	public class DomainController : IDisposable
	{
		internal readonly Locator m_locator;

		internal DomainController(Locator locator) { m_locator = locator; }

		public string Name { get { return m_locator.Server; } }

		public Domain Domain { get { return new Domain(m_locator); } }

		public Forest Forest { get { return Forest.GetCurrentForest(); } }

		public virtual DirectorySearcher GetDirectorySearcher() { return new DirectorySearcher(new Domain(m_locator).GetDirectoryEntry()); }

		public override string ToString() { return Name; }

		public void Dispose() { }
	}

	// A global catalog answers on port 3268 for the whole forest (what GC:// binds to on Windows).
	public class GlobalCatalog : DomainController
	{
		internal GlobalCatalog(Locator locator) : base(locator) { }

		public DirectoryEntry GetDirectoryEntry() { return new DirectoryEntry("LDAP://" + Name + ":3268"); }

		public override DirectorySearcher GetDirectorySearcher() { return new DirectorySearcher(GetDirectoryEntry()); }
	}

	public class DomainCollection : ReadOnlyCollectionBase
	{
		internal DomainCollection(params Domain[] domains) { InnerList.AddRange(domains); }
		public Domain this[int index] { get { return (Domain)InnerList[index]; } }
	}

	public class DomainControllerCollection : ReadOnlyCollectionBase
	{
		internal DomainControllerCollection(params DomainController[] controllers) { InnerList.AddRange(controllers); }
		public DomainController this[int index] { get { return (DomainController)InnerList[index]; } }
	}

	public class GlobalCatalogCollection : ReadOnlyCollectionBase
	{
		internal GlobalCatalogCollection(params GlobalCatalog[] catalogs) { InnerList.AddRange(catalogs); }
		public GlobalCatalog this[int index] { get { return (GlobalCatalog)InnerList[index]; } }
	}
}
