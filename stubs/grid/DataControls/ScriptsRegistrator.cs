// Stand-in for the control suite's missing ScriptsRegistrator: registers the client script files of the
// controls (one script tag a file, under the controls' script path, once a page). The suite's script
// files themselves are not in the repository. Written from its subclasses in 001 (Internal/*Registrator.cs).
using System.Web.UI;

namespace DevExpress.Web.ASPxDataControls.Internal {
	public class ScriptsRegistrator {
		/// <summary>A script tag for path + key + ".js", once per page.</summary>
		public static void RegisterScriptFile(Page page, string key, string path) {
			if (page == null || page.ClientScript.IsClientScriptIncludeRegistered(typeof(ScriptsRegistrator), key)) return;
			page.ClientScript.RegisterClientScriptInclude(typeof(ScriptsRegistrator), key, path + key + ".js");
		}
		public static void RegisterUtilsScripts(Page page, string path) { RegisterScriptFile(page, "ASPxUtils", path); }
		public static void RegisterEventScripts(Page page, string path) { RegisterScriptFile(page, "ASPxEvents", path); }
		public static void RegisterCollectionScripts(Page page, string path) { RegisterScriptFile(page, "ASPxCollection", path); }
		public static void RegisterFocusScripts(Page page, string path) { RegisterScriptFile(page, "ASPxFocus", path); }
		public static void RegisterStyleScripts(Page page, string path) { RegisterScriptFile(page, "ASPxStyle", path); }
		public static void RegisterUnitScripts(Page page, string path) { RegisterScriptFile(page, "ASPxUnit", path); }
		public static void RegisterFormattingScripts(Page page, string path) { RegisterScriptFile(page, "ASPxFormatting", path); }
		public static void RegisterPageInfoScripts(Page page, string path) { RegisterScriptFile(page, "ASPxPageInfo", path); }
		/// <summary>Makes the page emit its post-back function (__doPostBack) for the control.</summary>
		public static void RegisterPostBackEventReference(Page page, Control control) {
			if (page != null) page.ClientScript.GetPostBackEventReference(control, "");
		}
		/// <summary>A startup script block, once per page and key.</summary>
		public static void RegisterStartupScript(Page page, string key, string script) {
			if (page == null || page.ClientScript.IsStartupScriptRegistered(typeof(ScriptsRegistrator), key)) return;
			page.ClientScript.RegisterStartupScript(typeof(ScriptsRegistrator), key, script);
		}
		/// <summary>The scripts of the look-and-feel controls: the shared ones, then the control's own file.</summary>
		static void RegisterLookAndFeelScripts(Page page, string path, string key) {
			RegisterUtilsScripts(page, path);
			RegisterEventScripts(page, path);
			RegisterStyleScripts(page, path);
			RegisterUnitScripts(page, path);
			RegisterScriptFile(page, "ASPxLookAndFeel", path);
			RegisterScriptFile(page, key, path);
		}
		public static void RegisterLookAndFeelButtonScripts(Page page, string path) { RegisterLookAndFeelScripts(page, path, "ASPxLookAndFeelButton"); }
		public static void RegisterLookAndFeelEditorScripts(Page page, string path) { RegisterLookAndFeelScripts(page, path, "ASPxLookAndFeelEditor"); }
		public static void RegisterLookAndFeelLabelScripts(Page page, string path) { RegisterLookAndFeelScripts(page, path, "ASPxLookAndFeelLabel"); }
		public static void RegisterLookAndFeelPopupScripts(Page page, string path) { RegisterLookAndFeelScripts(page, path, "ASPxLookAndFeelPopup"); }
		public static void RegisterLookAndFeelListBoxScripts(Page page, string path) { RegisterLookAndFeelScripts(page, path, "ASPxLookAndFeelListBox"); }
		public static void RegisterLookAndFeelScrollBarScripts(Page page, string path) { RegisterLookAndFeelScripts(page, path, "ASPxLookAndFeelScrollBar"); }
		public static void RegisterLookAndFeelScrollBoxScripts(Page page, string path) { RegisterLookAndFeelScripts(page, path, "ASPxLookAndFeelScrollBox"); }
	}

	/// <summary>The look-and-feel controller's script file, after the shared style scripts.</summary>
	public class LookAndFeelControllerScriptsRegistrator : ScriptsRegistrator {
		public static void RegisterLookAndFeelControllerScripts(Page page, string path) {
			RegisterUtilsScripts(page, path);
			RegisterStyleScripts(page, path);
			RegisterScriptFile(page, "ASPxLookAndFeelController", path);
		}
	}

	/// <summary>The navigator's script files: the shared ones, the formatting of the culture given (client-side render only) and its own.</summary>
	public class NavigatorScriptsRegistrator : ScriptsRegistrator {
		public static void RegisterNavigatorScripts(Page page, string path, System.Globalization.CultureInfo culture, bool clientSideRender) {
			RegisterUtilsScripts(page, path);
			RegisterEventScripts(page, path);
			RegisterCollectionScripts(page, path);
			RegisterFocusScripts(page, path);
			RegisterPageInfoScripts(page, path);
			if (clientSideRender) RegisterFormattingScripts(page, path);
			RegisterScriptFile(page, "ASPxDataNavigator", path);
		}
	}
}
