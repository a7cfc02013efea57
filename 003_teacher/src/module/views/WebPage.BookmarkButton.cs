/*
 * Forwards a click event to AddBookmark, ignoring its sender and arguments.
 */
namespace teacher.module.Views
{
    public partial class WebPage : BaseContentPage
    {
        void addBookmarkButton_Clicked(object c, System.EventArgs e)
        {
            AddBookmark();
        }
    }
}
