// Stand-in for the DevExpress chart library, which no registry here serves. It holds only the
// members that Dashboard_Quavilor uses and renders each series as a plain HTML table of its
// points' arguments and values.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.XtraCharts;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}

namespace DevExpress.XtraCharts
{
    public enum ViewType { Bar }
    public enum ScaleType { Qualitative, Numerical }
    public enum PointView { Argument }
    public enum SeriesPointKey { Argument }
    public enum FillMode { Solid }

    [Serializable]
    public class BarSeriesView
    {
        public double BarWidth { get; set; }
        public bool ColorEach { get; set; }
    }

    [Serializable]
    public class PointOptions
    {
        public PointView PointView { get; set; }
        public string Pattern { get; set; }
    }

    [Serializable]
    public class FillStyle
    {
        public FillMode FillMode { get; set; }
    }

    [Serializable]
    public class SeriesLabel
    {
        public bool Visible { get; set; }
        public FillStyle FillStyle = new FillStyle();
    }

    [Serializable]
    public class SeriesPoint
    {
        public string Argument;
        public object[] Values;

        public SeriesPoint(string argument, object[] values)
        {
            Argument = argument;
            Values = values;
        }
    }

    [Serializable]
    public class Series
    {
        public string Name;
        public object View;
        public List<SeriesPoint> Points = new List<SeriesPoint>();
        public PointOptions PointOptions = new PointOptions();
        public SeriesLabel Label = new SeriesLabel();
        public ScaleType ArgumentScaleType { get; set; }
        public ScaleType ValueScaleType { get; set; }
        public DevExpress.Utils.DefaultBoolean LabelsVisibility { get; set; }
        // Null keeps the points in the order they were added.
        public SeriesPointKey? SeriesPointsSortingKey { get; set; }
        [NonSerialized]
        private object dataSource;
        public object DataSource { get { return dataSource; } set { dataSource = value; } }

        public Series(string name, ViewType viewType)
        {
            Name = name;
            View = new BarSeriesView();
        }
    }

    /// <summary>
    /// This stub's args carry no data, unlike DevExpress's CustomDrawSeriesEventArgs, which hands
    /// the handler the series being drawn.
    /// </summary>
    public class CustomDrawSeriesEventArgs : EventArgs { }
    public class CustomDrawSeriesPointEventArgs : EventArgs { }
}

namespace DevExpress.Web
{
    [Serializable]
    public class ChartLegend
    {
        public bool Visible = true;
    }

    /// <summary>Chart control: keeps its series in view state and renders one table a series.</summary>
    public class WebChartControl : WebControl
    {
        public event EventHandler<CustomDrawSeriesEventArgs> CustomDrawSeries;
        public event EventHandler<CustomDrawSeriesPointEventArgs> CustomDrawSeriesPoint;

        public List<Series> Series
        {
            get
            {
                if (ViewState["Series"] == null)
                {
                    ViewState["Series"] = new List<Series>();
                }
                return (List<Series>)ViewState["Series"];
            }
        }

        public ChartLegend Legend
        {
            get
            {
                if (ViewState["Legend"] == null)
                {
                    ViewState["Legend"] = new ChartLegend();
                }
                return (ChartLegend)ViewState["Legend"];
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"" + ClientID + "\" class=\"chart\">");
            foreach (Series series in Series)
            {
                if (CustomDrawSeries != null) CustomDrawSeries(this, new CustomDrawSeriesEventArgs());
                List<SeriesPoint> points = new List<SeriesPoint>(series.Points);
                if (series.SeriesPointsSortingKey == SeriesPointKey.Argument)
                {
                    points.Sort((a, b) => string.CompareOrdinal(a.Argument, b.Argument));
                }
                writer.Write("<table>");
                if (Legend.Visible) writer.Write("<caption>" + HttpUtility.HtmlEncode(series.Name) + "</caption>");
                foreach (SeriesPoint point in points)
                {
                    if (CustomDrawSeriesPoint != null) CustomDrawSeriesPoint(this, new CustomDrawSeriesPointEventArgs());
                    writer.Write("<tr><td>" + HttpUtility.HtmlEncode(point.Argument) + "</td><td>" + HttpUtility.HtmlEncode(Convert.ToString(point.Values[0])) + "</td></tr>");
                }
                writer.Write("</table>");
            }
            writer.Write("</div>");
        }
    }
}
