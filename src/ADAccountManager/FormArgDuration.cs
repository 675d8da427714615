using System;
using FreeADAccountManager;

namespace ADAccountManager
{
    /// <summary>
    /// Asks for X of a "last X days" report; the argument is the duration from X days ago to now.
    /// </summary>
    public class FormArgDuration : FormArgForAction
    {
        public FormArgDuration(string desc)
            : base(desc, true)
        {
        }

        public override object ReportArg
        {
            // nudDays comes from the base form. Its decimal value is cast to whole days, and Now
            // is read separately for each bound.
            get { return new object[] { DateTime.Now.AddDays(-(int)nudDays.Value), DateTime.Now }; }
        }
    }
}
