// Stand-in for the CAD host's native core: its strings. An AString's one word points to a block of
// the host's heap that holds the UTF-16 characters and a closing NUL; a null word is the empty
// string.
using System;
using System.Text;

internal partial class Module1
{
	internal static unsafe char* GetAStringChars(AString* s)
	{
		return *(char**)s;
	}

	/// <summary>
	/// FormatAString: s becomes fmt with each %s filled in turn from n, o, p and r (a null argument
	/// fills nothing); the block that s held before is freed.
	/// </summary>
	internal static unsafe void ibd(AString* s, char* fmt, ushort* n, ushort* o, ushort* p, ushort* r)
	{
		ushort*[] args = { n, o, p, r };
		string format = new string(fmt);
		StringBuilder text = new StringBuilder();
		int next = 0;
		int start = 0;
		for (int at = format.IndexOf("%s", StringComparison.Ordinal); at >= 0 && next < args.Length; at = format.IndexOf("%s", start, StringComparison.Ordinal))
		{
			text.Append(format, start, at - start).Append(new string((char*)args[next++]));
			start = at + 2;
		}
		text.Append(format, start, format.Length - start);
		char* chars = (char*)igi((ulong)text.Length + 1uL, 2uL);
		text.ToString().AsSpan().CopyTo(new Span<char>(chars, text.Length));
		if (*(char**)s != null)
		{
			igh(*(char**)s);
		}
		*(char**)s = chars;
	}
}
