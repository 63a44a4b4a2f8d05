using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Velvomex.Renrevel.Events;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Iso.House;
using Velvomex.Renrevel.Utils;

namespace Velvomex.Renrevel.Iso
{
	class Reward
	{
		public RewardType rewardType;
		public double rewardQuantity;
	}
	
	/**
	 * The Train Controller is responsible for dynamically creating and positioning train parts
	 * after train stop the room there is an extended func which update will take place in train part
	 * all train parts are added to dictionary with level checking and deletion if train on scene
	 **/
	public class TrainController : MonoBehaviour
	{
		public GameObject waypointContainer;
		
		public Dictionary<int, GameObject> trainPartsDict;
		
		public GameObject[] trainPartsPrefabs;//Contains all Train Prefab in different levels 
		
		float speedFactor = 3f;
		
		public AnimationCurve startCurve;
		
		public AnimationCurve stopCurve;
		
		public GameObject engine;
		
		public GameObject deliveryVan;
		
		public GameObject newsVan;
		
		public Transform trainStartPoint;
		
		public List<Transform> waypoints;
		
		public List<int> currentWaypoints;
		
		public float currentSpeed;
		
		private float startTime;
		
		private float stopTime;
		
		private bool trainStoped = true;
		
		private bool applyBrakes;
		
		int trainStopOnWayPoint = 1;
		
		float trainSpawnMinTime = 15;
		
		float trainSpawnMaxTime = 30;
		
		float trainStopTimeOnPlatform = 3;
		
		float trainStopTimeInTutorial = 1;
		
		int vanStopOnWayPoint = 9;
		
		bool trainBrakeSoundPlayed;
		
		bool trainCrossWayPoint;
		
		ShippingDepotController shippingDepotController;
		
		Dictionary<int, int> updateItemDict;
		
		public bool isTrainInScene;
		
		float volumeReduceFactor;
		
		int vanCurrentWayPoint;
		
		bool isDeliveryVanInScene;
		
		bool isNewsVanInScene;
		
		bool vanCrossWayPoint;
		
		GameController gameController;
		
		public Transform[] hingedPoints;
		
		List<TrainJoints> trainJointsList;
		
		List<VehicleType> vehiclesTypesList;
		
		List<Reward> deliveryVanRewardList;
		
		List<int> newsIdList;
		
		HouseIsoController houseIsoController;

		/**
		 * <summary>
		 * init the train data
		 * </summary>
		 **/
		public void Initialize () {
			gameController = GameController.SharedInstance;
			shippingDepotController = gameController.isoController.shippingDepotController;
			houseIsoController = gameController.isoController.houseIsoController;
			trainPartsDict = new Dictionary<int, GameObject>();
			trainJointsList = new List<TrainJoints>();
			updateItemDict = new Dictionary<int, int>();
			vehiclesTypesList = new List<VehicleType>();
			LoadTrainParts();
			if(gameController.IsTutorialMode){
				AddTrain();
			}else{
				StartCoroutine(CheckMinerInMines());
			}
		}

		/**
		 * <summary>
		 * check the miner is in miners
		 * </summary>
		 **/
		IEnumerator CheckMinerInMines(){
			while(houseIsoController.GetTotalUtilization() == 0){
				yield return new WaitForSeconds(1);
			}
			StartCoroutine(AddTrainCoroutine(Random.Range(trainSpawnMinTime,trainSpawnMaxTime)));
		}

		/**
		 * <summary>
		 * spawn the train after the specified ( delay time)
		 * </summary>
		 * <param name="timeToSpawn">delay time for train spance</param>
		 **/
		IEnumerator AddTrainCoroutine(float timeToSpawn){
			yield return new WaitForSeconds(timeToSpawn);
			AddTrain();
		}

		/**
		 * <summary>
		 * add the train in vehicltype list
		 * </summary>
		 **/
		public void AddTrain(){
			vehiclesTypesList.Add(VehicleType.Train);
			CheckVehicleQueue();
		}

