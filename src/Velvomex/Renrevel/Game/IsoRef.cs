using UnityEngine;
using Velvomex.Renrevel.Iso;

namespace Velvomex.Renrevel.Game
{
    /// <summary>
    /// Scene references of the iso world: the train, the mine cart, and the runner on which
    /// plain classes start their coroutines.
    /// </summary>
    public class IsoRef : MonoBehaviour
    {
        public TrainController trainController;
        public CartController cartController;
        public CoroutineRunner coroutineRunner;
    }
}
