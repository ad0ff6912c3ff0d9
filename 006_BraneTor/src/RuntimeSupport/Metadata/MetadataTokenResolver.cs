namespace RuntimeSupport.Metadata
{
    using RuntimeSupport;
    using System;
    using System.CodeDom;
    using System.Xml.Serialization;

    internal class MetadataTokenResolver
    {

        internal static System.ModuleHandle moduleHandle;

        internal static MetadataTokenResolver instance;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static MetadataTokenResolver()
        {
            // Runs once, before first use of any static member. Only the first module of this
            // assembly is kept, so tokens from any other module would not resolve here.
            moduleHandle = ((System.Reflection.Module[])GetModules(typeof(MetadataTokenResolver).Assembly))[0].ModuleHandle;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.RuntimeTypeHandle ResolveTypeHandle(int token)
        {
            // The token must be a type token from this module, or the runtime throws.
            return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.RuntimeFieldHandle ResolveFieldHandle(int token)
        {
            // The token must be a field token from this module, or the runtime throws.
            return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsInstanceMissing()
        {
            // True until something assigns instance; nothing shown here sets it.
            return instance == null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static MetadataTokenResolver GetInstance()
        {
            return instance;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetModules(object assembly)
        {
            return ((System.Reflection.Assembly)assembly).GetModules();
        }
    }

}
