namespace Validation
{
    /// <summary>
    /// Standard profile. Having verification classified by category is useful. When displaying the verification results. For example.
    /// </summary>
    public class StandardProfile
    {
        // Each standard should have a name.
        public string StandardName
        {
            get;
            set;
        }

        // Looks like the verifications can be grouped as follows: structural and accessibility. Structural being verifications like Images are alt text shared
        // between the two standards. And accessibility being verifications used only in the section 508 standard.
        public string StandardCategory
        {
            get;
            set;
        }

        public string CheckpointName
        {
            get;
            set;
        }

        public string TestName
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public string ProcessingResource
        {
            get;
            set;
        }

        /// <summary>
        /// The key joins the standard and checkpoint names with a colon, so "OBNERIA 2021" and "N" give
        /// "OBNERIA 2021:N". It is unique only if no name contains a colon.
        /// </summary>
        public string Key
        {
            get
            {
                return StandardName + ":" + CheckpointName;
            }
        }
    }
}
