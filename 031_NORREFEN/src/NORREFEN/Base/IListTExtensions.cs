namespace NORREFEN.Base
{
    public static class IListTExtensions
    {
        /// <summary>
        /// Stable in-place sort, O(n²) in the worst case and close to O(n) on input that is nearly
        /// sorted.
        /// </summary>
        public static void InsertionSort<T>(
            this System.Collections.Generic.IList<T> self, 
            System.Comparison<T> comparison ) 
        {
            // A null list throws NullReferenceException, not ArgumentNullException.
            if (self == null) { throw new System.NullReferenceException(); }

            // let, not so generic, comparer be set instead of comparison..
            if (comparison == null) { comparison = System.Collections.Generic.Comparer<T>.Default.Compare; }

            // definitive number of elements..
            int n = self.Count;

            T k;
            // Sorts only the elements present when the count was read.
            for (int i = 1; i < n; i++)
            {
                k = self[i];      
                int j = i - 1;

                /* shift greater preceding elements one place up
                    until element k reaches its insertion point using comparison
                */ 
                for (; j >= 0 && comparison.Invoke(self[j], k) > 0; j--) 
                {
                    // Only strictly greater elements shift, so equal elements keep their order.
                    self[j + 1] = self[j];
                }                                                               

                // place k at its insertion point
                self[j + 1] = k;                                                
            }
        }
    }
}
