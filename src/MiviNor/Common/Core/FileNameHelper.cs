/*
 * Picks a free file name by adding " (n)" before the extension, finding n with a doubling search
 * followed by a binary search over the existing copies.
 */
using System;
using System.IO;

namespace MiviNor.Common.Core
{
    public static class FileNameHelper
    {
        public static string BuildUniqueFileName(string path)
        {
            const string FILE_COPY_PATTERN = @" ({0})";

            if (!File.Exists(path)) return path;

            // Braces in the path are escaped so that only the copy number is formatted
            path = path.Replace("{", "{{").Replace("}", "}}");

            // If path have extension than insert pattern before it
            if (Path.HasExtension(path))
                return GetNextFilename(path.Insert(path.LastIndexOf(Path.GetExtension(path)), FILE_COPY_PATTERN));

            return GetNextFilename(path + FILE_COPY_PATTERN);
        }

        static string GetNextFilename(string pattern)
        {
            string tmp = string.Format(pattern, 1);
            if (!File.Exists(tmp)) return tmp;

            // Relies on copies numbered without gaps: with copies 1 to 5 present, max doubles to
            // 2, 4, 8, then bisection tries 6 and 5 and returns 6.
            int min = 1, max = 2;
            for (; File.Exists(string.Format(pattern, max)); max *= 2)
                min = max;

            while (max != min + 1)
            {
                int pivot = (max + min) / 2;
                if (File.Exists(string.Format(pattern, pivot)))
                    min = pivot;
                else
                    max = pivot;
            }

            return string.Format(pattern, max);
        }
    }
}
