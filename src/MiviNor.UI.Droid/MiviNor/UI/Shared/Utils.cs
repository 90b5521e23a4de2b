/*
 * Stateless helpers for text, geometry and file names. Line splitting first collects space indices
 * through FindSpacePositions, turns them into word lengths, and then assigns words greedily to the
 * front and back so the pieces come out about equally long. The zoom calculation moves both
 * rectangles into content-area coordinates and derives the start and end points and scales for an
 * animation. For file names, a taken path becomes a numbered format pattern, and GetNextFilename
 * probes the file system with doubling followed by bisection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using MiviNor.UI.Droid;

// ReSharper disable once CheckNamespace
namespace MiviNor.UI.Shared
{
    // ReSharper disable once InconsistentNaming    
    internal static class Utils
    {
        /// <summary>
        /// The result is the text unchanged, or with one or two of its spaces replaced by
        /// Environment.NewLine, chosen so the pieces are about equally long.
        /// </summary>
        public static string SplitStringIntoShortLines(string toSplit, int maxLines)
        {
            // The range check runs before toSplit is touched, so a null string with maxLines 1
            // comes back as null, while maxLines 2 or 3 throws NullReferenceException at the
            // Length check.
            if (maxLines > 3 || maxLines < 1)
                throw new ArgumentException("Only maxLines of 1 to 3 is supported.");
            if (maxLines == 1)
                return toSplit;

            //nothing to split
            if (toSplit.Length < 10)
                return toSplit;

            // Materialises the lazily yielded space indices so they can be counted and indexed.
            var spacePositions = ((Func<string, int[]>) (s => FindSpacePositions(s).ToArray()))(toSplit);

            // case 1: no space in the string
            if (spacePositions.Length == 0)
                return toSplit;
            // case 2: only 1 space
            if (spacePositions.Length == 1)
                return toSplit.Replace(" ", Environment.NewLine);

            // case 3: at least 2 spaces, size of words between spaces =>
            // .......2....2.....3....4.....5.....6....7...8........9....10.....

            var sizes = new int[spacePositions.Length + 1];
            // sizes holds the length of each word between spaces. For "aaaa bbb cc dddd" the
            // spaces at 4, 8 and 11 give sizes 4, 3, 2 and 4, and two adjacent spaces give a size
            // of zero.
            sizes[0] = spacePositions[0];

            for (var i = 1; i < spacePositions.Length; i++)
                sizes[i] = spacePositions[i] - spacePositions[i - 1] - 1;

            sizes[spacePositions.Length] = toSplit.Length - spacePositions[spacePositions.Length - 1] - 1;

            // Each counter holds the length taken so far from the front or from the back. Starting
            // at -1 means that, after adding each word's length plus one, the counter equals the
            // length of that part, which for the front is also the index of the space that ends
            // it.
            var splitCount1 = -1;
            var splitCount2 = -1;

            var i1 = 0;
            var i2 = sizes.Length - 1;

            if (maxLines == 2)
            {
                // Gives the next word from whichever end has the shorter total, until every word
                // is assigned. Traced on the example: the back takes dddd (4), the front takes
                // aaaa (4), the back takes cc (7), and the front takes bbb (8), so the split falls
                // at index 8, giving "aaaa bbb" and "cc dddd".
                while (i2 >= i1)
                {
                    if (splitCount1 + sizes[i1] < splitCount2 + sizes[i2])
                        splitCount1 += sizes[i1++] + 1;
                    else
                        splitCount2 += sizes[i2--] + 1;
                }

                // The space at index splitCount1 is dropped in favour of the line break.
                return toSplit.Substring(0, splitCount1) + Environment.NewLine + toSplit.Substring(splitCount1 + 1);
            }

            if (maxLines == 3)
            {
                // unhandledLength is the length not yet given to the first or last line.
                var unhandledLength = toSplit.Length;

                while (true)
                {
                    // Each candidate is the next word's size, capped by what remains after taking
                    // it. The loop ends once both candidates are zero or negative. For the
                    // example, the back takes dddd, the front takes aaaa, then the candidates are
                    // -2 and -1 and the loop stops, giving "aaaa", "bbb cc" and "dddd".
                    var substractFromLength1 = Math.Min(sizes[i1], unhandledLength - splitCount1 - sizes[i1] - 1);
                    var substractFromLength2 = Math.Min(sizes[i2], unhandledLength - splitCount2 - sizes[i2] - 1);

                    if (substractFromLength1 <= 0 && substractFromLength2 <= 0)
                        break;
                    if (splitCount1 + substractFromLength1 < splitCount2 + substractFromLength2)
                    {
                        splitCount1 += sizes[i1] + 1;
                        unhandledLength -= sizes[i1] + 1;
                        i1++;
                    }
                    else
                    {
                        splitCount2 += sizes[i2] + 1;
                        unhandledLength -= sizes[i2] + 1;
                        i2--;
                    }
                }

                // The middle line starts after the first split space and spans what is left after
                // both outer parts and the two dropped spaces.
                return
                    toSplit.Substring(0, splitCount1) +
                    Environment.NewLine +
                    toSplit.Substring(splitCount1 + 1, toSplit.Length - splitCount1 - splitCount2 - 2) +
                    Environment.NewLine +
                    toSplit.Substring(toSplit.Length - splitCount2);
            }

            // THIS CODE SHOULD NOT BE REACHABLE
            throw new InvalidProgramException("Unreachable code reached!! =8-O");
        }

        #region Helpers

        /// <summary>
        /// Lazily yields the index of every ' ' in order, resuming each search one past the
        /// previous hit. Tabs and other whitespace are not counted.
        /// </summary>
        private static IEnumerable<int> FindSpacePositions(string str)
        {
            int pos = str.IndexOf(' ');
            while (pos >= 0)
            {
                yield return pos;
                pos = str.IndexOf(' ', pos + 1);
            }
        }

        #endregion

        #region Image Functions

        /// <summary>
        /// Calculate Zoom Points for Animation in AnimationHelper
        /// </summary>
        /// <param name="parentRect">ScreenPosition and Size of the ListView</param>
        /// <param name="containerRect">ScreenPosition and Size of the Content Area</param>
        /// <param name="imageWidth">Image Width in Pixels</param>
        /// <param name="imageHeight">Image Height in Pixels</param>
        /// <param name="startScale">unscaled image width devided by changed image width</param>
        /// <param name="endScale">scaled image width devided by original image width</param>
        /// <returns></returns>
        public static int[] GetImageZoomCoords(Rectangle parentRect, Rectangle containerRect,
            int imageWidth, int imageHeight,
            out float startScale, out float endScale)
        {
            #region Calculate Image Start Position

            // Rectangle is a value type, so the offsets and inflations below change only local
            // copies. Moving both rectangles by the container's top-left makes all coordinates,
            // including the returned ones, relative to the content area.
            var xDiff = containerRect.Left;
            var yDiff = containerRect.Top;

            parentRect.Offset(-xDiff, -yDiff);
            containerRect.Offset(-xDiff, -yDiff);

            // endScale only ever shrinks. An image larger than the container in either direction
            // is fitted inside it with its proportions kept, so 2000x1000 in 1000x800 gives
            // min(0.5, 0.8) = 0.5, and a smaller image keeps scale 1.
            if (imageWidth > containerRect.Width || imageHeight > containerRect.Height)
                endScale = Math.Min((float)containerRect.Width / imageWidth, (float)containerRect.Height / imageHeight);
            else
                endScale = 1;

            #endregion

            #region Calculate Image End Position

            // These are the width-to-height ratios of the image and of parentRect.
            var initialPicWidth = (float)imageWidth / imageHeight;
            var screenWidth = (float)parentRect.Width / parentRect.Height;

            // parentRect is shrunk around its centre to the image's proportions, which gives where
            // the image starts. A 400x400 parent and a 2000x1000 image give desiredHeight 200, so
            // Inflate(0, -100) leaves a 400x200 rectangle 100 pixels lower, and startScale is 400
            // / 2000 = 0.2. Integer division loses a pixel when the difference is odd.
            if (initialPicWidth > screenWidth)
            {
                var desiredHeight = (int)(parentRect.Width / initialPicWidth);
                parentRect.Inflate(0, -(parentRect.Height - desiredHeight) / 2);
                //Scale Image from Left
                startScale = (float)parentRect.Width / imageWidth;
            }
            else
            {
                var desiredWidth = (int)(parentRect.Height * initialPicWidth);
                parentRect.Inflate(-(parentRect.Width - desiredWidth) / 2, 0);
                //Scale Image from Top
                startScale = (float)parentRect.Height / imageHeight;
            }

            imageWidth = (int)(imageWidth * endScale);
            imageHeight = (int)(imageHeight * endScale);

            // The end rectangle is the scaled image centred in the container, so a 1000x500 image
            // in a 1000x800 container sits at (0, 150).
            var newImageRect = new Rectangle
            {
                Width = imageWidth,
                Height = imageHeight,
                X = (containerRect.Width - imageWidth) / 2,
                Y = (containerRect.Height - imageHeight) / 2
            };

            // On each axis, a negative term appears when the start rectangle begins before the
            // centred one, and a positive term when it ends after it. The end rectangle is then
            // moved by their sum.
            var newDistancesFromBorders = Math.Min(parentRect.Left - newImageRect.Left, 0) +
                                          Math.Max(parentRect.Right - newImageRect.Right, 0);
            var newYDistances = Math.Min(parentRect.Top - newImageRect.Top, 0) +
                                Math.Max(parentRect.Bottom - newImageRect.Bottom, 0);
            newImageRect.Offset(newDistancesFromBorders, newYDistances);

            #endregion

            // Returns start X, start Y, end X and end Y, all relative to the container's top-left
            // corner.
            return new[] { parentRect.Left, parentRect.Top, newImageRect.Left, newImageRect.Top };
        }

        /// <summary>
        /// Returns path itself when no file exists there. Otherwise it returns a path with " (n)"
        /// inserted before the extension, using the number GetNextFilename finds.
        /// </summary>
        public static string BuildUniqueFileName(string path)
        {
            // fmt becomes a composite format item, so for a taken report.v2.txt the pattern is
            // report.v2 ({0}).txt, inserted before the last occurrence of the extension, and copy
            // 1 is report.v2 (1).txt.
            var fmt = " ({0})";

            if (!File.Exists(path))
                return path;

            // Braces in the path are escaped so that only the copy number is formatted
            path = path.Replace("{", "{{").Replace("}", "}}");

            //if extension,multiple "." : D:\file.name.test.txt -> D:"file.name.test" " (1)" ".txt" (and skip D:\/path D:/path)

            if (Path.HasExtension(path))
                return GetNextFilename(path.Insert(path.LastIndexOf(Path.GetExtension(path)), fmt));

            // Without an extension the number is appended, so a taken log gives log (1).
            return GetNextFilename(path + fmt);
        }

        /// <summary>
        ///  Very fast, using http://en.wikipedia.org/wiki/Exponential_search and http://en.wikipedia.org/wiki/Binary_search_algorithm
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns>pattern (not yet existing and with the test number)</returns>
        private static string GetNextFilename(string pattern)
        {
            // The pattern is a format string with {0}; braces from the path come escaped.
            var tmp = string.Format(pattern, 1);
            // Copy 1 is returned directly when it is free.
            if (!File.Exists(tmp))
                return tmp;

            // min always names a taken number and max the number under test; max doubles until it
            // is free.
            var min = 1;
            var max = 2;

            while (File.Exists(string.Format(pattern, max)))
            {
                min = max;
                max *= 2;
            }

            // Bisection narrows the gap until max is the number right after a taken min. With
            // copies 1 to 5 taken, doubling stops at min 4 and max 8, then pivot 6 is free and
            // pivot 5 is taken, so (6) is returned. If the taken numbers have gaps, the result is
            // a free number whose predecessor is taken, not necessarily the smallest free one.
            while (max != min + 1)
            {
                var pivot = (max + min) / 2;

                if (File.Exists(string.Format(pattern, pivot)))
                    min = pivot;
                else
                    max = pivot;
            }

            return string.Format(pattern, max);
        }

        #endregion

        /// <summary>
        /// Counts lines as the number of '\n' characters plus one, so "a\r\nb" gives 2. "a\n" also
        /// gives 2, because the trailing break starts an empty line, and null or empty gives 0. A
        /// lone '\r' does not split lines.
        /// </summary>
        public static int CountLines(this string str)
        {
            if (String.IsNullOrEmpty(str))
                return 0;

            var count = 1;
            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (var t in str)
            {
                if (t == '\n')
                    count++;
            }

            return count;
        }
    }
}
