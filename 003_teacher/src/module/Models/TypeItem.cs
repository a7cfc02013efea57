namespace teacher.module.Models
{
    /// <summary>
    /// One question type; mask is compared by flag against QuestionItem.itemType.
    /// </summary>
    public class TypeItem
    {
        public int mask;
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
