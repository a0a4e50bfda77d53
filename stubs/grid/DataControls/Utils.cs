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
		/// <summary>A value as a script literal: booleans in lower case, numbers in invariant culture, strings quoted.</summary>
		public static string GetValueScriptRepresentation(object value) {
			if (value == null) return "null";
			if (value is bool) return (bool)value ? "true" : "false";
			if (value is string) return "\"" + ((string)value).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
			if (value is IFormattable) return ((IFormattable)value).ToString(null, System.Globalization.CultureInfo.InvariantCulture);
			return value.ToString();
		}
		public static bool IsEditMode(DataMode mode) {
			return mode == DataMode.Edit;
		}
	}
}
