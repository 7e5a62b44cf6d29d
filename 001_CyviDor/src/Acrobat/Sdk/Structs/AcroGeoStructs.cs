/*
 * Defines the small value records that carry matrices, rectangles, points, quads, I/O requests and
 * events across the native boundary. Each uses sequential layout with natural alignment, and the
 * int-based records hold raw values that no code here converts.
 */
using CyviDor.Acrobat.Sdk.Callbacks;
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct ASDoubleMatrix
    {
        public    double        a;
        public    double        b;
        public    double        c;
        public    double        d;
        public    double        h;
        public    double        v;
    }

    public struct ASDoubleRect
    {
        public    double        left;
        public    double        top;
        public    double        right;
        public    double        bottom;
    }

    public struct ASFixedMatrix
    {
        public int        a;
        public int        b;
        public int        c;
        public int        d;
        public int        h;
        public int        v;
    }

    public struct ASFixedPoint
    {
        public    int        h;
        public    int        v;
    }
    /// <summary>
    /// Layout order is tl, tr, bl, br, so both top corners come before both bottom ones rather than
    /// following the perimeter.
    /// </summary>
    public struct ASFixedQuad
    {
        public    ASFixedPoint    tl;
        public    ASFixedPoint    tr;
        public    ASFixedPoint    bl;
        public    ASFixedPoint    br;
    } 

    public struct ASCoordPair
    {
        public int x;                 /* X coordinate */
        public int y;                 /* Y coordinate */
    }

    /// <summary>
    /// IODoneProc marshals to a function pointer and must stay referenced while native code may
    /// still call it.
    /// </summary>
    public struct ASIORequestRec
    {
        public  IntPtr mdFile;
        public  IntPtr ptr;
        public  Int32 offset;
        public  Int32 count;
        public  Int32 totalBytesCompleted;
        public  Int32 pError;
        public  IntPtr clientData;
        public  ASIODoneProc IODoneProc;
        public  IntPtr IODoneProcData;
    }

    /// <summary>
    /// With natural alignment, what sits at offset 0 and is followed by two padding bytes. message
    /// is at 4, when at 8, _where at 12 and modifiers at 20, and the record pads to 24 bytes.
    /// </summary>
    public struct ASEvent
    {
        public UInt16 what;         /* event number 				*/
        public UInt32 message;      /* event message 				*/
        public UInt32 when;         /* pilot tick count ( current ) */
        public ASPoint _where;      /* current event location 		*/
        public UInt16 modifiers;    /* command,shift,alpha key 
										   states, etc.				*/
    };
    public struct ASPoint
    {
        public Int32 h;
        public Int32 v;
    };
}
