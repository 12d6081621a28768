/*
 * Each test drives native values through Module1's converters and wrap functions and back, then
 * checks the result through pointer comparisons, raw reinterpreting casts or the events the host
 * records against a block (HostEvents). Native objects come from HostNew and blocks from igi, and
 * owned proxies are disposed explicitly so their teardown events can be checked in order. The
 * facts do not depend on each other, but all of them share the static hospice and heap state in
 * Module1.
 */
using System;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Architecture;
using Autodesk.Revit.Proxy.DB.ExternalService;
using Xunit;

namespace SiteModule.Tests;

public unsafe class ConverterTests
{
	/// <summary>
	/// This is a DisallowNull parameter named "site". The null-rule tests expect that name as the
	/// ParamName of the exception, whatever the converted argument is called.
	/// </summary>
	private static readonly ManagedProxyToNativeParameter Refuse = new ManagedProxyToNativeParameter(ManagedProxyToNativeOption.DisallowNull, "site");

	[Fact]
	public void DocumentsAndElementIdsGoToNativeAndBack()
	{
		// The value -1 checks that a negative id keeps all 64 bits. The test reads and writes the
		// ElementId through a long cast, so its first eight bytes are treated as the id.
		foreach (long value in new[] { 7L, -1L })
		{
			ADocument* document = Module1.HostNew<ADocument>();
			DocumentProxy documentProxy = null;
			Module1.WrapDocument(document, ref documentProxy);
			ADocument* written = null;
			Module1.ConvertDocumentToNative(ref documentProxy, &written, Refuse);
			Assert.True(written == document);

			ElementId id;
			*(long*)&id = value;
			ElementIdProxy idProxy = new ElementIdProxy(id);
			ElementId native;
			Module1.ConvertElementIdToNative(ref idProxy, &native, Refuse);
			ElementIdProxy back = null;
			Module1.WrapElementId(&native, ref back);
			Assert.Equal(value, *(long*)&native);
			Assert.Equal(id, back.Value);
		}
	}

	[Fact]
	public void XYZsGoToNativeAndBack()
	{
		// The three doubles must come back in X, Y, Z order from the first three doubles of the
		// native XYZ. The large and fractional values catch any narrowing or reordering.
		foreach (XYZProxy point in new[] { new XYZProxy(1.5, -2, 3e9), new XYZProxy(0, 0, -0.25) })
		{
			XYZProxy source = point;
			XYZUtils.XYZ native;
			Module1.ConvertXYZToNative(ref source, &native, Refuse);
			double* xyz = (double*)&native;
			Assert.Equal(new[] { point.X, point.Y, point.Z }, new[] { xyz[0], xyz[1], xyz[2] });
		}
	}

	[Fact]
	public void ProxiesOfNativeObjectsGoToNativeAndBack()
	{
		PropertyTable* table = Module1.HostNew<PropertyTable>();
		PropertyTableEntryProxy entry = null;
		Module1.WrapPropertyTableEntry(table, ref entry, new _api_proxytype_tag_refclass());
		PropertyTable* tableBack = null;
		Module1.ConvertPropertyTableToNative(ref entry, &tableBack, Refuse);
		Assert.True(tableBack == table);

		LinkLoadResult* result = Module1.HostNew<LinkLoadResult>();
		LinkLoadResultProxy resultProxy = null;
		Module1.WrapLinkLoadResult(result, ref resultProxy);
		LinkLoadResult* resultBack = null;
		Module1.ConvertLinkLoadResultRefToNative(ref resultProxy, &resultBack, Refuse);
		Assert.True(resultBack == result);

		CurveLoop* loop = Module1.HostNew<CurveLoop>();
		CurveLoop* loopSlot = loop;
		CurveLoopProxy loopProxy = null;
		// The owner tag hands the curve loop to the proxy. Converting the proxy back must give the
		// same native pointer, not a copy.
		Module1.ConvertOwnedCurveLoopToManaged((CurveLoopPtr*)&loopSlot, ref loopProxy, new _api_proxytype_tag_owner());
		CurveLoop* loopBack = null;
		Module1.ConvertCurveLoopToNative(ref loopProxy, &loopBack, Refuse, new _api_proxytype_tag_refclass());
		Assert.True(loopBack == loop);

		SiteSurface* surface = Module1.HostNew<SiteSurface>();
		TopographySurfaceProxy surfaceProxy = null;
		Module1.WrapSiteSurface(surface, ref surfaceProxy);
		Assert.True(surfaceProxy.IsValidObject);
		BuildingPadProxy pad = null;
		// A null native pointer must leave the ref proxy null rather than wrapping nothing.
		Module1.WrapBuildingPad(null, ref pad);
		Assert.Null(pad);
	}

