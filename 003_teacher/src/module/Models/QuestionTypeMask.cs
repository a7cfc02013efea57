/*
 * Defines a bit-flag set of question types in which each member is a distinct power of two, so
 * members can be combined.
 */
using System;

namespace Teacher.module.models
{
    /// <summary>
    /// Flags makes a combined value such as val1 | val4 (5) print as "val1, val4"; None (0) means
    /// no bits are set.
    /// </summary>
    [Flags]
    public enum QuestionTypeMask
    {
        None = 0,
        val1 = 1,
        val2 = 2,
        val4 = 4,
        val8 = 8,
        val16 = 16,
        val32 = 32,
        val64 = 64,
        val128 = 128,
        val256 = 256,
        val512 = 512,
        val1024 = 1024,
        val2048 = 2048,
        val4096 = 4096,
        val8192 = 8192,
        val16384 = 16384,
        val32768 = 32768,
        val65536 = 65536,
    }
}
