/*
 * Stores a reference number string and a long timestamp, each in a private backing field behind a
 * plain get/set property that does no checks or conversion.
 */
using System.Xml.Serialization;


namespace ElectronicFinancialStatements.KasApi.ApiFiles.FinishResponse
{
    /// <remarks/>
    public class FinishResponse {
        
        /// <summary>
        /// Null until ReferenceNumber is assigned.
        /// </summary>
        private string referenceNumberField;
        
        /// <summary>
        /// Defaults to 0 until Timestamp is assigned; the code gives no unit or epoch.
        /// </summary>
        private long timestampField;

        /// <remarks/>
        public string ReferenceNumber {
            // NoInlining keeps each accessor as a separate call instead of letting the JIT inline
            // it.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.referenceNumberField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.referenceNumberField = value;
            }
        }
        
        /// <remarks/>
        public long Timestamp {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.timestampField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.timestampField = value;
            }
        }
    }
}
