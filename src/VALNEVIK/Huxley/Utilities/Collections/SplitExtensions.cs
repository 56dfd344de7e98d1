using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.Utilities.Collections
{
    public static class SplitExtensions
    {
        /// <summary>
        /// Cuts <paramref name="source"/> into consecutive blocks of <paramref name="blockSize"/>
        /// items, the last one holding the rest: 450 ids in blocks of 200 give 200, 200 and 50.
        /// </summary>
        public static T[][] Split<T>(this T[] source, int blockSize)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (blockSize < 1) throw new ArgumentOutOfRangeException(nameof(blockSize), blockSize, "A block holds at least one item.");

            var blocks = new T[(source.Length + blockSize - 1) / blockSize][];
            for (int i = 0; i < blocks.Length; i++)
            {
                var length = Math.Min(blockSize, source.Length - i * blockSize);
                blocks[i] = new T[length];
                Array.Copy(source, i * blockSize, blocks[i], 0, length);
            }
            return blocks;
        }

        /// <summary>
        /// Cuts <paramref name="source"/> into consecutive blocks of <paramref name="blockSize"/>
        /// items, the last one holding the rest.
        /// </summary>
        public static List<T>[] Split<T>(this IEnumerable<T> source, int blockSize)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (blockSize < 1) throw new ArgumentOutOfRangeException(nameof(blockSize), blockSize, "A block holds at least one item.");

            var blocks = new List<List<T>>();
            List<T> block = null;
            foreach (var item in source)
            {
                if (block == null || block.Count == blockSize)
                {
                    block = new List<T>(blockSize);
                    blocks.Add(block);
                }
                block.Add(item);
            }
            return blocks.ToArray();
        }
    }
}
