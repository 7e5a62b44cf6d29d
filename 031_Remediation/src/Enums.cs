namespace Remediation
{
    /// <summary>What the caller does once a fix has been applied.</summary>
    public enum ActionAfterFix
    {
        REMOVE_FIX_OBJECTS_FOR_THIS_RULE,
        REEVALUATE_ALL_NODES,
        DISPLAY_MESSAGE,
        ACTION_PROMPT_CONFIRM
    }

    /// <summary>Whether a copied fix keeps the values the user gave the original.</summary>
    public enum UserFixOptions
    {
        None,
        USE_USER_PROVIDED_VALUES
    }

    /// <summary>The input control a fix parameter is shown with.</summary>
    public enum GUIElementType
    {
        GUI_ELEMENT_TEXT_FIELD,
        GUI_ELEMENT_TEXT_AREA,
        GUI_ELEMENT_DROP_DOWN,
        GUI_ELEMENT_CHECKBOX,
        GUI_ELEMENT_NON_NEGATIVE_INTEGER,
        GUI_ELEMENT_SPINNER,
        GUI_ELEMENT_TABLE_EDITOR,
        GUI_ELEMENT_ROLEMAP_EDITOR,
        GUI_ELEMENT_LINK_DESTINATION,
        GUI_ELEMENT_BOOKMARK_DESTINATION
    }

    /// <summary>The list of choices a drop-down fix parameter offers.</summary>
    public enum DropDownType
    {
        TAG_TYPE,
        LANGUAGE,
        COUNTRY,
        SCOPE,
        LISTNUMBERING,
        ROLE,
        CHECKED,
        YESNO
    }
}
