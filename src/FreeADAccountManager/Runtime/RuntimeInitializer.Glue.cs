namespace FreeADAccountManager.Runtime
{
    // Obfuscator glue: the other half of RuntimeInitializer (RuntimeInitializer.cs). No job runs through it.
    internal partial class RuntimeInitializer
    {
        private static void fQFqR2thGEBlEe6cmXt(object instance)
        {
        }
    }
}
