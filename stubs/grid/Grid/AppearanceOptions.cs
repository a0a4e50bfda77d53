// Stand-in for the grid's missing AppearanceOptions (whether the indicator column and item previews
// are shown), an option holder like 014's LayoutOptions. Written from its callers in 014
// (Column.GroupingIndent.cs, RowBtnColumn.cs).
using System.ComponentModel;
using DevExpress.Web.ASPxDataControls;

namespace DevExpress.Web.ASPxGrid {
	public class AppearanceOptions : Options {
		public AppearanceOptions(IOptionsOwner owner) : base(owner) { }
		[DefaultValue(false), NotifyParentProperty(true)]
		public bool ShowIndicator {
			get { return GetBooleanProperty("ShowIndicator", false); }
			set { SetBooleanProperty("ShowIndicator", false, value); OptionChanged("ShowIndicator"); }
		}
		[DefaultValue(false), NotifyParentProperty(true)]
		public bool ShowPreview {
			get { return GetBooleanProperty("ShowPreview", false); }
			set { SetBooleanProperty("ShowPreview", false, value); OptionChanged("ShowPreview"); }
		}
		public override void ClearAll() {
			ShowIndicator = false;
			ShowPreview = false;
		}
		public override void Assign(Options source) {
			AppearanceOptions options = source as AppearanceOptions;
			if (options == null) return;
			ShowIndicator = options.ShowIndicator;
			ShowPreview = options.ShowPreview;
		}
	}
}
