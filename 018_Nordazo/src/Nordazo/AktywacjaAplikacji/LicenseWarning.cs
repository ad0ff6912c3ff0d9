/*
 * Holds the license-warning values as plain settable properties with no validation and no logic
 * tying them together. Nothing here computes one value from another, so whoever fills an instance
 * must keep them consistent.
 */
namespace Nordazo.AktywacjaAplikacji
{
    using System;
    using Enums;

    public class LicenseWarning
    {
        /// <summary>
        /// Not derived from expirationDate; changing either one leaves the other as it was. Starts
        /// at 0, and negative values are accepted.
        /// </summary>
        private int daysToEnd;
        
        /// <summary>
        /// Independent of daysToEnd; a DaysToEnd of 0 does not set this flag by itself.
        /// </summary>
        private bool lastDay;
        
        /// <summary>
        /// With no initializer this starts as DateTime.MinValue, whose Kind is Unspecified, until a
        /// caller assigns it.
        /// </summary>
        private System.DateTime expirationDate;
        
        private bool warningOnStartup;
        
        /// <summary>
        /// Starts as the enum's underlying value 0, since nothing assigns it.
        /// </summary>
        private Nordazo.AktywacjaAplikacji.Enums.LicenseWarningKind licenseWarningKind;
        
        /// <summary>
        /// Separate from warningOnStartup and licenseSoonExpire; none of the three is derived from
        /// the others or from the dates.
        /// </summary>
        private bool showWarning;
        
        private bool licenseSoonExpire;

        [System.Diagnostics.DebuggerNonUserCode()]
        public int DaysToEnd {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.daysToEnd;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.daysToEnd = value;
            }
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        public bool LastDay {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.lastDay;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.lastDay = value;
            }
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.DateTime ExpirationDate {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.expirationDate;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.expirationDate = value;
            }
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        public bool WarningOnStartup {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.warningOnStartup;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.warningOnStartup = value;
            }
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        public Nordazo.AktywacjaAplikacji.Enums.LicenseWarningKind LicenseWarningKind {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.licenseWarningKind;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.licenseWarningKind = value;
            }
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        public bool ShowWarning {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.showWarning;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.showWarning = value;
            }
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        public bool LicenseSoonExpire {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.licenseSoonExpire;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.licenseSoonExpire = value;
            }
        }

        /// <summary>
        /// Sets nothing, so a new instance has all fields at their defaults: 0, false,
        /// DateTime.MinValue and enum value 0.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LicenseWarning() {

        }
    }
}
