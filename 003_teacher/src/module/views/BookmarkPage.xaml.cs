/*
 * Shows the stored bookmarks as a list of items matched to known pages, and lets the user open,
 * rename, delete or pin each one. OnAppearing subscribes to sync completion and reloads the list,
 * and OnDisappearing removes that subscription. Each edit handler re-reads the stored bookmarks
 * and finds the entry equal to the tapped item by page id, position, name and text. It changes
 * that entry, saves the whole set, and then mirrors the change on the displayed item. The last
 * opened item is remembered so that returning to the page can scroll back to it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility;
using Microsoft.Maui.Controls.Xaml;

using Teacher.module.viewModels;
using Teacher.module.services;
using Teacher.module.models;
using localization;

namespace Teacher.module.views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BookmarkPage : BaseContentView
	{
		/// <summary>
		/// Replaced as a whole on each reload, so every change is followed by a manual
		/// OnPropertyChanged for this property.
		/// </summary>
		public ObservableCollection<BookmarkPageItem> items { get; set; } = [];
		/// <summary>
		/// Set in Select; after a reload the items are new objects, so it is matched by field
		/// values rather than by reference.
		/// </summary>
		BookmarkPageItem m_lastItem = null;

		/// <summary>
		/// Static, so the pin hint is shown at most once per process, across all instances of this
		/// page.
		/// </summary>
		static bool m_pinHintShown = false;

		public BookmarkPage()
		{
			InitializeComponent();
			BindingContext = this;
		}

		void ExecuteLoadItemsCommand()
		{
			List<BookmarkPageItem> temp = [];

			var b = Prefs.GetBookmarks();
			var mock = DependencyService.Get<MockDataStore>();

			// A bookmark whose pageId matches no page in the configuration is left out of the
			// list, but it stays in storage.
			b.list.ForEach(x =>
			{
				var a = mock.config.allPages.FirstOrDefault(y=>y.id == x.pageId);

				if(a != null)
				{
					temp.Add(new(this, a, x)
					{
						name = x.name,
						pinned = x.pinned
					});
				}
			});

			items = new (temp);
			OnPropertyChanged(nameof(items));
		}

		/// <summary>
		/// Static and shared by all instances; taps that arrive while a click animation is running
		/// are ignored.
		/// </summary>
		static bool m_locked = false;

		public void ItemClickHandler(object sender, EventArgs args)
		{
			if (m_locked) return;

			Dispatcher.Dispatch(async () =>
			{
				var b = (BindableObject)sender;
				var it = (BookmarkPageItem)b.BindingContext;

				m_locked = true;
				await it.AnimateClick();
				m_locked = false;

				// Not awaited, so any exception from navigation is not observed here.
				Select(it);
			});
		}

		public void OnAppearing()
		{
			AccountService.onSyncFinished += HandleSyncFinished;

			Dispatcher.Dispatch(async () =>
			{
				ExecuteLoadItemsCommand();

				if (m_lastItem != null)
				{
					var last = items.FirstOrDefault(
						x => x.bookmark.pageId == m_lastItem.bookmark.pageId && 
							 x.bookmark.position == m_lastItem.bookmark.position && 
							 x.bookmark.name == m_lastItem.bookmark.name && 
							 m_lastItem.bookmark.text == x.bookmark.text);

					if (last != null)
					{
						// Yields once before scrolling, which gives the view a turn to take in the
						// newly assigned items.
						await Task.Yield();
						CategoriesView.ScrollTo(last, null, ScrollToPosition.MakeVisible, false);
						last.AnimateBack();
					}
					else m_lastItem = null;
				}
			});
		}

		public void OnDisappearing()
		{
			AccountService.onSyncFinished -= HandleSyncFinished;
		}

		void HandleSyncFinished(object sender, AccountService.BoolEventArgs e)
		{
			// Reloads only when the sync reports true in its flag.
			if (e.boolValue) ExecuteLoadItemsCommand();
		}

		async Task Select(BookmarkPageItem it)
		{
			m_lastItem = it;
			var p = new WebPage(it.page, null);
			// The bookmark position is applied only after the push has completed.
			await MainPage.PushAsync(p, true);
			p.OpenBookmark(it.bookmark.position);
		}

		private void HandleRenameBookmark(object sender, EventArgs e)
		{
			Dispatcher.Dispatch(async () =>
			{
				try
				{
					var b = (BindableObject)sender;
					var item = (BookmarkPageItem)b.BindingContext;

					if (item == null) return;

					// Skips items that are no longer in the displayed list, for example after a
					// reload.
					if (items.IndexOf(item) > -1)
					{
						var bookmarks = Prefs.GetBookmarks();
						var it = bookmarks.list.FirstOrDefault(x => x.pageId == item.bookmark.pageId && 
																	x.position == item.bookmark.position && 
																	x.name == item.bookmark.name && 
																	item.bookmark.text == x.text);

						if (it != null)
						{
							var newName = await MainPage.DisplayPromptAsyncStatic(Locales.generic_rename, Locales.generic_enter_new_name, 
																			"OK", Locales.generic_cancel, it.name);

							// An empty or unchanged name, or a cancelled prompt, leaves storage
							// untouched.
							if (!string.IsNullOrEmpty(newName) && newName != it.name)
							{
								it.name = newName;
								Prefs.SetBookmarks(bookmarks);
								item.name = newName;
								item.bookmark = it;
								this.OnPropertyChanged(nameof(items));
							}

						}
					}
				}
				catch (Exception ex) { ApiManager.ReportError?.Invoke("Bookmarks 1: " + ex.ToString(), ex); }
			});
		}

		private void HandleDeleteBookmark(object sender, EventArgs e)
		{
			Dispatcher.Dispatch(async () =>
			{
				if (await MainPage.DisplayAlertStatic(Locales.generic_confirmation_caption, Locales.library_remove_bookmark_ask, 
													Locales.generic_remove, Locales.generic_cancel))
				{
					try
					{
						var b = (BindableObject)sender;
						var item = (BookmarkPageItem)b.BindingContext;

						if (item == null) return;

						if (items.IndexOf(item) > -1)
						{
							var bookmarks = Prefs.GetBookmarks();
							var it = bookmarks.list.FirstOrDefault(x => x.pageId == item.bookmark.pageId && 
																		x.position == item.bookmark.position && 
																		x.name == item.bookmark.name && 
																		item.bookmark.text == x.text);

							if (it != null)
							{
								bookmarks.list.Remove(it);
								Prefs.SetBookmarks(bookmarks);
								// Removing the item from the observable collection updates the
								// view directly; the property notification follows as well.
								items.Remove(item);
								this.OnPropertyChanged(nameof(items));
							}

						}
					}
					catch (Exception ex) { ApiManager.ReportError?.Invoke("Bookmarks 2: " + ex.ToString(), ex); }
				}
			});
		}

		private void HandleTogglePinBookmark(object sender, EventArgs e)
		{
			Dispatcher.Dispatch(async () =>
			{
				try
				{
					var b = (BindableObject)sender;
					var item = (BookmarkPageItem)b.BindingContext;

					if (item == null) return;

					if (items.IndexOf(item) > -1)
					{
						var bookmarks = Prefs.GetBookmarks();
						var it = bookmarks.list.FirstOrDefault(x => x.pageId == item.bookmark.pageId && 
																	x.position == item.bookmark.position && 
																	x.name == item.bookmark.name && 
																	item.bookmark.text == x.text);

						if (it != null)
						{
							it.pinned = !it.pinned;
							Prefs.SetBookmarks(bookmarks);
							item.pinned = it.pinned;

							// The hint appears only when pinning, not when unpinning, and only the
							// first time.
							if(item.pinned && !m_pinHintShown)
							{
								await MainPage.DisplayAlertStatic(Locales.generic_done, Locales.library_bookmarks_pin_hint, "OK");
								m_pinHintShown = true;
							}

							this.OnPropertyChanged(nameof(items));
						}
					}
				}
				catch (Exception ex) { ApiManager.ReportError?.Invoke("Bookmarks 3: " + ex.ToString(), ex); }
			});
		}
	}
}
