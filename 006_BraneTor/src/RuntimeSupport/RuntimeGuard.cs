namespace RuntimeSupport
{

    /// <summary>
    /// Start-up hook; Initialize has an empty body, so calling it only forces this class to load.
    /// </summary>
    internal class RuntimeGuard
    {

        private static bool initialized;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

    }

}
