using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.Utils;
using Velvomex.Renrevel.Iso;

namespace Velvomex.Renrevel.Iso
{
	// Moves dragons from here to there
    public class LittleDragonController : MonoBehaviour {
        #region Variables

        /// <summary>
        /// Scene objects found by name in Initialize; the scene must contain a
        /// "DragonTargetPositions" object carrying this component.
        /// </summary>
        LittleDragonPositions dragonPositions;

		// Animate it
        public Animator dragonAnimator;

		// See the current state
		DragonState dragonState, previousState;

		// A random position to go to
		Vector3 dragonTargetPosition;

		// Is it moving? Yes it's moving
		bool isMoving;

		// Different options for walk and sleeping
		int walkAreaIndex;

        public Transform dragon;
        float dragonSpeed; //Default little dragon speed when on ground
        float rotationDamp = 0.5f; //Little dragon rotation damp
        float minDistanceOffset = 5f;
        bool isDragonOnGround = true; //Check if little dragon flying or on the ground

        /// <summary>
        /// Added to the current Y when taking off, so the climb target is relative to where the
        /// dragon stands.
        /// </summary>
        float takeOffYPos = 12f; //Little dragon takeoff Y pos
        float tutorialTakeOffPos = 8f; //Little dragon takeoff Y pos

        /// <summary>
        /// Seconds left in the current state; the state machine counts it down in 0.5 second steps.
        /// </summary>
        float stateTimeRemaining;
        float minDistance;
        float dragonWalkSpeed = 2f;
        float dragonFlySpeed = 4.5f;
        float dragonTakeOffSpeed = 8f; //Dragon takeOff-Landing speed
        float dragonRunSpeed = 4f; //Dragon chase speed

        float dragonFlyHeight; //Dragon fly height
        //Different times for each activity on little dragon state machine
        int takeOffTime = 10;
        /// <summary>
        /// Random.Range with ints excludes the max, so a flight lasts 20 to 39 seconds.
        /// </summary>
        int flyTimeMinRange = 20;
        int flyTimeMaxRange = 40;
        int walkTimeMinRange = 20;
        int walkTimeMaxRange = 40;
        int sleepTimeMinRange = 10;
        int sleepTimeMaxRange = 15;
        int idleTimeMinRange = 5;
        int idleTimeMaxRange = 8;
        //Dragon height on chasing state
        float dragonHeightOnChasing = 2f;
        float minDistanceOnMiner = 1f; //Dragon minDistance on chasing stater
        //Dragon speed on chasing state on different scenarios
        float dragonSpeedWhileGoingToChase = 5.5f;
        float dragonSpeedOnChasing = 1.85f;
        float dragonSpeedOnChasingIntutorial = 3f;
        bool disableDragon;
        /// <summary>
        /// While above zero, DragonMovement does nothing; the Delay coroutine counts it down in 0.5
        /// second steps.
        /// </summary>
        float delayBeforeMoving = 0f; //Time delay before moving
        bool isDragonLanding; //Is dragon trying to land from the sky
        bool isDragonTakeOff; //Is dragon trying to take off from the ground
        bool isTakingOff; //Check if dragon is taking off with to the sky
        bool pauseMoving; //Pause little dragon movement
        bool disableDragonTap; //Disable little dragon tap
        bool animationIsRunning;
        Coroutine dragonStateMachineCoroutine; //Little dragon state machine
        Coroutine checkMinerCoroutine; //Little dragon miner chase coroutine
        int selectedWalkArea;

        bool isChasingMiner;
        bool isStartChasing;

        FactoryController factoryController;
        GameController gameController;

        public bool canChangeDragon;
        bool pauseStateMachineTimer;
        bool isTutorialMode; //Check for tutorial
        Transform miner;
        bool followMinerRotation;

        enum IdleAnimations
        {
            Smell, Yaw, Search
        }

        #endregion

        #region UnityCallBacks

