/*
 * A menu entry with a category, a name, an icon file name and a folder, plus an ImageSource built
 * from the icon for MAUI views. Configuration.menuItems holds these entries.
 */
using Microsoft.Maui.Controls;
using System.Reflection;

namespace Teacher.module.models
{
    public class MenuElement
    {
        /// <summary>
        /// Category, name and folder are plain strings, stored without any checks.
        /// </summary>
        string category_;
        public string category
        {
            get
            {
                return category_;
            }
            set
            {
                category_ = value;
            }
        }
        string name_;
        public string name
        {
            get
            {
                return name_;
            }
            set
            {
                name_ = value;
            }
        }
        string icon_;
        public string icon
        {
            get
            {
                return icon_;
            }
            set
            {
                icon_ = value;
            }
        }
        /// <summary>
        /// Loads the icon as an app image by its file name, as ImageResourceExtension does.
        /// </summary>
        public ImageSource getImage
        {
            // A new image source is created from icon on every read; none is cached.
            get
            {
                return ImageSource.FromFile(icon);
            }
        }
        string folder_;
        public string folder
        {
            get
            {
                return folder_;
            }
            set
            {
                folder_ = value;
            }
        }
    }
}
