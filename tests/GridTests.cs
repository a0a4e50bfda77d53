// The admin pages' list grid (014's BoundTemplateColumn in the grid, over the stand-in grid core):
// rows render, a posted check box lands in the row's value, a header click sorts. Also 001's pieces beneath it: a column
// collection without a controller, the lookup's list binding, and the skin reader over several elements.
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxGrid;
using Xunit;
using DC = DevExpress.Web.ASPxDataControls;

// Running a page switches Mono's configuration to web settings for the rest of the test host's domain, so the
// page runs in a domain of its own, and the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GridTests {
	/// <summary>The check box template of the admin pages: id "chk" + column index, checked from the cell's value.</summary>
	class CheckTemplate : ITemplate {
		public void InstantiateIn(Control container) {
			CheckBox cb = new CheckBox();
			cb.DataBinding += (s, e) => {
				ASPxGridCell cell = (ASPxGridCell)cb.NamingContainer;
				cb.ID = "chk" + cell.ColumnIndex;
				cb.Checked = Convert.ToBoolean(cell.DataItem);
			};
			container.Controls.Add(cb);
		}
	}

	/// <summary>A list page as the admin console builds one: columns once, templates and binding on every request, and the check boxes read back in the grid's PreRender.</summary>
	class ListPage : Page {
		public readonly DataTable Table;
		public ASPxGrid Grid;
		public ListPage(DataTable table) { Table = table; EnableEventValidation = false; }
		protected override void OnInit(EventArgs e) {
			HtmlForm form = new HtmlForm { ID = "form1" };
			Controls.Add(form);
			Grid = new ASPxGrid { ID = "Grid" };
			Grid.PreRender += (s, a) => {
				string chkid = "chk" + Grid.Columns.ColumnByFieldName("Selected").Index;
				foreach (ASPxGridItem item in Grid.Items)
					if (item.ItemType == ItemType.Item || item.ItemType == ItemType.AlternatingItem)
						item.Row.DataControllerRow["Selected"] = ((CheckBox)item.FindControl(chkid)).Checked;
			};
			form.Controls.Add(Grid);
			base.OnInit(e);
		}
		protected override void OnPreRenderComplete(EventArgs e) {
			HttpContext.Current = Context; // the form asks it for the browser; elsewhere it would make the page look for web.config
			try { base.OnPreRenderComplete(e); } finally { HttpContext.Current = null; }
		}
		protected override void OnLoad(EventArgs e) {
			if (Grid.Columns.Count == 0) {
				BoundTemplateColumn select = new BoundTemplateColumn { DataField = "Selected", HeaderText = "uncheck", EnableSorting = false };
				Grid.Columns.Add(select);
				Grid.Columns.Add(new DevExpress.Web.ASPxGrid.BoundColumn { DataField = "Name", HeaderText = "Name" });
			}
			((BoundTemplateColumn)Grid.Columns[Grid.Columns.ColumnByFieldName("Selected").Index]).ItemTemplate = new CheckTemplate();
			Grid.DataSource = Table.DefaultView;
			Grid.DataBind(DevExpress.Web.ASPxDataControls.Rebind.None);
			base.OnLoad(e);
		}
	}

	static DataTable MakeTable() {
		DataTable table = new DataTable();
		table.Columns.Add("Selected", typeof(bool));
		table.Columns.Add("Name", typeof(string));
		foreach (string name in new[] { "beta", "alpha", "gamma" })
			table.Rows.Add(false, name);
		return table;
	}

	/// <summary>Runs one request of the page; form fields go in the query string (a GET with __VIEWSTATE is a postback too).</summary>
	static string Request(ListPage page, NameValueCollection post) {
		string query = "";
		if (post != null)
			foreach (string key in post)
				query += (query == "" ? "" : "&") + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(post[key]);
		StringWriter output = new StringWriter();
		HttpRequest request = new HttpRequest("list.aspx", "http://localhost/list.aspx", query);
		request.Browser = new HttpBrowserCapabilities { Capabilities = new System.Collections.Hashtable { { "browser", "test" }, { "ecmascriptversion", "3.0" }, { "w3cdomversion", "1.0" }, { "tables", "true" } } };
		HttpContext context = new HttpContext(request, new HttpResponse(output));
		page.ProcessRequest(context);
		return output.ToString();
	}

	static NameValueCollection PostBack(string html) {
		NameValueCollection post = new NameValueCollection();
		foreach (Match m in Regex.Matches(html, "<input[^>]*type=\"hidden\"[^>]*>"))
			post[Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value] = HttpUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
		post.Remove("__EVENTTARGET");
		post.Remove("__EVENTARGUMENT");
		return post;
	}

	static string[] RenderedNames(string html) {
		MatchCollection ms = Regex.Matches(html, ">(alpha|beta|gamma)<");
		string[] names = new string[ms.Count];
		for (int i = 0; i < ms.Count; i++) names[i] = ms[i].Groups[1].Value;
		return names;
	}

	[Fact]
	public void GridRendersRowsKeepsPostedCheckBoxesAndSortsOnHeaderClick() {
		AppDomain domain = AppDomain.CreateDomain("grid", null, AppDomain.CurrentDomain.SetupInformation);
		try {
			((Scenario)domain.CreateInstanceAndUnwrap(typeof(Scenario).Assembly.FullName, typeof(Scenario).FullName)).Run();
		} finally {
			AppDomain.Unload(domain);
		}
	}

	[Fact]
	public void ColumnCollectionWithoutControllerTakesAndDropsColumns() {
		DC.DataControllerColumnCollection columns = new DC.DataControllerColumnCollection();
		DC.DataControllerColumn column = new DC.DataControllerColumn();
		columns.Add(column);
		columns.Remove(column);
		Assert.Empty(columns);
	}

	public class Entry { public string Id { get; set; } public string Name { get; set; } }

	/// <summary>Binds the lookup's list as its editor does before rendering, and returns the items' texts.</summary>
	static string[] LookupTexts(DC.LookupProperties props) {
		typeof(DC.LookupProperties).GetMethod("ListDataBind", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(props, new object[] { false });
		return props.Items.Cast<DC.EditorListItem>().Select(item => item.Text).ToArray();
	}

	static DC.LookupProperties Lookup(object source) {
		DC.LookupProperties props = new DC.ASPxLookup().EditorProperties;
		props.KeyField = "Id";
		props.ListField = "Name";
		props.ListDataSource = source;
		return props;
	}

	[Fact]
	public void LookupShowsTheRowsOfANewDataMember() {
		DataSet set = new DataSet();
		foreach (string member in new[] { "first", "second" })
			set.Tables.Add(member).Columns.AddRange(new[] { new DataColumn("Id"), new DataColumn("Name") });
		set.Tables["first"].Rows.Add("1", "one");
		set.Tables["second"].Rows.Add("2", "two");
		DC.LookupProperties props = Lookup(set);
		props.ListDataMember = "first";
		Assert.Equal(new[] { "one" }, LookupTexts(props));
		props.ListDataMember = "second";
		Assert.Equal(new[] { "two" }, LookupTexts(props));
	}

	[Fact]
	public void LookupBindsAQuery() {
		Assert.Equal(new[] { "one", "two" }, LookupTexts(Lookup(new[] { "one", "two" }.Select(name => new Entry { Id = name, Name = name }))));
	}

	[Fact]
	public void LookupTakesARowWithoutNameOrImage() {
		DC.LookupProperties props = Lookup(new System.Collections.Generic.List<Entry> { new Entry { Id = "1", Name = "one" }, new Entry { Id = "2" } });
		props.ImageUrlField = "Name";
		Assert.Equal(new[] { "", "one" }, LookupTexts(props));
	}

	[Fact]
	public void SkinReaderReadsEachOfSeveralIndentedElements() {
		DC.Internal.Serializer.SkinReader reader = new DC.Internal.Serializer.SkinReader(new MemoryStream(Encoding.UTF8.GetBytes("\t\t<a title=\"Grüße\"/>\n\t\t<b  x='1'></b>\n\t\t<c/>\n")));
		string id = "";
		Assert.Equal(new[] { "a", "b", "c", "" }, new[] { reader.FindNextElement(ref id, ""), reader.FindNextElement(ref id, ""), reader.FindNextElement(ref id, ""), reader.FindNextElement(ref id, "") });
	}

	class Scenario : MarshalByRefObject {
	public void Run() {
		DataTable table = MakeTable();
		string html = Request(new ListPage(table), null);
		Assert.Equal(new[] { "beta", "alpha", "gamma" }, RenderedNames(html));
		Assert.Equal(3, Regex.Matches(html, "type=\"checkbox\"").Count);

		// Tick the second row's box and post the form back.
		NameValueCollection post = PostBack(html);
		string secondBox = Regex.Matches(html, "name=\"([^\"]*chk0)\"")[1].Groups[1].Value;
		post[secondBox] = "on";
		html = Request(new ListPage(table), post);
		Assert.False((bool)table.Rows[0]["Selected"]);
		Assert.True((bool)table.Rows[1]["Selected"]);
		Assert.Matches("checked=\"checked\"", html);

		// Click the Name header: ascending, then again: descending; the ticked row stays ticked.
		post = PostBack(html);
		post[secondBox] = "on";
		post["__EVENTTARGET"] = "Grid";
		post["__EVENTARGUMENT"] = "H:1";
		html = Request(new ListPage(table), post);
		Assert.Equal(new[] { "alpha", "beta", "gamma" }, RenderedNames(html));
		Assert.True((bool)table.Rows[1]["Selected"]);

		post = PostBack(html);
		post[Regex.Matches(html, "name=\"([^\"]*chk0)\"")[0].Groups[1].Value] = "on";
		post["__EVENTTARGET"] = "Grid";
		post["__EVENTARGUMENT"] = "H:1";
		html = Request(new ListPage(table), post);
		Assert.Equal(new[] { "gamma", "beta", "alpha" }, RenderedNames(html));
		Assert.True((bool)table.Rows[1]["Selected"]);
		Assert.False((bool)table.Rows[0]["Selected"]);
	}
}
}