        public void Start () {
            Initialize();
		}
        #endregion

        #region Public

        /// <summary>
        /// Resets every flag and sends the dragon from the cave toward the cave front. The state
        /// machine starts only once that point is reached.
        /// </summary>
        public void Initialize()
        {
            selectedWalkArea = 0; //Little dragon position
            isDragonOnGround = true; //Little dragon take off/landing states
            isDragonLanding = false;
            isDragonTakeOff = false;
            isTakingOff = false;
            pauseMoving = false; //Pause little dragon movement temporarily
            disableDragonTap = false; //Disable little dragon tap temporarily
            animationIsRunning = false; //Dragon special idle animation while tap

            dragonSpeed = dragonWalkSpeed;
            walkAreaIndex = 0;
            stateTimeRemaining = 0f;

            disableDragon = false; //Little dragon loop
            canChangeDragon = false; //Can change little dragon variable by user

            // -- get gamecontroller instance
            gameController = GameController.SharedInstance;

            // -- get factory controller instance
            factoryController = gameController.isoController.factoryController;

            // -- get dragon target positions
            dragonPositions = GameObject.Find("DragonTargetPositions").GetComponent<LittleDragonPositions>();

            dragon = this.transform;
            dragon.position = dragonPositions.dragonCave.position;
            dragon.rotation = dragonPositions.dragonCave.rotation;

            dragonFlyHeight = dragonPositions.flyCenterPosition.position.y;

            ComeOutFromCave();
        }

        /// <summary>
        /// In tutorial mode the miner check is not started on arrival, so the tutorial calls this.
        /// Clearing the pause lets state timers run again.
        /// </summary>
        public void StartChasingMinerinTutorial()
        {
            pauseStateMachineTimer = false;
            checkMinerCoroutine = StartCoroutine(CheckMinerCoroutine());

        }

        public void ComeOutFromCave()
        {
            // -- become little dragon
            dragonState = DragonState.ComeToCaveFront;

            // -- initialize your speed
            dragonSpeed = dragonWalkSpeed;

            // The walk stops within 0.5 units of the cave front, then DragonReachedTargetPosition
            // starts the state machine.
            minDistance = 0.5f;

            dragonAnimator.SetInteger("dragonState", 1);

            // -- set first initial position
            dragonTargetPosition = dragonPositions.caveFront.position;

            isMoving = true;
        }

        /// <summary>
        /// Remembers the state it interrupted, because the BackToCaveFront branch picks its route
        /// from previousState. DragonReachedTargetPosition is called right away to set the first
        /// waypoint home.
        /// </summary>
        public void BackToCaveFront()
        {
            canChangeDragon = false;

            previousState = dragonState;

            dragonState = DragonState.BackToCaveFront;

            // Stop stateMachine
            if(checkMinerCoroutine != null)
                StopCoroutine(checkMinerCoroutine);

            dragonAnimator.speed = 1f;
            isStartChasing = false;
            disableDragonTap = true;
            pauseMoving = false;
            followMinerRotation = false;

            // -- running speed
            dragonSpeed = dragonRunSpeed;

            minDistance = 1f;

            // A high damp makes the dragon turn sharply toward each waypoint on the way home.
            rotationDamp = 5f;

            // -- reached start position
            DragonReachedTargetPosition();

            // Cleared after the waypoint is chosen: with previousState WanderFly, a true value
            // sends the dragon to the fly center first.
            isChasingMiner = false;

            isMoving = true;
        }

	    #endregion

        #region Update

        public void Update()
        {
            DragonMovement();
        }

        #endregion

        #region Dragon Logic

