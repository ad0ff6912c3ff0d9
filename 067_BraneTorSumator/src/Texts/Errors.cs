namespace BraneTorSumator.Texts
{
    /// <summary>
    /// The summation tool's error texts; their resource is not in the sources, so each is a placeholder of its name.
    /// </summary>
    public static class Errors
    {
        public static string ErrorOpeningSumator => "#ErrorOpeningSumator";

        public static string ErrorOpeningSumatorButton => "#ErrorOpeningSumatorButton";
    }
}
