/*
 * Shows a train car's shipment objects one by one, 0.3 seconds apart after a start delay, and
 * hides them all again when asked.
 */
using UnityEngine;
using System.Collections;

public class TrainJoints : MonoBehaviour {

	public GameObject hingedJoined;

	public bool isShowLoading;

	public GameObject[] shipments;

	public void StartLoading(float startDelay){
		// An empty shipments array starts no coroutine.
		if(shipments.Length > 0){
			StartCoroutine(FillingCoroutine(startDelay));
		}
	}

	IEnumerator FillingCoroutine(float startDelay = 0){
		yield return new WaitForSeconds(startDelay);
		int i=0;
		while(i<shipments.Length){
			shipments[i].SetActive(true);
			i++;
			// Four shipments appear over about 0.9 seconds after the delay.
			yield return new WaitForSeconds(0.3f);
		}
	}

	public void DisableAllShipments(){
		for(int i=0; i<shipments.Length; i++){
			shipments[i].SetActive(false);
		}
	}
}
