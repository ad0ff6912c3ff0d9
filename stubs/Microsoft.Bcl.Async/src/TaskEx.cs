// Stand-in for Microsoft.Bcl.Async's TaskEx (not served by any registry): only the members the parts call, handing on to Task.
using System;
using System.Threading.Tasks;

/// <summary>
/// The .NET 4.0 helpers of Microsoft.Bcl.Async. Callers reach it with no using, hence the global namespace.
/// </summary>
public static class TaskEx
{
    public static Task Delay(int millisecondsDelay)
    {
        return Task.Delay(millisecondsDelay);
    }

    public static Task<TResult> Run<TResult>(Func<TResult> function)
    {
        return Task.Run(function);
    }

    public static Task<TResult> Run<TResult>(Func<Task<TResult>> function)
    {
        return Task.Run(function);
    }
}
