/*
 * Loads a form's calculations assembly from the form's file folder and builds its calculations
 * object, either in the current application domain or in a given one. Both public entry points go
 * through one internal routine. That routine reports a missing file, a null instance or a wrong
 * type through a Status out parameter instead of throwing. The assembly file stays registered with
 * the shared FileLocker and is released only while another domain loads it from disk.
 */
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Calculations.Interfaces;
using DrukProject;
using FileLockerProject;
using StatusOperacji;
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using WzoryDrukowUstawienia;

namespace DostawcaDrukowProject.Calculations
{
	public abstract class CalculationsObjectCreator
	{

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static IFormCalculations CreateCalculationsObjectDifferentDomain(Druk form, ICalculationsFormsProvider formsProvider, string pathToFormFiles, AppDomain appDomain, bool licenseIsCommercial, ApplicationInfo applicationInfo, out Status status)
		{
            return CreateCalculationsObjectInternal(form, formsProvider, pathToFormFiles, appDomain, licenseIsCommercial, applicationInfo, out status);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static IFormCalculations CreateCalculationsObject(Druk form, ICalculationsFormsProvider formsProvider, string pathToFormFiles, bool licenseIsCommercial, ApplicationInfo applicationInfo, out Status status)
		{
            // Passing a null domain makes the internal routine create the object in the current
            // domain.
            return CreateCalculationsObjectInternal(form, formsProvider, pathToFormFiles, null, licenseIsCommercial, applicationInfo, out status);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static IFormCalculations CreateCalculationsObjectInternal(Druk form, ICalculationsFormsProvider formsProvider, string pathToFormFiles, AppDomain appDomain, bool licenseIsCommercial, ApplicationInfo applicationInfo, out Status status)
		{
			IFormCalculations calculations = null;
			// Status starts as success. Each failure path below sets Success to false, sets a
			// message and returns null.
			status = new Status(true);

			string pathToCalculationsAssembly = Path.Combine(pathToFormFiles, Ustawienia.AssemblyObliczenia);
			if (!File.Exists(pathToCalculationsAssembly))
			{
				status.Success = false;
				status.Message = DrukProject.Teksty.Bledy.Druk.ErrorMissingCalculationsAssembly;
				return calculations;
			}
			
			Type t = null;
			Assembly lib = null;
			FileStream assemblyFileStream;

            // Reuses a stream that FileLocker already holds for this path. Otherwise it opens the
            // file read-only with read sharing and registers that stream, so the file stays
            // locked.
            assemblyFileStream = FileLocker.Instancja.GetFileStream(pathToCalculationsAssembly);
            if (assemblyFileStream == null)
            {
                assemblyFileStream = File.Open(pathToCalculationsAssembly, FileMode.Open, FileAccess.Read, FileShare.Read);
                FileLocker.Instancja.LockFileStream(assemblyFileStream);
            }

            using (MemoryStream memoryStream = new MemoryStream())
            {
                byte[] buffer = new byte[1024];
                int readBytes;
                while ((readBytes = assemblyFileStream.Read(buffer, 0, 1024)) > 0)
                {
                    memoryStream.Write(buffer, 0, readBytes);
                }
                // Loading from a byte copy instead of the path keeps this domain's Assembly from
                // holding the file. The loaded type is also used to get the full type name for the
                // other-domain case.
                lib = Assembly.Load(memoryStream.ToArray());
            }
            t = lib.GetType(Ustawienia.NazwaNamespace + "." + Ustawienia.NazwaKlasy);

			object comp;
			if (appDomain == null)
			{
				// The type needs a constructor taking form, formsProvider, licenseIsCommercial and
				// applicationInfo in this order.
				comp = Activator.CreateInstance(t, form, formsProvider, licenseIsCommercial, applicationInfo);
			}
			else
			{
				try
				{
					// The lock is lifted so CreateInstanceFrom can read the file by path in the
					// target domain. The finally block locks it again even if creation throws.
					FileLocker.Instancja.UnlockFileStream(pathToCalculationsAssembly);

					ObjectHandle handle = Activator.CreateInstanceFrom(
						appDomain,
						pathToCalculationsAssembly,
						t.FullName,
						false,
						BindingFlags.CreateInstance,
						null,
						new object[] { form, formsProvider, licenseIsCommercial, applicationInfo },
						CultureInfo.InvariantCulture,
						null);

					comp = handle.Unwrap();
				}
				finally
				{
					FileLocker.Instancja.LockFileStream(pathToCalculationsAssembly, FileMode.Open, FileAccess.Read, FileShare.Read);
				}
			}

			if (comp == null)
			{
				status.Success = false;
				status.Message = DrukProject.Teksty.Bledy.Druk.BladTworzenieObiektuObliczen;
				return calculations;
			}

			// This separate check gives a wrong type its own message, distinct from a null
			// instance.
			if (!(comp is IFormCalculations))
			{
				status.Success = false;
				status.Message = DrukProject.Teksty.Bledy.Druk.ErrorObliczeniaObjectDoesntImplementInterface;
				return calculations;
			}

			calculations = (IFormCalculations)comp;

			return calculations;
		}
	}
}
