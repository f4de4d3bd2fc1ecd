namespace Altatro.Classes.Message
{
    /// <summary>
    /// Topic content for a vote; it has no text form.
    /// </summary>
    public class VoteContent : IContent
    {
        /// <summary>
        /// Initialize a new instance of VoteContent
        /// </summary>
        public VoteContent()
        {
        }
        /// <summary>
        /// Vote content has no text form
        /// </summary>
        /// <returns>Always null</returns>
        public string ToXmlNText()
        {
            return null;
        }
    }
}
