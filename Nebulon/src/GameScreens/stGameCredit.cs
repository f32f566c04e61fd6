/*
 * Holds one credits entry: a heading and the names listed under it.
 */
namespace Nebulon.GameScreens
{
	public struct stGameCredit
	{
		public string title;
		public string[] contributors;

		public stGameCredit(string title, string[] contributors)
		{
			this.title = title;
			this.contributors = contributors;
		}
	}
}