        public void DragonMovement()
        {
            // Movement is always forward along the facing, so reaching a target relies on the
            // Slerp turning the dragon toward it.
            if (isMoving && delayBeforeMoving <= 0f)
            {
                if (!isTakingOff)
                {
                    if (!pauseMoving)
                        dragon.Translate(Vector3.forward * dragonSpeed * Time.deltaTime);

                    if (!followMinerRotation)
                    {
                        // Vector3.zero gives a zero rotation and a warning, but minDistance is
                        // always above zero, so the dragon hands off the target before it gets
                        // that close.
                        Quaternion newRotation = Quaternion.LookRotation(dragonTargetPosition - dragon.position, Vector3.up);
                        dragon.rotation = Quaternion.Slerp(dragon.rotation, newRotation, Time.deltaTime * rotationDamp);
                    }
                }
                else
                {
                    // While climbing, the dragon rises straight up and keeps its rotation.
                    dragon.Translate(Vector3.up * dragonSpeed * Time.deltaTime);
                }

                // -- when reached the desired point
                if (!isChasingMiner)
                {
                    float distance = Vector3.Distance(dragonTargetPosition, dragon.position);
                    if (distance <= minDistanceOffset)
                    {
                        // Near a target the turn is sped up, so the dragon does not circle around
                        // a point it cannot reach with a slow turn.
                        rotationDamp = 3f;
                    }

                    if (distance < minDistance)
                    {
                        DragonReachedTargetPosition();
                    }
                    else if (dragonState == DragonState.TakeOff) //When dragon moving on Y fast, he always reached to it's target position. Beacuse of that we need to check if reached a position while moving on the Y axis
                    {

                        // The climb at speed 8 can step past the minDistance band in one frame, so
                        // crossing above the target Y also counts as reached.
                        if (dragon.position.y > dragonTargetPosition.y)
                        {
                            DragonReachedTargetPosition();
                        }
                    }
                }
                else
                {
                    // Outside the chase zone, the miner target is raised 2 units, then clamped to
                    // 13.5 units from the chase center. Example: with the miner 20 units away, the
                    // target sits on the 13.5 unit ring in the miner's direction.
                    dragonTargetPosition = new Vector3(miner.position.x, miner.position.y + dragonHeightOnChasing, miner.position.z);

                    Vector3 targetDistance = dragonTargetPosition - dragonPositions.dragonChaseMinerCenterPosition.position;
                    Vector3 targetCenterPos = dragonPositions.dragonChaseMinerCenterPosition.position + Vector3.ClampMagnitude(targetDistance, 13.5f);

                    float distanceCenterReachedDragon = Vector3.Distance(dragon.position, targetCenterPos);
                    
                    // A clamped target that the dragon has reached means the miner left the zone,
                    // so the chase ends.
                    if (Vector3.Distance(dragonTargetPosition, targetCenterPos) > 0.3f && distanceCenterReachedDragon < 0.5f)
                    {
                        MinerEnteredToTheMine();
                    }
                    
                    // Close to the target, the dragon slows to near the miner's pace and turns
                    // gently so it trails behind.
                    if (distanceCenterReachedDragon <= minDistanceOnMiner)
                    {
                        if(gameController.IsTutorialMode)
                            dragonSpeed = dragonSpeedOnChasingIntutorial;
                        else
                            dragonSpeed = dragonSpeedOnChasing;

                        rotationDamp = 0.3f;
                    }
                    else
                        rotationDamp = 2f;

                    dragonTargetPosition = targetCenterPos;
                }
   
            }
        }

        /// <summary>
        /// Runs once per chase: isStartChasing blocks repeat calls from the 1 second miner check.
        /// Flying dragons chase at once. Grounded ones pause first, then take off through the state
        /// machine, and one that is landing is skipped.
        /// </summary>
        public void ChaseMiner()
        {
            if(!isStartChasing)
            {
                // -- if little dragon is on flying start chasing
                if (dragonState == DragonState.WanderFly)
                {
                    isStartChasing = true;

                    // Dragon can not sleap when chasing miner
                    disableDragonTap = true;
                    miner = GetMinerObject();

                    StartChasing();
                } // -- if dragon is not trying landto already, start chasing
                else if (!isDragonLanding)
                {
                    isStartChasing = true;
                    // Dragon can not sleap when chasing miner
                    disableDragonTap = true;
                    miner = GetMinerObject();

                    ResetStateBeforeChasing();
                }
            }
        }

