// STAND-IN: the third-party web chart control the report chart page (formReportChart) draws its line charts with
// (namespaces Nevron.NChart, Nevron.NChartServer, Nevron.GraphicsCore, Nevron.Utility, Nevron.Standard). No registry
// serves it. This plain stand-in holds only the types and members that page calls: NChartServerControl renders
// each chart's line series as an HTML table (the series name, then the X/Y pairs the page filled in from its data
// view), under the chart's header labels. Styling (frames, gradients, shadows, margins, colours, walls, axis
// scales) is accepted and ignored.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Nevron.NChart;
using Nevron.GraphicsCore;
using Nevron.Standard;
using Nevron.Utility;

namespace Nevron.NChartServer
{
	public class NChartServerControl : WebControl
	{
		private NElementCollection<NLegend> m_legends = new NElementCollection<NLegend>();
		private NElementCollection<Nevron.NChart.NChart> m_charts = new NElementCollection<Nevron.NChart.NChart>();
		private NLabelCollection m_labels = new NLabelCollection();
		private NBackground m_background = new NBackground();

		public NChartServerControl()
			: base(HtmlTextWriterTag.Div)
		{
			m_legends.Add(new NLegend());
			m_charts.Add(new Nevron.NChart.NChart());
		}

		public NElementCollection<NLegend> Legends { get { return m_legends; } }
		public NElementCollection<Nevron.NChart.NChart> Charts { get { return m_charts; } }
		public NLabelCollection Labels { get { return m_labels; } }
		public NBackground Background { get { return m_background; } }

		protected override void RenderContents(HtmlTextWriter writer)
		{
			foreach (NLabel label in m_labels)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
				writer.WriteEncodedText(label.Text ?? "");
				writer.RenderEndTag();
			}
			foreach (Nevron.NChart.NChart chart in m_charts)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Table);
				foreach (NLineSeries series in chart.Series)
				{
					writer.RenderBeginTag(HtmlTextWriterTag.Tr);
					writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "2");
					writer.RenderBeginTag(HtmlTextWriterTag.Th);
					writer.WriteEncodedText(series.Name ?? "");
					writer.RenderEndTag();
					writer.RenderEndTag();
					for (int i = 0; i < series.Values.Count; i++)
					{
						writer.RenderBeginTag(HtmlTextWriterTag.Tr);
						writer.RenderBeginTag(HtmlTextWriterTag.Td);
						writer.WriteEncodedText(series.UseXValues && i < series.XValues.Count ? Text(series.XValues[i]) : i.ToString());
						writer.RenderEndTag();
						writer.RenderBeginTag(HtmlTextWriterTag.Td);
						writer.WriteEncodedText(Text(series.Values[i]));
						writer.RenderEndTag();
						writer.RenderEndTag();
					}
				}
				writer.RenderEndTag();
			}
		}

		private static string Text(object value)
		{
			return Convert.ToString(value, CultureInfo.CurrentCulture);
		}
	}

	public class NElementCollection<T> : List<T>
	{
		public T GetAt(int index)
		{
			return this[index];
		}
	}

	public class NLabelCollection : List<NLabel>
	{
		public NLabel AddHeader(string text)
		{
			NLabel label = new NLabel();
			label.Text = text;
			Add(label);
			return label;
		}
	}

	public class NBackground
	{
		public FrameType FrameType;
		public NImageFrame ImageFrame = new NImageFrame();
		public NFillEffect FillEffect = new NFillEffect();
	}
}

namespace Nevron.NChart
{
	public class NChart
	{
		private Dictionary<StandardAxis, NAxis> m_axes = new Dictionary<StandardAxis, NAxis>();
		private Dictionary<ChartWallType, NChartWall> m_walls = new Dictionary<ChartWallType, NChartWall>();

		public MarginMode MarginMode;
		public RectangleF Margins;
		public NSeriesCollection Series = new NSeriesCollection();

