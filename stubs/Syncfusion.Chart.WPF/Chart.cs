// Stands in for Chart, ChartArea, ChartSeries and ChartTypes of Syncfusion.Chart.WPF
// (Syncfusion.Windows.Chart): a chart that draws its visible series as columns (side by side, or
// stacked) from the bound data, with a value axis, category labels and a legend. Only the members
// ResultsArea uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Syncfusion.Windows.Chart
{
    /// <summary>
    /// Only the two column types. Syncfusion's ChartTypes also has line, area and pie types, among
    /// others.
    /// </summary>
    public enum ChartTypes
    {
        Column,
        StackingColumn
    }

    [ContentProperty("Areas")]
    public class Chart : Control
    {
        public Chart()
        {
            Background = Brushes.White;
            Areas = new ObservableCollection<ChartArea>();
            Areas.CollectionChanged += (s, e) =>
            {
                foreach (ChartArea area in Areas)
                    area.Owner = this;
                InvalidateVisual();
            };
        }

        public ObservableCollection<ChartArea> Areas { get; private set; }

        protected override void OnRender(DrawingContext dc)
        {
            var bounds = new Rect(RenderSize);
            dc.DrawRectangle(Background, null, bounds);
            if (Areas.Count == 0)
                return;
            // Only the first area is drawn and any others are ignored, whereas Syncfusion's Chart
            // shows every area.
            List<ChartSeries> series = Areas[0].Series.Where(s => s.IsVisible).ToList();
            var points = series.Select(s => s.Points()).ToList();
            var categories = points.SelectMany(p => p.Select(q => q.Item1)).Distinct().OrderBy(x => x).ToList();
            if (categories.Count == 0)
                return;

            // One slot per Column series and one shared slot for all StackingColumn series.
            var slotOf = new int[series.Count];
            int slots = 0, stackSlot = -1;
            for (int i = 0; i < series.Count; i++)
            {
                if (series[i].Type == ChartTypes.StackingColumn)
                    slotOf[i] = stackSlot >= 0 ? stackSlot : (stackSlot = slots++);
                else
                    slotOf[i] = slots++;
            }

            // Column bars: (category, slot, bottom, top, series index)
            var bars = new List<Tuple<double, int, double, double, int>>();
            var stackTops = new Dictionary<double, double>();
            for (int i = 0; i < series.Count; i++)
            {
                foreach (Tuple<double, double, string> p in points[i])
                {
                    double bottom = 0;
                    if (series[i].Type == ChartTypes.StackingColumn)
                    {
                        stackTops.TryGetValue(p.Item1, out bottom);
                        stackTops[p.Item1] = bottom + p.Item2;
                    }
                    bars.Add(Tuple.Create(p.Item1, slotOf[i], bottom, bottom + p.Item2, i));
                }
            }
            double max = Math.Max(0, bars.Max(b => Math.Max(b.Item3, b.Item4)));
            double min = Math.Min(0, bars.Min(b => Math.Min(b.Item3, b.Item4)));
            if (max == min)
                max = min + 1;

            double dpi = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            Func<string, FormattedText> text = s => new FormattedText(s, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), 10, Brushes.Black, dpi);
            // Legend: a colour box and the label of each visible series, along the top.
            double legendX = 60;
            foreach (ChartSeries s in series.Where(s => !string.IsNullOrEmpty(s.Label)))
            {
                FormattedText label = text(s.Label);
                dc.DrawRectangle(s.Interior, null, new Rect(legendX, 6, 10, 10));
                dc.DrawText(label, new Point(legendX + 14, 11 - label.Height / 2));
                legendX += label.Width + 30;
            }
            var plot = new Rect(60, 24, Math.Max(1, bounds.Width - 70), Math.Max(1, bounds.Height - 49));
            Func<double, double> yOf = v => plot.Bottom - (v - min) / (max - min) * plot.Height;
            var axisPen = new Pen(Brushes.Gray, 1);

            for (int t = 0; t <= 5; t++)
            {
                double value = min + (max - min) * t / 5;
                FormattedText label = text(value.ToString("N0", CultureInfo.CurrentCulture));
                dc.DrawLine(axisPen, new Point(plot.Left - 3, yOf(value)), new Point(plot.Right, yOf(value)));
                dc.DrawText(label, new Point(plot.Left - 6 - label.Width, yOf(value) - label.Height / 2));
            }

            double first = categories.First(), span = categories.Last() - first + 1;
            double categoryWidth = plot.Width / span;
            double barWidth = categoryWidth * 0.8 / slots;
            foreach (Tuple<double, int, double, double, int> bar in bars)
            {
                double left = plot.Left + (bar.Item1 - first) * categoryWidth + categoryWidth * 0.1 + bar.Item2 * barWidth;
                double top = yOf(Math.Max(bar.Item3, bar.Item4)), bottom = yOf(Math.Min(bar.Item3, bar.Item4));
                dc.DrawRectangle(series[bar.Item5].Interior, null, new Rect(left, top, barWidth, bottom - top));
            }
            foreach (Tuple<double, double, string> p in points.First(l => l.Count > 0))
            {
                FormattedText label = text(p.Item3);
                dc.DrawText(label, new Point(plot.Left + (p.Item1 - first + 0.5) * categoryWidth - label.Width / 2, plot.Bottom + 4));
            }
            dc.DrawLine(axisPen, plot.BottomLeft, plot.TopLeft);
            dc.DrawLine(axisPen, new Point(plot.Left, yOf(0)), new Point(plot.Right, yOf(0)));
        }
    }

    public class ChartArea
    {
        static readonly Brush[] Palette = { Brushes.SteelBlue, Brushes.DarkOrange, Brushes.ForestGreen, Brushes.Firebrick, Brushes.MediumPurple, Brushes.Goldenrod };

        Chart owner;

        public ChartArea()
        {
            Series = new ObservableCollection<ChartSeries>();
            Series.CollectionChanged += (s, e) =>
            {
                for (int i = 0; i < Series.Count; i++)
                {
                    Series[i].Area = this;
                    if (Series[i].Interior == null)
                        Series[i].Interior = Palette[i % Palette.Length];
                }
                Redraw();
            };
        }

        public ObservableCollection<ChartSeries> Series { get; private set; }

        internal Chart Owner
        {
            set { owner = value; }
        }

        internal void Redraw()
        {
            if (owner != null)
                owner.InvalidateVisual();
        }
    }

    public class ChartSeries : FrameworkContentElement
    {
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(object), typeof(ChartSeries),
            new PropertyMetadata(null, OnDataSourceChanged));

        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(ChartSeries),
            new PropertyMetadata(true, Redraw));

        public static readonly DependencyProperty InteriorProperty = DependencyProperty.Register("Interior", typeof(Brush), typeof(ChartSeries),
            new PropertyMetadata(null, Redraw));

        ChartTypes type;
        string bindingPathX;
        string[] bindingPathsY;
        bool isIndexed;
        string label;

        internal ChartArea Area { get; set; }

        /// <summary>A sequence of items; each gives one column.</summary>
        public object DataSource
        {
            get { return GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        /// <summary>The fill of the series' columns; the area gives each series a palette colour.</summary>
        public Brush Interior
        {
            get { return (Brush)GetValue(InteriorProperty); }
            set { SetValue(InteriorProperty, value); }
        }

        public ChartTypes Type
        {
            get { return type; }
            set { type = value; Redraw(this, default(DependencyPropertyChangedEventArgs)); }
        }

        /// <summary>The item property that gives the category (the X value).</summary>
        public string BindingPathX
        {
            get { return bindingPathX; }
            set { bindingPathX = value; Redraw(this, default(DependencyPropertyChangedEventArgs)); }
        }

        /// <summary>The item property that gives the column height is the first path.</summary>
        public string[] BindingPathsY
        {
            // Only the first path is read here. The library uses further paths for series types
            // that take several Y values per point.
            get { return bindingPathsY; }
            set { bindingPathsY = value; Redraw(this, default(DependencyPropertyChangedEventArgs)); }
        }

        /// <summary>True places the items one after another by position; false places them at their X value.</summary>
        public bool IsIndexed
        {
            get { return isIndexed; }
            set { isIndexed = value; Redraw(this, default(DependencyPropertyChangedEventArgs)); }
        }

        /// <summary>The series' name in the chart's legend.</summary>
        public string Label
        {
            get { return label; }
            set { label = value; Redraw(this, default(DependencyPropertyChangedEventArgs)); }
        }

        /// <summary>(position, value, category label) for each item of the data source.</summary>
        internal List<Tuple<double, double, string>> Points()
        {
            var points = new List<Tuple<double, double, string>>();
            var items = DataSource as IEnumerable;
            if (items == null || bindingPathsY == null || bindingPathsY.Length == 0)
                return points;
            int index = 0;
            foreach (object item in items)
            {
                object x = Read(item, bindingPathX);
                double y = Convert.ToDouble(Read(item, bindingPathsY[0]), CultureInfo.InvariantCulture);
                double position = isIndexed ? index : Convert.ToDouble(x, CultureInfo.InvariantCulture);
                points.Add(Tuple.Create(position, y, x == null ? index.ToString(CultureInfo.CurrentCulture) : x.ToString()));
                index++;
            }
            return points;
        }

        static object Read(object item, string path)
        {
            PropertyDescriptor property = path == null ? null : TypeDescriptor.GetProperties(item).Find(path, false);
            return property == null ? null : property.GetValue(item);
        }

        static void OnDataSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var series = (ChartSeries)d;
            var oldItems = e.OldValue as INotifyCollectionChanged;
            if (oldItems != null)
                oldItems.CollectionChanged -= series.OnItemsChanged;
            var newItems = e.NewValue as INotifyCollectionChanged;
            if (newItems != null)
                newItems.CollectionChanged += series.OnItemsChanged;
            Redraw(d, e);
        }

        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Redraw(this, default(DependencyPropertyChangedEventArgs));
        }

        static void Redraw(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChartArea area = ((ChartSeries)d).Area;
            if (area != null)
                area.Redraw();
        }
    }
}
