/*
 * Lists the kinds of menu entries, from database and exam selection to settings and activation.
 */
namespace Teacher.module.models
{
    public enum MenuElementType
    {
        DatabaseSelector,
        AllQuestions,
        Regulations,
        Errors,
        Search,
        Landing,
        Favorite,
        ExamSelector,
        Exam,
        Settings,
        Activation,
    }
}
