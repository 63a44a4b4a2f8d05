/*
 * Spins a wheel about its own x axis each frame the train is in the scene, in step with the
 * train's speed.
 */
using UnityEngine;

using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Iso;

public class TrainWheelAnimation : MonoBehaviour {

	TrainController trainController;

	float wheelSpeedfactor = 120;

	void Start(){
		trainController = GameController.SharedInstance.isoController.isoRef.trainController;
	}

	void Update(){
		if(trainController.isTrainInScene){
			// At currentSpeed 3 this turns 360 degrees per second.
			transform.Rotate(Vector3.right * Time.deltaTime * trainController.currentSpeed * wheelSpeedfactor);
		}
	}
}
