/*
 * Builds a folder view and a bookmark view once, then swaps which one fills ContentArea as the
 * user switches tabs. bookmarksSelected mirrors that choice for the XAML bindings, and the page's
 * appear and disappear events are passed to the bookmark view.
 */
namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LibraryPage : BaseContentPage
{
    private readonly FolderPage m_folderPage;
    private readonly BookmarkPage m_bookmarkPage;
    private bool m_bookmarksSelected;

    public bool bookmarksSelected
    {
        get => m_bookmarksSelected;
        set
        {
            m_bookmarksSelected = value;
            // BindingContext is this page, so raising the change lets bound XAML refresh the
            // selected tab.
            OnPropertyChanged(nameof(bookmarksSelected));
        }
    }

    public LibraryPage(bool selectBookmarks, string path, string title)
    {
        InitializeComponent();
        Title = title;

        m_folderPage = new(path, title);
        m_bookmarkPage = new();
        ContentArea.Content = selectBookmarks ? m_bookmarkPage : m_folderPage;

        bookmarksSelected = selectBookmarks;

        BindingContext = this;
    }

    private void OnFolderClicked(object sender, EventArgs e)
    {
        ContentArea.Content = m_folderPage;
        bookmarksSelected = false;
    }

    private void OnBookmarkClicked(object sender, EventArgs e)
    {
        ContentArea.Content = m_bookmarkPage;
        bookmarksSelected = true;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // The bookmark view gets appearing events only through this forward, which runs whichever
        // view is shown.
        m_bookmarkPage.OnAppearing();
    }

    protected override void OnDisappearing()
    {
        m_bookmarkPage.OnDisappearing();
        base.OnDisappearing();
    }
}
