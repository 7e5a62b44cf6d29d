/*
 * Declares four ModelException subclasses, for ID tree, parent tree, form XObject content and
 * PDSElement parent errors; each passes only its message to the base constructor and adds no
 * state.
 */
using CyviDor.Acrobat.Sdk;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;
using LoggerLibrary;
using Microsoft.Win32;

namespace CyviDor.Acrobat.StructureValidator
{
	class IDTreeException : ModelException
	{
		public IDTreeException(string message) : base(message)
		{
		}
	}
	class ParentTreeException : ModelException
	{
		public ParentTreeException(string message) : base(message)
		{
		}
	}
	class FormXObjectInvalidContent : ModelException
	{
		public FormXObjectInvalidContent(string message) : base(message)
		{
		}
	}

	class PDSElementInvalidParent : ModelException
	{
		public PDSElementInvalidParent(string message) : base(message)
		{
		}
	}
}