		public NAxis Axis(StandardAxis axis)
		{
			if (!m_axes.ContainsKey(axis))
				m_axes[axis] = new NAxis();
			return m_axes[axis];
		}

		public NChartWall Wall(ChartWallType wall)
		{
			if (!m_walls.ContainsKey(wall))
				m_walls[wall] = new NChartWall();
			return m_walls[wall];
		}
	}

	public class NChartWall
	{
		public bool Visible = true;
	}

	public class NAxis
	{
		public bool Visible = true;
		public NStrokeStyle MajorGridLine = new NStrokeStyle();
		public AxisScaleMode ScaleMode;
		public NValueFormatter ValueFormat = new NValueFormatter();
		public string Title;
	}

	public class NLegend
	{
		public NLegendData Data = new NLegendData();
		public NBackplane Backplane = new NBackplane();
	}

	public class NLegendData
	{
		public LegendExpandMode ExpandMode;
	}

	public abstract class NSeries
	{
		public string Name;
	}

	public class NSeriesCollection : List<NSeries>
	{
		public NSeries Add(SeriesType type)
		{
			NSeries series = new NLineSeries();
			Add(series);
			return series;
		}
	}

	public class NLineSeries : NSeries
	{
		public MultiLineMode MultiLineMode;
		public NStrokeStyle LineBorder = new NStrokeStyle();
		public NDataSeries Values = new NDataSeries();
		public NDataSeries XValues = new NDataSeries();
		public bool UseXValues;
		public NDataLabels DataLabels = new NDataLabels();
	}

	public class NDataSeries : List<object>
	{
		public void FillFromDataView(DataView view, string column)
		{
			Clear();
			foreach (DataRowView row in view)
				Add(row[column]);
		}
	}

	public class NDataLabels
	{
		public DataLabelsMode Mode;
	}

	public class NLabel
	{
		public string Text;
		public NTextStyle TextProps = new NTextStyle();
		public int HorizontalMargin;
		public int VerticalMargin;
	}

	public enum StandardAxis { Primary, PrimaryValue, Bottom }
	public enum ChartWallType { Back, Left }
	public enum MarginMode { Inner }
	public enum AxisScaleMode { Fixed }
	public enum LegendExpandMode { None }
	public enum SeriesType { Line }
	public enum MultiLineMode { StackOverlap }
	public enum DataLabelsMode { None, DoubleValue }
}

namespace Nevron.GraphicsCore
{
	public class NFillEffect
	{
		public void SetGradient(GradientStyle style, GradientVariant variant, Color begin, Color end)
		{
		}

		public void SetSolidColor(Color color)
		{
		}

		public void SetTransparencyPercent(int percent)
		{
		}
	}

	public class NStrokeStyle
	{
		public Color Color;
		public int Width;
	}

	public class NBackplane
	{
		public bool Visible = true;
		public NFillEffect FillEffect = new NFillEffect();
	}

	public class NShadow
	{
		public ShadowType Type;
	}

	public class NTextStyle
	{
		public NBackplane Backplane = new NBackplane();
		public HorzAlign HorzAlign;
		public VertAlign VertAlign;
		public NFillEffect FillEffect = new NFillEffect();
		public NShadow Shadow = new NShadow();
	}

	public class NImageFrame
	{
		public NFillEffect FillEffect = new NFillEffect();
		public Color BackgroundColor;

		public void SetPredefinedFrameStyle(PredefinedImageFrame style)
		{
		}
	}

	public enum ShadowType { Simple }
	public enum FrameType { Image }
	public enum PredefinedImageFrame { RoundRect }
	public enum GradientStyle { Linear }
	public enum GradientVariant { SinFromCenter, SinFromCorner }
}

namespace Nevron.Standard
{
	public enum HorzAlign { Center }
	public enum VertAlign { Center }
}

namespace Nevron.Utility
{
	public class NValueFormatter
	{
		public ValueFormat Format;
	}

	public enum ValueFormat { Number }
}
