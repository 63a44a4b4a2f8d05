using UnityEngine.Events;

namespace Velvomex.Renrevel.NSSocial
{
    /// <summary>
    /// What the social network reports back. The friend lists come as an object holding a
    /// Dictionary of FacebookFriendsModel by friend ID.
    /// </summary>
    public class SocialEvents
    {
        public class FriendsEvent : UnityEvent<object> { }

        public static UnityEvent OnLoginCompleteEvent = new UnityEvent();
        public static FriendsEvent FetchInvitableFriendsCompleteEvent = new FriendsEvent();
        public static FriendsEvent FetchFriendsPlayingGameCompleteEvent = new FriendsEvent();

        public static void DoLoginComplete()
        {
            OnLoginCompleteEvent.Invoke();
        }

        public static void DoFetchInvitableFriendsComplete(object friends)
        {
            FetchInvitableFriendsCompleteEvent.Invoke(friends);
        }

        public static void DoFetchFriendsPlayingGameComplete(object friends)
        {
            FetchFriendsPlayingGameCompleteEvent.Invoke(friends);
        }
    }
}
