using log4net;
using System;
using System.Collections.Generic;

namespace SymeLia.WpfApp.Common
{
    public class KAlgorithm
    {
        /// <summary>
        /// Each piece of a row's last-column cell gets its own inner list, holding the row's other
        /// cells and then that piece. Only last-column cells are split, by each separator
        /// in turn, and the pieces from all separators go into the same list. Example: "a,b" with
        /// ',' then ';' gives "a", "b", "a,b".
        /// </summary>
        public object[,] GetSplitValues(object[,] values, List<char> splitChars)
        {
            var jaggedList = new List<List<object>>();
            for (int i = 0; i < values.GetLength(0); i++)
            {
                int cloumnLen = values.GetLength(1);
                int j = cloumnLen - 1;
                var pieces = new List<object>();
                if (values[i, j] != null)
                {
                    foreach (var ch in splitChars)
                    {
                        var arrayed = values[i, j].ToString().Split(ch);
                        foreach (var item in arrayed)
                        {
                            pieces.Add(item);
                        }
                    }
                }
                else
                {
                    // A null last-column cell is kept as one null entry instead of being
                    // split.
                    pieces.Add(values[i, j]);
                }
                foreach (var piece in pieces)
                {
                    var subList = new List<object>();
                    jaggedList.Add(subList);
                    for (int k = 0; k < j; k++)
                    {
                        subList.Add(values[i, k]);
                    }
                    subList.Add(piece);
                }
            }
            var resultArray = ConvertJaggedToListTo2DArray(jaggedList);

            return resultArray;
        }

        /// <summary>
        /// Width comes from the first inner list, so the list must not be empty; a shorter later
        /// list throws IndexOutOfRangeException, and a longer one is cut to that width.
        /// </summary>
        static object[,] ConvertJaggedToListTo2DArray(List<List<object>> jaggedList)
        {
            int rows = jaggedList.Count;
            int cols = jaggedList[0].Count;
            object[,] array2D = new object[rows, cols];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    array2D[i, j] = jaggedList[i][j];
                }
            }
            return array2D;
        }

        public object[,] GetMergeValues(object[,] values)
        { 
            return null;
        }
    }
}
