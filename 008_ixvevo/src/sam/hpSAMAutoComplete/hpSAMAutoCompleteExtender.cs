using System;
using System.Web.UI;

namespace hpSAMAutoComplete
{
	/// <summary>
	/// Completion list for the users page's search box: as the administrator types into TargetControlID, it asks
	/// the web service method ServiceMethod at ServicePath (the API service's GetDirectoryCompletion) for names
	/// that start with the text, and lists them in the select "&lt;ID&gt;_completionListElem", from which the page's
	/// script takes the chosen names.
	/// </summary>
	public class hpSAMAutoCompleteExtender : Control
	{
		public string TargetControlID { get { return (string)ViewState["TargetControlID"]; } set { ViewState["TargetControlID"] = value; } }
		public string ServicePath { get { return (string)ViewState["ServicePath"]; } set { ViewState["ServicePath"] = value; } }
		public string ServiceMethod { get { return (string)ViewState["ServiceMethod"]; } set { ViewState["ServiceMethod"] = value; } }
		public int MinimumPrefixLength { get { return ViewState["MinimumPrefixLength"] == null ? 1 : (int)ViewState["MinimumPrefixLength"]; } set { ViewState["MinimumPrefixLength"] = value; } }
		public int CompletionSetCount { get { return ViewState["CompletionSetCount"] == null ? 20 : (int)ViewState["CompletionSetCount"]; } set { ViewState["CompletionSetCount"] = value; } }
	}
}
