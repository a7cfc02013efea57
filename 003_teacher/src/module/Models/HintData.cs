/*
 * One hint: its text and its author.
 */
namespace Teacher.module.models
{
    public class HintData
    {
        public string text;
        public string author;
    }
}
