using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using ManagedCore;

namespace ManagedGui
{
    /// <summary>
    /// Writes a roof corner's inside angle beside it (when angles are shown) and the length of the
    /// edge to the next corner along that edge (when distances are shown), on the layout canvas.
    /// </summary>
    public class RoofVertexAdorner : Adorner
    {
        /// <summary>
        /// Text size of the annotations, in layout-plane units; also how far a distance label moves
        /// off its edge when the angle label sits on the same side.
        /// </summary>
        public const double DISPLAY_SIZE = 0.4;

        private readonly RoofVertexViewModel mViewModel;

        public RoofVertexAdorner(RoofVertexViewModel viewModel, UIElement canvas)
            : base(canvas)
        {
            mViewModel = viewModel;
            IsHitTestVisible = false;
            mViewModel.PropertyChanged += (s, e) => InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            ScenarioController scenarioController = MountingModelArea.Instance != null ? MountingModelArea.Instance.ScenarioController : null;
            if (scenarioController == null)
                return;

            if (scenarioController.ShowAngles && !double.IsNaN(mViewModel.VertexAngle))
            {
                drawingContext.DrawText(Annotation(mViewModel.VertexAngle.ToString("F0", CultureInfo.CurrentCulture) + "\u00B0"),
                    mViewModel.VertexAngleAnnotationLocation);
            }

            RoofVertexViewModel next = mViewModel.RoofVertex.NextVertex != null ? mViewModel.RoofVertex.NextVertex.ViewModel as RoofVertexViewModel : null;
            if (scenarioController.ShowDistances && next != null)
            {
                var unit = Units.Instance.MetricOrImperialConverter(Units.DistanceMeters);
                double length = Units.Instance.ConvertFromSystem(UnitType.Distance, unit, mViewModel.DistanceToNextVertex);
                FormattedText text = Annotation(length.ToString("F2", CultureInfo.CurrentCulture) + " " + unit.Abbreviation);
                Point middle = new Point((mViewModel.PosRelOrigin.X + next.PosRelOrigin.X) / 2, (mViewModel.PosRelOrigin.Y + next.PosRelOrigin.Y) / 2);
                drawingContext.PushTransform(new RotateTransform(mViewModel.AngleToRotateDistanceAnnotation, middle.X, middle.Y));
                drawingContext.DrawText(text, new Point(middle.X - text.Width / 2, middle.Y + mViewModel.AngleToRotateDistanceAnnotationShift - text.Height));
                drawingContext.Pop();
            }
        }

        internal static FormattedText Annotation(string text)
        {
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Verdana"), DISPLAY_SIZE, Brushes.Black);
        }
    }

    /// <summary>
    /// Writes a no-module zone's name, and its width and height when distances are shown, at the
    /// zone's center on the layout canvas.
    /// </summary>
    public class NoModuleZoneAdorner : Adorner
    {
        private readonly NoModuleZoneViewModel mViewModel;

        public NoModuleZoneAdorner(NoModuleZoneViewModel viewModel, UIElement canvas)
            : base(canvas)
        {
            mViewModel = viewModel;
            IsHitTestVisible = false;
            mViewModel.PropertyChanged += (s, e) => InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            ScenarioController scenarioController = MountingModelArea.Instance != null ? MountingModelArea.Instance.ScenarioController : null;
            string text = mViewModel.Name ?? string.Empty;
            if (scenarioController != null && scenarioController.ShowDistances)
            {
                var unit = Units.Instance.MetricOrImperialConverter(Units.DistanceMeters);
                text += (text.Length > 0 ? Environment.NewLine : string.Empty)
                    + Units.Instance.ConvertFromSystem(UnitType.Distance, unit, mViewModel.Width).ToString("F2", CultureInfo.CurrentCulture)
                    + " x " + Units.Instance.ConvertFromSystem(UnitType.Distance, unit, mViewModel.Height).ToString("F2", CultureInfo.CurrentCulture)
                    + " " + unit.Abbreviation;
            }
            if (text.Length == 0)
                return;
            FormattedText formatted = RoofVertexAdorner.Annotation(text);
            Point center = mViewModel.PosRelOrigin;
            drawingContext.DrawText(formatted, new Point(center.X - formatted.Width / 2, center.Y - formatted.Height / 2));
        }
    }
}
