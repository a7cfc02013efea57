/*
 * Two row models nested in the errors page: ListItem holds one question with its error text,
 * title, remove-button flag and order, and FilterItem pairs a display name with a question-type
 * mask. Bindable properties are written through the base view model's SetProperty.
 */
using Acr.UserDialogs;
using System.Timers;
using teacher.module.Models;
using teacher.module.Views;
using teacher.Services;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.Views
{
    public partial class ErrorsPage : BaseContentPage
    {
        public class ListItem : teacher.ViewModels.BaseViewModel
        {
        private QuestionItem _dataItem;
        private string _errors;
        private bool _hasRemoveButton;
        private string _title;
        public QuestionItem dataItem { get => _dataItem; set => SetProperty(ref _dataItem, value); }
        public string errors { get => _errors; set => SetProperty(ref _errors, value); }
        public bool hasRemoveButton { get => _hasRemoveButton; set => SetProperty(ref _hasRemoveButton, value); }
        public string title { get => _title; set => SetProperty(ref _title, value); }
        /// <summary>
        /// A plain field, so assigning it bypasses SetProperty, unlike the properties above.
        /// </summary>
        public int order;
        public ListItem(BaseContentPage content) : base(content)
        {
        }
        }
        public class FilterItem : teacher.ViewModels.BaseViewModel
        {
        private string _name;
        public string name { get => _name; set => SetProperty(ref _name, value); }
        /// <summary>
        /// Also a plain field; the constructor sets only the name, so the mask keeps its default
        /// until assigned.
        /// </summary>
        public QuestionTypeMask mask;
        public FilterItem(string n, BaseContentPage content) : base(content)
        {
            name = n;
        }
        }
    }
}