	[Fact]
	public void StringsGuidsAndServiceIdsGoToNativeAndBack()
	{
		AString native = default;
		// The second text holds a bare % and a literal %s. It must round-trip unchanged, so the
		// string writer must not treat its input as a format the way FormatAString does.
		foreach (string text in new[] { "Grundstück ∆ 地形", "50% of %s" })
		{
			string source = text;
			Module1.WriteNativeString(ref source, &native, Refuse);
			string back = null;
			Module1.ReadNativeStringCopy(&native, ref back);
			Assert.Equal(text, back);
		}
		// Guid.Empty is all zero bytes, and it must still be written as a value and not treated as
		// absent.
		foreach (Guid guid in new[] { Guid.NewGuid(), Guid.Empty })
		{
			Guid source = guid;
			GUIDvalue nativeGuid;
			Module1.WriteGuid(ref source, &nativeGuid, Refuse);
			ExternalServiceIdProxy serviceId = new ExternalServiceIdProxy(guid);
			ExternalServiceId nativeId;
			Module1.WriteExternalServiceId(ref serviceId, &nativeId, Refuse);
			Assert.Equal(guid, *(Guid*)&nativeGuid);
			Assert.Equal(guid, *(Guid*)&nativeId);
		}
	}

	[Fact]
	public void ValuesAndEnumsGoToNativeAndBack()
	{
		foreach (int value in new[] { 3, 77 })
		{
			// With 3 the double is 0.75 and the flag false; with 77 it is 19.25 and true. Both
			// branches of each round trip are therefore covered.
			int managed = value, nativeInt = 0, intBack = 0;
			Module1.WriteInt(ref managed, &nativeInt, null);
			Module1.ReadInt(&nativeInt, ref intBack);
			double number = value / 4.0, nativeDouble = 0, doubleBack = 0;
			Module1.WriteDouble(ref number, &nativeDouble, null);
			Module1.ReadDouble(&nativeDouble, ref doubleBack);
			bool flag = value > 5, nativeBool = false, boolBack = false;
			Module1.WriteBool(ref flag, &nativeBool, null);
			Module1.ReadBool(&nativeBool, ref boolBack);
			Assert.Equal((value, number, flag), (intBack, doubleBack, boolBack));

			// Both mirrored enums declare no members, so any int is cast in. The conversion must
			// carry it by value in both directions.
			PropertyTableEntryCurveTypeProxy curve = (PropertyTableEntryCurveTypeProxy)value;
			PropertyTableEntryCurveType.Enum nativeCurve;
			PropertyTableEntryCurveTypeProxy curveBack = default;
			Module1.WriteCurveTypeEnum(ref curve, &nativeCurve, null);
			Module1.ConvertCurveTypeEnumToManaged(&nativeCurve, ref curveBack, new _api_proxytype_tag_enum());
			ImportPlacementProxy placement = (ImportPlacementProxy)value;
			ImportPlacement.Enum nativePlacement;
			ImportPlacementProxy placementBack = default;
			Module1.ConvertImportPlacementToNative(ref placement, &nativePlacement, null, new _api_proxytype_tag_enum());
			Module1.ReadImportPlacement(&nativePlacement, ref placementBack);
			Assert.Equal((curve, placement), (curveBack, placementBack));
		}
	}