		/**
		 * <summary>
		 * add the delivery van in vehicltype list
		 * </summary>
		 *
		 * <param name="rewardType">the reward type of delivery van</param>
		 * <param name="rewardQuantity">the reward count of delivery van</param>
		 **/
		public void AddDeliveryVehicle(RewardType rewardType, double rewardquantity){
			// Rewards queue in the same order as DeliveryVan entries in the vehicle queue, so
			// StartDeliveryVan can always take index 0.
			Reward rewardData = new Reward();
			rewardData.rewardQuantity = rewardquantity;
			rewardData.rewardType = rewardType;
			if(deliveryVanRewardList == null){
				deliveryVanRewardList = new List<Reward>();
			}
			deliveryVanRewardList.Add(rewardData);
			vehiclesTypesList.Add(VehicleType.DeliveryVan);
			CheckVehicleQueue();
		}

		/**
		 * <summary>
		 * add the news van in vehicltype list
		 * </summary>
		 *
		 * <param name="nId">news id</param>
		 **/
		public void AddNewsVehicle(int nId){
			if(newsIdList == null){
				newsIdList = new List<int>();
			}
			// News ids queue in the same order as NewsVan entries, consumed from index 0 by
			// StartNewsVan.
			newsIdList.Add(nId);
			vehiclesTypesList.Add(VehicleType.NewsVan);
			CheckVehicleQueue();
		}

		/**
		 * <summary>
		 * check the vehicle queue and start it if vehicle list less than one
		 * </summary>
		 **/
		void CheckVehicleQueue(){
			// A count of one means the entry just added is the only one, so it starts now; with
			// more entries it waits until StopTrain or StopVan removes the head and calls
			// StartVehicle.
			if(vehiclesTypesList.Count <= 1){
				StartVehicle();
			}
		}

		/**
		 * <summary>
		 * check the vehicle type and start the perticular vehicle
		 * </summary>
		 **/
		void StartVehicle(){
			if(vehiclesTypesList.Count > 0){
				if(vehiclesTypesList[0] == VehicleType.Train){
					StartTrain();
				}else if(vehiclesTypesList[0] == VehicleType.DeliveryVan){
					StartDeliveryVan();
				}else if(vehiclesTypesList[0] == VehicleType.NewsVan){
					StartNewsVan();
				}
			}
		}

		/**
		 * <summary>
		 * this method loads all trainparts according to current level
		 * </summary>
		 **/
		void LoadTrainParts ()
		{
			// Key 0 is reserved for the engine; JoinTrainParts and TrainMovement index parts by
			// 0..Count-1, so vehicle ids are expected to be consecutive from 1 for every part to
			// be reached.
			trainPartsDict.Add(0, engine);
			foreach (KeyValuePair<int, VehicleModel> item in shippingDepotController.VehicleDict) {
				AddTrainPart(item.Key, item.Value.level);
			}
		}

		/**
		 * this method adds all trainparts according to shippedDepartment's vehicles' level
		 * <param name="trainPartId">the vehicle/trainpart id</param>
		 * <param name="level">level of vehicle</param>
		 **/
		public void AddTrainPart(int trainPartId, int level){
			// Levels start at 1 while the prefab array starts at 0, so level 1 uses
			// trainPartsPrefabs[0].
			GameObject trainPart = Instantiate(Utility.GetObjectForLevel<GameObject>(trainPartsPrefabs, level-1));
			trainPart.transform.SetParent(waypointContainer.transform);
			trainPartsDict.Add(trainPartId, trainPart);
		}

		/**
		 * <summary>
		 * join the train parts
		 * </summary>
		 **/
		void JoinTrainParts(){
			int count = 0;
			currentWaypoints.Clear();
			trainJointsList.Clear();
			// The key itself is unused; parts are looked up by the running count, so each part is
			// placed at the hinge of the part before it, e.g. part 1 at the engine's hinge, part 2
			// at part 1's hinge.
			foreach(int key in trainPartsDict.Keys){
				TrainJoints trainJointsRef = trainPartsDict[count].GetComponent<TrainJoints>();
				trainJointsList.Add(trainJointsRef);
				count++;
				currentWaypoints.Add(0);
				if(count < trainPartsDict.Count){
					trainPartsDict[count].transform.position = trainJointsRef.hingedJoined.transform.position;
					trainPartsDict[count].transform.rotation = trainStartPoint.transform.rotation;
				}
			}
		}

