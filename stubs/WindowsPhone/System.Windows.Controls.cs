// Stand-in for the phone's Silverlight controls (System.Windows.Controls): only what the apps and their
// XAML use. See README.md.
using System;
using System.Collections.Generic;
using System.Windows.Markup;

namespace System.Windows.Controls
{
    /// <summary>
    /// Silverlight's controls, with few of their members. Image has no Source, so the loader skips
    /// that attribute.
    /// </summary>
    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Image : FrameworkElement
    {
    }

    [ContentProperty("Content")]
    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        internal override void OnTap()
        {
            base.OnTap();
            OnClick();
        }

        internal virtual void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class Button : ButtonBase
    {
    }

    public class HyperlinkButton : ButtonBase
    {
    }

    public class CheckBox : ButtonBase
    {
        private bool? _IsChecked = false;

        /// <summary>
        /// Raises Checked or Unchecked whenever the value changes, by a tap or from code.
        /// </summary>
        public bool? IsChecked
        {
            get { return _IsChecked; }
            set
            {
                // Setting null raises Unchecked here; Silverlight's CheckBox raises Indeterminate
                // for null.
                if (_IsChecked == value)
                    return;
                _IsChecked = value;
                (value == true ? Checked : Unchecked)?.Invoke(this, new RoutedEventArgs());
            }
        }

        public event RoutedEventHandler Checked;

        public event RoutedEventHandler Unchecked;

        internal override void OnClick()
        {
            IsChecked = IsChecked != true;
            base.OnClick();
        }
    }
}
