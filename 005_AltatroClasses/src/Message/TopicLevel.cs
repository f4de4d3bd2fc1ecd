/*
 * Placement of a Topic: Common at 0, Top at 1, Placard at 2.
 */
namespace Altatro.Classes.Message
{
    public enum TopicLevel
    {
        Common = 0,
        Top = 1,
        Placard = 2
    }
}
