/*
 * Two dependency properties forward each new value to the attached ScrollViewer through their
 * change callbacks, so a storyboard animating them scrolls it frame by frame. With no ScrollViewer
 * set, the changes do nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace TaggerLibCSharp
{
    /// <summary>
    /// Lets an animation scroll a ScrollViewer: animating VerticalOffset or HorizontalOffset here
    /// scrolls ScrollViewer to that offset.
    /// </summary>
    public class ScrollViewerOffsetMediator : FrameworkElement
    {
        public ScrollViewer ScrollViewer { get; set; }

        /// <summary>
        /// The default is 0.0, and the callback runs only when the value actually changes.
        /// </summary>
        public static readonly DependencyProperty VerticalOffsetProperty = DependencyProperty.Register(
            "VerticalOffset", typeof(double), typeof(ScrollViewerOffsetMediator),
            new PropertyMetadata(0.0, (d, e) => ((ScrollViewerOffsetMediator)d).ScrollViewer?.ScrollToVerticalOffset((double)e.NewValue)));

        public static readonly DependencyProperty HorizontalOffsetProperty = DependencyProperty.Register(
            "HorizontalOffset", typeof(double), typeof(ScrollViewerOffsetMediator),
            new PropertyMetadata(0.0, (d, e) => ((ScrollViewerOffsetMediator)d).ScrollViewer?.ScrollToHorizontalOffset((double)e.NewValue)));
    }
}
