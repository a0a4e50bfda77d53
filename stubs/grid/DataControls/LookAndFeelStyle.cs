// Stand-in for the control suite's missing LookAndFeelStyle: a table item style that also keeps the
// style of each border side and fixed-size flags in its view state, and writes the border sides as CSS.
// Written from its callers in 001, 008 and 014 (HorizontalAlign, BorderRight.Width/Style, FixedWidth,
// Filters, Assign, the Add*AttributesToRender steps the look-and-feel controls render with ...).
using System;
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

	public class LookAndFeelStyle : TableItemStyle, IStateManager, ILookAndFeelStyleFiltersOwner {
		readonly ILookAndFeelStyleOwner owner;
		LookAndFeelStyleFilterCollection filters;
		int lockCount;
		public LookAndFeelStyle() { }
		public LookAndFeelStyle(StateBag bag) : base(bag) { }
		/// <summary>A style that tells its owner of each change.</summary>
		public LookAndFeelStyle(ILookAndFeelStyleOwner owner) { this.owner = owner; }
		public ILookAndFeelStyleOwner Owner { get { return owner; } }
		/// <summary>The visual filters (alpha, blur, glow ...) written with the style.</summary>
		public LookAndFeelStyleFilterCollection Filters {
			get {
				if (filters == null) {
					filters = new LookAndFeelStyleFilterCollection(this);
					if (IsTrackingViewState) ((IStateManager)filters).TrackViewState();
				}
				return filters;
			}
		}
		void ILookAndFeelStyleFiltersOwner.OnLookAndFeelStyleFilterChanged() { Changed(); }
		/// <summary>Between BeginUpdate and EndUpdate the owner is told of changes once, at the end.</summary>
		protected internal void BeginUpdate() { lockCount++; }
		protected internal void EndUpdate() {
			if (--lockCount == 0) Changed();
		}
		protected void Changed() {
			if (lockCount == 0 && owner != null) owner.OnLookAndFeelStyleChanged();
		}
		public override void CopyFrom(Style s) {
			BeginUpdate();
			try {
				base.CopyFrom(s);
				LookAndFeelStyle style = s as LookAndFeelStyle;
				if (style != null && !style.IsEmptyOwn()) {
					foreach (string key in style.ViewState.Keys)
						if (key.StartsWith("Border") || key == "FixedWidth" || key == "FixedHeight" || key == "EndEllipsis")
							ViewState[key] = style.ViewState[key];
					if (style.filters != null && !style.filters.Empty) Filters.CopyFrom(style.filters);
				}
			} finally { EndUpdate(); }
		}
		public override void MergeWith(Style s) {
			BeginUpdate();
			try {
				base.MergeWith(s);
				LookAndFeelStyle style = s as LookAndFeelStyle;
				if (style != null) {
					foreach (string key in style.ViewState.Keys)
						if ((key.StartsWith("Border") || key == "FixedWidth" || key == "FixedHeight" || key == "EndEllipsis") && ViewState[key] == null)
							ViewState[key] = style.ViewState[key];
					if (style.filters != null && !style.filters.Empty) Filters.MergeWith(style.filters);
				}
			} finally { EndUpdate(); }
		}
		public override void Reset() {
			BeginUpdate();
			try {
				base.Reset();
				foreach (string key in new System.Collections.ArrayList(ViewState.Keys))
					if (key.StartsWith("Border") || key == "FixedWidth" || key == "FixedHeight" || key == "EndEllipsis") ViewState.Remove(key);
				if (filters != null) filters.Reset();
			} finally { EndUpdate(); }
		}
		bool IsEmptyOwn() { return ViewState.Count == 0 && (filters == null || filters.Empty); }
		/// <summary>Takes every setting of the source in place of its own.</summary>
		public virtual void Assign(LookAndFeelStyle source) {
			BeginUpdate();
			try {
				Reset();
				if (source != null) CopyFrom(source);
			} finally { EndUpdate(); }
		}
		/// <summary>A style holding only the font and fore color of this one.</summary>
		public LookAndFeelStyle GetStyleFont() {
			LookAndFeelStyle style = new LookAndFeelStyle();
			style.Font.CopyFrom(Font);
			style.ForeColor = ForeColor;
			return style;
		}
		/// <summary>A copy of this style without borders (for an editor drawn inside another control's cell).</summary>
		public LookAndFeelStyle GetBorderLessStyle() {
			LookAndFeelStyle style = new LookAndFeelStyle();
			style.CopyFrom(this);
			style.BorderStyle = BorderStyle.None;
			style.BorderWidth = Unit.Empty;
			foreach (string key in new System.Collections.ArrayList(style.ViewState.Keys))
				if (key.StartsWith("Border") && key != "BorderStyle") style.ViewState.Remove(key);
			style.BorderLeft.Style = style.BorderRight.Style = style.BorderTop.Style = style.BorderBottom.Style = BorderStyle.None;
			return style;
		}
		/// <summary>The width inside the borders: for a pixel width, less the left and right border widths.</summary>
		public Unit GetClientWidth(Unit width) { return GetClientSize(width, BorderLeft, BorderRight); }
		public Unit GetClientHeight(Unit height) { return GetClientSize(height, BorderTop, BorderBottom); }
		Unit GetClientSize(Unit size, LookAndFeelBorderSide side1, LookAndFeelBorderSide side2) {
			if (size.IsEmpty || size.Type != UnitType.Pixel) return size;
			double value = size.Value - GetBorderPixels(side1) - GetBorderPixels(side2);
			return Unit.Pixel((int)Math.Max(0, value));
		}
		double GetBorderPixels(LookAndFeelBorderSide side) {
			if (side.Style == BorderStyle.None) return 0;
			Unit width = !side.Width.IsEmpty ? side.Width : BorderWidth;
			if (width.IsEmpty && (side.Style != BorderStyle.NotSet || BorderStyle != BorderStyle.NotSet && BorderStyle != BorderStyle.None)) return 1;
			return width.Type == UnitType.Pixel ? width.Value : 0;
		}
		/// <summary>Writes the style's CSS (colors, borders and their sides, size, font, filters) to the next tag.</summary>
		public void AddStyleAttributesToRender(HtmlTextWriter writer, WebControl owner) {
			CssStyleCollection css = GetStyleAttributes(owner);
			AddSidesTo(css);
			foreach (string key in css.Keys) writer.AddStyleAttribute(key, css[key]);
			if (filters != null && !filters.Empty) filters.AddAttributesToRender(writer);
		}
		/// <summary>Writes the cell settings (alignment, wrapping) to the next tag.</summary>
		public void AddTableItemStyleAttributesToRender(HtmlTextWriter writer, WebControl owner) {
			if (HorizontalAlign != HorizontalAlign.NotSet) writer.AddAttribute(HtmlTextWriterAttribute.Align, HorizontalAlign.ToString().ToLowerInvariant());
			if (VerticalAlign != VerticalAlign.NotSet) writer.AddAttribute(HtmlTextWriterAttribute.Valign, VerticalAlign.ToString().ToLowerInvariant());
			if (!Wrap) writer.AddAttribute(HtmlTextWriterAttribute.Nowrap, "nowrap");
		}
		/// <summary>Writes the font and fore color to the next tag.</summary>
		public void AddFontAttributesToRender(HtmlTextWriter writer, WebControl owner) {
			CssStyleCollection css = GetStyleFont().GetStyleAttributes(owner);
			foreach (string key in css.Keys) writer.AddStyleAttribute(key, css[key]);
		}
		/// <summary>Writes the CSS class to the next tag of an inner element.</summary>
		public void AddClassAttributesToRenderInnerElements(HtmlTextWriter writer, WebControl owner) {
			if (CssClass != "") writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
		}
		/// <summary>Writes the filters an inner element takes to the next tag.</summary>
		public void AddFilterAttributesToRenderInnerElements(HtmlTextWriter writer, WebControl owner) {
			if (filters != null && !filters.Empty) filters.AddAttributesToRenderInnerElement(writer);
		}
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
		/// <summary>True when the other style holds the same settings.</summary>
		public virtual bool Compare(LookAndFeelStyle style) {
			if (style == null) return false;
			System.IO.StringWriter a = new System.IO.StringWriter(), b = new System.IO.StringWriter();
			new LosFormatter().Serialize(a, SaveViewStateAll());
			new LosFormatter().Serialize(b, style.SaveViewStateAll());
			return a.ToString() == b.ToString();
		}
		object SaveViewStateAll() {
			System.Collections.ArrayList pairs = new System.Collections.ArrayList();
			foreach (string key in ViewState.Keys) pairs.Add(key + "=" + System.Convert.ToString(ViewState[key], System.Globalization.CultureInfo.InvariantCulture));
			pairs.Sort();
			return string.Join(";", (string[])pairs.ToArray(typeof(string)));
		}
		/// <summary>The style's own view state steps; subclasses that keep more state override these.</summary>
		protected virtual void TrackStyleViewState() { base.TrackViewState(); }
		protected virtual object SaveStyleViewState() {
			object filtersState = filters != null ? ((IStateManager)filters).SaveViewState() : null;
			object state = base.SaveViewState();
			return filtersState == null ? state : new Pair(state, filtersState);
		}
		protected virtual void LoadStyleViewState(object state) {
			Pair pair = state as Pair;
			if (pair == null) { base.LoadViewState(state); return; }
			base.LoadViewState(pair.First);
			((IStateManager)Filters).LoadViewState(pair.Second);
		}
		bool IStateManager.IsTrackingViewState { get { return IsTrackingViewState; } }
		void IStateManager.TrackViewState() { TrackStyleViewState(); }
		object IStateManager.SaveViewState() { return SaveStyleViewState(); }
		void IStateManager.LoadViewState(object state) { LoadStyleViewState(state); }
	}
}
