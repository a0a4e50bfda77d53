// Stand-in for the control suite's missing Internal.Utils helpers: typed reads and writes of a StateBag
// under a key with a default (a value equal to its default is removed from the bag), and the few other
// helpers that the files of 001 and 014 call. Written from those callers.
using System;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxDataControls.Internal {
	public class Utils {
		public static object GetObjectProperty(StateBag viewState, string key, object defaultValue) {
			object value = viewState[key];
			return value != null ? value : defaultValue;
		}
		public static void SetObjectProperty(StateBag viewState, string key, object defaultValue, object value) {
			if (Equals(value, defaultValue))
				viewState.Remove(key);
			else
				viewState[key] = value;
		}
		public static object GetEnumProperty(StateBag viewState, string key, object defaultValue) {
			return GetObjectProperty(viewState, key, defaultValue);
		}
		public static void SetEnumProperty(StateBag viewState, string key, object defaultValue, object value) {
			SetObjectProperty(viewState, key, defaultValue, value);
		}
		public static bool GetBooleanProperty(StateBag viewState, string key, bool defaultValue) {
			return (bool)GetObjectProperty(viewState, key, defaultValue);
		}
		public static void SetBooleanProperty(StateBag viewState, string key, bool defaultValue, bool value) {
			SetObjectProperty(viewState, key, defaultValue, value);
		}
		public static string GetStringProperty(StateBag viewState, string key, string defaultValue) {
			return (string)GetObjectProperty(viewState, key, defaultValue);
		}
		public static void SetStringProperty(StateBag viewState, string key, string defaultValue, string value) {
			SetObjectProperty(viewState, key, defaultValue, value);
		}
		public static int GetIntProperty(StateBag viewState, string key, int defaultValue) {
			return (int)GetObjectProperty(viewState, key, defaultValue);
		}
		public static void SetIntProperty(StateBag viewState, string key, int defaultValue, int value) {
			SetObjectProperty(viewState, key, defaultValue, value);
		}
		public static decimal GetDecimalProperty(StateBag viewState, string key, decimal defaultValue) {
			return (decimal)GetObjectProperty(viewState, key, defaultValue);
		}
		public static void SetDecimalProperty(StateBag viewState, string key, decimal defaultValue, decimal value) {
			SetObjectProperty(viewState, key, defaultValue, value);
		}
		public static Unit GetUnitProperty(StateBag viewState, string key, Unit defaultValue) {
			return (Unit)GetObjectProperty(viewState, key, defaultValue);
		}
		public static void SetUnitProperty(StateBag viewState, string key, Unit defaultValue, Unit value) {
			SetObjectProperty(viewState, key, defaultValue, value);
		}
		public static Color GetColorProperty(StateBag viewState, string key, Color defaultValue) {
			return (Color)GetObjectProperty(viewState, key, defaultValue);
		}
		public static void SetColorProperty(StateBag viewState, string key, Color defaultValue, Color value) {
			SetObjectProperty(viewState, key, defaultValue, value);
		}

		/// <summary>Sum of two sizes of the same unit type; an empty one yields the other.</summary>
		public static Unit UnitAdd(Unit a, Unit b) {
			if (a.IsEmpty) return b;
			if (b.IsEmpty || a.Type != b.Type) return a;
			return new Unit(a.Value + b.Value, a.Type);
		}
		/// <summary>A size for a cell: a percentage is left to the table (empty), any other size is kept.</summary>
		public static Unit CheckUnitPercentage(Unit unit) {
			return unit.Type == UnitType.Percentage ? Unit.Empty : unit;
		}
		/// <summary>A value as a script literal: booleans in lower case, numbers in invariant culture, strings quoted.</summary>
		public static string GetValueScriptRepresentation(object value) {
			if (value == null) return "null";
			if (value is bool) return (bool)value ? "true" : "false";
			if (value is string) return "\"" + ((string)value).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
			if (value is IFormattable) return ((IFormattable)value).ToString(null, System.Globalization.CultureInfo.InvariantCulture);
			return value.ToString();
		}
		/// <summary>A size as a script literal: its CSS text quoted, or null when empty.</summary>
		public static string GetUnitScript(Unit unit) {
			return unit.IsEmpty ? "null" : "\"" + unit.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\"";
		}
		/// <summary>Script lines that build, in varName, a client style object holding the style's CSS.</summary>
		public static string GetInitializeStyleScript(LookAndFeelStyle style, string varName) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(varName + " = new Object();\n");
			if (style == null) return sb.ToString();
			CssStyleCollection css = style.GetStyleAttributes(null);
			foreach (string key in css.Keys)
				sb.Append(varName + "[" + GetValueScriptRepresentation(key) + "] = " + GetValueScriptRepresentation(css[key]) + ";\n");
			if (style.CssClass != "") sb.Append(varName + ".className = " + GetValueScriptRepresentation(style.CssClass) + ";\n");
			return sb.ToString();
		}
		/// <summary>A script block around the lines given.</summary>
		public static string MakeJavascript(string script) {
			return "<script type=\"text/javascript\">\n<!--\n" + script + "//-->\n</script>\n";
		}
		/// <summary>The parts of a post-back argument, separated by ':'.</summary>
		public static string[] ParseEventArgument(string eventArgument) {
			return eventArgument == null ? new string[0] : eventArgument.Split(':');
		}
		public static int ParseInt(string s) {
			return int.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
		}
		public static string[] SplitString(string s, string separator) {
			return s.Split(new string[] { separator }, StringSplitOptions.None);
		}
		/// <summary>True when the text holds nothing but white space (a cell then shows a non-breaking space).</summary>
		public static bool CheckSpaces(string text) {
			return text == null || text.Trim().Length == 0;
		}
		/// <summary>HTML-encodes the characters that markup gives a meaning to.</summary>
		public static string ReplaceHTMLSpecSymbols(string text) {
			return System.Web.HttpUtility.HtmlEncode(text);
		}
		/// <summary>Text written into the page: as it is when HTML tags are allowed, else encoded.</summary>
		public static string GetValueHTMLRepresentation(string text, bool enableHtmlTags) {
			if (text == null) return "";
			return enableHtmlTags ? text : ReplaceHTMLSpecSymbols(text);
		}
		/// <summary>Formats the value with the format string ({0} style); an empty format leaves it as it is.</summary>
		public static string FormatDataValue(object value, string format, bool encode, System.Globalization.CultureInfo culture) {
			string s;
			if (value == null || value == DBNull.Value) s = "";
			else if (string.IsNullOrEmpty(format)) s = Convert.ToString(value, culture);
			else s = string.Format(culture, format, value);
			return encode ? ReplaceHTMLSpecSymbols(s) : s;
		}
		/// <summary>True when the request comes from this machine.</summary>
		public static bool IsLocalProject(System.Web.HttpRequest request) {
			return request.IsLocal;
		}
		/// <summary>The application's own folders for the controls' images and scripts.</summary>
		public static string GetLocalImageFilesPath() { return GetApplicationPath() + "dxWebControls2005/Images/"; }
		public static string GetLocalScriptFilesPath() { return GetApplicationPath() + "dxWebControls2005/Scripts/"; }
		static string GetApplicationPath() {
			System.Web.HttpContext context = System.Web.HttpContext.Current;
			string path = context != null && context.Request != null ? context.Request.ApplicationPath : "/";
			return path.EndsWith("/") ? path : path + "/";
		}
		/// <summary>True when the control and all its parents are visible.</summary>
		public static bool IsVisible(Control control) {
			for (Control c = control; c != null; c = c.Parent)
				if (!c.Visible) return false;
			return true;
		}
		public static bool IsChildOf(Control control, Control parent) {
			for (Control c = control.Parent; c != null; c = c.Parent)
				if (c == parent) return true;
			return false;
		}
		/// <summary>The control of that ID seen from the control given: in its naming containers, up to the page.</summary>
		public static object FindComponent(Control from, string id) {
			if (string.IsNullOrEmpty(id)) return null;
			for (Control c = from; c != null; c = c.NamingContainer) {
				Control found = c.FindControl(id);
				if (found != null) return found;
				if (c.NamingContainer == c) break;
			}
			return from != null && from.Page != null ? from.Page.FindControl(id) : null;
		}
		/// <summary>The control named by id, which must be of one of the types given.</summary>
		public static object GetDataSource(Control from, string id, params Type[] types) {
			if (string.IsNullOrEmpty(id)) return null;
			object found = FindComponent(from, id);
			if (found == null)
				throw new System.Web.HttpException("The data source '" + id + "' was not found.");
			foreach (Type type in types)
				if (type.IsInstanceOfType(found)) return found;
			ThrowInvalidDataSource(types[0].Name);
			return null;
		}
		public static void ThrowInvalidDataSource(string typeName) {
			throw new InvalidOperationException("The data source must implement " + typeName + ".");
		}
		public static void ThrowTwoDataSourcesException(string controlID, string name1, string name2) {
			throw new InvalidOperationException("Both " + name1 + " and " + name2 + " are defined on '" + controlID + "'. Remove one definition.");
		}
		public static void ThrowViewNotFound(string controlID, string memberName) {
			throw new InvalidOperationException("The view named by " + memberName + " of '" + controlID + "' was not found.");
		}
		/// <summary>A value as text: "" for null or DBNull.</summary>
		public static string ToString(object value) {
			return value == null || value == DBNull.Value ? "" : Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
		}
		public static bool IsEditMode(DataMode mode) {
			return mode == DataMode.Edit;
		}
	}
}
