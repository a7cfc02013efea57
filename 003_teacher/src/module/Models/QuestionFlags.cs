/*
 * Bit flags for question behaviour; values combine, and None means none set.
 */
using System;

namespace teacher.module.Models
{
    [Flags]
    public enum QuestionFlags
    {
        None = 0,
        Special = 1 << 0,
        DisableRandom = 1 << 1,
        ConsiderAnswerOrder = 1 << 2,
        UseOrderNumbers = 1 << 3,
    }
}
