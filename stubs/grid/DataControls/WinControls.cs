// Stand-in for the control suite's WinForms library that the design-time files of Design/WinControls/ of
// 001 build on: appearances and view styles, object painters and their arguments, the paint helpers,
// the scroll bar, the nav bar's control, links, hints, localizer and explorer-bar painters, and the
// printable interface. They exist only so those files compile: design time never runs under Mono.
// Members are those the files call or override, with the simplest bodies; written from those callers.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Web.ASPxDataControls.Design.WinControls.Utils;
using DevExpress.Web.ASPxDataControls.Design.WinControls.Utils.Drawing;

namespace DevExpress.Web.ASPxDataControls.Design.WinControls.Utils {
	public enum VertAlignment { }
	/// <summary>Colours of a painted object.</summary>
	public class AppearanceObject {
		public Color BackColor;
		public Color GetForeColor() { return Color.Empty; }
		public Pen GetForePen(GraphicsCache cache) { return null; }
		public void FillRectangle(GraphicsCache cache, Rectangle r) { }
	}
	/// <summary>A named style of a view.</summary>
	public class ViewStyle {
		public static StyleOptions DefaultStyleOptions;
		public static Font DefaultFont;
		public string StyleName;
		public bool CanDelete;
		public StyleOptions Options;
		public Font Font;
		public void BeginUpdate() { }
		public void CancelUpdate() { }
	}
	public class ViewStyleEx : ViewStyle {
		public string StyleCreator, ParentStyleName;
		public bool DrawEndEllipsis, WordWrap;
		public HorzAlignment HAlignment;
		public VertAlignment VAlignment;
		public Image Image;
		public Color BackColor, ForeColor, BackColor2;
		public LinearGradientMode GradientMode;
	}
	public class ViewStyleExAppearance : ViewStyle {
		public ViewStyleExAppearance(AppearanceObject appearance) { }
	}
	/// <summary>The styles of a view by name.</summary>
	public class ViewStyleHashtable : Hashtable {
		public ViewStyle this[string name] { get { return base[name] as ViewStyle; } }
		public ViewStyle Add() { return null; }
		public bool RaiseIsNeedSerializeStyle(ViewStyle style) { return true; }
	}
	public class ViewStyleTypeConverter : ExpandableObjectConverter { }
	/// <summary>A property descriptor that hands everything to the source descriptor.</summary>
	public class DXPropertyDescriptor : PropertyDescriptor {
		readonly PropertyDescriptor sourceDescriptor;
		public DXPropertyDescriptor(PropertyDescriptor sourceDescriptor) : base(sourceDescriptor) { this.sourceDescriptor = sourceDescriptor; }
		protected PropertyDescriptor SourceDescriptor { get { return sourceDescriptor; } }
		public override Type ComponentType { get { return sourceDescriptor.ComponentType; } }
		public override bool IsReadOnly { get { return sourceDescriptor.IsReadOnly; } }
		public override Type PropertyType { get { return sourceDescriptor.PropertyType; } }
		public override bool CanResetValue(object component) { return sourceDescriptor.CanResetValue(component); }
		public override object GetValue(object component) { return sourceDescriptor.GetValue(component); }
		public override void ResetValue(object component) { sourceDescriptor.ResetValue(component); }
		public override void SetValue(object component, object value) { sourceDescriptor.SetValue(component, value); }
		public override bool ShouldSerializeValue(object component) { return sourceDescriptor.ShouldSerializeValue(component); }
	}
}

namespace DevExpress.Web.ASPxDataControls.Design.WinControls.Utils.Paint {
	/// <summary>Draws through a Graphics.</summary>
	public class XPaint {
		public static XPaint Graphics = new XPaint();
		public void FillRectangle(System.Drawing.Graphics g, Brush brush, Rectangle r) { }
	}
	/// <summary>The clipping of a Graphics.</summary>
	public class GraphicsClip : IDisposable {
		public System.Drawing.Graphics Graphics;
		public Rectangle MaximumBounds;
		public void Initialize(System.Drawing.Graphics g) { }
		public void ReleaseGraphics() { }
		public void Dispose() { }
	}
}

