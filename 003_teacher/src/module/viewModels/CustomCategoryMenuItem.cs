/*
 * Describes a menu category: its text, an action, a visibility flag and an observable list of
 * CustomMenuItem entries, plus a plain order field that raises no change notification.
 */
using Microsoft.Maui.Graphics;
using System.Collections.ObjectModel;
using Teacher.module.views;

namespace Teacher.module.viewModels
{
    public class CustomCategoryMenuItem : BaseViewModel2
    {
        public int order;
        /// <summary>
        /// Replacing the whole collection raises a change on every assignment; adding or removing
        /// entries is reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<CustomMenuItem> items
        {
            get => m_items;
            set
            {
                m_items = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts as an empty collection, so items is not null unless a caller assigns null.
        /// </summary>
        private ObservableCollection<CustomMenuItem> m_items { get; set; } = new ObservableCollection<CustomMenuItem>();


        private string m_text;
        public string text
        {
            get => m_text;
            set
            {
                SetProperty(ref m_text, value);
            }
        }

        private bool m_visibleInMenu;
        public bool visibleInMenu
        {
            get => m_visibleInMenu;
            set
            {
                SetProperty(ref m_visibleInMenu, value);
            }
        }

        private System.Action m_action;
        public System.Action action
        {
            get => m_action;
            set
            {
                SetProperty(ref m_action, value);
            }
        }

        public CustomCategoryMenuItem(BaseContentView page) : base(page)
        {
            // Set through the field, so construction raises no change for visibleInMenu.
            m_visibleInMenu = true;
        }
    }
}
