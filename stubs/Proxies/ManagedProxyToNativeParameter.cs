// Stand-in for the CAD host's proxy framework: the parameter a managed-to-native converter is given.
namespace Autodesk.Revit.Proxy.DB;

internal class ManagedProxyToNativeParameter
{
	internal ManagedProxyToNativeParameter(ManagedProxyToNativeOption option, string argName)
	{
		Option = option;
		ArgName = argName;
	}

	internal ManagedProxyToNativeOption Option { get; }

	internal string ArgName { get; }

	public override string ToString()
	{
		return "The input argument \"" + ArgName + "\" may not be null.";
	}
}
