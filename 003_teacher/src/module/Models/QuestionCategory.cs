/*
 * A question category, identified by a bit mask, with a full name, a short name and an index left
 * out of JSON.
 */
using Microsoft.Maui.Controls;
using Newtonsoft.Json;

namespace Teacher.module.models
{
    public class QuestionCategory
    {
        public BitSet mask;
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
        string shortName_;
        public string shortName
        {
            get
            {
                return shortName_;
            }
            set
            {
                shortName_ = value;
            }
        }
        [JsonIgnore]
        public int index;

        /// <summary>
        /// Looks up the configured question type whose bitMask == mask. It uses the full name when
        /// Prefs.useFullCategories is set and the short name otherwise, and puts the type's name in
        /// front unless no type matches or the two names are equal. For example, type "B" and short
        /// name "B1" give "B B1", or "B \nB1" with useNewLine.
        /// </summary>
        public string GetNameWithType(bool useNewLine = false)
        {
            var list = DependencyService.Get<Teacher.module.services.MockDataStore>().config.cfg.itemTypes;
            var item = list.Find(c => c.bitMask == mask);
            if (services.Prefs.useFullCategories)
            {
                if (item != null && item.name != name)
                    return item.name + " " + (useNewLine ? "\n" : "") + name;
                else
                    return name;
            }
            else
            {
                if (item != null && item.name != shortName)
                    return item.name + " " + (useNewLine ? "\n" : "") + shortName;
                else
                    return shortName;
            }
        }
    }
}
