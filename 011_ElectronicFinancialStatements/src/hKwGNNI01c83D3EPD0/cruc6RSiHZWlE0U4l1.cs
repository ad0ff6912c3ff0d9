namespace hKwGNNI01c83D3EPD0
{
    /// <summary>
    /// The hidden-string getter of this assembly. The texts it held are lost: each call returns a
    /// placeholder made from its id, so that distinct ids stay distinct.
    /// </summary>
    internal static class cruc6RSiHZWlE0U4l1
    {
        internal static string LhHLgvbfox(int id)
        {
            return "#" + id;
        }
    }
}