        /// <summary>
        /// Takes the most recently added active sheep. The list must not be empty;
        /// CheckMinerCoroutine calls this only when the active count is above zero.
        /// </summary>
        private Transform GetMinerObject()
        {
            if(gameController.IsTutorialMode)
                return factoryController.tutorialFlockingController.ActiveSheepList[factoryController.tutorialFlockingController.ActiveSheepList.Count - 1].body;
            else
                return factoryController.flockingController.ActiveSheepList[factoryController.flockingController.ActiveSheepList.Count - 1].body;
        }

        /// <summary>
        /// The state machine stops here, so wander timers cannot pull the dragon away mid-chase.
        /// </summary>
        public void StartChasing()
        {
            isDragonOnGround = false;

            isChasingMiner = true;

            if(gameController.IsTutorialMode)
                gameController.tutorialController.DragonCameUpOnMiners();

            dragonAnimator.speed = 0.5f;
            isMoving = true;

            dragonState = DragonState.WanderFly;
            // Little dragon chase speed
            dragonSpeed = dragonSpeedWhileGoingToChase;
            dragonAnimator.SetInteger("dragonState", 3);

            // Stop stateMachine
            if(dragonStateMachineCoroutine != null)
                StopCoroutine(dragonStateMachineCoroutine);
        }

        /// <summary>
        /// Ends the current state within about a second, so the next DragonStateChanger pass picks
        /// TakeOff because isStartChasing is set. A dragon already taking off is left alone.
        /// </summary>
        private void ResetStateBeforeChasing()
        {
            if(dragonState != DragonState.TakeOff)
            {
                stateTimeRemaining = 1f;
                dragonAnimator.SetInteger("dragonState", -1);
                isMoving = false;
            }

            isStartChasing = true;
        }

        /// <summary>
        /// Returns control to the wander state machine only if no sheep are left. Otherwise the
        /// next miner check starts a new chase.
        /// </summary>
        public void MinerEnteredToTheMine()
        {
            isChasingMiner = false; //Goto Flying MiniState
            isStartChasing = false; //Reset isStartChasing

            pauseMoving = false; //Reset pauseMoving
            disableDragonTap = false; //Reset disableDragonTap
            followMinerRotation = false; //Reset followMinerRotation
            dragonAnimator.speed = 1f;


            if(factoryController.GetActiveSheepCount() <= 0)
            {
                DragonFly();
                dragonStateMachineCoroutine = StartCoroutine(DragonStateMachine());
            }
        }

        #endregion

        /// <summary>
        /// Polls once a second and runs until BackToCaveFront stops it. The miner reference must be
        /// set whenever isChasingMiner is true.
        /// </summary>
        private IEnumerator CheckMinerCoroutine()
        {
            while(true)
            {
                if(isChasingMiner && !miner.gameObject.activeInHierarchy)
                {
                    MinerEnteredToTheMine();
                }

                if(factoryController.GetActiveSheepCount() > 0)
                {
                    ChaseMiner();
                }
                yield return new WaitForSeconds(1f);
            }
        }

        #region Little Dragon States

        /// <summary>
        /// Each state runs its timer in 0.5 second ticks, then a 1 second gap before the next state
        /// is chosen. While pauseStateMachineTimer is set, the current state never ends.
        /// </summary>
        public IEnumerator DragonStateMachine()
        {
            while (!disableDragon)
			{
                while (stateTimeRemaining > 0f) {
                    // Here we decide which animation we want to play depends of the movement type
                    DragonAnimationStateChange();

                    yield return new WaitForSeconds(0.5f);

                    // Pause StateMachine timer when reached the first position for go to chase
                    if(!pauseStateMachineTimer)
                        stateTimeRemaining -= 0.5f;
				}
                animationIsRunning = false;

                // If dragon is still running and decide what we do next
                if(!disableDragon)
                    DragonStateChanger();

				yield return new WaitForSeconds(1f);
            }
        }

