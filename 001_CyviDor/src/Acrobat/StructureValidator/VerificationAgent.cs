namespace CyviDor.Acrobat.StructureValidator
{
    /// <summary>
    /// This class is to create object for verification agent.
    /// </summary>
    public  class VerificationAgent
    {
        /// <summary>
        /// Story for standards names
        /// </summary>
        public string StandardName { get; set; }

        /// <summary>
        /// For storing name of verification agent
        /// </summary>
        public string VerifiedBy { get; set; }
        /// <summary>
        /// To store the status
        /// </summary>
        public string Status { get; set; }
    }
}
