/*
 * Holds the title, description, image and callback for one selectable entry, and each setter of a
 * displayed value raises a change notification.
 */
using System;
using Microsoft.Maui.Controls;
using Teacher.module.viewModels;

namespace Teacher.module.views
{
    public class MarathonSpecialThemesSelectorPageItem : BaseViewModel
    {
        private string m_title;
        private string m_desc;
        private ImageSource m_image;

        public string title
        {
            get => m_title;
            set
            {
                m_title = value;
                // The string must match the property's name, or bindings watching this property
                // are not told; setting an equal value still notifies.
                OnPropertyChanged("title");
            }
        }
        public string desc
        {
            get => m_desc;
            set
            {
                m_desc = value;
                OnPropertyChanged("desc");
            }
        }
        public ImageSource image
        {
            get => m_image;
            set
            {
                m_image = value;
                OnPropertyChanged("image");
            }
        }
        /// <summary>
        /// A plain field, so assigning it raises no notification.
        /// </summary>
        public Action action;

        public MarathonSpecialThemesSelectorPageItem(BaseContentPage content) : base(content) { }
    }
}
