using Tacticsoft;
using UnityEngine;
using UnityEngine.UI;
using Velvomex.Renrevel.Game;

namespace Velvomex.Renrevel.Views
{
    /// <summary>
    /// A cell of the friends tables; ID is the friend it shows.
    /// </summary>
    public class FacebookFriendItemRefs : TableViewCell
    {
        public string ID;
        public Text friendName;
        public Text friendDescription;
        public Image friendProfilePic;
        public GameObject selectTick;

        public void OnFriendItemClicked()
        {
            GameController.SharedInstance.viralityController.viralityPuzzleController.SelectFacebookFriendToInvite(ID);
        }
    }
}
