/*
 * Contract for testing a numeric value against a range and describing it as text.
 */
namespace DicomValidation.Common
{
    internal interface RangeIF
    {
        bool isRange(double value);

        string ToString();

    }
}
