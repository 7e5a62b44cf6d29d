/*
 * Wraps a flagged link element in a Reference tag. Fix takes the first flagged element and climbs
 * its ancestors to the nearest Annot, P or Tag. If that ancestor is an Annot, it gives up with
 * false. Otherwise it passes the element, or its Link parent when it has one, to
 * RemediationServices.CreateTagAsParent with "Reference". No GUI elements or parameters are used,
 * and HasDefaultValue is always false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Validation;
using LoggerLibrary;
using CyviDor.Model;
namespace Remediation
{
	/// <summary>
	/// Remediation fix object for adding Reference to Link that doesn't have a parent with Tag /Reference or at least one child with Tag /Reference
	/// </summary>

	class MissingReferenceFixObject : FixObjImpl
	{
		public MissingReferenceFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)

			: base()
		{

			ActionLogger.GetInstance.Log("Remediation", "MissingReferenceFixObject", "MissingReferenceFixObject", "Begin");
			RemediationServices = remediationServices;
			ValidationResu = vObj;

			ActionLogger.GetInstance.Log("Remediation", "MissingReferenceFixObject", "MissingReferenceFixObject", "Finish");
		}


		
		public override bool Fix()
		{
			ActionLogger.GetInstance.Log("Remediation", "MissingReferenceFixObject", "Fix", "Begin");
			List<IModelElement> elements = ValidationResu.GetElementsWithIssues();
			if (elements != null)
			{
				IModelElement el = elements.FirstOrDefault();
				if (el != null)
				{					
					IModelElement parent = el.GetParent();
					// The climb stops at the first Annot, P or Tag ancestor, or yields null when
					// none exists above the element.
					while (parent != null 
						&& parent.GetElementType()!=ElementType.Annot 
						&& parent.GetElementType()!=ElementType.P
						&& parent.GetElementType()!=ElementType.Tag)
						{
							parent = parent.GetParent();
						}
					// An element whose nearest such ancestor is an Annot is left unchanged.
					if(parent != null && parent.GetElementType()==ElementType.Annot)
					{
						ActionLogger.GetInstance.Log("Remediation", "MissingReferenceFixObject", "Fix", "Finish");
						return false;
					}
					// Resets to the direct parent; the ancestor found above serves only the Annot
					// check.
					parent = el.GetParent();

					IModelElement tagToAdd = null;
					// If the element's parent is a Link, the Link gets the new Reference parent;
					// for any other parent, the element itself does.
					if(parent.GetElementType()!=ElementType.Link)
					{
						tagToAdd = el;
					}
					else
					{
						// This is the same object as parent, which is a Link on this branch.
						IModelElement linkParent = el.GetParent();
						tagToAdd = linkParent;
					}														
					bool retVal = RemediationServices.CreateTagAsParent(tagToAdd, "Reference");
					ActionLogger.GetInstance.Log("Remediation", "MissingReferenceFixObject", "Fix", "Finish");
					return retVal;
				}
			}
			ActionLogger.GetInstance.Log("Remediation", "MissingReferenceFixObject", "Fix", "Finish");
			return false;
		}

		public override String GetDescription()
		{
			ActionLogger.GetInstance.Log("Remediation", "MissingReferenceFixObject", "GetDescription", "Begin");
			String description = Remediation.Properties.Resources.LINK_CREATE_REFERENCE;
			ActionLogger.GetInstance.Log("Remediation", "MissingReferenceFixObject", "GetDescription", "Finish");
			return description;
		}

		public override bool HasDefaultValue()
		{
			ActionLogger.GetInstance.Log("Remediation", "MissingReferenceFixObject", "HasDefaultValue", "Begin");
			ActionLogger.GetInstance.Log("Remediation", "MissingReferenceFixObject", "HasDefaultValue", "Finish");
			return false;
		}
	}
}
