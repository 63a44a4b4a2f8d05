/*
 * Plays the train horn each time the train receives a press.
 */
using UnityEngine;

public class TrainTap : GenericIsoEventHandler{

	public override void OnPress (Vector3 hitPoint)
	{
		SoundController.PlayTrainHornSound();
	}
}
