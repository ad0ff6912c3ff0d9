using System;
using System.IO;
using System.Reflection;

namespace DostawcaDrukowProject.Calculations.Helpers
{
    /// <summary>
    /// A separate application domain for one form's folder: the facade T is created inside it, loads the given
    /// assembly (and the calculations assembly beside it) there, and everything loaded goes with the domain when it
    /// is unloaded on Dispose.
    /// </summary>
    public class IsolatedDomain<T> : IDisposable where T : OtwartyDrukFacade
    {
        public AppDomain Domain { get; private set; }

        public T Value { get; private set; }

        public IsolatedDomain(string formFilesDirectory, string pathToAssembly)
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase };
            Domain = AppDomain.CreateDomain(typeof(T).Name + " " + Path.GetFileName(formFilesDirectory), null, setup);
            Value = (T)Domain.CreateInstanceFromAndUnwrap(typeof(T).Assembly.Location, typeof(T).FullName);
            Value.LoadAssembly(formFilesDirectory, pathToAssembly);
        }

        public void Dispose()
        {
            if (Domain == null)
                return;
            Value = null;
            AppDomain.Unload(Domain);
            Domain = null;
        }
    }

    /// <summary>The domain in which a declaration is generated from the form's declaration assembly.</summary>
    public class DeklaracjeIsolatedDomain<T> : IsolatedDomain<T> where T : OtwartyDrukFacade
    {
        public DeklaracjeIsolatedDomain(string formFilesDirectory, string pathToAssembly) : base(formFilesDirectory, pathToAssembly) { }
    }

    /// <summary>The domain in which a financial statement's XML is generated from its formula assembly.</summary>
    public class ElectronicFinancialStatementsIsolatedDomain<T> : IsolatedDomain<T> where T : OtwartyDrukFacade
    {
        public ElectronicFinancialStatementsIsolatedDomain(string formFilesDirectory, string pathToAssembly) : base(formFilesDirectory, pathToAssembly) { }
    }

    /// <summary>The domain in which a financial statement's file metric is generated from its assembly.</summary>
    public class ElectronicFinancialStatementsFileMetricIsolatedDomain<T> : IsolatedDomain<T> where T : OtwartyDrukFacade
    {
        public ElectronicFinancialStatementsFileMetricIsolatedDomain(string formFilesDirectory, string pathToAssembly) : base(formFilesDirectory, pathToAssembly) { }
    }
}
