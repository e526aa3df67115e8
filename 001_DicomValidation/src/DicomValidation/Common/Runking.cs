using System.Collections.Generic;

namespace DicomValidation.Common
{
    /// <summary>
    /// ファイルサイズ別ランク(SizeRanking)の一覧.
    /// Ranges are kept in the order they are added; the first that holds a size gives its rank.
    /// </summary>
    class Runking
    {
        private List<RangeIF> ranges = new List<RangeIF>();

        /// <summary>
        /// An empty min or max leaves that side of the range open.
        /// </summary>
        public void Add(string min, string max, string text)
        {
            if (min != "" && max != "")
            {
                ranges.Add(new Range(min, max, text));
            }
            else if (max != "")
            {
                ranges.Add(new RangeBefore(max, text));
            }
            else if (min != "")
            {
                ranges.Add(new RangeAfter(min, text));
            }
            else
            {
                ranges.Add(new Range(text));
            }
        }

        /// <summary>
        /// サイズ(MB)に該当するランクの名称. No matching range gives "".
        /// </summary>
        public string ToString(double size)
        {
            foreach (RangeIF range in ranges)
            {
                if (range.isRange(size))
                {
                    return range.ToString();
                }
            }
            return "";
        }
    }
}
