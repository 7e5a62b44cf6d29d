namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;

  /// <summary>
  /// Alert parameters. The three button records and the check box are embedded inline, so their
  /// sizes add to the size of this struct.
  /// </summary>
  public struct AVAlertParamsRec
  {
    /// <summary>
    /// Size of this structure. Set to sizeof(AVAlertParamsRec). (Can be used for versioning.)
    /// </summary>
    public uint size;

    /// <summary>
    /// Document that is the parent
    /// </summary>
    public IntPtr parentDoc;

    /// <summary>
    /// Window title of the dialog box: It must be UTF-8
    /// </summary>
    public IntPtr windowTitle;

    /// <summary>
    /// Type of dialog box to show: This can be one of any eAVAlertNote enumerated values.
    /// </summary>
    public int iconType;

    /// <summary>
    /// Message to appear in the dialog box: Must be UTF-8
    /// </summary>
    public IntPtr message;

    /// <summary>
    /// Should a beep be registered when displaying this dialog box?
    /// </summary>
    public ushort beep;

    /// <summary>
    /// Label, display/hide, and returned selection value for the first button
    /// </summary>
    public AVAlertButtonInfo button1;

    /// <summary>
    /// Label, display/hide, and returned selection value for the second button/
    /// </summary>
    public AVAlertButtonInfo button2;

    /// <summary>
    /// Label, display/hide, and returned selection value for the third button
    /// </summary>
    public AVAlertButtonInfo button3;

    /// <summary>
    /// Label, display/hide, and return state for the check box
    /// </summary>
    public AVAlertCheckBoxInfo checkbox;

    /// <summary>
    /// Button set the alert displays. One of type eAVBUtton. See ChooseAlert, AskAlert, or YesNoAlert
    /// </summary>
    public short alertType;

    /// <summary>
    /// Extended part of structure
    /// Specify the parent window that will own this dialog.
    /// If NULL, the Acrobat frame window will be the window owner.
    /// </summary>
    public IntPtr parentWindow;
  }
}