	[Fact]
	public void NullRulesLeaveWriteNullOrThrowWithTheArgumentName()
	{
		DocumentProxy document = null;
		// An 8-byte heap slot is preset to a distinct non-null value, so the test can tell whether
		// a conversion wrote to it.
		ADocument** written = (ADocument**)Module1.igi(1, 8);
		*written = (ADocument*)1;
		// With no parameter at all, a null proxy leaves the slot untouched.
		Module1.ConvertDocumentToNative(ref document, written, null);
		Assert.True(*written == (ADocument*)1);
		// AllowNull turns a null proxy into a null native pointer.
		Module1.ConvertDocumentToNative(ref document, written, new ManagedProxyToNativeParameter(ManagedProxyToNativeOption.AllowNull, "document"));
		Assert.True(*written == null);
		// DisallowNull throws ArgumentNullExceptionProxy, and the asserts read it as an
		// ArgumentNullException.
		ArgumentNullException refused = Assert.Throws<Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy>(() => Module1.ConvertDocumentToNative(ref document, written, Refuse));
		Assert.Equal("site", refused.ParamName);

		string text = null;
		// The word is preset to 5. A null string under AllowNull must leave the zero word, which
		// is the empty AString.
		AString native;
		*(long*)&native = 5;
		Module1.WriteNativeString(ref text, &native, new ManagedProxyToNativeParameter(ManagedProxyToNativeOption.AllowNull, "text"));
		Assert.Equal(0, *(long*)&native);
		OutlineProxy outline = null;
		Assert.Equal("site", Assert.Throws<Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy>(() => Module1.ConvertOutlineRefToNative(ref outline, (Outline**)written, Refuse)).ParamName);
	}

	[Fact]
	public void OwningWrapsEmptyTheirSlotAndTheirProxyFreesOnce()
	{
		LinkLoadResult* result = Module1.HostNew<LinkLoadResult>();
		LinkLoadResult* resultSlot = result;
		LinkLoadResultProxy resultProxy = null;
		// All three owning wraps take the object out of its slot. The assert that follows requires
		// every slot to be null afterwards.
		Module1.WrapLinkLoadResultPtr((LinkLoadResultPtr*)&resultSlot, ref resultProxy);
		TopographyLinkLoadOption* option = Module1.HostNew<TopographyLinkLoadOption>();
		TopographyLinkLoadOption* optionSlot = option;
		TopographyLinkLoadOptionProxy optionProxy = null;
		Module1.WrapTopographyLinkLoadOptionPtr((OwnedTopoLinkOptionRef*)&optionSlot, ref optionProxy);
		PropertyTable* table = Module1.HostNew<PropertyTable>();
		PropertyTable* tableSlot = table;
		PropertyTableEntryProxy tableProxy = null;
		Module1.ConvertOwnedPropertyTableEntryToManaged((PropertyTableEntrySlot*)&tableSlot, ref tableProxy, new _api_proxytype_tag_owner());
		Assert.True(resultSlot == null && optionSlot == null && tableSlot == null);

		resultProxy.Dispose();
		optionProxy.Dispose();
		tableProxy.Dispose();
		// The second Dispose finds the pointer already cleared by the first, so it must add no
		// events. Each object then shows exactly its two teardown events.
		resultProxy.Dispose();
		Assert.Equal(new[] { "DestroyLinkLoadResult", "FreeLinkLoadResult" }, Module1.HostEvents(result));
		Assert.Equal(new[] { "DestroyTopographyLinkLoadOption", "delete 40" }, Module1.HostEvents(option));
		Assert.Equal(new[] { "DestroyPropertyTable", "FreePropertyTable" }, Module1.HostEvents(table));

		// Releasing slots that the wraps emptied, or converting one, must do nothing: no events
		// and no proxy.
		Module1.ReleaseLinkLoadResult((LinkLoadResultPtr*)&resultSlot);
		Module1.ReleaseTopographyLinkLoadOption((OwnedTopoLinkOptionRef*)&optionSlot);
		TopographyLinkLoadOptionProxy none = null;
		Module1.ConvertOwnedTopoLinkLoadOptionToManaged((OwnedTopoLinkOptionRef*)&optionSlot, ref none, new _api_proxytype_tag_owner());
		Assert.Null(none);
		Assert.Equal(2, Module1.HostEvents(result).Length);
	}

