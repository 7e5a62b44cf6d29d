/*
 * Decodes a Base64 CMap into UTF-8 text and extracts its writing mode. The constructor keeps the
 * raw string in the inherited _cmapString, decodes it and calls Parse. Parse stores the text
 * between /WMode and the next def in the inherited _hash. GetStreamWMode reads that entry back as
 * an integer, or gives -1.
 */
using System;
using System.Text;

using LoggerLibrary;

namespace Validation
{
	internal class EncodingCMap:CMap,IEncodingCMap
	{
		private const string BeginCMap="begincmap";
		private const string Def="def";
		private const string WMode="/WMode";

		private string _cmapDecoded;

		protected void Parse()
		{
			int pos = _cmapDecoded.IndexOf(EncodingCMap.WMode);
			// The test is pos > 0, so a /WMode at the very first character is not read.
			if (pos > 0)
			{
				int beginPos = pos+EncodingCMap.WMode.Length;
				int defPos = _cmapDecoded.IndexOf(EncodingCMap.Def, beginPos);

				// For "/WMode 1 def" the slice between the key and def is " 1 ", trimmed to "1".
				// With no def after the key, defPos is -1, the difference is negative and nothing
				// is stored.
				if ( (defPos - beginPos) > 0)
				{
					string value = _cmapDecoded.Substring(beginPos, defPos - beginPos);
					value = value.Trim();
					_hash[EncodingCMap.WMode] = value;
				}
			}
			ActionLogger.GetInstance.Log("Validation","EncodingCMap", "Parse","Finish");
		}
		public EncodingCMap(string cmapString)
		{
			ActionLogger.GetInstance.Log("Validation","EncodingCMap", "EncodingCMap","Begin");
		
			_cmapString = cmapString;
			// Invalid Base64 throws FormatException here, so construction fails.
			byte[] cmapRaw = System.Convert.FromBase64String(_cmapString); //string of bytes
			
			_cmapDecoded = System.Text.Encoding.UTF8.GetString(cmapRaw,0,cmapRaw.Length);
			
			Parse();
			ActionLogger.GetInstance.Log("Validation","EncodingCMap", "EncodingCMap","Finish");
		}

		public int GetStreamWMode()
		{
			ActionLogger.GetInstance.Log("Validation","EncodingCMap", "GetStreamWMode","Begin");
			int value;
			if (_hash.ContainsKey(WMode) && int.TryParse( _hash[WMode].ToString(), out value))
			{
				ActionLogger.GetInstance.Log("Validation","EncodingCMap", "GetStreamWMode","Finish");
				return value;
			}
			ActionLogger.GetInstance.Log("Validation","EncodingCMap", "GetStreamWMode","Finish");
			return -1;
		}
	}
}
