// Stand-in for Prime31's P31Error (the plugins are not here): an error as the plugins report it.
namespace Prime31
{
	public class P31Error
	{
		public string message;
	}
}
