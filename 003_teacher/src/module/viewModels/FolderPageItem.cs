using Teacher.module.views;

namespace Teacher.module.viewModels
{
    /// <summary>
    /// A row of the library folder list: a subfolder or a document of the folder.
    /// </summary>
    public class FolderPageItem : BaseViewModel2
    {
        public string title { get; set; }

        /// <summary>
        /// A subfolder's name relative to the folder, or a document's full path.
        /// </summary>
        public string path { get; set; }

        public bool isFile { get; set; }

        public FolderPageItem(BaseContentView content) : base(content)
        {
        }
    }
}
