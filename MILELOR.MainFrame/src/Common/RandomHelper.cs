/*
 * Returns random longs from 1 to long.MaxValue, drawn from one shared Random under a lock.
 */
using System;

namespace MILELOR.Common
{
    public class RandomHelper
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// A random positive long.
        /// </summary>
        public static long NewRandomLong()
        {
            var bytes = new byte[8];
            lock (random)
            {
                random.NextBytes(bytes);
            }
            // Clearing the sign bit gives 0..MaxValue, % folds MaxValue to 0, and +1 shifts the
            // range to 1..MaxValue.
            return (BitConverter.ToInt64(bytes, 0) & long.MaxValue) % long.MaxValue + 1;
        }
    }
}