        public void DragonStateChanger()
        {
            ResetAnimationState();

            if (dragonState == DragonState.ComeToCaveFront) {
                DragonIdle();
            }

            else if (dragonState == DragonState.Idle)
            {
                // -- take off or walk randomly
                if (Random.Range(0, 2) % 2 == 0 || isStartChasing)
                {
                    delayBeforeMoving = 1f; //Little Dragon exit idle state with a delay while takeoff
                    StartCoroutine(Delay());

                    DragonTakeOff();
                }
                else
                {
                    delayBeforeMoving = 0.5f; //Little Dragon exit idle state with a delay while walking
                    StartCoroutine(Delay());

                    DragonWalk();
                }
            }

            else if (dragonState == DragonState.WanderFly)
            {
                // -- fly or walk randomly
                int val = Random.Range(0, 2);
                if (val == 0)
                {
                    DragonFly();
                }
                else if (val == 1)
                {
                    DragonWalk();
                }
            }
            else if (dragonState == DragonState.WanderWalk)
            {
                // -- take of, idle, walk or sleep randomly
                int val = Random.Range(0, 4);
                // Weights are equal quarters unless a chase is pending, which forces takeoff.
                if (val == 0 || isStartChasing)
                {
                    delayBeforeMoving = 1f; //Little Dragon exit idle state with a delay while takeoff
                    StartCoroutine(Delay());

                    DragonTakeOff();
                }
                else if (val == 1)
                {
                    DragonIdle();
                }
                else if (val == 2)
                {
                    DragonWalk();
                }
                else if (val == 3)
                {
                    DragonSleep();
                }
            }
            else if (dragonState == DragonState.Sleeping)
            {
                // Waking is delayed 3 seconds whatever comes next, so the wake animation can play.
                delayBeforeMoving = 3f; //Little Dragon exit sleeping state with a delay
                StartCoroutine(Delay());

                // -- draw random
                int val = Random.Range(0, 4);
                if (val == 0 || isStartChasing)
                {
                    DragonTakeOff();
                }
                else if (val == 1)
                {
                    DragonIdle();
                }
                else if (val == 2)
                {
                    DragonWalk();
                }else if (val == 3)
                {
                    DragonSleep();
                }
            }
        }

        IEnumerator Delay ()
        {
            while (delayBeforeMoving > 0f)
            {
                yield return new WaitForSeconds(0.5f);

                delayBeforeMoving -= 0.5f; //Update delay with time
            }
        }

        private void DragonIdle()
        {
            dragonState = DragonState.Idle;
            isMoving = false;
            // Integer range, so an idle lasts 5 to 7 seconds.
            stateTimeRemaining = Random.Range(idleTimeMinRange, idleTimeMaxRange);
            DragonAnimationStateChange();

            dragonAnimator.SetInteger("dragonState", 0);
        }

        private void DragonTakeOff()
        {
            dragonState = DragonState.TakeOff;
            isMoving = true;
            dragonAnimator.SetInteger("dragonState", 7);
            stateTimeRemaining = takeOffTime;
            SoundController.PlayDogBarkSound(transform.position);
            // Little dragon set new target position on jump
            DragonReachedTargetPosition();
        }

        private void DragonFly()
        {
            // Clearing the flag here means the next TakeOff starts a fresh climb.
            isDragonTakeOff = false;
            dragonState = DragonState.WanderFly;
            isMoving = true;
            DragonReachedTargetPosition();
            stateTimeRemaining = Random.Range(flyTimeMinRange, flyTimeMaxRange);
        }

