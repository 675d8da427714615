using System.Windows.Forms;

namespace FreeADAccountManager
{
    /// <summary>
    /// The base of every form of the application.
    /// </summary>
    public class FormBase : Form
    {
    }
}
