/*
 * Describes one question database: its preference key, file name, descriptions, folders, order and
 * display switches, the question types it offers and its menu entries. The constructor creates
 * both lists empty. The tags string holds semicolon-separated tags, and HasTag searches them
 * without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Teacher.module.models
{
    public class Configuration
    {
        public string dbPrefsKey;
        public string dbInternalName;
        public string dbDescription;
        public string dbFilename;
        public bool showExamSelector;
        public bool isDefault;
        public string regulations;
        public string bookmarksTitle;
        public string statsFilterAllLabel;
        /// <summary>
        /// Question images lie under imagesRootFolder + "/images/"; null means pagesRootFolder.
        /// </summary>
        public string imagesRootFolder;
        /// <summary>
        /// Position among the databases in the selector; singleExamTypeOnly lets an exam take one
        /// question type only.
        /// </summary>
        public int order;
        public bool singleExamTypeOnly;

        public Configuration()
        {
            itemTypes = new List<TypeItem>();
            menuItems_ = new List<MenuElement>();
        }

        public List<TypeItem> itemTypes;
        /// <summary>
        /// This is the backing list for menuItems; setting the property replaces the list reference
        /// itself.
        /// </summary>
        List<MenuElement> menuItems_;
        public List<MenuElement> menuItems
        {
            get
            {
                return menuItems_;
            }
            set
            {
                menuItems_ = value;
            }
        }
        string pagesRootFolder_;
        public string pagesRootFolder
        {
            get
            {
                return pagesRootFolder_;
            }
            set
            {
                pagesRootFolder_ = value;
            }
        }
        string tags_;
        public string tags
        {
            get
            {
                return tags_;
            }
            set
            {
                tags_ = value;
            }
        }

        string message_;
        public string message
        {
            get
            {
                return message_;
            }
            set { 
                message_ = value;
            }
        }

        /// <summary>
        /// Splits the lower-cased tags on ';' and looks for an exact match, so with tags
        /// "Exam;Demo", HasTag("demo") is true but HasTag("dem") is false. An empty or null tags
        /// string returns false before any split, and tag itself must not be null because ToLower
        /// is called on it.
        /// </summary>
        public bool HasTag(string tag)
        {
            if (string.IsNullOrEmpty(tags))
                return false;
            string[] tagarr = tags.ToLower().Split(';');
            return tagarr.Contains(tag.ToLower());
        }
    }
}