namespace DevExpress.Web.ASPxDataControls.Design.WinControls.Utils.Drawing {
	public enum ObjectState { Normal, Hot, Pressed, Disabled }
	/// <summary>What a painter draws: its cache, bounds and state.</summary>
	public class ObjectInfoArgs {
		public GraphicsCache Cache;
		public Rectangle Bounds;
		public ObjectState State;
		public ObjectInfoArgs(GraphicsCache cache, Rectangle bounds, ObjectState state) { Cache = cache; Bounds = bounds; State = state; }
		public Graphics Graphics { get { return Cache.Graphics; } }
	}
	public class StyleObjectInfoArgs : ObjectInfoArgs {
		public AppearanceObject Appearance, BackAppearance;
		public StyleObjectInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, ObjectState state) : this(cache, bounds, appearance, null, state) { }
		public StyleObjectInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, AppearanceObject backAppearance, ObjectState state) : base(cache, bounds, state) { Appearance = appearance; BackAppearance = backAppearance; }
	}
	public class ExplorerBarOpenCloseButtonInfoArgs : ObjectInfoArgs {
		public bool Expanded;
		public ExplorerBarOpenCloseButtonInfoArgs(GraphicsCache cache, Rectangle bounds, ObjectState state) : base(cache, bounds, state) { }
	}
	public class CustomDrawObjectEventArgs : EventArgs {
		public AppearanceObject Appearance;
	}
	/// <summary>Draws an object; draws nothing here.</summary>
	public class ObjectPainter {
		public virtual void DrawObject(ObjectInfoArgs e) { }
		public virtual Rectangle CalcObjectMinBounds(ObjectInfoArgs e) { return Rectangle.Empty; }
		public virtual Rectangle GetObjectClientRectangle(ObjectInfoArgs e) { return Rectangle.Empty; }
		public virtual AppearanceObject GetStyle(ObjectInfoArgs e) { return null; }
	}
	public class FlatButtonObjectPainter : ObjectPainter {
		public static void DrawFlatBounds(ObjectInfoArgs e, Rectangle bounds, Brush light, Brush dark) { }
		protected virtual void DrawNormal(ObjectInfoArgs e, AppearanceObject appearance) { }
		protected virtual void DrawHot(ObjectInfoArgs e, AppearanceObject appearance) { }
		protected virtual void DrawPressed(ObjectInfoArgs e, AppearanceObject appearance) { }
	}
	public class Style3DButtonObjectPainter : ObjectPainter { }
	/// <summary>Draws a part of a theme class.</summary>
	public class XPObjectPainter : ObjectPainter {
		public int Part;
		public XPObjectPainter(string themeClass, int part, int state) { Part = part; }
	}
	/// <summary>The brushes of an appearance.</summary>
	public class BBrushes {
		public Brush LightLight, DarkDark;
		public BBrushes(GraphicsCache cache, AppearanceObject appearance) { }
	}
}

namespace DevExpress.Web.ASPxDataControls.Design.WinControls.XtraEditors.ViewInfo {
	public enum ScrollBarType { Horizontal, Vertical }
	public enum ScrollBarState { DecButtonHot, DecButtonPressed, IncButtonHot, IncButtonPressed, ThumbHot, ThumbPressed, DecAreaPressed, IncAreaPressed }
	/// <summary>Where the parts of a scroll bar are and which one is hot or pressed.</summary>
	public class ScrollBarViewInfo {
		public ScrollBarState State;
		public Rectangle DecButtonBounds, IncButtonBounds, ThumbButtonBounds, VisibleDecButtonBounds, VisibleIncButtonBounds;
		public bool Enabled, IsRightToLeft, IsThumbFlashing;
	}
	public class ScrollBarBase {
		public ScrollBarViewInfo ViewInfo;
		public ScrollBarType ScrollBarType;
	}
}

namespace DevExpress.Web.ASPxDataControls.Design.WinControls.XtraNavBar {
	public enum NavBarStringId { }
	public class NavBarControl { }
	public class NavBarGroup { }
	public class NavBarItemLink {
		public bool Enabled;
	}
	/// <summary>The nav bar's texts by id.</summary>
	public abstract class NavBarLocalizer {
		public abstract string Language { get; }
		public abstract string GetLocalizedString(NavBarStringId id);
	}
}

namespace DevExpress.Web.ASPxDataControls.Design.WinControls.XtraNavBar.ViewInfo {
	/// <summary>The hint of a group or link.</summary>
	public class NavBarHintInfo {
		public object HintObject;
		public AppearanceObject Appearance;
		public string Text;
	}
	public class BaseNavGroupPainter { }
	public class NavGroupClientInfoArgs { }
	public class ExplorerBarNavBarViewInfo {
		public ExplorerBarNavBarViewInfo(NavBarControl navBar) { }
		protected virtual void DrawBackgroundCore(GraphicsCache e, CustomDrawObjectEventArgs custom, Rectangle r) { }
	}
	public class ExplorerBarNavLinkPainter : ObjectPainter {
		public ExplorerBarNavLinkPainter(NavBarControl navBar) { }
		protected NavBarItemLink GetLink(ObjectInfoArgs e) { return null; }
		protected AppearanceObject GetLinkAppearance(ObjectInfoArgs e) { return null; }
		protected virtual void DrawLinkImageBorder(ObjectInfoArgs e, Rectangle r) { }
		protected virtual Brush GetLinkCaptionBrush(ObjectInfoArgs e) { return null; }
	}
	public class ExplorerBarNavGroupClientPainter {
		public ExplorerBarNavGroupClientPainter(BaseNavGroupPainter groupPainter) { }
		protected virtual void DrawBorder(NavGroupClientInfoArgs e) { }
		protected void DrawBorder(NavGroupClientInfoArgs e, Brush brush) { }
	}
	public class ExplorerBarColorHelper {
		public static Brush CalcTextBrush(ObjectInfoArgs e, Color color, bool enabled) { return null; }
	}
}

namespace DevExpress.Web.ASPxDataControls.Design.WinControls.XtraPrinting {
	public interface IPrintable { }
}
