using Validation;

namespace GarsaNex.LanteTro.PDF.CheckpointConfiguration
{
    /// <summary>
    /// Standard representation
    /// </summary>
    public class StandardType
    {
        private string _name;
        /// <summary>
        /// Gets or sets Standard value
        /// </summary>
        public Standards Standard { get; set; }

        /// <summary>
        /// Gets or sets Standard description
        /// </summary>
        public string Name
        {
            // STANDARD_NONE always shows the structural name from resources and ignores any value
            // that was set.
            get { return Standard != Standards.STANDARD_NONE ? _name : Validation.Properties.Resources.STRUCTURAL_STANDARD; }
            // Null falls back to the enum name, so Standard must be set before Name.
            set { if (value == null) {_name = this.Standard.ToString();}else _name = value; }
        }

        /// <summary>
        /// Overrides base ToString, returns description
        /// </summary>
        public override string ToString()
        {
            return !string.IsNullOrWhiteSpace(Name) ? Name : "Standard type";
        }
    }
}
