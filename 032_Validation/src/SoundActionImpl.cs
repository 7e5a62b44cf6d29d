/*
 * Reads a sound action's settings from its Cos dictionary into fields, lets callers read and
 * overwrite them through the ISoundAction members, and validates them. The constructor runs the
 * private readers only when the action object is a dictionary. Each reader looks up one key and
 * keeps the field's default unless the entry has the expected Cos type. IsValidAction then checks
 * those fields: the base checks must pass, a sound object must have been found, and the volume
 * must lie within -1 to 1. The public setters change the same fields, so validation sees values
 * set after construction.
 */
using System;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation
{
    internal class SoundActionImpl : ActionImpl, ISoundAction
    {
        /// <summary>
        /// Type codes compared with the result of CosObjGetType to decide whether, and how, a
        /// dictionary entry is read.
        /// </summary>
        const int        CosTypeInteger = 1;
        const int        CosTypeReal = 2;
        const int        CosTypeBoolean = 3;
        const int        CosTypeDictionary = 6;

        bool             _Synchronous;
        bool             _Repeat;
        bool             _Mix;
        /// <summary>
        /// Defaults to 1, so a missing or non-numeric Volume entry still passes the -1 to 1 range
        /// check in IsValidAction.
        /// </summary>
        decimal          _Volume = decimal.One;
        /// <summary>
        /// Filled only through SetSound; none of the readers take it from the action dictionary.
        /// </summary>
        string           _Sound = String.Empty; 
        /// <summary>
        /// Starts as a Cos null object and stays null when the action is not a dictionary, which
        /// makes IsValidAction return false.
        /// </summary>
        OPAQUE_64_BITS   _SoundCos = CosLayer.CosNewNull();

        public SoundActionImpl(IModelElement owner, OPAQUE_64_BITS action,
            UInt16 trigger, ActionUtilities actionUtilities)
            : base(owner, action, trigger, actionUtilities)
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SoundActionImpl", "Begin");
            // A non-dictionary action skips every read and keeps all field defaults; the action
            // type below is set either way.
            if (CosLayer.CosObjGetType(_Action) == CosTypeDictionary)
            {
                SetVolume();
                SetRepeat();
                SetSoundCos();
                SetSynchronous();
                SetMix();
            }
            _ActionType = ASLayer.ASAtomFromString("Sound");
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SoundActionImpl", "Finish");
            return;
        }

        void SetVolume()
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetVolume", "Begin");
            OPAQUE_64_BITS volCos = CosLayer.CosDictGet(_Action, ASLayer.ASAtomFromString("Volume"));
            int volType = CosLayer.CosObjGetType(volCos);
            // Reals and integers both pass the check; each is read with the accessor for its type.
            if ((volType == CosTypeReal) || (volType == CosTypeInteger))
            {
                // Example: an integer entry of 1 gives a volume of 1, while a real entry is turned
                // from its fixed-point value into a float and then into a decimal.
                if (volType == CosTypeInteger)
                    _Volume = CosLayer.CosIntegerValue(volCos);
                else
                    _Volume = (Decimal)ASLayer.ASFixedToFloat(CosLayer.CosFixedValue(volCos));
            }
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetVolume", "Finish");
        }

        void SetRepeat()
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetRepeat", "Begin");
            OPAQUE_64_BITS repeatCos = CosLayer.CosDictGet(_Action, ASLayer.ASAtomFromString("Repeat"));
            if (CosLayer.CosObjGetType(repeatCos) == CosTypeBoolean)
            {
                // Only a Cos boolean whose value equals 1 gives true; a missing key or an entry of
                // another type leaves the field false.
                _Repeat = 1 == CosLayer.CosBooleanValue(repeatCos);
            }
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetRepeat", "Finish");
        }

        void SetSynchronous()
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetSynchronous", "Begin");
            OPAQUE_64_BITS syncCos = CosLayer.CosDictGet(_Action, ASLayer.ASAtomFromString("Synchronous"));
            if (CosLayer.CosObjGetType(syncCos) == CosTypeBoolean)
            {
                // Same rule as Repeat: anything other than a boolean equal to 1 leaves the field
                // false.
                _Synchronous = 1 == CosLayer.CosBooleanValue(syncCos);
            }
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetSynchronous", "Finish");
        }

        void SetMix()
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetMix", "Begin");
            OPAQUE_64_BITS mixCos = CosLayer.CosDictGet(_Action, ASLayer.ASAtomFromString("Mix"));
            if (CosLayer.CosObjGetType(mixCos) == CosTypeBoolean)
            {
                // Same rule as Repeat and Synchronous.
                _Mix = 1 == CosLayer.CosBooleanValue(mixCos);
            }
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetMix", "Finish");
        }

        void SetSoundCos()
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetSoundCos", "Begin");
            // Stored without a type check; IsValidAction later tests only whether the result is a
            // Cos null.
            _SoundCos = CosLayer.CosDictGet(_Action, ASLayer.ASAtomFromString("Sound"));
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetSoundCos", "Finish");
        }
        #region ISoundAction Members

        public string GetSound()
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "GetSound", "Begin");
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "GetSound", "Finish");
            return _Sound;
        }

        public decimal GetVolume()
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "GetVolume", "Begin");
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "GetVolume", "Finish");
            return _Volume;
        }

        public bool IsSynchronous()
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "IsSynchronous", "Begin");
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "IsSynchronous", "Finish");
            return _Synchronous;
        }

        public bool IsRepeat()
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "IsRepeat", "Begin");
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "IsRepeat", "Finish");
            return _Repeat;
        }

        public bool IsMix()
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "IsMix", "Begin");
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "IsMix", "Finish");
            return _Mix;
        }


        public void SetSound(string value)
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetSound", "Begin");
            _Sound = value;
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetSound", "Finish");
        }

        /// <summary>
        /// Replaces any volume read by the constructor, with no range check, so an out-of-range
        /// value is rejected only when IsValidAction runs.
        /// </summary>
        public void SetVolume(decimal value)
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetVolume", "Begin");
            _Volume = value;
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetVolume", "Finish");
        }

        public void SetSynchronous(bool value)
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetSynchronous", "Begin");
            _Synchronous = value;
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetSynchronous", "Finish");
        }

        public void SetRepeat(bool value)
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetRepeat", "Begin");
            _Repeat = value;
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetRepeat", "Finish");
        }

        public void SetMix(bool value)
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetMix", "Begin");
            _Mix = value;
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "SetMix", "Finish");
        }

        #endregion

        /// <summary>
        /// Runs the checks in order (base action checks, sound object present, volume in range) and
        /// returns false at the first failure. Example: a Volume entry of integer 2 gives _Volume
        /// 2, so the range test fails.
        /// </summary>
        public override bool IsValidAction()
        {
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "IsValidAction", "Begin");
            if (!base.IsValidAction())
            {
                ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "IsValidAction", "Finish");
                return false;
            }

            // Comparing with a fresh Cos null tests whether the Sound lookup produced a null
            // object.
            if (1 == CosLayer.CosObjEqual(_SoundCos, CosLayer.CosNewNull())) { ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "IsValidAction", "Finish"); return false; }
            if (((_Volume < -1) || (_Volume > 1))) { ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "IsValidAction", "Finish"); return false; }
            ActionLogger.GetInstance.Log("Validation", "SoundActionImpl", "IsValidAction", "Finish");
            return true;
        }
    }
}
