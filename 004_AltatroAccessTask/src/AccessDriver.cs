/*
 * Supplies the Access-backed implementation of each data task that the DBTaskDriver base declares,
 * so callers get database operations through the driver without naming these classes. Each Drive
 * method builds a fresh task object on every call, and no state is shared between them.
 */
using Altatro.DBTask;
using Altatro.DALFactory;

namespace Altatro.AccessTask
{
    public class AccessDriver : DBTaskDriver
    {
        public AccessDriver() {}

        public override AbstractBoardClassTask DriveBoardClassTask()
        {
            return new BoardClassTask();
        }

        public override AbstractBoardTask DriveBoardTask()
        {
            return new BoardTask();
        }

        public override AbstractTopicTask DriveTopicTask()
        {
            return new TopicTask();
        }

        public override AbstractReplyTask DriveReplyTask()
        {
            return new ReplyTask();
        }

        public override AbstractRegUserTask DriveRegUserTask()
        {
            return new RegUserTask();
        }

        public override AbstractFavoriteTask DriveFavoriteTask()
        {
            return new FavoriteTask();
        }

        public override AbstractMailTask DriveMailTask()
        {
            return new MailTask();
        }

        public override AbstractLWordTask DriveLWordTask()
        {
            // The LWord task is served by LeaveWordTask.
            return new LeaveWordTask();
        }
    }
}
