// Stand-in for ootii's message dispatcher (namespace com.ootii.Messages): Common.cs imports the namespace
// but takes nothing from it. A namespace exists for C# only while it holds a type (an internal one is
// enough for another assembly's `using`), so it holds this empty one.
namespace com.ootii.Messages
{
	internal static class NamespacePlaceholder { }
}
