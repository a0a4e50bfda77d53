// Stand-in for the control suite's missing LookAndFeelStyle: a table item style that also keeps the
// style of each border side and fixed-size flags in its view state, and writes the border sides as CSS.
// Written from its callers in 008 and 014 (HorizontalAlign, BorderRight.Width/Style, FixedWidth ...).
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxDataControls {
	/// <summary>One side of a border; its values live in the owning style's view state.</summary>
	public class LookAndFeelBorderSide {
		readonly LookAndFeelStyle owner;
		readonly string side;
		internal LookAndFeelBorderSide(LookAndFeelStyle owner, string side) { this.owner = owner; this.side = side; }
		public Color Color {
			get { object v = owner.State["Border" + side + "Color"]; return v != null ? (Color)v : Color.Empty; }
			set { owner.State["Border" + side + "Color"] = value; }
		}
		public BorderStyle Style {
			get { object v = owner.State["Border" + side + "Style"]; return v != null ? (BorderStyle)v : BorderStyle.NotSet; }
			set { owner.State["Border" + side + "Style"] = value; }
		}
		public Unit Width {
			get { object v = owner.State["Border" + side + "Width"]; return v != null ? (Unit)v : Unit.Empty; }
			set { owner.State["Border" + side + "Width"] = value; }
		}
		/// <summary>Adds border-{side}-color/style/width for the values that are set.</summary>
		public void AddTo(CssStyleCollection css) {
			string prefix = "border-" + side.ToLowerInvariant() + "-";
			if (!Color.IsEmpty) css[prefix + "color"] = ColorTranslator.ToHtml(Color);
			if (Style != BorderStyle.NotSet) css[prefix + "style"] = Style.ToString().ToLowerInvariant();
			if (!Width.IsEmpty) css[prefix + "width"] = Width.ToString();
		}
	}

	public class LookAndFeelStyle : TableItemStyle {
		public LookAndFeelStyle() { }
		public LookAndFeelStyle(StateBag bag) : base(bag) { }
		internal StateBag State { get { return ViewState; } }
		public LookAndFeelBorderSide BorderLeft { get { return new LookAndFeelBorderSide(this, "Left"); } }
		public LookAndFeelBorderSide BorderRight { get { return new LookAndFeelBorderSide(this, "Right"); } }
		public LookAndFeelBorderSide BorderTop { get { return new LookAndFeelBorderSide(this, "Top"); } }
		public LookAndFeelBorderSide BorderBottom { get { return new LookAndFeelBorderSide(this, "Bottom"); } }
		public bool FixedWidth {
			get { object v = ViewState["FixedWidth"]; return v != null && (bool)v; }
			set { ViewState["FixedWidth"] = value; }
		}
		public bool FixedHeight {
			get { object v = ViewState["FixedHeight"]; return v != null && (bool)v; }
			set { ViewState["FixedHeight"] = value; }
		}
		public bool EndEllipsis {
			get { object v = ViewState["EndEllipsis"]; return v != null && (bool)v; }
			set { ViewState["EndEllipsis"] = value; }
		}
		/// <summary>Writes the border sides (and, with EndEllipsis, the ellipsis overflow) to a control's CSS.</summary>
		public void AddSidesTo(CssStyleCollection css) {
			BorderLeft.AddTo(css);
			BorderRight.AddTo(css);
			BorderTop.AddTo(css);
			BorderBottom.AddTo(css);
			if (EndEllipsis) { css["overflow"] = "hidden"; css["text-overflow"] = "ellipsis"; }
		}
		public void TrackStyleViewState() { TrackViewState(); }
		public object SaveStyleViewState() { return SaveViewState(); }
		public void LoadStyleViewState(object state) { LoadViewState(state); }
	}
}
