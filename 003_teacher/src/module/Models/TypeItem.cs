using Newtonsoft.Json;

namespace Teacher.module.models
{
    /// <summary>
    /// One question type; bitMask is compared by flag against QuestionItem.bitMask. In the
    /// .cfg it is a number or an array of numbers; mask is its first word as int.
    /// </summary>
    public class TypeItem
    {
        [JsonConverter(typeof(BitSet.MaskConverter))]
        public BitSet bitMask { get; set; } = new BitSet();
        [JsonIgnore]
        public int mask => bitMask;
        /// <summary>
        /// The type's id for sync, or its mask when the .cfg gives none.
        /// </summary>
        public int? id { get; set; }
        [JsonIgnore]
        public int idOrMask => id ?? mask;
        /// <summary>
        /// Types with the same group are listed under that caption; null or empty has none.
        /// </summary>
        public string group { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public int minutes { get; set; }
        public int questionCount { get; set; }
        public int maxErrors { get; set; }
        public bool showInMenu { get; set; }
        public bool checkedByDefault { get; set; }

        public TypeItem()
        {
        }
    }
}
