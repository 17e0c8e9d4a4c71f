/*
 * Lets code detect an NUnit run and route dialogs to test-supplied callbacks instead of real
 * interaction.
 */
using System;
using System.Linq;

namespace Ralrorio.Common
{
    public static class SimulateUserInteraction
    {
        private static bool? _withinTest = default(bool?);

        /// <summary>
        /// Checked once and then cached: true if any loaded assembly's name contains "nunit" in any
        /// case. An assembly loaded after the first check is not noticed.
        /// </summary>
        public static bool? IsWithinTest => _withinTest != null ? _withinTest : 
            (_withinTest = AppDomain.CurrentDomain.GetAssemblies().Any(r => r.FullName.ToLower().Contains("nunit")));

        public static Action<object, Exception> TestExceptionCatcher { get; set; }

        public static Action<object> TestDialogSetCatcher { get; set; }

        public static Action<string> TestMessageBoxCatcher { get; set; }


        public static bool GetTestDialogResult(object toBeSetDialog)
        {
            if (IsWithinTest == false || TestDialogSetCatcher == null) return false;
            // If the catcher throws, the error is logged and the method returns false.
            try
            {
                TestDialogSetCatcher(toBeSetDialog);
            }
            catch (Exception exp)
            {
                Bite.Diagnostics.Log.Error("Error calling GetTestDialogResult", exp);
                return false;
            }
            return true;
        }


    }
}
