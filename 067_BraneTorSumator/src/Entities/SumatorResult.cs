using System.Collections.Generic;
using System.Linq;

namespace BraneTorSumator.Entities
{
    /// <summary>
    /// The result of the summation tool for one field: the partial results and their sum. It is
    /// stored with the field in the form file.
    /// </summary>
    public class SumatorResult
    {
        public SumatorResult()
        {
            PartialSumatorResults = new List<PartialSumatorResult>();
        }

        public List<PartialSumatorResult> PartialSumatorResults { get; set; }

        public decimal? SumaryResult { get; set; }

        public bool CheckIfThereAreAnyPartialResults()
        {
            return PartialSumatorResults != null && PartialSumatorResults.Any();
        }

        /// <summary>
        /// Sums the partial results that hold a value; with none the sum is empty.
        /// </summary>
        public void Recalculate()
        {
            List<decimal> values = (PartialSumatorResults ?? new List<PartialSumatorResult>())
                .Where(p => p.Value.HasValue).Select(p => p.Value.Value).ToList();
            SumaryResult = values.Any() ? values.Sum() : (decimal?)null;
        }

        public void RemoveEmptyPartialResults()
        {
            PartialSumatorResults?.RemoveAll(p => !p.Value.HasValue && string.IsNullOrEmpty(p.Description));
        }
    }

    /// <summary>
    /// One summed entry: its description and value.
    /// </summary>
    public class PartialSumatorResult
    {
        public string Description { get; set; }

        public decimal? Value { get; set; }
    }
}
