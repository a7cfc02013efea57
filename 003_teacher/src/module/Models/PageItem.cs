using Newtonsoft.Json;

namespace Teacher.module.models
{
    public class PageItem
    {
        public bool alwaysFree { get; set; }
        public string fullName { get; set; }
        public string shortName { get; set; }
        public string id;
        /// <summary>
        /// Falls back to shortName when fullName is missing or empty.
        /// </summary>
        public string getFullName
        {
            get
            {
                if (string.IsNullOrEmpty(fullName))
                    return shortName;
                else
                    return fullName;
            }
        }
        public string shortImage { get; set; }
        /// <summary>
        /// The page body is loaded separately and not written into the serialized page data.
        /// </summary>
        [JsonIgnore]
        public string html;
        public string path;
        public string filename;
        public string shortDescription { get; set; }
        /// <summary>
        /// Sort position of the page among its siblings.
        /// </summary>
        public int order;

        /// <summary>
        /// The folder the page lies in (its path below the pages root).
        /// </summary>
        [JsonIgnore]
        public string folder => path;

        /// <summary>
        /// The page's text without tags, in lower case, for finding a marked text in it.
        /// </summary>
        [JsonIgnore]
        public string searchableText => html == null ? null : m_searchableText ??= System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(html, "<[^>]*>", " ")).ToLowerInvariant();
        string m_searchableText;
    }
}
