/*
 * Bookmark records that can be saved with Newtonsoft.Json. A Bookmark holds a page id, a position
 * string, a pinned flag and a named marked text, and Bookmarks wraps a list of them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Teacher.module.models
{
    public class Bookmark
    {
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
        string text_;
        public string text
        {
            get
            {
                return text_;
            }
            set
            {
                text_ = value;
            }
        }
        public string pageId;
        public string position;
        public bool pinned;

        /// <summary>
        /// The bookmarked page and the marked text that must still be found in it.
        /// </summary>
        [JsonIgnore]
        public string entryId => pageId;
        [JsonIgnore]
        public string searchText => text;
    }

    public class Bookmarks
    {
        public Bookmarks()
        {
            list = new List<Bookmark>();
        }
        /// <summary>
        /// The constructor creates this list empty, so bookmarks can be added to a new Bookmarks at
        /// once.
        /// </summary>
        public List<Bookmark> list;
    }
}
