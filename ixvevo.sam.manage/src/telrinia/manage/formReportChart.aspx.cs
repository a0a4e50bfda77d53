/*
 * Renders a capacity report as two line charts and a data grid, and can export the rows as a
 * comma-separated UTF-16 file. On the first load, Page_Load reads the report code from the query
 * string and the filters from the posted form, then calls gridCreateColumns, reportParams, Display
 * and BuildView, in that order. BuildView runs the stored procedure and keeps the resulting
 * DataSet, the chosen report settings and the filter text in session state. On a later postback,
 * PopulateCharts reads those session values back and rebinds the charts and grid without querying
 * again. Session["SAMPG"] is set to "CReport" at the end of every load and decides whether a
 * postback queries again.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ixvevo.sam;
using Nevron.NChart;
using Nevron.NChartServer;
using Nevron.GraphicsCore;
using Nevron.Utility;
using Nevron.Standard;
using ixvevo.sam.SystemEventLogs;
using System.Globalization;

namespace telrinia.manage
{
    /// <summary>
    /// Holds the per-request report state in fields shared by all its methods. Page_Load must set
    /// m_Reports, m_TimeInterval and m_Graphs before BuildView or PopulateCharts bind anything.
    /// </summary>
    public class formReportChart : Page
    {
        /// <summary>
        /// Report code taken from the "RPs" query value or from session. The code compares it with
        /// "RCC", "RCT" and "RUS".
        /// </summary>
        protected string m_Reports;
        /// <summary>
        /// HTML summary of the chosen filters, with "&lt;br&gt;" between entries. It is shown in
        /// lblFilters, stored in session, and turned into plain lines by the CSV export.
        /// </summary>
        protected string m_Filters;
        /// <summary>
        /// Which charts to draw. Report_BindChart recognises "Both Capacities", "Minimum Capacity"
        /// and "Maximum Capacity".
        /// </summary>
        protected string m_Graphs;
        /// <summary>
        /// Time grouping such as "hour" or "day". It is also used as the name of the data column
        /// that supplies chart X values, the grid's first column and the first CSV field.
        /// </summary>
        protected string m_TimeInterval;
        /// <summary>
        /// "on" shows the grid and the save button in ASPxGridReport_PreRender, and any other value
        /// hides them. It comes from the chkRawData form field, which defaults to "off" when
        /// absent.
        /// </summary>
        protected string m_RawData = "on";
        /// <summary>
        /// Color names in the "Color [Name]" form produced by Color.ToString, filled by
        /// FillArrayColors. Chart series pick an entry by role index.
        /// </summary>
        protected ArrayList m_alColor;
        /// <summary>
        /// The chart currently being configured. ShowMinimumGraph and ShowMaximumGraph each
        /// overwrite it with their own control's first chart.
        /// </summary>
        protected Nevron.NChart.NChart m_Chart;
        protected bool m_newWindow;
        protected string[] roleArr;
        /// <summary>
        /// View over the first result table, which holds the report rows. Chart code narrows it
        /// with RowFilter for each role and then clears the filter again.
        /// </summary>
        protected System.Data.DataView objView;
        /// <summary>
        /// View over the second result table; each of its rows is one role, and each role becomes
        /// one chart series.
        /// </summary>
        protected System.Data.DataView objRole;

        protected HtmlForm frmSignout;
        protected HtmlForm frmReportChart;

        protected ixvevo.sam.manage.mastHead p_Header;
        protected ixvevo.sam.manage.tabStrip menu;

        protected Label lblTitle;
        protected Label lblReportError;
        protected CheckBox chkShowDataLabel;
        protected HtmlInputButton btnReturn;
        protected NChartServerControl NChartMinReport;
        protected NChartServerControl NChartMaxReport;
        protected Button btnSaveToFile;
        protected DevExpress.Web.ASPxGrid.ASPxGrid ASPxGridReport;
        protected HtmlInputHidden txtButtonClick;
        protected DropDownList ddlColorDropDownList;
        protected Label lblNoteL;
        protected Label lblNote;
        protected Label lblFiltersL;
        protected Label lblFilters;
        protected Label lblCopyright;
        protected Label lblHelp;

        /// <summary>
        /// Builds m_alColor by walking KnownColor values 0 through 167. It skips system colors and
        /// a fixed list of named colors such as White, Ivory and Transparent. The order follows the
        /// enum, so role i always gets the same color on every request.
        /// </summary>
        private void FillArrayColors()
        {
            this.m_alColor = new ArrayList();
            int colorIndex = 0;

            // The bound is inclusive, so 168 enum values are tried.
            while (colorIndex <= 167)
            {
                Color color = Color.FromKnownColor((KnownColor)colorIndex);

                if (color.IsSystemColor == false && 
                    color.ToString() != ("Color [0]") &&
                    color.ToString() != ("Color [Ivory]") &&
                    color.ToString() != ("Color [Snow]") &&
                    color.ToString() != ("Color [White]") &&
                    color.ToString() != ("Color [Transparent]") &&
                    color.ToString() != ("Color [AntiqueWhite]") &&
                    color.ToString() != ("Color [AliceBlue]") &&
                    color.ToString() != ("Color [Azure]") &&
                    color.ToString() != ("Color [Aqua]") &&
                    color.ToString() != ("Color [Beige]") &&
                    color.ToString() != ("Color [Aquamarine]") &&
                    color.ToString() != ("Color [Bisque]") &&
                    color.ToString() != ("Color [BlanchedAlmond]") &&
                    color.ToString() != ("Color [BurlyWood]")
                    )
                {
                    // The "Color [Name]" text is stored rather than the Color itself.
                    // ColorFromString turns it back into a Color by comparing with the same
                    // ToString form.
                    m_alColor.Add(color.ToString());
                }
                colorIndex++;
            }
        }

        /// <summary>
        /// Finds the Color whose ToString equals the given text by scanning the same KnownColor
        /// range as FillArrayColors. For example, "Color [Red]" matches KnownColor.Red.
        /// </summary>
        private Color ColorFromString(string stringColor)
        {
            //Loop through all of known color s
            int colorIndex = 0;

            while (colorIndex <= 167)
            {
                Color color = Color.FromKnownColor(((KnownColor)(colorIndex)));

                if (color.ToString() == stringColor)
                {
                    return color;
                }
                colorIndex++;
            }
            // If nothing in the range matches, Blue is returned, so the series still gets a color.
            return Color.FromKnownColor(KnownColor.Blue);
        }

        /// <summary>
        /// Copies the posted filter fields into session and builds the HTML filter summary from
        /// them. BuildView reads these session keys, so this must run before it on the first load.
        /// It also stores the selected role list for BuildView's XML.
        /// </summary>
        private void Display()
        {
            // RCC and RCT use dates and thresholds. Every other code takes the else branch, which
            // reads only status, type and the logical-count option.
            if (m_Reports == "RCC" || m_Reports == "RCT")
            {
                // Request.Form values are dereferenced directly, so these fields must be present
                // in the posted form.
                Session["txtFrom"] = Request.Form["txtFrom"].ToString();
                Session["txtTo"] = Request.Form["txtTo"].ToString();
                Session["ddlStatus"] = Request.Form["ddlStatus"].ToString();
                Session["ddlType"] = Request.Form["ddlType"].ToString();

                Session["txtMinThreshold"] = Request.Form["txtMinThreshold"].ToString();
                Session["txtMaxThreshold"] = Request.Form["txtMaxThreshold"].ToString();

                // User-entered values are HTML-encoded before being placed in HTML that is shown
                // as label text.
                this.m_Filters = ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_From") + ": " + Server.HtmlEncode(Session["txtFrom"].ToString()) + " ";
                // An empty To value is shown as the localized "current" word instead of a date.
                this.m_Filters += Session["txtTo"].ToString() == "" ? ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_To") + ": " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Current") + "<br>" : ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_To") + ": " + Server.HtmlEncode(Session["txtTo"].ToString()) + "<br>";

                // Status uses three choices: "-1" shows Both, "0" shows No, and any other value
                // shows Yes. Type is summarised below in the same way.
                if (Session["ddlStatus"].ToString() == "-1")
                {
                    this.m_Filters += ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_Status") + ": " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Both") + "<br>";
                }
                else if (Session["ddlStatus"].ToString() == "0")
                {
                    this.m_Filters += ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_Status") + ": " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_No") + "<br>";
                }
                else
                {
                    this.m_Filters += ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_Status") + ": " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Yes") + "<br>";
                }

                if (Session["ddlType"].ToString() == "-1")
                {
                    this.m_Filters += ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_Type") + ": " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Both") + "<br>";
                }
                else if (Session["ddlType"].ToString() == "0")
                {
                    this.m_Filters += ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_Type") + ": " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_No") + "<br>";
                }
                else
                {
                    this.m_Filters += ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_Type") + ": " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Yes") + "<br>";
                }
                // Thresholds are shown with a "%" suffix, so a posted 80 appears as "80%".
                this.m_Filters += ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_MinThreshold") + ": " + Server.HtmlEncode(Session["txtMinThreshold"].ToString()) + "%<br>";
                this.m_Filters += ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_MaxThreshold") + ": " + Server.HtmlEncode(Session["txtMaxThreshold"].ToString()) + "%<br>";
                lblNote.Text = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_NoteRCC");
                lblNote.Font.Bold = true;
                if (this.m_Reports == "RCC")
                {
                    lblTitle.Text = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_RCC");
                }
                else
                {
                    lblTitle.Text = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_RCT");
                }
            }
            else
            {
                Session["ddlStatus"] = Request.Form["ddlStatus"].ToString();
                Session["ddlType"] = Request.Form["ddlType"].ToString();
                // A missing radio value is stored as 0, so the later Convert calls never see null.
                Session["rdbRrsCount"] = (Request.Form["rdbRrsCount"] == null ? 0 : Convert.ToInt32(Request.Form["rdbRrsCount"]));

                lblTitle.Text = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_RUS");
                lblNote.Text = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_NoteRUS");
                lblNote.Font.Bold = true;
                if (Session["ddlStatus"].ToString() == "-1")
                {
                    this.m_Filters = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_Status") + ": " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Both") + "<br>";
                }
                else if (Session["ddlStatus"].ToString() == "0")
                {
                    this.m_Filters = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_Status") + ": " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_No") + "<br>";
                }
                else
                {
                    this.m_Filters = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_Status") + ": " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Yes") + "<br>";
                }

                if (Session["ddlType"].ToString() == "-1")
                {
                    this.m_Filters += ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_Type") + ": " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Both") + "<br>";
                }
                else if (Session["ddlType"].ToString() == "0")
                {
                    this.m_Filters += ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_Type") + ": " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_No") + "<br>";
                }
                else
                {
                    this.m_Filters += ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_Type") + ": " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Yes") + "<br>";
                }

                // A count of 0 is shown as No and 1 as Yes; any other value also shows No. This
                // last entry has no trailing "<br>".
                if (Convert.ToInt32(Session["rdbRrsCount"]) == 0)
                {
                    this.m_Filters += ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Logical") + ": " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_No") + "<br>";
                }
                else
                {
                    this.m_Filters += Convert.ToInt32(Session["rdbRrsCount"]) == 1 ?
                        ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Logical") + ": " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Yes") :
                        ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Logical") + ": " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_No");
                }
            }

            // The list box posts its selections as one comma-joined value, so "A,B" becomes the
            // array {"A","B"}. With nothing selected, the session entry is cleared and BuildView
            // sends no roles.
            if (Request.Form["lsbRoles"] != null)
            {
                roleArr = Request.Form["lsbRoles"].ToString().Split(',');
                Session["roleArr"] = roleArr;
            }
            else
            {
                Session["roleArr"] = null;
            }
            Session["Filters"] = this.m_Filters;
            this.lblFilters.Text = this.m_Filters;
        }

        /// <summary>
        /// Creates the stored-procedure parameter array whose slot positions BuildView fills by
        /// index. RCC and RCT get 14 slots and RUS gets 11; any other code gets an empty array.
        /// </summary>
        private System.Data.SqlClient.SqlParameter[] reportParams()
        {
            System.Data.SqlClient.SqlParameter[] parms = new System.Data.SqlClient.SqlParameter[0];
            if (m_Reports == "RCC" || m_Reports == "RCT")
            {
                parms = new System.Data.SqlClient.SqlParameter[14];
                parms[0] = new System.Data.SqlClient.SqlParameter("@p_chrReport", System.Data.SqlDbType.VarChar);
                parms[1] = new System.Data.SqlClient.SqlParameter("@p_chrFrom", System.Data.SqlDbType.VarChar);
                parms[2] = new System.Data.SqlClient.SqlParameter("@p_chrTo", System.Data.SqlDbType.VarChar);
                parms[3] = new System.Data.SqlClient.SqlParameter("@p_intStatus", System.Data.SqlDbType.Int);
                parms[4] = new System.Data.SqlClient.SqlParameter("@p_intRoleType", System.Data.SqlDbType.Int);
                parms[5] = new System.Data.SqlClient.SqlParameter("@p_chrMinThreshold", System.Data.SqlDbType.VarChar);
                parms[6] = new System.Data.SqlClient.SqlParameter("@p_chrMaxThreshold", System.Data.SqlDbType.VarChar);
                parms[7] = new System.Data.SqlClient.SqlParameter("@p_intLogicalCount", System.Data.SqlDbType.Int);
                parms[8] = new System.Data.SqlClient.SqlParameter("@p_txtRoleXML", System.Data.SqlDbType.NText);
                parms[9] = new System.Data.SqlClient.SqlParameter("@p_intRCType", System.Data.SqlDbType.Int);
                // Slots 10 to 12 are created only for RCT; BuildView writes to them only when the
                // report is RCT.
                if (m_Reports == "RCT")
                {
                    parms[10] = new System.Data.SqlClient.SqlParameter("@p_chrTimeInterval", System.Data.SqlDbType.VarChar);
                    parms[11] = new System.Data.SqlClient.SqlParameter("@p_intRawData", System.Data.SqlDbType.Int);
                    parms[12] = new System.Data.SqlClient.SqlParameter("@p_chrGraph", System.Data.SqlDbType.VarChar);
                }
                // The language slot is index 13 here but index 10 in the RUS array. BuildView
                // writes the LCID to the matching index for each report.
                parms[13] = new System.Data.SqlClient.SqlParameter("@p_intLang", System.Data.SqlDbType.Int);
            }
            else if (m_Reports == "RUS")
            {
                parms = new System.Data.SqlClient.SqlParameter[11];
                parms[0] = new System.Data.SqlClient.SqlParameter("@p_chrReport", System.Data.SqlDbType.VarChar);
                parms[1] = new System.Data.SqlClient.SqlParameter("@p_chrFrom", System.Data.SqlDbType.VarChar);
                parms[2] = new System.Data.SqlClient.SqlParameter("@p_chrTo", System.Data.SqlDbType.VarChar);
                parms[3] = new System.Data.SqlClient.SqlParameter("@p_intStatus", System.Data.SqlDbType.Int);
                parms[4] = new System.Data.SqlClient.SqlParameter("@p_intRoleType", System.Data.SqlDbType.Int);
                parms[5] = new System.Data.SqlClient.SqlParameter("@p_chrMinThreshold", System.Data.SqlDbType.VarChar);
                parms[6] = new System.Data.SqlClient.SqlParameter("@p_chrMaxThreshold", System.Data.SqlDbType.VarChar);
                parms[7] = new System.Data.SqlClient.SqlParameter("@p_intLogicalCount", System.Data.SqlDbType.Int);
                parms[8] = new System.Data.SqlClient.SqlParameter("@p_txtRoleXML", System.Data.SqlDbType.NText);
                parms[9] = new System.Data.SqlClient.SqlParameter("@p_intRCType", System.Data.SqlDbType.Int);
                parms[10] = new System.Data.SqlClient.SqlParameter("@p_intLang", System.Data.SqlDbType.Int);
            }

            return parms;
        }

        /// <summary>
        /// Runs the named stored procedure with the given parameters through the project's database
        /// class and returns the DataSet it produces.
        /// </summary>
        private DataSet dsExecuteQuery(string storeProcedure, System.Data.SqlClient.SqlParameter[] arParms)
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            ixvevo.sam.database objDB = new ixvevo.sam.database();

            ds = objDB.ExecuteQuery(storeProcedure, arParms);
            return ds;
        }


        /// <summary>
        /// Sets up the minimum-capacity chart and adds one line series per role. Each series takes
        /// its Y values from Min_AvailableP and its X values from the column named by
        /// m_TimeInterval. It needs objView, objRole and m_alColor to be filled first.
        /// </summary>
        private void ShowMinimumGraph()
        {
            this.NChartMinReport.Height = Unit.Pixel(350);
            this.NChartMinReport.Width = Unit.Pixel(550);

            NLegend legend = this.NChartMinReport.Legends.GetAt(0);
            legend.Data.ExpandMode = LegendExpandMode.None;
            this.m_Chart = this.NChartMinReport.Charts.GetAt(0);
            this.m_Chart.Axis(StandardAxis.Primary).Visible = false;
            this.m_Chart.Axis(StandardAxis.PrimaryValue).MajorGridLine.Color = Color.LightGray;
            this.m_Chart.Wall(ChartWallType.Back).Visible = false;
            this.m_Chart.Wall(ChartWallType.Left).Visible = false;
            this.m_Chart.MarginMode = MarginMode.Inner;
            // Inner margins keep the plot area at a fixed inset, leaving room for the header and
            // legend.
            this.m_Chart.Margins = new RectangleF(8, 15, 65, 70);
            NAxis valueAxis = this.m_Chart.Axis(StandardAxis.PrimaryValue);
            valueAxis.ScaleMode = AxisScaleMode.Fixed;
            valueAxis.ValueFormat.Format = ValueFormat.Number;
            NAxis timeAxis = this.m_Chart.Axis(StandardAxis.Bottom);
            timeAxis.ScaleMode = AxisScaleMode.Fixed;
            // Known intervals get a localized axis title. Any other value is shown as the raw
            // interval text.
            switch (m_TimeInterval)
            {
                case "hour":
                    timeAxis.Title = ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Hour");
                    break;
                case "day":
                    timeAxis.Title = ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Date");
                    break;
                case "week":
                    timeAxis.Title = ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Week");
                    break;
                case "month":
                    timeAxis.Title = ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Month");
                    break;
                default:
                    timeAxis.Title = m_TimeInterval;
                    break;
            }
            // The legend backplane is made half transparent so lines behind it stay visible.
            this.NChartMinReport.Legends.GetAt(0).Backplane.FillEffect.SetTransparencyPercent(50);

            for (int roleIndex = 0; roleIndex < objRole.Count; roleIndex++)
            {
                // Single quotes are doubled so a role name can be used inside a RowFilter literal;
                // for example, it's becomes 'it''s'.
                objView.RowFilter = "Role='" + objRole[roleIndex]["Role"].ToString().Replace("'", "''") + "'";

                NLineSeries lineSeries = new NLineSeries();
                // The new NLineSeries on the line above is replaced by the series the chart
                // creates. Only the chart-owned series is configured.
                lineSeries = (NLineSeries)this.m_Chart.Series.Add(SeriesType.Line);
                lineSeries.Name = objRole[roleIndex]["Role"].ToString();
                if (roleIndex > 0)
                {
                    // Every series after the first uses StackOverlap, so all roles are drawn
                    // against one shared value axis.
                    lineSeries.MultiLineMode = MultiLineMode.StackOverlap;
                }
                // The color is picked by role index. The first role gets the first color kept by
                // FillArrayColors, and so on.
                lineSeries.LineBorder.Color = ColorFromString(m_alColor[roleIndex].ToString());
                lineSeries.LineBorder.Width = 2;

                lineSeries.Values.FillFromDataView(objView, "Min_AvailableP");
                lineSeries.UseXValues = true;
                // X values are read by column name, so the result table must have a column named
                // exactly like the interval, such as "hour".
                lineSeries.XValues.FillFromDataView(objView, m_TimeInterval);

                DataLabelsMode labelsMode = chkShowDataLabel.Checked == true ? DataLabelsMode.DoubleValue : DataLabelsMode.None;
                lineSeries.DataLabels.Mode = labelsMode;

                // The filter is cleared so the next role, and later the grid binding, start from
                // all rows.
                objView.RowFilter = "";
            }

            NLabel header = this.NChartMinReport.Labels.AddHeader(ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_MinCapacity"));
            header.TextProps.Backplane.Visible = false;
            header.TextProps.HorzAlign = HorzAlign.Center;
            header.TextProps.VertAlign = VertAlign.Center;
            header.TextProps.FillEffect.SetSolidColor(Color.Navy);
            header.TextProps.Shadow.Type = ShadowType.Simple;
            header.HorizontalMargin = 2;
            header.VerticalMargin = 2;

            // The round-rect image frame and the khaki gradients are purely visual and are set the
            // same way on both charts.
            this.NChartMinReport.Background.FrameType = FrameType.Image;
            NImageFrame imageFrame = this.NChartMinReport.Background.ImageFrame;
            imageFrame.SetPredefinedFrameStyle(PredefinedImageFrame.RoundRect);
            imageFrame.FillEffect.SetGradient(GradientStyle.Linear, GradientVariant.SinFromCenter, Color.White, Color.DarkKhaki);
            imageFrame.BackgroundColor = Color.White;
            this.NChartMinReport.Background.FillEffect.SetGradient(GradientStyle.Linear,
                        GradientVariant.SinFromCorner,
                        Color.Ivory,
                        Color.Khaki);
        }

        /// <summary>
        /// Same setup as ShowMinimumGraph, but on the maximum-capacity control, with values from
        /// Max_ConsumedP and a different header. Here the bottom axis scale mode is set after the
        /// title.
        /// </summary>
        private void ShowMaximumGraph()
        {
            this.NChartMaxReport.Height = Unit.Pixel(350);
            this.NChartMaxReport.Width = Unit.Pixel(550);
            NLegend legend = this.NChartMaxReport.Legends.GetAt(0);
            legend.Data.ExpandMode = LegendExpandMode.None;
            this.m_Chart = this.NChartMaxReport.Charts.GetAt(0);
            this.m_Chart.Axis(StandardAxis.Primary).Visible = false;
            this.m_Chart.Axis(StandardAxis.PrimaryValue).MajorGridLine.Color = Color.LightGray;
            this.m_Chart.Wall(ChartWallType.Back).Visible = false;
            this.m_Chart.Wall(ChartWallType.Left).Visible = false;
            this.m_Chart.MarginMode = MarginMode.Inner;
            this.m_Chart.Margins = new RectangleF(8, 15, 65, 70);
            NAxis valueAxis = this.m_Chart.Axis(StandardAxis.PrimaryValue);
            valueAxis.ScaleMode = AxisScaleMode.Fixed;
            valueAxis.ValueFormat.Format = ValueFormat.Number;
            NAxis timeAxis = this.m_Chart.Axis(StandardAxis.Bottom);
            switch (m_TimeInterval)
            {
                case "hour":
                    timeAxis.Title = ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Hour");
                    break;
                case "day":
                    timeAxis.Title = ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Date");
                    break;
                case "week":
                    timeAxis.Title = ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Week");
                    break;
                case "month":
                    timeAxis.Title = ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Month");
                    break;
                default:
                    timeAxis.Title = m_TimeInterval;
                    break;
            }
            timeAxis.ScaleMode = AxisScaleMode.Fixed;
            this.NChartMaxReport.Legends.GetAt(0).Backplane.FillEffect.SetTransparencyPercent(50);

            for (int roleIndex = 0; roleIndex < objRole.Count; roleIndex++)
            {
                // The role name is quoted for RowFilter just as in ShowMinimumGraph.
                objView.RowFilter = "Role='" + objRole[roleIndex]["Role"].ToString().Replace("'", "''") + "'";

                NLineSeries lineSeries = new NLineSeries();
                lineSeries = (NLineSeries)this.m_Chart.Series.Add(SeriesType.Line);
                lineSeries.Name = objRole[roleIndex]["Role"].ToString();
                if (roleIndex > 0)
                {
                    lineSeries.MultiLineMode = MultiLineMode.StackOverlap;
                }
                lineSeries.LineBorder.Color = ColorFromString(m_alColor[roleIndex].ToString());
                lineSeries.LineBorder.Width = 2;
                // The maximum chart plots Max_ConsumedP, while the export writes it as a whole
                // percentage.
                lineSeries.Values.FillFromDataView(objView, "Max_ConsumedP");
                lineSeries.UseXValues = true;
                lineSeries.XValues.FillFromDataView(objView, m_TimeInterval);

                DataLabelsMode labelsMode = chkShowDataLabel.Checked == true ? DataLabelsMode.DoubleValue : DataLabelsMode.None;
                lineSeries.DataLabels.Mode = labelsMode;

                // Clearing the filter restores the full view for the next series and the grid.
                objView.RowFilter = "";
            }
            NLabel header = this.NChartMaxReport.Labels.AddHeader(ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_MaxCapacity"));
            header.TextProps.Backplane.Visible = false;
            header.TextProps.HorzAlign = HorzAlign.Center;
            header.TextProps.VertAlign = VertAlign.Center;
            header.TextProps.FillEffect.SetSolidColor(Color.Navy);
            header.TextProps.Shadow.Type = ShadowType.Simple;
            header.HorizontalMargin = 2;
            header.VerticalMargin = 2;

            this.NChartMaxReport.Background.FrameType = FrameType.Image;
            NImageFrame imageFrame = this.NChartMaxReport.Background.ImageFrame;
            imageFrame.SetPredefinedFrameStyle(PredefinedImageFrame.RoundRect);
            imageFrame.FillEffect.SetGradient(
                       GradientStyle.Linear,
                       GradientVariant.SinFromCenter,
                        Color.White,
                        Color.DarkKhaki);
            imageFrame.BackgroundColor = Color.White;
            this.NChartMaxReport.Background.FillEffect.SetGradient(GradientStyle.Linear,
                        GradientVariant.SinFromCorner,
                        Color.Ivory,
                        Color.Khaki);

        }

        /// <summary>
        /// Adds the grid columns. It adds an interval column for a known m_TimeInterval, then Date
        /// and Role columns, and five metric columns only for RCT. Sorting is by Date (index 0) and
        /// then by interval (index 1), both descending.
        /// </summary>
        private void gridCreateColumns()
        {
            // An interval other than hour, day, week or month adds no interval column. The grid
            // then starts with Date.
            switch (m_TimeInterval)
            {
                case "hour":
                    DevExpress.Web.ASPxGrid.BoundColumn hourColumn = new DevExpress.Web.ASPxGrid.BoundColumn();
                    hourColumn.HeaderText = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_TimeInterval") + " (" + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Hour") + ")";
                    hourColumn.DataField = "hour";
                    hourColumn.EnableHeaderDragging = false;
                    hourColumn.HeaderStyle.FixedWidth = true;
                    hourColumn.HeaderStyle.BorderStyle = BorderStyle.Outset;
                    hourColumn.HeaderStyle.BorderRight.Style = BorderStyle.Solid;
                    hourColumn.HeaderStyle.BorderRight.Width = Unit.Pixel(2);
                    hourColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
                    hourColumn.MinWidth = 2;
                    hourColumn.Width = Unit.Percentage(15);
                    hourColumn.ItemStyle.BorderRight.Style = BorderStyle.Solid;
                    hourColumn.ItemStyle.BorderRight.Width = Unit.Pixel(1);
                    hourColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                    // SortingIndex 1 makes this the secondary sort key after the Date column.
                    hourColumn.SortingIndex = 1;
                    hourColumn.SortingOrder = DevExpress.Web.ASPxDataControls.SortingOrder.Descending;
                    this.ASPxGridReport.Columns.Add(hourColumn);
                    break;
                case "day":
                    DevExpress.Web.ASPxGrid.BoundColumn dayColumn = new DevExpress.Web.ASPxGrid.BoundColumn();
                    dayColumn.HeaderText = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_TimeInterval") + " (" + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Day") + ")";
                    dayColumn.DataField = "day";
                    dayColumn.EnableHeaderDragging = false;
                    dayColumn.HeaderStyle.FixedWidth = true;
                    dayColumn.HeaderStyle.BorderStyle = BorderStyle.Outset;
                    dayColumn.HeaderStyle.BorderRight.Style = BorderStyle.Solid;
                    dayColumn.HeaderStyle.BorderRight.Width = Unit.Pixel(2);
                    dayColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
                    dayColumn.MinWidth = 3;
                    dayColumn.Width = Unit.Percentage(15);
                    dayColumn.ItemStyle.BorderRight.Style = BorderStyle.Solid;
                    dayColumn.ItemStyle.BorderRight.Width = Unit.Pixel(1);
                    dayColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                    dayColumn.SortingIndex = 1;
                    dayColumn.SortingOrder = DevExpress.Web.ASPxDataControls.SortingOrder.Descending;
                    this.ASPxGridReport.Columns.Add(dayColumn);
                    break;
                case "week":
                    DevExpress.Web.ASPxGrid.BoundColumn weekColumn = new DevExpress.Web.ASPxGrid.BoundColumn();
                    weekColumn.HeaderText = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_TimeInterval") + " (" + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Week") + ")";
                    weekColumn.DataField = "week";
                    weekColumn.EnableHeaderDragging = false;
                    weekColumn.HeaderStyle.FixedWidth = true;
                    weekColumn.HeaderStyle.BorderStyle = BorderStyle.Outset;
                    weekColumn.HeaderStyle.BorderRight.Style = BorderStyle.Solid;
                    weekColumn.HeaderStyle.BorderRight.Width = Unit.Pixel(2);
                    weekColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
                    weekColumn.MinWidth = 2;
                    weekColumn.Width = Unit.Percentage(15);
                    weekColumn.ItemStyle.BorderRight.Style = BorderStyle.Solid;
                    weekColumn.ItemStyle.BorderRight.Width = Unit.Pixel(1);
                    weekColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                    weekColumn.SortingIndex = 1;
                    weekColumn.SortingOrder = DevExpress.Web.ASPxDataControls.SortingOrder.Descending;
                    this.ASPxGridReport.Columns.Add(weekColumn);
                    break;
                case "month":
                    DevExpress.Web.ASPxGrid.BoundColumn monthColumn = new DevExpress.Web.ASPxGrid.BoundColumn();
                    monthColumn.HeaderText = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_TimeInterval") + " (" + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Month") + ")";
                    monthColumn.DataField = "month";
                    monthColumn.EnableHeaderDragging = false;
                    monthColumn.HeaderStyle.FixedWidth = true;
                    monthColumn.HeaderStyle.BorderStyle = BorderStyle.Outset;
                    monthColumn.HeaderStyle.BorderRight.Style = BorderStyle.Solid;
                    monthColumn.HeaderStyle.BorderRight.Width = Unit.Pixel(2);
                    monthColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
                    monthColumn.MinWidth = 2;
                    monthColumn.Width = Unit.Percentage(15);
                    monthColumn.ItemStyle.BorderRight.Style = BorderStyle.Solid;
                    monthColumn.ItemStyle.BorderRight.Width = Unit.Pixel(1);
                    monthColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                    monthColumn.SortingIndex = 1;
                    monthColumn.SortingOrder = DevExpress.Web.ASPxDataControls.SortingOrder.Descending;
                    this.ASPxGridReport.Columns.Add(monthColumn);
                    break;
            }

            DevExpress.Web.ASPxGrid.BoundColumn dateColumn = new DevExpress.Web.ASPxGrid.BoundColumn();
            dateColumn.HeaderText = ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Date");
            dateColumn.DataField = "Date";
            dateColumn.EnableHeaderDragging = false;
            dateColumn.HeaderStyle.FixedWidth = true;
            dateColumn.HeaderStyle.BorderStyle = BorderStyle.Outset;
            dateColumn.HeaderStyle.BorderRight.Style = BorderStyle.Solid;
            dateColumn.HeaderStyle.BorderRight.Width = Unit.Pixel(2);
            dateColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
            dateColumn.MinWidth = 4;
            dateColumn.Width = Unit.Percentage(10);
            dateColumn.ItemStyle.BorderRight.Style = BorderStyle.Solid;
            dateColumn.ItemStyle.BorderRight.Width = Unit.Pixel(1);
            dateColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            // SortingIndex 0 makes Date the primary sort key, newest first.
            dateColumn.SortingIndex = 0;
            dateColumn.SortingOrder = DevExpress.Web.ASPxDataControls.SortingOrder.Descending;
            this.ASPxGridReport.Columns.Add(dateColumn);

            DevExpress.Web.ASPxGrid.BoundColumn roleColumn = new DevExpress.Web.ASPxGrid.BoundColumn();
            roleColumn.HeaderText = ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_RoleName");
            roleColumn.DataField = "Role_Name";
            roleColumn.EnableHeaderDragging = false;
            roleColumn.HeaderStyle.FixedWidth = true;
            roleColumn.HeaderStyle.BorderStyle = BorderStyle.Outset;
            roleColumn.HeaderStyle.BorderRight.Style = BorderStyle.Solid;
            roleColumn.HeaderStyle.BorderRight.Width = Unit.Pixel(2);
            roleColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
            roleColumn.MinWidth = 64;
            roleColumn.Width = Unit.Percentage(25);
            roleColumn.ItemStyle.BorderRight.Style = BorderStyle.Solid;
            roleColumn.ItemStyle.BorderRight.Width = Unit.Pixel(1);
            roleColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            this.ASPxGridReport.Columns.Add(roleColumn);

            // The percentage and absolute capacity columns are added only for RCT. RCC and RUS
            // show just interval, date and role.
            if (this.m_Reports == "RCT")
            {
                DevExpress.Web.ASPxGrid.BoundColumn minAvailablePercentColumn = new DevExpress.Web.ASPxGrid.BoundColumn();
                minAvailablePercentColumn.HeaderText = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_gridRCC1") + " %";
                minAvailablePercentColumn.DataField = "Min_Available_P";
                minAvailablePercentColumn.EnableHeaderDragging = false;
                minAvailablePercentColumn.HeaderStyle.FixedWidth = true;
                minAvailablePercentColumn.HeaderStyle.BorderStyle = BorderStyle.Outset;
                minAvailablePercentColumn.HeaderStyle.BorderRight.Style = BorderStyle.Solid;
                minAvailablePercentColumn.HeaderStyle.BorderRight.Width = Unit.Pixel(2);
                minAvailablePercentColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
                minAvailablePercentColumn.MinWidth = 10;
                minAvailablePercentColumn.Width = Unit.Percentage(10);
                minAvailablePercentColumn.ItemStyle.BorderRight.Style = BorderStyle.Solid;
                minAvailablePercentColumn.ItemStyle.BorderRight.Width = Unit.Pixel(1);
                minAvailablePercentColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                this.ASPxGridReport.Columns.Add(minAvailablePercentColumn);

                DevExpress.Web.ASPxGrid.BoundColumn minAvailableColumn = new DevExpress.Web.ASPxGrid.BoundColumn();
                minAvailableColumn.HeaderText = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_gridRCC1");
                minAvailableColumn.DataField = "Min_Available";
                minAvailableColumn.EnableHeaderDragging = false;
                minAvailableColumn.HeaderStyle.FixedWidth = true;
                minAvailableColumn.HeaderStyle.BorderStyle = BorderStyle.Outset;
                minAvailableColumn.HeaderStyle.BorderRight.Style = BorderStyle.Solid;
                minAvailableColumn.HeaderStyle.BorderRight.Width = Unit.Pixel(2);
                minAvailableColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
                minAvailableColumn.MinWidth = 10;
                minAvailableColumn.Width = Unit.Percentage(10);
                minAvailableColumn.ItemStyle.BorderRight.Style = BorderStyle.Solid;
                minAvailableColumn.ItemStyle.BorderRight.Width = Unit.Pixel(1);
                minAvailableColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                this.ASPxGridReport.Columns.Add(minAvailableColumn);

                DevExpress.Web.ASPxGrid.BoundColumn maxConsumedPercentColumn = new DevExpress.Web.ASPxGrid.BoundColumn();
                maxConsumedPercentColumn.HeaderText = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_gridRCC2") + " %";
                maxConsumedPercentColumn.DataField = "Max_Consumed_P";
                maxConsumedPercentColumn.EnableHeaderDragging = false;
                maxConsumedPercentColumn.HeaderStyle.FixedWidth = true;
                maxConsumedPercentColumn.HeaderStyle.BorderStyle = BorderStyle.Outset;
                maxConsumedPercentColumn.HeaderStyle.BorderRight.Style = BorderStyle.Solid;
                maxConsumedPercentColumn.HeaderStyle.BorderRight.Width = Unit.Pixel(2);
                maxConsumedPercentColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
                maxConsumedPercentColumn.MinWidth = 10;
                maxConsumedPercentColumn.Width = Unit.Percentage(10);
                maxConsumedPercentColumn.ItemStyle.BorderRight.Style = BorderStyle.Solid;
                maxConsumedPercentColumn.ItemStyle.BorderRight.Width = Unit.Pixel(1);
                maxConsumedPercentColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                this.ASPxGridReport.Columns.Add(maxConsumedPercentColumn);

                DevExpress.Web.ASPxGrid.BoundColumn maxConsumedColumn = new DevExpress.Web.ASPxGrid.BoundColumn();
                maxConsumedColumn.HeaderText = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_gridRCC2");
                maxConsumedColumn.DataField = "Max_Consumed";
                maxConsumedColumn.EnableHeaderDragging = false;
                maxConsumedColumn.HeaderStyle.FixedWidth = true;
                maxConsumedColumn.HeaderStyle.BorderStyle = BorderStyle.Outset;
                maxConsumedColumn.HeaderStyle.BorderRight.Style = BorderStyle.Solid;
                maxConsumedColumn.HeaderStyle.BorderRight.Width = Unit.Pixel(2);
                maxConsumedColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
                maxConsumedColumn.MinWidth = 10;
                maxConsumedColumn.Width = Unit.Percentage(10);
                maxConsumedColumn.ItemStyle.BorderRight.Style = BorderStyle.Solid;
                maxConsumedColumn.ItemStyle.BorderRight.Width = Unit.Pixel(1);
                maxConsumedColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                this.ASPxGridReport.Columns.Add(maxConsumedColumn);

                DevExpress.Web.ASPxGrid.BoundColumn outOfResourceColumn = new DevExpress.Web.ASPxGrid.BoundColumn();
                outOfResourceColumn.HeaderText = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_gridRCC3");
                outOfResourceColumn.DataField = "Out_of_Resource";
                outOfResourceColumn.EnableHeaderDragging = false;
                outOfResourceColumn.HeaderStyle.FixedWidth = true;
                outOfResourceColumn.HeaderStyle.BorderStyle = BorderStyle.Outset;
                outOfResourceColumn.HeaderStyle.BorderRight.Style = BorderStyle.Solid;
                outOfResourceColumn.HeaderStyle.BorderRight.Width = Unit.Pixel(2);
                outOfResourceColumn.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
                outOfResourceColumn.MinWidth = 10;
                outOfResourceColumn.Width = Unit.Percentage(10);
                outOfResourceColumn.ItemStyle.BorderRight.Style = BorderStyle.Solid;
                outOfResourceColumn.ItemStyle.BorderRight.Width = Unit.Pixel(1);
                outOfResourceColumn.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                this.ASPxGridReport.Columns.Add(outOfResourceColumn);
            }
        }

        /// <summary>
        /// Makes the charts chosen by m_Graphs visible and draws them, then binds the grid to
        /// objView. Page_Load hides both charts first, so an unknown m_Graphs value leaves them
        /// hidden.
        /// </summary>
        private void Report_BindChart(DataView dv)
        {
            switch (m_Graphs)
            {
                case "Both Capacities":
                    this.NChartMinReport.Visible = true;
                    this.NChartMaxReport.Visible = true;
                    this.ShowMinimumGraph();
                    this.ShowMaximumGraph();
                    break;
                case "Minimum Capacity":
                    this.NChartMinReport.Visible = true;
                    this.NChartMaxReport.Visible = false;
                    this.ShowMinimumGraph();
                    break;
                case "Maximum Capacity":
                    this.NChartMinReport.Visible = false;
                    this.NChartMaxReport.Visible = true;
                    this.ShowMaximumGraph();
                    break;
            }

            // PageSize equals the row count, so all rows show on one grid page. With zero rows the
            // grid is not bound, and ASPxGridReport_PreRender then shows the empty-result message.
            if (objView.Count > 0)
            {
                this.ASPxGridReport.PageSize = objView.Count;
                this.ASPxGridReport.DataSource = objView;
                ASPxGridReport.DataBind();
            }
        }

        /// <summary>
        /// Fills the parameter slots created by reportParams, adds the role XML, runs the
        /// procedure, and stores the result and settings in session for later postbacks. It then
        /// binds the charts and grid. RCC and RCT read the values that Display put in session; RUS
        /// reads status, type and the logical count straight from the form.
        /// </summary>
        private void BuildView(string storeProcedure, System.Data.SqlClient.SqlParameter[] arParms)
        {
            System.Data.DataSet ds;
            System.Text.StringBuilder RoleXML = new System.Text.StringBuilder("");

            if (m_Reports == "RCC" || m_Reports == "RCT")
            {
                arParms[0].Value = m_Reports;
                arParms[1].Value = Session["txtFrom"].ToString();
                
                // For an hourly RCT report the To value is set to the From value, so the query
                // covers the single From date. Daily and longer intervals use the posted To value.
                arParms[2].Value = (m_Reports == "RCT" && m_TimeInterval == "hour" ? 
                    Session["txtFrom"].ToString() : 
                    Session["txtTo"].ToString()
                );

                arParms[3].Value = Session["ddlStatus"].ToString();
                arParms[4].Value = Session["ddlType"].ToString();
                arParms[5].Value = Session["txtMinThreshold"].ToString();
                arParms[6].Value = Session["txtMaxThreshold"].ToString();

                if (m_Reports == "RCT")
                {
                    // RCT sends 1 for @p_intRCType and always asks for "Both Capacities", whatever
                    // m_Graphs holds.
                    arParms[9].Value = "1";
                    arParms[10].Value = Session["rdbTimeInterval"].ToString();
                    // The raw-data checkbox becomes 0 when stored as "off" and 1 otherwise.
                    if (Session["chkRawData"].ToString() == "off")
                    {
                        arParms[11].Value = 0;
                    }
                    else
                    {
                        arParms[11].Value = 1;
                    }
                    arParms[12].Value = "Both Capacities";
                }
                // The language is sent as the LCID of the culture stored in session, so
                // Session["culInfo"] must hold a CultureInfo.
                arParms[13].Value = ((CultureInfo)Session["culInfo"]).LCID;
            }
            else if (m_Reports == "RUS")
            {
                arParms[0].Value = m_Reports;
                arParms[3].Value = Request.Form["ddlStatus"].ToString();
                arParms[4].Value = Request.Form["ddlType"].ToString();

                if (Request.Form["rdbRrsCount"] == null)
                {
                    arParms[7].Value = 0;
                }
                else
                {
                    arParms[7].Value = Convert.ToInt32(Request.Form["rdbRrsCount"]);
                }
                arParms[10].Value = ((CultureInfo)Session["culInfo"]).LCID;
            }

            // Builds an XML list of the selected roles. For example, roles A and B give
            // <Parameters ><Roles Role="A" /><Roles Role="B" /></Parameters>. With no roles
            // selected, the list is empty.
            RoleXML.Append("<?xml version=\"1.0\"?><Parameters >");

            roleArr = (string[])Session["roleArr"];
            if (roleArr != null)
            {
                for (int roleIndex = 0; roleIndex < roleArr.Length; roleIndex++)
                {
                    // The entry that is the localized All text inside parentheses is skipped, so
                    // picking it together with other roles sends only the others.
                    if (roleArr[roleIndex].ToString().Trim() != "(" + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_All") + ")")
                    {
                        // Role names are HTML-encoded, so quotes and angle brackets cannot break
                        // the attribute value.
                        RoleXML.Append("<Roles Role=\"" + Server.HtmlEncode(roleArr[roleIndex].ToString()) + "\" />");
                    }
                }
            }

            RoleXML.Append("</Parameters>");
            arParms[8].Value = RoleXML.ToString();

            ds = this.dsExecuteQuery(storeProcedure, arParms);
            // The procedure must return at least two tables: report rows first, then the role
            // list.
            objView = ds.Tables[0].DefaultView;
            objRole = ds.Tables[1].DefaultView;

            Session["Report"] = m_Reports;
            Session["newWindow"] = m_newWindow;
            Session["Graphs"] = m_Graphs;
            Session["TimeInterval"] = m_TimeInterval;
            Session["RawData"] = m_RawData;
            // The whole DataSet is kept in session. PopulateCharts rebinds from it on postbacks,
            // and the next first load disposes it.
            Session["SAMRs"] = ds;

            Report_BindChart(objView);
        }

        /// <summary>
        /// Restores report state from session on a postback and rebinds charts and grid from the
        /// stored DataSet without querying again. Each value is restored only when present, so
        /// missing keys leave the current field value.
        /// </summary>
        private void PopulateCharts()
        {
            if (Session["Report"] != null)
            {
                m_Reports = (string)Session["Report"];
            }
            if (Session["newWindow"] != null)
            {
                m_newWindow = (bool)Session["newWindow"];
            }
            if (Session["Filters"] != null)
            {
                this.lblFilters.Text = (string)Session["Filters"];
            }
            if (Session["Graphs"] != null)
            {
                this.m_Graphs = (string)Session["Graphs"];
            }
            if (Session["TimeInterval"] != null)
            {
                this.m_TimeInterval = (string)Session["TimeInterval"];
            }
            if (Session["RawData"] != null)
            {
                this.m_RawData = (string)Session["RawData"];
            }
            if (Session["SAMRs"] != null)
            {
                System.Data.DataSet ds = (System.Data.DataSet)Session["SAMRs"];
                objView = ds.Tables[0].DefaultView;
                objRole = ds.Tables[1].DefaultView;
                // Binding happens only if a stored DataSet exists. Otherwise the charts stay
                // hidden and the grid stays unbound.
                Report_BindChart(objView);
            }
        }

        private void Culture_Load()
        {
            Response.ContentType = "text/html";

            chkShowDataLabel.Text = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_DataLabels");
            lblNoteL.Text = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_Note");
            lblFiltersL.Text = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_Filters");
            btnSaveToFile.Text = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_SaveToFile");
            btnReturn.Value = ixvevo.sam.manage.localizations.ResourceManager.GetString("tabs_Reports1");
            lblHelp.Text = ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_Help");

            lblCopyright.Text = ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_CRight1") + System.DateTime.Today.Year.ToString() + " " + ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_CRight2");
        }
        /// <summary>
        /// Entry point on each request: it redirects, blocks caching, checks the login session, and
        /// then either starts a new report or restores one on postback. Finally it registers the
        /// clock start-up script and shows or hides the header and menu for new-window mode.
        /// </summary>
        protected void Page_Load(Object sender, EventArgs e)
        {
            // When the page is reached straight from the login page, the request goes to the
            // report selection page instead.
            if (Request.UrlReferrer != null && Request.UrlReferrer.ToString().IndexOf("manage/login.aspx") >= 0)
            {
                Server.Transfer("/manage/Reports.aspx?nMode=1");
            }

            // Expiry in the past and the no-cache headers stop browsers from showing a stale
            // report from cache.
            Response.Expires = 0;
            Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
            Response.AddHeader("pragma", "no-cache");
            Response.AddHeader("cache-control", "private");
            Response.CacheControl = "no-cache";

            // Without a logged-in user name in session, the request is transferred to the timeout
            // page.
            if (Session["TelriniaUsername"] == null)
            {
                Server.Transfer("/manage/Timeout.aspx");
            }

            Culture_Load();

            menu.CurrentTabIndex = 5;
            lblReportError.Visible = false;

            // Both charts start hidden each request; Report_BindChart turns on the ones that are
            // drawn.
            NChartMinReport.Visible = false;
            NChartMaxReport.Visible = false;
            ASPxGridReport.Visible = true;

            // Colors are rebuilt on every request because chart series look them up by role index.
            FillArrayColors();

            if (!IsPostBack)
            {
                Validate();
                // A DataSet left in session by an earlier report is disposed and removed, so this
                // load starts fresh.
                if (Session["SAMRs"] != null)
                {
                    DataSet ds = (System.Data.DataSet)Session["SAMRs"];
                    for (int i = 0; i < ds.Tables.Count; i++)
                    {
                        objView = ds.Tables[i].DefaultView;
                        objView.Dispose();
                    }
                    ds.Dispose();
                    Session.Contents.Remove("SAMRs");
                    Session["SAMRs"] = null;
                    Report_BindChart(objView);
                }
                // Stored report settings are cleared before the new values are read from the query
                // string and the form.
                Session["Report"] = null;
                Session["Filters"] = null;
                Session["Graphs"] = null;
                Session["newWindow"] = null;
                this.m_Reports = Request.QueryString["RPs"].ToString();
                this.m_Graphs = "Both Capacities";
                // The time interval and the raw-data flag are saved in session so postbacks can
                // rebuild the same report.
                Session["rdbTimeInterval"] = Request.Form["rdbTimeInterval"].ToString();
                this.m_TimeInterval = Session["rdbTimeInterval"].ToString();
                Session["chkRawData"] = Request.Form["chkRawData"] == null ? "off" : Request.Form["chkRawData"].ToString();
                m_RawData = Session["chkRawData"].ToString();
                this.m_newWindow = Request.Form["chkNewWindow"] == null ? false : true;

                // Columns are created before binding. Display must run before BuildView because
                // BuildView reads the session values Display writes.
                gridCreateColumns();

                System.Data.SqlClient.SqlParameter[] arParms = reportParams();
                Display();

                try
                {
                    BuildView("usp_Telrinia_GetReports", arParms);
                }
                catch (EDAE_Exception ex)
                {
                    lblReportError.Visible = true;
                    lblReportError.Text = ex.Message;

                    EventLogs log = new EventLogs();
                    log.WriteEventLogs(LogLevels.logERROR, ex.Message);
                }
            }
            else
            {
                // "CReport" is written at the end of every load of this page. A postback that
                // still carries it skips the query and restores from session; any other value
                // rebuilds the report from stored settings first.
                if (((string)Session["SAMPG"]).ToString() != "CReport")
                {
                    this.m_Reports = Request.QueryString["RPs"].ToString();
                    this.m_Graphs = "Both Capacities";
                    // Interval and raw-data values come from session here, because the first load
                    // saved them.
                    this.m_TimeInterval = Session["rdbTimeInterval"].ToString();
                    this.m_RawData = Session["chkRawData"].ToString();

                    System.Data.SqlClient.SqlParameter[] arParms = reportParams();

                    try
                    {
                        BuildView("usp_Telrinia_GetReports", arParms);
                    }
                    catch (EDAE_Exception ex)
                    {
                        lblReportError.Visible = true;
                        lblReportError.Text = ex.Message;

                        EventLogs log = new EventLogs();
                        log.WriteEventLogs(LogLevels.logERROR, ex.Message);
                    }
                }
                // Runs in both postback cases; after a rebuild it binds the charts and grid again
                // from the freshly stored DataSet.
                PopulateCharts();
            }

            // Defines a client Page_Load function that calls __begin_clock; it is registered at
            // most once under the key "Startup".
            string startupScript = "<script language=JavaScript>\n";
            startupScript += "function Page_Load()\n";
            startupScript += "{\n";
            startupScript += "__begin_clock();\n";
            startupScript += "}\n";
            startupScript += "</script>\n";

            if (!ClientScript.IsStartupScriptRegistered("Startup"))
            {
                ClientScript.RegisterStartupScript(
                    this.GetType(),
                    "Startup",
                    startupScript
                );
            }

            // In new-window mode the header and tab menu are hidden and the menu's report-return
            // option is turned off.
            if (m_newWindow == false)
            {
                this.p_Header.Visible = true;
                this.menu.Visible = true;
                this.menu.ReportReturn = true;
            }
            else
            {
                this.p_Header.Visible = false;
                this.menu.Visible = false;
                this.menu.ReportReturn = false;
            }

            // Marks this page as the last one that handled the session, which the postback branch
            // above checks.
            Session["SAMPG"] = "CReport";
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the DataView and the grid's sort handler
        /// exist before the page initialises its controls.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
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
            this.objView = new DataView();
            ((System.ComponentModel.ISupportInitialize)(this.objView)).BeginInit();
            this.ASPxGridReport.ColumnSorting += new DevExpress.Web.ASPxGrid.ColumnSortingEventHandler(this.ASPxGridReport_ColumnSorting);
            ((System.ComponentModel.ISupportInitialize)(this.objView)).EndInit();
        }

        /// <summary>
        /// Encodes the text as UTF-16 little-endian without a byte-order mark, so "A" becomes the
        /// two bytes 41 00. Every text piece of the CSV export goes through this.
        /// </summary>
        public static byte[] ConvertStringToByteArray(string stringToConvert)
        {
            return (new System.Text.UnicodeEncoding().GetBytes(stringToConvert));
        }

 
        /// <summary>
        /// Writes one header line: each column's header text followed by a comma, so the line ends
        /// with a trailing comma before the newline.
        /// </summary>
        private void writeGridColumn(DevExpress.Web.ASPxGrid.ASPxGrid Grid)
        {
            byte[] buffer;

            for (int columnIndex = 0; columnIndex < Grid.Columns.Count; columnIndex++)
            {
                buffer = ConvertStringToByteArray(Grid.Columns[columnIndex].HeaderText.ToString());
                Response.OutputStream.Write(buffer, 0 , buffer.Length);
                // A char of 44 is a comma. BitConverter writes its two bytes in the machine's byte
                // order, which matches the little-endian text on little-endian hosts.
                buffer = BitConverter.GetBytes((char)44);
                Response.OutputStream.Write(buffer, 0 , buffer.Length);
            }

            buffer = ConvertStringToByteArray("\n");
            Response.OutputStream.Write(buffer, 0 , buffer.Length);
        }

        /// <summary>
        /// Writes one CSV line per row in the view, with eight fields in a fixed order. Each field
        /// is followed by a comma, and the first field is read from the column named by
        /// m_TimeInterval.
        /// </summary>
        private void writeGridContent(System.Data.DataView dataview)
        {
            byte[] buffer;

            for (int rowIndex = 0; rowIndex < dataview.Count; rowIndex++)
            {
                System.Data.DataRowView dvRow = dataview[rowIndex];

                buffer = ConvertStringToByteArray(dvRow.Row[m_TimeInterval].ToString());
                Response.OutputStream.Write(buffer, 0 , buffer.Length);
                buffer = BitConverter.GetBytes((char)44);
                Response.OutputStream.Write(buffer, 0 , buffer.Length);

                buffer = ConvertStringToByteArray(dvRow.Row["Date"].ToString());
                Response.OutputStream.Write(buffer, 0 , buffer.Length);
                buffer = BitConverter.GetBytes((char)44);
                Response.OutputStream.Write(buffer, 0 , buffer.Length);

                buffer = ConvertStringToByteArray(dvRow.Row["Role"].ToString());
                Response.OutputStream.Write(buffer, 0 , buffer.Length);
                buffer = BitConverter.GetBytes((char)44);
                Response.OutputStream.Write(buffer, 0 , buffer.Length);

                // The fraction is scaled to a whole percent. Convert.ToInt32 rounds halves to
                // even, so 0.125 becomes 12.5 and is written as "12%".
                int numMinAvailableP = Convert.ToInt32(Convert.ToDouble(dvRow.Row["Min_AvailableP"]) * 100);
                buffer = ConvertStringToByteArray(numMinAvailableP.ToString() + "%");
                Response.OutputStream.Write(buffer, 0 , buffer.Length);
                buffer = BitConverter.GetBytes((char)44);
                Response.OutputStream.Write(buffer, 0 , buffer.Length);

                buffer = ConvertStringToByteArray(dvRow.Row["Min_Available"].ToString());
                Response.OutputStream.Write(buffer, 0 , buffer.Length);
                buffer = BitConverter.GetBytes((char)44);
                Response.OutputStream.Write(buffer, 0 , buffer.Length);

                // Max_ConsumedP is converted and rounded the same way as Min_AvailableP.
                buffer = ConvertStringToByteArray(Convert.ToInt32(Convert.ToDouble(dvRow.Row["Max_ConsumedP"]) * 100).ToString() + "%");
                Response.OutputStream.Write(buffer, 0 , buffer.Length);
                buffer = BitConverter.GetBytes((char)44);
                Response.OutputStream.Write(buffer, 0 , buffer.Length);

                buffer = ConvertStringToByteArray(dvRow.Row["Max_Consumed"].ToString());
                Response.OutputStream.Write(buffer, 0 , buffer.Length);
                buffer = BitConverter.GetBytes((char)44);
                Response.OutputStream.Write(buffer, 0 , buffer.Length);

                buffer = ConvertStringToByteArray(dvRow.Row["Out_of_Resource"].ToString());
                Response.OutputStream.Write(buffer, 0 , buffer.Length);
                buffer = BitConverter.GetBytes((char)44);
                Response.OutputStream.Write(buffer, 0 , buffer.Length);

                buffer = ConvertStringToByteArray("\n");
                Response.OutputStream.Write(buffer, 0 , buffer.Length);
            }
        }


        /// <summary>
        /// Streams the report to the response as a CSV download and then ends the response. The
        /// output has a UTF-16 byte-order mark, a title line with the current user, the header
        /// line, the data rows, the note, and the filter summary.
        /// </summary>
        protected void btnSaveToFile_Click(object sender, EventArgs e)
        {
            byte[] buffer = null;
            string fileTitle = "";

            fileTitle = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_RCT");
            // 0xFEFF is the byte-order mark, so spreadsheet readers detect UTF-16 text.
            buffer = System.BitConverter.GetBytes((char)0xFEFF);
            Response.OutputStream.Write(buffer, 0, buffer.Length);
            buffer = ConvertStringToByteArray(fileTitle + " - " + System.DateTime.Now.ToString());
            Response.OutputStream.Write(buffer, 0, buffer.Length);
            buffer = System.BitConverter.GetBytes((char)44);
            Response.OutputStream.Write(buffer, 0, buffer.Length);
            // The comma buffer is written twice, which puts two separators between the title and
            // the user name.
            Response.OutputStream.Write(buffer, 0, buffer.Length);

            buffer = ConvertStringToByteArray(
                "Current user: " +
                Session["TelriniaUsername"].ToString()
            );
            Response.OutputStream.Write(buffer, 0 , buffer.Length);
            buffer = ConvertStringToByteArray("\n");
            Response.OutputStream.Write(buffer, 0 , buffer.Length);

            // The newline buffer is written again, which leaves an empty line before the column
            // headers.
            Response.OutputStream.Write(buffer, 0 , buffer.Length);
            writeGridColumn(this.ASPxGridReport);

            // The export reads objView, which PopulateCharts restored from session during
            // Page_Load of this postback.
            writeGridContent(objView);

            buffer = ConvertStringToByteArray("\n");
            Response.OutputStream.Write(buffer, 0 , buffer.Length);
            Response.OutputStream.Write(buffer, 0 , buffer.Length);
            buffer = ConvertStringToByteArray("Note: " + this.lblNote.Text);
            Response.OutputStream.Write(buffer, 0 , buffer.Length);

            buffer = ConvertStringToByteArray("\n");
            Response.OutputStream.Write(buffer, 0 , buffer.Length);
            // The HTML line breaks of the filter summary become real newlines, one filter per
            // line.
            string filters = ("Filters: " + this.lblFilters.Text).Replace("<br>", "\n");
            buffer = ConvertStringToByteArray(filters);
            Response.OutputStream.Write(buffer, 0, buffer.Length);

            Response.OutputStream.Close();

            // The file name uses the pattern ShortTitle_YYYYMMDD_HHMMSS. Each single-digit part is
            // zero-padded, so month 3 gives "03" and hour 9 gives "_09".
            fileTitle = ixvevo.sam.manage.localizations.ResourceManager.GetString("sys_ShortTitle") + "_" + System.DateTime.Now.Year.ToString();
            fileTitle += System.DateTime.Now.Month.ToString().Length == 1 ? "0" + System.DateTime.Now.Month.ToString() : System.DateTime.Now.Month.ToString();
            fileTitle += System.DateTime.Now.Day.ToString().Length == 1 ? "0" + System.DateTime.Now.Day.ToString() : System.DateTime.Now.Day.ToString();
            fileTitle += System.DateTime.Now.Hour.ToString().Length == 1 ? "_0" + System.DateTime.Now.Hour.ToString() : "_" + System.DateTime.Now.Hour.ToString();
            fileTitle += System.DateTime.Now.Minute.ToString().Length == 1 ? "0" + System.DateTime.Now.Minute.ToString() : System.DateTime.Now.Minute.ToString();
            fileTitle += System.DateTime.Now.Second.ToString().Length == 1 ? "0" + System.DateTime.Now.Second.ToString() : System.DateTime.Now.Second.ToString();
            Response.ContentType = "application/x-csv";
            Response.AppendHeader("content-disposition", "attachment;filename=" + fileTitle + ".csv");

            Response.End();
        }
        /// <summary>
        /// Decides the final visibility after binding. With rows present, both charts are shown
        /// only when the session culture matches the installed UI culture, which overrides
        /// Report_BindChart's choice. The grid and save button follow m_RawData. With no rows,
        /// everything is hidden and, unless an error is already shown, the empty-result text
        /// appears.
        /// </summary>
        protected void ASPxGridReport_PreRender(object sender, EventArgs e)
        {
            if (this.ASPxGridReport.Rows.Count > 0)
            {
                // When the session culture differs from the installed UI culture, the charts and
                // the data-label checkbox are hidden and only the grid can show.
                if (((CultureInfo)Session["culInfo"]).LCID != CultureInfo.InstalledUICulture.LCID)
                {
                    this.NChartMinReport.Visible = false;
                    this.NChartMaxReport.Visible = false;
                    chkShowDataLabel.Visible = false;
                }
                else
                {
                    this.NChartMinReport.Visible = true;
                    this.NChartMaxReport.Visible = true;
                    chkShowDataLabel.Visible = true;
                }
                if (m_RawData == "on")
                {
                    this.ASPxGridReport.Visible = true;
                    btnSaveToFile.Visible = true;
                }
                else
                {
                    this.ASPxGridReport.Visible = false;
                    btnSaveToFile.Visible = false;
                }
            }
            else
            {
                // An error message from BuildView is kept; the empty-result text is used only when
                // no other error is visible.
                if (lblReportError.Visible == false && ASPxGridReport.Rows.Count == 0)
                {
                    lblReportError.Text = ixvevo.sam.manage.localizations.ResourceManager.GetString("rpts_EmptyResult");
                    lblReportError.Visible = true;
                }
                NChartMinReport.Visible = false;
                NChartMaxReport.Visible = false;
                ASPxGridReport.Visible = false;
                btnSaveToFile.Visible = false;
                chkShowDataLabel.Visible = false;
            }
        }

        /// <summary>
        /// Resets every column header to the default colors and outset border, then highlights the
        /// header of the column being sorted. Only the most recently sorted column keeps the
        /// highlight.
        /// </summary>
        private void ASPxGridReport_ColumnSorting(object source, DevExpress.Web.ASPxGrid.ColumnSortingEventArgs e)
        {
            for (int i = 0; i < ASPxGridReport.Columns.Count; i++)
            {
                ASPxGridReport.Columns[i].HeaderStyle.BackColor = Color.FromArgb(150, 143, 137);
                ASPxGridReport.Columns[i].HeaderStyle.BorderStyle = BorderStyle.Outset;
                ASPxGridReport.Columns[i].HeaderStyle.ForeColor = Color.White;
            }
            e.Column.HeaderStyle.BackColor = Color.FromArgb(153, 204, 255);
            e.Column.HeaderStyle.ForeColor = Color.Black;
        }
    }
}