        private void DragonWalk()
        {
            dragonState = DragonState.WanderWalk;
            isMoving = true;
            DragonReachedTargetPosition();
            stateTimeRemaining = Random.Range(walkTimeMinRange, walkTimeMaxRange);
        }

        private void DragonSleep()
        {
            dragonState = DragonState.Sleeping;
            isMoving = false;
            stateTimeRemaining = Random.Range(sleepTimeMinRange, sleepTimeMaxRange);
            dragonAnimator.SetInteger("dragonState", 6);
        }

        private void DragonAnimationStateChange()
        {
            if (dragonState == DragonState.Idle)
            {
                dragonAnimator.SetInteger("idle", Random.Range(0, 3));

            }
            else if (dragonState == DragonState.WanderFly)
            {
            }
        }

        /// <summary>
        /// Called whenever a target is reached. Depending on the state it either picks the next
        /// waypoint or moves to the next phase.
        /// </summary>
        public void DragonReachedTargetPosition() {
            // -- reached start position
            if (dragonState == DragonState.ComeToCaveFront) {
                
                dragonStateMachineCoroutine = StartCoroutine(DragonStateMachine());
                canChangeDragon = true;

                SoundController.PlayDogBarkSound(transform.position);

                if (!gameController.IsTutorialMode)
                {
                    //Little dragon ready for chase miner
                    checkMinerCoroutine = StartCoroutine(CheckMinerCoroutine());

                    // A change asked for during the walk out is honored as soon as the dragon
                    // arrives.
                    if (gameController.littleDragonCaveController.requestToChangeDragon)
                    {
                        BackToCaveFront();
                    }
                }
                else
                {
                    // In tutorial mode the dragon waits in its first state until
                    // StartChasingMinerinTutorial clears this.
                    pauseStateMachineTimer = true;
                }
            }
            else if (dragonState == DragonState.TakeOff)
            {
                // -- take off from ground to high position
                if (!isDragonTakeOff)
                {
                    isDragonTakeOff = true;
                    //Dragon takeOff speed
                    dragonSpeed = dragonTakeOffSpeed;

                    // Little dragon speed when TakeOff/Landing
                    minDistance = 2f;
                    isTakingOff = true;
                    // The tutorial climb is 8 units instead of 12.
                    float takeOffPos = gameController.IsTutorialMode ? tutorialTakeOffPos : takeOffYPos;

                    dragonTargetPosition = new Vector3(dragon.position.x, dragon.position.y + takeOffPos, dragon.position.z);
                }
                else {
                    // -- if little dragon is not just chasing miner
                    isTakingOff = false;

                    delayBeforeMoving = 0.5f; //Little Dragon exit TakeOff state with a delay
                    StartCoroutine(Delay());

                    if (!isStartChasing)
                        DragonFly();
                    else
                        StartChasing();
                }
            }
            else if (dragonState == DragonState.WanderWalk)
            {
                // A landing dragon chooses among the first 3 walk areas only.
                int walkAreaCount = 0;
                if (isDragonOnGround)
                {
                    isDragonLanding = false;

                    // A chase asked for while landing starts once the dragon touches down.
                    if (isStartChasing) //If start chase reset state
                    {
                        ResetStateBeforeChasing();
                        return;
                    }

                    // Taps stay blocked for 2 seconds after landing before they are allowed again.
                    if (disableDragonTap) //If disableDragonTap then enable
                        StartCoroutine(DisableDragonTapForTime(2f));

                    walkAreaCount = dragonPositions.walkCenterPosition.Length;

                    //Walk slowlier on ground
                    dragonSpeed = dragonWalkSpeed;
                    // We want a smooth turn on the ground
                    rotationDamp = 2f;
                    minDistance = 2f;
                    dragonAnimator.SetInteger("dragonState", 1);
                }
                else
                {
                    isDragonLanding = true;
                    walkAreaCount = 3;
                    //TakeOff/Landing can not change until touch the ground
                    disableDragonTap = true;

                    // Little dragon landing in it's movement
                    dragonSpeed = dragonFlySpeed*1.3f;
                    //Landing first two position we want a harder turn
                    rotationDamp = 2f;
                    minDistance = 1.5f;
                    //Animate for glide
                    dragonAnimator.SetInteger("dragonState", 3);
                }

                //Little dragon is on the ground now
                isDragonOnGround = true;

                //Stay in walk area when on the ground
                Vector2 distance = Random.insideUnitCircle * 5f;
                int random = Random.Range(0, 3); //Set Index
                // Two times in three, walkAreaIndex moves one step toward a chosen area, so the
                // dragon crosses areas in neighbor order and never jumps.
                if(random != 0) //Sometimes little dragon can not take path that away from his target
                {
                    if (walkAreaIndex == selectedWalkArea)
                        selectedWalkArea = Random.Range(0, walkAreaCount);

                    if (walkAreaIndex > selectedWalkArea)
                        --walkAreaIndex;
                    else if(walkAreaIndex < selectedWalkArea)
                        ++walkAreaIndex;
                }
                // Little dragon target position when walking
                dragonTargetPosition = dragonPositions.walkCenterPosition[walkAreaIndex].position + new Vector3(distance.x, 0f, distance.y);
            }
            else if (dragonState == DragonState.WanderFly)
            {
                isDragonOnGround = false;

                // -- bring the target position in the walking bounds
                Vector2 distance = Random.insideUnitCircle * 15f;

                //Little dragon fast fly speed than ground speed
                dragonSpeed = dragonFlySpeed;

                rotationDamp = 2f;
                minDistance = 2f;

                // -- set target position
                dragonTargetPosition = dragonPositions.flyCenterPosition.position + new Vector3(distance.x, 0f, distance.y);

                dragonAnimator.SetInteger("dragonState", 3);
            }
            else if(dragonState == DragonState.BackToCaveFront)
            {
                // Coming home from flight: the dragon goes to the cave door first, then to the
                // cave. This only works when the ground flag is false on the first call.
                if(previousState == DragonState.WanderFly)
                {
                    minDistance = 1.5f;

                    if (isChasingMiner)
                    {
                    dragonTargetPosition = dragonPositions.flyCenterPosition.position;
                    }
                    else
                    {
                        //Change Z axis to align with cave because we don't have glide animation
                        if(!isDragonOnGround)
                            dragonTargetPosition = dragonPositions.caveDoorPosition.position;
                        else
                        {
                            dragonTargetPosition = dragonPositions.dragonCave.position;
                            dragonState = DragonState.BackToCave;
                            StopCoroutine(dragonStateMachineCoroutine);
                        }

                        isDragonOnGround = true;
                    }

                }
                else if(previousState == DragonState.TakeOff)
                {
                    // Always true inside this branch.
                    if(previousState == DragonState.TakeOff)
                    {
                        isDragonTakeOff = true;
                        dragonAnimator.SetInteger("dragonState", 3);
                    }

                    if(isTakingOff)
                    {
                        dragonTargetPosition = dragonPositions.caveDoorPosition.position;
                    }
                    else
                    {
                        dragonTargetPosition = dragonPositions.dragonCave.position;
                        dragonState = DragonState.BackToCave;
                        StopCoroutine(dragonStateMachineCoroutine);
                    }

                    isTakingOff = false;
                }
                else
                {
                    //Exit sleep with a delay
                    if(previousState == DragonState.Sleeping)
                    {
                        delayBeforeMoving = 3f; //Little Dragon exit sleeping state with a delay
                        StartCoroutine(Delay());
                    }
                    previousState = DragonState.WanderWalk;

                    //When dragon state changes reset land
                    if(!isDragonLanding)
                        dragonAnimator.SetInteger("dragonState", 8);
                    else
                        dragonAnimator.SetInteger("dragonState", 3);

                    isDragonLanding = false;

                    // Walks back down through the walk areas one step at a time, then to the door
                    // at index 0. Below zero it means the dragon is at the door, so it enters the
                    // cave.
                    if(walkAreaIndex == 0)
                    {
                        dragonTargetPosition = dragonPositions.caveDoorPosition.position;
                        --walkAreaIndex;
                    }
                    else if(walkAreaIndex < 0)
                    {
                        StopCoroutine(dragonStateMachineCoroutine);
                        dragonTargetPosition = dragonPositions.dragonCave.position;
                        dragonState = DragonState.BackToCave;
                    }
                    else
                    {
                        --walkAreaIndex;
                        dragonTargetPosition = dragonPositions.walkCenterPosition[walkAreaIndex].position;
                    }
                }

            }
            else if (dragonState == DragonState.BackToCave)
            {
                // Reaching the cave ends the dragon's loop and hands control to the cave
                // controller.
                Reset();
            }
        }
        #endregion