	[Fact]
	public void SlotsReleaseTheirObjectAndCurvesMoveWithOneOwner()
	{
		SiteSubRegion* region = Module1.HostNew<SiteSubRegion>();
		SiteSubRegion* regionSlot = region;
		Module1.ReleaseSiteSubRegion((OwnedSiteSubRegionRef*)&regionSlot);
		ToposurfaceData* data = Module1.HostNew<ToposurfaceData>();
		ToposurfaceData** dataSlot = (ToposurfaceData**)Module1.igi(1, 8);
		*dataSlot = data;
		// With flag 1 the handle tears down the data it points to, recorded as ibt then iaj, and
		// then deletes its own 8-byte slot.
		Module1.DestroyToposurfaceHandle((ToposurfaceDataPtr*)dataSlot, 1u);
		Assert.Equal(new[] { "DestroySiteSubRegion", "delete 24" }, Module1.HostEvents(region));
		Assert.Equal(new[] { "ibt", "iaj" }, Module1.HostEvents(data));
		Assert.Equal(new[] { "delete 8" }, Module1.HostEvents(dataSlot));

		// The curve address is only compared by the test.
		GCurve* curve = (GCurve*)9;
		CurveHandle source, target = default;
		*(GCurve**)&source = curve;
		// A null target leaves the source holding the curve.
		CurveHandle.MoveAssignCurve(null, &source);
		Assert.True(*(GCurve**)&source == curve);
		// A move empties the source, and TakeGCurve returns the curve and empties the target. The
		// curve therefore has one owner at each step.
		CurveHandle.MoveAssignCurve(&target, &source);
		Assert.True(*(GCurve**)&source == null && Module1.TakeGCurve(&target) == curve);
		Assert.True(*(GCurve**)&target == null);
	}

	[Fact]
	public void EachDeleteFlagTakesItsOwnPath()
	{
		TopographyLinkLoadOption* kept = Module1.HostNew<TopographyLinkLoadOption>();
		TopographyLinkLoadOption* freed = Module1.HostNew<TopographyLinkLoadOption>();
		TopographyLinkLoadOption* deleted = Module1.HostNew<TopographyLinkLoadOption>();
		// Flag 0 only destroys, flag 1 also frees through hzx, and flag 5 also deletes; the
		// asserts below list each path's events.
		Module1.DeleteTopographyLinkLoadOption(kept, 0u);
		Module1.DeleteTopographyLinkLoadOption(freed, 1u);
		Module1.DeleteTopographyLinkLoadOption(deleted, 5u);
		Assert.Equal(new[] { "DestroyTopographyLinkLoadOption" }, Module1.HostEvents(kept));
		Assert.Equal(new[] { "DestroyTopographyLinkLoadOption", "hzx" }, Module1.HostEvents(freed));
		Assert.Equal(new[] { "DestroyTopographyLinkLoadOption", "delete 40" }, Module1.HostEvents(deleted));
	}

	[Fact]
	public void FormatAStringFillsItsFormatAndTeardownsFreeWhatValuesHold()
	{
		AString formatted = default;
		fixed (char* format = "%s-%s: %s", a = "site", b = "2", c = "ok")
		{
			// There are three %s and the fourth argument is null, so "%s-%s: %s" fills to "site-2:
			// ok".
			Module1.FormatAString(&formatted, format, a, b, c, null);
		}
		string text = null;
		Module1.ConvertAStringToManaged(&formatted, ref text, new _api_proxytype_tag_astring());
		Assert.Equal("site-2: ok", text);

		void* typeBlock = Module1.igi(1, 4);
		void* definitionBlock = Module1.igi(1, 4);
		void* bufferBlock = Module1.igi(4, 8);
		ForgeTypeId typeId;
		FailureDefinitionId definitionId;
		std.BufferStorage buffer;
		*(void**)&typeId = typeBlock;
		*(void**)&definitionId = definitionBlock;
		*(void**)&buffer = bufferBlock;
		// Each teardown must record its own free event on the block its value points to, and
		// nothing on any other block.
		ForgeTypeId.DestroyTypeId(&typeId);
		FailureDefinitionId.DestroyDefinitionId(&definitionId);
		std.BufferStorage.DestroyBuffer(&buffer);
		Assert.Equal(new[] { "hys" }, Module1.HostEvents(typeBlock));
		Assert.Equal(new[] { "hyu" }, Module1.HostEvents(definitionBlock));
		Assert.Equal(new[] { "gvb" }, Module1.HostEvents(bufferBlock));
	}
}
