/*
 * Reports tags that carry Alt, Actual or Expansion Text but contain no content of their own, for
 * the structural checkpoint Struct_19. Initialize must run once before Validate, because it sets
 * the messages, the standard profile and the defaults of the two configuration-backed properties.
 * Validate reads Status first and can answer from it without looking at the model. Otherwise it
 * collects the tags that qualify, tests each one with ValidationUtilities.TagContainsBasicElements
 * and passes every empty tag to LogIssue, which adds one entry of the configured severity. The
 * result is FAILED if any logged issue was FAILED, otherwise the severity of the logged issues,
 * otherwise PASSED.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
	/// <summary>
	/// Checks if existing Alt, Actual and Expansion Text has no content
	/// </summary>
	class AltActualExpansionNoContentStructural : ValidatorImpl, IValidator
	{
		public AltActualExpansionNoContentStructural()
		{
			ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "AltActualExpansionNoContentStructural", "Begin");
			// Initialized starts false so that the first Initialize call does the setup; the base
			// constructor has already run and set Enabled to true.
			this.Initialized = false;
			ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "AltActualExpansionNoContentStructural", "Finish");
		}
		protected ElementType[] _supportedElements = new ElementType[1];
		
		/// <summary>
		/// Status and ContentDirectChildren have no field of their own: they read and write the
		/// inherited configuration under these keys, so a loaded configuration changes them. Status
		/// is both the severity given to each issue and a switch in Validate, where NOT_APPLICABLE,
		/// PASSED or SKIPPED end the check early.
		/// </summary>
		public ValidationResult Status		{ get { return (ValidationResult)this.GetProperty("STATUS_WHEN_ALT_NO_CONTENT"); } 
											set { SetProperty("STATUS_WHEN_ALT_NO_CONTENT", value); } }
		public Boolean ContentDirectChildren { get { return (bool)this.GetProperty("CONTENT_DIRECT_CHILDREN"); } 
											set { SetProperty("CONTENT_DIRECT_CHILDREN", value); } }

		public bool Initialize()
		{
			ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "Initialize", "Begin");
			// The guard limits the setup to one run; a second Add of the STRUCTURAL key to
			// _standardProfiles would throw, and the defaults below would overwrite configured
			// values.
			if (this.Initialized)
			{
				ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "Initialize", "Finish");
				return true;
			}

			this.Initialized = true;
			this.getMethod					= ValidationUtilities.GetDocuments;

			this.PassedMessage			    = Resources.ALT_NO_CONTENT_STRUCTURAL_PASSED;
			this.NotApplicableMessage		= Resources.ALT_NO_CONTENT_STRUCTURAL_NOT_APPLICABLE;
			this._id						= "Struct_19";
			StandardProfile profile			= new StandardProfile 
			{ 
				StandardCategory		= Resources.STRUCTURAL_CATEGORY, 
				StandardName			= Resources.STRUCTURAL_STANDARD, 
				CheckpointName			= Resources.STRUCTURAL_CHECKPOINT_WARNINGS, 
				TestName				= Resources.STRUCTURAL_CHECKPOINT_WARNINGS_ALT_NO_CONTENT, 
				Description				= Resources.STRUCTURAL_CHECKPOINT_WARNINGS_ALT_NO_CONTENT_DESC
			};
			this._standardProfiles.Add(Standards.STRUCTURAL, profile);

			// These writes replace whatever the configuration held, so configured values only take
			// effect if they are applied after Initialize.
			Status = ValidationResult.FAILED;				//Most severe status - FAILED
			ContentDirectChildren = false;					//Children with content directly under the original tag

			ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "Initialize", "Finish");
			return true;
		}

		/// <summary>
		/// Validator type definition
		/// </summary>
		public ValidatorType Type { get { return ValidatorType.STRUCTURAL; } }

		/// <summary>
		/// Specifies if the validator is validating a single Element
		/// </summary>
		/// <returns></returns>
		public bool isElementSpecific()
		{
			ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "isElementSpecific", "Begin");
			ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "isElementSpecific", "Finish");
			return false;
		}

		/// <summary>
		/// Builds the message from whichever replacement texts the tag has, for example "Alt,Actual
		/// Text" with "attributes". It returns Status itself, whether or not an entry is created.
		/// </summary>
		protected ValidationResult LogIssue(ITag tag, ref List<ValidationResultObject> resList)
		{
			ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "LogIssue", "Begin");
			ValidationResult result = this.Status;
			ValidationResultObject newRes = null;
			string type = "";
			// Each text the tag has is appended in the fixed order Alt, Actual Text, Expansion
			// Text, separated by commas. A tag with Alt and Expansion Text gives "Alt,Expansion
			// Text", and the comma then selects the plural "attributes".
			if (tag.HasAltText())
			{
				type += "Alt";
			}
			if (tag.HasActualText())
			{
				if (type.Length != 0)
					type += ",";
				type += "Actual Text";
			}
			if (tag.HasExpansionText())
			{
				if (type.Length != 0)
					type += ",";
				type += "Expansion Text";
			}

			string suffix;
			if (type.Contains(","))
			{
				suffix = "attributes";
			}
			else
			{
				suffix = "attribute";
			}

			// The three cases build the same formatted message and differ only in the entry
			// factory they call. Any other Status value returns early with no entry.
			switch (Status)
			{
				case ValidationResult.FAILED:
					newRes = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.ALT_NO_CONTENT_STRUCTURAL_FAILED, type, suffix), tag);
					break;
				case ValidationResult.WARNING:
					newRes = ValidationUtilities.CreateWarningEntry(sID, string.Format(Resources.ALT_NO_CONTENT_STRUCTURAL_FAILED, type, suffix), tag);
					break;
				case ValidationResult.USER_VERIFICATION:
					newRes = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.ALT_NO_CONTENT_STRUCTURAL_FAILED, type, suffix), tag);
					break;
				default:
					ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "LogIssue", "Finish");
					return this.Status;
			}
			// Only an entry that was created is marked with the ALT_TEXT_NO_CONTENT fix id and
			// added to the caller's list.
			if (newRes != null)
			{
				newRes.FixObjectId = FixObjectIds.ALT_TEXT_NO_CONTENT;
				resList.Add(newRes);
			}
			ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "LogIssue", "Finish");
			return result;
		}

		public ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
		{
			ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "Validate", "Begin");
			ValidationResult result = ValidationResult.PASSED;
			ValidationResultObject newRes;
			// A disabled validator returns SKIPPED without adding any entry.
			if (!Enabled)
			{
				ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "Validate", "Finish");
				return ValidationResult.SKIPPED;
			}

			List<IModelElement> elements;
			List<ITag> tags;
			// When Status is configured as NOT_APPLICABLE or PASSED, the model is not inspected:
			// one entry with the STATUS_SET_BY_PROPERTY message is added and that status is
			// returned. SKIPPED returns with no entry.
			switch (this.Status)
			{
				case ValidationResult.NOT_APPLICABLE:
					newRes = ValidationUtilities.CreateNotApplicableEntry(sID, Resources.STATUS_SET_BY_PROPERTY);
					resList.Add(newRes);
					ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "Validate", "Finish");
					return this.Status;
				case ValidationResult.PASSED:
					newRes = ValidationUtilities.CreatePassedEntry(sID, Resources.STATUS_SET_BY_PROPERTY);
					resList.Add(newRes);
					ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "Validate", "Finish");
					return this.Status;
				case ValidationResult.SKIPPED:
					ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "Validate", "Finish");
					return ValidationResult.SKIPPED;
			}
			// If there are no elements of type Document, one not-applicable entry is added. The
			// same happens below when none of them is an ITag with any of the three replacement
			// texts.
			elements = ValidationUtilities.GetElementsOfType(model, ElementType.Document);
			if (elements.Count == 0)
			{
				newRes = ValidationUtilities.CreateNotApplicableEntry(sID, Resources.ALT_NO_CONTENT_STRUCTURAL_NOT_APPLICABLE);
				resList.Add(newRes);
				ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "Validate", "Finish");
				return ValidationResult.NOT_APPLICABLE;
			}
			// Keeps only ITag elements that have at least one of Alt, Actual or Expansion Text;
			// tags with none of them are outside this check.
			tags = elements.Where(modelElement => modelElement is ITag && ((modelElement as ITag).HasAltText() || 
																		   (modelElement as ITag).HasActualText() ||
                                                                           (modelElement as ITag).HasExpansionText())).Select(modelElement => modelElement as ITag).ToList();
			if (tags.Count == 0)
			{
				newRes = ValidationUtilities.CreateNotApplicableEntry(sID, Resources.ALT_NO_CONTENT_STRUCTURAL_NOT_APPLICABLE);
				resList.Add(newRes);
				ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "Validate", "Finish");
				return ValidationResult.NOT_APPLICABLE;
			}

			foreach (ITag tag in tags)
			{
				// The configured ContentDirectChildren flag is passed negated, so its default of
				// false passes true. A tag for which the call returns false is logged as empty.
				if (!ValidationUtilities.TagContainsBasicElements(tag, !this.ContentDirectChildren))	//Reverse the bool value
				{
					ValidationResult status = LogIssue(tag, ref resList);
					// FAILED always takes over and stays, an existing WARNING is kept, and any
					// other current result is replaced by the issue's status. For example, with
					// Status WARNING and two empty tags, two warning entries are added and the
					// result is WARNING.
					if (status == ValidationResult.FAILED)
					{
						result = ValidationResult.FAILED;
					}
					else
					{
						switch (result)
						{
							case ValidationResult.FAILED:
								break;
							case ValidationResult.WARNING:
								break;
							default:
								result = status;
								break;
						}
					}
				}
			}
			// The passed entry is added only when no tag was logged, because each issue already
			// produced its own entry.
			if (result == ValidationResult.PASSED)
			{
				newRes = ValidationUtilities.CreatePassedEntry(sID, Resources.ALT_NO_CONTENT_STRUCTURAL_PASSED);
				resList.Add(newRes);
			}
			ActionLogger.GetInstance.Log("Validation", "AltActualExpansionNoContentStructural", "Validate", "Finish");
			return result;
		}
	}
}
