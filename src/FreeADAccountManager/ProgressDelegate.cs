/*
 * Callback signature that receives one string argument named progressText, returning nothing.
 */
namespace FreeADAccountManager
{
    public delegate void ProgressDelegate(string progressText);
}
