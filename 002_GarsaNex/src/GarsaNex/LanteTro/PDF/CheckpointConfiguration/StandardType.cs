/*
 * Gives a display name for a standards enum value: three known standards take their name from
 * resource strings, and every other value uses the stored name.
 */
using Validation;
using Validation.Properties;

namespace GarsaNex.LanteTro.PDF.CheckpointConfiguration
{
	public class StandardType
	{
		public Standards Standard { get; set; }

		string _name;
		public string Name
		{
			get
			{
				// For these three values the stored _name is ignored, whatever was assigned.
				if (Standard == Standards.STRUCTURAL)
					return Validation.Properties.Resources.STRUCTURAL_STANDARD;
				if (Standard == Standards.WCAG2_2)
					return Validation.Properties.WCAG22_Resources.WCAG2_2;
				if (Standard == Standards.OBNERIA_2021)
					return Validation.Properties.OBNERIA21_Resources.OBNERIA_2021;
				return _name;
			}
			set
			{
				// A null value is replaced by whatever Standard holds at assignment time, so
				// assigning before Standard is set captures the earlier value.
				_name = value ?? Standard.ToString();
			}
		}
		public override string ToString()
		{
			if (!string.IsNullOrWhiteSpace(Name))
				return Name;
			return "Standard type";
		}
	}
}
