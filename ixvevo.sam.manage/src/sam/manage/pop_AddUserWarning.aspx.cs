/*
 * On postback, this popup decides whether the users being added from a template user or role can
 * get enough free resources, and it passes the chosen action back to the opening page through a
 * generated script. Page_Load reads the template ID, assignment type and counts from the query
 * string. It loads template and available-resource views into fields, and IsEnoughResource
 * compares them with the number of selected users. CloseScript turns the outcome into a popupClose
 * function that the body's onload runs. MLOHelper maps a stored sentinel monitor-layout ID and
 * description to localized labels, and UserHelper decodes user IDs and joins directory group
 * names.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Globalization;
using System.Resources;

namespace ixvevo.sam.manage
{
    /// <summary>
    /// Summary description for manage_frmpopAddUserWarning.
    /// </summary>
    public class formpopAddUserWarning : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl	Body;
        protected System.Web.UI.HtmlControls.HtmlForm frmpopAddUserWarning;
        protected System.Web.UI.WebControls.Label lblPopupTitle;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnYes;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnNo;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnCancel;
        /// <summary>
        /// Hidden field whose value holds the clicked button; Page_Load takes the override flag
        /// from it on postback.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtButtonClick;

        /// <summary>
        /// Decoded template user or role ID from the query string; it stays empty when TemplateID
        /// is absent.
        /// </summary>
        string m_TemplateID = "";
        /// <summary>
        /// Override flag that is passed on to the opener's URL; on a template postback it is
        /// replaced by the value parsed from txtButtonClick.
        /// </summary>
        string m_Override = "1";
        /// <summary>
        /// Set only by IsEnoughResource: either the number of resource entries of the template
        /// user, or 1 when no template user view was loaded.
        /// </summary>
        int m_intEachNeeded = 0;  // For user = 2, for role = 1
        /// <summary>
        /// Both views must be filled by SearchTemplateUser and SearchAvailableResource before
        /// IsEnoughResource reads them; m_dvTemplateResource must not be null there.
        /// </summary>
        System.Data.DataView m_dvTemplate;
        System.Data.DataView m_dvTemplateResource;

        /// <summary>
        /// Builds the three parameters of a role query, with an empty role and description and the
        /// given status.
        /// </summary>
        private SqlParameter[] roleParams(int intStatus)
        {
            SqlParameter[] arParm1 = new SqlParameter[3];
            arParm1[0] = new SqlParameter("@p_chrRole",System.Data.SqlDbType.NVarChar);
            arParm1[0].Value = "";

            arParm1[1] = new SqlParameter("@p_chrDescription",System.Data.SqlDbType.NVarChar);
            arParm1[1].Value = "";

            arParm1[2] = new SqlParameter("@p_intStatus",System.Data.SqlDbType.Int);
            arParm1[2].Value = intStatus;

            return arParm1;
        }

        /// <summary>
        /// Runs a stored procedure through the database class and returns its DataSet; an
        /// EDAE_Exception is rethrown to the caller, and other exceptions propagate without being
        /// caught.
        /// </summary>
        private DataSet dsExecuteQuery(string storeProcedure,SqlParameter[] arParms)
        {
            DataSet objDataSet = new DataSet();
            database objdatabase = new database();
            try
            {
                objDataSet = objdatabase.ExecuteQuery(storeProcedure, arParms);
            }
            catch(EDAE_Exception edaeEx)
            {
                throw(edaeEx);
            }
            return(objDataSet);

        }

        /// <summary>
        /// Builds a view with one string column per non-empty column name and one row per non-empty
        /// source item other than "Administrator". Example: items {"u1","","Administrator"} with
        /// columns {"Value","Text"} give a single row, Value "u1", whose Text comes from dvAvl or
        /// else is "u1".
        /// </summary>
        private DataView StringArrayToDataView(string[] arrSource, string[] arrColumns, DataView dvAvl)
        {
            DataTable objDataTable = new DataTable();

            // Generate columns
            for (int iCol = 0; iCol < arrColumns.Length; iCol++)
            {
                // Empty column names are skipped here, and they are skipped again when rows are
                // filled, so the two loops stay in step.
                if(arrColumns[iCol].ToString() != "")
                {
                    objDataTable.Columns.Add(new DataColumn(arrColumns[iCol].ToString(), typeof(string)));
                }
            }
            
            DataView dv = new DataView(objDataTable);

            for(int iItem = 0; iItem < arrSource.Length; iItem++)
            {
                if(arrSource[iItem].ToString() != "" && arrSource[iItem].ToString() != "Administrator")
                {
                    string strText = "";
					if(dvAvl != null)
					{
						// Looks up the display text whose Value matches the item; the filter stays
						// set on the caller's view after this method returns.
						dvAvl.RowFilter = "Value='" + arrSource[iItem].ToString() + "'";
						strText = dvAvl[0]["Text"].ToString();
					}

                    DataRowView dr = dv.AddNew();

                    for (int iCol = 0; iCol < arrColumns.Length; iCol++)
                    {
                        if(arrColumns[iCol].ToString() != "")
                        {
                            // Only the "Text" column takes the looked-up text, and only when one
                            // was found; every other column receives the raw item.
                            if(arrColumns[iCol].ToString()=="Text" && strText.Length > 0)
                            {
                                dr[arrColumns[iCol].ToString()] = strText;
                            }
                            else
                            {
                                dr[arrColumns[iCol].ToString()] = arrSource[iItem].ToString();
                            }
                        }
                    }

                    dr.EndEdit();

                }

            }

            return dv;
        }

        /// <summary>
        /// Returns false as soon as any resource row of m_TemplateID has PrimaryRole '0', otherwise
        /// true; m_TemplateID must be set first.
        /// </summary>
        private bool StaticPrimaryRole()
        {
            SqlParameter[] arParm1 = new SqlParameter[1];

            arParm1[0] = new SqlParameter("@p_chrUserID",System.Data.SqlDbType.NVarChar);
            arParm1[0].Value = m_TemplateID;
            DataView dvUsersDetails = dsExecuteQuery("usp_sam_searchDedicatedResources", arParm1).Tables[0].DefaultView;
            // get only dynamic resources
			dvUsersDetails.RowFilter = "PrimaryRole='0'";
			
			if(dvUsersDetails.Count != 0)
			{
				// user has static resource(s)
				return false;
			}
			
			return true;
        }

        /// <summary>
        /// Sets the title and button captions from the localized resources; the template prompt and
        /// the No button appear only when TemplateID is in the query string.
        /// </summary>
        private void Culture_Load()
        {
            Response.ContentType = "text/html";

            // set title
            lblTitle.Text = (Request.QueryString["TemplateID"] != null ? localizations.ResourceManager.GetString("users_AddWarning") : localizations.ResourceManager.GetString("jvscript_Msg80"));

            btnNo.Visible = (Request.QueryString["TemplateID"] != null);

            // Translate buttons
            btnYes.Value = localizations.ResourceManager.GetString("sys_Yes");
            btnNo.Value = localizations.ResourceManager.GetString("sys_No");
            btnCancel.Value = localizations.ResourceManager.GetString("sys_Cancel");

        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // These headers stop the browser from caching the popup, so every opening runs the
            // check again against current data.
            Response.Expires = 0;
            Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
            Response.AddHeader("pragma","no-cache");
            Response.AddHeader("cache-control","private");
            Response.CacheControl = "no-cache";
            
            // Get TemplateID from Query
            if (Request.QueryString["TemplateID"] != null)
            {
                // The query string has decoded the ID once; a template user's ID comes escaped
                // twice, so it goes through UserHelper, which URL-decodes it the second time. A
                // role name comes encoded once and is used as it stands.
                m_TemplateID = Request.QueryString["TemplateID"].ToString();
                //Check for German Umlaute and other special chars that are not part of URL Encoding
                if (Request.QueryString["AssignedType"] == "2")
                    m_TemplateID = UserHelper.ConvertUserIdForDatabaseAccess(m_TemplateID);

            }

            // Without a logged-in session user, the popup closes at once and returns "Refresh" to
            // the opener, and no further checks run.
            if (Session["TelriniaUsername"] == null)
            {
                ClientScript.RegisterClientScriptBlock(
                            this.GetType(),
                            "closeScript",
                            CloseScript("Refresh",""));

                // The registered script only defines popupClose; this onload attribute is what
                // calls it after the page has loaded.
                Body.Attributes["onload"] = "popupClose();";
                return;
            }

            Culture_Load();
            
            // The first request only renders the question; the decision is made when the form
            // posts back with the clicked button.
            if (IsPostBack)
            {

                string strParams = "";
                int iCanSave = 0;
                if (Request.QueryString["TemplateID"] != null)
                {

                    int iAssignedType = Convert.ToInt32(Request.QueryString["AssignedType"]);
                    // Takes the single character after the first "|" when the bar is past index 0,
                    // otherwise the whole value. Example: "Yes|2" gives "2", while "1" stays "1".
                    m_Override = (txtButtonClick.Value.IndexOf("|") > 0 ? txtButtonClick.Value.Substring(txtButtonClick.Value.IndexOf("|") + 1, 1) : txtButtonClick.Value);

                    switch (iAssignedType)
                    {

                        // No script is registered in this case, so the popup stays open.
                        case 3:
                            // No resources field changed
                            break;

                        // Saves straight away and sends the override flag to the manage-users
                        // page.
                        case 1:
                            // Individual Resources - No check required
                            strParams = "/manage/manageusers.aspx?nMode=3";
                            strParams += "&Override="+m_Override;
                            ClientScript.RegisterClientScriptBlock(
                                this.GetType(),
                                "closeScript",
                                CloseScript("Save", strParams));

                            Body.Attributes["onload"] = "popupClose();";
                            break;

                        // Loads the template user's details as well, so IsEnoughResource counts
                        // its resource entries per user.
                        case 2:
                            // Role Assign
                            SearchTemplateUser(m_TemplateID);
                            SearchAvailableResource(1, m_TemplateID);

                            iCanSave = IsEnoughResource(Convert.ToInt32(Request.QueryString["SelectedCount"]));

                            // A positive shortfall reopens this popup with the not-enough-resource
                            // action; zero or less saves.
                            if(iCanSave > 0)
                            {
								// show "not enough resource message"
								strParams = "/manage/pop_AddUserWarning.aspx?Override="+m_Override;
								strParams += "&AssignedType=" + Request.QueryString["AssignedType"].ToString();
								ClientScript.RegisterClientScriptBlock(
									this.GetType(),
									"closeScript",
									CloseScript("NotEnoughResource",strParams));
                            }
                            else
                            {
                                strParams = "/manage/manageusers.aspx?nMode=3";
                                strParams += "&Override="+m_Override;
                                ClientScript.RegisterClientScriptBlock(
                                    this.GetType(),
                                    "closeScript",
                                    CloseScript("Save", strParams));
                            }

                            Body.Attributes["onload"] = "popupClose();";
                            break;

                        // m_dvTemplate is not loaded on this path, so IsEnoughResource counts one
                        // resource per selected user.
                        case 4:
                            // No View to edit roles
                            SearchAvailableResource(0, m_TemplateID);

                            iCanSave = IsEnoughResource(Convert.ToInt32(Request.QueryString["SelectedCount"]));

                            if(iCanSave > 0)
                            {
								// show "not enough resource message"
								strParams = "/manage/pop_AddUserWarning.aspx?Override="+m_Override;
								strParams += "&AssignedType=" + Request.QueryString["AssignedType"].ToString();
								ClientScript.RegisterClientScriptBlock(
									this.GetType(),
									"closeScript",
									CloseScript("NotEnoughResource",strParams));
                            }
                            else
                            {
                                strParams = "/manage/manageusers.aspx?nMode=3";
                                strParams += "&Override="+m_Override;
                                ClientScript.RegisterClientScriptBlock(
                                    this.GetType(),
                                    "closeScript",
                                    CloseScript("Save", strParams));
                            }

                            Body.Attributes["onload"] = "popupClose();";
                            break;

                        default:
                            break;

                    }
                }
                else
                {
                    // Displaying in show resource (template) mode
                    string strShowTemplateParams = "/manage/manageusers.aspx?nMode=3&Override=" + Request.QueryString["Override"].ToString();
                    // Outside template mode the Override value is taken directly from the query
                    // string and passed back with Save.
                    ClientScript.RegisterClientScriptBlock(
                        this.GetType(),
                        "closeScript",
                        CloseScript("Save", strShowTemplateParams));

                    Body.Attributes["onload"] = "popupClose();";
                }

            }
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    

        }

        #endregion

        private void SearchTemplateUser(string sUserID)
        {
            SqlParameter[] arParm1 = new SqlParameter[3];
            arParm1[0] = new SqlParameter("@p_chrUserID", System.Data.SqlDbType.NVarChar);
            arParm1[0].Value = sUserID;
            
            arParm1[1] = new SqlParameter("@p_chrTypes", System.Data.SqlDbType.VarChar);
            arParm1[1].Value = "0";
            
            // Send Language uniq ID
            arParm1[2] = new SqlParameter("@p_intLang",System.Data.SqlDbType.Int);
            // The session culture's LCID selects the language of the returned text and assumes
            // that culInfo is already in the session.
            arParm1[2].Value = ((CultureInfo)this.Session["culInfo"]).LCID;

            m_dvTemplate = dsExecuteQuery("usp_Telrinia_SearchUsers", arParm1).Tables[0].DefaultView;

        }
        
        /// <summary>
        /// A value of 1 in intIsUser queries the resources by user ID; any other value queries them
        /// by role name.
        /// </summary>
        private void SearchAvailableResource(int intIsUser, string sID)
        {
            SqlParameter[] arParm1 = new SqlParameter[3];
            arParm1[0] = new SqlParameter("@p_chrStates", System.Data.SqlDbType.NVarChar);
            // Resources in these four states count as available for the template.
            arParm1[0].Value = "Available,In-Use,Disconnected,Offline,";

            arParm1[1] = new SqlParameter("@p_intLang", System.Data.SqlDbType.Int);
            arParm1[1].Value = ((CultureInfo)this.Session["culInfo"]).LCID;

            if(intIsUser == 1)
            {
                arParm1[2] = new SqlParameter("@p_chrUserID", System.Data.SqlDbType.NVarChar);
                arParm1[2].Value = sID;
            }
            else
            {
                arParm1[2] = new SqlParameter("@p_chrRole", System.Data.SqlDbType.NVarChar);
                arParm1[2].Value = sID;
            }
            
            m_dvTemplateResource = dsExecuteQuery("usp_SAM_SearchTemplateResource", arParm1).Tables[0].DefaultView;

        }

        /// <summary>
        /// Returns the number of resources missing: selected users times resources needed per user,
        /// minus available resources. Example: Resources "A&lt;br&gt;B&lt;br&gt;C" gives 3 per
        /// user, and 4 users need 12; with 10 available the result is 2, and with override 2 and
        /// SelectedUsedCount 3 it becomes -1, so the save goes ahead.
        /// </summary>
        private int IsEnoughResource(int iSelectedCount)
        {
            int iShortCount = 0;
            int iAvailableCount = m_dvTemplateResource.Count;

            // Only the first template row is read; its Resources text holds one entry per
            // "<br>"-separated part.
            if (m_dvTemplate != null && m_dvTemplate.Table.Rows.Count > 0)
            {
                string sResource = m_dvTemplate.Table.Rows[0]["Resources"].ToString();

                // An empty Resources string still splits into one element, so at least one
                // resource per user is counted.
                string[] sResources = sResource.Split(new string[] { "<br>" }, StringSplitOptions.None);

                m_intEachNeeded = sResources.Length;

            }
            else
            {
                m_intEachNeeded = 1;
            }

            // The count comes from the SelectedCount query value, which Page_Load also passes in
            // as iSelectedCount.
            iShortCount = Convert.ToInt32(Request.QueryString["SelectedCount"]) * m_intEachNeeded;
            iShortCount -= iAvailableCount;

			// replace override flag selected users count wise.
			if(Convert.ToInt32(m_Override) == 2)
			{
                // With override 2, resources already used by the selected users are subtracted
                // from the shortfall.
                iShortCount -= Convert.ToInt32(Request.QueryString["SelectedUsedCount"]);
			}
            return iShortCount;
        }

        /// <summary>
        /// Returns a script block that defines popupClose, which hands the action and URL to the
        /// opener; both values are escaped before they go into string literals.
        /// </summary>
        private string CloseScript(string sCloseWith,string sUrl)
        {
            string strReturnScript="";

            sCloseWith = JsStringEncode(sCloseWith);
            sUrl = JsStringEncode(sUrl);
            
            strReturnScript = "<script language=\"javascript\"> function popupClose(){\n";
            
            // A request value of "ie" selects the modal-dialog path, where the result goes back as
            // window.returnValue holding [action, url].
            if(Request["browser"].ToString() == "ie")
            {
                strReturnScript += "var return_Value = new Array();\nreturn_Value[0] = \"" + sCloseWith + "\";\nreturn_Value[1] = \"" + sUrl + "\";\nwindow.returnValue = return_Value;\nwindow.close();\n";
            }
            else
            {
                // For other browsers, the action is written into the opener's txtButtonClick
                // field, the popup closes, and the opener's popup_RsrsToUsers is called with the
                // URL.
                strReturnScript += "top.opener.document.getElementById(\"txtButtonClick\").value = \"" + sCloseWith + "\";\ntop.window.close();\ntop.opener.popup_RsrsToUsers(\"" + sUrl + "\");\n";
            }

            strReturnScript += "} </script>";

            return strReturnScript;
        }

        /// <summary>
        /// Escapes a string for a double- or single-quoted JavaScript literal inside an HTML script
        /// block; null gives an empty string.
        /// </summary>
        private static string JsStringEncode(string s)
        {
            if (s == null)
            {
                return "";
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
            foreach (char c in s)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\'': sb.Append("\\'"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    default:
                        if (c < 0x20 || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                        {
                            sb.AppendFormat(CultureInfo.InvariantCulture, "\\u{0:x4}", (int)c);
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }
    }

	public class MLOHelper
	{
		public static string TranslateMonitorLayoutIDForDatabase(string mloID)
		{
			string temp = mloID;
			if (mloID == localizations.ResourceManager.GetString("mlo_Unmanaged"))
			{
				temp = "@@@UNMANAGED@@@";
			}
			return temp;
		}

		public static string GetMonitorLayoutIDForDatabase()
		{
			return "@@@UNMANAGED@@@";
		}

		/// <summary>
		/// Values other than the sentinel are returned unchanged, so this is safe to apply to any
		/// ID.
		/// </summary>
		public static string TranslateMonitorLayoutIDForDisplay(string mloID)
		{
			string temp = mloID;
			if (mloID == "@@@UNMANAGED@@@")
			{
				temp = localizations.ResourceManager.GetString("mlo_Unmanaged");
			}
			return temp;
		}

		public static string TranslateMonitorLayoutDescriptionForDisplay(string mloDescription)
		{
			string temp = mloDescription;
			if (mloDescription == "Default identifier")
			{
				temp = localizations.ResourceManager.GetString("mlo_DefaultIdentifier");
			}
			return temp;
		}

		public static string GetMonitorLayoutIDForDisplay()
		{
			return localizations.ResourceManager.GetString("mlo_Unmanaged");
		}

		public static string GetMonitorLayoutDescriptionForDisplay()
		{
			return localizations.ResourceManager.GetString("mlo_DefaultIdentifier");
		}

		/// <summary>
		/// Accepts either form, the stored sentinel or the localized label, so callers need not
		/// know which one they hold.
		/// </summary>
		public static bool IsMonitorLayoutIDUnmanaged(string mloID)
		{
			bool result = false;
			if (mloID == "@@@UNMANAGED@@@")
			{
				result = true;
			}
			else if (mloID == localizations.ResourceManager.GetString("mlo_Unmanaged"))
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Translates the sentinel ID and the default description in place in the view's table; the
		/// filter is used only to test whether any sentinel row exists.
		/// </summary>
		public static void ConvertDatabaseViewToDisplayView(DataView objView)
		{
			// Find my stuff and convert it
			objView.RowFilter = "MonitorLayoutID='" + GetMonitorLayoutIDForDatabase() + "'";
			if (objView.Count > 0)
			{
				// The loop runs over every table row, not only the filtered ones; unmatched IDs
				// pass through unchanged, but any "Default identifier" description is translated
				// wherever it appears.
				for(int nCount = 0; nCount < objView.Table.Rows.Count; nCount++)
				{
					objView.Table.Rows[nCount]["MonitorLayoutID"] = TranslateMonitorLayoutIDForDisplay(objView.Table.Rows[nCount]["MonitorLayoutID"].ToString());
                    
					// Translate Description too
					objView.Table.Rows[nCount]["Description"] = TranslateMonitorLayoutDescriptionForDisplay(objView.Table.Rows[nCount]["Description"].ToString());

				}
			}
    
			// Clears the filter so the caller sees all rows again.
			objView.RowFilter = "";
		}
	}

	public class UserHelper
	{
        /// <summary>
        /// Replaces the listed single-byte percent escapes with their characters before decoding,
        /// because HttpUtility.UrlDecode decodes as UTF-8 by default and would not map such lone
        /// bytes to these characters.
        /// </summary>
        public static string ConvertUserIdForDatabaseAccess(string UserID)
        {
            string strRetUserId = UserID;
            //Check for German Umlaute and other special chars that are not part of URL Encoding
            strRetUserId = strRetUserId.IndexOf("%DF") >= 0 ? strRetUserId.Replace("%DF", "ß") : strRetUserId;
            strRetUserId = strRetUserId.IndexOf("%A7") >= 0 ? strRetUserId.Replace("%A7", "§") : strRetUserId;
            strRetUserId = strRetUserId.IndexOf("%B0") >= 0 ? strRetUserId.Replace("%B0", "°") : strRetUserId;
            strRetUserId = strRetUserId.IndexOf("%B5") >= 0 ? strRetUserId.Replace("%B5", "µ") : strRetUserId;
            strRetUserId = strRetUserId.IndexOf("%A3") >= 0 ? strRetUserId.Replace("%A3", "£") : strRetUserId;
            strRetUserId = strRetUserId.IndexOf("%AB") >= 0 ? strRetUserId.Replace("%AB", "«") : strRetUserId;
            strRetUserId = strRetUserId.IndexOf("%BB") >= 0 ? strRetUserId.Replace("%BB", "»") : strRetUserId;

            strRetUserId = HttpUtility.UrlDecode(strRetUserId);

            return strRetUserId;
        }
        
        /// <summary>
        /// Returns the session user's directory group names, trimmed and joined with ";"; for
        /// example " A" and "B" give "A;B". It returns an empty string when there is no session
        /// user or no groups.
        /// </summary>
        public static string GetSecurityGroupsFromUserId(System.Web.SessionState.HttpSessionState Session)
		{
			string GroupNames = "";
			string TelriniaUserName = Session["TelriniaUsername"] == null ? "" : Session["TelriniaUsername"].ToString();

			if (TelriniaUserName.Length > 0)
			{
				ixvevo.sam.directory.ldapRoles ldapRoles = new ixvevo.sam.directory.ldapRoles(TelriniaUserName);

				// Looping through all the groups which the user has been assigned to and
				// adding the group names into the string variable GroupNames.
				if (ldapRoles.Groups != null)
				{
					for (int i = 0; i < ldapRoles.Groups.Count; i++)
					{
						String strGroup = ldapRoles.Groups[i].ToString().Trim();
						if (GroupNames.Length > 0)
						{
							GroupNames += ";";
						}
						GroupNames += strGroup;
					}	
				}
			}
			
			return GroupNames;
		}
	}
}