		/**
		 * <summary>
		 * update the train parts
		 * </summary>
		 *
		 * <param name="trainPartId">train id which need to update</param>
		 * <param name="level">update the level of specified train part</param>
		 **/
		void UpdateTrainPart(int trainPartId, int level){
			// A part cannot be swapped while the train is driving, so the newest level per id is
			// stored and applied in StopTrain; a later upgrade of the same id overwrites the
			// earlier one.
			if(isTrainInScene){
				if(updateItemDict.ContainsKey(trainPartId)){
					updateItemDict[trainPartId] = level;
				}else{
					updateItemDict.Add(trainPartId, level);
				}
			}else{
				if(trainPartsDict.ContainsKey(trainPartId)){
					Destroy(trainPartsDict[trainPartId]);
					trainPartsDict.Remove(trainPartId);
				}
				AddTrainPart(trainPartId, level);
			}
		}

		/**
		 * <summary>
		 * update the train parts on the train not in scene
		 * </summary>
		 **/
		void UpdateTrainPartOnTrainStop(){
			foreach (KeyValuePair<int, int> item in updateItemDict) {
				if(trainPartsDict.ContainsKey(item.Key)){
					Destroy(trainPartsDict.GetValue<int, GameObject>(item.Key));
					trainPartsDict.Remove(item.Key);
				}
				AddTrainPart(item.Key, item.Value);
			}
			// Cleared after applying so StopTrain's Count check skips this on later runs.
			updateItemDict.Clear();
		}

        /**
         * <summary>
         * check is train or van in scene and do movement
         * </summary>
         **/
        void Update(){
			if(isTrainInScene){//if train in scene the method called every frame
				TrainMovement();
			}else if(isDeliveryVanInScene || isNewsVanInScene){//if deliveryvan or van in  scene the mthod call every frame
				DeliveryAndNewsVanMovement();
			}
		}

		/**
		 * <summary>
		 * train movement
		 * </summary>
		 **/
		void TrainMovement(){
			if(!trainStoped){
				if(currentWaypoints[0] >= waypoints.Count || currentWaypoints[0] < 0){
					StopTrain();
				}else{
					// trainCrossWayPoint makes braking begin only once per run, even though the
					// engine stays on the stop waypoint for several frames.
					if(currentWaypoints[0] == trainStopOnWayPoint && !trainCrossWayPoint){
						trainCrossWayPoint = true;
						applyBrakes = true;
						stopTime = Time.time;
					}
					if(applyBrakes){//check break applied
						if(speedFactor > 0){
							// speedFactor falls every frame by the curve value, so it reaches zero
							// or below and StopTrainOnPlatform runs on a later frame; the small
							// time scale keeps the curve near its start for a long braking span.
							speedFactor -= stopCurve.Evaluate((Time.time - stopTime) * 0.005f);
							// The horn and brake sounds play once per run, when speed drops below
							// 1; StartMoving clears the flag.
							if(speedFactor < 1 && !trainBrakeSoundPlayed){
								trainBrakeSoundPlayed = true;
								SoundController.PlayTrainHornSound();
								SoundController.PlayTrainBrakesSound();
							}
						}else{
							StopTrainOnPlatform();
						}
					}
					for(int i = 0; i < trainPartsDict.Count; i++){
						// startTime is set two seconds ahead, so the curve is read at a negative
						// time for the first two seconds after starting.
						currentSpeed = speedFactor * startCurve.Evaluate((Time.time - startTime) * 0.1f);
						currentWaypoints[i] = MoveTransformTowardsWaypoint(trainPartsDict[i].transform, trainPartsDict[i].transform, currentWaypoints[i]);
					}
					// Three waypoints before the end the fade starts from the current sound level,
					// then it drops by frame time over the last stretch.
					if(currentWaypoints[0] == waypoints.Count - 3){
						volumeReduceFactor = 0.1f * currentSpeed;
					}
					if(currentWaypoints[0] >= waypoints.Count - 2){//reduce sound
						volumeReduceFactor = volumeReduceFactor - Time.smoothDeltaTime;
						SoundController.AdjustTrainVolume(volumeReduceFactor);
					}else if(currentSpeed >= 0 && currentSpeed < speedFactor){//adjus volume
						SoundController.AdjustTrainVolume(0.1f * currentSpeed);
					}
				}
			}
		}

