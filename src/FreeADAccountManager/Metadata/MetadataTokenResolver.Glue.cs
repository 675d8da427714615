namespace FreeADAccountManager.Metadata
{
    // Obfuscator glue: the other half of MetadataTokenResolver (MetadataTokenResolver.cs). No job runs through it.
    internal partial class MetadataTokenResolver
    {
        private static void VNM9qOt324Ns2r4Nds6(object instance)
        {
        }
    }
}
