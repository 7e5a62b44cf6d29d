/*
 * Holds the PDF field type names Tx, Btn, Ch and Sig, and readable labels for the kinds they
 * cover: Btn spans radio, push and check buttons, and Ch spans combo and list boxes.
 */
using System.Collections.Generic;

namespace Validation
{
	internal class FormFieldTypes
	{
		public FormFieldTypes()
		{
		}

		public const string Tx = "Tx";
		public const string Btn = "Btn";
		public const string Ch = "Ch";
		public const string Sig = "Sig";

		public const string Text_Field= "Text Field";
		public const string Radio_Button = "Radio Button";
		public const string Push_Button = "Push Button";
		public const string Checkbox = "Checkbox";
		public const string Combobox = "Combobox";
		public const string List = "List";
		public const string Signature = "Signature";
	}
}
