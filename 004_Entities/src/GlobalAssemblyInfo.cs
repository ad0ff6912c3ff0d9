[assembly: System.Reflection.AssemblyVersionAttribute("1.0.0.0")]