        #region Tap Logic

        /// <summary>
        /// Taps are ignored during a tap animation or while taps are blocked. During a chase it
        /// only barks.
        /// </summary>
        public void LittleDragonTap() {
            // Dragon's tap ability can be blocked 
            if (!disableDragonTap && !animationIsRunning)
            {
                SoundController.PlayDogBarkSound(transform.position);

                if (dragonState == DragonState.WanderWalk)
                {
                    // When little dragon walking or stay out of tap
                    animationIsRunning = true;
                    dragonAnimator.SetInteger("dragonTap", 1);
                    dragonAnimator.SetInteger("walkEmotion", Random.Range(1, 3));
                    isMoving = false;
                    // The dragon stands still while the walk emotion plays for 4.5 seconds, then
                    // the state machine moves on.
                    stateTimeRemaining = 4.5f;
                }
                else if (dragonState == DragonState.Sleeping)
                {
                    // When little dragon sleeping in caveFront
                    animationIsRunning = true;
                    dragonAnimator.SetInteger("dragonState", -1);
                    stateTimeRemaining = 0f;
                }
                else if (dragonState == DragonState.WanderFly)
                {
                    // When little dragon flying
                    StartCoroutine(ResetDragonTapAnimationState());
                    // A 1.8x burst that ResetDragonTapAnimationState ends after 1 second by
                    // restoring the fly speed.
                    dragonSpeed *= 1.8f;
                    dragonAnimator.SetInteger("flyEmotion", 3);
                    dragonAnimator.SetInteger("dragonTap", 3);

                }
                else if (dragonState == DragonState.Idle)
                {
                    // When little dragon idle
                    animationIsRunning = true;
                    dragonAnimator.SetInteger("dragonTap", 2);
                    stateTimeRemaining = 3f;
                }
            }
            else if(isChasingMiner || isStartChasing)
            {
                SoundController.PlayDogBarkSound(transform.position);
            }
        }

        IEnumerator DisableDragonTapForTime(float time){
            yield return new WaitForSeconds(time);
            disableDragonTap = false;
        }

        #endregion

        /// <summary>
        /// Stops the state machine loop through disableDragon and lets the player change the dragon
        /// again.
        /// </summary>
        private void Reset()
        {
            isMoving = false;
            disableDragon = true;
            canChangeDragon = true;
            ResetAnimationState();


            //Back To Cave
            gameController.littleDragonCaveController.DragonBackToCave();
        }

        IEnumerator ResetDragonTapAnimationState()
        {
            yield return new WaitForSeconds(1f);
            dragonAnimator.SetInteger("dragonTap", 0);

            dragonSpeed = dragonFlySpeed;
        }

        void ResetAnimationState()
        {
            dragonAnimator.SetInteger("dragonTap", 0);
            dragonAnimator.SetInteger("dragonState", -1);
        }
    }

}
