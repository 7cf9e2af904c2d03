// Stand-in for the Facebook SDK's MiniJSON (namespace Facebook.MiniJSON): not Facebook's code.
// Pay.cs imports the namespace and calls nothing in it.
namespace Facebook.MiniJSON
{
	public static class Json { }
}
