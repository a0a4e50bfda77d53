// Stand-in for the ActiveDs COM interop (IADsNameTranslate, NameTranslateClass) that translates
// account names on Windows: it answers by searching the directory stand-in's global catalog
// (ActiveDirectory.cs). Only the global-catalog init and the NT4 (DOMAIN\account), user principal and
// distinguished name forms are known; an unknown name throws COMException as the real one does.
using System;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using ActiveDirectoryStandIn;

namespace ActiveDs
{
	public interface IADsNameTranslate
	{
		void Init(int lnSetType, string bstrADsPath);
		void Set(int lnSetType, string bstrADsPath);
		string Get(int lnFormatType);
	}

	public class NameTranslateClass : IADsNameTranslate
	{
		private const int ADS_NAME_TYPE_1779 = 1, ADS_NAME_TYPE_NT4 = 3, ADS_NAME_TYPE_USER_PRINCIPAL_NAME = 9;
		private SearchResult m_found;

		public void Init(int lnSetType, string bstrADsPath) { }

		public void Set(int lnSetType, string bstrADsPath)
		{
			string filter;
			if (lnSetType == ADS_NAME_TYPE_NT4)
				filter = "(sAMAccountName=" + Escape(bstrADsPath.Substring(bstrADsPath.IndexOf('\\') + 1)) + ")";
			else if (lnSetType == ADS_NAME_TYPE_USER_PRINCIPAL_NAME)
				filter = "(userPrincipalName=" + Escape(bstrADsPath) + ")";
			else if (lnSetType == ADS_NAME_TYPE_1779)
				filter = "(distinguishedName=" + Escape(bstrADsPath) + ")";
			else
				throw new COMException("Name type not supported", unchecked((int)0x80070057));
			using (Forest forest = Forest.GetCurrentForest())
			using (DirectorySearcher searcher = forest.FindGlobalCatalog().GetDirectorySearcher())
			{
				searcher.Filter = filter;
				m_found = searcher.FindOne();
			}
			if (m_found == null)
				throw new COMException("Name translation: could not find the name", unchecked((int)0x80072116));
		}

		public string Get(int lnFormatType)
		{
			string attribute = lnFormatType == ADS_NAME_TYPE_USER_PRINCIPAL_NAME ? "userPrincipalName"
				: lnFormatType == ADS_NAME_TYPE_1779 ? "distinguishedName" : null;
			if (attribute == null || !m_found.Properties.Contains(attribute))
				throw new COMException("Name translation: the name cannot be put in that form", unchecked((int)0x80072116));
			return m_found.Properties[attribute][0].ToString();
		}

		private static string Escape(string value)
		{
			return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29");
		}
	}
}
