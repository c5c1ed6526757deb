// Stand-in for the SimpleFramework kit's managers (namespace SimpleFramework.Manager): UI_SlotMachine.cs
// imports the namespace but takes nothing from it. A namespace exists for C# only while it holds a type
// (an internal one is enough for another assembly's `using`), so it holds this empty one.
namespace SimpleFramework.Manager
{
	internal static class NamespacePlaceholder { }
}
