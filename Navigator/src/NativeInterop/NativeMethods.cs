/*
 * Declares Win32 GDI and user32 entry points, with the structs they marshal, for drawing a layered
 * popup: a source DC gets a bitmap selected into it, and UpdateLayeredWindow blends it onto the
 * window using a BlendFunction. Word helpers split packed 32-bit values into 16-bit halves, and
 * the signed ones are for coordinates that can be negative.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeInterop;

internal class NativeMethods
{
	internal struct NativeSize
	{
		public int Width;

		public int Height;
	}

	internal struct NativePoint
	{
		public int X;

		public int Y;
	}

	/// <summary>
	/// Pack = 1 keeps the four bytes contiguous, in the field order the native blend structure
	/// expects.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct BlendFunction
	{
		public byte BlendOp;

		public byte BlendFlags;

		public byte SourceConstantAlpha;

		public byte AlphaFormat;
	}

	internal const byte AcSrcAlpha = 1;

	internal const byte AcSrcOver = 0;

	internal const int InvalidHandle = -1;

	internal const int ValueZero = 0;

	internal const int ValueFour = 4;

	internal const int ValueTwo = 2;

	internal const int ValueOneTwoThree = 123;

	internal const int ValueOneThreeTwo = 132;

	internal const int WsExLayered = 524288;

	internal const int ValueOneTwoEight = 128;

	internal const int ValueEight = 8;

	internal const uint WsPopup = 2147483648u;

	internal static int HighWord(int c)
	{
		return (c >> 16) & 0xFFFF;
	}

	/// <summary>
	/// Sign-extends the high 16 bits: for 0xFFFE0010 the word is 65534, which is above 32767, so
	/// 65534 - 65536 gives -2.
	/// </summary>
	internal static int GetSignedHighWord(IntPtr c)
	{
		uint num = (uint)((c.ToInt64() >> 16) & 0xFFFF);
		if (num <= 32767)
		{
			return (int)num;
		}
		return (int)(num - 65536);
	}

	internal static int LowWord(int c)
	{
		return c & 0xFFFF;
	}

	internal static int GetSignedLowWord(IntPtr c)
	{
		// The mask keeps only the low 16 bits of the 64-bit value; results above 32767 are then
		// mapped to negatives as in GetSignedHighWord.
		uint num = (uint)((ulong)c.ToInt64() & 0xFFFFL);
		if (num <= 32767)
		{
			return (int)num;
		}
		return (int)(num - 65536);
	}

	[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
	internal static extern IntPtr CreateCompatibleDC(IntPtr hdc);

	[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
	internal static extern bool DeleteDC(IntPtr hdc);

	[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
	internal static extern IntPtr DeleteObject(IntPtr hObject);

	[DllImport("user32.dll", CharSet = CharSet.Auto)]
	internal static extern IntPtr GetDC(IntPtr hWnd);

	[DllImport("user32.dll", CharSet = CharSet.Auto)]
	internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

	[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
	internal static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObject);

	[DllImport("user32.dll", CharSet = CharSet.Auto)]
	internal static extern int ShowWindow(IntPtr hWnd, short nCmdShow);

	[DllImport("user32.dll", CharSet = CharSet.Auto)]
	internal static extern bool UpdateLayeredWindow(IntPtr hWnd, IntPtr hdcDst, ref NativePoint pptDst, ref NativeSize psize, IntPtr hdcSrc, ref NativePoint pptSrc, int crKey, ref BlendFunction pblend, int dwFlags);
}
