/*
 * Ordered levels for a Favorite, from None at 0 to TrueLove at 5.
 */
namespace Altatro.Classes.Message
{
	public enum FavoriteLevel
	{
		None = 0,
		Common,
		Like,
		VeryLike,
		Love,
		TrueLove
	}
}
