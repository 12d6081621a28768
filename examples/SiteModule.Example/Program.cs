// The host's part, and no more: it loads the module, makes native site objects through the
// stand-in host, hands them to the module's wraps and converters, and prints what came back.
using System;
using System.Collections.Generic;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Architecture;

internal static unsafe class Program
{
	private static void Main(string[] args)
	{
		// With no arguments the three default words are used; each word later yields one point and
		// one string.
		string[] words = args.Length > 0 ? args : new[] { "north", "pad", "slope" };

		// HostNew hands back a zeroed 24-byte block that the host's heap records.
		SiteSubRegion* region = Module1.HostNew<SiteSubRegion>();
		// The wrap receives slot by address, so region still holds the block's address after the
		// wrap changes slot.
		SiteSubRegion* slot = region;
		SiteSubRegionProxy owned = null;
		Module1.WrapSiteSubRegionPtr((OwnedSiteSubRegionRef*)&slot, ref owned);
		Console.WriteLine("owned sub-region valid: " + owned.IsValidObject + ", slot emptied: " + (slot == null));
		owned.Dispose();
		// HostEvents lists, in order, the teardowns and frees the heap recorded for that block, or
		// nothing if none reached it.
		Console.WriteLine("after Dispose: valid " + owned.IsValidObject + ", host saw " + string.Join(", ", Module1.HostEvents(region)));

		PropertyTable* table = Module1.HostNew<PropertyTable>();
		PropertyTableEntryProxy entry = null;
		Module1.WrapPropertyTable(table, ref entry);
		// The host destroys the table while the proxy still refers to it, so the next line shows
		// how the weak wrap sees that.
		Module1.DestroyPropertyTable(table);
		Console.WriteLine("weak property table valid once the host destroyed it: " + entry.IsValidObject);
		entry.Dispose();

		// The proxy made from this block is disposed by the using declaration when Main returns.
		ToposurfaceData* data = Module1.HostNew<ToposurfaceData>();
		using ToposurfaceDataProxy surface = (ToposurfaceDataProxy)Module1.ToposurfaceDataProxy_ToposurfaceData_Creator(data, false);
		Console.WriteLine("toposurface data from its creator valid: " + surface.IsValidObject);

		IList<XYZProxy> points = new List<XYZProxy>();
		for (int i = 0; i < words.Length; i++)
		{
			// Point i is (i, word length, i * 0.5); the defaults give (0, 5, 0), (1, 3, 0.5) and
			// (2, 5, 1).
			points.Add(new XYZProxy(i, words[i].Length, i * 0.5));
		}
		XYZListPtr nativePoints = default;
		Module1.ConvertXYZListToNative(ref points, Module1.ClearXYZListPtr(&nativePoints), null);
		IList<XYZProxy> pointsBack = null;
		Module1.WrapXYZList(&nativePoints, ref pointsBack);
		foreach (XYZProxy point in pointsBack)
		{
			Console.WriteLine("point back from native: (" + point.X + ", " + point.Y + ", " + point.Z + ")");
		}

		StringArrayPtr nativeWords;
		Module1.HostFillStringList(&nativeWords, words);
		IList<string> wordsBack = null;
		Module1.WrapStringList(&nativeWords, ref wordsBack);
		Console.WriteLine("strings back from native: " + string.Join(" | ", wordsBack));

		Func<IntPtr, SiteInsertServiceDataProxy> bridge = Module1.HostSiteInsertServerBridges()[0];
		SiteInsertServiceData* insert = Module1.HostNew<SiteInsertServiceData>();
		using SiteInsertServiceDataProxy inserted = bridge((IntPtr)insert);
		Console.WriteLine("bridges registered at load: " + Module1.HostSiteInsertServerBridges().Length + ", site-insert data through the bridge valid: " + inserted.IsValidObject);
	}
}
