/*
 * Dialog button data with a name, colour and font size; it raises no change notifications, and its
 * base receives a null page.
 */
using Microsoft.Maui.Graphics;

namespace Teacher.module.viewModels
{
    public class DialogButton : BaseViewModel
    {
        public string name { get; set; }
        public Color color { get; set; }
        public int fontSize { get; set; }

        public DialogButton() : base(null)
        {
        }
    }
}
