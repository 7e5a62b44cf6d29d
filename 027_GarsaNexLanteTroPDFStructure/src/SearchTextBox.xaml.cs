/*
 * An autocomplete search box built on TextBox. Each text change, once the template is applied,
 * rebuilds a list of element type names: standard names, role-map source names and document tags.
 * It keeps the names that wildcard-match the text and shows them in a popup list. Picking from the
 * list by keyboard, mouse or focus loss writes the choice into Text and pushes the binding to its
 * source. In Delayed mode, Enter or an icon click raises the bubbling Search event; in Instant
 * mode, Escape or the icon clears the text. OnApplyTemplate must run before the list and popup
 * handlers work, because they rely on named template parts.
 */
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.Structure
{
	public partial class SearchTextBox : TextBox
	{
		/// <summary>
		/// HasText is read-only outside the control: its key is private and is set only from
		/// OnTextChanged.
		/// </summary>
		private static DependencyPropertyKey HasTextPropertyKey =
		DependencyProperty.RegisterReadOnly("HasText", typeof(bool), typeof(SearchTextBox), new PropertyMetadata());
		public static DependencyProperty HasTextProperty = HasTextPropertyKey.DependencyProperty;

		/// <summary>
		/// SearchMode defaults to Instant.
		/// </summary>
		public static DependencyProperty SearchModeProperty =
		DependencyProperty.Register("SearchMode", typeof(SearchMode), typeof(SearchTextBox),
			new PropertyMetadata(SearchMode.Instant));

		public static readonly RoutedEvent SearchEvent =
		EventManager.RegisterRoutedEvent("Search", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SearchTextBox));

		/// <summary>
		/// Set in OnApplyTemplate. Until then OnTextChanged skips suggestion building, because the
		/// template parts it uses are not yet available.
		/// </summary>
		private bool _loaded;

		/// <summary>
		/// Each template part is looked up by name on every access and is null if the template
		/// lacks that part.
		/// </summary>
		private System.Windows.Controls.Primitives.Popup Popup => Template.FindName("PART_Popup", this) as System.Windows.Controls.Primitives.Popup;
		private ListBox ItemList => Template.FindName("PART_ItemList", this) as ListBox;
		private System.Windows.Controls.Grid Root => Template.FindName("root", this) as System.Windows.Controls.Grid;
		private ScrollViewer Host => Template.FindName("PART_ContentHost", this) as ScrollViewer;
		/// <summary>
		/// Returns the first logical child of the content host, or null when it has none.
		/// </summary>
		private UIElement TextBoxView
		{
			get
			{
				foreach (var item in LogicalTreeHelper.GetChildren(Host))
				{
					return item as UIElement;
				}

				return null;
			}
		}

		/// <summary>
		/// Rebuilt from the current document on every text change.
		/// </summary>
		private List<string> elementTypes = new List<string>();
		public SearchTextBox()
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "SearchTextBox", "Begin");
			InitializeComponent();
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "SearchTextBox", "Finish");
		}

		public override void OnApplyTemplate()
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "OnApplyTemplate", "Begin");
			base.OnApplyTemplate();
			_loaded = true;
			KeyDown += AutoCompleteTextBox_KeyDown;
			PreviewKeyDown += AutoCompleteTextBox_PreviewKeyDown;
			ItemList.PreviewMouseDown += ItemList_PreviewMouseDown;
			ItemList.KeyDown += ItemList_KeyDown;
			// The custom placement is combined with any callback the template already set.
			Popup.CustomPopupPlacementCallback =
				Popup.CustomPopupPlacementCallback + new System.Windows.Controls.Primitives.CustomPopupPlacementCallback(Repositioning);
			LostKeyboardFocus += SearchTextBox_LostKeyboardFocus;
			var window = getParentWindow();
			if (window != null)
			{
				// When the window loses activation, the popup's open state is remembered and the
				// popup closed; reactivation restores that state.
				window.Deactivated += (a, b) => { prevState = Popup.IsOpen; Popup.IsOpen = false; };
				window.Activated += (a, b) => { Popup.IsOpen = prevState; };
			}
			if (GetTemplateChild("PART_SearchIconBorder") is System.Windows.Controls.Border)
			{
				(GetTemplateChild("PART_SearchIconBorder") as System.Windows.Controls.Border).MouseLeftButtonUp += IconBorder_MouseLeftButtonUp;
			}
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "OnApplyTemplate", "Finish");
		}

		/// <summary>
		/// While Up or Down is held, focus is moving into the suggestion list from the preview key
		/// handler, so nothing happens. Otherwise, with the popup open, the selected items are
		/// joined with ", " into Text, e.g. "P" and "Span" give "P, Span". If nothing is selected,
		/// the typed text stays. The source is then updated in either popup state.
		/// </summary>
		private void SearchTextBox_LostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "SearchTextBox_LostKeyboardFocus", "Begin");
			if (!Keyboard.IsKeyDown(Key.Down) && !Keyboard.IsKeyDown(Key.Up) && Popup.IsOpen)
			{
				var stringCollection = ItemList.SelectedItems.Cast<string>().ToList();
				if (stringCollection != null && stringCollection.Count > 0)
					Text = String.Join(", ", stringCollection.ToArray());
				e.Handled = true;
				updateSource();
				Popup.IsOpen = false;
			}
			else if (!Keyboard.IsKeyDown(Key.Down) && !Keyboard.IsKeyDown(Key.Up) && !Popup.IsOpen)
			{
				e.Handled = true;
				updateSource();
			}
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "SearchTextBox_LostKeyboardFocus", "Finish");
		}

		/// <summary>
		/// Popup open state captured when the parent window was deactivated.
		/// </summary>
		private bool prevState;
		/// <summary>
		/// Static, so the reentrancy guard around UpdateSource is shared by every SearchTextBox.
		/// </summary>
		private static bool _lock;

		/// <summary>
		/// Climbs the logical tree to the first Window; returns null if the control is not inside
		/// one.
		/// </summary>
		private Window getParentWindow()
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "getParentWindow", "Begin");
			DependencyObject parent = this;
			while (parent != null && !(parent is Window))
			{
				parent = LogicalTreeHelper.GetParent(parent);
			}
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "getParentWindow", "Finish");
			return parent as Window;
		}

		/// <summary>
		/// Places the popup at the bottom-left of the root grid, cancelling the passed offset. For
		/// a root 24 high and offset (0,0), the point is (0.01, 24).
		/// </summary>
		private System.Windows.Controls.Primitives.CustomPopupPlacement[] Repositioning(Size popupSize, Size targetSize, System.Windows.Point offset)
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "Repositioning", "Begin");
			System.Windows.Controls.Primitives.CustomPopupPlacement[] result = new[]
			{
				new System.Windows.Controls.Primitives.CustomPopupPlacement(new System.Windows.Point(0.01 - offset.X, Root.ActualHeight - offset.Y),
				System.Windows.Controls.Primitives.PopupPrimaryAxis.None)
			};
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "Repositioning", "Finish");
			return result;
		}

		private void TempVisual_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "TempVisual_MouseDown", "Begin");
			// The text is saved and reassigned around clearing the selection, so the typed text is
			// kept as the popup closes.
			var text = Text;
			ItemList.SelectedIndex = -1;
			Text = text;
			Popup.IsOpen = false;
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "TempVisual_MouseDown", "Finish");
		}

		private void AutoCompleteTextBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "AutoCompleteTextBox_PreviewKeyDown", "Begin");
			// Applies only when there are suggestions and the key did not come from a list item.
			// Paging and arrow keys then move focus to the first item instead of the caret.
			if (ItemList.Items.Count > 0 && !(e.OriginalSource is System.Windows.Controls.ListBoxItem))
			{
				switch (e.Key)
				{
					case Key.PageUp:
					case Key.PageDown:
					case Key.Up:
					case Key.Down:
						ItemList.Focus();
						ItemList.SelectedIndex = 0;
						(ItemList.ItemContainerGenerator.ContainerFromIndex(ItemList.SelectedIndex) as ListBoxItem).Focus();
						e.Handled = true;
						break;
				}
			}
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "AutoCompleteTextBox_PreviewKeyDown", "Finish");
		}

		private void ItemList_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "ItemList_KeyDown", "Begin");
			var stringCollection = (sender as ListBox).SelectedItems.Cast<string>().ToList();
			e.Handled = true;
			// Tab and Return commit the selection; Back clears the text; other keys pass through
			// unhandled.
			switch (e.Key)
			{
				case Key.Tab:
				case Key.Return:
					Text = String.Join(", ", stringCollection.ToArray());
					updateSource();
					break;
				case Key.Back:
					Text = String.Empty;
					e.Handled = true;
					break;
				default:
					e.Handled = false;
					break;
			}
			// After a handled key, focus returns to the box, the popup closes and the caret moves
			// to the end of the text.
			if (e.Handled)
			{
				Keyboard.Focus(this);
				Popup.IsOpen = false;
				Select(Text.Length, 0);
			}
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "ItemList_KeyDown", "Finish");
		}

		private void AutoCompleteTextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "AutoCompleteTextBox_KeyDown", "Begin");
			// Enter closes the popup and updates the source in either mode, before the mode checks
			// below.
			if (e.Key == Key.Enter || e.Key == Key.Return)
			{
				Popup.IsOpen = false;
				updateSource();
			}
			if (e.Key == Key.Escape && SearchMode == SearchMode.Instant)
			{
				Text = "";
			}
			else if ((e.Key == Key.Enter || e.Key == Key.Return) && SearchMode == SearchMode.Delayed)
			{
				RaiseSearchEvent();
			}
			else
			{
				// In Instant mode Enter reaches this branch too, so it then also goes through the
				// normal key handling.
				OnKeyDown(e);
			}
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "AutoCompleteTextBox_KeyDown", "Finish");
		}

		private void updateSource()
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "updateSource", "Begin");
			try
			{
				// Runs only when Text is bound. The finally block clears the lock even if
				// UpdateSource throws.
				if (GetBindingExpression(TextProperty) != null && _lock == false)
				{
					_lock = true;
					GetBindingExpression(TextProperty).UpdateSource();
				}
			}
			finally
			{
				_lock = false;
			}
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "updateSource", "Finish");
		}

		private void ItemList_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "ItemList_PreviewMouseDown", "Begin");
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				// A left click on an item's text takes that single item as the whole Text. Marking
				// the event handled keeps the ListBox from processing the click.
				var txt = e.OriginalSource as TextBlock;
				if (txt != null)
				{
					Text = txt.Text;
					updateSource();
					Popup.IsOpen = false;
					e.Handled = true;
				}
			}
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "ItemList_PreviewMouseDown", "Finish");
		}

		public bool HasText
		{
			get { return (bool)GetValue(HasTextProperty); }
			private set { SetValue(HasTextPropertyKey, value); }
		}

		public SearchMode SearchMode
		{
			get { return (SearchMode)GetValue(SearchModeProperty); }
			set { SetValue(SearchModeProperty, value); }
		}

		public event RoutedEventHandler Search
		{
			add { AddHandler(SearchEvent, value); }
			remove { RemoveHandler(SearchEvent, value); }
		}

		private void IconBorder_MouseLeftButtonUp(object obj, MouseButtonEventArgs e)
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "IconBorder_MouseLeftButtonUp", "Begin");
			// With empty text the icon does nothing.
			if (HasText && SearchMode == SearchMode.Instant)
			{
				Text = "";
			}
			if (HasText && SearchMode == SearchMode.Delayed)
			{
				RaiseSearchEvent();
			}
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "IconBorder_MouseLeftButtonUp", "Finish");
		}

		private void RaiseSearchEvent()
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "RaiseSearchEvent", "Begin");
			RoutedEventArgs newEventArgs = new RoutedEventArgs(SearchEvent);
			RaiseEvent(newEventArgs);
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "RaiseSearchEvent", "Finish");
		}

		protected override void OnTextChanged(System.Windows.Controls.TextChangedEventArgs e)
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "OnTextChanged", "Begin");
			// HasText is updated on every change, even before the template is applied.
			HasText = Text.Length != 0;
			if (_loaded)
			{
				try
				{
					elementTypes = GetElementsType().ToList();
					var observableCollection = new List<string>();
					ItemList.ItemsSource = observableCollection;
					// Empty text leaves the list empty, so the popup closes below.
					if (!(String.IsNullOrEmpty(Text)))
					{
						foreach (var elementType in elementTypes)
						{
							if (MatchWildcardString(Text, elementType))
							{
								observableCollection.Add(elementType);
							}
						}

						var shouldSkip = false;

						// The boxes named txtParent and txtAuto do not get the four fixed type
						// names appended.
						if (Name == "txtParent") shouldSkip = true;
						if (Name == "txtAuto") shouldSkip = true;

						if (!shouldSkip)
						{
							if (!observableCollection.Contains("Path")) observableCollection.Add("Path");
							if (!observableCollection.Contains("XObject")) observableCollection.Add("XObject");
							if (!observableCollection.Contains("Text")) observableCollection.Add("Text");
							if (!observableCollection.Contains("Annotation")) observableCollection.Add("Annotation");
						}

					}

					// Names starting with the text come first, then alphabetical order. For the
					// text "Pa" and types "Span" and "Part", both match because matching is
					// unanchored, giving [Part, Span].
					observableCollection = observableCollection.OrderByDescending(a => a.StartsWith(Text, StringComparison.CurrentCultureIgnoreCase)).ThenBy(b => b).ToList();
					ItemList.ItemsSource = observableCollection;
					Popup.IsOpen = ItemList.Items.Count > 0;
				}
				catch
				{
				}
			}
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "OnTextChanged", "Finish");
		}

		/// <summary>
		/// Standard names come first, then role-map source names, which are appended without a
		/// duplicate check. Tags are added only when not already present. With no document, only
		/// the standard names are returned.
		/// </summary>
		protected internal static IList<string> GetElementsType()
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "GetElementsType", "Begin");
			var items = new List<string>();
			items.AddRange(RoleMappedElement.GetStandardTypeNames());
			if (DocumentFactory.GetDocument() != null)
			{
				var rolemaps = DocumentFactory.GetDocument().RoleMaps;
				if (rolemaps != null && rolemaps.Count > 0)
				{
					items.AddRange((rolemaps.Select(a => a.From)).ToList());
				}
				if (DocumentFactory.tagsList != null && DocumentFactory.tagsList.Count > 0)
				{
					foreach (var tag in DocumentFactory.tagsList.ToList())
					{
						if (!items.Contains(tag)) items.Add(tag);
					}
				}
			}
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "GetElementsType", "Finish");
			return items;
		}

		public bool MatchWildcardString(string pattern, string input)
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "MatchWildcardString", "Begin");
			// The pattern is escaped, then * becomes .* and ? becomes a single character, matched
			// case-insensitively. The regex is unanchored, so "P?r" matches "Part" and also
			// "NonPart".
			var result = new Regex(Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", "."), RegexOptions.IgnoreCase).IsMatch(input);
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "MatchWildcardString", "Finish");
			return result;
		}

		/// <summary>
		/// Lists subdirectories of the path's parent folder whose full name starts with the path,
		/// e.g. "C:\Docs\Re" lists the folders in C:\Docs whose names begin with "Re". It returns
		/// an empty array if the folder is missing or an exception occurs.
		/// </summary>
		private string[] Lookup(string path)
		{
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "Lookup", "Begin");
			try
			{
				if (Directory.Exists(Path.GetDirectoryName(path)))
				{
					var directory = new DirectoryInfo(Path.GetDirectoryName(path));
					if (directory != null)
					{
						var result = directory.GetDirectories()
							.Where(di => di.FullName.StartsWith(path, StringComparison.CurrentCultureIgnoreCase))
							.Select(di => di.FullName)
							.ToArray();
						ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "Lookup", "Finish");
						return result;
					}
				}
			}
			catch (Exception)
			{
			}
			ActionLogger.GetInstance.Log("Structure", "SearchTextBox", "Lookup", "Finish");
			return new string[0];
		}
	}
}
