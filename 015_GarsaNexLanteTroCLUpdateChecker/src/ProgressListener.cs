using System;

namespace GarsaNex.LanteTro.CLUpdateChecker
{
    /// <summary>
    /// Progress of the running update check, in percent: it only goes up and stays within 0..100.
    /// </summary>
    public class ProgressListener
    {
        private static readonly ProgressListener instance = new ProgressListener();

        public static ProgressListener Instance
        {
            get { return instance; }
        }

        public int Percentage { get; private set; }

        /// <summary>
        /// Starts a new check at 0 %.
        /// </summary>
        public static void Reset()
        {
            instance.Percentage = 0;
        }

        public void ReceiveProgressPercentage(int percentage)
        {
            Percentage = Math.Max(Percentage, Math.Min(100, percentage));
        }
    }
}
