using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace EvtaVel.Library
{
    /// <summary>
    /// Fades used by the windows, pages and popups. FadeIn makes the element Visible and FadeOut
    /// leaves it Collapsed, so callers can read Visibility to know the state.
    /// </summary>
    public static class Animations
    {
        public static void FadeIn(this UIElement element, int milliseconds)
        {
            element.Visibility = Visibility.Visible;
            element.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(milliseconds)));
        }

        public static void FadeOut(this UIElement element, int milliseconds)
        {
            DoubleAnimation fadeOut = new DoubleAnimation(0, TimeSpan.FromMilliseconds(milliseconds));
            fadeOut.Completed += (s, e) =>
            {
                // A FadeIn started meanwhile has replaced this animation: keep the element shown.
                if (element.Opacity == 0)
                {
                    element.Visibility = Visibility.Collapsed;
                }
            };
            element.BeginAnimation(UIElement.OpacityProperty, fadeOut);
        }

        public static void MoveUpAndFadeIn(this UIElement element, int moveMilliseconds, int fadeMilliseconds)
        {
            TranslateTransform translate = new TranslateTransform();
            element.RenderTransform = translate;
            translate.BeginAnimation(TranslateTransform.YProperty, new DoubleAnimation(20, 0, TimeSpan.FromMilliseconds(moveMilliseconds)));
            element.FadeIn(fadeMilliseconds);
        }
    }
}