		/**
		 * <summary>
		 * start the train movement
		 * after 2 second train can move that delay is there to play thetrain sound
		 * </summary>
		 **/
		public void StartTrain(){
			engine.transform.position = trainStartPoint.position;
			engine.transform.rotation = trainStartPoint.rotation;
			isTrainInScene = true;
			trainCrossWayPoint = false;
			JoinTrainParts();
			if(!gameController.IsTutorialMode){
				SoundController.PlayTrainSound();
			}
			StartMoving();
		}

		/**
		 * <summary>
		 * stop the train
		 * </summary>
		 **/
		void StopTrain(){
			// Clearing this first stops Update from calling TrainMovement again while the queue
			// moves on.
			isTrainInScene = false;
			for(int i=0; i<trainJointsList.Count; i++){
				if(trainJointsList[i].isShowLoading){
					trainJointsList[i].DisableAllShipments();
				}
			}
			SoundController.StopTrainSound();
			trainStoped = true;
			speedFactor = 0;
			// Deferred upgrades are applied here, when no part is moving, before the next train is
			// scheduled.
			if(updateItemDict.Count > 0){
				UpdateTrainPartOnTrainStop();
			}
			// Removing the head before StartVehicle lets the next queued vehicle start; the next
			// train is added to the queue's end after a random 15 to 30 second wait.
			vehiclesTypesList.RemoveAt(0);
			StartCoroutine(AddTrainCoroutine(Random.Range(trainSpawnMinTime, trainSpawnMaxTime)));
			StartVehicle();
		}

		/**
		 * <summary>
		 * stop the trainOn platform
		 * </summary>
		 **/
		void StopTrainOnPlatform(){
			trainStoped = true;
			SoundController.StopTrainSound();
			speedFactor = 0;
			// In tutorial mode the train stays stopped until MoveTrainInTutorial is called.
			if(!gameController.IsTutorialMode){
				FillTrain();
				StartCoroutine(StartTrainCoroutine(trainStopTimeOnPlatform));
			}
		}

		/**
		 * <summary>
		 * fill the train
		 * </summary>
		 **/
		public void FillTrain(){
			for(int i=0; i<trainJointsList.Count; i++){
				if(trainJointsList[i].isShowLoading){
					// Each loading car starts 1.5 seconds after the one before, e.g. the third car
					// waits 3 seconds.
					trainJointsList[i].StartLoading(i*1.5f);
				}
			}
		}

		/**
		 * <summary>
		 * start vehicle movement
		 * </summary>
		 **/
		void StartMoving(){
            if (GameController.SharedInstance.tutorialController != null && GameController.SharedInstance.IsTutorialMode)
            {
                GameController.SharedInstance.tutorialController.OnVehicleAppearanceComplete();
            }
			// Restores cruising speed, which braking had driven down to zero, and resets the brake
			// state for the next stretch.
			speedFactor = 3;
			startTime = Time.time + 2;
			trainStoped = false;
			applyBrakes = false;
			trainBrakeSoundPlayed = false;
		}

		/**
		 * <summary>
		 * delaythe train movement acutall movement starts from startmovement method
		 * </summary>
		 *
		 * <param name="timeToWaitOnPlatform">delay time</param>
		 **/
		IEnumerator StartTrainCoroutine(float timeToWaitOnPlatform){
			yield return new WaitForSeconds(timeToWaitOnPlatform);
			SoundController.PlayTrainSound();
			StartMoving();
		}

