/*
 * Converts values between managed proxy objects and native memory for a set of site, topography,
 * property-table and link types. It also holds the small pointer, iterator, allocator and
 * memory-move helpers that native containers of those types rely on. Managed-to-native converters
 * mostly forward to same-purpose value converters. Native-to-managed converters copy a value, cast
 * a 32-bit enum or build a proxy, and several return null when the native pointer, or the first
 * word of an owning slot, is zero. Owning slots are eight-byte words: their destroy helpers tear
 * down the pointee, clear the word and free the slot only when bit 0 of flags is set. Link slots
 * are read and written through ibb, ibe and ibf and released through igj, while vector and
 * iterator helpers treat the first pointer-sized word as the current position.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Architecture;
using Autodesk.Revit.Proxy.DB.ExternalService;

partial class Module1
{
  #region UnmanagedBox
  /// <summary>
  /// Stores a GCHandle for the given Type object in the first pointer-sized word of h, which keeps
  /// that Type reachable from native memory until GCHandle.Free is called on the handle; nothing in
  /// this method frees it. Returning h lets the call be used inline where the box is built.
  /// </summary>
  internal static unsafe APIUnmanagedBoxes.UnmanagedBox* AllocObjectHandle(APIUnmanagedBoxes.UnmanagedBox* h, Type pObject)
  {
    *(IntPtr*)h = (IntPtr)GCHandle.Alloc(pObject);

    return h;
  }
  #endregion

  #region ReferenceHandle
  /// <summary>
  /// Clears the destination's first word before copying, so AssignReferenceHandle sees an empty
  /// handle rather than whatever bytes were left in h, which matters when h is fresh memory. The
  /// method returns h, the destination, not other.
  /// </summary>
  internal static unsafe ReferenceHandle* ResetAndCopyHandle(ReferenceHandle* h, ReferenceHandle* other)
  {
    *(IntPtr*)h = IntPtr.Zero;

    AssignReferenceHandle(h, other);

    return h;
  }
  #endregion

  #region TopographyLinkLoadOption
  /// <summary>
  /// Bit 0 of flags decides whether the 40-byte object is freed at all. Bit 2 (the value 4) then
  /// chooses which free path is used. For example, flags = 1 takes the first path, flags = 5 takes
  /// the sized delete of 40 bytes, and flags = 0 only runs the teardown call.
  /// </summary>
  internal static unsafe void* DeleteTopographyLinkLoadOption(TopographyLinkLoadOption* h, uint flags)
  {
    // The native teardown runs first whatever flags holds, so the object's contents are released
    // before its 40 bytes may be freed below.
    DestroyTopographyLinkLoadOption(h);
    if ((flags & 1) != 0)
    {
      if ((flags & 4) == 0)
      {
        // Bit 0 set and bit 2 clear: the pointer goes to hzx instead of the sized delete.
        hzx(h);
      }
      else
      {
        delete(h, 40ul);
      }
    }
    // The original pointer is returned even after it may have been freed. Callers must not
    // dereference it when bit 0 of flags was set.
    return h;
  }
  #endregion

 #region ElementId
  /// <summary>
  /// Builds a new proxy from a copy of the native ElementId value; nativeObj is dereferenced
  /// directly and must point at a valid ElementId.
  /// </summary>
  internal static unsafe void ConvertElementIdToManaged(ElementId* nativeObj, ref Autodesk.Revit.Proxy.DB.ElementIdProxy managedObj, _api_proxytype_tag_elementid passTypeStruct)
  {
    managedObj = new Autodesk.Revit.Proxy.DB.ElementIdProxy(*nativeObj);
  }
  #endregion
 #region Document
  /// <summary>
  /// Forwards the proxy and the ADocument** slot to ConvertDocumentValueToNative, passing convParam
  /// through unchanged.
  /// </summary>
  internal static unsafe void ConvertDocumentToNative(ref Autodesk.Revit.Proxy.DB.DocumentProxy managedObj, ADocument** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass passTypeStruct)
  {
    ConvertDocumentValueToNative(managedObj, nativeObj, convParam);
  }
  #endregion
 #region ElementId
  /// <summary>
  /// Same forwarding shape as the Document converter, but the target is an ElementId value in place
  /// rather than a pointer slot.
  /// </summary>
  internal static unsafe void ConvertElementIdToNative(Autodesk.Revit.Proxy.DB.ElementIdProxy managedObj, ElementId* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_elementid passTypeStruct)
  {
    ConvertElementIdValueToNative(managedObj, nativeObj, convParam);
  }
  #endregion
 #region BuildingPad
  /// <summary>
  /// No null test here: whatever pointer arrives, including null, goes straight to
  /// CreateBuildingPadProxy, unlike the PropertyTable and SiteInsertServiceData wrappers further
  /// down.
  /// </summary>
  internal static unsafe void ConvertBuildingPadToManaged(BuildingPad* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.BuildingPadProxy managedObj, _api_proxytype_tag_refclass passTypeStruct)
  {
    CreateBuildingPadProxy(nativeObj, ref managedObj);
  }
  #endregion
 #region ThermalProperties
  /// <summary>
  /// Takes an AnalyticalPropertiesCell pointer but produces a ThermalPropertiesProxy through
  /// CreateThermalPropertiesProxy; the caller receives the thermal proxy type.
  /// </summary>
  internal static unsafe void ConvertAnalyticalCellToManaged(AnalyticalPropertiesCell* nativeObj, ref Autodesk.Revit.Proxy.DB.ThermalPropertiesProxy managedObj, _api_proxytype_tag_refclass passTypeStruct)
  {
    CreateThermalPropertiesProxy(nativeObj, ref managedObj);
  }
  #endregion
 #region BuildingPadType
  /// <summary>
  /// Like the building pad wrapper, the pointer is handed on without a null test.
  /// </summary>
  internal static unsafe void ConvertBuildingPadTypeToManaged(BuildingPadType* nativeObj, ref Autodesk.Revit.Proxy.DB.BuildingPadTypeProxy managedObj, _api_proxytype_tag_refclass passTypeStruct)
  {
    CreateBuildingPadTypeProxy(nativeObj, ref managedObj);
  }
  #endregion
 #region double
  /// <summary>
  /// Plain value copy from native memory; nativeObj must point at a readable double.
  /// </summary>
  internal static unsafe void ReadDoubleFromNative(double* nativeObj, ref double managedObj, _api_proxytype_tag_implicit passTypeStruct)
  {
    managedObj = *nativeObj;
  }
  #endregion
 #region Property
  /// <summary>
  /// A null Property pointer is passed as is to CreatePropertyLineProxy; no null proxy is produced
  /// here.
  /// </summary>
  internal static unsafe void ConvertPropertyLineToManaged(Property* nativeObj, ref PropertyLineProxy managedObj, _api_proxytype_tag_refclass passTypeStruct)
  {
    CreatePropertyLineProxy(nativeObj, ref managedObj);
  }
  #endregion
 #region bool
  /// <summary>
  /// Copies one C# bool, a single byte, from native memory.
  /// </summary>
  internal static unsafe void ReadBoolFromNative(bool* nativeObj, ref bool managedObj, _api_proxytype_tag_implicit passTypeStruct)
  {
    managedObj = *nativeObj;
  }
  #endregion
 #region XYZ
  /// <summary>
  /// Forwards to ConvertXYZValueToNative, which receives the proxy, the native XYZ address and
  /// convParam unchanged.
  /// </summary>
  internal static unsafe void ConvertXYZToNative(XYZProxy managedObj, XYZUtils.XYZ* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_xyz passTypeStruct)
  {
    ConvertXYZValueToNative(managedObj, nativeObj, convParam);
  }
  #endregion
 #region PropertyTableEntry
  /// <summary>
  /// Passes the entry proxy to ConvertPropertyTableValueToNative; the native side of a
  /// PropertyTableEntryProxy is a PropertyTable pointer, as WrapPropertyTableEntry below also
  /// shows.
  /// </summary>
  internal static unsafe void ConvertPropertyTableEntryToNative(ref PropertyTableEntryProxy managedObj, PropertyTable** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass passTypeStruct)
  {
    ConvertPropertyTableValueToNative(managedObj, nativeObj, convParam);
  }
  #endregion
 #region int
  /// <summary>
  /// Reads one 32-bit int; the matching write is WriteIntToNative just below.
  /// </summary>
  internal static unsafe void ReadIntFromNative(int* nativeObj, ref int managedObj, _api_proxytype_tag_implicit passTypeStruct)
  {
    managedObj = *nativeObj;
  }
  #endregion
 #region int
  /// <summary>
  /// Writes the managed int into the four bytes at nativeObj, the inverse of ReadIntFromNative.
  /// </summary>
  internal static unsafe void WriteIntToNative(ref int managedObj, int* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_implicit passTypeStruct)
  {
    *nativeObj = managedObj;
  }
  #endregion
 #region PropertyTableEntryCurveType
  /// <summary>
  /// Reads the native enum as a raw 32-bit int and casts it, so the native and proxy enums must
  /// share numbering; an int with no named member still converts and arrives as an unnamed enum
  /// value.
  /// </summary>
  internal static unsafe void ConvertCurveTypeEnumToManaged(PropertyTableEntryCurveType.Enum* nativeObj, ref PropertyTableEntryCurveTypeProxy managedObj, _api_proxytype_tag_enum passTypeStruct)
  {
    managedObj = (PropertyTableEntryCurveTypeProxy)(*((int* )nativeObj));
  }
  #endregion
 #region PropertyTableEntryArcDirection
  /// <summary>
  /// Same raw 32-bit cast as the curve-type reader, for the arc direction enum.
  /// </summary>
  internal static unsafe void ConvertArcDirectionEnumToManaged(PropertyTableEntryArcDirection.Enum* nativeObj, ref PropertyTableEntryArcDirectionProxy managedObj, _api_proxytype_tag_enum passTypeStruct)
  {
    managedObj = (PropertyTableEntryArcDirectionProxy)(*((int* )nativeObj));
  }
  #endregion
 #region double
  /// <summary>
  /// Writes the managed double into the eight bytes at nativeObj.
  /// </summary>
  internal static unsafe void WriteDoubleToNative(ref double managedObj, double* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_implicit passTypeStruct)
  {
    *nativeObj = managedObj;
  }
  #endregion
 #region PropertyTableEntryCurveType
  /// <summary>
  /// Inverse of the curve-type read: the proxy enum's int value overwrites the native enum's four
  /// bytes.
  /// </summary>
  internal static unsafe void ConvertCurveTypeEnumToNative(ref PropertyTableEntryCurveTypeProxy managedObj, PropertyTableEntryCurveType.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum passTypeStruct)
  {
    *((int* )nativeObj) = (int)managedObj;
  }
  #endregion
 #region PropertyTableEntryArcDirection
  /// <summary>
  /// Same four-byte write for the arc direction enum.
  /// </summary>
  internal static unsafe void ConvertArcDirectionEnumToNative(ref PropertyTableEntryArcDirectionProxy managedObj, PropertyTableEntryArcDirection.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum passTypeStruct)
  {
    *((int* )nativeObj) = (int)managedObj;
  }
  #endregion
 #region PropertyTable
  /// <summary>
  /// A null native pointer yields a null proxy; otherwise a new PropertyTableEntryProxy wraps the
  /// same pointer, with false passed as the constructor's second argument.
  /// </summary>
  internal static unsafe void WrapPropertyTableEntry(PropertyTable* nativeObj, ref PropertyTableEntryProxy managedObj, _api_proxytype_tag_refclass passTypeStruct)
  {
    if (nativeObj == null)
    {
      managedObj = null;
    }
    else
    {
      managedObj = new Autodesk.Revit.Proxy.DB.PropertyTableEntryProxy(nativeObj, false);
    }
  }
  #endregion
 #region SiteInsertServiceData
  /// <summary>
  /// Same null rule as WrapPropertyTableEntry: null maps to null, any other pointer is wrapped with
  /// false as the second constructor argument.
  /// </summary>
  internal static unsafe void WrapSiteInsertServiceData(SiteInsertServiceData* nativeObj, ref SiteInsertServiceDataProxy managedObj, _api_proxytype_tag_refclass passTypeStruct)
  {
    if (nativeObj == null)
    {
      managedObj = null;
    }
    else
    {
      managedObj = new Autodesk.Revit.Proxy.DB.SiteInsertServiceDataProxy(nativeObj, false);
    }
  }
  #endregion
 #region bool
  /// <summary>
  /// Writes one byte-sized bool into native memory, the inverse of ReadBoolFromNative.
  /// </summary>
  internal static unsafe void WriteBoolToNative(ref bool managedObj, bool* nativeObj, ManagedProxyToNativeParameter passTypeStruct, _api_proxytype_tag_implicit passTypeStruct2)
  {
    *nativeObj = managedObj;
  }
  #endregion
 #region AStringA
  /// <summary>
  /// Forwards the string, the AString target and convParam to WriteNativeStringValue.
  /// </summary>
  internal static unsafe void ConvertStringToNative(string managedObj, AString* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_astring passTypeStruct)
  {
    WriteNativeStringValue(managedObj, nativeObj, convParam);
  }
  #endregion
 #region AString
  /// <summary>
  /// Passes the format and the four char pointers to ibd, reinterpreting each extra argument as
  /// ushort*; both are 16-bit units, so no character conversion happens.
  /// </summary>
  internal static unsafe void FormatAString(AString* h, char* fmt, char* n, char* o, char* p, char* r)
  {
    ibd(h, fmt, (ushort*)n, (ushort*)o, (ushort*)p, (ushort*)r);
  }
  #endregion

 #region GUID
  /// <summary>
  /// Passes the GUID by reference to WriteGuidToNative along with the native target and convParam.
  /// </summary>
  internal static unsafe void ConvertGuidToNative(ref Guid managedObj, GUIDvalue* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_guidvalue passTypeStruct)
  {
    WriteGuidToNative(ref managedObj, nativeObj, convParam);
  }
  #endregion
 #region ExternalServiceId
  /// <summary>
  /// Forwards the service id proxy to WriteExternalServiceIdValue with the native target and
  /// convParam.
  /// </summary>
  internal static unsafe void ConvertExternalServiceIdToNative(ref ExternalServiceIdProxy managedObj, ExternalServiceId* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_guid passTypeStruct)
  {
    WriteExternalServiceIdValue(managedObj, nativeObj, convParam);
  }
  #endregion

 #region SiteInsertServiceData
  /// <summary>
  /// Calls the same name with the proxy passed without ref, so the call binds to the overload that
  /// takes the proxy by value rather than back to this method.
  /// </summary>
  internal static unsafe void ConvertSiteInsertServiceDataToNative(ref SiteInsertServiceDataProxy managedObj, SiteInsertServiceData** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass passTypeStruct)
  {
    ConvertSiteInsertServiceDataToNative(managedObj, nativeObj, convParam);
  }
  #endregion

 #region AStringA
  /// <summary>
  /// Builds a managed string from the characters GetAStringChars returns; the string(char*)
  /// constructor reads up to the first NUL character, so that buffer must be NUL-terminated.
  /// </summary>
  internal static unsafe void ConvertAStringToManaged(AString* nativeObj, ref string managedObj, _api_proxytype_tag_astring passTypeStruct)
  {
    managedObj = new string(GetAStringChars(nativeObj));
  }
  #endregion

 #region Document
  /// <summary>
  /// Forwards the native document pointer to CreateDocumentProxy, which fills managedObj.
  /// </summary>
  internal static unsafe void WrapDocument(ADocument* nativeObj, ref DocumentProxy managedObj, _api_proxytype_tag_refclass passTypeStruct)
  {
    CreateDocumentProxy(nativeObj, ref managedObj);
  }
  #endregion

 #region ImportPlacement
  /// <summary>
  /// Reads the native placement enum as a 32-bit int and casts it to the proxy enum.
  /// </summary>
  internal static unsafe void ConvertImportPlacementToManaged(ImportPlacement.Enum* nativeObj, ref Autodesk.Revit.Proxy.DB.ImportPlacementProxy managedObj, _api_proxytype_tag_enum passTypeStruct)
  {
    managedObj = (ImportPlacementProxy)(*((int* )nativeObj));
  }
  #endregion
 #region ImportPlacement
  /// <summary>
  /// Writes the proxy enum's int value over the native enum's four bytes.
  /// </summary>
  internal static unsafe void ConvertImportPlacementToNative(ref ImportPlacementProxy managedObj, ImportPlacement.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum passTypeStruct)
  {
    *((int* )nativeObj) = (int)managedObj;
  }
  #endregion
 #region LinkLoadResult
  /// <summary>
  /// The proxy is passed without ref, so this binds to the same-named by-value overload, not to
  /// itself.
  /// </summary>
  internal static unsafe void ConvertLinkLoadResultToNative(ref LinkLoadResultProxy managedObj, LinkLoadResult** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass passTypeStruct)
  {
    ConvertLinkLoadResultToNative(managedObj, nativeObj, convParam);
  }
  #endregion
 #region LinkLoadResult
  /// <summary>
  /// Owner slots hold the native pointer in their first word; a zero word means nothing is owned
  /// and the proxy becomes null, and only a non-zero slot reaches CreateLinkLoadResultProxy.
  /// </summary>
  internal static unsafe void ConvertOwnedLinkLoadResultToManaged(LinkLoadResultPtr* nativeObj, ref LinkLoadResultProxy managedObj, _api_proxytype_tag_owner passTypeStruct)
  {
    if (*((IntPtr* )nativeObj) == IntPtr.Zero)
    {
      managedObj = null;
    }
    else
    {
      CreateLinkLoadResultProxy(nativeObj, ref managedObj);
    }
  }
  #endregion
 #region TopographyLinkLoadOption
  /// <summary>
  /// Forwards to ConvertTopographyLinkLoadOptionToNative with the pointer slot and convParam.
  /// </summary>
  internal static unsafe void ConvertTopoLinkLoadOptionToNative(ref TopographyLinkLoadOptionProxy managedObj, TopographyLinkLoadOption** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass passTypeStruct)
  {
    ConvertTopographyLinkLoadOptionToNative(managedObj, nativeObj, convParam);
  }
  #endregion
 #region TopographyLinkLoadOption
  /// <summary>
  /// Same zero-word test as the link load result owner: an empty slot gives null, any other goes to
  /// CreateTopographyLinkLoadOptionProxy.
  /// </summary>
  internal static unsafe void ConvertOwnedTopoLinkLoadOptionToManaged(OwnedTopoLinkOptionRef* nativeObj, ref TopographyLinkLoadOptionProxy managedObj, _api_proxytype_tag_owner passTypeStruct)
  {
    if (*((IntPtr* )nativeObj) == IntPtr.Zero)
    {
      managedObj = null;
    }
    else
    {
      CreateTopographyLinkLoadOptionProxy(nativeObj, ref managedObj);
    }
  }
  #endregion
 #region SiteSurface
  /// <summary>
  /// Wraps a SiteSurface pointer as a TopographySurfaceProxy without a null test.
  /// </summary>
  internal static unsafe void WrapSiteSurface(SiteSurface* nativeObj, ref TopographySurfaceProxy managedObj, _api_proxytype_tag_refclass passTypeStruct)
  {
    CreateTopographySurfaceProxy(nativeObj, ref managedObj);
  }
  #endregion
 #region SiteSubRegion
  /// <summary>
  /// Same zero-word test as the other owner slots, but the wrapping goes through
  /// WrapSiteSubRegionPtr.
  /// </summary>
  internal static unsafe void ConvertOwnedSiteSubRegionToManaged(OwnedSiteSubRegionRef* nativeObj, ref SiteSubRegionProxy managedObj, _api_proxytype_tag_owner passTypeStruct)
  {
    if (*((IntPtr* )nativeObj) == IntPtr.Zero)
    {
      managedObj = null;
    }
    else
    {
      WrapSiteSubRegionPtr(nativeObj, ref managedObj);
    }
  }
  #endregion
 #region Outline
  /// <summary>
  /// Without ref on the argument, this call resolves to the same-named by-value overload.
  /// </summary>
  internal static unsafe void ConvertOutlineToNative(ref OutlineProxy managedObj, Outline** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass passTypeStruct)
  {
    ConvertOutlineToNative(managedObj, nativeObj, convParam);
  }
  #endregion
 #region TopographyLink
  /// <summary>
  /// Hands the link pointer to CreateTopographyLinkProxy with no null test.
  /// </summary>
  internal static unsafe void WrapTopographyLink(TopographyLink* nativeObj, ref TopographyLinkProxy managedObj, _api_proxytype_tag_refclass passTypeStruct)
  {
    CreateTopographyLinkProxy(nativeObj, ref managedObj);
  }
  #endregion
 #region LinkLoadResult
  /// <summary>
  /// Accepts a raw LinkLoadResult pointer; WrapLinkLoadResultHandle below passes the owning slot
  /// instead, and both reach CreateLinkLoadResultProxy.
  /// </summary>
  internal static unsafe void WrapLinkLoadResult(LinkLoadResult* nativeObj, ref LinkLoadResultProxy managedObj, _api_proxytype_tag_refclass passTypeStruct)
  {
    CreateLinkLoadResultProxy(nativeObj, ref managedObj);
  }
  #endregion
 #region TopographyLinkType
  /// <summary>
  /// Wraps the link type pointer as it arrives, with no null test.
  /// </summary>
  internal static unsafe void WrapTopographyLinkType(TopographyLinkType* nativeObj, ref TopographyLinkTypeProxy managedObj, _api_proxytype_tag_refclass passTypeStruct)
  {
    CreateTopographyLinkTypeProxy(nativeObj, ref managedObj);
  }
  #endregion

 #region BufferStorage
  /// <summary>
  /// Returns its argument unchanged; the address is neither read nor adjusted.
  /// </summary>
  internal static unsafe std.BufferStorage* PassThroughStdPointer(std.BufferStorage* _Arg)
  {
    return _Arg;
  }
  #endregion

 #region Buffer
  /// <summary>
  /// Takes the same count-and-buffer shape as DiscardBuffer below; both bodies are empty, so no
  /// memory is released for any count.
  /// </summary>
  internal static unsafe void NoOpBufferRelease(ulong count, void* buffer)
  {
    //Nothing is needed to do.
  }
  #endregion

 #region NativeNodeA
  internal static unsafe void NoOpReleaseNodeA(crs.NativeNodeA* h)
  {
    // Nothing is needed to do.
  }
  #endregion
 #region Memory
  /// <summary>
  /// Moves count elements of 12 bytes each with memmove, which copes with overlapping ranges; count
  /// = 5 moves 5 * 3 * 4 = 60 bytes. The multiply is unsigned and unchecked, so a huge count wraps
  /// rather than throwing.
  /// </summary>
  internal static unsafe void MoveMemory12(void* toObj,void* fromObj,ulong count,[MarshalAs(UnmanagedType.U1)]bool reverse)
  {
    memmove(toObj,fromObj,count * 3ul * 4ul);
  }
  #endregion
 #region Buffer
  internal static unsafe void DiscardBuffer(ulong count,void* buffer)
  {
    // none
  }
  #endregion
 #region Memory
  /// <summary>
  /// Computes the byte size once, 12 bytes per element, and gives it to hur as both the destination
  /// size and the source size; count = 2 passes 24 for both.
  /// </summary>
  internal static unsafe void MoveFloatTriples(void* toObj,void* fromObj,ulong count)
  {
    ulong size= count * 3ul * 4ul;
    hur(toObj,size,fromObj,size);
  }
  #endregion
 #region SiteSubRegion
  /// <summary>
  /// Reads the object held by the link slot through ibb and reinterprets the result as a
  /// SiteSubRegion pointer.
  /// </summary>
  internal static unsafe SiteSubRegion* GetSiteSubRegionFromLink(ProxyLinkSlot* h)
  {
    return ((SiteSubRegion* )ibb((ProxyLink*)h));
  }
  #endregion

 #region SiteSubRegion
  /// <summary>
  /// A null region is stored as a null link without calling ibe; any other pointer is first passed
  /// through ibe as a ReferenceableClass, and ibe's result is what ibf stores. Returns the slot so
  /// the setter can be chained.
  /// </summary>
  internal static unsafe ProxyLinkSlot* SetSiteSubRegionOnLink(ProxyLinkSlot* h , SiteSubRegion* ptr)
  {
    ReferenceableClass* ptr2;
    if (ptr == null)
    {
      ptr2= null;
    }
    else
    {
      ptr2= ibe((ReferenceableClass*)ptr);
    }
    ibf((ProxyLink*)h,ptr2); 
    return h;
  }
  #endregion

 #region SiteInsertServiceData
  /// <summary>
  /// Same ibb read as the sub-region getter, reinterpreted as site insert data.
  /// </summary>
  internal static unsafe SiteInsertServiceData* GetSiteInsertDataFromLink(SiteInsertLinkSlot* h)
  {
    return ((SiteInsertServiceData* )ibb((ProxyLink*)h));
  }
  #endregion
 #region SiteInsertServiceData
  /// <summary>
  /// Same null rule as SetSiteSubRegionOnLink: null skips ibe, anything else goes through ibe
  /// before ibf stores it.
  /// </summary>
  internal static unsafe SiteInsertLinkSlot* SetSiteInsertDataOnLink(SiteInsertLinkSlot* h, SiteInsertServiceData* ptr)
  {
    ReferenceableClass* ptr2;
    if (ptr == null)
    {
      ptr2= null;
    }
    else
    {
      ptr2= ibe((ReferenceableClass*)ptr);
    }
    ibf((ProxyLink*)h,ptr2);
    return h;
  }
  #endregion
 #region PropertyTable
  /// <summary>
  /// Treats the first word of h as the start of an array of 8-byte slots and returns the address of
  /// slot idx; idx = 3 gives start + 24. idx is widened to long before the multiply, and the caller
  /// must keep it in range: idx = -1 would wrap through ulong to start - 8.
  /// </summary>
  internal static unsafe PropertyTableEntrySlot* GetElementAddress(ElementSlotArray* h, int idx)
  {
    return ((PropertyTableEntrySlot* )((ulong)(*((IntPtr* )h)) + (ulong)((long)idx * 8)));
  }
  #endregion
 #region PropertyTable
  /// <summary>
  /// Loads the PropertyTable pointer stored in the slot; a slot cleared by the destroy helpers
  /// yields null.
  /// </summary>
  internal static unsafe PropertyTable* ReadPropertyTablePointer(PropertyTableEntrySlot* h)
  {
    return *((PropertyTable** )h);
  }
  #endregion
 #region PropertyTable
  /// <summary>
  /// Same ibb read as the other link getters, reinterpreted as a PropertyTable.
  /// </summary>
  internal static unsafe PropertyTable* GetPropertyTableFromLink(PropertyTableLinkSlot* h)
  {
    return ((PropertyTable* )ibb((ProxyLink*)h));
  }
  #endregion
 #region PropertyTable
  /// <summary>
  /// Null stores a null link directly; a table pointer is first converted by ibe, then stored by
  /// ibf.
  /// </summary>
  internal static unsafe PropertyTableLinkSlot* SetPropertyTableOnLink(PropertyTableLinkSlot* h , PropertyTable* ptr)
  {
    ReferenceableClass* ptr2;
    if (ptr == null)
    {
      ptr2= null;
    }
    else
    {
      ptr2= ibe((ReferenceableClass*)ptr);
    }
    ibf((ProxyLink*)h,ptr2); 
    return h;
  }
  #endregion
 #region NativeVectorHeaderA
  internal static unsafe void ReleaseVectorHeaderA(crs.NativeVectorHeaderA* h)
  {
    // Nothing is needed to do.
  }
  #endregion

 #region NativeVectorA
  /// <summary>
  /// Reinterprets the vector's own address as a pointer to its first pointer-sized field, so writes
  /// through the result change the vector's first word.
  /// </summary>
  internal static unsafe std.StdAwcPointer** CastVectorToStdPointerArray(crs.NativeVectorA* h)
  {
    return ((std.StdAwcPointer** )h);
  }
  #endregion
 #region NativeVectorA
  /// <summary>
  /// Returns the value of that first word, which is null after ClearVectorPointer.
  /// </summary>
  internal static unsafe std.StdAwcPointer* GetVectorFirstElement(crs.NativeVectorA* h)
  {
    return *((std.StdAwcPointer** )h);
  }
  #endregion
 #region NativeVectorA
  /// <summary>
  /// Result marshals as one byte. True exactly when the first word is non-zero; the vector's other
  /// words are not consulted.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool VectorHasElements(crs.NativeVectorA* h)
  {
    return (*((IntPtr* )h) != IntPtr.Zero);
  }
  #endregion
 #region NativeVectorA
  /// <summary>
  /// Zeroes only the first word and leaves any other fields as they were; the storage that word
  /// pointed at is not freed here, unlike FreeVectorStorage.
  /// </summary>
  internal static unsafe crs.NativeVectorA* ClearVectorPointer(crs.NativeVectorA* h)
  {
    *((IntPtr* )h) = IntPtr.Zero;
    return h;
  }
  #endregion
 #region NativeVectorHeaderB
  internal static unsafe void ReleaseVectorHeaderB(crs.NativeVectorHeaderB* h)
  {
    // Nothing is needed to do.
  }
  #endregion
 #region NativeVectorB
  /// <summary>
  /// Same first-word rules as the A-series helpers, applied to NativeVectorB.
  /// </summary>
  internal static unsafe std.StdAwfPointer** CastVectorToStdPointerArrayB(crs.NativeVectorB* h)
  {
    return ((std.StdAwfPointer** )h);
  }
  #endregion

 #region NativeVectorB
  /// <summary>
  /// Returns the first word of the B vector.
  /// </summary>
  internal static unsafe std.StdAwfPointer* GetVectorFirstElementB(crs.NativeVectorB* h)
  {
    return *((std.StdAwfPointer** )h);
  }
  #endregion
 #region NativeVectorB
  /// <summary>
  /// True when the B vector's first word is non-zero.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool VectorHasElementsB(crs.NativeVectorB* h)
  {
    return (*((IntPtr* )h) != IntPtr.Zero);
  }
  #endregion
 #region NativeVectorB
  /// <summary>
  /// Zeroes the B vector's first word only.
  /// </summary>
  internal static unsafe crs.NativeVectorB* ClearVectorPointerB(crs.NativeVectorB* h)
  {
    *((IntPtr* )h) = IntPtr.Zero;
    return h;
  }
  #endregion

 #region ObjectHandleRef
   /// <summary>
   /// Same GCHandle pattern as AllocObjectHandle: the Type stays reachable until GCHandle.Free is
   /// called on the stored handle.
   /// </summary>
   internal static unsafe ObjectHandleRef* AllocTypeHandle(ObjectHandleRef* h,Type t)
   {
     *(IntPtr*)h = (IntPtr)GCHandle.Alloc(t);
     
     return h;
   }
  #endregion

 #region CurveLoopPtr
  /// <summary>
  /// Same address arithmetic as GetElementAddress: the slot at idx sits idx * 8 bytes past the
  /// array start held in h, so idx = 1 gives start + 8.
  /// </summary>
  internal static unsafe CurveLoopPtr* GetIndexedSlot(IndexedSlotArray* h, int idx)
  {
    return ((CurveLoopPtr* )((ulong)(*((IntPtr* )h)) + (ulong)((long)idx * 8)));
  }
  #endregion

 #region Memory
  /// <summary>
  /// 8 bytes per element; count = 4 moves 32 bytes with memmove.
  /// </summary>
  internal static unsafe void MoveMemory8(void* toObj,void* fromObj,ulong count,[MarshalAs(UnmanagedType.U1)]bool arg3)
  {
    memmove(toObj,fromObj,count * 8ul);
  }
  #endregion
 #region NativeVectorHeaderC
  internal static unsafe void ReleaseVectorHeaderC(crs.NativeVectorHeaderC* h)
  {
    // Nothing is needed to do.
  }
  #endregion
 #region NativeVectorHeaderD
  internal static unsafe void ReleaseVectorHeaderD(crs.NativeVectorHeaderD* h)
  {
    // Nothing is needed to do.
  }
  #endregion
 #region NativeVectorC
  /// <summary>
  /// C-series view of the vector's first field, read or written in place.
  /// </summary>
  internal static unsafe std.StdAwjPointer** CastVectorToStdPointerArrayC(crs.NativeVectorC* h)
  {
    return ((std.StdAwjPointer** )h);
  }
  #endregion

 #region NativeVectorC
  /// <summary>
  /// Returns the first word of the C vector.
  /// </summary>
  internal static unsafe std.StdAwjPointer* GetVectorFirstElementC(crs.NativeVectorC* h)
  {
    return *((std.StdAwjPointer** )h);
  }
  #endregion
 #region NativeVectorC
  /// <summary>
  /// True when the C vector's first word is non-zero.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool VectorHasElementsC(crs.NativeVectorC* h)
  {
    return (*((IntPtr* )h) != IntPtr.Zero);
  }
  #endregion
 #region NativeVectorC
  /// <summary>
  /// Zeroes the C vector's first word only.
  /// </summary>
  internal static unsafe crs.NativeVectorC* ClearVectorPointerC(crs.NativeVectorC* h)
  {
    *((IntPtr* )h) = IntPtr.Zero;
    return h;
  }
  #endregion
 #region NativeVectorHeaderE
  internal static unsafe void ReleaseVectorHeaderE(crs.NativeVectorHeaderE* h)
  {
    // Nothing is needed to do.
  }
  #endregion
 #region NativeVectorHeaderF
  internal static unsafe void ReleaseVectorHeaderF(crs.NativeVectorHeaderF* h)
  {
    // Nothing is needed to do.
  }
  #endregion
 #region NativeVectorD
  /// <summary>
  /// D-series view of the vector's first field.
  /// </summary>
  internal static unsafe std.StdAwmPointer** CastVectorToStdPointerArrayD(crs.NativeVectorD* h)
  {
    return ((std.StdAwmPointer** )h);
  }
  #endregion
 #region NativeVectorD
  /// <summary>
  /// Returns the first word of the D vector.
  /// </summary>
  internal static unsafe std.StdAwmPointer* GetVectorFirstElementD(crs.NativeVectorD* h)
  {
    return *((std.StdAwmPointer** )h);
  }
  #endregion
 #region NativeVectorD
  /// <summary>
  /// True when the D vector's first word is non-zero.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool VectorHasElementsD(crs.NativeVectorD* h)
  {
    return (*((IntPtr* )h) != IntPtr.Zero);
  }
  #endregion
 #region NativeVectorD
  /// <summary>
  /// Zeroes the D vector's first word only.
  /// </summary>
  internal static unsafe crs.NativeVectorD* ClearVectorPointerD(crs.NativeVectorD* h)
  {
    *((IntPtr* )h) = IntPtr.Zero;
    return h;
  }
  #endregion
 #region Memory
  /// <summary>
  /// 4 bytes per element; count = 10 moves 40 bytes.
  /// </summary>
  internal static unsafe void MoveMemory4(void* toObj,void* fromObj,ulong count,[MarshalAs(UnmanagedType.U1)]bool arg3)
  {
    memmove(toObj,fromObj,count * 4ul);
  }
  #endregion
 #region NativeVectorE
  /// <summary>
  /// E-series view of the vector's first field.
  /// </summary>
  internal static unsafe std.StdAzgPointer** CastVectorToStdPointerArrayE(crs.NativeVectorE* h)
  {
    return ((std.StdAzgPointer** )h);
  }
  #endregion
 #region NativeVectorE
  /// <summary>
  /// Returns the first word of the E vector.
  /// </summary>
  internal static unsafe std.StdAzgPointer* GetVectorFirstElementE(crs.NativeVectorE* h)
  {
    return *((std.StdAzgPointer** )h);
  }
  #endregion
 #region NativeVectorE
  /// <summary>
  /// Performs the same read as GetVectorFirstElementE: the first word of the E vector.
  /// </summary>
  internal static unsafe std.StdAzgPointer* GetVectorFirstElementF(crs.NativeVectorE* h)
  {
    return *((std.StdAzgPointer** )h);
  }
  #endregion
 #region NativeVectorE
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool VectorHasElementsE(crs.NativeVectorE* h)
  {
    // True when the E vector's first word is non-zero.
    return (*((IntPtr* )h) != IntPtr.Zero);
  }
  #endregion
 #region NativeVectorE
  /// <summary>
  /// Zeroes the E vector's first word only.
  /// </summary>
  internal static unsafe crs.NativeVectorE* ClearVectorPointerE(crs.NativeVectorE* h)
  {
    *((IntPtr* )h) = IntPtr.Zero;
    return h;
  }
  #endregion
 #region Memory
  /// <summary>
  /// 24 bytes per element; count = 3 moves 72 bytes.
  /// </summary>
  internal static unsafe void MoveMemory24(void* toObj,void* fromObj,ulong count,[MarshalAs(UnmanagedType.U1)]bool arg3)
  {
    memmove(toObj,fromObj,count * 24ul);
  }
  #endregion

 #region StdPointerPair
  /// <summary>
  /// Writes param0 into the pair's first pointer-sized field and returns h.
  /// </summary>
  internal static unsafe std.StdPointerPair* AssignStdPointerPair(std.StdPointerPair* h, std.StdPointerPairFirst* param0, std.StdPointerPairSecond* param1)
  {
    *(std.StdPointerPairFirst**)h = param0;
    return h;
  }
  #endregion

 #region AutoPointerReset
  /// <summary>
  /// Destroys the owning handle. The pointee is torn down first, then the slot is zeroed, then the
  /// 8-byte slot itself is freed only when bit 0 of flags is set. With bit 0 clear, the caller keeps
  /// the slot memory and only gets it back emptied.
  /// </summary>
  internal static unsafe void* DestroyToposurfaceHandle(ToposurfaceDataPtr* h,uint flags)
  {
                          ToposurfaceData* ptr = *(ToposurfaceData** )h;
                          // An empty slot skips the teardown calls, but the word is zeroed either
                          // way.
                          if (ptr != null)
                          {
                              // ibt runs before iaj on the same pointer, and the slot is cleared
                              // only after both return.
                              ibt(ptr);
                              iaj( ptr);
                          }
                          *(long*)h = 0L;
                          // Bit 0 of flags decides whether the handle's own 8 bytes are freed. For
                          // example, flags = 1 frees the slot and flags = 0 leaves it in place.
                          if ((flags & 1u) != 0)
                          {
                              delete(h, 8ul);
                          }
                          return h;
  }
  #endregion

 #region AutoPointerReset
  /// <summary>
  /// Releases the link held in the handle, then frees the 8-byte handle only when bit 0 of flags is
  /// set.
  /// </summary>
  internal static unsafe void* DestroyProxyLinkHandle(ProxyLinkHandle* h,uint flags)
  {
                          // The slot's own address is passed to igj, since the link lives in the
                          // slot's bytes rather than behind a pointer loaded from it.
                          igj((ProxyLink* )h);
                          if ((flags & 1u) != 0)
                          {
                              delete(h, 8ul);
                          }
                          return h;
  }
  #endregion

 #region SiteSubRegion
  /// <summary>
  /// Same rule as the proxy link handle: always release the link, and free the slot only for an odd
  /// flags.
  /// </summary>
  internal static unsafe void* DestroyLinkHandle(ProxyLinkSlot* h,uint flags)
  {
                          // Releases the link in place before the optional free.
                          igj((ProxyLink* )h);
                          if ((flags & 1u) != 0)
                          {
                              delete(h, 8ul);
                          }
                          return h;
  }
  #endregion

 #region SiteInsertServiceData
  internal static unsafe void* DestroySiteInsertHandle(SiteInsertLinkSlot* h,uint flags)
  {
                          // Same release-then-optional-free rule as DestroyProxyLinkHandle, for
                          // the site insert slot; flags = 1 frees the 8 bytes, flags = 0 keeps
                          // them.
                          igj((ProxyLink* )h);
                          if ((flags & 1u) != 0)
                          {
                              delete(h, 8ul);
                          }
                          return h;
  }
  #endregion

 #region AutoPointerReset
  /// <summary>
  /// Same teardown pattern as the toposurface handle: release the owned property table if present,
  /// zero the slot, then free the 8-byte slot only when bit 0 of flags is set.
  /// </summary>
  internal static unsafe void* DestroyPropertyTableHandle(PropertyTableEntrySlot* h,uint flags)
  {
                          // Loads the owned table; the teardown calls run only for a non-null
                          // pointer, so an already cleared slot is simply zeroed again.
                          PropertyTable* ptr = *(PropertyTable** )h;
                          if (ptr != null)
                          {
                              // Teardown first, then the memory release, in the same order as the
                              // toposurface handle.
                              DestroyPropertyTable(ptr);
                              FreePropertyTable(ptr);
                          }
                          *(long*)h = 0L;
                          if ((flags & 1u) != 0)
                          {
                              delete(h, 8ul);
                          }
                          return h;
  }
  #endregion

 #region PropertyTable
  internal static unsafe void* DestroyPropertyTableLinkHandle(PropertyTableLinkSlot* h,uint flags)
  {
                          // Link release first, then the 8-byte slot is freed for an odd flags
                          // value.
                          igj((ProxyLink* )h);
                          if ((flags & 1u) != 0)
                          {
                              delete(h, 8ul);
                          }
                          return h;
  }
  #endregion

 #region AutoPointerReset
  internal static unsafe void* DestroyCurveLoopHandle(CurveLoopPtr* h,uint flags)
  {
                          // Same owning-slot pattern for CurveLoop: iax then hzd on a non-null
                          // pointer, the slot zeroed, and the 8 bytes freed when bit 0 is set, so
                          // flags = 3 frees the slot and flags = 2 does not.
                          CurveLoop* ptr = *(CurveLoop** )h;
                          if (ptr != null)
                          {
                              iax(ptr);
                              hzd(ptr);
                          }
                          *(long*)h = 0L;
                          if ((flags & 1u) != 0)
                          {
                              delete(h, 8ul);
                          }
                          return h;
  }
  #endregion
 #region ProxyLinkHandle
  /// <summary>
  /// Releases the link through igj without freeing the slot, which matches DestroyProxyLinkHandle
  /// with flags = 0.
  /// </summary>
  internal static unsafe void ReleaseProxyLinkHandle(ProxyLinkHandle* h)
  {
                          igj((ProxyLink* )h);
  }
  #endregion
 #region ProxyLinkSlot
  /// <summary>
  /// Same in-place release for the sub-region link slot.
  /// </summary>
  internal static unsafe void ReleaseLinkHandle(ProxyLinkSlot* h)
  {
                          igj((ProxyLink* )h);
  }
  #endregion
 #region SiteInsertLinkSlot
  /// <summary>
  /// Same in-place release for the site insert link slot.
  /// </summary>
  internal static unsafe void ReleaseSiteInsertHandle(SiteInsertLinkSlot* h)
  {
                          igj((ProxyLink* )h);
  }
  #endregion
 #region PropertyTableLinkSlot
  /// <summary>
  /// Same in-place release for the property table link slot.
  /// </summary>
  internal static unsafe void ReleasePropertyTableLinkHandle(PropertyTableLinkSlot* h)
  {
                          igj((ProxyLink* )h);
  }
  #endregion
 #region CurveLoop
  internal static unsafe void ConvertCurveLoopToNative(ref CurveLoopProxy managedObj, CurveLoop** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass passTypeStruct)
  {
    // Forwards to ConvertCurveLoopValueToNative with the pointer slot and convParam.
    ConvertCurveLoopValueToNative(managedObj, nativeObj, convParam);
  }
  #endregion

 #region CurveLoop
  /// <summary>
  /// A zero first word gives a null proxy; otherwise the owning slot goes to CreateCurveLoopProxy.
  /// </summary>
  internal static unsafe void ConvertOwnedCurveLoopToManaged(CurveLoopPtr* nativeObj, ref CurveLoopProxy managedObj, _api_proxytype_tag_owner passTypeStruct)
  {
    if (*((IntPtr* )nativeObj) == IntPtr.Zero)
    {
      managedObj = null;
    }
    else
    {
      CreateCurveLoopProxy(nativeObj, ref managedObj);
    }
  }
  #endregion
 #region PropertyTableEntry
  /// <summary>
  /// Same zero-word test for the owned property table slot before CreatePropertyTableEntryProxy is
  /// called.
  /// </summary>
  internal static unsafe void ConvertOwnedPropertyTableEntryToManaged(PropertyTableEntrySlot* nativeObj, ref PropertyTableEntryProxy managedObj, _api_proxytype_tag_owner passTypeStruct)
  {
    if (*((IntPtr* )nativeObj) == IntPtr.Zero)
    {
      managedObj = null;
    }
    else
    {
      CreatePropertyTableEntryProxy(nativeObj, ref managedObj);
    }
  }
  #endregion
 #region LinkLoadResult
  /// <summary>
  /// Unlike ConvertOwnedLinkLoadResultToManaged, there is no zero test here, so a slot holding null
  /// still goes to CreateLinkLoadResultProxy.
  /// </summary>
  internal static unsafe void WrapLinkLoadResultHandle(LinkLoadResultPtr* nativeObj, ref LinkLoadResultProxy managedObj, _api_proxytype_tag_refclass passTypeStruct)
  {
    CreateLinkLoadResultProxy(nativeObj, ref managedObj);
  }
  #endregion
 #region TopographyLinkLoadOption
  /// <summary>
  /// No zero test, unlike ConvertOwnedTopoLinkLoadOptionToManaged.
  /// </summary>
  internal static unsafe void WrapTopoLinkLoadOptionHandle(OwnedTopoLinkOptionRef* nativeObj, ref TopographyLinkLoadOptionProxy managedObj, _api_proxytype_tag_refclass passTypeStruct)
  {
    CreateTopographyLinkLoadOptionProxy(nativeObj, ref managedObj);
  }
  #endregion
 #region SiteSubRegion
  /// <summary>
  /// No zero test, unlike ConvertOwnedSiteSubRegionToManaged.
  /// </summary>
  internal static unsafe void WrapSiteSubRegionHandle(OwnedSiteSubRegionRef* nativeObj, ref SiteSubRegionProxy managedObj, _api_proxytype_tag_refclass passTypeStruct)
  {
    WrapSiteSubRegionPtr(nativeObj, ref managedObj);
  }
  #endregion
 #region XYZ
  /// <summary>
  /// Returns the XYZ address unchanged.
  /// </summary>
  internal static unsafe XYZUtils.XYZ* IdentityXYZPointer(XYZUtils.XYZ* t)
  {
    return t;
  }
  #endregion
 #region PolymeshFacet
  internal static unsafe PolymeshFacet* IdentityPolymeshFacetPointer(PolymeshFacet* t)
  {
    return t;
  }
  #endregion
 #region ToposurfaceData
  /// <summary>
  /// Empty owner slot gives null; a filled one is wrapped by CreateToposurfaceDataProxy.
  /// </summary>
  internal static unsafe void ConvertOwnedToposurfaceDataToManaged(ToposurfaceDataPtr* nativeObj, ref ToposurfaceDataProxy managedObj, _api_proxytype_tag_owner passTypeStruct)
  {
    if (*((IntPtr* )nativeObj) == IntPtr.Zero)
    {
      managedObj = null;
    }
    else
    {
      CreateToposurfaceDataProxy(nativeObj, ref managedObj);
    }
  }
  #endregion

 #region ToposurfaceData
  /// <summary>
  /// The proxy is passed without ref, so the call binds to the same-named by-value overload.
  /// </summary>
  internal static unsafe void ConvertToposurfaceDataToNative(ref ToposurfaceDataProxy managedObj, ToposurfaceData** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass passTypeStruct)
  {
    ConvertToposurfaceDataToNative(managedObj, nativeObj, convParam);
  }
  #endregion

 #region ToposurfaceData
  /// <summary>
  /// Returns the toposurface address unchanged.
  /// </summary>
  internal static unsafe ToposurfaceData* IdentityToposurfaceDataPointer(ToposurfaceData* t)
  {
    return t;
  }
  #endregion
 #region AlzPointer
  internal static unsafe AlzPointer* IdentityAlzPointer(AlzPointer* t)
  {
    return t;
  }
  #endregion
 #region StdAwcPointer
  /// <summary>
  /// Each of these pass-through helpers returns its pointer argument unchanged.
  /// </summary>
  internal static unsafe std.StdAwcPointer* PassThroughStdAwc(std.StdAwcPointer* _Arg)
  {
    return _Arg;
  }
  #endregion
 #region StdAwfPointer
  internal static unsafe std.StdAwfPointer* PassThroughStdAwf(std.StdAwfPointer* _Arg)
  {
    return _Arg;
  }
  #endregion
 #region StdAwjPointer
  internal static unsafe std.StdAwjPointer* PassThroughStdAwj(std.StdAwjPointer* _Arg)
  {
    return _Arg;
  }
  #endregion
 #region StdAwmPointer
  internal static unsafe std.StdAwmPointer* PassThroughStdAwm(std.StdAwmPointer* _Arg)
  {
    return _Arg;
  }
  #endregion
 #region double *
  /// <summary>
  /// Exchanges the two pointer values through a temporary; the doubles they point at are not
  /// touched, and passing the same address for both leaves it unchanged.
  /// </summary>
  internal static unsafe void SwapDoublePointers(double** _Left, double** _Right)
  {
    double* ptr = *_Left;
    *_Left = *_Right;
    *_Right = ptr;
  }
  #endregion
 #region StdAzgPointer
  /// <summary>
  /// Only the pointer is handed to igh, which is also the release path for the other std pointer
  /// types below.
  /// </summary>
  internal static unsafe void DeallocateStdAzg(crs.NativeAllocatorA* _Al, std.StdAzgPointer* _Ptr, ulong _Count)
  {
    igh(_Ptr);
  }
  #endregion
 #region StdAwmPointer
  internal static unsafe void DeallocateStdAwm(crs.NativeAllocatorB* _Al, std.StdAwmPointer* _Ptr, ulong _Count)
  {
    igh(_Ptr);
  }
  #endregion
 #region StdAwmPointer
  /// <summary>
  /// Calls igi with _Count and 16 and casts the result; memory from here is returned through
  /// DeallocateStdAwm and igh.
  /// </summary>
  internal static unsafe std.StdAwmPointer* AllocateStdAwm(crs.NativeAllocatorB* _Al, ulong _Count)
  {
    return ((std.StdAwmPointer* )igi(_Count, 16ul));
  }
  #endregion
 #region StdAwjPointer
  internal static unsafe void DeallocateStdAwj(crs.NativeAllocatorC* _Al, std.StdAwjPointer* _Ptr, ulong _Count)
  {
    igh(_Ptr);
  }
  #endregion
 #region StdAwjPointer
  internal static unsafe std.StdAwjPointer* AllocateStdAwj(crs.NativeAllocatorC* _Al, ulong _Count)
  {
    // Same igi call with _Count and 16 as the Awm allocator; pairs with DeallocateStdAwj.
    return ((std.StdAwjPointer* )igi(_Count, 16ul));
  }
  #endregion
 #region StdAwfPointer
  internal static unsafe void DeallocateStdAwf(crs.NativeAllocatorD* _Al, std.StdAwfPointer* _Ptr, ulong _Count)
  {
    igh(_Ptr);
  }
  #endregion
 #region StdAwfPointer
  internal static unsafe std.StdAwfPointer* AllocateStdAwf(crs.NativeAllocatorD* _Al, ulong _Count)
  {
    // Same igi call as the other allocators; pairs with DeallocateStdAwf.
    return ((std.StdAwfPointer* )igi(_Count, 16ul));
  }
  #endregion
 #region StdAwcPointer
  internal static unsafe void DeallocateStdAwc(crs.NativeAllocatorE* _Al, std.StdAwcPointer* _Ptr, ulong _Count)
  {
    igh(_Ptr);
  }
  #endregion
 #region StdAwcPointer
  internal static unsafe std.StdAwcPointer* AllocateStdAwc(crs.NativeAllocatorE* _Al, ulong _Count)
  {
    // Same igi call as the other allocators; pairs with DeallocateStdAwc.
    return ((std.StdAwcPointer* )igi(_Count, 16ul));
  }
  #endregion

 #region NativeHolderB
  /// <summary>
  /// Reads the holder's first word as the target pointer.
  /// </summary>
  internal static unsafe std.StdBcbTarget* GetStdBcbTarget(crs.NativeHolderB* h)
  {
    return *((std.StdBcbTarget** )h);
  }
  #endregion

 #region StdIteratorA
  /// <summary>
  /// Equal when both iterators hold the same address; the pointees are not compared.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreIteratorsEqual(std70.StdIteratorA* h, std70.StdIteratorA* _Right)
  {
    return ((*(ToposurfaceDataPtr**)h) == (*(ToposurfaceDataPtr**)_Right));
  }
  #endregion

 #region StdIteratorA
  /// <summary>
  /// Steps the stored position by one 8-byte slot, so 0x1000 becomes 0x1008. No end check is made;
  /// callers stop by comparing with an end iterator through AreIteratorsEqual.
  /// </summary>
  internal static unsafe std70.StdIteratorA* AdvanceIteratorByOne(std70.StdIteratorA* h)
  {
    {
      ToposurfaceDataPtr* ptr = *(ToposurfaceDataPtr** )h;
      *(void**)h = (void*)((ulong)ptr + 8ul);
      return h;
    }
  }
  #endregion
 #region StdIteratorA
  /// <summary>
  /// Returns the slot address the iterator currently holds, without dereferencing it.
  /// </summary>
  internal static unsafe ToposurfaceDataPtr* GetIteratorTarget(std70.StdIteratorA* h)
  {
    return *((ToposurfaceDataPtr** )h);
  }
  #endregion
 #region StdIteratorA
  /// <summary>
  /// Sets the iterator from the value iba returns for the pointer stored in h, whereas
  /// InitIteratorFromPointer below copies the stored pointer as is.
  /// </summary>
  internal static unsafe std70.StdIteratorA* InitIteratorFromIndexed(IndexedPointer* h, std70.StdIteratorA* iterator)
  {
    *(void**)iterator = iba(*(void**)h);
    return iterator;
  }
  #endregion
 #region StdIteratorA
  internal static unsafe std70.StdIteratorA* InitIteratorFromPointer(IndexedPointer* h, std70.StdIteratorA* iterator)
  {
    *(void**)iterator= *(void**)h;
    return iterator;
  }
  #endregion
 #region ToposurfaceData
  /// <summary>
  /// The flag-less form of DestroyToposurfaceHandle: same ibt then iaj teardown and zeroing, but
  /// the slot itself is never freed and can be filled again.
  /// </summary>
  internal static unsafe void ResetToposurfaceHandle(ToposurfaceDataPtr* h)
  {
    ToposurfaceData* ptr = *(ToposurfaceData** )h;
    if (ptr != null)
    {
        ibt(ptr);
        iaj(ptr);
    }
    *(long*)h = 0L;
  }
  #endregion
 #region NativeAssignable
  internal static unsafe crs.NativeAssignable* AssignNativeAssignable(crs.NativeAssignable* h,crs.NativeAssignable* other)
  {
    return (crs.NativeAssignable*)h;
  }
  #endregion
 #region StdIteratorB
  /// <summary>
  /// Compares the two stored facet addresses, not the facets themselves.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreIteratorsEqualB(std70.StdIteratorB* h, std70.StdIteratorB* _Right)
  {
    return ((*(PolymeshFacet**)h) == (*(PolymeshFacet**)_Right));
  }
  #endregion

 #region StdIteratorB
  /// <summary>
  /// Steps by 12 bytes per call, so 0x2000 becomes 0x200C; mixing this with the 8-byte iterators
  /// would misalign the position.
  /// </summary>
  internal static unsafe std70.StdIteratorB* AdvanceIteratorByTwelve(std70.StdIteratorB* h)
  {
    {
      PolymeshFacet* ptr = *(PolymeshFacet** )h;
      *(void**)h = (void*)((ulong)ptr + 12ul);
      return h;
    }
  }
  #endregion
 #region StdIteratorB
  /// <summary>
  /// Returns the current facet address the iterator holds.
  /// </summary>
  internal static unsafe PolymeshFacet* GetPolymeshFacetTarget(std70.StdIteratorB* h)
  {
    return *((PolymeshFacet** )h);
  }
  #endregion

 #region NativeNodeA
  /// <summary>
  /// True exactly when hgc returns false for the two nodes; the result marshals as one byte.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool NodeADiffersFromNodeB(crs.NativeNodeA* h, crs.NativeNodeB* x)
  {
    return !hgc(h, x);
  }
  #endregion
 #region StdIteratorB
  /// <summary>
  /// Same split as the A iterators: this form goes through iba, the next copies the pointer
  /// directly.
  /// </summary>
  internal static unsafe std70.StdIteratorB* InitIteratorFromIndexedAny(AnyIndexedSlot* h, std70.StdIteratorB* iterator)
  {
    *(void**)iterator = iba(*(void**)h);
    return iterator;
  }
  #endregion
 #region StdIteratorB
  internal static unsafe std70.StdIteratorB* InitIteratorFromPointerAny(AnyIndexedSlot* h, std70.StdIteratorB* iterator)
  {
    *(void**)iterator = *(void**)h;
    return iterator;
  }
  #endregion
 #region StdIteratorC
  /// <summary>
  /// Equal when both iterators hold the same slot address.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreIteratorsEqualC(std70.StdIteratorC* h, std70.StdIteratorC* _Right)
  {
    return ((*(PropertyTableEntrySlot**)h) == (*(PropertyTableEntrySlot**)_Right));
  }
  #endregion

 #region StdIteratorC
  /// <summary>
  /// Steps by one 8-byte slot, so 0x3000 becomes 0x3008.
  /// </summary>
  internal static unsafe std70.StdIteratorC* AdvanceIteratorByEight(std70.StdIteratorC* h)
  {
    {
      PropertyTableEntrySlot* ptr = *(PropertyTableEntrySlot** )h;
      *(void**)h = (void*)((ulong)ptr + 8ul);
      return h;
    }
  }
  #endregion
 #region StdIteratorC
  internal static unsafe PropertyTableEntrySlot* GetPropertyTableEntrySlotTarget(std70.StdIteratorC* h)
  {
    return *((PropertyTableEntrySlot** )h);
  }
  #endregion
 #region ElementSlotArray
  /// <summary>
  /// Returns the address of slot 0; GetElementAddress with idx = 0 yields the same address.
  /// </summary>
  internal static unsafe PropertyTableEntrySlot* GetFirstElementSlot(ElementSlotArray* h)
  {
    return *((PropertyTableEntrySlot** )h);
  }
  #endregion
 #region StdIteratorC
  /// <summary>
  /// Iterator start derived through iba from the array's stored pointer.
  /// </summary>
  internal static unsafe std70.StdIteratorC* InitIteratorFromIndexedElementSlots(ElementSlotArray* h, std70.StdIteratorC* iterator)
  {
    *(void**)iterator = iba(*(void**)h);
    return iterator;
  }
  #endregion
 #region StdIteratorC
  /// <summary>
  /// Iterator start copied directly from the array's stored pointer.
  /// </summary>
  internal static unsafe std70.StdIteratorC* InitIteratorFromPointerElementSlots(ElementSlotArray* h, std70.StdIteratorC* iterator)
  {
    *(void**)iterator= *(void**)h;
    return iterator;
  }
  #endregion
 #region NativeVectorHeaderG
  internal static unsafe void ReleaseVectorHeaderG(crs.NativeVectorHeaderG* _Left)
  {
    // Nothing is needed to do.
  }
  #endregion
 #region NativeVectorHeaderG
  /// <summary>
  /// Nulls the header's first word and returns h; nothing it pointed at is released.
  /// </summary>
  internal static unsafe crs.NativeVectorHeaderG* ClearVectorHeaderG(crs.NativeVectorHeaderG* h)
  {
    *(void**)h = null;
    return h;
  }
  #endregion
 #region StdBaaView
  internal static unsafe void ReleaseStdBaaPair(std.StdBaaView* h, std.StdBaaArg* param0)
  {
  }
  #endregion
 #region StdAwaView
  /// <summary>
  /// Reinterprets the same address as the Baa view; no offset is applied and no data changes.
  /// </summary>
  internal static unsafe std.StdBaaView* CastStdAwaToBaa(std.StdAwaView* h)
  {
    return ((std.StdBaaView* )h);
  }
  #endregion
 #region StdAwaView
  internal static unsafe std.StdBaaView* CastStdAwaToBaaB(std.StdAwaView* h)
  {
    return ((std.StdBaaView* )h);
  }
  #endregion
 #region StdAwaView
  /// <summary>
  /// Same address viewed as the Bcr form.
  /// </summary>
  internal static unsafe StdAwaBcrView* CastStdAwaToBcr(std.StdAwaView* h)
  {
    return ((StdAwaBcrView* )h);
  }
  #endregion
 #region NativeVectorA
  /// <summary>
  /// Reinterprets the vector's address as its allocator type with no offset, so both views share
  /// the vector's first bytes.
  /// </summary>
  internal static unsafe crs.NativeAllocatorE* CastVectorToAllocator(crs.NativeVectorA* h)
  {
    return ((crs.NativeAllocatorE* )h);
  }
  #endregion
 #region NativeVectorA
  /// <summary>
  /// Another typed view of the A vector's first field, identical to CastVectorToStdPointerArray.
  /// </summary>
  internal static unsafe std.StdAwcPointer** CastVectorToStdAwcPointerArray(crs.NativeVectorA* h)
  {
    return ((std.StdAwcPointer** )h);
  }
  #endregion
 #region NativeVectorA
  /// <summary>
  /// Does nothing when the first word is zero. Otherwise it calls hng with the start value, then
  /// igh on the same address, then nulls the word, so a second call finds zero and frees nothing
  /// again. The vector's other words are left as they were.
  /// </summary>
  internal static unsafe void FreeVectorStorage(crs.NativeVectorA* h)
  {
    long begin = *(long*)h;
    if (begin != 0)
    {
      hng(begin);
      igh(*(void**)h);
      *(void**)h = null;
    }
  }
  #endregion
 #region NativeVectorHeaderH
  internal static unsafe void ReleaseVectorHeaderH(crs.NativeVectorHeaderH* h)
  {
    // none
  }
  #endregion
 #region NativeVectorHeaderH
  /// <summary>
  /// Nulls the header's first word and returns h, like ClearVectorHeaderG.
  /// </summary>
  internal static unsafe crs.NativeVectorHeaderH* ClearVectorHeaderH(crs.NativeVectorHeaderH* h)
  {
    *(void**)h = null;
    return h;
  }
  #endregion
 #region StdBadView
  internal static unsafe void ReleaseStdBadPair(std.StdBadView* h, std.StdBadArg* param0)
  {
  }
  #endregion
 #region StdAwdView
  /// <summary>
  /// Reinterprets the Awd view as the Bad view at the same address.
  /// </summary>
  internal static unsafe std.StdBadView* CastStdAwdToBad(std.StdAwdView* h)
  {
    return ((std.StdBadView* )h);
  }
  #endregion
 #region StdAwdView
  internal static unsafe std.StdBadView* CastStdAwdToBadB(std.StdAwdView* h)
  {
    return ((std.StdBadView* )h);
  }
  #endregion
 #region StdAwdView
  /// <summary>
  /// Same address viewed as the Bcs form.
  /// </summary>
  internal static unsafe StdAwdBcsView* CastStdAwdToBcs(std.StdAwdView* h)
  {
    return ((StdAwdBcsView* )h);
  }
  #endregion
 #region NativeVectorB
  /// <summary>
  /// Reinterprets the B vector as its allocator type with no offset.
  /// </summary>
  internal static unsafe crs.NativeAllocatorD* CastVectorToAllocatorB(crs.NativeVectorB* h)
    {
      return ((crs.NativeAllocatorD*)h);
    }
  #endregion
 #region NativeVectorB
  /// <summary>
  /// Typed view of the B vector's first field, identical to CastVectorToStdPointerArrayB.
  /// </summary>
  internal static unsafe std.StdAwfPointer** CastVectorToStdAwfPointerArray(crs.NativeVectorB* h)
  {
    return ((std.StdAwfPointer** )h);
  }
  #endregion
}
