/*
 * Orders objects as comma-separated text lines by a single column, for non-generic sorts such as
 * Array.Sort or ArrayList.Sort. Each comparison splits both values' ToString() on commas and
 * compares the SortColumn token with culture-sensitive String.Compare, so numbers sort as text
 * ("10" before "9"). IsReverse negates the result for descending order.
 */
using System;
using System.Collections;  // For IComparer

namespace LanvoTra
{

    public class ComparerClass : IComparer 
    {
        private int _sortColumn;
        private bool _isReverse;

        int IComparer.Compare(Object xObject, Object yObject) 
        {
            Object x  = xObject;
            Object y  = yObject;

            System.String[] xTokens = null; 
            System.String[] yTokens = null; 

            // Splitting runs on every comparison, and commas inside quotes are not treated
            // specially.
            xTokens = x.ToString().Split( new Char[] {','} );

            yTokens = y.ToString().Split( new Char[] {','} );

            // A line without the column compares equal to everything, so such lines have no
            // defined position in the sort.
            if ( SortColumn >= xTokens.Length || SortColumn >= yTokens.Length )
            {
                return 0;
            }

            if ( xTokens[ SortColumn ] == null || xTokens[ SortColumn ] == null )
            {
                throw new InvalidOperationException( "Logfile cannot be read-only" );         
            }

            if ( IsReverse ) {
                return -String.Compare( xTokens[SortColumn], yTokens[SortColumn] );
            }
            else {
                return String.Compare( xTokens[SortColumn], yTokens[SortColumn] );
            }
        }

        public int SortColumn 
        {
            set
            {
                _sortColumn = value;
            }
            get
            {
                return _sortColumn;
            }
        
        }

        public bool IsReverse
        {
            set
            {
                _isReverse = value;
            }
            get
            {
                return _isReverse;
            }
        }

        /// <summary>
        /// Returns 0 for null, empty or unparseable text; otherwise returns the Convert.ToInt64
        /// result.
        /// </summary>
        private long GetInt( string str )
        {
            if ( str == null ) {
                return 0;
            }

            if ( str.Length <= 0 ) {
                return 0;
            }

            long result;
            try
            {
                result = Convert.ToInt64( str );
            }
            catch
            {
                result = 0;
            }

            return result;
        }

    }
}
