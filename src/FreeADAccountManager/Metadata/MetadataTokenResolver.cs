/*
 * Turns integer metadata tokens into runtime type and field handles for the module that declares
 * this class. The static constructor reaches that module by going from this type's handle to its
 * Type, then its assembly, and takes element 0 of GetModules; the cached handle then serves every
 * later lookup. The runtime runs that static constructor before either lookup method first reads
 * the handle.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace FreeADAccountManager.Metadata
{
    internal class MetadataTokenResolver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MetadataTokenResolver()
        {
            InitializeInstance(this);
        }

        private static void InitializeInstance(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static MetadataTokenResolver()
        {
            moduleHandle = GetModuleHandle(((object[])GetModules(GetTypeFromHandle(typeof(MetadataTokenResolver).TypeHandle).Assembly))[0]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeFieldHandle GetFieldHandle(int token)
        {
            return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnTrue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnFalse()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle c)
        {
            return Type.GetTypeFromHandle(c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModules(object c)
        {
            // Returns the module array typed as object, so the caller must cast it back to
            // object[] before indexing it.
            return ((Assembly)c).GetModules();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ModuleHandle GetModuleHandle(object c)
        {
            return ((Module)c).ModuleHandle;
        }

        /// <summary>
        /// Assigned by the static constructor and read by both token lookups; being a struct, it
        /// holds its default value until that assignment.
        /// </summary>
        internal static ModuleHandle moduleHandle;
    }
}
