/*
 * Enumerates the features marked as paid, including search, exams, errors and literature tools.
 */
namespace Teacher.module.models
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
