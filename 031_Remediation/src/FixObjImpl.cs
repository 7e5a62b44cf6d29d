/*
 * Base for fix objects. It stores the validation result, the document and the remediation services
 * that a fix works on, plus a list of input controls shown to the user and a table of user-entered
 * values keyed by control label. Subclasses fill the control list, read the table back inside Fix,
 * and override the members that throw NotImplementedException here.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using Validation;

namespace Remediation
{
    public abstract class FixObjImpl : IFixObject
    {
        protected List<FixObjectGUIElement> _fixObjectGuiElements = new List<FixObjectGUIElement>();
        protected Hashtable _fixParameters = new Hashtable();

        public ValidationResultObject ValidationResu { get; set; }
        public object Document { get; set; }
        public IRemediationServices RemediationServices { get; set; }
        // The name the fix objects log under.
        protected string ClassName => GetType().Name;

        virtual public bool Fix()
        {
            throw new NotImplementedException();
        }

        public virtual string GetPassedDescription()
        {
            throw new NotImplementedException();
        }

        public virtual string GetDescription()
        {
            throw new NotImplementedException();
        }

        public virtual ActionAfterFix GetActionAfterFix()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns null rather than an empty list when a subclass has no nested fixes.
        /// </summary>
        public virtual List<IFixObject> GetNestedFixObjects()
        {
            return null;
        }

        public List<FixObjectGUIElement> GetFixObjectGuiElements()
        {
            return _fixObjectGuiElements;
        }
        /// <summary>
        /// Null or empty labels are silently ignored. A repeated label overwrites the earlier
        /// value, and a null value is stored as given.
        /// </summary>
        public void SetFixParameters(string label, object value)
        {
            if (!string.IsNullOrEmpty(label))
            {
                _fixParameters[label] = value;
            }
        }

        public Hashtable GetFixParameters()
        {
            return _fixParameters;
        }
        public virtual bool HasDefaultValue()
        {
            throw new NotImplementedException();
        }
    }
}
