/*
 * Bundles a platform window pointer and seven callbacks after a 32-bit size, each callback
 * immediately followed by its own IntPtr data slot. setFocus, setFocusSHIFTTAB and setFocusCTRLTAB
 * share the AVSetFocusProc delegate type, so one handler method can fill all three slots.
 */
using System;
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
	public struct ExternalDocServerCreationDataRec
	{
		public UInt32 size;
		public IntPtr platformWindow;
		public AVExecuteProc acrobatProc;
		public IntPtr acrobatProcData;
		public CrossDocLinkProc crossDocLinkProc;
		public IntPtr crossDocLinkProcData;
		public AVSetMessageProc setMessage;
		public IntPtr setMessageProcData;
		public CrossDocLinkWithDestProc crossDocLinkWithDestProc;
		public IntPtr crossDocLinkWithDestData;
		public AVSetFocusProc setFocus;
		public IntPtr setFocusProcData;
		public AVSetFocusProc setFocusSHIFTTAB;
		public IntPtr setFocusSHIFTTABProcData;
		public AVSetFocusProc setFocusCTRLTAB;
		public IntPtr setFocusCTRLTABProcData;
	}
}
