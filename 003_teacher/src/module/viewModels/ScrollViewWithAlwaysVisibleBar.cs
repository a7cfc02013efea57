/*
 * A ScrollView subclass that adds no members; all behaviour comes from ScrollView.
 */
namespace teacher.module.ViewModels
{
    public class ScrollViewWithAlwaysVisibleBar : ScrollView
    {
        public ScrollViewWithAlwaysVisibleBar()
        {
        }
    }
}
