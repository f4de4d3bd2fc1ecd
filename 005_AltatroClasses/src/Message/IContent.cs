/*
 * Content that renders itself as text; implemented by TextContent and VoteContent.
 */
namespace Altatro.Classes.Message
{
	public interface IContent
	{
		string ToXmlNText();
	}
}
