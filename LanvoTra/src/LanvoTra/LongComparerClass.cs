/*
 * Orders boxed long values ascending, or descending when IsUPDir is true, by negating the
 * three-way result.
 */
using System;
using System.Collections;  // For IComparer

namespace LanvoTra
{
    public class LongComparerClass : IComparer 
    {
        public bool IsUPDir;

        int IComparer.Compare(Object xObject, Object yObject) 
        {
            try {
                // Unboxing needs an exact boxed long. A boxed int throws InvalidCastException,
                // which is caught below and gives 0, meaning equal.
                long x  = (long)xObject;
                long y  = (long)yObject;

                int ret;

                if (x > y) {
                    ret = 1;
                }
                else if (x < y) 
                {
                    ret = -1;
                }
                else {
                    ret = 0;
                }

                if (IsUPDir) {
                    ret = -ret;
                }

                return ret;
            }
            catch {
                Console.WriteLine( "Exception SortTable Compare\n" );
            }

            return 0;
        }
    }
}
