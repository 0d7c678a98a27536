// Stand-in for the AwesomeCharts asset: LineChart and the data and configuration classes it is
// given (data sets of entries, axis bounds, label counts, custom labels, grid lines). It holds
// them; nothing is drawn. AxisLabel is the project's own, in src/AwesomeCharts.
using System.Collections.Generic;
using UnityEngine;

namespace AwesomeCharts
{
    public class LineEntry
    {
        public float Position;
        public float Value;
        public LineEntry(float position, float value) { Position = position; Value = value; }
    }

    public class LineDataSet
    {
        public List<LineEntry> Entries = new List<LineEntry>();
        public Color LineColor = Color.white;
        public Color FillColor = Color.clear;
        public float LineThickness = 1f;
        public bool UseBezier;
        public void AddEntry(LineEntry entry) { Entries.Add(entry); }
    }

    public class LineData
    {
        public List<LineDataSet> DataSets = new List<LineDataSet>();
        public void Clear() { DataSets.Clear(); }
    }

    public class AxisBounds
    {
        public float Min;
        public float Max;
    }

    public class ValueFormatterConfig
    {
        public List<string> CustomValues = new List<string>();
    }

    public class AxisConfig
    {
        public AxisBounds Bounds = new AxisBounds();
        public int LabelsCount;
        public ValueFormatterConfig ValueFormatterConfig = new ValueFormatterConfig();
    }

    public class XYAxisConfig
    {
        public AxisConfig HorizontalAxisConfig = new AxisConfig();
        public AxisConfig VerticalAxisConfig = new AxisConfig();
    }

    public class GridConfig
    {
        public int HorizontalLinesCount;
        public int VerticalLinesCount;
    }

    public class LineChart : MonoBehaviour
    {
        readonly LineData data = new LineData();
        public XYAxisConfig AxisConfig = new XYAxisConfig();
        public GridConfig GridConfig = new GridConfig();
        /// <summary>For the host: how many times the chart was asked to redraw.</summary>
        public int DirtyCount;

        public LineData GetChartData() { return data; }
        public void SetDirty() { DirtyCount++; }
    }
}
