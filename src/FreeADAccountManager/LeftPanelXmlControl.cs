using System.Windows.Forms;

using System.Xml.Serialization;

using System.DirectoryServices;

namespace FreeADAccountManager
{
}
