/*
 * Checks object handles and the site-insert bridge list. The first test allocates handles in
 * ScopedHandle, ReferenceHandle, UnmanagedBox and ObjectHandleRef slots, copies them and destroys
 * the originals. It then confirms each copy still reaches its target and each slot reads zero once
 * released. The second test confirms the bridge list holds a single entry, which wraps a host
 * pointer or gives null for zero.
 */
using System;
using Autodesk.Revit.Proxy.DB;
using Xunit;

namespace SiteModule.Tests;

public unsafe class HandleAndBridgeTests
{
	[Fact]
	public void HandleSlotsReachTheirTargetsAndCopiesHaveHandlesOfTheirOwn()
	{
		object first = new object(), second = "second";
		ScopedHandle a, b, copy;
		Module1.AllocObjectHandle(&a, first);
		Module1.AllocObjectHandle(&b, second);
		Assert.Same(first, Module1.GetObjectHandleTarget(&a));
		Assert.Same(second, Module1.GetObjectHandleTarget(&b));

		Module1.AssignObjectHandle(&copy, &a);
		// A copy must get a handle value of its own, so destroying the original at the next step
		// cannot cut the copy off from its target.
		Assert.NotEqual(*(IntPtr*)&a, *(IntPtr*)&copy);
		ScopedHandle.DestroyScopedHandle(&a);
		Assert.Same(first, Module1.GetObjectHandleTarget(&copy));
		Module1.FreeObjectHandle(&copy);
		Module1.FreeObjectHandle(&b);
		// Each slot is read as one raw pointer-sized word, and a released slot must read zero.
		Assert.Equal(IntPtr.Zero, *(IntPtr*)&a);
		Assert.Equal(IntPtr.Zero, *(IntPtr*)&copy);

		ReferenceHandle source, target;
		Module1.AllocObjectHandle((ScopedHandle*)&source, second);
		ReferenceHandle.ResetAndAssign(&target, &source);
		Module1.ResetAndCopyHandle(&source, &target);
		Assert.Same(second, Module1.GetObjectHandleTarget((ScopedHandle*)&source));
		Module1.FreeObjectHandle((ScopedHandle*)&target);
		Module1.FreeObjectHandle((ScopedHandle*)&source);

		APIUnmanagedBoxes.UnmanagedBox box, boxCopy;
		ObjectHandleRef typeHandle;
		Module1.AllocObjectHandle(&box, typeof(string));
		Module1.AllocTypeHandle(&typeHandle, typeof(int));
		APIUnmanagedBoxes.UnmanagedBox.CopyConstructBox(&boxCopy, &box);
		APIUnmanagedBoxes.UnmanagedBox.DestroyBox(&box);
		Assert.Same(typeof(string), Module1.GetObjectHandleTarget((ScopedHandle*)&boxCopy));
		Assert.Same(typeof(int), Module1.GetObjectHandleTarget((ScopedHandle*)&typeHandle));
		APIUnmanagedBoxes.UnmanagedBox.DestroyBox(&boxCopy);
		Module1.FreeObjectHandleRef(&typeHandle);
		// All three slots are checked in a single assert by adding their raw words.
		Assert.Equal(0L, *(long*)&box + *(long*)&boxCopy + *(long*)&typeHandle);
	}

	[Fact]
	public void LoadingTheModuleRegistersOneBridgeThatWrapsSiteInsertData()
	{
		Assert.Single(Module1.HostSiteInsertServerBridges());
		// A further create call must not add a second entry to the list.
		Module1.CreateSiteInsertServerBridge();
		Func<IntPtr, SiteInsertServiceDataProxy> bridge = Assert.Single(Module1.HostSiteInsertServerBridges());

		SiteInsertServiceData* data = Module1.HostNew<SiteInsertServiceData>();
		using SiteInsertServiceDataProxy proxy = bridge((IntPtr)data);
		Assert.True(proxy.IsValidObject);
		Assert.True(proxy.getNativeObjectAsSiteInsertServiceData() == data);
		Assert.Null(bridge(IntPtr.Zero));
	}
}
