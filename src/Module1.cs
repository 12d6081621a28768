/*
 * Carries values between managed proxies and native host objects for site, topography,
 * property-line and link-load types. Wrap, Read and Create functions build proxies around native
 * pointers. They pass owned as true only when the pointer was taken out of an owning slot, whose
 * word is then set to null. Convert and Write functions copy values into native memory or store
 * the pointer that a proxy wraps, and most of them apply the null rule of IsNullConverted or an
 * inline copy of it. Lists pass through SetNativeList, SetNativeSlotList, GetNativeListCount and
 * CopyNativeList, which treat a native list as one word that points to a block of elements.
 * GCHandle slots tie native code to managed objects, the Discard functions hand native teardown to
 * the hospice while its critical section is held, and StartModule runs the bridge creator as the
 * module loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Architecture;
using Autodesk.Revit.Proxy.DB.ExternalService;
using Autodesk.Revit.Proxy.Exceptions;

internal partial class Module1
{
    /// <summary>
    /// Returns object, so each caller has to cast the result. The only caller shown,
    /// CreatePropertyLineProxy, passes owned as false, so the proxy it gets back does not own the
    /// native Property.
    /// </summary>
    internal static unsafe object PropertyLineProxy_Property_Creator(Property* pNativeObj, bool owned)
    {
        return new PropertyLineProxy(pNativeObj, owned);
    }

    /// <summary>
    /// The section pointer is stored in the block's first word before the section is entered. That
    /// lets LeaveCriticalSectionBlock work out which section to leave from the block alone. The
    /// block is returned so the call can be chained.
    /// </summary>
    internal static unsafe DiscardedObjectsHospice.CriticalBlock* EnterCriticalSectionBlock(DiscardedObjectsHospice.CriticalBlock* block, _RTL_CRITICAL_SECTION* criticalSection)
    {
        *(_RTL_CRITICAL_SECTION**)block = criticalSection;
        EnterCriticalSection(criticalSection);
        return block;
    }

    /// <summary>
    /// Needs a block that EnterCriticalSectionBlock has filled. It leaves whichever section the
    /// block's first word points to.
    /// </summary>
    internal static unsafe void LeaveCriticalSectionBlock(DiscardedObjectsHospice.CriticalBlock* block)
    {
        LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)block);
    }

    internal static unsafe long GetInt64Value(Int64Wrapper* wrapper)
    {
        // The wrapper's first 8 bytes are read as the long.
        return *(long*)wrapper;
    }

    internal static unsafe void ReadNativeString(AString* nativeObj, ref string managedObj)
    {
        // new string(char*) copies characters up to the first null char. The result therefore does
        // not depend on the native buffer once this returns.
        managedObj = new string(GetAStringChars(nativeObj));
    }

    /// <summary>
    /// A null native pointer gives a null proxy. Otherwise the proxy is built with owned set to
    /// false, so it refers to data that it does not free.
    /// </summary>
    internal static unsafe void WrapSiteInsertServiceData(SiteInsertServiceData* nativeObj, ref SiteInsertServiceDataProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
        }
        else
        {
            managedObj = new SiteInsertServiceDataProxy(nativeObj, false);
        }
    }

    /// <summary>
    /// This is the inline null rule. For a null proxy, a null convParam leaves *nativeObj as it
    /// was, AllowNull writes null, and any other option throws ArgumentNullExceptionProxy with
    /// convParam.ArgName. A non-null proxy stores the pointer returned by its getNativeObjectAs
    /// method.
    /// </summary>
    internal static unsafe void ConvertSiteInsertServiceDataToNative(SiteInsertServiceDataProxy managedObj, SiteInsertServiceData** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
            {
                *nativeObj = null;
                return;
            }
            // This throw reports a fixed converter name and a fixed source location, while
            // IsNullConverted reports its caller's name and location.
            string functionName = "APISiteInsertServiceDataProxyTypeConverter::ManagedToNative";
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Site\\SiteDBAPI\\inc\\APISiteInsertServiceDataProxyTypeConverter.h", 75, functionName), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = managedObj.getNativeObjectAsSiteInsertServiceData();
    }

    /// <summary>
    /// Calls create and does nothing else. InitSiteInsertServerBridgeCreator makes the same call,
    /// and that is the function StartModule runs.
    /// </summary>
    internal static void CreateSiteInsertServerBridge()
    {
        ISiteInsertServerBridgeCreator.create();
    }

    /// <summary>
    /// Runs create and returns the pointer it was given unchanged. StartModule passes it the
    /// address of the static field.
    /// </summary>
    internal static unsafe d.ISiteInsertServerBridgeCreatorConstructor* InitSiteInsertServerBridgeCreator(d.ISiteInsertServerBridgeCreatorConstructor* constructor)
    {
        ISiteInsertServerBridgeCreator.create();
        return constructor;
    }

    /// <summary>
    /// Uses the same null handling as ConvertSiteInsertServiceDataToNative, and stores the pointer
    /// returned by getNativeObjectAsLinkLoadResult.
    /// </summary>
    internal static unsafe void ConvertLinkLoadResultToNative(LinkLoadResultProxy managedObj, LinkLoadResult** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
            {
                *nativeObj = null;
                return;
            }
            string functionName = "APILinkLoadResultProxyTypeConverter::ManagedToNative";
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\RevitDBAPI\\inc\\APILinkLoadResultProxyTypeConverter.h", 82, functionName), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = managedObj.getNativeObjectAsLinkLoadResult();
    }

    /// <summary>
    /// Uses the same null handling, for link load options.
    /// </summary>
    internal static unsafe void ConvertTopographyLinkLoadOptionToNative(TopographyLinkLoadOptionProxy managedObj, TopographyLinkLoadOption** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
            {
                *nativeObj = null;
                return;
            }
            string functionName = "APITopographyLinkLoadOptionProxyTypeConverter::ManagedToNative";
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\RevitDBCoreAPI\\inc\\APITopographyLinkLoadOptionProxyTypeConverter.h", 75, functionName), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = managedObj.getNativeObjectAsTopographyLinkLoadOption();
    }

    /// <summary>
    /// The slot's word is set to null before the proxy is built with owned set to true. A later
    /// ReleaseSiteSubRegion on that slot then finds null and leaves alone the region the proxy now
    /// owns.
    /// </summary>
    internal static unsafe void WrapSiteSubRegionPtr(OwnedSiteSubRegionRef* nativeObj, ref SiteSubRegionProxy managedObj)
    {
        SiteSubRegion* region = *(SiteSubRegion**)nativeObj;
        if (region == null)
        {
            managedObj = null;
        }
        else
        {
            *(SiteSubRegion**)nativeObj = null;
            managedObj = new SiteSubRegionProxy(region, true);
        }
    }

    /// <summary>
    /// Uses the same null handling, for outlines.
    /// </summary>
    internal static unsafe void ConvertOutlineToNative(OutlineProxy managedObj, Outline** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
            {
                *nativeObj = null;
                return;
            }
            string functionName = "APIOutlineProxyTypeConverter::ManagedToNative";
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Foundation\\UtilityAPI\\inc\\APIOutlineProxyTypeConverter.h", 69, functionName), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = managedObj.getNativeObjectAsOutline();
    }

    /// <summary>
    /// Sets the slot's one word to null and returns the slot, so an empty slot can be set up and
    /// passed on in one expression. SetNativeList writes the same null for an empty list.
    /// </summary>
    internal static unsafe XYZListPtr* ClearXYZListPtr(XYZListPtr* ptr)
    {
        *(void**)ptr = null;
        return ptr;
    }

    /// <summary>
    /// Does the same for the facet list slot.
    /// </summary>
    internal static unsafe AnyIndexedSlot* ClearPolymeshFacetListPtr(AnyIndexedSlot* ptr)
    {
        *(void**)ptr = null;
        return ptr;
    }

    /// <summary>
    /// A creator that returns object and passes owned through. CreateTopographySurfaceProxy passes
    /// false.
    /// </summary>
    internal static unsafe object TopographySurfaceProxy_SiteSurface_Creator(SiteSurface* pNativeObj, bool owned)
    {
        return new TopographySurfaceProxy(pNativeObj, owned);
    }

    /// <summary>
    /// A creator that passes owned through to the edit scope proxy.
    /// </summary>
    internal static unsafe object TopographyEditScopeProxy_TopographyEditScope_Creator(TopographyEditScope* pNativeObj, bool owned)
    {
        return new TopographyEditScopeProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Sets an empty slot for a string array.
    /// </summary>
    internal static unsafe StringArrayPtr* ClearStringArrayPtr(StringArrayPtr* ptr)
    {
        *(void**)ptr = null;
        return ptr;
    }

    /// <summary>
    /// A creator that passes owned through. CreateTopographyLinkProxy passes false.
    /// </summary>
    internal static unsafe object TopographyLinkProxy_TopographyLink_Creator(TopographyLink* pNativeObj, bool owned)
    {
        return new TopographyLinkProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Uses the same null handling, for toposurface data. ConvertToposurfaceDataListToNative also
    /// calls it once for each element, with the list's convParam.
    /// </summary>
    internal static unsafe void ConvertToposurfaceDataToNative(ToposurfaceDataProxy managedObj, ToposurfaceData** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
            {
                *nativeObj = null;
                return;
            }
            string functionName = "APIToposurfaceDataProxyTypeConverter::ManagedToNative";
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Site\\SiteDBAPI\\inc\\APIToposurfaceDataProxyTypeConverter.h", 79, functionName), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = managedObj.getNativeObjectAsToposurfaceData();
    }

    /// <summary>
    /// Sets an empty slot for a toposurface data list.
    /// </summary>
    internal static unsafe ToposurfaceDataListPtr* ClearToposurfaceDataListPtr(ToposurfaceDataListPtr* ptr)
    {
        *(void**)ptr = null;
        return ptr;
    }

    /// <summary>
    /// A creator that passes owned through. CreateTopographyLinkTypeProxy passes false.
    /// </summary>
    internal static unsafe object TopographyLinkTypeProxy_TopographyLinkType_Creator(TopographyLinkType* pNativeObj, bool owned)
    {
        return new TopographyLinkTypeProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Sets an empty slot for a list of int lists.
    /// </summary>
    internal static unsafe IntListListPtr* ClearIntListListPtr(IntListListPtr* ptr)
    {
        *(void**)ptr = null;
        return ptr;
    }

    /// <summary>
    /// A creator. CreateToposurfaceDataProxy calls it with owned set to true after taking the data
    /// out of its slot.
    /// </summary>
    internal static unsafe object ToposurfaceDataProxy_ToposurfaceData_Creator(ToposurfaceData* pNativeObj, bool owned)
    {
        return new ToposurfaceDataProxy(pNativeObj, owned);
    }

    /// <summary>
    /// The second argument is not read. Only the slot's first word is tested.
    /// </summary>
    internal static unsafe bool IsCurveLoopPtrNull(CurveLoopPtr* ptr, void* unused)
    {
        return *(void**)ptr == null;
    }

    /// <summary>
    /// The native id is copied by value into the proxy. There is no null test, so nativeObj must
    /// point at an id.
    /// </summary>
    internal static unsafe void WrapElementId(ElementId* nativeObj, ref ElementIdProxy managedObj)
    {
        managedObj = new ElementIdProxy(*nativeObj);
    }

    /// <summary>
    /// The ref form, which passes the proxy on to ConvertDocumentValueToNative.
    /// </summary>
    internal static unsafe void ConvertDocumentToNative(ref DocumentProxy managedObj, ADocument** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ConvertDocumentValueToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// The ref form for ElementId. A null proxy is handled by IsNullConverted in the value
    /// converter.
    /// </summary>
    internal static unsafe void ConvertElementIdToNative(ref ElementIdProxy managedObj, ElementId* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ConvertElementIdValueToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// The tag only selects the four-argument overload, and its value is not read there. With
    /// ownerarrref the native list points at loops that the proxies keep.
    /// </summary>
    internal static unsafe void ConvertCurveLoopListToNative(ref IList<CurveLoopProxy> managedObj, CurveLoopListPtr* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ConvertCurveLoopListToNative(ref managedObj, nativeObj, convParam, new _api_proxytype_tag_ownerarrref());
    }

    /// <summary>
    /// CreateBuildingPadProxy maps null to null and builds a proxy that does not own the pad.
    /// </summary>
    internal static unsafe void WrapBuildingPad(BuildingPad* nativeObj, ref BuildingPadProxy managedObj)
    {
        CreateBuildingPadProxy(nativeObj, ref managedObj);
    }

    /// <summary>
    /// The ownerarr tag selects the overload in which each proxy takes its loop out of the list.
    /// </summary>
    internal static unsafe void WrapCurveLoopList(CurveLoopListRef* nativeObj, ref IList<CurveLoopProxy> managedObj)
    {
        WrapCurveLoopList(nativeObj, ref managedObj, new _api_proxytype_tag_ownerarr());
    }

    /// <summary>
    /// Builds a proxy that does not own the cell, or null for a null pointer.
    /// </summary>
    internal static unsafe void WrapAnalyticalPropertiesCell(AnalyticalPropertiesCell* nativeObj, ref ThermalPropertiesProxy managedObj)
    {
        CreateThermalPropertiesProxy(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Builds a proxy that does not own the type, or null for a null pointer.
    /// </summary>
    internal static unsafe void WrapBuildingPadType(BuildingPadType* nativeObj, ref BuildingPadTypeProxy managedObj)
    {
        CreateBuildingPadTypeProxy(nativeObj, ref managedObj);
    }

    /// <summary>
    /// The second argument is not read. Only the slot's first word is tested.
    /// </summary>
    internal static unsafe bool IsPropertyTablePtrNull(PropertyTableEntrySlot* ptr, void* unused)
    {
        return *(void**)ptr == null;
    }

    internal static unsafe void ReadDouble(double* nativeObj, ref double managedObj)
    {
        // A plain copy, with no null test on the pointer.
        managedObj = *nativeObj;
    }

    /// <summary>
    /// Builds a proxy that does not own the Property, through the creator function.
    /// </summary>
    internal static unsafe void WrapProperty(Property* nativeObj, ref PropertyLineProxy managedObj)
    {
        CreatePropertyLineProxy(nativeObj, ref managedObj);
    }

    /// <summary>
    /// The ownerarrref tag selects the overload that stores each proxy's own table pointer.
    /// </summary>
    internal static unsafe void ConvertPropertyTableEntryListToNative(ref IList<PropertyTableEntryProxy> managedObj, PropertyTableEntryListPtr* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ConvertPropertyTableEntryListToNative(ref managedObj, nativeObj, convParam, new _api_proxytype_tag_ownerarrref());
    }

    internal static unsafe void ReadBool(bool* nativeObj, ref bool managedObj)
    {
        // A plain copy.
        managedObj = *nativeObj;
    }

    internal static unsafe void ConvertXYZToNative(ref XYZProxy managedObj, XYZUtils.XYZ* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // The ref form for XYZ. Null handling happens in ConvertXYZValueToNative.
        ConvertXYZValueToNative(managedObj, nativeObj, convParam);
    }

    internal static unsafe void WrapPropertyTableEntryList(PropertyTableEntryListRef* nativeObj, ref IList<PropertyTableEntryProxy> managedObj)
    {
        // The ownerarr tag selects the overload in which each proxy takes ownership of its table.
        WrapPropertyTableEntryList(nativeObj, ref managedObj, new _api_proxytype_tag_ownerarr());
    }

    internal static unsafe void ConvertPropertyTableToNative(ref PropertyTableEntryProxy managedObj, PropertyTable** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // The ref form, which passes the proxy on to ConvertPropertyTableValueToNative.
        ConvertPropertyTableValueToNative(managedObj, nativeObj, convParam);
    }

    internal static unsafe void ReadInt(int* nativeObj, ref int managedObj)
    {
        // A plain copy.
        managedObj = *nativeObj;
    }

    /// <summary>
    /// convParam is not read, because an int has no null case.
    /// </summary>
    internal static unsafe void WriteInt(ref int managedObj, int* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = managedObj;
    }

    internal static unsafe void ReadCurveTypeEnum(PropertyTableEntryCurveType.Enum* nativeObj, ref PropertyTableEntryCurveTypeProxy managedObj)
    {
        // Converts through int, so values match by number and not by name. Native 2 becomes proxy
        // value 2, and a number with no named member passes through unchanged.
        managedObj = (PropertyTableEntryCurveTypeProxy)(int)*nativeObj;
    }

    internal static unsafe void ReadArcDirectionEnum(PropertyTableEntryArcDirection.Enum* nativeObj, ref PropertyTableEntryArcDirectionProxy managedObj)
    {
        // Converts by number, in the same way as ReadCurveTypeEnum.
        managedObj = (PropertyTableEntryArcDirectionProxy)(int)*nativeObj;
    }

    /// <summary>
    /// convParam is not read.
    /// </summary>
    internal static unsafe void WriteDouble(ref double managedObj, double* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = managedObj;
    }

    /// <summary>
    /// Converts by number in the other direction, so both enums must keep the same numbering.
    /// </summary>
    internal static unsafe void WriteCurveTypeEnum(ref PropertyTableEntryCurveTypeProxy managedObj, PropertyTableEntryCurveType.Enum* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = (PropertyTableEntryCurveType.Enum)(int)managedObj;
    }

    /// <summary>
    /// Converts by number, in the same way as WriteCurveTypeEnum.
    /// </summary>
    internal static unsafe void WriteArcDirectionEnum(ref PropertyTableEntryArcDirectionProxy managedObj, PropertyTableEntryArcDirection.Enum* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = (PropertyTableEntryArcDirection.Enum)(int)managedObj;
    }

    /// <summary>
    /// A null table gives a null proxy. Otherwise the proxy refers to the table without owning it,
    /// unlike CreatePropertyTableEntryProxy, which takes it out of a slot.
    /// </summary>
    internal static unsafe void WrapPropertyTable(PropertyTable* nativeObj, ref PropertyTableEntryProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
        }
        else
        {
            managedObj = new PropertyTableEntryProxy(nativeObj, false);
        }
    }

    /// <summary>
    /// Behaves the same as WrapSiteInsertServiceData.
    /// </summary>
    internal static unsafe void WrapOptionalSiteInsertServiceData(SiteInsertServiceData* nativeObj, ref SiteInsertServiceDataProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
        }
        else
        {
            managedObj = new SiteInsertServiceDataProxy(nativeObj, false);
        }
    }

    internal static unsafe void WriteBool(ref bool managedObj, bool* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = managedObj;
    }

    /// <summary>
    /// Null handling and the "%s" formatting happen in WriteNativeStringValue.
    /// </summary>
    internal static unsafe void WriteNativeString(ref string managedObj, AString* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        WriteNativeStringValue(managedObj, nativeObj, convParam);
    }

    internal static unsafe void WriteGuid(ref Guid managedObj, GUIDvalue* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // The Guid is copied without a null test, because Guid is a value type.
        WriteGuidToNative(ref managedObj, nativeObj, convParam);
    }

    internal static unsafe void WriteExternalServiceId(ref ExternalServiceIdProxy managedObj, ExternalServiceId* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // A null proxy follows the IsNullConverted rule over the 16 bytes of the id.
        WriteExternalServiceIdValue(managedObj, nativeObj, convParam);
    }

    internal static unsafe void ConvertSiteInsertServiceDataRefToNative(ref SiteInsertServiceDataProxy managedObj, SiteInsertServiceData** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // The ref form of the inline-rule converter.
        ConvertSiteInsertServiceDataToNative(managedObj, nativeObj, convParam);
    }

    internal static unsafe bool IsLinkLoadResultPtrNull(LinkLoadResultPtr* ptr, void* unused)
    {
        // Only the slot's first word is tested, and the second argument is not read.
        return *(void**)ptr == null;
    }

    internal static unsafe bool IsTopographyLinkLoadOptionPtrNull(OwnedTopoLinkOptionRef* ptr, void* unused)
    {
        // Only the slot's first word is tested.
        return *(void**)ptr == null;
    }

    internal static unsafe void ReadNativeStringCopy(AString* nativeObj, ref string managedObj)
    {
        // Behaves the same as ReadNativeString: a copy up to the first null char.
        managedObj = new string(GetAStringChars(nativeObj));
    }

    internal static unsafe void WrapDocument(ADocument* nativeObj, ref DocumentProxy managedObj)
    {
        // Null gives null. Otherwise the DocumentProxy does not own the document.
        CreateDocumentProxy(nativeObj, ref managedObj);
    }

    internal static unsafe void ReadImportPlacement(ImportPlacement.Enum* nativeObj, ref ImportPlacementProxy managedObj)
    {
        // Converts by number, as with the property table enums.
        managedObj = (ImportPlacementProxy)(int)*nativeObj;
    }

    /// <summary>
    /// Converts by number in the other direction.
    /// </summary>
    internal static unsafe void WriteImportPlacement(ref ImportPlacementProxy managedObj, ImportPlacement.Enum* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = (ImportPlacement.Enum)(int)managedObj;
    }

    internal static unsafe void ConvertLinkLoadResultRefToNative(ref LinkLoadResultProxy managedObj, LinkLoadResult** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // The ref form of the inline-rule converter.
        ConvertLinkLoadResultToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Because nativeObj has the slot type, the owning overload of CreateLinkLoadResultProxy is
    /// chosen. It takes the result out of the slot, and the proxy frees it. The null test here only
    /// skips that call, since the overload also maps null to null.
    /// </summary>
    internal static unsafe void WrapLinkLoadResultPtr(LinkLoadResultPtr* nativeObj, ref LinkLoadResultProxy managedObj)
    {
        if (*(void**)nativeObj == null)
        {
            managedObj = null;
        }
        else
        {
            CreateLinkLoadResultProxy(nativeObj, ref managedObj);
        }
    }

    internal static unsafe void ConvertTopographyLinkLoadOptionRefToNative(ref TopographyLinkLoadOptionProxy managedObj, TopographyLinkLoadOption** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // The ref form of the inline-rule converter.
        ConvertTopographyLinkLoadOptionToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// The owning path: CreateTopographyLinkLoadOptionProxy takes the option out of the slot and
    /// sets its word to null.
    /// </summary>
    internal static unsafe void WrapTopographyLinkLoadOptionPtr(OwnedTopoLinkOptionRef* nativeObj, ref TopographyLinkLoadOptionProxy managedObj)
    {
        if (*(void**)nativeObj == null)
        {
            managedObj = null;
        }
        else
        {
            CreateTopographyLinkLoadOptionProxy(nativeObj, ref managedObj);
        }
    }

    internal static unsafe bool IsSiteSubRegionPtrNull(OwnedSiteSubRegionRef* ptr, void* unused)
    {
        // Only the slot's first word is tested.
        return *(void**)ptr == null;
    }

    internal static unsafe void WrapSiteSurface(SiteSurface* nativeObj, ref TopographySurfaceProxy managedObj)
    {
        // Null gives null. Otherwise a surface proxy is built that does not own the surface.
        CreateTopographySurfaceProxy(nativeObj, ref managedObj);
    }

    /// <summary>
    /// A null slot gives null. Otherwise WrapSiteSubRegionPtr takes the region, and the proxy owns
    /// it.
    /// </summary>
    internal static unsafe void WrapOptionalSiteSubRegionPtr(OwnedSiteSubRegionRef* nativeObj, ref SiteSubRegionProxy managedObj)
    {
        if (*(void**)nativeObj == null)
        {
            managedObj = null;
        }
        else
        {
            WrapSiteSubRegionPtr(nativeObj, ref managedObj);
        }
    }

    internal static unsafe void ConvertXYZListToNative(ref IList<XYZProxy> managedObj, XYZListPtr* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // The arr tag selects the overload that copies each point by value into a new native
        // block.
        ConvertXYZListToNative(ref managedObj, nativeObj, convParam, new _api_proxytype_tag_arr());
    }

    internal static unsafe void ConvertPolymeshFacetListToNative(ref IList<PolymeshFacetProxy> managedObj, AnyIndexedSlot* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // The arr tag selects the overload that packs three ints per facet.
        ConvertPolymeshFacetListToNative(ref managedObj, nativeObj, convParam, new _api_proxytype_tag_arr());
    }

    internal static unsafe void WrapXYZList(XYZListPtr* nativeObj, ref IList<XYZProxy> managedObj)
    {
        // The points are copied out by value, and the native list keeps its own block.
        WrapXYZList(nativeObj, ref managedObj, new _api_proxytype_tag_arr());
    }

    internal static unsafe void ConvertOutlineRefToNative(ref OutlineProxy managedObj, Outline** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // The ref form of the outline converter.
        ConvertOutlineToNative(managedObj, nativeObj, convParam);
    }

    internal static unsafe void WrapElementIdList(ElementIdListPtr* nativeObj, ref IList<ElementIdProxy> managedObj)
    {
        // The ids are copied out by value.
        WrapElementIdList(nativeObj, ref managedObj, new _api_proxytype_tag_arr());
    }

    internal static unsafe void WrapStringList(StringArrayPtr* nativeObj, ref IList<string> managedObj)
    {
        // Each string is copied into a new managed string.
        WrapStringList(nativeObj, ref managedObj, new _api_proxytype_tag_arr());
    }

    internal static unsafe void WrapTopographyLink(TopographyLink* nativeObj, ref TopographyLinkProxy managedObj)
    {
        // Builds a link proxy that does not own the link, or null for a null pointer.
        CreateTopographyLinkProxy(nativeObj, ref managedObj);
    }

    internal static unsafe void WrapElementIdSet(crs_impl.ElementIdSetPtr* nativeObj, ref ISet<ElementIdProxy> managedObj)
    {
        // The set tag selects the overload that walks the set's nodes.
        WrapElementIdSet(nativeObj, ref managedObj, new _api_proxytype_tag_set());
    }

    internal static unsafe bool IsToposurfaceDataPtrNull(ToposurfaceDataPtr* ptr, void* unused)
    {
        // Only the slot's first word is tested.
        return *(void**)ptr == null;
    }

    internal static unsafe void WrapLinkLoadResult(LinkLoadResult* nativeObj, ref LinkLoadResultProxy managedObj)
    {
        // A LinkLoadResult* argument selects the overload that does not take ownership, unlike
        // WrapLinkLoadResultPtr.
        CreateLinkLoadResultProxy(nativeObj, ref managedObj);
    }

    internal static unsafe void WrapTopographyLinkType(TopographyLinkType* nativeObj, ref TopographyLinkTypeProxy managedObj)
    {
        // Builds a proxy that does not own the type, or null for a null pointer.
        CreateTopographyLinkTypeProxy(nativeObj, ref managedObj);
    }

    internal static unsafe void WrapToposurfaceDataList(ToposurfaceDataListRef* nativeObj, ref IList<ToposurfaceDataProxy> managedObj)
    {
        // The ownerarr tag selects the overload in which each proxy takes ownership of its data.
        WrapToposurfaceDataList(nativeObj, ref managedObj, new _api_proxytype_tag_ownerarr());
    }

    internal static unsafe void ConvertToposurfaceDataListToNative(ref IList<ToposurfaceDataProxy> managedObj, ToposurfaceDataListPtr* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // Each element's own pointer is stored in its slot in the native list.
        ConvertToposurfaceDataListToNative(ref managedObj, nativeObj, convParam, new _api_proxytype_tag_ownerarrref());
    }

    internal static unsafe void ConvertIntListListToNative(ref IList<IList<int>> managedObj, IntListListPtr* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // Each inner list gets its own native block.
        ConvertIntListListToNative(ref managedObj, nativeObj, convParam, new _api_proxytype_tag_arr());
    }

    internal static unsafe void WrapPolymeshFacetList(AnyIndexedSlot* nativeObj, ref IList<PolymeshFacetProxy> managedObj)
    {
        // The facets are copied out as index triples.
        WrapPolymeshFacetList(nativeObj, ref managedObj, new _api_proxytype_tag_arr());
    }

    /// <summary>
    /// Returns the pointer and sets the slot's word to null, so ownership moves to the caller. A
    /// second call returns null.
    /// </summary>
    internal static unsafe ToposurfaceData* TakeToposurfaceData(ToposurfaceDataPtr* ptr)
    {
        ToposurfaceData* data = *(ToposurfaceData**)ptr;
        *(ToposurfaceData**)ptr = null;
        return data;
    }

    /// <summary>
    /// Reads the pointer without clearing the slot, so the slot stays the owner.
    /// </summary>
    internal static unsafe ToposurfaceData* GetToposurfaceData(ToposurfaceDataPtr* ptr)
    {
        return *(ToposurfaceData**)ptr;
    }

    /// <summary>
    /// Moves ownership out of the slot, in the same way as TakeToposurfaceData.
    /// </summary>
    internal static unsafe SiteSubRegion* TakeSiteSubRegion(OwnedSiteSubRegionRef* ptr)
    {
        SiteSubRegion* region = *(SiteSubRegion**)ptr;
        *(SiteSubRegion**)ptr = null;
        return region;
    }

    /// <summary>
    /// Reads the pointer without clearing the slot.
    /// </summary>
    internal static unsafe SiteSubRegion* GetSiteSubRegion(OwnedSiteSubRegionRef* ptr)
    {
        return *(SiteSubRegion**)ptr;
    }

    /// <summary>
    /// Releasing takes two steps in this order. DestroySiteSubRegion tears down the contents, and
    /// then the memory goes to delete with size 24. The word is set to null even if it was already
    /// null, so calling this twice is harmless.
    /// </summary>
    internal static unsafe void ReleaseSiteSubRegion(OwnedSiteSubRegionRef* ptr)
    {
        SiteSubRegion* region = *(SiteSubRegion**)ptr;
        if (region != null)
        {
            DestroySiteSubRegion(region);
            delete(region, 24ul);
        }
        *(SiteSubRegion**)ptr = null;
    }

    /// <summary>
    /// Moves ownership of the option out of the slot.
    /// </summary>
    internal static unsafe TopographyLinkLoadOption* TakeTopographyLinkLoadOption(OwnedTopoLinkOptionRef* ptr)
    {
        TopographyLinkLoadOption* option = *(TopographyLinkLoadOption**)ptr;
        *(TopographyLinkLoadOption**)ptr = null;
        return option;
    }

    /// <summary>
    /// Reads the pointer without clearing the slot.
    /// </summary>
    internal static unsafe TopographyLinkLoadOption* GetTopographyLinkLoadOption(OwnedTopoLinkOptionRef* ptr)
    {
        return *(TopographyLinkLoadOption**)ptr;
    }

    /// <summary>
    /// Destroys the option and then frees it through FreeTopographyLinkLoadOption. The slot is set
    /// to null, so a second release does nothing.
    /// </summary>
    internal static unsafe void ReleaseTopographyLinkLoadOption(OwnedTopoLinkOptionRef* ptr)
    {
        TopographyLinkLoadOption* option = *(TopographyLinkLoadOption**)ptr;
        if (option != null)
        {
            DestroyTopographyLinkLoadOption(option);
            FreeTopographyLinkLoadOption(option);
        }
        *(TopographyLinkLoadOption**)ptr = null;
    }

    /// <summary>
    /// Moves ownership of the result out of the slot.
    /// </summary>
    internal static unsafe LinkLoadResult* TakeLinkLoadResult(LinkLoadResultPtr* ptr)
    {
        LinkLoadResult* result = *(LinkLoadResult**)ptr;
        *(LinkLoadResult**)ptr = null;
        return result;
    }

    /// <summary>
    /// Reads the pointer without clearing the slot.
    /// </summary>
    internal static unsafe LinkLoadResult* GetLinkLoadResult(LinkLoadResultPtr* ptr)
    {
        return *(LinkLoadResult**)ptr;
    }

    /// <summary>
    /// Destroys the result and then frees it. The slot is set to null, so a second release does
    /// nothing.
    /// </summary>
    internal static unsafe void ReleaseLinkLoadResult(LinkLoadResultPtr* ptr)
    {
        LinkLoadResult* result = *(LinkLoadResult**)ptr;
        if (result != null)
        {
            DestroyLinkLoadResult(result);
            FreeLinkLoadResult(result);
        }
        *(LinkLoadResult**)ptr = null;
    }

    /// <summary>
    /// Writes result without touching the pointer the slot held before, so any release of that
    /// earlier pointer is left to the caller.
    /// </summary>
    internal static unsafe LinkLoadResultPtr* SetLinkLoadResult(LinkLoadResultPtr* ptr, LinkLoadResult* result)
    {
        *(LinkLoadResult**)ptr = result;
        return ptr;
    }

    /// <summary>
    /// Moves ownership of the table out of the slot. CreatePropertyTableEntryProxy relies on this.
    /// </summary>
    internal static unsafe PropertyTable* TakePropertyTable(PropertyTableEntrySlot* ptr)
    {
        PropertyTable* table = *(PropertyTable**)ptr;
        *(PropertyTable**)ptr = null;
        return table;
    }

    /// <summary>
    /// DestroyPropertyTable runs before FreePropertyTable, and the slot is set to null afterwards.
    /// </summary>
    internal static unsafe void ReleasePropertyTable(PropertyTableEntrySlot* ptr)
    {
        PropertyTable* table = *(PropertyTable**)ptr;
        if (table != null)
        {
            DestroyPropertyTable(table);
            FreePropertyTable(table);
        }
        *(PropertyTable**)ptr = null;
    }

    /// <summary>
    /// Overwrites the slot's word as it stands. The earlier table, if any, is not released here.
    /// </summary>
    internal static unsafe PropertyTableEntrySlot* SetPropertyTable(PropertyTableEntrySlot* ptr, PropertyTable* table)
    {
        *(PropertyTable**)ptr = table;
        return ptr;
    }

    /// <summary>
    /// The handle's first word holds an IntPtr produced by GCHandle.ToIntPtr. FromIntPtr turns it
    /// back into the handle, and Target gives the object, so the word must come from a handle that
    /// has not been freed.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe object GetObjectHandleTarget(ScopedHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        return gcHandle.Target;
    }

    /// <summary>
    /// Freeing the GCHandle lets the target be collected. The word is zeroed so the slot no longer
    /// holds the freed handle's value.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeObjectHandle(ScopedHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Free();
        *(IntPtr*)handle = IntPtr.Zero;
    }

    /// <summary>
    /// Allocates a second, separate handle to other's target, so both slots then need their own
    /// free. The word already in handle is overwritten, not freed.
    /// </summary>
    internal static unsafe ScopedHandle* AssignObjectHandle(ScopedHandle* handle, ScopedHandle* other)
    {
        GCHandle source = GCHandle.FromIntPtr(*(IntPtr*)other);
        IntPtr copy = GCHandle.ToIntPtr(GCHandle.Alloc(source.Target));
        *(IntPtr*)handle = copy;
        return handle;
    }

    /// <summary>
    /// GCHandle.Alloc with no type gives a Normal handle, which keeps target alive until the handle
    /// is freed.
    /// </summary>
    internal static unsafe ScopedHandle* AllocObjectHandle(ScopedHandle* handle, object target)
    {
        IntPtr allocated = GCHandle.ToIntPtr(GCHandle.Alloc(target));
        *(IntPtr*)handle = allocated;
        return handle;
    }

    /// <summary>
    /// Behaves the same as FreeObjectHandle, for ObjectHandleRef slots.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeObjectHandleRef(ObjectHandleRef* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Free();
        *(IntPtr*)handle = IntPtr.Zero;
    }

    /// <summary>
    /// Behaves the same as AssignObjectHandle: a new handle to the same target, and the old word is
    /// overwritten.
    /// </summary>
    internal static unsafe ObjectHandleRef* AssignObjectHandleRef(ObjectHandleRef* handle, ObjectHandleRef* other)
    {
        GCHandle source = GCHandle.FromIntPtr(*(IntPtr*)other);
        IntPtr copy = GCHandle.ToIntPtr(GCHandle.Alloc(source.Target));
        *(IntPtr*)handle = copy;
        return handle;
    }

    /// <summary>
    /// Moves ownership of the loop out of the slot. CreateCurveLoopProxy builds its owning proxy
    /// from the result.
    /// </summary>
    internal static unsafe CurveLoop* TakeCurveLoop(CurveLoopPtr* ptr)
    {
        CurveLoop* loop = *(CurveLoop**)ptr;
        *(CurveLoop**)ptr = null;
        return loop;
    }

    /// <summary>
    /// Reads the pointer without clearing the slot.
    /// </summary>
    internal static unsafe CurveLoop* GetCurveLoop(CurveLoopPtr* ptr)
    {
        return *(CurveLoop**)ptr;
    }

    /// <summary>
    /// Moves ownership of the curve out of the handle.
    /// </summary>
    internal static unsafe GCurve* TakeGCurve(CurveHandle* ptr)
    {
        GCurve* curve = *(GCurve**)ptr;
        *(GCurve**)ptr = null;
        return curve;
    }

    /// <summary>
    /// Source is cleared before target is written, and target's old pointer is overwritten. When
    /// target and source are the same handle, the curve is read, the word is set to null and then
    /// written back, so the handle still holds the curve.
    /// </summary>
    internal static unsafe CurveHandle* MoveGCurve(CurveHandle* target, CurveHandle* source)
    {
        GCurve* curve = *(GCurve**)source;
        *(GCurve**)source = null;
        *(GCurve**)target = curve;
        return target;
    }

    /// <summary>
    /// The module's global. Its construction is InitSiteInsertServerBridgeCreator, which the module
    /// start runs when the assembly loads.
    /// </summary>
    internal static d.ISiteInsertServerBridgeCreatorConstructor SiteInsertServerBridgeCreatorConstructor;

    /// <summary>
    /// ModuleInitializer makes the runtime call this before other code in the module runs. fixed is
    /// needed to take the static field's address, and that pointer is valid only inside the block.
    /// </summary>
    [ModuleInitializer]
    internal static unsafe void StartModule()
    {
        fixed (d.ISiteInsertServerBridgeCreatorConstructor* constructor = &SiteInsertServerBridgeCreatorConstructor)
        {
            InitSiteInsertServerBridgeCreator(constructor);
        }
    }

    internal static unsafe void AssignReferenceHandle(ReferenceHandle* handle, ReferenceHandle* other)
    {
        // The cast relies on both handle types keeping the GCHandle IntPtr in their first word.
        AssignObjectHandle((ScopedHandle*)handle, (ScopedHandle*)other);
    }

    /// <summary>
    /// A finalized proxy hands its region to the hospice, which later gives it the teardown that
    /// ReleaseSiteSubRegion gives an owning slot.
    /// </summary>
    internal static unsafe void DiscardSiteSubRegion(DiscardedObjectsHospice* hospice, SiteSubRegion* region)
    {
        // The pointer travels into the teardown as an IntPtr. Inside the teardown, a one-word
        // local acts as the slot, so ReleaseSiteSubRegion can be reused; clearing that local has
        // no effect anywhere else.
        IntPtr discarded = (IntPtr)region;
        DiscardToHospice(hospice, () =>
        {
            SiteSubRegion* slot = (SiteSubRegion*)discarded;
            ReleaseSiteSubRegion((OwnedSiteSubRegionRef*)&slot);
        });
    }

    /// <summary>
    /// The teardown resets a local slot that holds the data, through ResetToposurfaceHandle.
    /// </summary>
    internal static unsafe void DiscardToposurfaceData(DiscardedObjectsHospice* hospice, ToposurfaceData* data)
    {
        IntPtr discarded = (IntPtr)data;
        DiscardToHospice(hospice, () =>
        {
            ToposurfaceData* slot = (ToposurfaceData*)discarded;
            ResetToposurfaceHandle((ToposurfaceDataPtr*)&slot);
        });
    }

    /// <summary>
    /// The teardown runs ReleasePropertyTable on a local slot, which destroys and frees the table.
    /// </summary>
    internal static unsafe void DiscardPropertyTable(DiscardedObjectsHospice* hospice, PropertyTable* table)
    {
        IntPtr discarded = (IntPtr)table;
        DiscardToHospice(hospice, () =>
        {
            PropertyTable* slot = (PropertyTable*)discarded;
            ReleasePropertyTable((PropertyTableEntrySlot*)&slot);
        });
    }

    /// <summary>
    /// The teardown runs iae on the data and then passes the same address to delete with size 112.
    /// </summary>
    internal static unsafe void DiscardSiteInsertServiceData(DiscardedObjectsHospice* hospice, SiteInsertServiceData* data)
    {
        IntPtr discarded = (IntPtr)data;
        DiscardToHospice(hospice, () =>
        {
            iae((SiteInsertServiceData*)discarded);
            delete((void*)discarded, 112ul);
        });
    }

    /// <summary>
    /// The hospice's critical section is its first field, so it is entered at the hospice's own
    /// address, and it is held while the teardown is handed over.
    /// </summary>
    private static unsafe void DiscardToHospice(DiscardedObjectsHospice* hospice, Action teardown)
    {
        DiscardedObjectsHospice.CriticalBlock block;
        // The hospice pointer is cast straight to the section, following the layout the summary
        // describes.
        EnterCriticalSectionBlock(&block, (_RTL_CRITICAL_SECTION*)hospice);
        try
        {
            // The try/finally leaves the section even when DiscardObject throws, so a failed
            // discard does not keep the hospice locked.
            DiscardObject(hospice, teardown);
        }
        finally
        {
            LeaveCriticalSectionBlock(&block);
        }
    }

    /// <summary>
    /// The null rule of the converters to native: false when managedObj is not null. For a null
    /// managedObj, a null convParam leaves the size bytes at nativeObj as they were, AllowNull
    /// zeroes them, and any other option throws with convParam's argument name.
    /// </summary>
    private static unsafe bool IsNullConverted(object managedObj, void* nativeObj, ulong size, ManagedProxyToNativeParameter convParam, [CallerMemberName] string functionName = null, [CallerFilePath] string file = null, [CallerLineNumber] int line = 0)
    {
        if (managedObj != null)
        {
            return false;
        }
        if (convParam is null)
        {
            return true;
        }
        if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
        {
            NativeMemory.Clear(nativeObj, (nuint)size);
            return true;
        }
        // The caller attributes are filled in at each call site. The exception therefore names the
        // converter that called, and the line of its call, with Path.GetFileName keeping only the
        // file name.
        throw new ArgumentNullExceptionProxy(new FunctionIdProxy(Path.GetFileName(file), line, functionName), convParam.ArgName, convParam.ToString());
    }

    internal static unsafe void ConvertDocumentValueToNative(DocumentProxy managedObj, ADocument** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // 8 bytes is the one pointer word that AllowNull zeroes.
        if (!IsNullConverted(managedObj, nativeObj, 8ul, convParam))
        {
            *nativeObj = managedObj.getNativeObjectAsDocument();
        }
    }

    internal static unsafe void ConvertElementIdValueToNative(ElementIdProxy managedObj, ElementId* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // On success the ElementId value itself is written, not a pointer to it.
        if (!IsNullConverted(managedObj, nativeObj, 8ul, convParam))
        {
            *nativeObj = managedObj.Value;
        }
    }

    internal static unsafe void ConvertXYZValueToNative(XYZProxy managedObj, XYZUtils.XYZ* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // 24 bytes covers three doubles, so a null point under AllowNull becomes (0, 0, 0).
        if (!IsNullConverted(managedObj, nativeObj, 24ul, convParam))
        {
            // The XYZ is written as X, Y and Z at byte offsets 0, 8 and 16.
            double* xyz = (double*)nativeObj;
            xyz[0] = managedObj.X;
            xyz[1] = managedObj.Y;
            xyz[2] = managedObj.Z;
        }
    }

    internal static unsafe void ConvertPropertyTableValueToNative(PropertyTableEntryProxy managedObj, PropertyTable** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // On success the slot gets the table pointer that the proxy holds.
        if (!IsNullConverted(managedObj, nativeObj, 8ul, convParam))
        {
            *nativeObj = managedObj.getNativeObjectAsPropertyTable();
        }
    }

    internal static unsafe void ConvertCurveLoopValueToNative(CurveLoopProxy managedObj, CurveLoop** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // On success the slot gets the proxy's loop pointer. Ownership stays with the proxy.
        if (!IsNullConverted(managedObj, nativeObj, 8ul, convParam))
        {
            *nativeObj = managedObj.getNativeObjectAsCurveLoop();
        }
    }

    /// <summary>
    /// The string is written as the format "%s" filled with it, so no % in it is read as a format.
    /// </summary>
    internal static unsafe void WriteNativeStringValue(string managedObj, AString* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (!IsNullConverted(managedObj, nativeObj, 8ul, convParam))
        {
            // fixed pins the format and the string's characters for the length of the native call.
            fixed (char* format = "%s", chars = managedObj)
            {
                FormatAString(nativeObj, format, chars, null, null, null);
            }
        }
    }

    /// <summary>
    /// There is no null rule and convParam is not read. All 16 bytes are copied.
    /// </summary>
    internal static unsafe void WriteGuidToNative(ref Guid managedObj, GUIDvalue* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *(Guid*)nativeObj = managedObj;
    }

    internal static unsafe void WriteExternalServiceIdValue(ExternalServiceIdProxy managedObj, ExternalServiceId* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // A null proxy zeroes the 16 bytes under AllowNull. Otherwise the proxy's Guid is written.
        if (!IsNullConverted(managedObj, nativeObj, 16ul, convParam))
        {
            *(Guid*)nativeObj = managedObj.Guid;
        }
    }

    internal static unsafe void CreateDocumentProxy(ADocument* nativeObj, ref DocumentProxy managedObj)
    {
        // Each Create function here builds a proxy with owned set to false, or null for a null
        // pointer, so the native object keeps its owner.
        managedObj = nativeObj == null ? null : new DocumentProxy(nativeObj, false);
    }

    internal static unsafe void CreateBuildingPadProxy(BuildingPad* nativeObj, ref BuildingPadProxy managedObj)
    {
        // Does not take ownership.
        managedObj = nativeObj == null ? null : new BuildingPadProxy(nativeObj, false);
    }

    internal static unsafe void CreateThermalPropertiesProxy(AnalyticalPropertiesCell* nativeObj, ref ThermalPropertiesProxy managedObj)
    {
        // Does not take ownership.
        managedObj = nativeObj == null ? null : new ThermalPropertiesProxy(nativeObj, false);
    }

    internal static unsafe void CreateBuildingPadTypeProxy(BuildingPadType* nativeObj, ref BuildingPadTypeProxy managedObj)
    {
        // Does not take ownership.
        managedObj = nativeObj == null ? null : new BuildingPadTypeProxy(nativeObj, false);
    }

    internal static unsafe void CreatePropertyLineProxy(Property* nativeObj, ref PropertyLineProxy managedObj)
    {
        // Goes through the creator and casts its object result.
        managedObj = nativeObj == null ? null : (PropertyLineProxy)PropertyLineProxy_Property_Creator(nativeObj, false);
    }

    internal static unsafe void CreateTopographySurfaceProxy(SiteSurface* nativeObj, ref TopographySurfaceProxy managedObj)
    {
        // Goes through the creator and does not take ownership.
        managedObj = nativeObj == null ? null : (TopographySurfaceProxy)TopographySurfaceProxy_SiteSurface_Creator(nativeObj, false);
    }

    internal static unsafe void CreateTopographyLinkProxy(TopographyLink* nativeObj, ref TopographyLinkProxy managedObj)
    {
        // Goes through the creator and does not take ownership.
        managedObj = nativeObj == null ? null : (TopographyLinkProxy)TopographyLinkProxy_TopographyLink_Creator(nativeObj, false);
    }

    internal static unsafe void CreateTopographyLinkTypeProxy(TopographyLinkType* nativeObj, ref TopographyLinkTypeProxy managedObj)
    {
        // Goes through the creator and does not take ownership.
        managedObj = nativeObj == null ? null : (TopographyLinkTypeProxy)TopographyLinkTypeProxy_TopographyLinkType_Creator(nativeObj, false);
    }

    internal static unsafe void CreateLinkLoadResultProxy(LinkLoadResult* nativeObj, ref LinkLoadResultProxy managedObj)
    {
        // The LinkLoadResult* overload, which does not take ownership.
        managedObj = nativeObj == null ? null : new LinkLoadResultProxy(nativeObj, false);
    }

    /// <summary>
    /// The owning form: the result is taken out of its slot, and the proxy frees it.
    /// </summary>
    internal static unsafe void CreateLinkLoadResultProxy(LinkLoadResultPtr* nativeObj, ref LinkLoadResultProxy managedObj)
    {
        // The take empties the slot before the proxy exists, so the slot's later release does
        // nothing.
        LinkLoadResult* result = TakeLinkLoadResult(nativeObj);
        managedObj = result == null ? null : new LinkLoadResultProxy(result, true);
    }

    internal static unsafe void CreateTopographyLinkLoadOptionProxy(OwnedTopoLinkOptionRef* nativeObj, ref TopographyLinkLoadOptionProxy managedObj)
    {
        // Takes the option out of its slot, and the proxy, built with owned set to true, then
        // frees it.
        TopographyLinkLoadOption* option = TakeTopographyLinkLoadOption(nativeObj);
        managedObj = option == null ? null : new TopographyLinkLoadOptionProxy(option, true);
    }

    internal static unsafe void CreateCurveLoopProxy(CurveLoopPtr* nativeObj, ref CurveLoopProxy managedObj)
    {
        // The slot is emptied and the proxy owns the loop.
        CurveLoop* loop = TakeCurveLoop(nativeObj);
        managedObj = loop == null ? null : new CurveLoopProxy(loop, true);
    }

    internal static unsafe void CreatePropertyTableEntryProxy(PropertyTableEntrySlot* nativeObj, ref PropertyTableEntryProxy managedObj)
    {
        // The slot is emptied and the proxy owns the table.
        PropertyTable* table = TakePropertyTable(nativeObj);
        managedObj = table == null ? null : new PropertyTableEntryProxy(table, true);
    }

    internal static unsafe void CreateToposurfaceDataProxy(ToposurfaceDataPtr* nativeObj, ref ToposurfaceDataProxy managedObj)
    {
        ToposurfaceData* data = TakeToposurfaceData(nativeObj);
        // The slot is emptied and the creator is given owned set to true.
        managedObj = data == null ? null : (ToposurfaceDataProxy)ToposurfaceDataProxy_ToposurfaceData_Creator(data, true);
    }

    internal static unsafe void FreeTopographyLinkLoadOption(TopographyLinkLoadOption* option)
    {
        // The option's memory goes to delete with size 40. ReleaseTopographyLinkLoadOption calls
        // this after DestroyTopographyLinkLoadOption.
        delete(option, 40ul);
    }

    /// <summary>
    /// Fills the native list at list with count elements of size bytes copied from from. The
    /// host's list is a slot whose one word points to one block of its elements, or is null when
    /// the list is empty.
    /// </summary>
    private static unsafe void SetNativeList(void* list, void* from, int count, ulong size, delegate*<void*, void*, ulong, bool, void> move)
    {
        // With a count of 0 the block stays null, move is never called, and the slot gets null.
        void* block = null;
        if (count > 0)
        {
            // For 3 points of 24 bytes, igi is called with 3 and 24, and move copies the 3
            // elements into the block it returns.
            block = igi((ulong)count, size);
            move(block, from, (ulong)count, false);
        }
        *(void**)list = block;
    }

    /// <summary>
    /// Fills the native list at list with one 8-byte slot for each element, which convert writes.
    /// </summary>
    private static unsafe void SetNativeSlotList<T>(IList<T> managedObj, void* list, Action<T, IntPtr> convert)
    {
        // The array is pinned for both the conversion loop and the copy, so the slot addresses
        // given to convert stay valid.
        IntPtr[] slots = new IntPtr[managedObj.Count];
        fixed (IntPtr* from = slots)
        {
            for (int i = 0; i < slots.Length; i++)
            {
                convert(managedObj[i], (IntPtr)(from + i));
            }
            // Every slot is a pointer word, so 3 items become 3 words of 8 bytes each. If convert
            // throws, the list's slot is never written.
            SetNativeList(list, from, slots.Length, 8ul, &MoveMemory8);
        }
    }

    private static unsafe int GetNativeListCount(void* list, ulong size)
    {
        void* block = *(void**)list;
        // The count is the byte distance from block to the pointer iba returns, divided by the
        // element size. If iba returns block plus 72 and size is 24, the count is 3.
        return (int)(((ulong)iba(block) - (ulong)block) / size);
    }

    private static unsafe T[] CopyNativeList<T>(void* list, int valuesPerElement, ulong size, delegate*<void*, void*, ulong, bool, void> move) where T : unmanaged
    {
        int count = GetNativeListCount(list, size);
        // Each native element holds valuesPerElement values of T. A 24-byte XYZ with 3 gives 3
        // doubles, so 2 points need an array of 6.
        T[] values = new T[count * valuesPerElement];
        fixed (T* to = values)
        {
            // With a count of 0, move is skipped and an empty array is returned.
            if (count > 0)
            {
                move(to, *(void**)list, (ulong)count, false);
            }
        }
        return values;
    }

    internal static unsafe void ConvertXYZListToNative(ref IList<XYZProxy> managedObj, XYZListPtr* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_arr passTypeStruct)
    {
        if (IsNullConverted(managedObj, nativeObj, 8ul, convParam))
        {
            return;
        }
        // Each point is converted with the list's own convParam. A null point under AllowNull
        // becomes zeros, and under other options it throws before the list slot is written.
        XYZUtils.XYZ[] points = new XYZUtils.XYZ[managedObj.Count];
        fixed (XYZUtils.XYZ* from = points)
        {
            for (int i = 0; i < points.Length; i++)
            {
                ConvertXYZValueToNative(managedObj[i], from + i, convParam);
            }
            SetNativeList(nativeObj, from, points.Length, 24ul, &MoveMemory24);
        }
    }

    internal static unsafe void ConvertPolymeshFacetListToNative(ref IList<PolymeshFacetProxy> managedObj, AnyIndexedSlot* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_arr passTypeStruct)
    {
        if (IsNullConverted(managedObj, nativeObj, 8ul, convParam))
        {
            return;
        }
        // Facets (0,1,2) and (2,3,0) become [0,1,2,2,3,0] with a count of 2.
        int[] indices = new int[3 * managedObj.Count];
        for (int i = 0; i < managedObj.Count; i++)
        {
            indices[3 * i] = managedObj[i].V1;
            indices[3 * i + 1] = managedObj[i].V2;
            indices[3 * i + 2] = managedObj[i].V3;
        }
        fixed (int* from = indices)
        {
            // Each facet is three 4-byte ints, giving 12 bytes per element.
            SetNativeList(nativeObj, from, managedObj.Count, 12ul, &MoveMemory12);
        }
    }

    internal static unsafe void ConvertToposurfaceDataListToNative(ref IList<ToposurfaceDataProxy> managedObj, ToposurfaceDataListPtr* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_ownerarrref passTypeStruct)
    {
        if (!IsNullConverted(managedObj, nativeObj, 8ul, convParam))
        {
            // Each element goes through the inline-rule converter with the same convParam, so a
            // null element may throw.
            SetNativeSlotList(managedObj, nativeObj, (item, slot) => ConvertToposurfaceDataToNative(item, (ToposurfaceData**)slot, convParam));
        }
    }

    /// <summary>
    /// Each inner list becomes a native list of ints in its own slot of the outer list.
    /// </summary>
    internal static unsafe void ConvertIntListListToNative(ref IList<IList<int>> managedObj, IntListListPtr* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_arr passTypeStruct)
    {
        if (IsNullConverted(managedObj, nativeObj, 8ul, convParam))
        {
            return;
        }
        SetNativeSlotList(managedObj, nativeObj, (item, slot) =>
        {
            // The inner list is copied into a pinned array, and its new native block pointer is
            // written into this element's word of the outer slot array.
            int[] values = new int[item.Count];
            item.CopyTo(values, 0);
            fixed (int* from = values)
            {
                SetNativeList((void*)slot, from, values.Length, 4ul, &MoveMemory4);
            }
        });
    }

    /// <summary>
    /// The native list refers to the loops that the proxies hold; they stay the proxies'.
    /// </summary>
    internal static unsafe void ConvertCurveLoopListToNative(ref IList<CurveLoopProxy> managedObj, CurveLoopListPtr* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_ownerarrref passTypeStruct)
    {
        if (!IsNullConverted(managedObj, nativeObj, 8ul, convParam))
        {
            // Each loop's pointer goes into its word through ConvertCurveLoopValueToNative.
            SetNativeSlotList(managedObj, nativeObj, (item, slot) => ConvertCurveLoopValueToNative(item, (CurveLoop**)slot, convParam));
        }
    }

    internal static unsafe void ConvertPropertyTableEntryListToNative(ref IList<PropertyTableEntryProxy> managedObj, PropertyTableEntryListPtr* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_ownerarrref passTypeStruct)
    {
        if (!IsNullConverted(managedObj, nativeObj, 8ul, convParam))
        {
            // Each entry's table pointer goes into its word. A null entry follows the
            // IsNullConverted rule.
            SetNativeSlotList(managedObj, nativeObj, (item, slot) => ConvertPropertyTableValueToNative(item, (PropertyTable**)slot, convParam));
        }
    }

    internal static unsafe void WrapXYZList(XYZListPtr* nativeObj, ref IList<XYZProxy> managedObj, _api_proxytype_tag_arr passTypeStruct)
    {
        // A block that spans 48 bytes gives a count of 2, so 6 doubles are copied.
        double[] xyz = CopyNativeList<double>(nativeObj, 3, 24ul, &MoveMemory24);
        List<XYZProxy> points = new List<XYZProxy>();
        // Triples are read in order: values 0, 1 and 2 form the first point, values 3, 4 and 5 the
        // second.
        for (int i = 0; i < xyz.Length; i += 3)
        {
            points.Add(new XYZProxy(xyz[i], xyz[i + 1], xyz[i + 2]));
        }
        managedObj = points;
    }

    internal static unsafe void WrapElementIdList(ElementIdListPtr* nativeObj, ref IList<ElementIdProxy> managedObj, _api_proxytype_tag_arr passTypeStruct)
    {
        // Each 8-byte native element is copied as one ElementId.
        ElementId[] ids = CopyNativeList<ElementId>(nativeObj, 1, 8ul, &MoveMemory8);
        List<ElementIdProxy> proxies = new List<ElementIdProxy>();
        for (int i = 0; i < ids.Length; i++)
        {
            ElementIdProxy proxy = null;
            // fixed pins the array element so its address can be given to
            // ConvertElementIdToManaged.
            fixed (ElementId* id = &ids[i])
            {
                ConvertElementIdToManaged(id, ref proxy, new _api_proxytype_tag_elementid());
            }
            proxies.Add(proxy);
        }
        managedObj = proxies;
    }

    internal static unsafe void WrapStringList(StringArrayPtr* nativeObj, ref IList<string> managedObj, _api_proxytype_tag_arr passTypeStruct)
    {
        // The walk starts at the block that the slot's word points to.
        AString* strings = *(AString**)nativeObj;
        List<string> texts = new List<string>();
        // The count uses 8 bytes per element, and it counts down while the pointer moves forward.
        for (int i = GetNativeListCount(nativeObj, 8ul); i > 0; i--, strings++)
        {
            string text = null;
            ReadNativeString(strings, ref text);
            texts.Add(text);
        }
        managedObj = texts;
    }

    internal static unsafe void WrapPolymeshFacetList(AnyIndexedSlot* nativeObj, ref IList<PolymeshFacetProxy> managedObj, _api_proxytype_tag_arr passTypeStruct)
    {
        std70.StdIteratorB it;
        std70.StdIteratorB end;
        // The walk starts from the iterator given by InitIteratorFromPointerAny and stops at the
        // one given by InitIteratorFromIndexedAny.
        InitIteratorFromPointerAny(nativeObj, &it);
        InitIteratorFromIndexedAny(nativeObj, &end);
        List<PolymeshFacetProxy> facets = new List<PolymeshFacetProxy>();
        // AdvanceIteratorByTwelve matches the 12-byte facets that ConvertPolymeshFacetListToNative
        // writes.
        for (; !AreIteratorsEqualB(&it, &end); AdvanceIteratorByTwelve(&it))
        {
            // Reads the facet's three ints in order, as V1, V2 and V3.
            int* indices = (int*)GetPolymeshFacetTarget(&it);
            facets.Add(new PolymeshFacetProxy(indices[0], indices[1], indices[2]));
        }
        managedObj = facets;
    }

    /// <summary>
    /// Walks the set's nodes from the one after the head until it is back at the head.
    /// </summary>
    internal static unsafe void WrapElementIdSet(crs_impl.ElementIdSetPtr* nativeObj, ref ISet<ElementIdProxy> managedObj, _api_proxytype_tag_set passTypeStruct)
    {
        // A null head gives an empty set rather than no set.
        crs.NativeNodeB* head = *(crs.NativeNodeB**)nativeObj;
        HashSet<ElementIdProxy> ids = new HashSet<ElementIdProxy>();
        if (head != null)
        {
            // The first word of the head, and of each node, is read as the next node.
            for (crs.NativeNodeA* node = *(crs.NativeNodeA**)head; NodeADiffersFromNodeB(node, head); node = *(crs.NativeNodeA**)node)
            {
                // The id is read 8 bytes into each node and copied into the proxy.
                ids.Add(new ElementIdProxy(*(ElementId*)((byte*)node + 8)));
            }
        }
        managedObj = ids;
    }

    /// <summary>
    /// The list owned its loops: each proxy takes its loop out of its slot and owns it.
    /// </summary>
    internal static unsafe void WrapCurveLoopList(CurveLoopListRef* nativeObj, ref IList<CurveLoopProxy> managedObj, _api_proxytype_tag_ownerarr passTypeStruct)
    {
        List<CurveLoopProxy> loops = new List<CurveLoopProxy>();
        // The count is taken from the list's byte span, with 8-byte slots.
        int count = GetNativeListCount(nativeObj, 8ul);
        for (int i = 0; i < count; i++)
        {
            CurveLoopProxy loop = null;
            // The owner tag makes ConvertOwnedCurveLoopToManaged take the loop out of its slot.
            ConvertOwnedCurveLoopToManaged(GetIndexedSlot((IndexedSlotArray*)nativeObj, i), ref loop, new _api_proxytype_tag_owner());
            loops.Add(loop);
        }
        managedObj = loops;
    }

    internal static unsafe void WrapPropertyTableEntryList(PropertyTableEntryListRef* nativeObj, ref IList<PropertyTableEntryProxy> managedObj, _api_proxytype_tag_ownerarr passTypeStruct)
    {
        std70.StdIteratorC it;
        std70.StdIteratorC end;
        // The begin and end iterators come from the pointer form and the indexed form of the same
        // list.
        InitIteratorFromPointerElementSlots((ElementSlotArray*)nativeObj, &it);
        InitIteratorFromIndexedElementSlots((ElementSlotArray*)nativeObj, &end);
        List<PropertyTableEntryProxy> tables = new List<PropertyTableEntryProxy>();
        for (; !AreIteratorsEqualC(&it, &end); AdvanceIteratorByEight(&it))
        {
            PropertyTableEntryProxy table = null;
            // Each slot target is converted with the owner tag, so each proxy takes its table.
            ConvertOwnedPropertyTableEntryToManaged(GetPropertyTableEntrySlotTarget(&it), ref table, new _api_proxytype_tag_owner());
            tables.Add(table);
        }
        managedObj = tables;
    }

    internal static unsafe void WrapToposurfaceDataList(ToposurfaceDataListRef* nativeObj, ref IList<ToposurfaceDataProxy> managedObj, _api_proxytype_tag_ownerarr passTypeStruct)
    {
        std70.StdIteratorA it;
        std70.StdIteratorA end;
        // The begin and end iterators are taken over the same list, and AdvanceIteratorByOne steps
        // between them.
        InitIteratorFromPointer((IndexedPointer*)nativeObj, &it);
        InitIteratorFromIndexed((IndexedPointer*)nativeObj, &end);
        List<ToposurfaceDataProxy> data = new List<ToposurfaceDataProxy>();
        for (; !AreIteratorsEqual(&it, &end); AdvanceIteratorByOne(&it))
        {
            ToposurfaceDataProxy item = null;
            // The owner tag makes each proxy take its data out of its slot.
            ConvertOwnedToposurfaceDataToManaged(GetIteratorTarget(&it), ref item, new _api_proxytype_tag_owner());
            data.Add(item);
        }
        managedObj = data;
    }
}
