/*
 * Models an annotation element whose properties are all kept as string attributes on one model
 * element. Text values are stored as given, and boolean flags are stored as "1" or "0". Init
 * creates each base key with an empty value, so every flag reads false until it is set. The
 * subtype picks a helper object: "Widget" and "Link" get nested classes that add, read and write
 * their own extra keys on the same element, and any other subtype gets none. GetExtendedAttributes
 * creates that helper lazily, and SetSubtype replaces it whenever the subtype really changes,
 * discarding the old helper first.
 */
using CyviDor.Model.Impl.Common;
using logger = LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// Extends the optional content group member base, so the base's attributes and Init run before
    /// this class adds its own keys.
    /// </summary>
    public class Annotation : OptionalContentGroupMember, IAnnotation
    {
        /// <summary>
        /// The element type name comes from ElementType.Annotation through ModelUtil and is handed
        /// to the base constructor, so it matches what GetElementType returns.
        /// </summary>
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Annotation);
        public static readonly string SubtypeAttributeName = "Subtype";
        public static readonly string TitleAttributeName = "Title";
        public static readonly string HiddenAttributeName = "Hidden";
        /// <summary>
        /// The short key "N" backs the normal appearance flag, not a text value.
        /// </summary>
        public static readonly string NormalAppearanceAttributeName = "N";
        public static readonly string ContentsAttributeName = "Contents";
        /// <summary>
        /// This is a separate "1"/"0" flag. It is not derived from whether Contents is empty, so
        /// the two can disagree unless callers keep them in step.
        /// </summary>
        public static readonly string HasContentsAttributeName = "hasContents";
        /// <summary>
        /// Subtype values are matched exactly and case-sensitively in CreateExtendedAttributes, so
        /// "widget" in lower case gets no helper.
        /// </summary>
        private const string Widget = "Widget";
        private const string Link = "Link";

        /// <summary>
        /// Stays null until the first GetExtendedAttributes call or a subtype change. It also stays
        /// null whenever the subtype is neither Widget nor Link.
        /// </summary>
        private ModelElementExtendedAttributes extendedAttributes = null;

        /// <summary>
        /// Only the element type name and the model are passed on here; the attribute setup lives
        /// in Init.
        /// </summary>
        public Annotation(IInternalModel model) : base(ModelElementTypeName, model)
        {
			// Each method is bracketed by Begin and Finish entries through
			// ActionLogger.GetInstance; this constructor does nothing between them.
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "Annotation", "Begin");
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "Annotation", "Finish");
		}

        public override ElementType GetElementType()
        {
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetElementType", "Begin");
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetElementType", "Finish");
			return ElementType.Annotation;
        }

        protected override void Init(IInternalModel model)
        {
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "Init", "Begin");
			// The base runs first, so its own attributes exist before this method writes the
			// inherited optional content group key and this class's keys.
			base.Init(model);
            // Sets every key to an empty string so each getter below finds its key present. Flag
            // reads then give false, because an empty string is not "1".
            SetAttribute(OptionalContentGroupMemberAttributeName, string.Empty);
            SetAttribute(SubtypeAttributeName, string.Empty);
            SetAttribute(TitleAttributeName, string.Empty);
            SetAttribute(HiddenAttributeName, string.Empty);
            SetAttribute(NormalAppearanceAttributeName, string.Empty);
            SetAttribute(ContentsAttributeName, string.Empty);
            SetAttribute(HasContentsAttributeName, string.Empty);
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "Init", "Finish");
		}

        public string GetSubtype()
        {
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetSubtype", "Begin");
			// Returns the raw stored value, which is the empty string after Init until SetSubtype
			// is called.
			string resultGetsubtype = this.Attributes[SubtypeAttributeName].Value;
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetSubtype", "Finish");
			return resultGetsubtype;
		}

        public void SetSubtype(string newSubtype)
        {
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetSubtype", "Begin");
			// Only a real change rebuilds the helper. Setting "Link" twice keeps the first Link
			// helper, while going from "Widget" to "Link" discards the widget helper and builds a
			// link one.
			if (Attributes[SubtypeAttributeName].Value != newSubtype)
            {
                // The new value is stored before the helper is built, because
                // CreateExtendedAttributes reads it back through GetSubtype.
                Attributes[SubtypeAttributeName].Value = newSubtype;
                if (extendedAttributes != null)
                {
                    // The old helper is discarded before the field is overwritten, so it gets its
                    // chance to act on the element while it is still reachable.
                    extendedAttributes.Discard();
                }
                // Becomes null when the new subtype is neither Widget nor Link, which leaves no
                // helper at all.
                extendedAttributes = CreateExtendedAttributes();
            }
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetSubtype", "Finish");
		}

        public string GetTitle()
        {
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetTitle", "Begin");
			string resultGetTitle = Attributes[TitleAttributeName].Value;
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetTitle", "Finish");
			return resultGetTitle;
		}

        public void SetTitle(string newTitle)
        {
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetTitle", "Begin");
			// No check is made; whatever string is passed becomes the stored title.
			Attributes[TitleAttributeName].Value = newTitle;
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetTitle", "Finish");
		}

        public bool IsHidden()
        {
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "IsHidden", "Begin");
			// Only the exact string "1" counts as hidden. "0", the empty initial value or "true"
			// all read as false.
			bool resultIsHidden = Attributes[HiddenAttributeName].Value == "1";
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "IsHidden", "Finish");
			return resultIsHidden;
		}

        public void SetHidden(bool hidden)
        {
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetHidden", "Begin");
			// Writes "1" or "0", the pair that IsHidden reads back.
			Attributes[HiddenAttributeName].Value = hidden ? "1" : "0";
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetHidden", "Finish");
		}

        public string GetContents()
        {
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetContents", "Begin");
			// Returns the stored text without looking at the hasContents flag.
			string resultGetContents = Attributes[ContentsAttributeName].Value;
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetContents", "Finish");
			return resultGetContents;
		}

        public void SetContents(string newContent)
        {
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetContents", "Begin");
			Attributes[ContentsAttributeName].Value = newContent;
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetContents", "Finish");
		}

        public bool HasNormalAppearance()
        {
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "HasNormalAppearance", "Begin");
			// Reads the "N" key with the same rule: only "1" is true.
			bool resultHasNormalAppearance = Attributes[NormalAppearanceAttributeName].Value == "1";
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "HasNormalAppearance", "Finish");
			return resultHasNormalAppearance;
		}

        public void SetHasNormalAppearance(bool normalAppearance)
        {
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetHasNormalAppearance", "Begin");
			Attributes[NormalAppearanceAttributeName].Value = normalAppearance ? "1" : "0";
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetHasNormalAppearance", "Finish");
		}

        public IModelElementExtendedAttributes GetExtendedAttributes()
        {
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetExtendedAttributes", "Begin");
			// Creates the helper lazily. For an unsupported subtype the result stays null, so
			// every call tries again and returns null.
			if (extendedAttributes == null)
            {
                extendedAttributes = CreateExtendedAttributes();
            }
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "GetExtendedAttributes", "Finish");
			return extendedAttributes;
        }

        private ModelElementExtendedAttributes CreateExtendedAttributes()
        {
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "CreateExtendedAttributes", "Begin");
			// A switch on a string matches case-sensitively, and a null subtype falls through to
			// the default branch.
			switch (GetSubtype())
            {
                case Widget:
					// Each branch logs Finish before returning, because no statement can follow a
					// return in its branch.
					logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "CreateExtendedAttributes", "Finish");
					// The helper receives this annotation and reads and writes its keys on this
					// same element.
					return new WidgetAnnotationExtendedAttributes(this);
                case Link:
					logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "CreateExtendedAttributes", "Finish");
					return new LinkAnnotationExtendedAttributes(this);
                default:
					logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "CreateExtendedAttributes", "Finish");
					// Null means the subtype has no extended attributes, so callers of
					// GetExtendedAttributes must check for it.
					return null;
            }
        }

        public bool HasContents()
        {
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "HasContents", "Begin");
			// Reads the separate hasContents flag; only "1" is true, whatever Contents holds.
			bool resultHasContents = Attributes[HasContentsAttributeName].Value == "1";
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "HasContents", "Finish");
			return resultHasContents;
		}

        public void SetHasContents(bool hasContents)
        {
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetHasContents", "Begin");
			// Writes "1" or "0" and does not touch the Contents value itself.
			Attributes[HasContentsAttributeName].Value = hasContents ? "1" : "0";
			logger.ActionLogger.GetInstance.Log("CyviDor", "Annotation", "SetHasContents", "Finish");
		}

        // Widget extended attributes
        private class WidgetAnnotationExtendedAttributes : ModelElementExtendedAttributes, IWidgetAnnotationExtendedAttributes
        {

            /// <summary>
            /// These keys live on the annotation element next to its base keys, not on the helper
            /// object.
            /// </summary>
            public static readonly string TooltipAttributeName = "TU";
            public static readonly string FieldFlagsAttributeName = "Ff";
            public static readonly string WidgetAnnotationParentAttributeName = "Parent";
            public static readonly string FieldTypeAttributeName = "FT";
            /// <summary>
            /// The has-keys record presence as "1"/"0" flags, kept separately from the values they
            /// describe.
            /// </summary>
            public static readonly string HasTooltipAttributeName = "hasTU";
            public static readonly string FieldNameAttributeName = "T";
            public static readonly string HasFieldNameAttributeName = "hasT";
            public static readonly string HasFieldFlagsAttributeName = "hasFf";

            /// <summary>
            /// Binds the helper to its annotation through the base constructor, which exposes it as
            /// modelElement.
            /// </summary>
            public WidgetAnnotationExtendedAttributes(Annotation annotation) : base(annotation)
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "WidgetAnnotationExtendedAttributes", "Begin");
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "WidgetAnnotationExtendedAttributes", "Finish");
			}

            /// <summary>
            /// Adds each missing widget key with an empty value. Keys that already exist keep their
            /// values, so an element that already carries them is not wiped.
            /// </summary>
            protected override void AddExtendedAttributes()
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "AddExtendedAttributes", "Begin");
				if (!modelElement.HasAttribute(TooltipAttributeName))
                {
                    modelElement.SetAttribute(TooltipAttributeName, string.Empty);
                }
                if (!modelElement.HasAttribute(WidgetAnnotationParentAttributeName))
                {
                    modelElement.SetAttribute(WidgetAnnotationParentAttributeName, string.Empty);
                }
                if (!modelElement.HasAttribute(FieldTypeAttributeName))
                {
                    modelElement.SetAttribute(FieldTypeAttributeName, string.Empty);
                }
                if (!modelElement.HasAttribute(FieldNameAttributeName))
                {
                    modelElement.SetAttribute(FieldNameAttributeName, string.Empty);
                }
                if (!modelElement.HasAttribute(HasFieldNameAttributeName))
                {
                    modelElement.SetAttribute(HasFieldNameAttributeName, string.Empty);
                }
                if (!modelElement.HasAttribute(HasTooltipAttributeName))
                {
                    modelElement.SetAttribute(HasTooltipAttributeName, string.Empty);
                }
                if (!modelElement.HasAttribute(HasFieldFlagsAttributeName))
                {
                    modelElement.SetAttribute(HasFieldFlagsAttributeName, string.Empty);
                }
                if (!modelElement.HasAttribute(FieldFlagsAttributeName))
                {
                    modelElement.SetAttribute(FieldFlagsAttributeName, string.Empty);
                }
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "AddExtendedAttributes", "Finish");
			}

            /// <summary>
            /// Base-class hook that deletes widget keys from the shared annotation element.
            /// </summary>
            protected override void RemoveExtendedAttributes()
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "RemoveExtendedAttributes", "Begin");
				modelElement.RemoveAttribute(TooltipAttributeName);
                modelElement.RemoveAttribute(WidgetAnnotationParentAttributeName);
                modelElement.RemoveAttribute(FieldTypeAttributeName);
                modelElement.RemoveAttribute(FieldNameAttributeName);
                modelElement.RemoveAttribute(HasFieldNameAttributeName);
                modelElement.RemoveAttribute(HasTooltipAttributeName);
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "RemoveExtendedAttributes", "Finish");
			}

            public string GetTooltip()
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetTooltip", "Begin");
				// Reads from the annotation element rather than from state held by this helper.
				string resultGetTooltip = modelElement.Attributes[TooltipAttributeName].Value;
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetTooltip", "Finish");
				return resultGetTooltip;
			}

            public string GetWidgetAnnotationParentIdentifier()
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetWidgetAnnotationParentIdentifier", "Begin");
				// Returns the stored parent identifier as a plain string; no lookup of the parent
				// is made.
				string resultGetWidgetAnnotationParentIdentifier = modelElement.Attributes[WidgetAnnotationParentAttributeName].Value;
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetWidgetAnnotationParentIdentifier", "Finish");
				return resultGetWidgetAnnotationParentIdentifier;
			}

            public string GetFieldType()
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetFieldType", "Begin");
				// Returns the raw field type string, which is empty until SetFieldType is called.
				string resultGetFieldType = modelElement.Attributes[FieldTypeAttributeName].Value;
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetFieldType", "Finish");
				return resultGetFieldType;
			}

            public void SetTooltip(string tooltip)
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetTooltip", "Begin");
				modelElement.Attributes[TooltipAttributeName].Value = tooltip;
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetTooltip", "Finish");
			}

            public void SetWidgetAnnotationParentIdentifier(string widgetAnnotationParent)
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetWidgetAnnotationParentIdentifier", "Begin");
				modelElement.Attributes[WidgetAnnotationParentAttributeName].Value = widgetAnnotationParent;
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetWidgetAnnotationParentIdentifier", "Finish");
			}

            public void SetFieldType(string fieldType)
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetFieldType", "Begin");
				modelElement.Attributes[FieldTypeAttributeName].Value = fieldType;
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetFieldType", "Finish");
			}

            public bool HasTooltip()
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "HasTooltip", "Begin");
				// Only the exact value "1" means a tooltip is present, whatever the tooltip text
				// holds.
				bool resultHasTooltip = modelElement.Attributes[HasTooltipAttributeName].Value == "1";
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "HasTooltip", "Finish");
				return resultHasTooltip;
			}

            public void SetHasTooltip(bool hasTooltip)
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetHasTooltip", "Begin");
				// Writes "1" or "0" to hasTU; the tooltip text under TU is left as it is.
				modelElement.Attributes[HasTooltipAttributeName].Value = hasTooltip ? "1" : "0";
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetHasTooltip", "Finish");
			}

            public string GetFieldName()
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetFieldName", "Begin");
				// Returns the stored field name under key "T", which is empty after
				// AddExtendedAttributes.
				string resultGetFieldName = modelElement.Attributes[FieldNameAttributeName].Value;
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetFieldName", "Finish");
				return resultGetFieldName;
			}

            public void SetFieldName(string fieldName)
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetFieldName", "Begin");
				modelElement.Attributes[FieldNameAttributeName].Value = fieldName;
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetFieldName", "Finish");
			}

            public bool HasFieldName()
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "HasFieldName", "Begin");
				// Reads the hasT flag, which is true only for "1".
				bool resultHasFieldName = modelElement.Attributes[HasFieldNameAttributeName].Value == "1";
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "HasFieldName", "Finish");
				return resultHasFieldName;
			}

            public void SetHasFieldName(bool hasFieldName)
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetHasFieldName", "Begin");
				modelElement.Attributes[HasFieldNameAttributeName].Value = hasFieldName ? "1" : "0";
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetHasFieldName", "Finish");
			}

            public void SetFieldFlags(int fieldFlags)
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetFieldFlags", "Begin");
				// Stores the number as decimal text. For example, 4096 becomes "4096" and reads
				// back as 4096 through GetFieldFlags.
				modelElement.Attributes[FieldFlagsAttributeName].Value = fieldFlags.ToString();
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "SetFieldFlags", "Finish");
			}

            public int GetFieldFlags()
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetFieldFlags", "Begin");
				// XmlConvert.ToInt32 throws FormatException on the empty initial value, so
				// SetFieldFlags must run before this. It throws OverflowException for values
				// outside the Int32 range.
				int resultGetFieldFlags = System.Xml.XmlConvert.ToInt32(modelElement.Attributes[FieldFlagsAttributeName].Value);
				logger.ActionLogger.GetInstance.Log("CyviDor", "WidgetAnnotationExtendedAttributes", "GetFieldFlags", "Finish");
				return resultGetFieldFlags;
			}
        }

        /// <summary>
        /// Link helper, with the same pattern as the widget helper: a map flag, a target and a
        /// target type stored as keys on the annotation element.
        /// </summary>
        private class LinkAnnotationExtendedAttributes : ModelElementExtendedAttributes, ILinkAnnotationExtendedAttributes
        {
            /// <summary>
            /// The target type is stored as an enum name, and the map flag as "1"/"0".
            /// </summary>
            public static readonly string IsMapAttributeName = "IsMap";
            public static readonly string TargetAttributeName = "Target";
            public static readonly string TargetTypeAttributeName = "TargetType";

            /// <summary>
            /// Binds the helper to its annotation through the base constructor.
            /// </summary>
            public LinkAnnotationExtendedAttributes(Annotation annotation) : base(annotation)
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "LinkAnnotationExtendedAttributes", "Begin");
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "LinkAnnotationExtendedAttributes", "Finish");
			}

            /// <summary>
            /// Adds the map flag, target and target type when they are absent, leaving existing
            /// values in place.
            /// </summary>
            protected override void AddExtendedAttributes()
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "AddExtendedAttributes", "Begin");
				if (!modelElement.HasAttribute(IsMapAttributeName))
                {
                    modelElement.SetAttribute(IsMapAttributeName, string.Empty);
                }
                if (!modelElement.HasAttribute(TargetAttributeName))
                {
                    modelElement.SetAttribute(TargetAttributeName, string.Empty);
                }
                if (!modelElement.HasAttribute(TargetTypeAttributeName))
                {
                    modelElement.SetAttribute(TargetTypeAttributeName, string.Empty);
                }
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "AddExtendedAttributes", "Finish");
			}

            /// <summary>
            /// Base-class hook that deletes link keys from the shared annotation element.
            /// </summary>
            protected override void RemoveExtendedAttributes()
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "RemoveExtendedAttributes", "Begin");
				modelElement.RemoveAttribute(IsMapAttributeName);
                modelElement.RemoveAttribute(TargetAttributeName);
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "RemoveExtendedAttributes", "Finish");
            }

            public bool IsMap()
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "IsMap", "Begin");
				// Only "1" means the link is a map; the empty initial value reads false.
				bool resultIsMap = modelElement.Attributes[IsMapAttributeName].Value == "1";
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "IsMap", "Finish");
				return resultIsMap;
			}

            public object GetTarget()
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "GetTarget", "Begin");
				// Returns the stored string typed as object, never the object originally passed to
				// SetTarget.
				object resultGetTarget = modelElement.Attributes[TargetAttributeName].Value;
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "GetTarget", "Finish");
				return resultGetTarget;
			}

            public void SetMap(bool map)
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "SetMap", "Begin");
				modelElement.Attributes[IsMapAttributeName].Value = map ? "1" : "0";
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "SetMap", "Finish");
			}

            public void SetTarget(object target)
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "SetTarget", "Begin");
				// Stores the target's ToString text, so a null target throws
				// NullReferenceException. An int 5, for example, is stored as "5" and comes back
				// from GetTarget as the string "5".
				modelElement.Attributes[TargetAttributeName].Value = target.ToString();
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "SetTarget", "Finish");
			}

            public void SetTargetType(TargetType targetType)
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "SetTargetType", "Begin");
				// Stores the member name, or the number when the value matches no named member,
				// which Enum.Parse accepts on the way back.
				modelElement.Attributes[TargetTypeAttributeName].Value = targetType.ToString();
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "SetTargetType", "Finish");
			}

            public TargetType GetTargetType()
            {
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "GetTargetType", "Begin");
				// Enum.Parse is case-sensitive here and throws ArgumentException on the empty
				// initial value, so SetTargetType must run before this. A value written by
				// SetTargetType parses back to the same member.
				TargetType resultGetTargetType = (TargetType)System.Enum.Parse(typeof(TargetType), modelElement.Attributes[TargetTypeAttributeName].Value);
				logger.ActionLogger.GetInstance.Log("CyviDor", "LinkAnnotationExtendedAttributes", "GetTargetType", "Finish");
				return resultGetTargetType;
			}
        }
    }
}
