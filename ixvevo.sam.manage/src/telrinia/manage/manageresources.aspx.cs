/*
 * Serves a page that searches managed resources, lists them in a DevExpress grid with a select-all
 * check column, and applies an operation to the checked rows. Page_Load loads settings, cookies
 * and roles, adds the link and check columns on first load, and on postbacks has PopulateGrids
 * rebind, through objView, the DataSet that BuildView cached in Session["SAMRs"].
 * ASPxGridRsrs_PreRender copies browser ticks into the Selected column, saves column order, runs
 * the action named in txtButtonClick through ProcessSelectedResources, searches again and writes
 * client script and pager state. Database updates, a remoting sync call and impersonated Windows
 * commands carry out the operations.
 */
namespace ixvevo.telrinia.manage
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DevExpress.Web.ASPxGrid;
	using BoundColumn = DevExpress.Web.ASPxGrid.BoundColumn;
    using ixvevo.sam;
    using ixvevo.sam.manage;
    using ixvevo.sam.templateColumns;
    using System.Web.Security;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using ixvevo.sam.toolbox;
    using TCommand = ixvevo.sam.toolbox.ComputerManagement.TCommand;
    using System.Security.Principal;
    using ixvevo.sam.BAMCookies;

	/// <summary>
	/// Page class. ASP.NET binds the protected control fields below from the markup by their IDs,
	/// and OnInit wires the grid, search and Load handlers further down.
	/// </summary>
	public class formManageResources : System.Web.UI.Page
	{
        /// <summary>
        /// Legend icons for the four state filters; only their tooltips are set in code, by
        /// Culture_Load.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlImage imgAvailable;
        protected System.Web.UI.HtmlControls.HtmlImage imgDiconnected;
        protected System.Web.UI.HtmlControls.HtmlImage imgInUse;
        protected System.Web.UI.HtmlControls.HtmlImage imgOffline;
		protected System.Web.UI.WebControls.Label lblResourceTitle;
		protected System.Web.UI.WebControls.Label lblAddress;
        protected System.Web.UI.WebControls.Label lblStates;
        protected System.Web.UI.WebControls.Label lblAvailable;
        protected System.Web.UI.WebControls.Label lblInUse;
        protected System.Web.UI.WebControls.Label lblDisconnect;
        protected System.Web.UI.WebControls.Label lblOffline;
        protected System.Web.UI.WebControls.Label lblStatus;
        protected System.Web.UI.WebControls.Label lblRole;
        protected System.Web.UI.WebControls.Label lblDescription;
        protected System.Web.UI.WebControls.Label lblTopOperation;
        protected System.Web.UI.WebControls.Label lblOperation;
        protected System.Web.UI.WebControls.Label lblResult;
        protected System.Web.UI.WebControls.Label lblAutoRefresh;
        protected System.Web.UI.WebControls.Label lblResourceError;
        protected System.Web.UI.WebControls.Label lblHelp;
        protected System.Web.UI.WebControls.Label lblCopyright;

        /// <summary>
        /// User controls from the markup: Header exposes the sign-out link, menu the tab strip, LsU
        /// is shown or hidden from the licence session flags, and the two gridPaging controls draw
        /// the pagers above and below the grid.
        /// </summary>
        public mastHead  Header;
        public tabStrip	 menu;
        public LicenseUpdate LsU;
        public gridPaging gridPagingTop;
        public gridPaging gridPaging;
        /// <summary>
        /// View over the first table of the search DataSet. BuildView and PopulateGrids reassign
        /// it, while ProcessSelectedResources and rsrClientValidateScripts change its RowFilter and
        /// set it back to empty when they finish. It is the table's DefaultView, and that table is
        /// cached in the session, so a filter left in place would carry over to later requests.
        /// </summary>
        protected System.Data.DataView objView;
        protected DevExpress.Web.ASPxGrid.ASPxGrid ASPxGridRsrs;
		protected System.Web.UI.WebControls.DropDownList ddlRole;
		protected System.Web.UI.WebControls.Button SrsSearch;
		/// <summary>
		/// Filled from the ResourceID query value and used as the quick-find text; full searches
		/// through resourceParams send an empty ID instead.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtResourceID;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.TextBox txtResourceDesc;
		protected System.Web.UI.WebControls.DropDownList ddlStatus;
        /// <summary>
        /// State filters. resourceParams turns the ticked ones into a comma-terminated list, and
        /// rsrClientValidateScripts exposes each one to the client as a boolean.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chkAvailable;
        protected System.Web.UI.WebControls.CheckBox chkInUse;
        protected System.Web.UI.WebControls.CheckBox chkDisconnect;
        protected System.Web.UI.WebControls.CheckBox chkOffline;
		/// <summary>
		/// Hidden field whose value "1" makes PopulateGrids rebuild the column templates; the
		/// client Page_Load script compares it with the first query-string value.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtMode;
		/// <summary>
		/// Hidden field naming the requested action. Client script sets it before submitting, and
		/// the timer script sets "AutoRefresh". Page_Load and PreRender read it, and PreRender
		/// clears it after running an operation.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtButtonClick;
        /// <summary>
        /// Title, body and timeout of a "Send Message" operation. They are read only in
        /// ForcedOperationProcess, where the timeout must parse as an integer, and PreRender
        /// empties them afterwards.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtMessageTitle;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtMessage;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtTimeout;
        /// <summary>
        /// Operation lists above and below the grid. Culture_Load expects each to hold at least ten
        /// items, and the top copy shows only when the grid's height value is above 350.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlSelect ddlTopOperations;
        protected System.Web.UI.HtmlControls.HtmlSelect ddlOperations;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnTopGo;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnGo;
		/// <summary>
		/// Auto-refresh interval in seconds. Culture_Load fixes its five items to 0 (off), 5, 15,
		/// 30 and 60.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlRefUnitTime;
		protected System.Web.UI.HtmlControls.HtmlInputButton btnAutoRefresh;
        /// <summary>
        /// Releases the logon token in ForcedOperationProcess once impersonation has been undone.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public extern static bool CloseHandle(IntPtr handle);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public extern static bool DuplicateToken(IntPtr ExistingTokenHandle, int SECURITY_IMPERSONATION_LEVEL
            , ref IntPtr DuplicateTokenHandle);

        /// <summary>
        /// SetLastError lets ForcedOperationProcess read the failure code with
        /// Marshal.GetLastWin32Error when this returns false.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool LogonUser(
                    string lpszUsername,
                    string lpszDomain,
                    string lpszPassword,
                    int dwLogonType,
                    int dwLogonProvider,
                    ref IntPtr phToken);
        
        /// <summary>
        /// Kept in ViewState, so it lasts only across postbacks of this page; null until it is set.
        /// </summary>
        public string QuickFindText
        {
            get
            {
                return (string)ViewState["QuickFindText"];
            }
            set
            {
                ViewState["QuickFindText"] = value;
            }
        }
        /// <summary>
        /// Win32 logon provider and logon type codes for LogonUser. ForcedOperationProcess passes
        /// the interactive type with the default provider.
        /// </summary>
        private const int LOGON32_PROVIDER_DEFAULT = 0;
        private const int LOGON32_PROVIDER_WINNT50 = 3;
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_LOGON_NETWORK = 3;
        private const int LOGON32_LOGON_BATCH = 4;
        private const int LOGON32_LOGON_SERVICE = 5;
        private const int LOGON32_LOGON_UNLOCK = 7;
        private const int LOGON32_LOGON_NETWORK_CLEARTEXT = 8;
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;

        /// <summary>
        /// Rows per grid page, held as text. It comes from the nPSize query value or the
        /// gridPageSize cookie and defaults to "25". BuildView and PreRender parse it with
        /// Convert.ToInt32, so it must hold an integer.
        /// </summary>
        private string m_GridPageSize;
        /// <summary>
        /// Settings loaded by ldapConfigurations on every request: the retry count and interval
        /// handed to the sync object, and the port copied into every slot of the sync Port array.
        /// </summary>
        private int m_RetrySync;
        private int m_IntervalSync;
        private int m_CommPort;
        /// <summary>
        /// Controls the REB column. With 0 the column is hidden through a negative VisibleIndex and
        /// Description and InternalHostName are widened. With 1, a saved order of -1 for that
        /// column is moved to index 8.
        /// </summary>
        private int m_REBShow;
        
        private System.Data.SqlClient.SqlParameter[] AdminParams()
        {
            System.Data.SqlClient.SqlParameter[] param = new System.Data.SqlClient.SqlParameter[] {new System.Data.SqlClient.SqlParameter("@p_chrFieldName",System.Data.SqlDbType.NVarChar),
															                                        new System.Data.SqlClient.SqlParameter("@p_chrFieldValue",System.Data.SqlDbType.NVarChar), 
                                                                                                    new System.Data.SqlClient.SqlParameter("@p_chrUpdater",System.Data.SqlDbType.NVarChar), 
                                                                                                    new System.Data.SqlClient.SqlParameter("@p_intLang",System.Data.SqlDbType.Int)};

            return param;
        }

        /// <summary>
        /// Loads the admin configuration rows with empty field-name and field-value filters. It
        /// then narrows one DataView four times by FieldName and parses the first match each time.
        /// A missing name makes myDataView[0] throw, and a non-numeric value makes Convert.ToInt32
        /// throw. Page_Load's handler around this call catches only EDAE_Exception.
        /// </summary>
        private void ldapConfigurations()
        {
            DataSet myDataSet = new DataSet();

            System.Data.SqlClient.SqlParameter[] sqlParams = new System.Data.SqlClient.SqlParameter[] {new System.Data.SqlClient.SqlParameter("@p_chrFieldName",System.Data.SqlDbType.VarChar),
															                                        new System.Data.SqlClient.SqlParameter("@p_chrFieldValue",System.Data.SqlDbType.VarChar)}; 
            // Both filters are empty strings; the wanted rows are then picked out in memory by
            // RowFilter.
            sqlParams[0].Value = "";                                                        
            sqlParams[1].Value = "";
                    
            myDataSet = dsExecuteQuery("usp_Telrinia_SearchAdminConfigs", sqlParams);

			DataView myDataView = myDataSet.Tables[0].DefaultView;

			// Each RowFilter assignment replaces the previous one, so the same view serves all
			// four lookups, and only row 0 of each match is read.
			myDataView.RowFilter = "FieldName='RetrySync'";

			// Trim allows padded values, so " 3 " parses as 3.
			m_RetrySync = Convert.ToInt32(myDataView[0]["FieldValue"].ToString().Trim());

			myDataView.RowFilter = "FieldName='IntervalSync'";

			m_IntervalSync = Convert.ToInt32(myDataView[0]["FieldValue"].ToString().Trim());
				
			myDataView.RowFilter = "FieldName='CommPort'";

			m_CommPort = Convert.ToInt32(myDataView[0]["FieldValue"].ToString().Trim());

            myDataView.RowFilter = "FieldName='ResourceREBShow'";

            m_REBShow = Convert.ToInt32(myDataView[0]["FieldValue"].ToString().Trim());
        }

        private void UpdateField(string fieldName, string fieldValue)
		{      
			System.Data.SqlClient.SqlParameter[] arParms = new System.Data.SqlClient.SqlParameter[] {};

            database thisData = new database();            
            arParms = AdminParams();            
			arParms[0].Value = fieldName;
            arParms[1].Value = fieldValue;
            arParms[2].Value = Session["TelriniaUsername"]==null?"":Session["TelriniaUsername"];     
            arParms[3].Value = ((CultureInfo)Session["culInfo"]).LCID;     

            thisData.ExecuteNonQuery("usp_Telrinia_UpdateAdminConfigs", arParms);
		}

        /// <summary>
        /// Postback path of Page_Load. With txtMode "1" it reattaches the templates of the two
        /// columns Page_Load added last on first load (the link column at Count-2 and the check
        /// column at Count-1), then rebinds the cached results. Otherwise it binds the cached
        /// results once and removes them from the session.
        /// </summary>
        private void PopulateGrids()
        {

            if (((System.Web.UI.HtmlControls.HtmlInputControl)txtMode).Value == "1")
            {
                DevExpress.Web.ASPxGrid.BoundTemplateColumn boundCol = new BoundTemplateColumn();
                // Relies on the link column being second to last, because Page_Load adds it just
                // before the check column.
                boundCol = ASPxGridRsrs.Columns[ASPxGridRsrs.Columns.Count - 2] as BoundTemplateColumn;
                boundCol.ItemTemplate = new ixvevo.sam.templateColumns.lnkTemplate();
                ((lnkTemplate)boundCol.ItemTemplate).Function = true;
                ((lnkTemplate)boundCol.ItemTemplate).FunctionName = "javascript:ViewDetails";
                ((lnkTemplate)boundCol.ItemTemplate).URL = "/manage/pop_Details.aspx";
                ((lnkTemplate)boundCol.ItemTemplate).InnerText = "ResourceImg";
                ((lnkTemplate)boundCol.ItemTemplate).AnchorTitle = "DBFIELD";
                ((lnkTemplate)boundCol.ItemTemplate).Parameters = "ResourceID".Split(',');

                ixvevo.sam.templateColumns.HeaderImage headImage = new ixvevo.sam.templateColumns.HeaderImage();

                // The header text doubles as the select-all state: "uncheck" shows the empty box
                // and any other text the ticked one, matching what HeaderClick and PreRender last
                // stored.
                if (((BoundTemplateColumn)ASPxGridRsrs.Columns[ASPxGridRsrs.Columns.Count - 1]).HeaderText == "uncheck")
                {
                    headImage.ImageID = "uncheck";
                    headImage.ImageUrl = "img/uncheck.gif";
                }
                else
                {
                    headImage.ImageID = "check";
                    headImage.ImageUrl = "img/check.gif";
                }

                ((BoundTemplateColumn)ASPxGridRsrs.Columns[ASPxGridRsrs.Columns.Count - 1]).HeaderTemplate = headImage;
                ((BoundTemplateColumn)ASPxGridRsrs.Columns[ASPxGridRsrs.Columns.Count - 1]).ItemTemplate = new ixvevo.sam.templateColumns.ckbTemplate();

                // Session["SAMPG"] names the page that handled the previous request; the end of
                // Page_Load sets it. Arriving from another page reruns the search with the current
                // filters. The cast then ToString needs a non-null value.
                if (((string)Session["SAMPG"]).ToString() != "Resource")
                {
                    SrsSearch_Click(null, null);
                }

                // Rebinds from the cached DataSet so the ticks kept in its Selected column survive
                // the postback.
                if (Session["SAMRs"] != null)
                {
                    DataSet myData = ((DataSet)Session["SAMRs"]);
                    objView = myData.Tables[0].DefaultView;
                    Resources_BindGrid(objView, true);
                }
            }
            else if (Session["SAMRs"] != null)
            {
                // Without mode "1" the cached results are shown for this request only and then
                // removed, so the next postback finds Session["SAMRs"] empty.
                DataSet myData = ((DataSet)Session["SAMRs"]);
                objView = myData.Tables[0].DefaultView;
                objView.Dispose();
                Resources_BindGrid(objView, true);
                myData.Dispose();
                Session.Contents.Remove("SAMRs");
                Session["SAMRs"] = null;
            }
        }

        /// <summary>
        /// Rebuilds the role filter on every request. It adds an "(All)" entry with an empty value,
        /// then every role except "administrator" in any letter case, then restores the previous
        /// choice. ListControl.SelectedValue throws for a value that is not among the items, so the
        /// earlier choice must still be listed or be empty.
        /// </summary>
        private void PopulateRoles()
        {
            System.Data.SqlClient.SqlParameter[] sqlParams;

            string strRole = ddlRole.SelectedValue.ToString();

            ddlRole.Items.Clear();
            sqlParams = new System.Data.SqlClient.SqlParameter[] {};
            DataSet roles = dsExecuteQuery("usp_Telrinia_SearchRoles", sqlParams);
            // The empty value means no role filter to resourceParams and QFresourceParams.
            ddlRole.Items.Add(new ListItem(" (" + Global.RM.GetString("sys_All") + ")", "")); 
            
            if (roles!=null)
            {
                for (int intCount = 0; intCount < roles.Tables[0].Rows.Count; intCount++)
			    {
				    // The ToLower comparison also excludes "Administrator", "ADMINISTRATOR" and
				    // similar spellings.
				    if (roles.Tables[0].Rows[intCount]["Role"].ToString().ToLower() != "administrator")
					    ddlRole.Items.Add(new ListItem(roles.Tables[0].Rows[intCount]["Role"].ToString(), roles.Tables[0].Rows[intCount]["Role"].ToString()));
			    }
			}
            ddlRole.SelectedValue = strRole;
        }

        private bool CheckQuickFind()
        {

            string textfield = "";
            switch (this.Context.Handler.ToString())
            {
                case "ASP.default_aspx":
                    formMain pathflag1 = (formMain)this.Context.Handler;
                    break;
                case "ASP.manageroles_aspx":
                    formManageRoles pathflag2 = (formManageRoles)this.Context.Handler;
                    break;
                case "ASP.manageusers_aspx":
                    formManageUsers pathflag3 = (formManageUsers)this.Context.Handler;
                    break;
                case "ASP.manageresources_aspx":
                    formManageResources pathflag4 = (formManageResources)this.Context.Handler;
                    break;
                case "ASP.managepolicies_aspx":
                    formManagePolicies pathflag5 = (formManagePolicies)this.Context.Handler;
                    break;
                case "ASP.adconfigs_aspx":
                    formADConfigs pathflag6 = (formADConfigs)this.Context.Handler;
                    break;
                case "ASP.Reports_aspx":
                    formReports pathflagReports = (formReports)this.Context.Handler;
                    break;
                case "ASP.Log_aspx":
                    formLog pathflag7 = (formLog)this.Context.Handler;
                    break;
            }
            if (textfield.Length > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets every visible text from Global.RM on each request, before the controls are used. It
        /// indexes fixed items, so the markup must supply three ddlStatus items, five
        /// ddlRefUnitTime items and ten items in each operations list; otherwise an index exception
        /// is thrown.
        /// </summary>
        private void Culture_Load()
        {
            Response.ContentType = "text/html";
            imgAvailable.Attributes.Add("title", Global.RM.GetString("rsrs_FilterT1"));
            imgInUse.Attributes.Add("title", Global.RM.GetString("rsrs_FilterT2"));
            imgDiconnected.Attributes.Add("title", Global.RM.GetString("rsrs_FilterT3"));
            imgOffline.Attributes.Add("title", Global.RM.GetString("rsrs_FilterT4"));
            lblResourceTitle.Text = Global.RM.GetString("rsrs_Title");
            lblAddress.Text = Global.RM.GetString("sys_Address");
            lblDescription.Text = Global.RM.GetString("sys_HostName") + "/<br>" + Global.RM.GetString("sys_Description");
            lblStatus.Text = Global.RM.GetString("sys_Enabled");
            // The resource text marks its line break with "zzz", which becomes an HTML break here.
            lblRole.Text = Global.RM.GetString("sys_AssignedRole").Replace("zzz", "<br>");
            lblStates.Text = Global.RM.GetString("rsrs_Filter5");
            lblAvailable.Text = Global.RM.GetString("sys_Available");
            lblInUse.Text = Global.RM.GetString("sys_InUse");
            lblDisconnect.Text = Global.RM.GetString("sys_Disconnected");
            lblOffline.Text = Global.RM.GetString("rsrs_Filter8");
            // The three items read both, yes and no. resourceParams sends -1 when the selected
            // value is empty and the parsed integer otherwise.
            ddlStatus.Items[0].Text = " (" + Global.RM.GetString("sys_Both") + ")";
            ddlStatus.Items[1].Text = Global.RM.GetString("sys_Yes");
            ddlStatus.Items[2].Text = Global.RM.GetString("sys_No");
            lblAutoRefresh.Text = Global.RM.GetString("rsrs_AutoRef");
            // Values are seconds. Page_Load multiplies them by 1000 for setInterval, and 0 turns
            // the timer off.
            ddlRefUnitTime.Items[0].Text = Global.RM.GetString("sys_Off");
            ddlRefUnitTime.Items[0].Value = "0";
            ddlRefUnitTime.Items[1].Text = "5";
            ddlRefUnitTime.Items[1].Value = "5";
            ddlRefUnitTime.Items[2].Text = "15";
            ddlRefUnitTime.Items[2].Value = "15";
            ddlRefUnitTime.Items[3].Text = "30";
            ddlRefUnitTime.Items[3].Value = "30";
            ddlRefUnitTime.Items[4].Text = "60";
            ddlRefUnitTime.Items[4].Value = "60";
            lblTopOperation.Text = Global.RM.GetString("rsrs_Opts") + ": ";
            lblOperation.Text = Global.RM.GetString("rsrs_Opts") + ": ";
            ddlTopOperations.Items[0].Text = Global.RM.GetString("rsrs_Opts1");
            ddlTopOperations.Items[1].Text = Global.RM.GetString("sys_Delete");
            ddlTopOperations.Items[2].Text = Global.RM.GetString("sys_Disable");
            ddlTopOperations.Items[3].Text = Global.RM.GetString("sys_Enable");
            ddlTopOperations.Items[4].Text = Global.RM.GetString("rsrs_Opts3");
            ddlTopOperations.Items[5].Text = Global.RM.GetString("rsrs_Opts4");
            ddlTopOperations.Items[6].Text = Global.RM.GetString("rsrs_Opts5");
            ddlTopOperations.Items[7].Text = Global.RM.GetString("rsrs_Opts6");
            ddlTopOperations.Items[8].Text = Global.RM.GetString("rsrs_Opts7");
            ddlTopOperations.Items[9].Text = Global.RM.GetString("rsrs_AssignResourceGroups");
            ddlOperations.Items[0].Text = Global.RM.GetString("rsrs_Opts1");
            ddlOperations.Items[1].Text = Global.RM.GetString("sys_Delete");
            ddlOperations.Items[2].Text = Global.RM.GetString("sys_Disable");
            ddlOperations.Items[3].Text = Global.RM.GetString("sys_Enable");
            ddlOperations.Items[4].Text = Global.RM.GetString("rsrs_Opts3");
            ddlOperations.Items[5].Text = Global.RM.GetString("rsrs_Opts4");
            ddlOperations.Items[6].Text = Global.RM.GetString("rsrs_Opts5");
            ddlOperations.Items[7].Text = Global.RM.GetString("rsrs_Opts6");
            ddlOperations.Items[8].Text = Global.RM.GetString("rsrs_Opts7");
            ddlOperations.Items[9].Text = Global.RM.GetString("rsrs_AssignResourceGroups");
            // These header texts are also the keys of the rsrsColumnOrder cookie, so a saved order
            // is looked up under the texts of the current language.
            ASPxGridRsrs.Columns.ColumnByFieldName("InternalHostName").HeaderText = Global.RM.GetString("sys_HostName");
            ASPxGridRsrs.Columns.ColumnByFieldName("ExternalNWAddress").HeaderText = Global.RM.GetString("sys_Address");
            ASPxGridRsrs.Columns.ColumnByFieldName("Description").HeaderText = Global.RM.GetString("sys_Description");
            ASPxGridRsrs.Columns.ColumnByFieldName("Roles").HeaderText = Global.RM.GetString("sys_AssignedRoles");
            ASPxGridRsrs.Columns.ColumnByFieldName("REB").HeaderText = Global.RM.GetString("rsrs_REB");
            ASPxGridRsrs.Columns.ColumnByFieldName("InUsed").HeaderText = Global.RM.GetString("rsrs_grid5");
            ASPxGridRsrs.Columns.ColumnByFieldName("enabled").HeaderText = Global.RM.GetString("sys_Enabled");
            SrsSearch.Text = Global.RM.GetString("sys_Search");
            btnAutoRefresh.Value = Global.RM.GetString("sys_Apply");
            btnTopGo.Value = Global.RM.GetString("sys_Go");
            btnGo.Value = Global.RM.GetString("sys_Go");
            SrsSearch.Attributes.Add("title", Global.RM.GetString("btns_Title6"));
            btnAutoRefresh.Attributes.Add("title", Global.RM.GetString("btns_Title7"));
            btnTopGo.Attributes.Add("title", Global.RM.GetString("btns_Title8"));
            btnGo.Attributes.Add("title", Global.RM.GetString("btns_Title8"));
            lblHelp.Text = Global.RM.GetString("sys_Help");
            lblCopyright.Text = "©" + Global.RM.GetString("sys_Copyright1") + " " + DateTime.Today.Year + " " + Global.RM.GetString("sys_CopyRight2");
        }

		/// <summary>
		/// Applies the column order that PreRender or Page_Load saved. For each column it reads the
		/// cookie entry keyed by the column's header text and, when that entry is not empty, sets
		/// VisibleIndex from it. For example, a stored "3" puts that column at index 3, and an
		/// empty result leaves the column as it is.
		/// </summary>
		protected void ASPxGrid_SetColumnOrder(String sCookie)
		{
            for (Int32 intLoopCounter = 0; intLoopCounter < ASPxGridRsrs.Columns.Count; intLoopCounter++)
            {
                // A new Cookie helper is made for each column; an empty result from ReturnCookie
                // is treated as no saved entry.
                ixvevo.sam.BAMCookies.Cookie thisCookie = new ixvevo.sam.BAMCookies.Cookie();
                String myColumn = ASPxGridRsrs.Columns[intLoopCounter].HeaderText.ToString();
                string colValue = thisCookie.ReturnCookie(sCookie, myColumn);

                if (colValue != "")
                {
                    // The column with header "Rack-Enclosure-Bay" also follows m_REBShow. With 0
                    // it is hidden whatever was saved; with 1 a saved -1 becomes index 8; every
                    // other case uses the saved number.
                    if (myColumn == "Rack-Enclosure-Bay")
                    {
                        if (m_REBShow == 0)
                        {
                            ASPxGridRsrs.Columns[intLoopCounter].VisibleIndex = -100;
                        }
                        else if (m_REBShow == 1 && colValue == "-1")
                        {
                            ASPxGridRsrs.Columns[intLoopCounter].VisibleIndex = 8;
                        }
                        else
                        {
                            // Convert.ToInt32 throws on a non-numeric saved value.
                            ASPxGridRsrs.Columns[intLoopCounter].VisibleIndex = Convert.ToInt32(colValue);
                        }
                    }
                    else
                    {
                        ASPxGridRsrs.Columns[intLoopCounter].VisibleIndex = Convert.ToInt32(colValue);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every request before the event handlers. It checks the session, localizes, loads
        /// settings and roles, settles the refresh rate and page size, and registers the startup
        /// script. It then builds the dynamic columns on first load or rebinds cached data on
        /// postback, and finally records "Resource" in Session["SAMPG"].
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Server.Transfer ends processing of this request, so nothing below runs without a
            // signed-in user.
            if ((Session["TelriniaUsername"] == null))
            {
                Server.Transfer("/manage/Timeout.aspx");
            }
            Culture_Load();
            menu.CurrentTabIndex = 2;
            lblResult.Visible = false;
            lblResourceError.Visible = false;
            ASPxGridRsrs.Visible = true;
            Header.p_lbSignout.Visible = true;
            // The licence notice is hidden when the session is licensed; otherwise it shows unless
            // Session["ResSupported"] is 0. With Session["Licensed"] null the control keeps the
            // visibility set in the markup.
            if (Session["Licensed"] != null)
            {
                if ((bool)Session["Licensed"] )
                { LsU.Visible = false; }
                else 
                {
                    if ((int)Session["ResSupported"] == 0)
                        LsU.Visible = false;
                    else
                        LsU.Visible = true; 
                }
            }

            // On a configuration failure the error is shown and logged, and the rest of the load
            // is skipped, including grid setup and the SAMPG marker.
            try
            {
                ldapConfigurations();
            }
            catch (EDAE_Exception ex)
            {
                lblResourceError.Visible = true;
                lblResourceError.Text = ex.Message;
                ixvevo.sam.SystemEventLogs.EventLogs thisLog = new ixvevo.sam.SystemEventLogs.EventLogs();
                thisLog.WriteEventLogs(LogLevels.logERROR, ex.Message);
                return;
            }

            PopulateRoles();

            ixvevo.sam.BAMCookies.Cookie thisCookie = new ixvevo.sam.BAMCookies.Cookie();

            // On first load with an autorefresh cookie, the saved rate is restored, with "" read
            // as "0". On any postback, or when there is no cookie, the current selection is saved
            // instead, so a rate chosen and posted is kept.
            if (!IsPostBack && Request.Cookies["autorefresh"] != null)
            {
                ddlRefUnitTime.SelectedValue = (thisCookie.ReturnCookie("autorefresh", "refreshrate") == "" ? "0" : thisCookie.ReturnCookie("autorefresh", "refreshrate"));
            }
            else
            {
                string cookieID = "refreshrate";
                string cookieValue = ddlRefUnitTime.SelectedValue;
                // The lifetime argument here is 0, unlike the 365 used for the page-size and
                // column-order cookies.
                thisCookie.CreateCookie("autorefresh", cookieID, cookieValue, 0);
            }

            // An nPSize query value always wins and is saved. Otherwise the cookie value is used,
            // or "25" when it is missing or empty. For example, ?nPSize=50 stores "50" and makes
            // m_GridPageSize "50".
            if (Request.Cookies["gridPageSize"] == null || Request.QueryString["nPSize"]!=null)
            {
                string cookieID = "gridPageSize";
                string cookieValue = (Request.QueryString["nPSize"] == null ? "25" : Request.QueryString["nPSize"].ToString());

                thisCookie.CreateCookie("gridPageSize", cookieID, cookieValue, 365);
                m_GridPageSize = cookieValue;
            }
            else
            {
                m_GridPageSize = (thisCookie.ReturnCookie("gridPageSize", "gridPageSize") == "" ? "25" : thisCookie.ReturnCookie("gridPageSize", "gridPageSize"));
            }

            // The first query-string value, whatever its name. It reaches the client Page_Load
            // both as text compared with txtMode and as the argument of Resources().
            string result = Request.QueryString[0];

            string scriptString = "<script language=JavaScript>\n";

            // With a nonzero rate, the script posts back every rate*1000 ms; 15 gives 15000. The
            // posted "AutoRefresh" marker makes Page_Load run SrsSearch_Click. The client function
            // asks for confirmation when FilterChanged() reports a change, and it skips the post
            // when ValidateSelected() returns true.
            if (Convert.ToInt32(ddlRefUnitTime.SelectedValue) != 0)
            {
                scriptString += "window.setInterval('postme(\"AutoRefresh\")'," + Convert.ToInt32(ddlRefUnitTime.SelectedValue) * 1000 + ");\n";
                scriptString += "function postme(s)\n";
                scriptString += "{\n";
                scriptString += "if (FilterChanged())\n";
                scriptString += "{\n";
                // The localized message is inserted between double quotes without escaping, so the
                // resource text must contain no double quote or line break.
                scriptString += "if (!confirm(\"" + Global.RM.GetString("rsrs_AutoRefMessage") + "\"))\n";
                scriptString += "return false;\n";
                scriptString += "}\n";
                scriptString += "if (ValidateSelected())\n";
                scriptString += "{\n";
                scriptString += "return false;\n";
                scriptString += "}\n";
                scriptString += "document.forms[\"frmResources\"].txtButtonClick.value = s;\n";
                scriptString += "document.forms[0].submit();\n";
                scriptString += "}\n";
            }

            scriptString += "function Page_Load()\n";
            scriptString += "{\n";
            scriptString += "__begin_clock();\n";
            // JsStringContent escapes the value for use inside the quotes. JsModeArgument emits a
            // bare number when the value parses as an integer and a quoted string otherwise.
            scriptString += "if (document.forms[\"frmResources\"].txtMode.value != \"" + JsStringContent(result) + "\")\n";
            scriptString += "{\n";
            scriptString += "Resources(" + JsModeArgument(result) + ");\n";
            scriptString += "}\n";
            scriptString += "document.forms[\"frmResources\"].txtAddress.focus();\n";
            scriptString += "}\n";
            scriptString += "</script>\n";

            // Registered once per request under the key "Startup".
            if (!IsStartupScriptRegistered("Startup"))
            {
                RegisterStartupScript("Startup", scriptString);
            }

            // A key press in any of these filters calls the client clickButton with the search
            // button's client ID.
            txtAddress.Attributes.Add("onkeypress", "return clickButton(event,'" + SrsSearch.ClientID + "')");
            txtResourceDesc.Attributes.Add("onkeypress", "return clickButton(event,'" + SrsSearch.ClientID + "')");
            ddlRole.Attributes.Add("onkeypress", "return clickButton(event,'" + SrsSearch.ClientID + "')");
            ddlStatus.Attributes.Add("onkeypress", "return clickButton(event,'" + SrsSearch.ClientID + "')");

            if (!IsPostBack)
            {
                Validate();

                // A fresh visit discards results cached by an earlier request.
                if (Session["SAMRs"] != null)
                {
                    DataSet myData = ((DataSet)Session["SAMRs"]);
                    objView = myData.Tables[0].DefaultView;
                    objView.Dispose();
                    myData.Dispose();
                    Session.Contents.Remove("SAMRs");
                    Session["SAMRs"] = null;
                }

                //create the header image for the column "Select all"
                ixvevo.sam.templateColumns.HeaderImage headImage = new ixvevo.sam.templateColumns.HeaderImage();
                // The select-all header starts unticked, and the header text "uncheck" set below
                // records the same state for HeaderClick and PopulateGrids.
                headImage.ImageID = "uncheck";
                headImage.ImageUrl = "img/uncheck.gif";
                //dynamctly add the link column at the runtime because it is a manual generated link and also its column changed with grid changes.

                LinkButtonColumn parsedLinkColumn = new LinkButtonColumn();

                // The link column gets the client function, ResourceImg as inner text and
                // ResourceID as its one parameter, the same settings PopulateGrids gives its
                // template on postbacks.
                parsedLinkColumn.Function = true;
                parsedLinkColumn.FunctionName = "javascript:ViewDetails";
                parsedLinkColumn.URL = "/manage/pop_Details.aspx";
                parsedLinkColumn.InnerText = "ResourceImg";
                parsedLinkColumn.AnchorTitle = "DBFIELD";
                parsedLinkColumn.Parameters = "ResourceID".Split(',');
                parsedLinkColumn.CreateColumn();
                ((BoundColumn)parsedLinkColumn.column).DataField = "ResourceImg";
                ((Column)parsedLinkColumn.column).HeaderText = Global.RM.GetString("rsrs_grid6");
                ((Column)parsedLinkColumn.column).EnableSorting = false;
                ((Column)parsedLinkColumn.column).Width = Unit.Percentage(5);
                ((Column)parsedLinkColumn.column).VisibleIndex = 7;

                ((Column)parsedLinkColumn.column).HeaderStyle.FixedWidth = true;

                ((Column)parsedLinkColumn.column).EnableHeaderDragging = true;
                ((Column)parsedLinkColumn.column).EnableColumnMoving = true;

                ((TableItemStyle)((Column)parsedLinkColumn.column).HeaderStyle).HorizontalAlign = HorizontalAlign.Center;
                ((Style)((Column)parsedLinkColumn.column).ItemStyle).BorderStyle = BorderStyle.None;
                ((TableItemStyle)((Column)parsedLinkColumn.column).ItemStyle).HorizontalAlign = HorizontalAlign.Center;
                // Added before the check column, so it ends up second to last, the Count-2
                // position PopulateGrids expects.
                ASPxGridRsrs.Columns.Add(parsedLinkColumn.column);
                //dynamctly add the check control which has a column name "selected" at the runtime.
                ixvevo.sam.templateColumns.CheckBoxColumn  checkColumn = new CheckBoxColumn();
                // The check column is bound to the Selected field that BuildView adds to each
                // result table. It is added last, the Count-1 position used by PopulateGrids,
                // PreRender and rsrClientValidateScripts.
                checkColumn.CreateColumn();
                ((BoundColumn)checkColumn.column).DataField = "Selected";
                ((Column)checkColumn.column).HeaderText = "uncheck";
                checkColumn.column.HeaderTemplate = headImage;
                ((Column)checkColumn.column).VisibleIndex = 0;
                ((Column)checkColumn.column).Width = Unit.Percentage(1);
                ((Column)checkColumn.column).FixedWidth = true;
                ((Column)checkColumn.column).HeaderStyle.FixedWidth = true;
                ((Style)((Column)checkColumn.column).ItemStyle).BorderStyle = BorderStyle.None;
                ((TableItemStyle)((Column)checkColumn.column).ItemStyle).HorizontalAlign = HorizontalAlign.Left;
                ASPxGridRsrs.Columns.Add(checkColumn.column);

                // With m_REBShow 0 the REB column is hidden, and the freed width goes to
                // Description (40%) and InternalHostName (20%).
                if (m_REBShow == 0)
                {
                    ASPxGridRsrs.Columns.ColumnByFieldName("REB").VisibleIndex = -100;
                    ASPxGridRsrs.Columns.ColumnByFieldName("Description").Width = Unit.Percentage(40);
                    ASPxGridRsrs.Columns.ColumnByFieldName("InternalHostName").Width = Unit.Percentage(20);  
                }

                if (CheckQuickFind())
                {
                    lblResult.Text = "search";
                }

                // A query string with more than one entry starts a quick-find search. Role fills
                // the role filter; failing that, ResourceID fills txtResourceID, whose text is
                // then searched as both identifier and description.
                if (Request.QueryString.Count > 1)
                {
                    if (Request.QueryString["Role"] != null)
                        ddlRole.SelectedValue = Request.QueryString["Role"].ToString();
                    else if (Request.QueryString["ResourceID"] != null)
                        txtResourceID.Text = Request.QueryString["ResourceID"].ToString();

                    System.Data.SqlClient.SqlParameter[] sqlParams = QFresourceParams(txtResourceID.Text);
                    BuildView("usp_Telrinia_SearchResources", sqlParams);
                }

                // Without a saved order, the initial one is stored as comma-joined header texts
                // and matching comma-joined visible indexes. For example, headers "A" and "B" at
                // indexes 1 and 0 give "A,B" and "1,0".
                if (Request.Cookies["rsrsColumnOrder"] == null)
                {
                    string colID = "";
                    string colValue = "";

                    for (int intLoopCounter = 0; intLoopCounter < ASPxGridRsrs.Columns.Count; intLoopCounter++)
                    {
                        colID += (colID.Length > 0 ? "," + ASPxGridRsrs.Columns[intLoopCounter].HeaderText.ToString() : ASPxGridRsrs.Columns[intLoopCounter].HeaderText.ToString());
                        colValue += (colValue.Length > 0 ? "," + ASPxGridRsrs.Columns[intLoopCounter].VisibleIndex.ToString() : ASPxGridRsrs.Columns[intLoopCounter].VisibleIndex.ToString());
                    }

                    if (colID.Length > 0)
                    {
                        thisCookie.CreateCookie("rsrsColumnOrder", colID, colValue, 365);
                        
                    }
                }

            }
            else
            {
                // Postbacks rebind from the cached DataSet instead of querying again.
                PopulateGrids();
            }

            // The timer's post carries "AutoRefresh", and rerunning the search picks up current
            // states with the filters still held in the controls.
            if (((System.Web.UI.HtmlControls.HtmlInputControl)txtButtonClick).Value == "AutoRefresh")
            {
                SrsSearch_Click(this, null);
            }
            ixvevo.sam.JavaScripts.JVSripts thisScript = new ixvevo.sam.JavaScripts.JVSripts();
            string strScript;
            // These blocks are registered after the grid setup. resourceValidationScripts receives
            // the nMode query value, which may be null.
            strScript = thisScript.InvalidGridPageSizeScripts();

            if (!IsClientScriptBlockRegistered("InvalidGridPageSizeScripts"))
            {
                RegisterClientScriptBlock("InvalidGridPageSizeScripts", strScript);
            }

            strScript = thisScript.resourceValidationScripts(Request.QueryString["nMode"]);

            if (!IsClientScriptBlockRegistered("resourceValidationScripts"))
            {
                RegisterClientScriptBlock("resourceValidationScripts", strScript);
            }

            // PopulateGrids reads this on the next postback to tell whether the previous request
            // came from this page.
            Session["SAMPG"] = "Resource";
        }



        #region Web Form Designer generated code

        /// <summary>
        /// Wires the event handlers, Page_Load included, during Init so they are in place before
        /// Load and the postback events fire.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.objView = new System.Data.DataView();
            ((System.ComponentModel.ISupportInitialize)(this.objView)).BeginInit();
            this.SrsSearch.Click += new System.EventHandler(this.SrsSearch_Click);
            this.ASPxGridRsrs.ColumnSorting += new DevExpress.Web.ASPxGrid.ColumnSortingEventHandler(this.ASPxGridRsrs_ColumnSorting);
            this.ASPxGridRsrs.PageSizeChanging += new DevExpress.Web.ASPxGrid.PageSizeEventHandler(this.ASPxGridRsrs_PageSizeChanging);
            this.ASPxGridRsrs.PreRender += new System.EventHandler(this.ASPxGridRsrs_PreRender);
            this.ASPxGridRsrs.ColumnMoving += new DevExpress.Web.ASPxGrid.ColumnMovingEventHandler(this.ASPxGridRsrs_ColumnMoving);
            this.ASPxGridRsrs.HeaderClick += new DevExpress.Web.ASPxGrid.HeaderClickEventHandler(this.ASPxGridRsrs_HeaderClick);
            this.Load += new System.EventHandler(this.Page_Load);
            ((System.ComponentModel.ISupportInitialize)(this.objView)).EndInit();

        }
        #endregion

        private void ASPxGrid_Presetting(DevExpress.Web.ASPxGrid.ASPxGrid Grid, int rowsCount,int pageSize)
        {
            int height = 0;
            int rowHeight = 24;
            int maxHeight = 400;

            if (rowsCount == 0 && pageSize==0)
            {
                Grid.Height = Unit.Pixel(100);
                return;
            }

            height = (rowsCount * rowHeight + 100 < maxHeight ? rowsCount * rowHeight : maxHeight);

            if (height<maxHeight)
            {
                Grid.Height = Unit.Percentage(100);
            }
            else
            {
                Grid.Height = Unit.Pixel(maxHeight);
            }
        }

        /// <summary>
        /// Runs a stored procedure through the database helper and returns its DataSet; the empty
        /// DataSet created first is replaced by the helper's result.
        /// </summary>
        private System.Data.DataSet dsExecuteQuery(string storeProcedure,
			System.Data.SqlClient.SqlParameter[] arParms)
		{
			// Execute a stored procedure
			System.Data.DataSet dsResult = new System.Data.DataSet();
			
			database dbObj = new database();

			dsResult = dbObj.ExecuteQuery(storeProcedure, arParms);

			return dsResult;
		}
        private static string JsStringContent(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in (value == null ? "" : value))
            {
                if (char.IsLetterOrDigit(c))
                    sb.Append(c);
                else
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the value as a bare JavaScript number when it parses as an invariant-culture
        /// integer, and as a quoted, escaped string otherwise. NumberStyles.Integer allows
        /// surrounding spaces and a sign, so " -2 " yields -2. "2a" yields "2a" in quotes, null
        /// yields an empty quoted string, and values beyond the Int32 range fail the parse and are
        /// quoted.
        /// </summary>
        private static string JsModeArgument(string value)
        {
            int mode;
            if (value != null && int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out mode))
                return mode.ToString(CultureInfo.InvariantCulture);
            return "\"" + JsStringContent(value) + "\"";
        }

        /// <summary>
        /// Builds a writable boolean column. The string default "false" is converted to the boolean
        /// false, so the Selected column starts unticked.
        /// </summary>
        private System.Data.DataColumn addColumn(string FieldName)
        {
            // add the IsSelected column.
            System.Data.DataColumn dc = new DataColumn();
            dc.ReadOnly = false;
            dc.ColumnName = FieldName;
            dc.DataType = typeof(bool);
            dc.DefaultValue = "false";

            return dc;
        }
        /// <summary>
        /// Sets the grid's data source and binds it. bForced goes straight to the DevExpress
        /// DataBind overload, and every caller here passes true.
        /// </summary>
        private void Resources_BindGrid(DataView dv,bool bForced)
        {
            ASPxGridRsrs.DataSource = dv;
            ASPxGridRsrs.DataBind(bForced);
        }

        /// <summary>
        /// Builds the full-search parameters from the filter controls. The resource ID is always
        /// empty here; address, description, role, enabled status and states come from the page,
        /// and the language comes from the session culture's LCID.
        /// </summary>
        private System.Data.SqlClient.SqlParameter[] resourceParams()
		{
            //declare param array
			System.Data.SqlClient.SqlParameter[] arParms = new System.Data.SqlClient.SqlParameter[] {new System.Data.SqlClient.SqlParameter("@p_chrResourceID",System.Data.SqlDbType.NVarChar), 						
                                                                                                        new System.Data.SqlClient.SqlParameter("@p_chrDescription",System.Data.SqlDbType.NVarChar), 
                                                                                                        new System.Data.SqlClient.SqlParameter("@p_chrRole",System.Data.SqlDbType.NVarChar), 
                                                                                                        new System.Data.SqlClient.SqlParameter("@p_intStatus",System.Data.SqlDbType.Int),
                                                                                                        new System.Data.SqlClient.SqlParameter("@p_chrStates",System.Data.SqlDbType.NVarChar),
                                                                                                        new System.Data.SqlClient.SqlParameter("@p_chrAddress",System.Data.SqlDbType.NVarChar),
                                                                                                        new System.Data.SqlClient.SqlParameter("@p_intLang",System.Data.SqlDbType.Int)};
                 

			//populate the parameters w/UI references
			arParms[0].Value = "";
            arParms[1].Value = txtResourceDesc.Text.Trim();
            arParms[2].Value = ddlRole.SelectedValue;
            // An empty status means both states and is sent as -1; otherwise the selected value is
            // parsed, so "1" sends 1.
            arParms[3].Value = (ddlStatus.SelectedValue == "" ? -1 : Convert.ToInt32(ddlStatus.SelectedValue));
            
            // States are appended as a comma-terminated list, each prefixed with its checkbox
            // text. Value is an object, so += concatenates strings and a null start counts as
            // empty. With only In-Use and Offline ticked and empty checkbox texts, the value is
            // "In-Use,Offline,". With none ticked, Value stays null.
            if (chkAvailable.Checked)
            {
                arParms[4].Value = chkAvailable.Text.Trim() + "Available,";
            }
            if (chkInUse.Checked)
            {
                arParms[4].Value += chkInUse.Text.Trim() + "In-Use,";
            }
            if (chkDisconnect.Checked)
            {
                arParms[4].Value += chkDisconnect.Text.Trim() + "Disconnected,";
            }
            if (chkOffline.Checked)
            {
                arParms[4].Value += chkOffline.Text.Trim() + "Offline,";
            }
            arParms[5].Value = txtAddress.Text.Trim();
            // Session["culInfo"] must hold a CultureInfo; a null session value makes .LCID throw.
            arParms[6].Value = ((CultureInfo)Session["culInfo"]).LCID;

			return arParms;
		}

        /// <summary>
        /// Quick-find variant of the search parameters. The same text goes to both resource ID and
        /// description, the status is -1 (both), the quick-find flag is 1, and only the role filter
        /// comes from the page.
        /// </summary>
        private System.Data.SqlClient.SqlParameter[] QFresourceParams(string qfText)
        {
            //declare param array
            System.Data.SqlClient.SqlParameter[] arParms = new System.Data.SqlClient.SqlParameter[] {new System.Data.SqlClient.SqlParameter("@p_chrResourceID",System.Data.SqlDbType.NVarChar), 						
                                                                                                        new System.Data.SqlClient.SqlParameter("@p_chrDescription",System.Data.SqlDbType.NVarChar), 
                                                                                                        new System.Data.SqlClient.SqlParameter("@p_chrRole",System.Data.SqlDbType.NVarChar), 
                                                                                                        new System.Data.SqlClient.SqlParameter("@p_intStatus",System.Data.SqlDbType.Int), 
                                                                                                        new System.Data.SqlClient.SqlParameter("@p_intQuickFind",System.Data.SqlDbType.Int), 
                                                                                                        new System.Data.SqlClient.SqlParameter("@p_intLang",System.Data.SqlDbType.Int)};

            //populate the parameters w/UI references
            arParms[0].Value = qfText;
            arParms[1].Value = qfText;
            arParms[2].Value = ddlRole.SelectedValue;
            arParms[3].Value = -1;
            arParms[4].Value = 1;
            arParms[5].Value = ((CultureInfo)Session["culInfo"]).LCID;

            return arParms;
        }

        /// <summary>
        /// Runs a search, adds the Selected column and caches the DataSet in Session["SAMRs"] for
        /// later postbacks. It then points objView at that table and binds the grid.
        /// </summary>
        private void BuildView(string storeProcedure,
            System.Data.SqlClient.SqlParameter[] arParms)
        {
            DataSet myDataSet = dsExecuteQuery(storeProcedure, arParms);
            DataColumn IsSelected = addColumn("Selected");
            myDataSet.Tables[0].Columns.Add(IsSelected);
            objView = myDataSet.Tables[0].DefaultView;
            Session["SAMRs"] = myDataSet;

            Resources_BindGrid(objView, true);

            // The page size is the result count capped by m_GridPageSize. With a cap of "25", 0
            // rows give 0, 10 rows give 10, and 40 rows give 25.
            if (objView.Count ==0)
                ASPxGridRsrs.PageSize=objView.Count;
            else
                ASPxGridRsrs.PageSize = (objView.Count < Convert.ToInt32(m_GridPageSize)) ? objView.Count : Convert.ToInt32(m_GridPageSize);
                

        }

        /// <summary>
        /// Sets Selected on every row in Grid.Rows to checkall; the select-all header uses this.
        /// </summary>
        private void PostAllChanges(DevExpress.Web.ASPxGrid.ASPxGrid Grid,Boolean checkall)
        {
            for (int i = 0 ; i < Grid.Rows.Count; i++)
            {
                Grid.Rows[i].DataControllerRow["Selected"] = checkall;
            }
        }

        /// <summary>
        /// Copies each rendered checkbox into its row's Selected field, so ticks made in the
        /// browser reach the data before moving columns, selecting all or processing. Only Item and
        /// AlternatingItem entries carry checkboxes, so header, footer and other item types are
        /// skipped.
        /// </summary>
        private void PostAllChanges(DevExpress.Web.ASPxGrid.ASPxGrid Grid)
        {
            for (int i = 0 ; i < Grid.Items.Count; i++)
            {
                if (Grid.Items[i].ItemType == DevExpress.Web.ASPxGrid.ItemType.AlternatingItem || Grid.Items[i].ItemType == DevExpress.Web.ASPxGrid.ItemType.Item)
                {
                    Boolean chkSel;
                    DevExpress.Web.ASPxGrid.ASPxGridItem item = Grid.Items[i];
                    // The checkbox control ID is "chk" plus the Selected column's index, so index
                    // 9 gives "chk9".
                    string strChk = "chk" + Grid.Columns.ColumnByFieldName("Selected").Index;
                    chkSel = ((CheckBox)item.FindControl(strChk)).Checked;
                    item.Row.DataControllerRow["Selected"] = chkSel;
                }
            }
        }

        /// <summary>
        /// Marks each resource for synchronization in the database, with the status from Enable and
        /// sync flag 1, then submits the whole batch to the remoting sync object in one call.
        /// ProcessSelectedResources passes the resource IDs first, the configured port in each Port
        /// slot, and the network addresses as SyncID.
        /// </summary>
        private void SynchronizationProcess(string[] ResourceID,int[] Port, string[] SyncID, int[] Enable)
        {
			// update sql database first
			System.Data.SqlClient.SqlParameter[] arParms = new System.Data.SqlClient.SqlParameter[] {};
			
			database dbObj = new database();

            // A new parameter array is built for each resource.
            for (int i = 0; i < ResourceID.Length; i++)
			{
                arParms = new System.Data.SqlClient.SqlParameter[] {new System.Data.SqlClient.SqlParameter("@p_chrResourceID",System.Data.SqlDbType.VarChar), 
                                                                   new System.Data.SqlClient.SqlParameter("@p_intStatus",System.Data.SqlDbType.Int), 
                                                                   new System.Data.SqlClient.SqlParameter("@p_chrUpdater",System.Data.SqlDbType.NVarChar), 
                                                                   new System.Data.SqlClient.SqlParameter("@p_intSync",System.Data.SqlDbType.Int), 
                                                                   new System.Data.SqlClient.SqlParameter("@p_intLang",System.Data.SqlDbType.Int)};

                                                                                                        
				//populate the parameters w/UI references                                                   
                arParms[0].Value = ResourceID[i];
                arParms[1].Value = Enable[i];
                arParms[2].Value = Session["TelriniaUsername"]==null?"":Session["TelriniaUsername"];                                             
                // Every update made here carries sync flag 1.
                arParms[3].Value = 1;
                arParms[4].Value = ((CultureInfo)Session["culInfo"]).LCID;

                dbObj.ExecuteNonQuery("usp_Telrinia_UpdateResource", arParms);
			}

            // A TCP client channel is registered for this call and unregistered in finally,
            // whether or not the submit succeeds.
            System.Runtime.Remoting.Channels.Tcp.TcpChannel chan = null;

			try
			{
                chan = new System.Runtime.Remoting.Channels.Tcp.TcpChannel();

				try
				{
					System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(chan);
				}
				catch(Exception e)
				{
					// Clearing chan keeps finally from unregistering a channel that never got
					// registered. The failure is rethrown as EDAE_Exception with the original
					// message.
					chan = null;
					throw new EDAE_Exception(e.Message);
				}

                try
                {
                    IDasSyncObject synobj = (IDasSyncObject)Activator.GetObject(typeof(IDasSyncObject), "tcp://localhost:47776/DasRemotingSrv");

                    // The configured retry count is passed plus one, so 2 becomes 3; the interval
                    // is passed as read.
                    synobj.Set_RetryCount(m_RetrySync + 1);
                    synobj.Set_RetryTime(m_IntervalSync);
                    synobj.Submit(SyncID, Port);
                }
                catch (Exception e)
                {
                    throw new EDAE_Exception(e.Message);
                }

            }
            finally
			{
                if (chan != null)
                {
                    System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(chan);

                    chan = null;

                }
			}

        }

        /// <summary>
        /// Logs one entry per target, then logs on as the session user and impersonates that
        /// account. Under that account it either sends a message or queues the commands, and
        /// finally undoes the impersonation and closes the token. ProcessSelectedResources passes
        /// the network addresses as SyncID, so the log texts and the targets use addresses.
        /// </summary>
        private void ForcedOperationProcess(TCommand[] commands, bool[] force, string[] SyncID, string[] ResourceName, string[] ActiveUser, string[] State, string[] SessionState, int[] Enable)
        {
            System.Data.SqlClient.SqlParameter[] arParms = new System.Data.SqlClient.SqlParameter[] { };

            database dbObj = new database();

            // All log entries are written before any logon, so they remain even when the logon or
            // the commands fail.
            for (int i = 0; i < SyncID.Length; i++)
            {
                arParms = new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@event_desc", System.Data.SqlDbType.NVarChar), 
                                                                     new System.Data.SqlClient.SqlParameter("@resource", System.Data.SqlDbType.NVarChar), 
                                                                     new System.Data.SqlClient.SqlParameter("@user", System.Data.SqlDbType.NVarChar), 
                                                                     new System.Data.SqlClient.SqlParameter("@category", System.Data.SqlDbType.Int), 
                                                                     new System.Data.SqlClient.SqlParameter("@severity", System.Data.SqlDbType.Int)};

                // A state suffix is built only when State is "1". SessionState "2" selects one
                // message and any other value another, with "USER" replaced by the active user.
                string strState = "";
                if (State[i] == "1")
                {
                    strState = (SessionState[i] == "2" ? Global.RM.GetString("rsrs_Opts7Msg").Replace("USER", ActiveUser[i]) : Global.RM.GetString("rsrs_Opts8Msg").Replace("USER", ActiveUser[i]));
                }

                // The command picks the resource string, and "RESOURCE" is replaced by name and
                // target, for example "host1/target1". When an active user is present, a space and
                // the state suffix follow. Any command name other than Logoff, Restart and
                // Shutdown uses the disconnect text.
                switch (commands[i].ToString())
                {
                    case "Logoff":
                        arParms[0].Value = (ActiveUser[i] == "" ? Global.RM.GetString("rsrs_Opts3Msg").Replace("RESOURCE", ResourceName[i] + "/" + SyncID[i].ToString()) : Global.RM.GetString("rsrs_Opts3Msg").Replace("RESOURCE", ResourceName[i] + "/" + SyncID[i].ToString()) + " " + strState);
                        break;
                    case "Restart":
                        arParms[0].Value = (ActiveUser[i] == "" ? Global.RM.GetString("rsrs_Opts4Msg").Replace("RESOURCE", ResourceName[i] + "/" + SyncID[i].ToString()) : Global.RM.GetString("rsrs_Opts4Msg").Replace("RESOURCE", ResourceName[i] + "/" + SyncID[i].ToString()) + " " + strState);
                        break;
                    case "Shutdown":
                        arParms[0].Value = (ActiveUser[i] == "" ? Global.RM.GetString("rsrs_Opts6Msg").Replace("RESOURCE", ResourceName[i] + "/" + SyncID[i].ToString()) : Global.RM.GetString("rsrs_Opts6Msg").Replace("RESOURCE", ResourceName[i] + "/" + SyncID[i].ToString()) + " " + strState);
                        break;
                    default:  // for disconnect
                        arParms[0].Value = (ActiveUser[i] == "" ? Global.RM.GetString("rsrs_Opts5Msg").Replace("RESOURCE", ResourceName[i] + "/" + SyncID[i].ToString()) : Global.RM.GetString("rsrs_Opts5Msg").Replace("RESOURCE", ResourceName[i] + "/" + SyncID[i].ToString()) + " " + strState);
                        break;
                }

                arParms[1].Value = ResourceName[i];
                arParms[2].Value = (Session["TelriniaUsername"]==null?"":Session["TelriniaUsername"]);
                arParms[3].Value = 3; //category 3 - security management
                arParms[4].Value = 3; //severity 3 - high

                dbObj.ExecuteNonQuery("usp_Telrinia_log", arParms);
            }

            // impersonate access rights and then create computer management object

            string[] split = new string[] { "@", @"\" };

            IntPtr tokenHandle = new IntPtr(0);
            string txtDomain = null;
            string txtUser = null;
            if (((string)Session["UserName"]).IndexOf('\\') == -1)
            {
                txtDomain = null;
                txtUser = ((string)Session["UserName"]);
            }
            else
            {
                txtDomain = ((string)Session["UserName"]).Substring(0, ((string)Session["UserName"]).IndexOf('\\'));
                txtUser = ((string)Session["UserName"]).Substring(((string)Session["UserName"]).IndexOf('\\') + 1, ((string)Session["UserName"]).Length - 1 - ((string)Session["UserName"]).IndexOf('\\'));
            }

            bool returnValue = false;
            // Interactive logon with the default provider, using the password kept in
            // Session["Password"]; on success tokenHandle receives the user token.
            returnValue = LogonUser(txtUser, txtDomain, ((string)Session["Password"]), LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, ref tokenHandle);
            if (returnValue)
            {
                WindowsIdentity impostoredIdentity = null;
                WindowsImpersonationContext impostoredContext = null;
                WindowsIdentity.GetCurrent();
                impostoredIdentity = new WindowsIdentity(tokenHandle);
                // From here until Undo, code runs under the logged-on account.
                impostoredContext = impostoredIdentity.Impersonate();
                try
                {
                    // The hidden action field selects the branch. "Send Message" sends txtMessage,
                    // with its title and integer timeout, to the targets; anything else queues the
                    // commands with their force flags.
                    if (((HtmlInputControl)txtButtonClick).Value == "Send Message")
                    {

                        ComputerManagement.MessageQueue2(((HtmlInputControl)txtMessage).Value.ToString(), SyncID, ((HtmlInputControl)txtMessageTitle).Value.ToString(), Convert.ToInt32(((HtmlInputControl)txtTimeout).Value.ToString()));
                    }
                    else
                    {
                        ComputerManagement.CommandQueue(commands, force, SyncID);
                    }
                }
                catch (Exception e)
                {
                    // Any failure is rethrown as EDAE_Exception with its message prefixed by a
                    // space. The finally block undoes the impersonation and closes the token
                    // before the exception leaves.
                    throw new EDAE_Exception(" " + e.Message.ToString());
                }
                finally
                {
                    impostoredContext.Undo();
                    CloseHandle(tokenHandle);
                }
            }
            else
            {
                // On a failed logon, the Win32 error text becomes the exception message; it can be
                // read because the import sets SetLastError.
                throw new EDAE_Exception(new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error()).Message);
            }
        }

        /// <summary>
        /// Applies the operation named by storeProcedure to the checked rows of dataview. It first
        /// filters the view and, for the two batch operations, sizes arrays to the filtered count.
        /// It then walks the rows, either making one database call per row or filling the arrays
        /// and calling the batch method once at the last row. The filter is cleared at the end.
        /// </summary>
        private void ProcessSelectedResources(DataView dataview, string storeProcedure)
		{
            string[] SyncID = null;
            string[] ResourceName = null;
            string[] ActiveUser = null;
            string[] State = null;
            string[] SessionState = null;
            string[] ExternalNWAddress = null;
            int[] Port = null;
            int[] Enable = null;

            bool[] force = null;
            TCommand[] commands = null;    

			System.Data.SqlClient.SqlParameter[] arParms = new System.Data.SqlClient.SqlParameter[]{};

			database dbObj = new database();

            switch (storeProcedure)
            {
                case "usp_Telrinia_UpdateResource":
                case "usp_sam_AddResourceResourceGroups":
                    dataview.RowFilter = "Selected=true";
                    break;
                case "usp_Telrinia_DeleteResource":
                    // Deletion is limited to checked rows whose InUsed value contains
                    // "offline_15.jpg"; other checked rows are left alone.
                    dataview.RowFilter = "Selected=true AND InUsed LIKE '*offline_15.jpg*'";
                    break;
                case "Synchronize":
                    dataview.RowFilter = "Selected=true";
                    // Arrays are sized after filtering, so index i matches the i-th filtered row.
                    SyncID = new string[dataview.Count];
                    ResourceName = new string[dataview.Count];
                    ActiveUser = new string[dataview.Count];
                    State = new string[dataview.Count];
                    SessionState = new string[dataview.Count];
                    ExternalNWAddress = new string[dataview.Count];
                    Port = new int[dataview.Count];
                    Enable = new int[dataview.Count];
                    break;
                case "ForcedOperation":
                    // Forced operations take only the checked rows that Delete would skip, those
                    // whose InUsed lacks "offline_15.jpg". No Port array is made, since
                    // ForcedOperationProcess takes none.
                    dataview.RowFilter = "Selected=true AND InUsed NOT LIKE '*offline_15.jpg*'";
                    commands = new TCommand[dataview.Count];
                    force = new bool[dataview.Count];
                    SyncID = new string[dataview.Count];
                    ResourceName = new string[dataview.Count];
                    ActiveUser = new string[dataview.Count];
                    State = new string[dataview.Count];
                    SessionState = new string[dataview.Count];
                    ExternalNWAddress = new string[dataview.Count];
                    Enable = new int[dataview.Count];
                    break;
            }

            // With no matching rows the loop never runs, and neither batch method is called.
            for (int i = 0; i < dataview.Count; i++)
            {
                DataRowView row = dataview[i];

                switch (storeProcedure)
                {
                    case "Synchronize":

                        SyncID[i] = row["ResourceID"].ToString().Trim();
                        ResourceName[i] = row["InternalHostName"].ToString().Trim();
                        ActiveUser[i] = row["ActiveUser"].ToString().Trim();
                        State[i] = row["State"].ToString().Trim();
                        SessionState[i] = row["SessionState"].ToString().Trim();
                        // Every resource gets the configured port.
                        Port[i] = m_CommPort;
                        ExternalNWAddress[i] = row["ExternalNWAddress"].ToString().Trim();
                        // StatusID becomes the status that SynchronizationProcess writes back.
                        Enable[i] = Convert.ToInt32(row["StatusID"]);

                        // Only the last row triggers the batch call, once all arrays are filled.
                        // With three rows, slots 0 to 2 are filled and the call happens at i = 2.
                        if (i + 1 != dataview.Count)
                            continue;

                        SynchronizationProcess(SyncID, Port, ExternalNWAddress, Enable);

                        break;

                    case "ForcedOperation":
                        // The action text maps to a command. For "Send Message" no case matches
                        // and the slot keeps TCommand's default value, while
                        // ForcedOperationProcess picks the message branch from the same field.
                        switch (((HtmlInputControl)txtButtonClick).Value)
                        {
                            case "Disconnect User":
                                commands[i] = TCommand.Disconnect;
                                break;
                            case "Logoff User":
                                commands[i] = TCommand.Logoff;
                                break;
                            case "Restart":
                                commands[i] = TCommand.Restart;
                                break;
                            case "Shutdown":
                                commands[i] = TCommand.Shutdown;
                                break;
                        }
                        // Every forced command is sent with force set.
                        force[i] = true;

                        SyncID[i] = row["ResourceID"].ToString().Trim();
                        ResourceName[i] = row["InternalHostName"].ToString().Trim();
                        ActiveUser[i] = row["ActiveUser"].ToString().Trim();
                        State[i] = row["State"].ToString().Trim();
                        SessionState[i] = row["SessionState"].ToString().Trim();
                        ExternalNWAddress[i] = row["ExternalNWAddress"].ToString().Trim();
                        // Enable is read from the enabled column's text: "True" or "true" give 1,
                        // and anything else gives 0.
                        Enable[i] = (row["enabled"].ToString().ToLower() == "true") ? 1 : 0;

                        if (i + 1 != dataview.Count)
                            continue;

                        // ExternalNWAddress is passed in the SyncID position.
                        ForcedOperationProcess(commands, force, ExternalNWAddress, ResourceName, ActiveUser, State, SessionState, Enable);

                        break;
                    case "usp_sam_AddResourceResourceGroups":
                        // the groups chosen in pop_RsrsResourceGroups.aspx replace those of each selected resource
                        arParms = new System.Data.SqlClient.SqlParameter[] {
                            new System.Data.SqlClient.SqlParameter("@p_chrResourceID",System.Data.SqlDbType.NVarChar),
                            new System.Data.SqlClient.SqlParameter("@p_chrUpdater",System.Data.SqlDbType.NVarChar),
                            new System.Data.SqlClient.SqlParameter("@p_intLang",System.Data.SqlDbType.Int)};
                        arParms[0].Value = row["ResourceID"].ToString().Trim();
                        arParms[1].Value = Session["TelriniaUsername"]==null?"":Session["TelriniaUsername"];
                        arParms[2].Value = ((CultureInfo)Session["culInfo"]).LCID;
                        // The resource's existing group links are removed first and each chosen
                        // group is then added, so the resource ends with exactly the chosen set.
                        dbObj.ExecuteNonQuery("usp_sam_DeleteResourceResourceGroups", arParms);

                        // Session["hpSAMPopupData"] holds group IDs separated by ';'. "g1;g2;"
                        // adds g1 and g2 and skips the empty tail. A missing value yields only an
                        // empty piece, which leaves the resource with no groups.
                        foreach (string groupID in (Session["hpSAMPopupData"] == null ? "" : Session["hpSAMPopupData"].ToString()).Split(';'))
                        {
                            if (groupID.Length == 0)
                                continue;
                            arParms = new System.Data.SqlClient.SqlParameter[] {
                                new System.Data.SqlClient.SqlParameter("@p_chrResourceID",System.Data.SqlDbType.NVarChar),
                                new System.Data.SqlClient.SqlParameter("@p_chrResourceGroupID",System.Data.SqlDbType.NVarChar),
                                new System.Data.SqlClient.SqlParameter("@p_chrUpdater",System.Data.SqlDbType.NVarChar),
                                new System.Data.SqlClient.SqlParameter("@p_intLang",System.Data.SqlDbType.Int)};
                            arParms[0].Value = row["ResourceID"].ToString().Trim();
                            arParms[1].Value = groupID;
                            arParms[2].Value = Session["TelriniaUsername"]==null?"":Session["TelriniaUsername"];
                            arParms[3].Value = ((CultureInfo)Session["culInfo"]).LCID;
                            dbObj.ExecuteNonQuery(storeProcedure, arParms);
                        }
                        break;
                    default:

                        // Delete needs the ID, updater and LCID; the status update also needs the
                        // new status.
                        if (storeProcedure == "usp_Telrinia_DeleteResource")
                        {
                            arParms = new System.Data.SqlClient.SqlParameter[] {
					            new System.Data.SqlClient.SqlParameter("@p_chrResourceID",System.Data.SqlDbType.VarChar), 
                                new System.Data.SqlClient.SqlParameter("@p_chrUpdater",System.Data.SqlDbType.NVarChar), 
                                new System.Data.SqlClient.SqlParameter("@p_intLang",System.Data.SqlDbType.Int)};

                            arParms[0].Value = row["ResourceID"].ToString().Trim();
                            arParms[1].Value = Session["TelriniaUsername"]==null?"":Session["TelriniaUsername"];            
                            arParms[2].Value = ((CultureInfo)Session["culInfo"]).LCID;     
                        }
                        if (storeProcedure == "usp_Telrinia_UpdateResource")
                        {
                            arParms = new System.Data.SqlClient.SqlParameter[] { 
				                new System.Data.SqlClient.SqlParameter("@p_chrResourceID",System.Data.SqlDbType.VarChar), 
				                new System.Data.SqlClient.SqlParameter("@p_intStatus",System.Data.SqlDbType.Int),
                                new System.Data.SqlClient.SqlParameter("@p_chrUpdater",System.Data.SqlDbType.NVarChar), 
                                new System.Data.SqlClient.SqlParameter("@p_intLang",System.Data.SqlDbType.Int)};

                            arParms[0].Value = row["ResourceID"].ToString().Trim();
                            // Status is 1 for "Enable" and 0 for any other action text, which here
                            // means "Disable".
                            arParms[1].Value = (((HtmlInputControl)txtButtonClick).Value == "Enable" ? 1 : 0);
                            arParms[2].Value = Session["TelriniaUsername"]==null?"":Session["TelriniaUsername"];            
                            arParms[3].Value = ((CultureInfo)Session["culInfo"]).LCID;     
                        }

                        // One database call is made per checked row; an exception stops the loop
                        // at that row.
                        dbObj.ExecuteNonQuery(storeProcedure, arParms);

                        break;
                }
            }

            // Clears the filter so the cached table's view shows every row again.
            dataview.RowFilter = "";

		}

        /// <summary>
        /// Emits client globals for the validation scripts. They hold the current filter values,
        /// whether each state box is ticked, and three arrays with one "clientID;value" entry per
        /// rendered row (resource ID, Selected and InUsed). hidden_Selected holds the number of
        /// checked rows. When any row is unchecked, the method also resets the select-all header to
        /// unticked.
        /// </summary>
        private void rsrClientValidateScripts(DevExpress.Web.ASPxGrid.ASPxGrid Grid)
		{
			int count = 0;
            string gridSelectedScript = "";
            string gridSelectedCbScript = "";
            string gridOfflineScript = "";

			string clientScript = "<script language=JavaScript>\n";

            // Filter values pass through JsStringContent, so quotes in user input cannot close the
            // single-quoted literals. gblResourceID holds the address filter text.
            clientScript += "var gblResourceID = '"+ JsStringContent(txtAddress.Text) + "';\n";
            clientScript += "var gblStatus = '" + JsStringContent(ddlStatus.SelectedValue) + "';\n";
			clientScript += "var gblResourceDesc = '" + JsStringContent(txtResourceDesc.Text) + "';\n";
            clientScript += "var gblRole = '" + JsStringContent(ddlRole.SelectedValue) + "';\n";
            if (chkAvailable.Checked)
                clientScript += "var gblAvailable = true;\n";
            else
                clientScript += "var gblAvailable = false;\n";
            if (chkInUse.Checked)
                clientScript += "var gblInUse = true;\n";
            else
                clientScript += "var gblInUse = false;\n";
            if (chkDisconnect.Checked)
                clientScript += "var gblDisconnect = true;\n";
            else
                clientScript += "var gblDisconnect = false;\n";
            if (chkOffline.Checked)
                clientScript += "var gblOffline = true;\n";
            else
                clientScript += "var gblOffline = false;\n";
            clientScript += "var resource_Enable = new Array();\n";
            clientScript += "var resource_Select = new Array();\n";
            clientScript += "var resource_Offline = new Array();\n";
            clientScript += "var resource_SerialNumber = new Array();\n";

            // count numbers only data items, so array positions skip header and footer items; the
            // third data row writes index 2.
            for (int intLoopCounter = 0; intLoopCounter < Grid.Items.Count; intLoopCounter++)
            {
                if (Grid.Items[intLoopCounter].ItemType == DevExpress.Web.ASPxGrid.ItemType.AlternatingItem || Grid.Items[intLoopCounter].ItemType == DevExpress.Web.ASPxGrid.ItemType.Item)
                {
                    DevExpress.Web.ASPxGrid.ASPxGridItem item = Grid.Items[intLoopCounter];
                    string strChk = "chk" + Grid.Columns.ColumnByFieldName("Selected").Index;
                    gridSelectedScript = gridSelectedScript + "resource_SerialNumber[" + count + "] = \"" + ((CheckBox)item.FindControl(strChk)).ClientID + ";" + JsStringContent(item.Row.DataControllerRow["ResourceID"].ToString()) + "\";\n";
                    gridSelectedCbScript = gridSelectedCbScript + "resource_Select[" + count + "] = \"" + ((CheckBox)item.FindControl(strChk)).ClientID + ";" + item.Row.DataControllerRow["Selected"] + "\";\n";
                    gridOfflineScript = gridOfflineScript + "resource_Offline[" + count + "] = \"" + ((CheckBox)item.FindControl(strChk)).ClientID + ";" + item.Row.DataControllerRow["InUsed"] + "\";\n";
                    count++;
                }
            }

            // Any unchecked row in the whole view, not only on this page, sets the header back to
            // "uncheck", keeping select-all in step with manual unticks.
            if (objView.Count > 0)
            {
                objView.RowFilter = "Selected=false";

                if (objView.Count > 0)
                {
                    //create the header image for the column "Select all"
                    ixvevo.sam.templateColumns.HeaderImage headImage = new ixvevo.sam.templateColumns.HeaderImage();
                    headImage.ImageID = "uncheck";
                    headImage.ImageUrl = "img/uncheck.gif";

                    BoundTemplateColumn boundCol = new BoundTemplateColumn();
                    boundCol = ASPxGridRsrs.Columns[ASPxGridRsrs.Columns.Count - 1] as BoundTemplateColumn;
                    boundCol.HeaderTemplate = headImage;
                    boundCol.HeaderText = "uncheck";
                }
                // With Selected=true the count becomes the number of checked rows for
                // hidden_Selected; with an empty view the unfiltered count of 0 is used.
                objView.RowFilter = "Selected=true";
            }

            clientScript += "var hidden_Selected = " + objView.Count + ";\n";

            clientScript = clientScript + gridSelectedScript + gridSelectedCbScript + gridOfflineScript + "</script>\n";

            if (!IsClientScriptBlockRegistered("resourceclientValidation"))
            {
                RegisterClientScriptBlock("resourceclientValidation", clientScript);
            }

            // Clears the filter on the session-cached table's view so later requests see every
            // row.
            objView.RowFilter = "";
        }

        /// <summary>
        /// Searches with the filter controls, then caches and binds the result, and reapplies the
        /// saved column order when its cookie exists. Page_Load calls it for auto-refresh, and
        /// PopulateGrids calls it with null arguments.
        /// </summary>
        private void SrsSearch_Click(object sender, System.EventArgs e)
        {
            System.Data.SqlClient.SqlParameter[] sqlParams = resourceParams();

            try
            {
                BuildView("usp_Telrinia_SearchResources", sqlParams);
            }
            catch (EDAE_Exception ex)
            {
                lblResourceError.Visible = true;
                lblResourceError.Text = ex.Message;
                ixvevo.sam.SystemEventLogs.EventLogs thisLog = new ixvevo.sam.SystemEventLogs.EventLogs();
                thisLog.WriteEventLogs(LogLevels.logERROR, ex.Message);
            }

            // Marks that a search ran, so PreRender shows the empty-result text when no rows came
            // back. It is set even after an error.
            lblResult.Text = "search";

            // Clears the auto-refresh marker so the hidden field does not post it again with the
            // next, user-started postback.
            if (((System.Web.UI.HtmlControls.HtmlInputControl)txtButtonClick).Value == "AutoRefresh")
            {
                ((System.Web.UI.HtmlControls.HtmlInputControl)txtButtonClick).Value = "";
            }

            if (Request.Cookies["rsrsColumnOrder"] != null)
            {
                ASPxGrid_SetColumnOrder("rsrsColumnOrder");
            }

        }

        /// <summary>
        /// Saves the browser ticks before a column move so they are kept when the grid re-renders.
        /// </summary>
        private void ASPxGridRsrs_ColumnMoving(object source, DevExpress.Web.ASPxGrid.ColumnMovingEventArgs e)
        {
            PostAllChanges(ASPxGridRsrs);
        }

        /// <summary>
        /// Saves the visible ticks, then treats a click on the column at visible index 0, where
        /// PreRender keeps Selected, as select-all. Header text "uncheck" ticks every row and
        /// switches the header to "check"; any other text unticks every row and switches it back.
        /// </summary>
        private void ASPxGridRsrs_HeaderClick(object source, DevExpress.Web.ASPxGrid.HeaderClickEventArgs e)
        {
            PostAllChanges(ASPxGridRsrs);

            if (e.Column.VisibleIndex == 0)
            {
                ixvevo.sam.templateColumns.HeaderImage headImage = new ixvevo.sam.templateColumns.HeaderImage();
                if (e.Column.HeaderText =="uncheck")
                {
                    PostAllChanges(ASPxGridRsrs, true);
                    headImage.ImageID = "check";
                    headImage.ImageUrl = "img/check.gif";
                    ((BoundTemplateColumn)e.Column).HeaderTemplate = headImage;
                    e.Column.HeaderText = "check";
                }
                else
                {
                    PostAllChanges(ASPxGridRsrs, false);
                    headImage.ImageID = "uncheck";
                    headImage.ImageUrl = "img/uncheck.gif";
                    ((BoundTemplateColumn)e.Column).HeaderTemplate = headImage;
                    e.Column.HeaderText = "uncheck";
                }
            }
        }

        // Shows only the columns chosen on ResourceView.aspx (cookie RsrsColumns), once that page has set them.
        private void ASPxGrid_SetDisplayedColumns()
        {
            // The cookie value is split on "|" and compared in lower case. "Description|Roles"
            // becomes "|description|roles|", and a field stays shown only if "|field|" occurs in
            // it.
            if (Request.Cookies["RsrsColumns"] == null)
                return;
            string strShown = "|" + new ixvevo.sam.BAMCookies.Cookie().ReturnCookie("RsrsColumns", "displayedColumns").ToLower() + "|";
            for (int intLoopCounter = 0; intLoopCounter < ASPxGridRsrs.Columns.Count; intLoopCounter++)
            {
                // The cast expects every column to be a BoundColumn with a DataField.
                string strField = ((BoundColumn)ASPxGridRsrs.Columns[intLoopCounter]).DataField;
                // The link and check columns are never hidden by this list.
                if (strField == "Selected" || strField == "ResourceImg")
                    continue;
                // Unlisted fields, and REB while m_REBShow is 0, get -100. A listed field that was
                // hidden gets its position in the column collection back, so the fourth column
                // gets index 3, while columns already visible keep theirs.
                if (strShown.IndexOf("|" + strField.ToLower() + "|") < 0 || (strField == "REB" && m_REBShow == 0))
                    ASPxGridRsrs.Columns[intLoopCounter].VisibleIndex = -100;
                else if (ASPxGridRsrs.Columns[intLoopCounter].VisibleIndex < 0)
                    ASPxGridRsrs.Columns[intLoopCounter].VisibleIndex = intLoopCounter;
            }
        }

        private void ASPxGridRsrs_PreRender(object sender, EventArgs e)
        {
            // Column visibility is applied first, so the order saved below already includes it.
            ASPxGrid_SetDisplayedColumns();

            if (ASPxGridRsrs.Rows.Count>0)
            {
                // Collects the browser ticks into Selected before any operation reads them.
                PostAllChanges(ASPxGridRsrs);
            }
            ixvevo.sam.BAMCookies.Cookie thisCookie = new ixvevo.sam.BAMCookies.Cookie();
            bool colChanged = false;
            string colID = "";
            string colValue = "";

            // The whole block is skipped after an error shown earlier in this request, including
            // operations and client scripts.
            if (!lblResourceError.Visible)
            {
                // A moved check column is forced back to index 0, and the order is not saved this
                // time. Only when it is already first are the positions compared with the cookie.
                if (ASPxGridRsrs.Columns.ColumnByFieldName("Selected").VisibleIndex != 0)
                {
                    ASPxGridRsrs.Columns.ColumnByFieldName("Selected").VisibleIndex = 0;
                }
                else
                {
                    // Builds the same comma-joined header and index lists as Page_Load and flags a
                    // change when any column's index differs from its cookie entry. Nothing is
                    // compared when the grid has no rows.
                    for (int intLoopCounter = 0; intLoopCounter < ASPxGridRsrs.Columns.Count && ASPxGridRsrs.Rows.Count > 0; intLoopCounter++)
                    {
                        colID += (colID.Length > 0 ? "," + ASPxGridRsrs.Columns[intLoopCounter].HeaderText.ToString() : ASPxGridRsrs.Columns[intLoopCounter].HeaderText.ToString());
                        colValue += (colValue.Length > 0 ? "," + ASPxGridRsrs.Columns[intLoopCounter].VisibleIndex.ToString() : ASPxGridRsrs.Columns[intLoopCounter].VisibleIndex.ToString());
                        string prevValue = thisCookie.ReturnCookie("rsrsColumnOrder", ASPxGridRsrs.Columns[intLoopCounter].HeaderText.ToString());
                        if (prevValue != ASPxGridRsrs.Columns[intLoopCounter].VisibleIndex.ToString())
                            colChanged = true;
                    }
                }

                // The cookie is rewritten only when an index changed.
                if (colChanged && colID.Length > 0)
                {
                    colChanged = thisCookie.CreateCookie("rsrsColumnOrder", colID, colValue, 356);
                }
                

                // An nPSize query value sets the page size directly, and an nP value sets the page
                // index.
                if (Request.QueryString["nPSize"] != null)
                {
                    ASPxGridRsrs.PageSize = Convert.ToInt32(m_GridPageSize);
                }

                if (Request.QueryString["nP"] != null)
                {
                    ASPxGridRsrs.CurrentPageIndex = Convert.ToInt32(Request.QueryString["nP"]);
                }

                // Each known action text is mapped to the key that ProcessSelectedResources
                // switches on. "Synchronize" keeps its name, and the four forced commands and
                // "Send Message" become "ForcedOperation". "Delete", "Enable"/"Disable" and "Asset
                // Group Assignment" become their stored procedures.
                if (((System.Web.UI.HtmlControls.HtmlInputControl)txtButtonClick).Value == "Enable" || ((System.Web.UI.HtmlControls.HtmlInputControl)txtButtonClick).Value == "Disable" ||
                    ((System.Web.UI.HtmlControls.HtmlInputControl)txtButtonClick).Value == "Delete" || ((System.Web.UI.HtmlControls.HtmlInputControl)txtButtonClick).Value == "Synchronize" || 
                    ((System.Web.UI.HtmlControls.HtmlInputControl)txtButtonClick).Value == "Disconnect User" || ((System.Web.UI.HtmlControls.HtmlInputControl)txtButtonClick).Value == "Logoff User"
                    || ((System.Web.UI.HtmlControls.HtmlInputControl)txtButtonClick).Value == "Restart" || ((System.Web.UI.HtmlControls.HtmlInputControl)txtButtonClick).Value=="Shutdown" 
                    || ((System.Web.UI.HtmlControls.HtmlInputControl)txtButtonClick).Value == "Send Message" || ((System.Web.UI.HtmlControls.HtmlInputControl)txtButtonClick).Value == "Asset Group Assignment")
                {
                    String strStore = "";

                    if (((HtmlInputControl)txtButtonClick).Value == "Synchronize")
                    {
                        strStore = "Synchronize";
                    }
                    else if (((HtmlInputControl)txtButtonClick).Value == "Disconnect User" || ((HtmlInputControl)txtButtonClick).Value == "Logoff User" || ((HtmlInputControl)txtButtonClick).Value == "Restart" 
                        || ((HtmlInputControl)txtButtonClick).Value == "Shutdown" || ((HtmlInputControl)txtButtonClick).Value == "Send Message")
                    {
                        strStore = "ForcedOperation";
                    }
                    else if (((HtmlInputControl)txtButtonClick).Value == "Delete")
                    {
                        strStore = "usp_Telrinia_DeleteResource";
                    }
                    else if (((HtmlInputControl)txtButtonClick).Value == "Enable" || ((HtmlInputControl)txtButtonClick).Value == "Disable")
                    {
                        strStore = "usp_Telrinia_UpdateResource";
                    }
                    else if (((HtmlInputControl)txtButtonClick).Value == "Asset Group Assignment")
                    {
                        strStore = "usp_sam_AddResourceResourceGroups";
                    }
                    
                   try
                    {
                        // Errors, including logon, impersonation and remoting failures, are shown
                        // on the page and written to the event log instead of failing the request.
                        ProcessSelectedResources(objView, strStore);
                    }
                    catch (Exception ex)
                    {
                        lblResourceError.Visible = true;
                        lblResourceError.Text = ex.Message;
                        ixvevo.sam.SystemEventLogs.EventLogs thisLog = new ixvevo.sam.SystemEventLogs.EventLogs();
                        thisLog.WriteEventLogs(LogLevels.logERROR, ex.Message);
                    }

                    if (objView.Count > 0)
                    {
                        objView.Dispose();
                        Resources_BindGrid(objView, true);
                    }

                    ((HtmlInputControl)txtMessage).Value = "";
                    ((HtmlInputControl)txtTimeout).Value = "";
                    ((HtmlInputControl)txtButtonClick).Value = "";
                    ((HtmlInputControl)txtMessageTitle).Value = "";

                    // The action fields were emptied above so the next postback does not carry
                    // them again. The header returns to unticked because the fresh search below
                    // starts with every row unselected.
                    ixvevo.sam.templateColumns.HeaderImage headImage = new ixvevo.sam.templateColumns.HeaderImage();
                    headImage.ImageID = "uncheck";
                    headImage.ImageUrl = "img/uncheck.gif";
                    BoundTemplateColumn boundCol = new BoundTemplateColumn();
                    boundCol = ASPxGridRsrs.Columns[ASPxGridRsrs.Columns.Count - 1] as BoundTemplateColumn;
                    boundCol.HeaderTemplate = headImage;
                    boundCol.HeaderText = "uncheck";
                    System.Data.SqlClient.SqlParameter[] sqlParams = resourceParams();
                    // A new search with the current filters shows the operation's effect and
                    // replaces the cached DataSet.
                    BuildView("usp_Telrinia_SearchResources", sqlParams);

                    PostAllChanges(ASPxGridRsrs);

                    if (ASPxGridRsrs.Rows.Count>0)
                    {
                        if ((ASPxGridRsrs.Rows.Count / this.gridPaging.PageSize) > this.gridPaging.CurrentPageIndex)
                        {
                            this.ASPxGridRsrs.CurrentPageIndex = this.gridPagingTop.CurrentPageIndex;
                            this.ASPxGridRsrs.CurrentPageIndex = this.gridPaging.CurrentPageIndex;
                        }
                        else if ((ASPxGridRsrs.Rows.Count % this.gridPaging.PageSize) > 0)
                        {
                            this.ASPxGridRsrs.CurrentPageIndex = this.gridPagingTop.CurrentPageIndex;
                            this.ASPxGridRsrs.CurrentPageIndex = this.gridPaging.CurrentPageIndex;
                        }
                    }
                }


                // Client globals are generated from the final bound rows.
                rsrClientValidateScripts(ASPxGridRsrs);
            }

            // Both pagers copy the page count, size, row total and current index from the grid;
            // BuildPaging gets 0 for the top pager and 1 for the bottom one.
            this.gridPagingTop.PageCount = ASPxGridRsrs.PageCount;
            this.gridPagingTop.PageSize = ASPxGridRsrs.PageSize;
            this.gridPagingTop.TotalRowCount = ASPxGridRsrs.Rows.Count;
            this.gridPagingTop.CurrentPageIndex = ASPxGridRsrs.CurrentPageIndex;
            this.gridPagingTop.BuildPaging(0);

            this.gridPaging.PageCount = ASPxGridRsrs.PageCount;
            this.gridPaging.PageSize = ASPxGridRsrs.PageSize;
            this.gridPaging.TotalRowCount = ASPxGridRsrs.Rows.Count;
            this.gridPaging.CurrentPageIndex = ASPxGridRsrs.CurrentPageIndex;
            this.gridPaging.BuildPaging(1);



            // The empty-result text appears only after a search; a postback that merely shows no
            // rows leaves the label hidden.
            if (lblResult.Text == "search" && ASPxGridRsrs.Rows.Count == 0)
            {
                lblResult.Text = Global.RM.GetString("sys_EmptyResult");
                lblResult.Visible = true;
            }

            // Everything below the filters is hidden when there are no rows. With rows the bottom
            // controls appear, and the top pager and operations appear only when the grid's height
            // value is above 350.
            ASPxGridRsrs.Visible = (ASPxGridRsrs.Rows.Count > 0 ? true : false);
            gridPagingTop.Visible = false;
            gridPaging.Visible = false;
            lblAutoRefresh.Visible = false;
            ddlRefUnitTime.Visible = false;
            btnAutoRefresh.Visible = false;
            btnTopGo.Visible = false;
            btnGo.Visible = false;
            lblOperation.Visible = false;
            lblTopOperation.Visible = false;
            ddlOperations.Visible = false;
            ddlTopOperations.Visible = false;

            if (ASPxGridRsrs.Rows.Count > 0)
            {
                gridPaging.Visible = true;
                lblAutoRefresh.Visible = true;
                ddlRefUnitTime.Visible = true;
                btnAutoRefresh.Visible = true;
                btnGo.Visible = true;
                lblOperation.Visible = true;
                ddlOperations.Visible = true;

                if (ASPxGridRsrs.Height.Value > 350)
                {
                    gridPagingTop.Visible = true;
                    lblTopOperation.Visible = true;
                    ddlTopOperations.Visible = true;
                    btnTopGo.Visible = true;
                }
            }
        }

        /// <summary>
        /// When the page size changes and rows exist, the first row is focused.
        /// </summary>
        private void ASPxGridRsrs_PageSizeChanging(object source, DevExpress.Web.ASPxGrid.PageSizeEventArgs e)
        {
            if (ASPxGridRsrs.Rows.Count>0)
            {
                ASPxGridRsrs.FocusedRow = ASPxGridRsrs.Rows[0];
            }
        }

        /// <summary>
        /// Resets every header to the plain style, then highlights the column being sorted so only
        /// that header stands out.
        /// </summary>
        private void ASPxGridRsrs_ColumnSorting(object source, DevExpress.Web.ASPxGrid.ColumnSortingEventArgs e)
        {
            for (int i = 0; i < ASPxGridRsrs.Columns.Count; i++)
            {
                ASPxGridRsrs.Columns[i].HeaderStyle.BackColor = Color.FromArgb(150, 143, 137);
                ASPxGridRsrs.Columns[i].HeaderStyle.BorderStyle = BorderStyle.Outset;
                ASPxGridRsrs.Columns[i].HeaderStyle.ForeColor = Color.White;
            }
            e.Column.HeaderStyle.BackColor = Color.FromArgb(153, 204, 255);
            e.Column.HeaderStyle.ForeColor = Color.Black;
        }
	}
}
