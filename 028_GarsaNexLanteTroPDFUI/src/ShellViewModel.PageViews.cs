/*
 * Page-view commands of the shell view model: rotating, moving back and forward through views,
 * choosing a page layout mode, and switching the gaps between pages. Each handler gets its command
 * parameter as an object and parses its string form, into a PageTab or a bool. It then acts either
 * through PageViewHandler on the current Document's model or through native menu handles. The Can*
 * predicates always return true, so the handlers check for a missing Document themselves.
 * CurrentPageView keeps the last layout chosen, so choosing the same one again clears it.
 * GetUndoRoot exposes Document as the undo root.
 */
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Model.Impl.Common;
using LoggerLibrary;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Structure;
using System;
using System.Windows;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.UI
{
	public partial class ShellViewModel : NotificationObject, IEditorOperations, ISupportsUndo
	{
		/// <summary>
		/// 400.0 converted once, at type initialization, into the SDK's fixed-point number format.
		/// </summary>
		private static readonly int MIDPAGE_FIXED_400 = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFloatToFixed(400.0);

		/// <summary>
		/// Attached property of type CommandBindingCollection. Setting or changing it on an element
		/// calls OnRegisterCommandBindingChanged.
		/// </summary>
		public static DependencyProperty RegisterCommandBindingsProperty = DependencyProperty.RegisterAttached("RegisterCommandBindings", typeof(CommandBindingCollection), typeof(ShellViewModel), new PropertyMetadata(null, OnRegisterCommandBindingChanged));

		public DelegateCommand<object> RotateCommand
		{
			get;
			private set;
		}

		public DelegateCommand<object> ViewsNavigationCommand
		{
			get;
			private set;
		}

		public DelegateCommand<object> GapsBetweenPagesCommand
		{
			get;
			private set;
		}

		public DelegateCommand<object> PagesViewsCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Layout last applied by PagesViews. It is PageTab.None after the same layout has been
		/// chosen twice in a row.
		/// </summary>
		public PageTab CurrentPageView
		{
			get;
			private set;
		}

		/// <summary>
		/// Finalizer that clears the command binding collection and drops the view model's
		/// references to its lists, commands and requests.
		/// </summary>
		~ShellViewModel()
		{
			_CommandBindings?.Clear();
			_CommandBindings = null;
			_lstStructuerViewModels = null;
			_lstUntaggedViewModels = null;
			_lstBookmarkViewModels = null;
			_openPopupCommand = null;
			_userPreferencesCommand = null;
			_paginationPanelCommand = null;
			_lastSelectedTag = null;
			SwitchPanelsRequest = null;
			UserPreferencesPanelRequest = null;
			PaginationPanelRequest = null;
			GenerateComand = null;
			ConvertComand = null;
			InsertComand = null;
			OperationComand = null;
			LoadCommand = null;
			LoadFindReplaceCommand = null;
			ModifyMetaDataCommand = null;
			QuickSaveCommand = null;
			SaveCommand = null;
			GotoPageCommand = null;
			FirstPageCommand = null;
			LastPageCommand = null;
			ZoomingCommand = null;
			RotateCommand = null;
			ViewsNavigationCommand = null;
			GapsBetweenPagesCommand = null;
			PagesViewsCommand = null;
			ResetPanelsLocationCommand = null;
		}

		public void Rotate(object obj)
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "Rotate", "Begin");
			if (Document == null)
			{
				ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "Rotate", "Finish");
				return;
			}
			// obj must be non-null and its string must name a PageTab member. Otherwise Enum.Parse
			// or ToString throws, and nothing here catches the exception.
			PageTab pageTab = (PageTab)Enum.Parse(typeof(PageTab), obj.ToString());
			ePDRotate rotate = PageViewHandler.GetRotate(Document.ModelDocument.GetModel());
			// Stays pdRotate0 when the tab is neither Clockwise nor Counterclockwise, so such a
			// call resets the rotation to 0.
			ePDRotate value = ePDRotate.pdRotate0;
			// Counterclockwise steps back 90 degrees and Clockwise steps forward, wrapping between
			// 270 and 0. For example, 270 turned clockwise becomes 0, and 0 turned
			// counterclockwise becomes 270.
			if (pageTab == PageTab.Counterclockwise)
			{
				switch (rotate)
				{
				case ePDRotate.pdRotate0:
					value = ePDRotate.pdRotate270;
					break;
				case ePDRotate.pdRotate90:
					value = ePDRotate.pdRotate0;
					break;
				case ePDRotate.pdRotate180:
					value = ePDRotate.pdRotate90;
					break;
				case ePDRotate.pdRotate270:
					value = ePDRotate.pdRotate180;
					break;
				}
			}
			else if (pageTab == PageTab.Clockwise)
			{
				switch (rotate)
				{
				case ePDRotate.pdRotate0:
					value = ePDRotate.pdRotate90;
					break;
				case ePDRotate.pdRotate90:
					value = ePDRotate.pdRotate180;
					break;
				case ePDRotate.pdRotate180:
					value = ePDRotate.pdRotate270;
					break;
				case ePDRotate.pdRotate270:
					value = ePDRotate.pdRotate0;
					break;
				}
			}
			PageViewHandler.SetRotate(Document.ModelDocument.GetModel(), value);
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "Rotate", "Finish");
		}

		/// <summary>
		/// Always true, so the Rotate command is never disabled by this predicate.
		/// </summary>
		public bool CanRotate(object obj)
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanRotate", "Begin");
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanRotate", "Finish");
			return true;
		}

		public void ViewsNavigation(object obj)
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "ViewsNavigation", "Begin");
			if (Document == null)
			{
				ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "ViewsNavigation", "Finish");
				return;
			}
			// Only PreviousView and NextView do anything. Any other PageTab member parses without
			// error and changes nothing.
			PageTab pageTab = (PageTab)Enum.Parse(typeof(PageTab), obj.ToString());
			if (pageTab == PageTab.PreviousView)
			{
				PageViewHandler.GoBack(Document.ModelDocument.GetModel());
			}
			else if (pageTab == PageTab.NextView)
			{
				PageViewHandler.GoForward(Document.ModelDocument.GetModel());
			}
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "ViewsNavigation", "Finish");
		}

		public bool CanViewsNavigation(object obj)
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanViewsNavigation", "Begin");
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanViewsNavigation", "Finish");
			return true;
		}

		/// <summary>
		/// Sets the "show gaps" state to the requested bool. It walks the native menus from View to
		/// the PageLayout item, then its submenu, then the ShowGaps item. It executes that item
		/// only when its mark differs from the request, so the call sets the state rather than
		/// flipping it.
		/// </summary>
		public void GapsBetweenPages(object obj)
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GapsBetweenPages", "Begin");
			IntPtr menubar = IntPtr.Zero;
			IntPtr pageLayoutItem = IntPtr.Zero;
			IntPtr showGapsItem = IntPtr.Zero;
			IntPtr pageLayoutMenu = IntPtr.Zero;
			try
			{
				// bool.Parse accepts "True" or "False" without regard to case. Any other text
				// throws FormatException, which the catch below swallows along with the rest of
				// the menu work.
				bool showGaps = bool.Parse(obj.ToString());
				menubar = AVLayer.AVAppGetMenubar();
				if (menubar == IntPtr.Zero)
				{
					ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GapsBetweenPages", "Finish");
					return;
				}
				IntPtr viewMenu = AVLayer.AVMenubarAcquireMenuByName(menubar, "View");
				if (viewMenu == IntPtr.Zero)
				{
					ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GapsBetweenPages", "Finish");
					return;
				}
				int count = AVLayer.AVMenuGetNumMenuItems(viewMenu);
				for (int i = 0; i < count; i++)
				{
					// Each item that does not match is released at once. The matching item is kept
					// and released in the finally block.
					IntPtr item = AVLayer.AVMenuAcquireMenuItemByIndex(viewMenu, i);
					ushort name = AVLayer.AVMenuItemGetName(item);
					string itemName = InternalModelUtil.GetString(name);
					if (itemName == "PageLayout")
					{
						pageLayoutItem = item;
						break;
					}
					AVLayer.AVMenuItemRelease(item);
				}
				if (pageLayoutItem == IntPtr.Zero)
				{
					ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GapsBetweenPages", "Finish");
					return;
				}
				pageLayoutMenu = AVLayer.AVMenuItemAcquireSubmenu(pageLayoutItem);
				count = AVLayer.AVMenuGetNumMenuItems(pageLayoutMenu);
				for (int j = 0; j < count; j++)
				{
					IntPtr subItem = AVLayer.AVMenuAcquireMenuItemByIndex(pageLayoutMenu, j);
					ushort subName = AVLayer.AVMenuItemGetName(subItem);
					string subItemName = InternalModelUtil.GetString(subName);
					if (subItemName == "ShowGaps")
					{
						showGapsItem = subItem;
						break;
					}
					AVLayer.AVMenuItemRelease(subItem);
				}
				if (showGapsItem == IntPtr.Zero)
				{
					ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GapsBetweenPages", "Finish");
					return;
				}
				// A non-zero result from AVMenuItemIsMarked means the item is currently checked.
				bool isMarked = (AVLayer.AVMenuItemIsMarked(showGapsItem) != 0) ? true : false;
				if (showGaps != isMarked)
				{
					// Executing the menu item flips its mark. It runs only on a mismatch, so a
					// request for the current state leaves the mark as it is.
					AVLayer.AVMenuItemExecute(showGapsItem);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				// Releases only the handles that were kept past the search loops. It also runs
				// after the early returns and after a swallowed exception.
				if (pageLayoutItem != IntPtr.Zero)
				{
					AVLayer.AVMenuItemRelease(pageLayoutItem);
				}
				if (pageLayoutMenu != IntPtr.Zero)
				{
					AVLayer.AVMenuRelease(pageLayoutMenu);
				}
				if (showGapsItem != IntPtr.Zero)
				{
					AVLayer.AVMenuItemRelease(showGapsItem);
				}
			}
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GapsBetweenPages", "Finish");
		}

		public bool CanGapsBetweenPages(object obj)
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanGapsBetweenPages", "Begin");
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanGapsBetweenPages", "Finish");
			return true;
		}

		public void PagesViews(object obj)
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "PagesViews", "Begin");
			if (Document == null)
			{
				ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "PagesViews", "Finish");
				return;
			}
			PageTab pageTab = (PageTab)Enum.Parse(typeof(PageTab), obj.ToString());
			// Choosing the current layout again clears the selection instead of reapplying it. No
			// layout branch matches None, so the document's layout stays as it was. For example,
			// TwoPageView chosen twice sets the two-page layout once, and CurrentPageView ends as
			// None.
			if (pageTab == CurrentPageView)
			{
				CurrentPageView = PageTab.None;
				pageTab = PageTab.None;
			}
			if (pageTab == PageTab.SinglePageView)
			{
				PageViewHandler.SetLayoutMode(Document.ModelDocument.GetModel(), ePDLayoutMode.PDLayoutSinglePage);
			}
			else if (pageTab == PageTab.SinglePageScrolling)
			{
				PageViewHandler.SetLayoutMode(Document.ModelDocument.GetModel(), ePDLayoutMode.PDLayoutOneColumn);
			}
			else if (pageTab == PageTab.TwoPageView)
			{
				PageViewHandler.SetLayoutMode(Document.ModelDocument.GetModel(), ePDLayoutMode.PDLayoutTwoPageLeft);
			}
			else if (pageTab == PageTab.TwoPageScrolling)
			{
				PageViewHandler.SetLayoutMode(Document.ModelDocument.GetModel(), ePDLayoutMode.PDLayoutTwoColumnLeft);
			}
			// Records the tab even when it matched no layout branch.
			CurrentPageView = pageTab;
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "PagesViews", "Finish");
		}

		public bool CanPagesViews(object obj)
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanPagesViews", "Begin");
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanPagesViews", "Finish");
			return true;
		}

		/// <summary>
		/// Ties the undo history to the open document. It returns null when no document is loaded.
		/// </summary>
		public object GetUndoRoot()
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GetUndoRoot", "Begin");
			ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GetUndoRoot", "Finish");
			return Document;
		}
	}
}
