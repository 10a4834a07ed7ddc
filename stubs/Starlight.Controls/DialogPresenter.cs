// Stand-in for the Taloware Starlight DialogPresenter control, which cannot be had here.
// It keeps its own content and shows a view over it, in a panel with a title and a close button,
// until the user closes it.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Taloware.Starlight.Controls
{
    /// <summary>
    /// A panel whose children are the normal content, and over which Show lays one view at a time.
    /// </summary>
    public class DialogPresenter : Grid
    {
        #region Fields

        private Border _overlay;

        #endregion

        #region Methods

        /// <summary>
        /// Shows the view over the content, with no title.
        /// </summary>
        public void Show(UIElement view)
        {
            Show(view, string.Empty);
        }

        /// <summary>
        /// Shows the view over the content under the given title, replacing a view already shown.
        /// </summary>
        public void Show(UIElement view, string title)
        {
            Close();
            var closeButton = new Button { Content = "X", Width = 24, Margin = new Thickness(2) };
            closeButton.Click += (sender, e) => Close();
            var header = new DockPanel { Background = Brushes.Gainsboro };
            DockPanel.SetDock(closeButton, Dock.Right);
            header.Children.Add(closeButton);
            header.Children.Add(new Label { Content = title, FontWeight = FontWeights.Bold });
            var panel = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            panel.Children.Add(header);
            panel.Children.Add(view);
            _overlay = new Border
            {
                Background = Brushes.White,
                BorderBrush = Brushes.Gray,
                BorderThickness = new Thickness(1),
                Child = panel
            };
            if (RowDefinitions.Count > 0) SetRowSpan(_overlay, RowDefinitions.Count);
            if (ColumnDefinitions.Count > 0) SetColumnSpan(_overlay, ColumnDefinitions.Count);
            Children.Add(_overlay);
        }

        /// <summary>
        /// Takes the shown view away, if there is one.
        /// </summary>
        public void Close()
        {
            if (_overlay != null)
            {
                Children.Remove(_overlay);
                _overlay = null;
            }
        }

        #endregion
    }
}
