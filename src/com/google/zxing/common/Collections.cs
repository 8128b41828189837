namespace com.google.zxing.common
{
    /// <summary> Sorting helpers for collections.
    /// 
    /// </summary>
    public sealed class Collections
    {
        /// <summary>
        /// Static helpers only; no instances.
        /// </summary>
        private Collections()
        {
        }

        /// <summary>
        /// Sorts the list in place by insertion, using the given comparator.
        /// </summary>
        /// <param name="vector">The list to sort.</param>
        /// <param name="comparator">The comparator.</param>
        public static void insertionSort(System.Collections.ArrayList vector, Comparator comparator)
        {
            int count = vector.Count;
            // Lists with zero or one item are left unchanged.
            for (int current = 1; current < count; current++)
            {
                object item = vector[current];
                int position = current - 1;
                object previous;
                // The strict "> 0" keeps equal items in their original order, so the sort is
                // stable. Example: [3,1,2] becomes [1,3,2], then [1,2,3].
                while (position >= 0 && comparator.compare(previous = vector[position], item) > 0)
                {
                    vector[position + 1] = previous;
                    position--;
                }
                vector[position + 1] = item;
            }
        }
    }
}
