// Stand-in for Prime31's REST/JSON kit (namespace P31RestKit): QuestionLogic.cs and QinZiPanelLogic.cs
// import the namespace but take nothing from it (their JSON is LitJson's). A namespace exists for C# only
// while it holds a type (an internal one is enough for another assembly's `using`), so it holds this empty one.
namespace P31RestKit
{
	internal static class NamespacePlaceholder { }
}
