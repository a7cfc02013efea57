namespace teacher.module.Models
{
    public enum PaidFeature {
        Search,
        Exam,
        Errors,
        Questions,
        Literature,
        LiteratureSearchAndBookmarks,
        RemoveDuplicates,
        MarathonByErrorsAndFavorites
    }
}