		/**
		 * <summary>
		 * delay the van movement acutall movement starts from startmovement method
		 * </summary>
		 *
		 * <param name="timeToWaitOnPlatform">delay time</param>
		 **/
		IEnumerator StartVanCoroutine(float timeToWaitOnPlatform){
			yield return new WaitForSeconds(timeToWaitOnPlatform);
			StartMoving();
		}

		/**
		 * <summary>
		 * this method is called when move the train initialy in tutorial
		 * </summary>
		 **/
		public void MoveTrainInTutorial(){
			StartMoving();
		}

		/**
		 * <summary>
		 * movement for delivery van and news van
		 * </summary>
		 **/
		void DeliveryAndNewsVanMovement(){
			if(!trainStoped){//if trainstop is false that mean vans move
				// Vans stop one waypoint before the end, unlike the train, which runs to the full
				// count.
				if(vanCurrentWayPoint >= waypoints.Count - 1 || vanCurrentWayPoint < 0){
					StopVan();
				}else if(!trainStoped){
					if(vanCurrentWayPoint == vanStopOnWayPoint && !vanCrossWayPoint){//check vans reach in platform
						vanCrossWayPoint = true;
						applyBrakes = true;
						stopTime = Time.time;
					}
					if(applyBrakes){//check break applied on breaks 
						if(speedFactor > 0){
							// Vans use twice the train's curve time scale, so they brake faster.
							speedFactor -= stopCurve.Evaluate((Time.time - stopTime) * 0.01f);
						}else{
							StopVanOnPlatform();
						}
					}
					currentSpeed = speedFactor * startCurve.Evaluate((Time.time - startTime) * 0.1f);
					if(isDeliveryVanInScene){
						vanCurrentWayPoint = MoveTransformTowardsWaypoint(deliveryVan.transform, deliveryVan.transform, vanCurrentWayPoint);
					}else{
						vanCurrentWayPoint = MoveTransformTowardsWaypoint(newsVan.transform, newsVan.transform, vanCurrentWayPoint);
					}
				}
			}
		}

		/**
		 * <summary>
		 * start the delivery van
		 * </summary>
		 **/
		public void StartDeliveryVan(){
			// Takes the reward queued first, matching this DeliveryVan entry at the head of the
			// vehicle queue.
			deliveryVan.GetComponent<DeliveryVehicleController>().UpdateRewardData(deliveryVanRewardList[0].rewardType, deliveryVanRewardList[0].rewardQuantity);
			deliveryVanRewardList.RemoveAt(0);
			deliveryVan.transform.position = trainStartPoint.position;
			deliveryVan.transform.rotation = trainStartPoint.rotation;
			isDeliveryVanInScene = true;
			isNewsVanInScene = false;
			StartMoving();
		}

		/**
		 * <summary>
		 * start the news van
		 * </summary>
		 **/
		public void StartNewsVan(){
			newsVan.GetComponent<NewsVehicleController>().UpdateNewsData(newsIdList[0]);
			newsIdList.RemoveAt(0);
			newsVan.transform.position = trainStartPoint.position;
			newsVan.transform.rotation = trainStartPoint.rotation;
			isNewsVanInScene = true;
			isDeliveryVanInScene = false;
			StartMoving();
		}

		/**
		 * <summary>
		 * stop the van
		 * </summary>
		 **/
		void StopVan(){
			trainStoped = true;
			speedFactor = 0;
			isDeliveryVanInScene = false;
			isNewsVanInScene = false;
			vanCrossWayPoint = false;
			// Resets the shared waypoint index so the next van starts at the first waypoint.
			vanCurrentWayPoint = 0;
			vehiclesTypesList.RemoveAt(0);
			StartVehicle();
		}

		/**
		 * <summary>
		 * stop van on platform
		 * </summary>
		 **/
		void StopVanOnPlatform(){
			trainStoped = true;
			speedFactor = 0;
			if(isDeliveryVanInScene){
				deliveryVan.GetComponent<DeliveryVehicleController>().DoStayStartAction();
			}else if(isNewsVanInScene){
				newsVan.GetComponent<NewsVehicleController>().DoStayStartAction();
			}
			StartCoroutine(StartVanCoroutine(1));
		}

