/*
 * Plain friend data; nothing here sets isFriendSelected, so it starts false.
 */
using UnityEngine;

namespace Velvomex.Renrevel.NSSocial
{
    public class FacebookFriendsModel
    {
        public string ID;
        public string FriendName;
        public string FriendDescription;
        public Sprite FriendProfilePic;
        public bool isFriendSelected;
    }
}
