/*
 * Builds a list page for one folder of the configuration held by MockDataStore, with subfolders
 * first and then pages, each wrapped in a FolderPageItem that points back to this view. Tapping an
 * item either opens that page's file view and reports the open, or opens a nested LibraryPage for
 * the subfolder.
 */
using System;
using System.Collections.Generic;

using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;

namespace Teacher.module.views;

public partial class FolderPage : BaseContentView
{
    string m_path;

    public System.Collections.ObjectModel.ObservableCollection<FolderPageItem> menuItems { get; set; } = new System.Collections.ObjectModel.ObservableCollection<FolderPageItem>();

    public FolderPage(string path, string title)
    {
        InitializeComponent();

        m_path = path;
        // Создаем список элементов
        var folderItems = new List<FolderPageItem>();
        // When no folder matches the path, nothing is added and the list stays empty.
        var folderBrunch = DependencyService.Get<MockDataStore>().config.GetFolder(m_path);
        if (folderBrunch != null)
        {
            // Subfolder items store only their own folder name as path, which is later joined to
            // this page's path, while their title drops a numeric prefix.
            folderBrunch.childs.ForEach(x => { folderItems.Add(new(this) { title = RemoveNumbers(x.folder), path = x.folder, isFile = false }); });
            // Page items store a full path built from the page's path and filename, which is later
            // used to look the page up.
            folderBrunch.pages.ForEach(x => { folderItems.Add(new(this) { title = x.shortName, path = x.path + "/" + x.filename, isFile = true }); });
        }
        menuItems = new System.Collections.ObjectModel.ObservableCollection<FolderPageItem>(folderItems);
        OnPropertyChanged(nameof(menuItems));

        BindingContext = this;
    }
    /// <summary>
    /// For example, "03. Algebra" gives "Algebra", since "03" parses as an int, but "v1.2" stays
    /// unchanged because "v1" does not parse.
    /// </summary>
    string RemoveNumbers(string folder)
    {
        if (string.IsNullOrEmpty(folder))
        {
            return folder;
        }

        // Проверяем, есть ли точка
        int dotIndex = folder.IndexOf('.');
        if (dotIndex >= 0)
        {
            // Если точка есть, то извлекаем часть до точки
            string beforeDot = folder.Substring(0, dotIndex);

            // Проверяем, состоит ли часть до точки только из цифр
            if (int.TryParse(beforeDot, out int result))
            {
                // Удаляем часть до точки и точку из строки
                folder = folder.Remove(0, dotIndex + 1).Trim();
            }
        }

        return folder;
    }

    void ItemClickHandler(object sender, EventArgs e)
    {
        CallFilter.Call(this, 0.5f, () =>
        {
            Dispatcher.Dispatch(() =>
            {
                // The tapped element's binding context is the FolderPageItem created in the
                // constructor.
                var item = (sender as BindableObject).BindingContext as FolderPageItem;

                if (item.isFile)
                {
                    MainPage.PushAsync(MainPage.GetFilePage(DependencyService.Get<MockDataStore>().config.GetPage(item.path)), true);
                    ApiManager.ReportEventWithJson?.Invoke("library_open_page", Newtonsoft.Json.JsonConvert.SerializeObject(new
                    {
                        page = item.path
                    }));
                }
                else
                {
                    // For example, path "books" and item "math" open "books/math".
                    MainPage.PushAsync(new LibraryPage(false, m_path + "/" + item.path, item.title), true);
                }
            });
        });
    }


}
