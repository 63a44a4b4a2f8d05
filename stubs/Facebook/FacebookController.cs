// Stand-in for the Facebook sign-in (FacebookController): the account's friends are data the host
// fills in (InvitableFriends, PlayingFriends). LogIn logs in, then raises the game's SocialEvents with
// them; InviteFriendsUsingIDs prints the invites and records them in InvitedIDs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Velvomex.Renrevel.NSSocial
{
    public class FacebookController
    {
        public static List<FacebookFriendsModel> InvitableFriends = new List<FacebookFriendsModel>();
        public static List<FacebookFriendsModel> PlayingFriends = new List<FacebookFriendsModel>();
        public static List<string> InvitedIDs = new List<string>();

        static FacebookController _instance;

        public bool IsFacebookLoggedIn;
        public Dictionary<string, FacebookFriendsModel> InvitableFriendsDict;
        public Dictionary<string, FacebookFriendsModel> FriendsDict;

        static FacebookController()
        {
            Engine.OnReset += () => { _instance = null; InvitableFriends.Clear(); PlayingFriends.Clear(); InvitedIDs.Clear(); };
        }

        public static FacebookController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FacebookController();
                }
                return _instance;
            }
        }

        public void LogIn()
        {
            IsFacebookLoggedIn = true;
            InvitableFriendsDict = new Dictionary<string, FacebookFriendsModel>();
            foreach (FacebookFriendsModel friend in InvitableFriends) InvitableFriendsDict[friend.ID] = friend;
            FriendsDict = new Dictionary<string, FacebookFriendsModel>();
            foreach (FacebookFriendsModel friend in PlayingFriends) FriendsDict[friend.ID] = friend;
            Console.WriteLine("[Facebook] logged in: " + InvitableFriendsDict.Count + " invitable friends, " + FriendsDict.Count + " friends playing");

            SocialEvents.DoLoginComplete();
            SocialEvents.DoFetchInvitableFriendsComplete(InvitableFriendsDict);
            SocialEvents.DoFetchFriendsPlayingGameComplete(FriendsDict);
        }

        public void InviteFriendsUsingIDs(List<string> friendIDs)
        {
            foreach (string id in friendIDs)
            {
                FacebookFriendsModel friend;
                InvitableFriendsDict.TryGetValue(id, out friend);
                Console.WriteLine("[Facebook] invite sent to " + id + (friend != null ? " (" + friend.FriendName + ")" : ""));
                InvitedIDs.Add(id);
            }
        }
    }
}
