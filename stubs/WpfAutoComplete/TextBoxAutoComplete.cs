// Stand-in for the WpfAutoComplete library, which no package registry serves. It holds only the
// members that ElviLor calls: a text box whose SearchDataProvider offers the matching entries in a
// drop-down list, and SelectedListBoxValue, the key of the entry chosen there.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WpfAutoComplete.Controls
{
    /// <summary>
    /// Gives the entries, key and display text, that match the typed text.
    /// </summary>
    public interface ISearchDataProvider
    {
        Dictionary<object, string> Search(string text);
    }

    public class TextBoxAutoComplete : TextBox
    {
        public static readonly DependencyProperty SearchDataProviderProperty = DependencyProperty.Register(
            "SearchDataProvider", typeof(ISearchDataProvider), typeof(TextBoxAutoComplete));

        public ISearchDataProvider SearchDataProvider
        {
            get { return (ISearchDataProvider)GetValue(SearchDataProviderProperty); }
            set { SetValue(SearchDataProviderProperty, value); }
        }

        /// <summary>
        /// The key of the entry chosen in the list, or null when the text was typed and none is
        /// chosen.
        /// </summary>
        public object SelectedListBoxValue { get; private set; }

        private readonly ListBox _list = new ListBox { DisplayMemberPath = "Value", MaxHeight = 200 };
        private readonly Popup _popup = new Popup { StaysOpen = false, Placement = PlacementMode.Bottom };
        private bool _choosing;

        public TextBoxAutoComplete()
        {
            _popup.PlacementTarget = this;
            _popup.Child = _list;
            _list.SelectionChanged += (s, e) => Choose();
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (_choosing)
            {
                return;
            }
            SelectedListBoxValue = null;
            _list.ItemsSource = null;
            if (SearchDataProvider != null && Text.Length > 0)
            {
                _list.ItemsSource = SearchDataProvider.Search(Text);
            }
            _list.MinWidth = ActualWidth;
            _popup.IsOpen = _list.HasItems;
        }

        private void Choose()
        {
            if (!(_list.SelectedItem is KeyValuePair<object, string>))
            {
                return;
            }
            KeyValuePair<object, string> entry = (KeyValuePair<object, string>)_list.SelectedItem;
            _choosing = true;
            Text = entry.Value;
            _choosing = false;
            SelectedListBoxValue = entry.Key;
            _popup.IsOpen = false;
            CaretIndex = Text.Length;
        }
    }
}
