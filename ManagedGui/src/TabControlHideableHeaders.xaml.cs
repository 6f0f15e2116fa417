/*
 * Extends TabControl so its template can offer scroll buttons for a header strip that may
 * overflow. When a template is applied, the control looks up three named parts. The scroll
 * viewer's ScrollChanged event keeps the two CanScroll flags in step with vertical overflow, and
 * the previous and next repeat buttons scroll it one line at a time. Any part the template lacks
 * is skipped, so a template without them still works.
 */
using System.ComponentModel;

namespace ManagedGui
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    public class TabControlHideableHeaders : TabControl
    {
        /// <summary>
        /// Both scroll flags default to false and change only inside the ScrollChanged handler, so
        /// they stay false until the viewer first reports a change.
        /// </summary>
        public static readonly DependencyProperty CanScrollLeftOrUpProperty = DependencyProperty.Register(
            "CanScrollLeftOrUp", typeof (bool), typeof (TabControlHideableHeaders), new UIPropertyMetadata(default(bool)));

        public static readonly DependencyProperty CanScrollRightOrDownProperty = DependencyProperty.Register(
            "CanScrollRightOrDown", typeof(bool), typeof(TabControlHideableHeaders), new UIPropertyMetadata(default(bool)));

        public static readonly DependencyProperty HideHeadersProperty =
            DependencyProperty.Register(
                "HideHeaders", typeof(bool), typeof(TabControlHideableHeaders), new PropertyMetadata(default(bool)));

        public override void OnApplyTemplate()
        {
            ScrollViewer scrollViewer;

            base.OnApplyTemplate();

            var previousButton = this.Template.FindName("ScrollViewerPreviousButton", this) as RepeatButton;
            var nextButton = this.Template.FindName("ScrollViewerNextButton", this) as RepeatButton;

            scrollViewer = this.Template.FindName("ScrollViewerPart", this) as ScrollViewer;

            if (scrollViewer != null)
            {
                scrollViewer.ScrollChanged += (a, b) =>
                {
                    // Both flags follow one vertical test: an extent of 300 with a viewport of 200
                    // sets both true, while an extent of 200 with a viewport of 200 sets both
                    // false.
                    if (scrollViewer.ExtentHeight > scrollViewer.ViewportHeight)
                    {
                        this.CanScrollLeftOrUp = true;
                        this.CanScrollRightOrDown = true;
                    }
                    else
                    {
                        this.CanScrollLeftOrUp = false;
                        this.CanScrollRightOrDown = false;
                    }
                };
            }

            if (previousButton != null)
                previousButton.Click += (a, b) =>
                {
                    // The handlers capture the local scrollViewer, so each applied template wires
                    // its own parts, and without a viewer the buttons do nothing.
                    if (scrollViewer != null) scrollViewer.LineUp();
                };

            if (nextButton != null)
                nextButton.Click += (a, b) =>
                {
                    if (scrollViewer != null) scrollViewer.LineDown();
                };
        }

        /// <summary>
        /// Determines whether [can scroll vertically ]
        /// </summary>
        [Browsable(false)]
        public bool CanScrollLeftOrUp
        {
            get { return (bool)GetValue(CanScrollLeftOrUpProperty); }
            set { SetValue(CanScrollLeftOrUpProperty, value); }
        }

        [Browsable(false)]
        public bool CanScrollRightOrDown
        {
            get { return (bool)GetValue(CanScrollRightOrDownProperty); }
            set { SetValue(CanScrollRightOrDownProperty, value); }
        }

        [Browsable(false)]
        public bool HideHeaders
        {
            get { return (bool)GetValue(HideHeadersProperty); }
            set { SetValue(HideHeadersProperty, value); }
        }
    }
}
