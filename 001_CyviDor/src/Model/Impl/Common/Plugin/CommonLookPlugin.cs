/*
 * Exposes functions of a native plug-in module through P/Invoke and caches the plug-in extension
 * handle it returns. The selection-type constants are int values of the kind SetSelectionType
 * accepts.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

using LoggerLibrary;

using CyviDor;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.IntegrityValidator;


namespace CyviDor.Model.Impl.Common.Plugin
{
	public class CommonLookPlugin
	{
		public const int        E_FAILURE             = -1;
		public const int        E_OK                  = 0;
		public const int        SELECTION_TYPE_COMMONLOOK = 1;
		public const int        SELECTION_TYPE_TEXT = 2;

        
		[DllImport("CommonLookGA.api")]
		public static extern void ClearDocumentSelection();
		
		[DllImport("CommonLookGA.api")]
		public static extern void HighlightSelection(IntPtr selectionRec, ushort navigateToSelection);
		
		[DllImport("CommonLookGA.api")]
		public static extern void SetSelectionType(int selectionType);
		
		[DllImport("CommonLookGA.api")]
		private static extern IntPtr GetCommonLookPluginExtension();
		
		[DllImport("CommonLookGA.api")]
		public static extern void RegisterSelectionTool(IntPtr doc) ;
		
		[DllImport("CommonLookGA.api")]
		public static extern void SetHighlightColor(float red, float green, float blue);
		
		
		/// <summary>
		/// Asks the native module for the handle on first use and returns the cached value
		/// afterwards. If the native call returns a value equal to InternalModelUtil.NULL, the next
		/// call asks again.
		/// </summary>
		public static IntPtr GetPluginExtension()
		{
		    ActionLogger.GetInstance.Log("CyviDor", "CommonLookPlugin", "GetPluginExtension", "Begin");
			
			if( (IntPtr) pluginExtension == InternalModelUtil.NULL ) {
				pluginExtension = GetCommonLookPluginExtension();
			}

		    ActionLogger.GetInstance.Log("CyviDor", "CommonLookPlugin", "GetPluginExtension", "Finish");
			
			return pluginExtension;
		}
		
		/// <summary>
		/// Static cache shared by every GetPluginExtension call; it starts out equal to
		/// InternalModelUtil.NULL.
		/// </summary>
		private static IntPtr pluginExtension = InternalModelUtil.NULL;
		  
	}
}
