using Xamarin.Forms;
using System.Reflection;

namespace teacher.module.Models
{
    public class MenuElement
    {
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
        /// Loads the icon as an embedded resource, prefixing "teacher."; for example icon
        /// "img.exam.png" becomes resource "teacher.img.exam.png" in the assembly holding
        /// ImageResourceExtension.
        /// </summary>
        public ImageSource getImage
        {
            get
            {
                return ImageSource.FromResource("teacher." + icon, typeof(ImageResourceExtension).GetTypeInfo().Assembly);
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
