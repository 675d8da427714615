/*
 * Declares a class whose static Initialize method, instance constructor and static constructor
 * have empty bodies; the instance constructor passes itself to a private helper whose body is also
 * empty.
 */
using System.Runtime.CompilerServices;

namespace FreeADAccountManager.Runtime
{
    internal class RuntimeInitializer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        private static bool initialized;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuntimeInitializer()
        {
            InitializeInstance(this);
        }

        private static void InitializeInstance(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static RuntimeInitializer()
        {
        }
    }
}
