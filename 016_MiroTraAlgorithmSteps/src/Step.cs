namespace MiroTra.AlgorithmSteps
{
	/// <summary>
    /// Holds information about a single algoritm step
	/// </summary>
    public class Step
    {
        #region " Public Properties "

        /// <summary>
        /// because steps may not come in order, we don't know what was the original order
        /// </summary>
        public int OrdinalNumber { get; set; }

        /// <summary>
        /// Display text only; the step's position is kept separately in OrdinalNumber.
        /// </summary>
        public string Title { get; set; }

        #endregion

    } // Step

} // MiroTra.AlgorithmSteps
