using UnityEngine;

namespace Velvomex.Renrevel.Iso
{
    /// <summary>
    /// Scene anchors for the dragon's routes. walkCenterPosition must hold at least 3 entries,
    /// since landing picks among the first 3.
    /// </summary>
    public class LittleDragonPositions : MonoBehaviour
    {

        public Transform dragonCave;  //Dragon cave where dragon hibernate
        public Transform caveFront; //Dragon cave front that dragon go on exit
        public Transform flyCenterPosition; //Dragon fly center empty gameobject
        public Transform caveDoorPosition; //Dragon caveDoor center position gameobject
        /// <summary>
        /// Center of the chase zone; chase targets are clamped to a radius of 13.5 units around it.
        /// </summary>
        public Transform dragonChaseMinerCenterPosition;
        public Transform[] walkCenterPosition; //Array of ground centers
    }
}
