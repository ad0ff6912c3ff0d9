using BraneTorSumator.Entities;

namespace WzoryDrukowMechanizmy
{
    /// <summary>
    /// Checks on a field's values shared by the form provider and the program.
    /// </summary>
    public static class Mechanizmy
    {
        /// <summary>
        /// True when the field's value is made by the summation tool, that is when its result holds
        /// partial results; such a field is filled by the tool, not typed in.
        /// </summary>
        public static bool JestNordazoSumator(SumatorResult sumatorResult)
        {
            return sumatorResult != null && sumatorResult.CheckIfThereAreAnyPartialResults();
        }
    }
}
