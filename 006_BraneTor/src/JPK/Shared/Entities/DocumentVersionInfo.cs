/*
 * Holds the outcome of a document version lookup: an operation status and two version strings. All
 * three are set once in the constructor and exposed only through read-only getters. The version
 * strings may be null when the status reports a failure, as in the helper below that builds this
 * object.
 */
using Foy16sUTQ0IfJK7JEug;

namespace BraneTor.JPK.Shared.Entities
{
    using System.Runtime.CompilerServices;

    public class DocumentVersionInfo
    {
        private readonly StatusOperacji.Status _status;
        private readonly string _jpkFaVersion;
        private readonly string _minIncomeDocumentVersion;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocumentVersionInfo(StatusOperacji.Status status, string jpkFaVersion, string minIncomeDocumentVersion)
        {
            // No argument is validated here; null status or version values are stored exactly as
            // given.
            _status = status;
            _jpkFaVersion = jpkFaVersion;
            _minIncomeDocumentVersion = minIncomeDocumentVersion;
        }

        public StatusOperacji.Status Status
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _status;
            }
        }

        public string JpkFaVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _jpkFaVersion;
            }
        }

        public string MinIncomeDocumentVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _minIncomeDocumentVersion;
            }
        }
    }
}
