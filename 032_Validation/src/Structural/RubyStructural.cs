/*
 * Checks the structure of Ruby elements. Initialize runs once and sets the messages, the element
 * getter, the allowed children (RB and RP), a structural standard profile and count restrictions
 * for RB and RT. Validate then runs the inherited children and count checks. If both pass, it
 * checks the RP children: a Ruby may have none, or exactly two with exactly one element between
 * them. Each failure is appended to the shared resList, and entries carrying this validator's sID
 * are stamped with an index string.
 */
using CyviDor.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Validation.Structural
{
	internal class RubyStructural : StructuralChildrenValidator, IStructuralValidator
	{
        /// <summary>
        /// Returned by GetElementSpecificName, so this validator handles Ruby elements alone.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Ruby};
        /// <summary>
        /// Copied into the inherited _allowedChildren during Initialize.
        /// </summary>
        protected ElementType[] allowedChildren = { ElementType.RB, ElementType.RP};


        #region IValidator methods
		/// <summary>
		/// The Initialized guard lets repeated calls return true without adding the profile and
		/// count restrictions a second time.
		/// </summary>
		public override bool Initialize()
		{
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "RubyStructural", "Initialize", "Begin");
            if (Initialized)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "RubyStructural", "Initialize", "Finish");
                return true;
            }
			this.Initialized = true;
            this.PassedMessage = Properties.Resources.RUBY_STRUCTURAL_PASSED;
            this.NotApplicableMessage = Properties.Resources.RUBY_STRUCTURAL_NOT_APPLICABLE;
            // Getter the framework uses to collect Ruby elements from the document.
            this.getMethod = ValidationUtilities.GetRubies;
			this._id = "Struct_21";

            this._allowedChildren = allowedChildren;

			this.GenerateDetailedLog = true;

            #region Standard profiles
            StandardProfile _standardProfile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.STRUCTURAL_CATEGORY,
                    StandardName = Properties.Resources.STRUCTURAL_STANDARD,
                    CheckpointName = Properties.Resources.STRUCTURAL_CHECKPOINT_RUBY,
                    TestName = Properties.Resources.STRUCTURAL_CHECKPOINT_RUBY_TEST,
                    Description = Properties.Resources.STRUCTURAL_CHECKPOINT_RUBY_DESC
                };

            this._standardProfiles.Add(Standards.STRUCTURAL, _standardProfile);
            #endregion

            // Count restrictions for RB and RT, each built with arguments 1, 1. ValidateTagCount
            // in Validate checks the element against them.
            this._tagRestrictions.Add(new TagCountRestriction(CyviDor.Model.ElementType.RB, 1, 1));
            this._tagRestrictions.Add(new TagCountRestriction(CyviDor.Model.ElementType.RT, 1, 1));

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "RubyStructural", "Initialize", "Finish");
            return true;
		}

		public ElementType[] GetElementSpecificName()
		{
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "RubyStructural", "GetElementSpecificName", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "RubyStructural", "GetElementSpecificName", "Finish");
			return this._supportedElements;
		}
        
		public override ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
		{
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "RubyStructural", "Validate", "Begin");
            // Both base checks run before their results are combined, so each can add its own
            // entries to resList even when the other fails.
            ValidationResult _valRes = ValidateChildren(tag, ref resList);

            ValidationResult _resCount = ValidateTagCount(tag, ref resList);

			if (_valRes == ValidationResult.FAILED || _resCount == ValidationResult.FAILED) {
				_valRes = ValidationResult.FAILED;
			}

			// The RP pairing check runs only when the earlier checks passed, so one Ruby gets at
			// most one RP-related entry.
			if (_valRes != ValidationResult.FAILED) {
				// Ruby punctuation, if present, must come as a pair surrounding exactly one element
                List<ITag> _myChildren = tag.Cast<IModelElement>()
                    .Where(elem => elem.GetElementType() == ElementType.RP)
                    .Select(elem => elem as ITag)
                    .ToList();

				// Zero RP children passes. One or three fails here, for example, while exactly two
				// goes on to the position check.
				if(_myChildren.Count != 0 && _myChildren.Count != 2)
                {
                    ValidationResultObject _newRes = ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.RUBY_STRUCTURAL_FAILED, tag);
					resList.Add(_newRes);
					_valRes = ValidationResult.FAILED;
				} else if (_myChildren.Count == 2)
                {
                    ITag _first = _myChildren.ElementAt(0);
                    ITag _second = _myChildren.ElementAt(1);
                    int _firstIndex = tag.GetChildElementIndex(_first);
                    int _secondIndex = tag.GetChildElementIndex(_second);

					// Children are ordered as the Ruby enumerates them. With RP at index 0 and 2,
					// 0 == 2 - 2 and the check passes. With RP at 0 and 3, it fails.
					if(_firstIndex != (_secondIndex - 2))
                    {
                        ValidationResultObject _newRes = ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.RUBY_STRUCTURAL_INVALID_ORDER_FAILED, tag);
                        resList.Add(_newRes);
                        _valRes = ValidationResult.FAILED;
					}
				}
			}

            // ToList takes a snapshot of the matching entries before they are changed. Every entry
            // with this sID gets the index, including entries added by the base checks; entries
            // from other validators are left alone.
            foreach (ValidationResultObject _obj in resList.Cast<ValidationResultObject>().Where(obj => obj.ValidatorId == sID).ToList())
                _obj.MatterhornIndex = "09-007";

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "RubyStructural", "Validate", "Finish");
			return _valRes;
        }

        public override ValidatorType Type
        {
            // Marks the validator as shared.
            get { return ValidatorType.SHARED; }
        }
        #endregion
    }

}
