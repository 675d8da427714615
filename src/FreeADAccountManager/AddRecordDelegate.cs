/*
 * Callback signature that receives one record as a list of string values.
 */
using System.Collections.Generic;

namespace FreeADAccountManager
{
    public delegate void AddRecordDelegate(List<string>vals);
}
