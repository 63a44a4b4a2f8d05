/*
 * Moves a cart back and forth between a start point and an end point, driven by a state field that
 * Update checks each frame. Outside tutorial mode, the cycle starts only once the house reports
 * nonzero utilization. Arriving at either end sets a non-moving state and starts a coroutine that
 * later sets the next moving state. Speed is reset to speedFactor at every arrival, so any
 * speed-up lasts one leg only.
 */
using System.Collections;
using UnityEngine;
using Velvomex.Renrevel.Utils;
using Velvomex.Renrevel.Iso.House;
using Velvomex.Renrevel.Game;

public class CartController:MonoBehaviour
{
	public Transform cart;
	public GameObject diamonds;
	public Transform startPoint;
	public Transform endPoint;

	private int startAfterTime;
	private float minTime = 1.0f;
	private float maxTime = 3.0f;
	private float speed;
	private float cartWaitAtShippingDepot = 1f;
	private float speedFactor = 2.0f;
	private ForkLifterState cartState;
	private HouseIsoController houseIsoController;

	public void Initialize ()
	{
		speed = speedFactor;
		cart.position = startPoint.position;
		houseIsoController = GameController.SharedInstance.isoController.houseIsoController;
		if (!GameController.SharedInstance.IsTutorialMode) {
			StartCoroutine (CheckMinerInMines ());
		}
	}

	public void StartCart ()
	{
		speed = speedFactor;
		diamonds.SetActive (true);
		if (GameController.SharedInstance.IsTutorialMode) {
			// Tutorial mode skips the mine wait and moves at 1.3 times the base speed (2.6 units
			// per second).
			speed *= 1.3f;
			cartState = ForkLifterState.TowardsShipping;
		} else {
			CartReachedBackToMine ();
		}
	}

	private IEnumerator CheckMinerInMines ()
	{
		// Checks once a second and exits on the first nonzero reading.
		while (houseIsoController.GetTotalUtilization () == 0.0) {
			yield return new WaitForSeconds (1.0f);
		}
		StartCart ();
	}

	void Update ()
	{
		if (cartState == ForkLifterState.TowardsShipping ||
		    cartState == ForkLifterState.BackToHouse) {
			CartMovement ();
		}
	}

	private void CartMovement ()
	{
		float step = speed * Time.smoothDeltaTime;
		Vector3 newPosition;
		if (cartState == ForkLifterState.TowardsShipping) {
			newPosition = Vector3.MoveTowards (cart.position, endPoint.position, step);
		}
		else {
			newPosition = Vector3.MoveTowards (cart.position, startPoint.position, step);
		}
		float dis = Vector3.Distance (cart.position, newPosition);
		// MoveTowards stops at the target, so a move shorter than the step means the cart arrived.
		// For example, with a step of 0.1 and 0.04 left, the difference is 0.06 and the arrival
		// runs. The position is still applied after that, which lands the cart on the target.
		if (step - dis > 0.001) {
			if (cartState == ForkLifterState.TowardsShipping) {
				cartState = ForkLifterState.Waiting;
				CartReachedToShippingDepot ();
			}
			else {
				cartState = ForkLifterState.Resting;
				CartReachedBackToMine ();
			}
		}
		cart.position = newPosition;
	}

	private void CartReachedToShippingDepot ()
	{
		speed = speedFactor;
		diamonds.SetActive (false);
		StartCoroutine (CartWaitAtShippingDepot (cartWaitAtShippingDepot));

		if (GameController.SharedInstance.IsTutorialMode) {
			GameController.SharedInstance.tutorialController.OnCartComplete ();
		}
	}

	private IEnumerator CartWaitAtShippingDepot (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		cartState = ForkLifterState.BackToHouse;
	}

	private void CartReachedBackToMine ()
	{
		speed = speedFactor;
		diamonds.SetActive (true);
		// The float Random.Range gives a wait of 1 to 3 seconds.
		StartCoroutine (CartWaitAtMine (Random.Range (minTime, maxTime)));
	}

	private IEnumerator CartWaitAtMine (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		cartState = ForkLifterState.TowardsShipping;
	}

	public void FastForwardCart ()
	{
		// Repeated calls compound (2x, 4x) until the next arrival resets the speed.
		speed *= 2.0f;
	}

	public void Reset ()
	{
		// Initialize does not touch cartState, so Reset sets Resting first to stop motion, and
		// stops the pending waits so none of them sets the cart moving again.
		cartState = ForkLifterState.Resting;
		StopAllCoroutines ();
		Initialize ();
	}
}
