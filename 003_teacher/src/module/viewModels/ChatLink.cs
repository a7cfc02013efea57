/*
 * Plain link data: a name, an image and a url field, with no change notifications.
 */
using Microsoft.Maui.Controls;

namespace Teacher.module.viewModels
{
    public class ChatLink
    {
        public string name { get; set; }
        public string url;
        public ImageSource img { get; set; }
    }
}