		/**
		 * <summary>
		 * return the way points
		 * </summary>
		 **/
		List<Transform> GetWaypoints ()
		{
			Transform[] fullpath = waypointContainer.GetComponentsInChildren <Transform> ();
			List<Transform> list = new List<Transform>();
			foreach (Transform item in fullpath) {
				if (item != waypointContainer.transform) {
					list.Add(item);
				}
			}
			return list;
		}

		/**
		 * <summary>
		 * the movement for train and van
		 * </summary>
		 *
		 * <param name="tparttf">pass the parent object transform</param>
		 * <param name="trainInner">pass the innre or child object transform</param>
		 * <param name="currentWaypoint">get the current way point</param>
		 **/
		int MoveTransformTowardsWaypoint(Transform tpartTF, Transform trainInner ,int currentWaypoint)
		{
			float movementStep = currentSpeed * Time.smoothDeltaTime;
			Vector3 positionVector = Vector3.MoveTowards(tpartTF.position, waypoints [currentWaypoint].position, movementStep);
			// Rotation speed in degrees per frame scales with speed, so a stopped vehicle doesn't
			// turn.
			Quaternion rotationVector = Quaternion.RotateTowards(tpartTF.localRotation, waypoints [currentWaypoint].rotation, currentSpeed * 0.32f);
			float waypointDistance = Vector3.Distance (tpartTF.position, positionVector);
			// When the step would carry past the waypoint, the part moves on to the next one this
			// frame so it doesn't stall at it; past the last waypoint the index is returned
			// without moving, which the callers treat as the end of the route.
			if (movementStep - waypointDistance > 0.001) {
				currentWaypoint++;
					if (currentWaypoint >= 0 && currentWaypoint < waypoints.Count) {
					positionVector = Vector3.MoveTowards(tpartTF.position, waypoints [currentWaypoint].position, movementStep);
					rotationVector = Quaternion.RotateTowards(tpartTF.localRotation, waypoints [currentWaypoint].rotation, currentSpeed * 0.32f);
				} else {
					return currentWaypoint;
				}
			}
			tpartTF.position = positionVector;
			tpartTF.localRotation = rotationVector; 
			return currentWaypoint;
		}

		void OnEnable()
		{
			RegisterEvents();
		}

		void OnDisable()
		{
			UnRegisterEvents();
		}

		void RegisterEvents()
		{
			EventManager.UpdateVehicle += Event_UpdateVehicle;
		}

		void UnRegisterEvents()
		{
			EventManager.UpdateVehicle -= Event_UpdateVehicle;
		}

		void Event_UpdateVehicle(int vehicleId)
		{
			UpdateTrainPart(vehicleId, shippingDepotController.VehicleDict[vehicleId].level);
		}
		
		public void Reset(){
			isTrainInScene = false;
			isNewsVanInScene = false;
			isDeliveryVanInScene = false;
			trainStoped = true;
			speedFactor = 0;
			vanCurrentWayPoint = 0;
			vanCrossWayPoint = false;
			trainCrossWayPoint = false;
			// The pending spawn and platform waits and the queued vans' rewards and news ids go with
			// the old vehicle queue, which Initialize replaces.
			StopAllCoroutines();
			deliveryVanRewardList = null;
			newsIdList = null;
			SoundController.StopTrainSound();
			foreach (KeyValuePair<int, GameObject> item in trainPartsDict) {
				// The engine at key 0 is a scene object and is kept; Initialize then rebuilds the
				// dictionary and the other parts.
				if(item.Key != 0){
					DestroyImmediate(item.Value);
				}
			}
			engine.transform.position = trainStartPoint.position;
			engine.transform.rotation = trainStartPoint.rotation;
			deliveryVan.transform.position = trainStartPoint.position;
			deliveryVan.transform.rotation = trainStartPoint.rotation;
			newsVan.transform.position = trainStartPoint.position;
			newsVan.transform.rotation = trainStartPoint.rotation;
			Initialize();
		}

		enum VehicleType
		{
			None,
			Train,
			DeliveryVan,
			NewsVan
		}
	}
}
