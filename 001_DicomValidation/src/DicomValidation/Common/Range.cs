/*
 * Classifies a number against inclusive integer bounds and carries a text label that ToString
 * returns. RangeBefore keeps only an upper bound and RangeAfter only a lower bound, each in its
 * own field used by its override.
 */
using System;

namespace DicomValidation.Common
{
    class Range : RangeIF
    {
        private int from;
        private int to;
        private string value = "";

        /// <summary>
        /// Used alone, this constructor leaves from and to at 0, so the base isRange accepts only
        /// 0.
        /// </summary>
        public Range(string value)
        {
            this.value = value;
        }

        public Range(string from, string to, string value)
            : this(value)
        {
            // Bounds are parsed with int.Parse, so non-numeric text throws; for example from "10"
            // and to "20" accept 10 and 20.0 but reject 20.5.
            this.from = int.Parse(from);
            this.to   = int.Parse(to);
        }

        public virtual bool isRange(double value)
        {
            if (from <= value && value <= to)
            {
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            return value;
        }
    }

    class RangeBefore : Range, RangeIF
    {
        private int to;

        public RangeBefore(string to, string value)
            : base(value)
        {
            this.to = int.Parse(to);
        }

        public override bool isRange(double value)
        {
            if (value <= to)
            {
                return true;
            }
            return false;
        }
    }

    class RangeAfter : Range, RangeIF
    {
        private int from;

        public RangeAfter(string from, string value)
            : base(value)
        {
            this.from = int.Parse(from);
        }

        public override bool isRange(double value)
        {
            if (value >= from)
            {
                return true;
            }
            return false;
        }
    }
}
