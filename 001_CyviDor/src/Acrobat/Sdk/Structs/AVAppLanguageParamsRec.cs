namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// szAVAppLanguage is a fixed 27-character inline buffer, which is 26 bytes plus a terminator.
  /// Longer names are cut.
  /// </summary>
  public struct AVAppLanguageParamsRec 
  {
    ///<summary>Size of this structure. (Set to sizeof( AVAppLanguageParamsRec ) for version identification and determination.)</summary>
    public uint size;

    /// <summary>
    /// kLangFormat determines whether <c>szAVAppLanguage</c> or <c>langID</c> are being used in the operation.
    /// </summary>
    public short kLangFormat;	  

    ///<summary>Maximum length of this name is 26 bytes + 1 null character</summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 27)]
    public string szAVAppLanguage;       

    /// <summary>
    /// kLangSelector determinesw which language and/or subcomponent is being queried when getting a language.
    /// </summary>
    public short kLangSelector;	  

    /// <summary>
    /// under win and mac this is the MAKELANGID macros resulting ID
    /// </summary>
    public Int32 langID;		 
  }
}
