/*
 * Adds a Value row under the attribute and conditions fields the base form lays out, moving OK and
 * Cancel 30 pixels lower to make room. ReportArg then returns the chosen attribute, its conditions
 * code and the typed value together as one object array.
 */
using System.Drawing;
using System.Windows.Forms;
using FreeADAccountManager;

namespace ADAccountManager
{
    /// <summary>
    /// Asks for an attribute, its conditions and the value to look for.
    /// </summary>
    public class FormArgSpecific : FormSearchAttribute
    {
        private Label lblValue;
        private TextBox tbValue;

        public FormArgSpecific(string desc, ObjectType objType)
            : base(true)
        {
            this.lblValue = new Label();
            this.tbValue = new TextBox();
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new Point(12, 138);
            this.lblValue.Text = "Value";
            this.tbValue.Location = new Point(110, 135);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new Size(200, 20);
            this.btnOK.Top += 30;
            this.btnCancel.Top += 30;
            this.ClientSize = new Size(330, 200);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.tbValue);
            this.Text = desc;
        }

        /// <summary>
        /// attribute, conditions code, value
        /// </summary>
        public object ReportArg
        {
            // The typed text is returned unchanged, so it may be empty.
            get { return new object[] { LdapAttribute, ConditionsCode, tbValue.Text }; }
        }
    }
}
