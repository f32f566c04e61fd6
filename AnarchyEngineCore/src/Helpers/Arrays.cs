/*
 * Small array helpers: one splits a string on a single character, and one compares two object
 * arrays element by element through their ToString text.
 */
using System;

namespace AnarchyEngine.Core.Helpers
{
    public static class Arrays
    {
        public static string[] SplitString(string input, char splitter)
        {
            return input.Split(new char[] { splitter });
        }

        public static bool AreEqual(Object[] A, Object[] B)
        {
            // Two arrays are equal when their lengths match and each pair has the same ToString
            // text, so 1 and "1" compare equal. A null array or element throws
            // NullReferenceException.
            if (A.Length != B.Length) return false;

            for (int i = 0; i < A.Length; ++i)
            {
                if (A[i].ToString() != B[i].ToString()) return false;
            }

            return true;
        }
    }
}
