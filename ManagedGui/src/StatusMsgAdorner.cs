namespace ManagedGui
{
    using System.Globalization;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;

    public class StatusMsgAdorner : Adorner
    {
        private Point _Location;
        private string _Message;

        public StatusMsgAdorner(UIElement adornedElement, Point loc, string msg)
            : base(adornedElement)
        {
            this._Location = loc;
            this._Message = msg;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
#pragma warning disable 618
            FormattedText text = new FormattedText(
                this._Message,
                CultureInfo.CurrentUICulture,
                FlowDirection.LeftToRight,
                new Typeface("Verdana"),
                4,
                Brushes.White);
#pragma warning restore 618

            // The message is drawn at (3, 3) from the adorned element's top-left corner, in the
            // adorner layer above the element.
            drawingContext.DrawText(text, new Point(3, 3));
        }
    }
}
