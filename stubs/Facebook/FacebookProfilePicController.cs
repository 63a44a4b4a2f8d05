// Stand-in for the Facebook profile picture download (FacebookProfilePicController): each friend
// without a picture gets a blank placeholder Sprite named after the friend's ID.
using System.Collections.Generic;
using UnityEngine;

namespace Velvomex.Renrevel.NSSocial
{
    public class FacebookProfilePicController
    {
        public void DownloadAllInvitableFriendsProfilePic()
        {
            Download(FacebookController.Instance.InvitableFriendsDict);
        }

        public void DownloadAllPlayingFriendsProfilePic()
        {
            Download(FacebookController.Instance.FriendsDict);
        }

        void Download(Dictionary<string, FacebookFriendsModel> friends)
        {
            foreach (FacebookFriendsModel friend in friends.Values)
            {
                if (friend.FriendProfilePic == null) friend.FriendProfilePic = Resources.Load<Sprite>("ProfilePics/" + friend.ID);
            }
        }
    }
}
