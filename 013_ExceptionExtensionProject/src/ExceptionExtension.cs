/*
 * Builds a text report of an exception: ErrorInfo passes an empty string by reference to
 * GenerujListeErrorInfo, which appends the message, one "[method (line,column)]" entry per stack
 * frame, then recurses into each inner exception.
 */
using System;
using System.Diagnostics;

namespace ExceptionExtensionProject
{
    public static class ExceptionExtension
    {
        static void GenerujListeErrorInfo(this Exception ex, ref string info)
        {
            StackTrace st = new StackTrace(ex, true);

            info += ex.Message + Environment.NewLine;

            if (st.FrameCount > 0)
            {
                var stf = st.GetFrames();
                int i = stf.Length;

                // Walks the frames from the last array element back to index 0, so three frames
                // print as stf[2], stf[1], stf[0].
                for (int j = i; j > 0; j--)
                {
                    var sf = stf[j - 1];

                    info += Environment.NewLine + "[";
                    info += sf.GetMethod()?.Name + " (";
                    // Without debug symbols these numbers print as 0.
                    info += sf.GetFileLineNumber().ToString() + "," + sf.GetFileColumnNumber().ToString();
                    info += ")]" + Environment.NewLine;
                }
            }

            if (ex.InnerException != null)
            {
                info += Environment.NewLine;
                ex.InnerException.GenerujListeErrorInfo(ref info);
            }
        }

        public static string ErrorInfo(this Exception ex)
        {
            string info = string.Empty;
            ex.GenerujListeErrorInfo(ref info);
            return info;
        }
    }
}
