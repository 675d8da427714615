using System.Runtime.CompilerServices;

namespace FreeADAccountManager.Runtime
{
    internal partial class RuntimeInitializer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        private static bool initialized;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuntimeInitializer()
        {
            fQFqR2thGEBlEe6cmXt(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static RuntimeInitializer()
        {
        }
    }
}
