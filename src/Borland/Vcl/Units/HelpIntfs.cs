namespace Borland.Vcl.Units
{
    using System;

    /// <summary>
    /// The HelpIntfs unit: hands out the help system that the application shows help through.
    /// </summary>
    public sealed class HelpIntfs
    {
        /// <summary>
        /// Gives the help system, or false and null when there is none. No help viewer is
        /// installed in this program, so there is no help system to hand out and help requests
        /// are not passed on.
        /// </summary>
        public static bool GetHelpSystem(out IHelpSystem System)
        {
            System = null;
            return false;
        }
    }
}
