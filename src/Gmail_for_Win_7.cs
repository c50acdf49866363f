/*
 * Defines the notification and sound choices, each including a None option.
 */
namespace GmailForWin7
{
    public enum NotificationMode
    {
        None,
        MessagesFoundSinceLastCheck,
        AllMessagesInInbox
    };

    public enum SoundMode
    {
        None,
        Default,
        Specified
    };
}
