using Velvomex.Renrevel.Utils;

namespace Velvomex.Renrevel.Notification
{
    /// <summary>
    /// A notice on the HUD; id is the news id of a news notice.
    /// </summary>
    public class GeneralNotificationModel
    {
        public NotificationType notificationType;
        public int id;

        public GeneralNotificationModel(NotificationType notificationType)
        {
            this.notificationType = notificationType;
        }
    }

    public class PuzzlePieceFoundNotificationModel : GeneralNotificationModel
    {
        public PuzzlePieceFoundNotificationModel() : base(NotificationType.PuzzlePieceFoundNotification) { }
    }

    /// <summary>
    /// A trophy won: trophyType 0 Bronze, 1 Silver, 2 Gold, 3 Platinum, of wool level woolLevel.
    /// </summary>
    public class TrophyNotificationModel : GeneralNotificationModel
    {
        public int trophyType;
        public int woolLevel;

        public TrophyNotificationModel(int trophyType, int woolLevel) : base(NotificationType.TrophyNotification)
        {
            this.trophyType = trophyType;
            this.woolLevel = woolLevel;
        }
    }
}
